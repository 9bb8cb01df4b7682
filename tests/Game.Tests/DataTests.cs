/*
 * The game's data: the nine CSV tables loaded through CSVManager and read through their getters,
 * the mission reward codes, and the booster window's m:ss times.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DataClass;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the data layer end to end: the first test finds the real Resources folder from the test
/// binaries, loads every table and reads one row of each, then reloads copies ending in a newline
/// under a comma-decimal culture. The other two tests build MissionReward values and call
/// UIBooster.GetTimeByInt directly, without loading any table.
/// </summary>
public class DataTests
{
    [Fact]
    public void AllNineTablesLoadAndServeTheirRows()
    {
        // Walks up from the build output, one folder at a time, until a folder holding
        // src/Game.csproj is found, so the test reads the same CSV files the game ships.
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "src", "Game.csproj")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        Resources.Root = Path.Combine(dir, "src", "Resources");
        // LoadCsv runs with a fresh save in DataManager.dataclass, its FurniBuyCount set to 1.
        DataManager.dataclass = new SaveData();
        DataManager.dataclass.FurniBuyCount = 1;

        CSVManager.LoadCsv();

        Assert.Equal("Brown", CSVRatData.GetRatName(1));
        Assert.Equal(15u, CSVRatData.GetItemMoneyByID(1));
        Assert.Equal("Wheel", CSVItem.GetItemName(2));
        Assert.Equal(1u, CSVItem.GetChainRatID(2));
        Assert.Equal(200u, CSVItem.GetItemValue(2));
        Assert.Equal(8u, CSVFood.GetFoodClover(1));
        Assert.Equal(100u, CSVFood.GetFoodValue(1));
        Assert.Equal("Story 11", CSVData.CSVStory.GetStoryName(11));
        Assert.Equal(2u, CSVData.CSVStory.GetStoryCuts(11));
        Assert.Equal("Garden", CSVBackGround.GetBGName(1));
        Assert.Equal(100u, CSVBackGround.GetBGValue(1));
        Assert.Equal("Tower", CSVFurni.GetFurniName(2));
        Assert.Equal("a tower with stairs", CSVFurni.GetFurniExplain(2));
        Assert.Equal(2u, CSVMission.GetMissionGoal(1, 1));
        MissionReward reward = CSVMission.GetMissionReward(1, 0);
        Assert.Equal(MissionRewardType.Item, reward.type);
        Assert.Equal(1u, reward.Amount);
        Assert.Equal(MissionRewardType.Background, CSVMission.GetLastMissionReward(1).type);
        Assert.Equal(6, CSVBooster.GetRatCount());
        Assert.Equal(0.6f, CSVBooster.GetPercent());
        Assert.Equal("Finish missions to unlock stories", CSVRoll.GetRollText(2));
        // An id with no row throws KeyNotFoundException rather than giving null or a default.
        Assert.Throws<KeyNotFoundException>(() => CSVItem.GetItemName(99));

        // Tables saved with a newline at the end, read on a device whose decimal separator is a comma.
        string copy = Path.Combine(Path.GetTempPath(), "ratcsv-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(copy, "csv"));
        foreach (string file in Directory.GetFiles(Path.Combine(Resources.Root, "csv")))
        {
            // Each table is copied with one extra newline, so the reload sees an empty last line
            // after the data.
            File.WriteAllText(Path.Combine(copy, "csv", Path.GetFileName(file)), File.ReadAllText(file) + "\n");
        }
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // A German culture writes 0.6 as "0,6", so reading 0.6f here shows the tables are not
            // parsed with the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // Resources.Load caches each path, so the reset comes before the reload for the copied
            // files to be read at all.
            Host.Reset();
            Resources.Root = copy;
            CSVManager.LoadCsv();
            Assert.Equal(0.6f, CSVBooster.GetPercent());
            Assert.Equal("Finish missions to unlock stories", CSVRoll.GetRollText(2));
        }
        finally
        {
            // Runs even when an assertion fails, so later tests get the usual culture back and the
            // temporary folder is gone.
            CultureInfo.CurrentCulture = culture;
            Directory.Delete(copy, true);
        }
    }

    [Fact]
    public void MissionRewardCodesGiveTypeAndAmount()
    {
        // The last code has a letter with no type of its own and still gives Clover, with amount
        // 5.
        string[] codes = { "C_100", "G_7", "I_2", "S_1", "B_3", "D_4", "X_5" };
        MissionRewardType[] types = { MissionRewardType.Clover, MissionRewardType.Gem, MissionRewardType.Item,
            MissionRewardType.Story, MissionRewardType.Background, MissionRewardType.Dototy, MissionRewardType.Clover };
        uint[] amounts = { 100, 7, 2, 1, 3, 4, 5 };
        for (int i = 0; i < codes.Length; i++)
        {
            MissionReward reward = new MissionReward(codes[i]);
            Assert.Equal(types[i], reward.type);
            Assert.Equal(amounts[i], reward.Amount);
        }
        // An empty code is expected to throw IndexOutOfRangeException, not to give a default
        // reward.
        Assert.Throws<IndexOutOfRangeException>(() => new MissionReward(""));
    }

    [Fact]
    public void TimesShowAsMinutesAndSeconds()
    {
        // Seconds become minutes and two-digit seconds: 150 is 2 min 30 s, shown "2:30", and 59
        // stays under a minute as "0:59".
        Assert.Equal("0:00", UIBooster.GetTimeByInt(0));
        Assert.Equal("0:59", UIBooster.GetTimeByInt(59));
        Assert.Equal("2:30", UIBooster.GetTimeByInt(150));
    }
}
