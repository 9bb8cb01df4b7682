/*
 * The stage: calling a rat with the gauge, the many-rats popup, the rat cycle (food,
 * eating, clover, playing, gift), collecting clovers, the rat pool, the rolling text and the
 * line's spot rules. Spot i of the line is at (-1 - i, -3), Food0's bowl path ends at (0, -4.4).
 */
using System.Collections.Generic;
using System.Linq;
using DataClass;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the stage through taps and Host steps, and checks positions through the pool's StageRat
/// components.
/// </summary>
public class StageTests
{
    /// <summary>
    /// Builds a save whose rat queue holds the given IDs in order.
    /// </summary>
    static SaveData Save(params uint[] rats)
    {
        SaveData s = new SaveData();
        s.StageRat.RatIDDatas.AddRange(rats);
        return s;
    }

    // Every rat of the pool, in the order the pool made them.
    static List<StageRat> Rats(StageBase stage)
    {
        Transform t = stage.RatPoolManager.transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<StageRat>()).ToList();
    }

    /// <summary>
    /// Accepts positions within 0.05 units, so a moving rat counts as arrived near its target.
    /// </summary>
    static bool At(StageRat r, float x, float y)
    {
        return Vector3.Distance(r.transform.position, new Vector3(x, y, 0f)) < 0.05f;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FifthTapCallsARatThatFliesToASectionAndANewKindOpensTheFanfare(bool allSeen)
    {
        SaveData save = new SaveData();
        save.OpenRats = allSeen ? new List<uint> { 0, 1, 2, 3, 4 } : new List<uint>();
        StageBase stage = GameRun.Start(save);
        Image fill = GameRun.Find("Stage/UI/Guage/Fill").GetComponent<Image>();
        for (int i = 0; i < 4; i++)
        {
            GameRun.Tap("Stage/Room");
        }
        // Four taps fill 0.8 of the gauge, so each tap adds 0.2. The fifth tap calls a rat and
        // resets the fill to 0.
        Assert.Equal(0.8f, fill.fillAmount, 3);
        GameRun.Tap("Stage/Room");
        Assert.Equal(0f, fill.fillAmount);
        // Exactly one active rat is flying, shown by its Sky object; that rat is the one just
        // called.
        StageRat rat = Assert.Single(Rats(stage), r => r.gameObject.activeSelf && r.Sky.activeSelf);
        // The fanfare opens only when the called kind was not already in OpenRats.
        Assert.Equal(allSeen, !GameRun.On("Stage/UI/Fanfare"));
        if (!allSeen)
        {
            Assert.Equal("RatShot/" + rat.ID, GameRun.Find("Stage/UI/Fanfare/Shot").GetComponent<RawImage>().texture.name);
            // The name is indexed by rat ID; for example, ID 2 shows "White".
            Assert.Equal(new[] { "Gray", "Brown", "White", "Black", "Gold" }[rat.ID], GameRun.Text("Stage/UI/Fanfare/Name"));
            // It closes by itself after 3 seconds.
            Host.Step(60);
            Assert.Null(Host.Find("Stage/UI/Fanfare"));
        }
        GameRun.Until(() => rat.Base.activeSelf && !rat.Sky.activeSelf, 200, "the rat lands");
        Assert.InRange(rat.transform.position.y, 0f, 2f);
        Assert.InRange(rat.transform.position.x, -10f, 10f);
        // Expected OpenRats: with all kinds seen, 0 to 4 plus rat.ID collapses to 0 to 4 by
        // Distinct. Otherwise it is just the called rat's ID.
        Assert.Equal(new uint[] { 0, 1, 2, 3, 4 }.Take(allSeen ? 5 : 0).Append(rat.ID).Distinct(), GameRun.Saved().OpenRats);
    }

    [Fact]
    public void At75RatsTheGaugeOpensManyRatsPopupWhichClosesOnATapOrAfter3s()
    {
        // Fills the queue with MaxStageRatCount rats of ID 0, so a full gauge opens the popup.
        GameRun.Start(Save(new uint[StageBase.MaxStageRatCount]));
        for (int round = 0; round < 2; round++)
        {
            // The closing tap of round 0 filled a step already.
            for (int i = round; i < 5; i++)
            {
                GameRun.Tap("Stage/Room");
            }
            GameRun.Find("Stage/UI/ManyRatsPopup");
            if (round == 0)
            {
                GameRun.Tap("Stage/Room");
            }
            else
            {
                // The popup is still shown after 55 steps and gone after 6 more, so it closes on
                // its own without a tap.
                Host.Step(55);
                GameRun.Find("Stage/UI/ManyRatsPopup");
                Host.Step(6);
            }
            Assert.Null(Host.Find("Stage/UI/ManyRatsPopup"));
        }
        // The saved queue holds 75 entries after both rounds.
        Assert.Equal(75, GameRun.Saved().StageRat.RatIDDatas.Count);
    }

    [Fact]
    public void AFedRatEatsLeavesTheBowlsCloverPlaysWithTheItemAndLeavingBringsTheGift()
    {
        // One rat of ID 2, food level 2, and item type 1 in item slot 0.
        SaveData save = Save(2);
        save.FoodLevel = 2;
        save.StageItems[0] = 1;
        StageBase stage = GameRun.Start(save);
        StageRat rat = Rats(stage).First(r => r.gameObject.activeSelf);
        Assert.True(At(rat, -1f, -3f));

        GameRun.Tap("Stage/Foods/Food0");
        GameRun.Find("Stage/Foods/Food0/Full/Level2");
        // A full bowl's collider is disabled, so it cannot be tapped again while it is full.
        Assert.False(stage.Foods[0].GetComponent<BoxCollider>().enabled);
        GameRun.Until(() => At(rat, 0f, -4.4f), 100, "the rat walks to the bowl");
        // After 110 more steps the food is still there; the clover bubble then appears within 20
        // more steps, and the Full object goes away.
        Host.Step(110);
        GameRun.Find("Stage/Foods/Food0/Full");
        GameRun.Until(() => GameRun.On("Stage/Foods/Food0/Clover"), 20, "eaten after 6 s");
        Assert.Null(Host.Find("Stage/Foods/Food0/Full"));
        Assert.Equal("12", GameRun.Text("Stage/Foods/Food0/Clover/Count"));
        SaveData saved = GameRun.Saved();
        // Eating raises goal 1 of the mission, and the rat has left the queue, which is now empty.
        Assert.Equal(1u, saved.MissionProgress[1]);
        Assert.Empty(saved.StageRat.RatIDDatas);

        GameRun.Until(() => GameRun.On("Stage/Items/Item0/Clover"), 600, "the rat plays with the item");
        Assert.Equal("20", GameRun.Text("Stage/Items/Item0/Clover/Count"));
        // The gift shows only once the rat leaves, not while it plays with the item.
        Assert.Null(Host.Find("Stage/UI/Gift"));
        GameRun.Until(() => !rat.gameObject.activeSelf, 600, "the rat leaves");
        GameRun.Find("Stage/UI/Gift");
    }

    [Fact]
    public void MenuButtonsIgnoreClearPixelsAndStillOpenTheirWindowsAndFedBowlsRock()
    {
        StageBase stage = GameRun.Start(new SaveData());
        // A threshold of 0.1 means taps on nearly clear pixels miss the button, while the button
        // still opens its window.
        Assert.Equal(0.1f, GameRun.Find("Stage/UI/Menu/StoryBtn").GetComponent<Image>().alphaHitTestMinimumThreshold);
        GameRun.Tap("Stage/UI/Menu/StoryBtn");
        GameRun.Find("Stage/UI/Story");

        GameRun.Tap("Stage/Foods/Food0");
        Host.Step(21);
        // After 21 steps the fed bowl is turned 10 degrees either way, read as 10 or 350. The
        // unfed Food1 bowl stays unrotated.
        Assert.Contains(Mathf.Round(stage.Foods[0].Full.transform.localRotation.eulerAngles.y), new[] { 10f, 350f });
        Assert.Equal(Quaternion.identity, stage.Foods[1].Full.transform.localRotation);
    }

    [Fact]
    public void TappingABubbleAddsItsCloversAndHidesItAndAnEmptyBubbleGivesNothing()
    {
        SaveData save = new SaveData();
        save.Clover = 100;
        StageBase stage = GameRun.Start(save);
        GameRun.Tap("Stage/Foods/Food0");
        GameRun.Until(() => GameRun.On("Stage/Foods/Food0/Clover"), 300, "the bubble shows");
        GameRun.Tap("Stage/Foods/Food0/Clover");
        Assert.Null(Host.Find("Stage/Foods/Food0/Clover"));
        // The bubble adds 5 clovers: 100 + 5 = 105.
        Assert.Equal(105u, GameRun.Saved().Clover);

        // As the acorn booster does: the collected bubble and one never shown.
        stage.Clovers[0].Clicked();
        stage.Clovers[5].Clicked();
        Assert.Equal(105u, DataManager.dataclass.Clover);
    }

    [Fact]
    public void ThePoolGrowsForMoreRatsOfAnIDAndReusesAReturnedRat()
    {
        StageBase stage = GameRun.Start(Save(1, 1, 1, 1, 1, 1));
        List<StageRat> ones = Rats(stage).Where(r => r.ID == 1).ToList();
        List<StageRat> line = ones.Where(r => r.gameObject.activeSelf).ToList();
        // Six rats of ID 1 need six distinct pool objects, so the pool grows for them.
        Assert.Equal(6, line.Distinct().Count());

        line[2].gameObject.SetActive(false);
        // GetObj hands back the deactivated rat instead of making a new one, so the number of ID 1
        // rats stays the same.
        Assert.Same(line[2], stage.RatPoolManager.GetObj<StageRat>(1));
        Assert.Equal(ones.Count, Rats(stage).Count(r => r.ID == 1));
    }

    [Fact]
    public void TheRollingTextShowsTheRollTableOneAfterAnother()
    {
        GameRun.Start(new SaveData());
        Text text = GameRun.Find("Stage/UI/Roll/Text").GetComponent<Text>();
        List<string> seen = new List<string> { text.text };
        // Records each text change over 650 steps. The table runs three lines and then starts
        // again at the first.
        for (int i = 0; i < 650; i++)
        {
            Host.Step();
            if (text.text != seen[seen.Count - 1])
            {
                seen.Add(text.text);
            }
        }
        string first = "Tap the room to call a rat";
        Assert.Equal(new[] { first, "Feed acorns to hungry rats", "Finish missions to unlock stories", first }, seen);
    }

    [Fact]
    public void ARatMovesUpOnlyIntoAnEmptySpotAndSpot0WaitsForFood()
    {
        StageBase stage = GameRun.Start(new SaveData());
        // On a new save the line holds four rats in spots 0 to 3, and they are the first four
        // objects in the pool.
        List<StageRat> line = Rats(stage).Take(4).ToList();
        for (int i = 0; i < 5; i++)
        {
            GameRun.Tap("Stage/Room");
        }
        StageRat called = Rats(stage).Single(r => r.gameObject.activeSelf && !line.Contains(r));
        // The called rat joins at spot 14, at x = -1 - 14 = -15.
        GameRun.Until(() => At(called, -15f, -3f), 1000, "the called rat joins at spot 14");
        // It moves up one spot at a time to spot 4, at x = -5, and stops there because spot 3 is
        // taken.
        GameRun.Until(() => At(called, -5f, -3f), 300, "it moves up to spot 4");
        Host.Step(100);
        Assert.True(At(called, -5f, -3f), "spot 3 is taken");
        for (int i = 0; i < 4; i++)
        {
            Assert.True(At(line[i], -1f - i, -3f), "no food: spot " + i + " waits");
        }

        GameRun.Tap("Stage/Foods/Food0");
        GameRun.Until(() => At(line[0], 0f, -4.4f), 100, "the first rat reaches the bowl");
        // The second rat stays at spot 1 until the first has left spot 0.
        Assert.True(At(line[1], -2f, -3f), "spot 0 was not empty yet");
        // Once spot 0 empties, each rat moves up one spot; the called rat reaches spot 3 at x =
        // -4.
        GameRun.Until(() => At(called, -4f, -3f), 100, "the line moves up");
        Host.Step(300);
        for (int i = 1; i < 4; i++)
        {
            // line[i] now sits at spot i - 1, at x = -i. line[1] waits at spot 0 because the bowl
            // is empty.
            Assert.True(At(line[i], -i, -3f), "the bowl is empty: the line waits");
        }
    }
}
