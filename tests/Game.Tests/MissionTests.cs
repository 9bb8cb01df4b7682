/*
 * Mission progress by playing, the mission window handing out the rewards, and the last
 * mission's goal 0 (rat kinds seen).
 */
using System.Collections.Generic;
using DataClass;
using Missions;
using UnityEngine;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// Path prefix for the mission boxes, and a box index is appended to it: Box + "0" is mission
    /// 0's box, and Box + "1" is the next mission's box.
    /// </summary>
    const string Box = "Stage/UI/Mission/Boxes/Box";


    /// <summary>
    /// Makes five taps on the room. In StageTests the fifth tap empties the gauge and calls one
    /// rat, so each call to this method adds one called rat.
    /// </summary>
    static void CallRat()
    {
        for (int i = 0; i < 5; i++)
        {
            GameRun.Tap("Stage/Room");
        }
    }

    [Fact]
    public void PlayingCompletesMissionZeroAndTheWindowGivesItsRewards()
    {
        // Goal 2 (a booster ending) was reached before this save and not yet shown.
        SaveData save = new SaveData();
        save.StageRat.RatIDDatas.Add(0);
        // Holds the progress of the current mission's three goals. Goal 0 starts at 2 here, so the
        // single rat called below should raise it to 3.
        save.MissionProgress = new List<uint> { 2, 0, 1 };
        save.NewData.MissionNew.Add(new NewMissionData { Index = 0, Mission = 2 });
        GameRun.Start(save);

        CallRat();
        // Calling the rat moves goal 0 from 2 to 3 and leaves the other two goals as they were.
        Assert.Equal(new uint[] { 3, 0, 1 }, GameRun.Saved().MissionProgress);
        // Feeding Food0 lets a rat eat, which raises goal 1 as StageTests shows. That completes
        // mission 0, and Until waits up to 400 steps for MissionCount to reach 1.
        GameRun.Tap("Stage/Foods/Food0");
        GameRun.Until(() => DataManager.dataclass.MissionCount == 1, 400, "mission 0 completed");
        SaveData saved = GameRun.Saved();
        // On completion the progress resets to zeros for the next mission, all three goals are
        // marked new, and CompleteNew records mission index 0 until the window shows it.
        Assert.Equal(new uint[] { 0, 0, 0 }, saved.MissionProgress);
        Assert.Equal(3, saved.NewData.MissionNew.Count);
        Assert.Equal(new List<int> { 0 }, saved.NewData.CompleteNew);

        GameRun.Tap("Stage/UI/Menu/MissionBtn");
        // The stamps animate first; the rewards come after.
        Assert.True(GameRun.On(Box + "0/BG/Mission1/Complete"));
        // No clovers have been given while the stamps are still animating.
        Assert.Equal(0u, GameRun.Saved().Clover);
        GameRun.Until(() => GameRun.Saved().NewData.CompleteNew.Count == 0, 200, "rewards given");
        GameRun.Until(() => GameRun.On(Box + "0/Complete"), 20, "box 0 set again");

        saved = GameRun.Saved();
        Assert.Empty(saved.NewData.MissionNew);
        // After the rewards are given, the save holds 100 clovers, story 0 unlocked and marked
        // new, 1 dotori, 10 gems and a MissionCount of 1.
        Assert.Equal(100u, saved.Clover);
        Assert.Equal(new List<int> { 0 }, saved.Storys);
        Assert.Equal(new List<int> { 0 }, saved.NewData.StoryNew);
        Assert.Equal(1u, saved.Dotori);
        Assert.Equal(10u, saved.Gem);
        Assert.Equal(1, saved.MissionCount);
        for (int i = 1; i <= 3; i++)
        {
            Assert.True(GameRun.On(Box + "0/BG/Mission" + i + "/Complete"));
        }
        // Box 1 is now the open current mission, with goal 1 at 0 of 5, and box 2 stays locked.
        Assert.True(GameRun.On(Box + "1/BG") && !GameRun.On(Box + "1/Lock") && !GameRun.On(Box + "1/Complete"));
        Assert.Equal("0", GameRun.Text(Box + "1/BG/Mission1/Progress"));
        Assert.Equal("5", GameRun.Text(Box + "1/BG/Mission1/Goal"));
        Assert.True(GameRun.On(Box + "2/Lock") && !GameRun.On(Box + "2/BG"));

        // Opened again: nothing is new, nothing is given twice.
        GameRun.Tap("Stage/UI/Mission/Close");
        GameRun.Tap("Stage/UI/Menu/MissionBtn", 100);
        // The clovers are still 100 after reopening, so the rewards are given only once.
        Assert.Equal(100u, GameRun.Saved().Clover);
        Assert.True(GameRun.On(Box + "0/Complete"));
    }

    [Fact]
    public void LastMissionGoalZeroIsTheRatKindsSeen()
    {
        SaveData save = new SaveData();
        // A MissionCount of 2 makes box 2 the current mission. Its goal 0 counts the kinds in
        // OpenRats, which here are 0 and 4, giving 2.
        save.MissionCount = 2;
        save.OpenRats = new List<uint> { 0, 4 };
        GameRun.Start(save);

        GameRun.Tap("Stage/UI/Menu/MissionBtn");
        Assert.Equal("2", GameRun.Text(Box + "2/BG/Mission1/Progress"));
        // Opening the window writes that count into MissionProgress[0] as well as into the box
        // text.
        Assert.Equal(2u, GameRun.Saved().MissionProgress[0]);
        Assert.True(GameRun.On(Box + "1/Complete") && !GameRun.On(Box + "2/Complete") && !GameRun.On(Box + "2/Lock"));

        // The rat called (rat 4, seen already) adds no kind.
        GameRun.Tap("Stage/UI/Mission/Close");
        CallRat();
        SaveData saved = GameRun.Saved();
        Assert.Equal(new List<uint> { 0, 4 }, saved.OpenRats);
        // OpenRats keeps the same two kinds, so goal 0 stays at 2.
        Assert.Equal(2u, saved.MissionProgress[0]);
    }
}
