/*
 * Shows one story entry. When the story is unlocked, it sets the screenshot, the title, an
 * optional click action that passes this entry's ID, and the new badge; otherwise only the lock is
 * shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIStoryBox : MonoBehaviour
{
    public uint ID;
    public GameObject StoryBg;
    public GameObject Lock;
    public Text NameText;
    public RawImage ShowImage;
    public Button btn;

    public Image New;

    public void Setting(Action<uint> act, bool FlagNew = false)
    {
        if (DataClass.PlayerStoryData.GetStoryUnlock((int)ID))
        {
            ShowImage.texture = ShotManager.GetStoryShot(ID);
            NameText.text = CSVData.CSVStory.GetStoryName(ID);
            if (btn != null)
            {
                // Old listeners are removed so that repeated Setting calls bind only the newest
                // action.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(delegate ()
                {
                    act(ID);
                });
            }

            if (FlagNew)
            {
                New.gameObject.SetActive(true);
            }
            else
            {
                New.gameObject.SetActive(false);
            }

            Lock.gameObject.SetActive(false);
            StoryBg.gameObject.SetActive(true);
        }
        else
        {
            // A locked entry never shows the new badge, even when FlagNew is set.
            New.gameObject.SetActive(false);
            StoryBg.gameObject.SetActive(false);
            Lock.gameObject.SetActive(true);
        }
    }
}
