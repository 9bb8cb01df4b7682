/*
 * A clover bubble left by a rat that ate or played. Setting shows it with the amount; tapping it
 * (Clicked) adds the amount to the saved clovers and hides it. An empty bubble ignores taps.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemClover : MonoBehaviour
{
    public Text CountText;

    uint Amount = 0;

    public void Setting(uint amount)
    {
        Amount = amount;
        CountText.text = amount.ToString();
        gameObject.SetActive(true);
    }

    public void Clicked()
    {
        if (Amount == 0)
        {
            return;
        }

        DataManager.dataclass.Clover += Amount;
        DataManager.SaveData();
        Amount = 0;
        gameObject.SetActive(false);
    }
}
