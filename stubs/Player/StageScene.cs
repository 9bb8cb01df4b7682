/*
 * Stands in for the Stage scene file: every object of the Stage scene, with its components and
 * their fields wired as the scene would have them, and the scene's Button onClick entries. No
 * game logic. Positions are world x, y (the camera shows x, y as the screen point):
 *   the line of 15 spots at y = -3 from x = -1 (spot 0, next to the bowls) to x = -15 (spot 14),
 *   the four food bowls at y = -5 (x 0 to 4.5), the six item places at y = -9, the furniture at
 *   (8, -9), the sections where rats wait at y 0..3, the room's free floor ("Room") at (0, 5).
 * Windows, popups, clover bubbles and booster effects start inactive: the game shows them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build lays out the Stage scene's objects under one root carrying StageBase and assigns each
/// StageBase field, then BuildUI adds the interface and links each menu and Close button's onClick
/// to a window's Open or Out. The rat pool copies Prefabs.Rats at build time, so Prefabs.Register
/// has to run before the scene is loaded, as PlayerHost.Start does. Make sets world positions when
/// coordinates are given, so a point keeps its x, y whatever its parent, and Path and MakeSection
/// build every route and area from such points. Stage.Clovers takes the four bowl bubbles first,
/// then item bubbles from index FoodCount until the array is full.
/// </summary>
public static class StageScene
{
    const int LineCount = 15;
    const int FoodCount = 4;
    const int ItemCount = 6;
    const int SectionCount = 5;
    const int StoryCount = 12;
    const int MissionBoxCount = 3;

    public static void Build()
    {
        GameObject root = new GameObject("Stage");
        Transform t = root.transform;
        StageBase stage = root.AddComponent<StageBase>();

        Make("Camera", t).AddComponent<Camera>();
        // The floor of the room: nothing on it, away from the bowls' colliders.
        Make("Room", t, 0f, 5f);

        // This stub's Material is made with no arguments, unlike Unity, where Material has no
        // parameterless constructor and is made from a shader or another material.
        stage.mat = new Material();
        stage.mat.name = "StageMat";
        stage.BG = Make("BG", t).AddComponent<RawImage>();

        // Rats
        stage.RatPoolManager = Make("Rats", t).AddComponent<RatPoolManager>();
        stage.RatPoolManager.Prefabs = new List<RatPoolManager.StageControlPrefab>(Prefabs.Rats);
        stage.SpawnSpot = Make("Spawn", t, 0f, 10f).transform;
        stage.Left = Make("Left", t, -12f, 0f).transform;
        stage.Right = Make("Right", t, 12f, 0f).transform;

        // The line
        Transform line = Make("Line", t).transform;
        stage.LineStart = Make("Start", line, -16f, -3f).transform;
        stage.LineSpotPar = Make("Spots", line).transform;
        for (int i = 0; i < LineCount; i++)
        {
            Make("Spot" + i, stage.LineSpotPar, -1f - i, -3f);
        }
        stage.LeftOutPar = Path("LeftOut", t, -4f, -6.5f, -10f, -7f, -20f, -7f);
        stage.RightOutPar = Path("RightOut", t, 8f, -6.5f, 12f, -7f, 20f, -7f);

        // Sections above the line, side by side
        Transform sections = Make("Sections", t).transform;
        for (int i = 0; i < SectionCount; i++)
        {
            float x = -10f + (4f * i);
            stage.PlySections[i] = MakeSection("Ply" + i, sections, x, x + 4f, 0f, 2f);
            stage.AroundSections[i] = MakeSection("Around" + i, sections, x, x + 4f, 0f, 3f);
        }

        // Food bowls: 0-1 send the rat out to the left, 2-3 to the right.
        Transform foods = Make("Foods", t).transform;
        StageFoodAniManager foodAni = foods.gameObject.AddComponent<StageFoodAniManager>();
        foodAni.ani = new Transform[FoodCount];
        for (int i = 0; i < FoodCount; i++)
        {
            float x = 1.5f * i;
            float side = (i < 2) ? -1f : 1f;
            GameObject go = Make("Food" + i, foods, x, -5f);
            go.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 1f);
            StageFood food = go.AddComponent<StageFood>();
            food.Left = (i < 2);
            food.Empty = Levels("Empty", go.transform, x, -5f);
            food.Full = Levels("Full", go.transform, x, -5f);
            foodAni.ani[i] = food.Full.transform;
            food.PathPar = Path("Path", go.transform, x - 0.5f, -4f, x, -4.4f);
            food.OutPathPar = Path("OutPath", go.transform, x, -6.2f, x + side, -6.5f);
            food.UIClover = Clover(go.transform, x, -4f);
            stage.Foods[i] = food;
            stage.Clovers[i] = food.UIClover;
        }

        // Item places: the first four bubbles are collected by the acorn booster too.
        Transform items = Make("Items", t).transform;
        for (int i = 0; i < ItemCount; i++)
        {
            float x = -5f + (2f * i);
            float side = (x < 0f) ? -20f : 20f;
            GameObject go = Make("Item" + i, items, x, -9f);
            StageItem item = go.AddComponent<StageItem>();
            item.LeftPathPar = Path("LeftPath", go.transform, -3f, -7f, x - 0.5f, -8.5f);
            item.RightPathPar = Path("RightPath", go.transform, 7f, -7f, x + 0.5f, -8.5f);
            item.OutPathPar = Path("OutPath", go.transform, x, -10f, side, -10f);
            item.UIClover = Clover(go.transform, x, -8f);
            stage.Items[i] = item;
            if (i < stage.Clovers.Length - FoodCount)
            {
                stage.Clovers[FoodCount + i] = item.UIClover;
            }
        }

        GameObject furni = Make("Furni", t, 8f, -9f);
        stage.Furni = furni.AddComponent<StageFurni>();
        stage.Furni.UIClover = Clover(furni.transform, 8f, -7f);

        BuildUI(stage, Make("UI", t).transform);
    }

    static void BuildUI(StageBase stage, Transform ui)
    {
        Transform menu = Make("Menu", ui).transform;
        Button storyBtn = MenuBtn("StoryBtn", menu);
        Button missionBtn = MenuBtn("MissionBtn", menu);
        Button boosterBtn = MenuBtn("BoosterBtn", menu);

        // Gauge and the rat-call mechanics
        GameObject guage = Make("Guage", ui);
        stage.Guage = guage.AddComponent<ClickGuage>();
        stage.Guage.Guage = Make("Fill", guage.transform).AddComponent<Image>();
        stage.Guage.Guage.fillAmount = 0f;
        stage.Guage.Stage = stage;
        stage.EventMgr = Make("Events", ui).AddComponent<EventManager>();
        stage.EventMgr.Guage = stage.Guage;

        GameObject roll = Make("Roll", ui);
        stage.Roll = roll.AddComponent<UIRollText>();
        stage.Roll.RollText = Txt("Text", roll.transform);

        GameObject spawnRat = Make("SpawnRat", ui);
        stage.SpawnUIRat = spawnRat.AddComponent<UISpawnRat>();
        stage.SpawnUIRat.Shot = Make("Shot", spawnRat.transform).AddComponent<RawImage>();
        spawnRat.SetActive(false);

        // Boosters: the effect shows the count text, which sits beside it.
        stage.BoosterText = Txt("BoosterText", ui);
        stage.BoosterText.gameObject.SetActive(false);
        stage.boosterani = BoosterEffect("BoosterAni", ui, stage.BoosterText);
        stage.DotoriBoosterText = Txt("DotoriBoosterText", ui);
        stage.DotoriBoosterText.gameObject.SetActive(false);
        stage.Dotoriboosterani = BoosterEffect("DotoriBoosterAni", ui, stage.DotoriBoosterText);

        GameObject tutorial = Make("Tutorial", ui);
        stage.Newtutorial = tutorial.AddComponent<NewTutorial>();
        stage.Newtutorial.Guide = Make("Guide", tutorial.transform).AddComponent<RawImage>();
        stage.Newtutorial.Guide.gameObject.SetActive(false);

        // Windows
        UICartoon cartoon = Cartoon(ui);
        stage.car = cartoon;
        UI_Credit credit = Popup<UI_Credit>("Credit", ui);

        UIStory story = Story(ui, cartoon, credit);
        UIMission mission = Mission(ui);
        UIBooster booster = Booster(ui, stage);

        storyBtn.onClick.AddListener(delegate () { story.Open(); });
        missionBtn.onClick.AddListener(delegate () { mission.Open(); });
        boosterBtn.onClick.AddListener(delegate () { booster.Open(); });

        // Popups
        stage.Jameshop = Popup<UIJamShop>("JamShop", ui);
        stage.Fanfare = Popup<UIFanfare>("Fanfare", ui);
        stage.Fanfare.Shot = Make("Shot", stage.Fanfare.transform).AddComponent<RawImage>();
        stage.Fanfare.NameText = Txt("Name", stage.Fanfare.transform);
        stage.Gift = Popup<UIGift>("Gift", ui);
        stage.ManyRatsPopup = Popup<TouchOutUI>("ManyRatsPopup", ui);
        stage.NoPopup = Popup<UINoPopUp>("NoPopup", ui);
        stage.GemPopup = Popup<UIGetGemPopup>("GemPopup", ui);
        stage.QuitPopup = Popup<UIBase>("QuitPopup", ui);
    }

    static UICartoon Cartoon(Transform ui)
    {
        GameObject go = Make("Cartoon", ui);
        UICartoon cartoon = go.AddComponent<UICartoon>();
        cartoon.image = Make("Image", go.transform).AddComponent<RawImage>();
        // Each button sits under its own parent, which the cartoon shows and hides.
        cartoon.Next = Btn("Btn", Make("Next", go.transform).transform);
        cartoon.Prev = Btn("Btn", Make("Prev", go.transform).transform);
        cartoon.OutBtn = Btn("Btn", Make("Out", go.transform).transform);
        cartoon.EndBtn = Btn("Btn", Make("End", go.transform).transform);
        cartoon.LoadTex = new Texture[] { Tex("Loading0"), Tex("Loading1") };
        go.SetActive(false);
        return cartoon;
    }

    static UIStory Story(Transform ui, UICartoon cartoon, UI_Credit credit)
    {
        GameObject go = Make("Story", ui);
        UIStory story = go.AddComponent<UIStory>();
        story.CompleteT = Txt("Complete", go.transform);
        story.MaxCompleteT = Txt("MaxComplete", go.transform);
        story.MaxCompleteT.text = StoryCount.ToString();
        story.cartton = cartoon;
        story.credit = credit;
        story.StoryBoxsPar = Make("Boxes", go.transform).transform;
        for (int i = 0; i < StoryCount; i++)
        {
            GameObject boxGo = Make("Story" + i, story.StoryBoxsPar);
            UIStoryBox box = boxGo.AddComponent<UIStoryBox>();
            box.ID = (uint)i;
            box.btn = boxGo.AddComponent<Button>();
            box.StoryBg = Make("StoryBg", boxGo.transform);
            box.ShowImage = Make("Shot", box.StoryBg.transform).AddComponent<RawImage>();
            box.NameText = Txt("Name", box.StoryBg.transform);
            box.Lock = Make("Lock", boxGo.transform);
            box.New = Make("New", boxGo.transform).AddComponent<Image>();
            box.New.gameObject.SetActive(false);
        }
        CloseBtn(story);
        go.SetActive(false);
        return story;
    }

    static UIMission Mission(Transform ui)
    {
        GameObject go = Make("Mission", ui);
        UIMission mission = go.AddComponent<UIMission>();
        mission.CloverSprite = MakeSprite("Clover");
        mission.GemSprite = MakeSprite("Gem");
        mission.DiaSprite = MakeSprite("Dia");
        mission.ItemSprite = MakeSprite("Item");
        mission.StorySprite = MakeSprite("Story");
        mission.BackgroundSprite = MakeSprite("Background");
        mission.DototySprite = MakeSprite("Dototy");
        mission.MissionBoxsPar = Make("Boxes", go.transform).transform;
        for (int i = 0; i < MissionBoxCount; i++)
        {
            GameObject boxGo = Make("Box" + i, mission.MissionBoxsPar);
            UIMissionBox box = boxGo.AddComponent<UIMissionBox>();
            box.ID = (uint)i;
            box.BG = Make("BG", boxGo.transform).AddComponent<Image>();

            MissionRow(box, 1, out box.Mission1Progress, out box.Mission1Goal, out box.Mission1Goal2, out box.Mission1Reward, out box.Mission1RewardImage, out box.Mission1Complete);
            MissionRow(box, 2, out box.Mission2Progress, out box.Mission2Goal, out box.Mission2Goal2, out box.Mission2Reward, out box.Mission2RewardImage, out box.Mission2Complete);
            MissionRow(box, 3, out box.Mission3Progress, out box.Mission3Goal, out box.Mission3Goal2, out box.Mission3Reward, out box.Mission3RewardImage, out box.Mission3Complete);

            // The mission's stamp: the box animates the size of its first child.
            box.Complete = Img("Complete", boxGo.transform);
            Img("Stamp", box.Complete.transform);
            box.Complete.gameObject.SetActive(false);

            box.Lock = Img("Lock", boxGo.transform);
            box.Lock.gameObject.SetActive(false);
        }
        CloseBtn(mission);
        go.SetActive(false);
        return mission;
    }

    static UIBooster Booster(Transform ui, StageBase stage)
    {
        GameObject go = Make("Booster", ui);
        UIBooster booster = go.AddComponent<UIBooster>();
        booster.Stage = stage;
        booster.CoolTimeText = Txt("CoolTime", go.transform);
        booster.DotoriText = Txt("Dotori", go.transform);
        Btn("BoosterBtn", go.transform).onClick.AddListener(delegate () { booster.UseBooster(); });
        Btn("DotoriBtn", go.transform).onClick.AddListener(delegate () { booster.UseDotoriBooster(); });
        CloseBtn(booster);
        go.SetActive(false);
        return booster;
    }

    static BoosterAni BoosterEffect(string name, Transform ui, Text count)
    {
        GameObject go = Make(name, ui);
        BoosterAni ani = go.AddComponent<BoosterAni>();
        ani.ani = go.AddComponent<Animation>();
        ani.CountT = count;
        ani.Dance = Make("Dance", go.transform);
        ani.Dance.SetActive(false);
        go.SetActive(false);
        return ani;
    }

    // A plain popup window with its Close button, inactive.
    static T Popup<T>(string name, Transform ui) where T : UIBase
    {
        GameObject go = Make(name, ui);
        T popup = go.AddComponent<T>();
        CloseBtn(popup);
        go.SetActive(false);
        return popup;
    }

    static void CloseBtn(UIBase window)
    {
        Btn("Close", window.transform).onClick.AddListener(delegate () { window.Out(); });
    }

    // A clover bubble: its own object is the bubble, tapped through its Button; hidden at start.
    static UIItemClover Clover(Transform parent, float x, float y)
    {
        GameObject go = Make("Clover", parent, x, y);
        UIItemClover clover = go.AddComponent<UIItemClover>();
        clover.CountText = Txt("Count", go.transform);
        go.AddComponent<Button>().onClick.AddListener(delegate () { clover.Clicked(); });
        go.SetActive(false);
        return clover;
    }

    // A bowl's Empty or Full object with one child a food level (0-3).
    static GameObject Levels(string name, Transform parent, float x, float y)
    {
        GameObject go = Make(name, parent, x, y);
        for (int i = 0; i < FoodCount; i++)
        {
            Make("Level" + i, go.transform, x, y);
        }
        return go;
    }

    // A path: a parent whose children are the points (x0, y0, x1, y1, ...) in order.
    static Transform Path(string name, Transform parent, params float[] xy)
    {
        Transform par = Make(name, parent).transform;
        for (int i = 0; i + 1 < xy.Length; i += 2)
        {
            Make("P" + (i / 2), par, xy[i], xy[i + 1]);
        }
        return par;
    }

    static Section MakeSection(string name, Transform parent, float left, float right, float bottom, float top)
    {
        Transform par = Make(name, parent).transform;
        Section section = new Section();
        section.LeftTop = Make("LeftTop", par, left, top).transform;
        section.RightBottom = Make("RightBottom", par, right, bottom).transform;
        return section;
    }

    static Button Btn(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Button>();
    }

    // A menu button: an Image that ignores clicks on its clear pixels, shrinking while pressed.
    static Button MenuBtn(string name, Transform parent)
    {
        Button btn = Btn(name, parent);
        btn.gameObject.AddComponent<Image>();
        btn.gameObject.AddComponent<AlphaButton>();
        btn.gameObject.AddComponent<SurpriseBtn>();
        return btn;
    }

    static Text Txt(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static Image Img(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    static Texture2D Tex(string name)
    {
        Texture2D tex = new Texture2D(1, 1);
        tex.name = name;
        return tex;
    }

    static Sprite MakeSprite(string name)
    {
        Sprite sprite = new Sprite();
        sprite.name = name;
        return sprite;
    }

    // A new object under parent at world position (x, y); at the parent's place when not given.
    static GameObject Make(string name, Transform parent, float? x = null, float? y = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        if (x.HasValue)
        {
            go.transform.position = new Vector3(x.Value, y.Value, 0f);
        }
        else
        {
            go.transform.localPosition = Vector3.zero;
        }
        return go;
    }

    // One goal row of a mission box: its texts, reward picture and completed stamp (hidden).
    static void MissionRow(UIMissionBox box, int n, out Text progress, out Text goal, out Text goal2, out Text reward, out Image rewardImage, out Image complete)
    {
        Transform row = Make("Mission" + n, box.BG.transform).transform;
        progress = Txt("Progress", row);
        goal = Txt("Goal", row);
        goal2 = Txt("Goal2", row);
        reward = Txt("Reward", row);
        rewardImage = Img("RewardImage", row);
        complete = Img("Complete", row);
        complete.gameObject.SetActive(false);
    }
}
