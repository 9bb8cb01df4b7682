/*
 * The story window and its cartoons, the first start's cartoon and tutorial, the back
 * button, and a missing cartoon bundle.
 */
using System.IO;
using DataClass;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the story and cartoon windows and the tutorial through texture names, texts and active
/// states under Stage/UI.
/// </summary>
public class StoryTests
{
    /// <summary>
    /// Box is a prefix that takes a story id, so Box + "11" is story 11's box.
    /// </summary>
    const string UI = "Stage/UI/", Car = UI + "Cartoon/", Box = UI + "Story/Boxes/Story";

    static string Tex(string path) => GameRun.Find(path).GetComponent<RawImage>().texture.name;

    /// <summary>
    /// Unlocks the given stories and marks only the last one as new. ids must not be empty, because
    /// ids[ids.Length - 1] would then throw.
    /// </summary>
    static void StartWithStories(params int[] ids)
    {
        SaveData save = new SaveData();
        save.Storys.AddRange(ids);
        save.NewData.StoryNew.Add(ids[ids.Length - 1]);
        GameRun.Start(save);
    }


    [Fact]
    public void StoryWindowShowsStoriesAndPlaysTheirCartoons()
    {
        StartWithStories(0, 11);
        GameRun.Tap(UI + "Menu/StoryBtn");

        Assert.Equal("StoryShot/0", Tex(Box + "0/StoryBg/Shot"));
        Assert.Equal("Story 0", GameRun.Text(Box + "0/StoryBg/Name"));
        Assert.False(GameRun.On(Box + "0/New"));
        // Only the last id passed, 11, shows New.
        Assert.True(GameRun.On(Box + "11/New"));
        Assert.True(GameRun.On(Box + "1/Lock") && !GameRun.On(Box + "1/StoryBg"));
        // Complete shows the number of unlocked stories, which is 2 here.
        Assert.Equal("2", GameRun.Text(UI + "Story/Complete"));
        // Opening the window clears StoryNew from the save.
        Assert.Empty(GameRun.Saved().NewData.StoryNew);

        GameRun.Tap(Box + "0");
        // Waits for the cartoon bundle before the pages are read.
        GameRun.CartoonLoaded();
        Assert.Equal("0_0", Tex(Car + "Image"));
        Assert.False(GameRun.On(Car + "Prev") || GameRun.On(Car + "End"));
        GameRun.Tap(Car + "Next/Btn");
        Assert.Equal("0_1", Tex(Car + "Image"));
        // Story 0 has two pages. The first hides Prev and End, and the last shows Prev and End but
        // hides Next.
        Assert.True(GameRun.On(Car + "Prev") && GameRun.On(Car + "End") && !GameRun.On(Car + "Next"));
        GameRun.Tap(Car + "Prev/Btn");
        Assert.Equal("0_0", Tex(Car + "Image"));
        Assert.False(GameRun.On(Car + "Prev") || GameRun.On(Car + "End"));
        GameRun.Tap(Car + "Next/Btn");
        GameRun.Tap(Car + "End/Btn");
        // Ending story 0 closes the cartoon and shows no credit; leaving story 11 opens Credit.
        Assert.False(GameRun.On(UI + "Cartoon") || GameRun.On(UI + "Credit"));

        GameRun.Tap(Box + "11");
        GameRun.CartoonLoaded();
        Assert.Equal("11_0", Tex(Car + "Image"));
        GameRun.Tap(Car + "Out/Btn");
        Assert.False(GameRun.On(UI + "Cartoon"));
        Assert.True(GameRun.On(UI + "Credit"));
    }

    [Fact]
    public void FirstStartPlaysCartoonZeroThenTheTutorial()
    {
        GameRun.Start();
        GameRun.CartoonLoaded();
        Assert.Equal("0_0", Tex(Car + "Image"));
        Host.Key(KeyCode.Escape);
        // Escape does not close the first start's cartoon; only Out does, which then starts the
        // tutorial at guide 5.
        Assert.True(GameRun.On(UI + "Cartoon"));
        GameRun.Tap(Car + "Out/Btn");
        Assert.Equal("Tutorial/5", Tex(UI + "Tutorial/Guide"));

        GameRun.Tap("Stage/Foods/Food0");
        Assert.Equal("Tutorial/6", Tex(UI + "Tutorial/Guide"));
        // Feeding moves the guide to 6, and Until waits up to 400 steps for guide 18, shown once
        // the rat has eaten.
        GameRun.Until(() => Tex(UI + "Tutorial/Guide") == "Tutorial/18", 400, "rat ate");
        for (int i = 0; i < 5; i++)
        {
            GameRun.Tap("Stage/Room");
        }
        Assert.Equal("Tutorial/20", Tex(UI + "Tutorial/Guide"));
        Host.Key(KeyCode.Escape);
        // During this tutorial step Escape does not open the quit popup.
        Assert.False(GameRun.On(UI + "QuitPopup"));

        // Rats are called until one of a new kind opens the Fanfare, a TouchOutUI; a tap closes it.
        for (int i = 0; i < 100 && !GameRun.On(UI + "Fanfare"); i++)
        {
            GameRun.Tap("Stage/Room");
        }
        GameRun.Tap("Stage/Room");
        Assert.False(GameRun.On(UI + "Fanfare"));
        Assert.Equal("Tutorial/25", Tex(UI + "Tutorial/Guide"));

        GameRun.Tap(UI + "Menu/BoosterBtn");
        GameRun.Tap(UI + "Booster/BoosterBtn");
        // Finishing a booster ends the tutorial. The guide is hidden only after one more step.
        GameRun.Until(() => !BoosterManager.GetBooster(), 400, "booster ended");
        Assert.Equal(Tutorial_Step.None, NewTutorial.GetStep());
        Host.Step();
        Assert.False(GameRun.On(UI + "Tutorial/Guide"));
    }

    [Fact]
    public void BackButtonClosesTheLastWindowElseOpensQuit()
    {
        StartWithStories(0);
        Host.Key(KeyCode.Escape);
        Assert.True(GameRun.On(UI + "QuitPopup"));
        Host.Key(KeyCode.Escape);
        // Escape opens the quit popup when no window is open, and a second Escape closes it.
        Assert.False(GameRun.On(UI + "QuitPopup"));

        GameRun.Tap(UI + "Menu/StoryBtn");
        Host.Tap(GameRun.Find(Box + "0"));
        Host.Key(KeyCode.Escape);
        // Escape before the cartoon is loaded leaves both windows open. After loading, each Escape
        // closes the last window opened, cartoon then story, and the quit popup does not open.
        Assert.True(GameRun.On(UI + "Story") && GameRun.On(UI + "Cartoon"));
        GameRun.CartoonLoaded();
        Host.Key(KeyCode.Escape);
        Assert.True(GameRun.On(UI + "Story") && !GameRun.On(UI + "Cartoon"));
        Host.Key(KeyCode.Escape);
        Assert.False(GameRun.On(UI + "Story") || GameRun.On(UI + "QuitPopup"));
    }

    [Fact]
    public void MissingCartoonBundleThrows()
    {
        StartWithStories(0);
        GameRun.Tap(UI + "Menu/StoryBtn");
        string empty = Path.Combine(GameRun.SaveDir, "apk");
        Directory.CreateDirectory(empty);
        // Points dataPath at an empty directory, so no cartoon bundle is found. Stepping after the
        // tap then throws a UnityException.
        Application.dataPath = empty;
        Host.Tap(GameRun.Find(Box + "0"));
        Assert.Throws<UnityException>(() => Host.Step(5));
    }
}
