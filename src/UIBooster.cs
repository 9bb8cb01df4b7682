/*
 * The booster window. The rat booster (UseBooster) calls a run of rats and then cools down; the
 * acorn booster (UseDotoriBooster) costs one acorn and feeds and collects by itself for a while.
 * The window shows the cooldown left and the acorns owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBooster : UIBase
{
    public StageBase Stage;
    public Text CoolTimeText;
    public Text DotoriText;

    // Seconds as "m:ss": 150 -> "2:30".
    public static string GetTimeByInt(int t)
    {
        int min = t / 60;
        int sec = t % 60;
        return HUM_StringControl.Func.PlusStrings(min.ToString(), ":", sec.ToString("00"));
    }

    public override void Open(bool Sound = true, int SendData = 0)
    {
        ShowState();
        base.Open(Sound, SendData);
    }

    void Update()
    {
        ShowState();
    }

    void ShowState()
    {
        CoolTimeText.text = GetTimeByInt(BoosterManager.GetCoolTime());
        DotoriText.text = DataManager.dataclass.Dotori.ToString();
    }

    public void UseBooster()
    {
        if ((BoosterManager.GetCoolTime() == 0) && (BoosterManager.GetBooster() == false))
        {
            BoosterManager.UseBooster(false);
            Stage.UseBooster();
            Out();
        }
    }

    public void UseDotoriBooster()
    {
        if ((DataManager.dataclass.Dotori > 0) && (BoosterManager.GetDotoriBooster() == false))
        {
            DataManager.dataclass.Dotori--;
            DataManager.SaveData();
            BoosterManager.UseDotoriBooster();
            Stage.UseDotoriBooster();
            ShowState();
        }
    }
}
