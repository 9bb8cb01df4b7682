/*
 * The window that celebrates a rat seen for the first time: its picture and name. It closes on a
 * tap or after 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFanfare : TouchOutUI
{
    public RawImage Shot;
    public Text NameText;

    public void Open(uint id)
    {
        Shot.texture = Resources.Load<Texture2D>(GetLocalData.GetRatShotPath(id));
        NameText.text = CSVRatData.GetRatName(id);
        base.Open();
    }
}
