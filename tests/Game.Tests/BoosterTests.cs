/*
 * The boosters, from the booster window of the Stage: the rat booster (a run of rats called by the
 * gauge filling by itself, then a cooldown) and the acorn booster (bowls filled and clovers
 * collected by themselves for 180 s, paid with an acorn).
 */
using DataClass;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoosterTests
{
    [Fact]
    public void BoosterCallsItsRatsThenCoolsDown()
    {
        GameRun.Start(new SaveData());
        try
        {
            GameRun.Tap("Stage/UI/Menu/BoosterBtn");
            GameRun.Tap("Stage/UI/Booster/BoosterBtn");
            Assert.Null(Host.Find("Stage/UI/Booster"));
            GameRun.Find("Stage/UI/BoosterAni");
            Assert.Equal("5", GameRun.Text("Stage/UI/BoosterText"));
            Assert.True(GameRun.Find("Stage/UI/Guage/Fill").GetComponent<Image>().fillAmount > 0f);
            GameRun.Until(() => StartTests.Rats().Count == 5, 25, "the first rat called");
            Assert.Equal("4", GameRun.Text("Stage/UI/BoosterText"));

            // Refused while it runs: the window stays open.
            GameRun.Tap("Stage/UI/Menu/BoosterBtn");
            GameRun.Tap("Stage/UI/Booster/BoosterBtn");
            GameRun.Tap("Stage/UI/Booster/Close");

            GameRun.Until(() => BoosterManager.GetBooster() == false, 100, "the booster's end");
            Assert.Equal(9, StartTests.Rats().Count);
            Assert.Null(Host.Find("Stage/UI/BoosterText"));
            SaveData saved = GameRun.Saved();
            Assert.Equal(150f, saved.Booster.CoolTime);
            Assert.Equal(1u, saved.MissionProgress[2]);

            GameRun.Tap("Stage/UI/Menu/BoosterBtn", 0);
            Assert.Equal("2:30", GameRun.Text("Stage/UI/Booster/CoolTime"));
            Host.Step(30);
            Assert.Equal("2:28", GameRun.Text("Stage/UI/Booster/CoolTime"));
            GameRun.Tap("Stage/UI/Booster/BoosterBtn");
            Assert.False(BoosterManager.GetBooster());
            GameRun.Find("Stage/UI/Booster");

            // A cooldown that runs out is saved as 0.
            DataManager.dataclass.Booster.CoolTime = 2f;
            Host.Step(60);
            Assert.Equal(0f, GameRun.Saved().Booster.CoolTime);
        }
        finally
        {
            BoosterManager.EndBooster();
        }
    }

    [Fact]
    public void AcornBoosterFeedsAndCollectsFor180Seconds()
    {
        SaveData save = new SaveData();
        save.Dotori = 1;
        GameRun.Start(save);
        GameRun.Tap("Stage/UI/Menu/BoosterBtn");
        GameRun.Tap("Stage/UI/Booster/DotoriBtn", 0);
        Assert.Equal(0u, GameRun.Saved().Dotori);
        Assert.Equal("3:00", GameRun.Text("Stage/UI/DotoriBoosterText"));
        GameRun.Find("Stage/UI/DotoriBoosterAni");

        // Steps until done, at most up to frame limit since the tap.
        int frames = 0;
        void Until(System.Func<bool> done, int limit)
        {
            for (; frames < limit && !done(); frames++)
            {
                Host.Step();
            }
            Assert.True(done(), "not by frame " + limit);
        }
        Until(() => GameRun.Text("Stage/UI/DotoriBoosterText") == "2:59", 20);
        // A rat eats from the bowl the booster filled; its clovers are collected, the bowl filled again.
        Until(() => DataManager.dataclass.Clover == 5, 200);
        Assert.Equal(5u, GameRun.Saved().Clover);
        Until(() => GameRun.On("Stage/Foods/Food0/Full"), frames + 21);
        Until(() => BoosterManager.GetDotoriBooster() == false, 3600);
        Assert.Equal(3600, frames);
        Assert.Null(Host.Find("Stage/UI/DotoriBoosterAni"));

        // No acorn left: it does not start.
        GameRun.Tap("Stage/UI/Booster/DotoriBtn");
        Assert.False(BoosterManager.GetDotoriBooster());
        Assert.Null(Host.Find("Stage/UI/DotoriBoosterText"));
    }
}
