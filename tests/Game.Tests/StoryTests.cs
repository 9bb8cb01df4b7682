/*
 * The story window and its cartoons, the first start's cartoon and tutorial, the back
 * button, and a missing cartoon bundle.
 */
using System.IO;
using DataClass;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    const string UI = "Stage/UI/", Car = UI + "Cartoon/", Box = UI + "Story/Boxes/Story";

    static bool On(string path) => Host.Find(path) != null;
    static string Tex(string path) => GameRun.Find(path).GetComponent<RawImage>().texture.name;

    static void StartWithStories(params int[] ids)
    {
        SaveData save = new SaveData();
        save.Storys.AddRange(ids);
        save.NewData.StoryNew.Add(ids[ids.Length - 1]);
        GameRun.Start(save);
    }

    static void Loaded() => GameRun.Until(() => On(Car + "Next/Btn") && !UICartoon.CartoonFlag, 100, "cartoon loaded");

    [Fact]
    public void StoryWindowShowsStoriesAndPlaysTheirCartoons()
    {
        StartWithStories(0, 11);
        GameRun.Tap(UI + "Menu/StoryBtn");

        Assert.Equal("StoryShot/0", Tex(Box + "0/StoryBg/Shot"));
        Assert.Equal("Story 0", GameRun.Find(Box + "0/StoryBg/Name").GetComponent<Text>().text);
        Assert.False(On(Box + "0/New"));
        Assert.True(On(Box + "11/New"));
        Assert.True(On(Box + "1/Lock") && !On(Box + "1/StoryBg"));
        Assert.Equal("2", GameRun.Find(UI + "Story/Complete").GetComponent<Text>().text);
        Assert.Empty(GameRun.Saved().NewData.StoryNew);

        GameRun.Tap(Box + "0");
        Loaded();
        Assert.Equal("0_0", Tex(Car + "Image"));
        Assert.False(On(Car + "Prev") || On(Car + "End"));
        GameRun.Tap(Car + "Next/Btn");
        Assert.Equal("0_1", Tex(Car + "Image"));
        Assert.True(On(Car + "Prev") && On(Car + "End") && !On(Car + "Next"));
        GameRun.Tap(Car + "Prev/Btn");
        Assert.Equal("0_0", Tex(Car + "Image"));
        Assert.False(On(Car + "Prev") || On(Car + "End"));
        GameRun.Tap(Car + "Next/Btn");
        GameRun.Tap(Car + "End/Btn");
        Assert.False(On(UI + "Cartoon") || On(UI + "Credit"));

        GameRun.Tap(Box + "11");
        Loaded();
        Assert.Equal("11_0", Tex(Car + "Image"));
        GameRun.Tap(Car + "Out/Btn");
        Assert.False(On(UI + "Cartoon"));
        Assert.True(On(UI + "Credit"));
    }

    [Fact]
    public void FirstStartPlaysCartoonZeroThenTheTutorial()
    {
        GameRun.Start();
        Loaded();
        Assert.Equal("0_0", Tex(Car + "Image"));
        Host.Key(KeyCode.Escape);
        Assert.True(On(UI + "Cartoon"));
        GameRun.Tap(Car + "Out/Btn");
        Assert.Equal("Tutorial/5", Tex(UI + "Tutorial/Guide"));

        GameRun.Tap("Stage/Foods/Food0");
        Assert.Equal("Tutorial/6", Tex(UI + "Tutorial/Guide"));
        GameRun.Until(() => Tex(UI + "Tutorial/Guide") == "Tutorial/18", 400, "rat ate");
        for (int i = 0; i < 5; i++)
        {
            GameRun.Tap("Stage/Room");
        }
        Assert.Equal("Tutorial/20", Tex(UI + "Tutorial/Guide"));
        Host.Key(KeyCode.Escape);
        Assert.False(On(UI + "QuitPopup"));

        // Rats are called until one of a new kind opens the Fanfare, a TouchOutUI; a tap closes it.
        for (int i = 0; i < 100 && !On(UI + "Fanfare"); i++)
        {
            GameRun.Tap("Stage/Room");
        }
        GameRun.Tap("Stage/Room");
        Assert.False(On(UI + "Fanfare"));
        Assert.Equal("Tutorial/25", Tex(UI + "Tutorial/Guide"));

        GameRun.Tap(UI + "Menu/BoosterBtn");
        GameRun.Tap(UI + "Booster/BoosterBtn");
        GameRun.Until(() => !BoosterManager.GetBooster(), 400, "booster ended");
        Assert.Equal(Tutorial_Step.None, NewTutorial.GetStep());
        Host.Step();
        Assert.False(On(UI + "Tutorial/Guide"));
    }

    [Fact]
    public void BackButtonClosesTheLastWindowElseOpensQuit()
    {
        StartWithStories(0);
        Host.Key(KeyCode.Escape);
        Assert.True(On(UI + "QuitPopup"));
        Host.Key(KeyCode.Escape);
        Assert.False(On(UI + "QuitPopup"));

        GameRun.Tap(UI + "Menu/StoryBtn");
        Host.Tap(GameRun.Find(Box + "0"));
        Host.Key(KeyCode.Escape);
        Assert.True(On(UI + "Story") && On(UI + "Cartoon"));
        Loaded();
        Host.Key(KeyCode.Escape);
        Assert.True(On(UI + "Story") && !On(UI + "Cartoon"));
        Host.Key(KeyCode.Escape);
        Assert.False(On(UI + "Story") || On(UI + "QuitPopup"));
    }

    [Fact]
    public void MissingCartoonBundleThrows()
    {
        StartWithStories(0);
        GameRun.Tap(UI + "Menu/StoryBtn");
        string empty = Path.Combine(GameRun.SaveDir, "apk");
        Directory.CreateDirectory(empty);
        Application.dataPath = empty;
        Host.Tap(GameRun.Find(Box + "0"));
        Assert.Throws<UnityException>(() => Host.Step(5));
    }
}
