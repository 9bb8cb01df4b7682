/*
 * Opens the story list. It builds the box list once from the children of StoryBoxsPar, configures
 * each box with a click action and a new badge, and resets the list's scroll position. Every box
 * except the last opens its comic with no callback; the last box's comic opens the credits when it
 * is closed.
 */
using DataClass;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIStory : UIBase
{
    public Text CompleteT;
    public Text MaxCompleteT;

    public Transform StoryBoxsPar;
    public List<UIStoryBox> StoryBoxs = new List<UIStoryBox>();

    public UICartoon cartton;
    public UI_Credit credit;

    private void Load()
    {
        for(int i = 0; i < StoryBoxsPar.childCount; ++i)
        {
            StoryBoxs.Add(StoryBoxsPar.GetChild(i).GetComponent<UIStoryBox>());
        }
    }

    public override void Open(bool Sound = true, int SendData = 0)
    {
        bool Check = false;
        if (StoryBoxs.Count == 0)
        {
            Load();
        }

        for (int i = 0; i < StoryBoxs.Count; ++i)
        {
           
            // Badges are matched by the box's position i against the StoryNew entries, not by the
            // box's ID.
            if(NewDataManager.GetNewStoryCount() > 0)
            {
                List<int> storyNew = DataManager.dataclass.NewData.StoryNew;

                Check = false;

                for(int k = 0; k < storyNew.Count; k++)
                {
                    if(storyNew[k] == i)
                    {
                        Check = true;
                    }
                }

                // The final box gets LastCartoon, so closing its comic leads into the credits.
                if (i == StoryBoxs.Count - 1)
                {
                    if (Check)
                    {
                        StoryBoxs[i].Setting(LastCartoon, true);
                    }
                    else
                    {
                        StoryBoxs[i].Setting(LastCartoon);
                    }
                }
                else
                {
                    if (Check)
                    {
                        StoryBoxs[i].Setting(OpenCartoon, true);
                    }
                    else
                    {
                        StoryBoxs[i].Setting(OpenCartoon);
                    }
                }
            }
            else
            {
                if (i == StoryBoxs.Count - 1)
                {
                    StoryBoxs[i].Setting(LastCartoon);
                }
                else
                {
                    StoryBoxs[i].Setting(OpenCartoon);
                }
            }
                       
        }

        CompleteT.text = PlayerStoryData.GetStoryCount().ToString();
        // New flags are cleared only after the badges are set, so each badge appears for one
        // opening.
        NewDataManager.ClearNewStory();
        StoryBoxsPar.localPosition = Vector3.zero;

        // Passing false opens the panel without the default sound.
        base.Open(false);
    }

    private void OpenCartoon(uint ID)
    {
        // Uses the overload that clears any stored callback.
        StartCoroutine(cartton.Setting(ID, this));
    }

    private void LastCartoon(uint ID)
    {
        // OpenCredit becomes the comic's callback and runs when the comic closes.
        StartCoroutine(cartton.Setting(ID, OpenCredit));
    }

    private void OpenCredit()
    {
        Debug.Log("Open Credit");
        credit.Open();
    }


}
