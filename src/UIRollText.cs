/*
 * The news ticker: the roll table's texts scroll right to left one after another, in ID order,
 * starting again from the first after the last. StageBase calls UpdateRollText each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRollText : MonoBehaviour
{
    public Text RollText;

    const float StartX = 1000f;
    const float EndX = -1000f;
    const float Speed = 200f;

    uint Index = 0;

    public void goRoll()
    {
        Index = 0;
        ShowText();
    }

    public void UpdateRollText()
    {
        Vector3 pos = RollText.transform.localPosition;
        pos.x -= Speed * Time.deltaTime;
        if (pos.x < EndX)
        {
            Index = (Index + 1) % (uint)CSVRoll.GetRollCount();
            ShowText();
            return;
        }

        RollText.transform.localPosition = pos;
    }

    void ShowText()
    {
        RollText.text = CSVRoll.GetRollText(Index);

        Vector3 pos = RollText.transform.localPosition;
        pos.x = StartX;
        RollText.transform.localPosition = pos;
    }
}
