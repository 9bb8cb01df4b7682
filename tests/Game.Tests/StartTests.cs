/*
 * Start and save: a first start from no save, a start from a saved game (its rats in the line,
 * items, furniture, food level, background), more saved rats than the line holds, and the saved
 * queue of rats as rats are called and leave the line to eat.
 */
using System.Collections.Generic;
using System.Linq;
using DataClass;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the stage built from a save through the positions of active rat clones against the Spot
/// objects, and through the save read back.
/// </summary>
public class StartTests
{
    // The active rats under Stage/Rats.
    internal static List<GameObject> Rats()
    {
        Transform t = GameRun.Find("Stage/Rats").transform;
        List<GameObject> rats = new List<GameObject>();
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                rats.Add(t.GetChild(i).gameObject);
            }
        }
        return rats;
    }

    /// <summary>
    /// Requires a clone named "Rat{id}(Clone)" placed exactly on spot's position, compared by
    /// Vector3.Equals with no tolerance.
    /// </summary>
    static void InLine(List<GameObject> rats, uint id, int spot)
    {
        Vector3 pos = GameRun.Find("Stage/Line/Spots/Spot" + spot).transform.position;
        Assert.Contains(rats, r => r.name == "Rat" + id + "(Clone)" && r.transform.position.Equals(pos));
    }

    // A save with count rats in the queue, of IDs 0, 1, 2, 3, 4, 0, ...
    static SaveData Save(int count)
    {
        SaveData save = new SaveData();
        for (int i = 0; i < count; i++)
        {
            save.StageRat.RatIDDatas.Add((uint)(i % 5));
        }
        return save;
    }

    [Fact]
    public void FirstStartMakesTheSaveAndPutsFourRatsInTheLine()
    {
        GameRun.Start();

        Assert.True(DataSaveLoad.Tutorial);
        SaveData saved = GameRun.Saved();
        // A first start buys only food 0, opens only kind 0, and queues four rats of ID 0.
        Assert.Equal(new List<bool> { true, false, false, false }, saved.FoodBought);
        Assert.Equal(new List<uint> { 0 }, saved.OpenRats);
        Assert.Equal(new List<uint> { 0, 0, 0, 0 }, saved.StageRat.RatIDDatas);
        List<GameObject> rats = Rats();
        Assert.Equal(4, rats.Count);
        for (int i = 0; i < 4; i++)
        {
            InLine(rats, 0, i);
        }
        // Food1 is not bought, so it has no Empty object at all.
        GameRun.Find("Stage/Foods/Food0/Empty/Level0");
        Assert.Null(Host.Find("Stage/Foods/Food1/Empty"));
        Assert.Contains("BG texture=BG/0", Host.Dump());
    }

    [Fact]
    public void SavedGameStartsWithItsRatsItemsFurniFoodAndBackground()
    {
        SaveData save = Save(6);
        // Item slot 0 holds item 1 and slot 3 holds item 3, which appear as Item{type}(Clone)
        // under Item{slot}.
        save.StageItems[0] = 1;
        save.StageItems[3] = 3;
        save.FurniID = 2;
        save.FoodBought[1] = true;
        save.FoodLevel = 1;
        save.BG_ID = 1;
        StageBase stage = GameRun.Start(save);

        List<GameObject> rats = Rats();
        Assert.Equal(6, rats.Count);
        for (int i = 0; i < 6; i++)
        {
            InLine(rats, (uint)(i % 5), i);
        }
        GameRun.Find("Stage/Items/Item0/Item1(Clone)");
        GameRun.Find("Stage/Items/Item3/Item3(Clone)");
        GameRun.Find("Stage/Furni/Furni2(Clone)");
        for (int i = 0; i < 2; i++)
        {
            GameRun.Find("Stage/Foods/Food" + i + "/Empty/Level1");
            Assert.Null(Host.Find("Stage/Foods/Food" + i + "/Empty/Level0"));
        }
        Assert.Equal("BG/1", GameRun.Find("Stage/BG").GetComponent<RawImage>().texture.name);
        // BG_ID 1 sets both the background texture and the map material's texture.
        Assert.Equal("MapMat/1", stage.mat.GetTexture("_MainTex").name);
    }

    [Fact]
    public void TwentySavedRatsFillTheLineAndWaitAboveIt()
    {
        GameRun.Start(Save(20));

        List<GameObject> rats = Rats();
        Assert.Equal(20, rats.Count);
        // Only 15 of the 20 rats stand in the line's spots 0 to 14; the other five wait above it.
        for (int i = 0; i < 15; i++)
        {
            InLine(rats, (uint)(i % 5), i);
        }
        // The sections lie above the line (y 0 to 3).
        Assert.Equal(5, rats.Count(r => r.transform.position.y >= 0f));
    }

    [Fact]
    public void CalledRatJoinsTheSavedQueueAndTheFirstLeavesItToEat()
    {
        GameRun.Start(Save(6));
        for (int i = 0; i < 5; i++)
        {
            GameRun.Tap("Stage/Room");
        }
        List<uint> queue = GameRun.Saved().StageRat.RatIDDatas;
        // 6 saved rats plus 1 called rat gives 7. The called rat is last in the queue and still
        // above the line, at y > 0.
        Assert.Equal(7, queue.Count);
        Assert.Single(Rats(), r => r.transform.position.y > 0f && r.name == "Rat" + queue[6] + "(Clone)");

        GameRun.Tap("Stage/Foods/Food0");
        // Feeding sends the first rat to eat, which removes the first queue entry.
        Assert.Equal(queue.Skip(1), GameRun.Saved().StageRat.RatIDDatas);
    }
}
