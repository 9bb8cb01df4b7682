/*
 * Runs the rat stage: rats spawn, wander inside screen sections, queue on a fixed line of 15
 * spots, eat at the front, then go play with an item or the furniture or walk out and leave a
 * gift. Update moves each rat through five lists in order (WaitRats, RightRats, LineRats, EatRats,
 * PlayRats), based on the state each StageRat reports. It also shifts line spots forward and ticks
 * gift, save and booster timers. Awake sends the player back to the intro scene until loading is
 * done, otherwise Init builds the line and restores saved rats. Coroutines run the two boosters,
 * and GetDesForState is the callback rats use to ask for their next destination.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageBase : MonoBehaviour
{
    /// <summary>
    /// Stack of close callbacks for open UI panels. AndroidBackBtn calls only the last entry, with
    /// true. Being static, it is shared by every StageBase instance and by any code that registers
    /// into it.
    /// </summary>
    public static List<UIOutDelegate> UIOuts = new List<UIOutDelegate>();
    public delegate void UIOutDelegate(bool sound);

    public Material mat;
    public EventManager EventMgr;

    [Header("BackGround")]
    public RawImage BG;

    [Header("Rats")]
    public RatPoolManager RatPoolManager;

    [Header("Spawn")]
    const int SectionCount = 5;
    public Transform SpawnSpot;
    public Transform Left;
    public Transform Right;

    public Transform LineStart;
    public Transform LineSpotPar;
    public Transform LeftOutPar;
    public Transform RightOutPar;
    /// <summary>
    /// Number of line spots. It is also the cap on RightRats plus LineRats before waiting rats stop
    /// being sent to the line. LineSpotPar needs at least this many children, since GetSpotPos
    /// reads them by index.
    /// </summary>
    const int LineCount = 15;

    public UISpawnRat SpawnUIRat;

    const int CloverCount = 8;
    [Header("Clover")]
    public UIItemClover[] Clovers = new UIItemClover[CloverCount];

    [Header("Furni")]
    public StageFurni Furni;

    [Header("Food")]
    const int FoodCount = 4;
    public StageFood[] Foods = new StageFood[FoodCount];

    [Header("Item")]
    const int ItemCount = 6;
    public StageItem[] Items = new StageItem[ItemCount];

    public UIJamShop Jameshop;

    [Header("Fanfare")]
    public UIFanfare Fanfare;

    [Header("Gift")]
    public UIGift Gift;

    [Header("Booster")]
    public BoosterAni boosterani;
    public BoosterAni Dotoriboosterani;
    public Text BoosterText;
    public Text DotoriBoosterText;
    public ClickGuage Guage;

    //Newtutorial
    [Header("Tutorial")]
    public UICartoon car;
    public NewTutorial Newtutorial;

    [Header("Rolling")]
    public UIRollText Roll;

    [Header("PopUp")]
    public TouchOutUI ManyRatsPopup;
    public UINoPopUp NoPopup;
    public UIGetGemPopup GemPopup;
    public UIBase QuitPopup;

    /// <summary>
    /// PlySections give Fly destinations. AroundSections give SectionMove and Around destinations
    /// and the start positions of restored overflow rats.
    /// </summary>
    public Section[] PlySections = new Section[SectionCount];
    public Section[] AroundSections = new Section[SectionCount];

    /// <summary>
    /// End is not a direction; it is the count used as the exclusive bound when picking a random
    /// direction.
    /// </summary>
    public enum Direction { LeftTop, RightTop, LeftBottom, RightBottom, End }

    /// <summary>
    /// Checked against WaitRats, RightRats and LineRats only, so rats that are eating or playing do
    /// not count toward the limit.
    /// </summary>
    public const int MaxStageRatCount = 75;
    int count = 1;

    /// <summary>
    /// Index 0 is the front spot, where a rat leaves to eat. Index 14 is the entry spot that new
    /// line rats claim.
    /// </summary>
    LineSpot[] LineSpots = new LineSpot[LineCount];
    /// <summary>
    /// A rat passes through these lists in this order, and is held in exactly one at a time by the
    /// code in Update, EatFood and LineStartRats.
    /// </summary>
    List<StageRat> WaitRats = new List<StageRat>();
    List<StageRat> RightRats = new List<StageRat>();
    List<StageRat> LineRats = new List<StageRat>();
    List<StageRat> EatRats = new List<StageRat>();
    List<StageRat> PlayRats = new List<StageRat>();

    /// <summary>
    /// Length of the dotori booster in whole seconds, counted down by DotoriBooster.
    /// </summary>
    const int DotoriPlaytime = 180;

    //** Save with time
    float CheckSavetime = 0f;
    /// <summary>
    /// Frame delta reused for both the save timer and the booster cooldown, so both advance by the
    /// same amount.
    /// </summary>
    float deltime = 0f;     //delta time
    const float SaveTime = 10f;

    /// <summary>
    /// Bounds for a single Around step; GetMaxDis clamps its distances into this range and the near
    /// end of each step uses MinMoveDis.
    /// </summary>
    const float MinMoveDis = 0.1f;
    const float MaxMoveDis = 1f;


    void OnApplicationQuit()
    {
        // Sound resources are released when the application quits.
        SoundManager.ReleaseBGM();
        SoundManager.ReleaseSFX();
    }

    private void Awake()
    {
        // Without completed intro loading, the scene switches to the intro and Init is skipped;
        // Update checks the same flag, so it does nothing in the meantime.
        if (IntroManager.LoadComplete == false)
        {
            ControlScene.ChangeScene(Scenes.Intro);
            return;
        }

        if (DataSaveLoad.Tutorial == true)
        {
            // The tutorial cartoon runs first; TutoStoryEnd starts the new tutorial and clears the
            // flag when it finishes.
            StartCoroutine(car.Setting(0, TutoStoryEnd));
        }

        // Unused assets are unloaded both before and after Init.
        Resources.UnloadUnusedAssets();
        Init();

        Resources.UnloadUnusedAssets();
    }

    void Init()
    {
        // Spots must exist before LineStartRats calls Init and Wait on them.
        for (int i = 0; i < LineCount; i++)
        {
            LineSpots[i] = new LineSpot();
        }

        ItemSetting();
        FoodSetting();
        BGSetting();
        FurniSetting();

        LineStartRats();
        RatPoolManager.Init();
        Roll.goRoll();
        StartBGM();
    }


    // Android's back button
    void AndroidBackBtn()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            // The back key is ignored while the old tutorial, a new tutorial step or a cartoon is
            // active.
            if ((DataSaveLoad.Tutorial == false) && (NewTutorial.GetStep() == Tutorial_Step.None) && (UICartoon.CartoonFlag == false))
            {
                // For example, with two panels registered, UIOuts[1](true) runs and the quit popup
                // stays closed. With none registered, the quit popup opens instead.
                int nowindex = UIOuts.Count;
                if (nowindex <= 0)
                {
                    QuitPopup.Open(true);
                }
                else
                {
                    UIOuts[nowindex - 1](true);
                }
            }
        }
    }






    void Update()
    {
        if (IntroManager.LoadComplete == false)
        {
            return;
        }

        AndroidBackBtn();

        // The rolling text and click events are advanced every frame, before any rat logic.
        Roll.UpdateRollText();
        EventMgr.ClickEventUpdate();

        if (UIGift.CoolTime > 0)
        {
            // The gift cooldown counts down with frame time and is clamped at zero, so it never
            // goes negative.
            UIGift.CoolTime -= Time.deltaTime;
            if (UIGift.CoolTime < 0)
            {
                UIGift.CoolTime = 0;
            }
        }

        //** Save with time
        if (DataManager.dataclass.Booster.CoolTime > 0)
        {
            // Saving only happens while the booster cooldown is positive. The timer resets to zero
            // rather than subtracting 10, so any overshoot is dropped. At 60 fps, a save comes
            // roughly every 601 frames.
            deltime = Time.deltaTime;
            CheckSavetime += deltime;
            if (CheckSavetime > SaveTime)
            {
                CheckSavetime = 0f;
                DataManager.SaveData();
            }

            BoosterManager.CoolingDownTime(deltime);
        }

        // Ends the click booster once no uses are left. This is one of two places that turn it
        // off; SpawnRat also does it when the stage is full.
        if ((BoosterManager.GetBooster() == true) && (BoosterManager.GetLeftCount() <= 0))
        {
            boosterani.BoosterOff();
            BoosterText.gameObject.SetActive(false);
            BoosterManager.EndBooster();
        }

        // Removing inside a forward loop shifts later rats down, so the rat that slides into slot
        // i is not checked until the next frame.
        for (int i = 0; i < WaitRats.Count; i++)
        {
            if (WaitRats[i].GetState() == RatState.Wait)
            {
                // The line is full when RightRats plus LineRats reaches 15. A waiting rat is
                // handled once on first seeing this: rats in sections 3 and 4 do ExtraFly, and
                // others Move or Wait with even odds. On later frames it always Moves.
                if (RightRats.Count + LineRats.Count >= LineCount)
                {
                    if (WaitRats[i].AboveSection == false)
                    {
                        WaitRats[i].AboveSection = true;

                        if ((WaitRats[i].Section == 3) || (WaitRats[i].Section == 4))
                        {
                            WaitRats[i].ExtraFly();
                            continue;
                        }

                        int ran = Random.Range(0, 2);
                        if (ran == 0)
                        {
                            WaitRats[i].Move();
                        }
                        else
                        {
                            WaitRats[i].Wait();
                        }
                    }
                    else
                    {
                        WaitRats[i].Move();
                    }
                }
                else
                {
                    // Room on the line: the rat is listed in RightRats before GoRight and is taken
                    // out of WaitRats.
                    RightRats.Add(WaitRats[i]);
                    WaitRats[i].GoRight();
                    WaitRats.Remove(WaitRats[i]);
                }
            }
            else if (WaitRats[i].GetState() == RatState.Around)
            {
                // A rat wandering Around joins only when there is room; otherwise it keeps
                // wandering.
                if (RightRats.Count + LineRats.Count < LineCount)
                {
                    RightRats.Add(WaitRats[i]);
                    WaitRats[i].GoRight();
                    WaitRats.Remove(WaitRats[i]);
                }
            }
        }

        for (int i = 0; i < RightRats.Count; i++)
        {
            // A rat that reached WaitLine is teleported to LineStart and becomes a line rat.
            if (RightRats[i].GetState() == RatState.WaitLine)
            {
                RightRats[i].transform.position = LineStart.position;
                LineRats.Add(RightRats[i]);
                RightRats.Remove(RightRats[i]);
            }
        }

        for (int i = 0; i < LineRats.Count; i++)
        {
            if (LineRats[i].GetState() == RatState.WaitLine)
            {
                // Spot 14 is the only way into the queue, and a line rat waiting for it takes it
                // only while it is empty.
                if (LineSpots[14].state == LineState.Null)
                {
                    LineSpots[14].Init(LineRats[i]);
                }
            }
        }

        // Walks the spots from back to front and moves a rat from spot i to the empty spot i-1.
        // For example, with spot 5 Arrive and spot 4 Null, the rat is sent to child 4 and spot 5
        // is cleared. Spot 0 is never a source here; it empties only through EatFood.
        for (int i = LineSpots.Length - 1; i > 0; i--)
        {
            if (i == LineSpots.Length - 1)
            {
                // The entry spot alone handles the Init state, by sending its new rat to the entry
                // position itself.
                if (LineSpots[i].state == LineState.Init)
                {
                    LineSpots[i].Rat.GoLine(GetSpotPos(i), LineSpots[i]);
                }
                else if ((LineSpots[i - 1].state == LineState.Null) && ((LineSpots[i].state == LineState.Arrive) || (LineSpots[i].state == LineState.Wait)))
                {
                    LineSpots[i].Rat.GoLine(GetSpotPos(i - 1), LineSpots[i - 1]);
                    LineSpots[i].Clear();
                }
                else if ((LineSpots[i - 1].state != LineState.Null) && (LineSpots[i].state == LineState.Arrive))
                {
                    // The spot ahead is taken, so an arrived rat switches to waiting in place.
                    LineSpots[i].Wait();
                }
            }
            else
            {
                if ((LineSpots[i - 1].state == LineState.Null) && ((LineSpots[i].state == LineState.Arrive) || (LineSpots[i].state == LineState.Wait)))
                {
                    LineSpots[i].Rat.GoLine(GetSpotPos(i - 1), LineSpots[i - 1]);
                    LineSpots[i].Clear();
                    continue;
                }

                if ((LineSpots[i - 1].state != LineState.Null) && (LineSpots[i].state == LineState.Arrive))
                {
                    LineSpots[i].Wait();
                }
            }
        }

        // A random ready food is picked each frame and an EatFood coroutine is started for it;
        // EatFood checks the front spot itself.
        StageFood food = GetRanFood();
        if (food != null)
        {
            StartCoroutine(EatFood(food));
        }
        else
        {
            // With no food ready, a front rat that has arrived and is not eating is set to wait.
            if (LineSpots[0].state == LineState.Arrive)
            {
                if (LineSpots[0].Rat.GetState() != RatState.Eating)
                {
                    LineSpots[0].Wait();
                }
            }
        }

        for (int i = 0; i < EatRats.Count; i++)
        {
            // LeftFree and RightFree differ only in the bool passed on (true for left) and which
            // exit path is used. Each rat tries a random item, then the furniture, then walks out.
            if (EatRats[i].GetState() == RatState.LeftFree)
            {
                StageItem item;
                if (StageFurniManager.GetBuild() == true)
                {
                    // Passing true lets the built furniture take one share of the random draw; a
                    // null then means the furniture was drawn.
                    item = GetRanItem(true);
                }
                else
                {
                    item = GetRanItem();
                }

                if (item != null)
                {
                    EatRats[i].GoPlay(item, true);
                    PlayRats.Add(EatRats[i]);
                    EatRats.Remove(EatRats[i]);
                    continue;
                }
                else
                {
                    // Furniture is used only when no item was returned and the furniture is both
                    // built and flagged.
                    if ((StageFurniManager.GetBuild() == true) && (Furni.Flag == true))
                    {
                        EatRats[i].GoPlayFurni(Furni, true);
                        PlayRats.Add(EatRats[i]);
                        EatRats.Remove(EatRats[i]);
                        continue;
                    }
                    else
                    {
                        // The exit path is the world positions of LeftOutPar's children, in child
                        // order.
                        List<Vector3> paths = new List<Vector3>();
                        for (int j = 0; j < LeftOutPar.childCount; j++)
                        {
                            paths.Add(LeftOutPar.GetChild(j).transform.position);
                        }

                        EatRats[i].GoOut(paths);
                        PlayRats.Add(EatRats[i]);
                        EatRats.Remove(EatRats[i]);
                        continue;
                    }
                }
            }
            else if (EatRats[i].GetState() == RatState.RightFree)
            {
                StageItem item;
                if (StageFurniManager.GetBuild() == true)
                {
                    item = GetRanItem(true);
                }
                else
                {
                    item = GetRanItem();
                }

                if (item != null)
                {
                    EatRats[i].GoPlay(item, false);
                    PlayRats.Add(EatRats[i]);
                    EatRats.Remove(EatRats[i]);
                    continue;
                }
                else
                {
                    if ((StageFurniManager.GetBuild() == true) && (Furni.Flag == true))
                    {
                        EatRats[i].GoPlayFurni(Furni, false);
                        PlayRats.Add(EatRats[i]);
                        EatRats.Remove(EatRats[i]);
                        continue;
                    }
                    else
                    {
                        List<Vector3> paths = new List<Vector3>();
                        for (int j = 0; j < RightOutPar.childCount; j++)
                        {
                            paths.Add(RightOutPar.GetChild(j).transform.position);
                        }

                        EatRats[i].GoOut(paths);
                        PlayRats.Add(EatRats[i]);
                        EatRats.Remove(EatRats[i]);
                        continue;
                    }
                }
            }
        }

        for (int i = 0; i < PlayRats.Count; i++)
        {
            // A rat that has left is deactivated and dropped from all lists, and each departure
            // spawns one gift.
            if (PlayRats[i].GetState() == RatState.Out)
            {
                PlayRats[i].gameObject.SetActive(false);
                PlayRats.Remove(PlayRats[i]);

                Gift.SpawnGift();
            }
        }
    }


    /// <summary>
    /// Returns false once WaitRats, RightRats and LineRats together hold 75 or more; for example,
    /// 74 returns true and 75 returns false.
    /// </summary>
    public bool GetStageRatMore()
    {
        int count = WaitRats.Count + RightRats.Count + LineRats.Count;
        if (count >= MaxStageRatCount)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same check with AddRats added first; for example, 70 current plus 5 gives 75 and returns
    /// false.
    /// </summary>
    public bool GetStageRatMore(int AddRats)
    {
        int count = WaitRats.Count + RightRats.Count + LineRats.Count;
        count += AddRats;
        if (count >= MaxStageRatCount)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Random point inside the box between the section's LeftTop and RightBottom corners, picked
    /// independently on each axis.
    /// </summary>
    Vector3 GetRanSectionPos(int _Section)
    {
        return new Vector3
            (Random.Range(AroundSections[_Section].LeftTop.position.x, AroundSections[_Section].RightBottom.position.x),
                        Random.Range(AroundSections[_Section].LeftTop.position.y, AroundSections[_Section].RightBottom.position.y),
                        Random.Range(AroundSections[_Section].LeftTop.position.z, AroundSections[_Section].RightBottom.position.z));
    }

    /// <summary>
    /// Spot positions come from LineSpotPar's children, so spot index and child index must match.
    /// </summary>
    Vector3 GetSpotPos(int index)
    {
        return LineSpotPar.GetChild(index).transform.position;
    }


    // Newtutorial
    void TutoStoryEnd()
    {
        Newtutorial.StartTutorial();
        DataSaveLoad.Tutorial = false;
    }

    //** Method Of BGM
    void StartBGM()
    {
        // Chains BGM one and two forever through the NextBGM callback. If another track is playing
        // when the callback fires, the chain stops.
        SoundManager.PlayBGM(SoundManager.BGM.one, NextBGM);
    }
    void NextBGM(int ID)
    {
        if (SoundManager.GetNowBGM() == SoundManager.BGM.one)
            SoundManager.PlayBGM(SoundManager.BGM.two, NextBGM);
        else if (SoundManager.GetNowBGM() == SoundManager.BGM.two)
            SoundManager.PlayBGM(SoundManager.BGM.one, NextBGM);
    }

    void LineStartRats()
    {
        // Restores saved rats in saved order. The first 15 stand waiting in spots 0 to 14, and the
        // rest go to random sections as waiting rats; for example, 20 saved IDs give 15 line rats
        // and 5 in WaitRats. With nothing saved, four rats of ID 0 fill spots 0 to 3 and are
        // recorded.
        int startCount = DataManager.dataclass.StageRat.RatIDDatas.Count;
        if (startCount > 0)
        {
            if (startCount <= LineCount)
            {
                for (int i = 0; i < startCount; i++)
                {
                    StageRat rat = RatPoolManager.GetObj<StageRat>(DataManager.dataclass.StageRat.RatIDDatas[i]);
                    rat.gameObject.transform.position = GetSpotPos(i);
                    rat.InitStandLine();
                    LineSpots[i].Init(rat);
                    LineSpots[i].Wait();
                    LineRats.Add(rat);
                }
            }
            else
            {
                for (int i = 0; i < LineCount; i++)
                {
                    StageRat rat = RatPoolManager.GetObj<StageRat>(DataManager.dataclass.StageRat.RatIDDatas[i]);
                    rat.gameObject.transform.position = GetSpotPos(i);
                    rat.InitStandLine();
                    LineSpots[i].Init(rat);
                    LineSpots[i].Wait();
                    LineRats.Add(rat);
                }

                for (int i = LineCount; i < startCount; i++)
                {
                    StageRat rat = RatPoolManager.GetObj<StageRat>(DataManager.dataclass.StageRat.RatIDDatas[i]);
                    int ran = Random.Range(0, SectionCount);
                    rat.InitSection(ran, GetRanSectionPos(ran), GetDesForState);
                    rat.Wait();
                    WaitRats.Add(rat);
                }
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                StageRat rat = RatPoolManager.GetObj<StageRat>(0);
                rat.gameObject.transform.position = GetSpotPos(i);
                rat.InitStandLine();
                LineSpots[i].Init(rat);
                LineSpots[i].Wait();
                LineRats.Add(rat);
                StageRatManager.AddRatID(0);
            }
        }
    }

    /// <summary>
    /// Only the built slot equal to index is set up again. Every unbuilt slot is unequipped, and
    /// other built slots are left as they are.
    /// </summary>
    public void ItemSetting(int index)
    {
        for (int i = 0; i < ItemCount; i++)
        {
            if (StageItemManager.GetBuildAtIndex(i) == true)
            {
                if (index == i)
                {
                    Items[i].Setting(StageItemManager.GetIDAtIndex(i));
                }
            }
            else
            {
                Items[i].UnEquipPrefab();
            }
        }
    }
    /// <summary>
    /// Unequips every unbuilt slot and leaves built slots untouched.
    /// </summary>
    public void ItemOut()
    {
        for (int i = 0; i < ItemCount; i++)
        {
            if (StageItemManager.GetBuildAtIndex(i) == true)
            {
                continue;
            }
            else
            {
                Items[i].UnEquipPrefab();
            }
        }
    }

    /// <summary>
    /// Sets up every built slot from its stored ID and unequips every unbuilt slot.
    /// </summary>
    public void ItemSetting()
    {
        for (int i = 0; i < ItemCount; i++)
        {
            if (StageItemManager.GetBuildAtIndex(i) == true)
            {
                Items[i].Setting(StageItemManager.GetIDAtIndex(i));
            }
            else
            {
                Items[i].UnEquipPrefab();
            }
        }
    }


    /// <summary>
    /// Bought foods below or above the current level say Bye, the one at the current level turns
    /// On, and unbought ones turn Off. For example, at level 2 with foods 0 to 2 bought: 0 and 1
    /// Bye, 2 On, 3 Off.
    /// </summary>
    public void FoodBuy()
    {
        for (int i = 0; i < Foods.Length; i++)
        {
            if (PlayerFoodData.GetFoodBought(i) == true)
            {
                //** Bye
                if (i != PlayerFoodData.GetFoodLevel())
                {
                    Foods[i].Bye();
                }
                else
                {
                    Foods[i].On();
                }
            }
            else
            {
                Foods[i].Off();
            }
        }
    }

    /// <summary>
    /// Each food is shown On if bought and Off otherwise, with no level check.
    /// </summary>
    public void FoodSetting()
    {
        for (int i = 0; i < Foods.Length; i++)
        {
            if (PlayerFoodData.GetFoodBought(i) == true)
            {
                Foods[i].On();
            }
            else
            {
                Foods[i].Off();
            }
        }
    }


    /// <summary>
    /// Applies the same bought/not bought rule as FoodSetting, one food at a time.
    /// </summary>
    public void FoodEvolve()
    {
        for (int i = 0; i < Foods.Length; i++)
        {
            if (PlayerFoodData.GetFoodBought(i) == true)
            {
                Foods[i].On();
            }
            else
            {
                Foods[i].Off();
            }
        }
    }

    public void BGSetting()
    {
        // One background ID drives both the RawImage texture and the material's main texture.
        uint id = DataManager.dataclass.BG_ID;
        BG.texture = ShotManager.GetBG(id);
        mat.SetTexture("_MainTex", ShotManager.GetMat(id));
    }

    public void FurniSetting()
    {
        // The furniture is set up from its stored ID when built, otherwise unequipped.
        if (StageFurniManager.GetBuild() == true)
        {
            Furni.Setting(StageFurniManager.GetID());
        }
        else
        {
            Furni.UnEquipPrefab();
        }
    }

    public void UseBooster()
    {
        StartCoroutine(BoosterClick());
    }

    /// <summary>
    /// Plays the booster BGM and shows the remaining uses. It then waits for each gauge fill and
    /// spawns through BoosterManager until that call returns true. The text drops by one per failed
    /// round; for example, with 5 uses it shows 3 after two rounds. Turning the animation and text
    /// off is left to Update or SpawnRat.
    /// </summary>
    IEnumerator BoosterClick()
    {
        SoundManager.PlayBGM(SoundManager.BGM.Booster_0);

        //**상태 돌입
        boosterani.BoosterOn();
        int Count = BoosterManager.GetLeftCount();
        BoosterText.text = Count.ToString();
        BoosterText.gameObject.SetActive(true);

        int timecount = 0;
        while (true)
        {
            //** wait for guage
            yield return StartCoroutine(Guage.FillGuage());
            if (BoosterManager.SpawnRatByBooster())
            {
                break;
            }
            timecount++;
            BoosterText.text = (Count - timecount).ToString();
        }

        yield return null;
    }



    public void UseDotoriBooster()
    {
        StartCoroutine(DotoriBooster());
    }

    /// <summary>
    /// Counts 180 seconds down on the text. Each loop pass clicks every bought food and every
    /// clover, then waits 0.01 seconds. When the count ends, it turns the animation off and ends
    /// the booster.
    /// </summary>
    IEnumerator DotoriBooster()
    {
        SoundManager.PlayBGM(SoundManager.BGM.Booster_1);

        Dotoriboosterani.BoosterOn();
        int Playtime = DotoriPlaytime;
        DotoriBoosterText.text = UIBooster.GetTimeByInt(Playtime);
        DotoriBoosterText.gameObject.SetActive(true);

        float time = 0;
        int countTime = 0;
        while (countTime < DotoriPlaytime)
        {
            // Only the delta of frames the coroutine resumes on is added. The overshoot past one
            // second is dropped on reset, so the run lasts at least 180 seconds.
            time += Time.deltaTime;
            if (time > 1)
            {
                time = 0;
                countTime++;
                DotoriBoosterText.text = UIBooster.GetTimeByInt(DotoriPlaytime - countTime);
            }

            for (int i = 0; i < Foods.Length; i++)
            {
                if (PlayerFoodData.GetFoodBought(i) == true)
                {
                    if (Foods[i].ClickByBooster())
                    {
                    }
                }
            }

            for (int i = 0; i < Clovers.Length; i++)
            {
                Clovers[i].Clicked();
            }

            yield return new WaitForSeconds(0.01f);
        }

        Dotoriboosterani.BoosterOff();
        BoosterManager.EndDotoriBooster();

        yield return null;
    }

    /// <summary>
    /// Builds the list of built and flagged item slots and returns null when there are none, even
    /// if furniture is available.
    /// </summary>
    StageItem GetRanItem(bool FurniFlag = false)
    {
        List<int> ItemIndex = new List<int>();
        for (int i = 0; i < Items.Length; i++)
        {
            if ((StageItemManager.GetBuildAtIndex(i) == true) && (Items[i].Flag == true))
            {
                ItemIndex.Add(i);
            }
        }

        int count = ItemIndex.Count;
        if (count == 0)
        {
            return null;
        }

        // Usable furniture adds one extra share. For example, 3 items plus furniture gives count
        // 4, and a draw of 3 returns null so the caller sends the rat to the furniture. Without
        // usable furniture, FurniFlag is forced false and only items can be drawn.
        if ((StageFurniManager.GetBuild() == true) && (Furni.Flag == true))
        {
            count++;
        }
        else
        {
            FurniFlag = false;
        }

        int ran = Random.Range(0, count);
        if ((FurniFlag == true) && (ran != count - 1))
        {
            return Items[ItemIndex[ran]];
        }
        else if (FurniFlag == false)
        {
            return Items[ItemIndex[ran]];
        }

        return null;
    }

    /// <summary>
    /// Picks evenly among foods whose Flag is set; null when none are ready.
    /// </summary>
    StageFood GetRanFood()
    {
        List<int> foods = new List<int>();
        for (int i = 0; i < Foods.Length; i++)
        {
            if (Foods[i].Flag == true)
            {
                foods.Add(i);
            }
        }

        if (foods.Count == 0)
        {
            //... All food is not prepared
            return null;
        }
        else
        {
            int Ran = Random.Range(0, foods.Count);
            return Foods[foods[Ran]];
        }
    }

    IEnumerator EatFood(StageFood _food)
    {
        // Needs a line rat and a front spot in Arrive or Wait, whose rat is not already eating.
        if (LineRats.Count >= 1)
        {
            if ((LineSpots[0].state == LineState.Arrive) || (LineSpots[0].state == LineState.Wait))
            {
                if (LineSpots[0].Rat.GetState() != RatState.Eating)
                {
                    // The first saved rat ID is removed as the front rat leaves the line.
                    StageRatManager.RemoveFirst();

                    _food.EatStart();
                    List<Vector3> paths = _food.GetPaths();

                    // The rat's running coroutines are stopped so only the walk to the food moves
                    // it. Spot 0 stays held during the walk, so no rat from spot 1 moves forward
                    // until Clear.
                    LineSpots[0].Rat.StopAllCoroutines();
                    yield return StartCoroutine(LineSpots[0].Rat.AsyncMoveFood(paths));

                    // After eating starts, the rat moves from LineRats to EatRats, where Update
                    // later sends it to play or out.
                    LineSpots[0].Rat.EatFood(_food);
                    EatRats.Add(LineSpots[0].Rat);
                    LineRats.Remove(LineSpots[0].Rat);
                    LineSpots[0].Clear();
                }
            }
        }
    }


    public void SpawnRat()
    {
        // At the limit, an active click booster is ended; otherwise the too-many-rats popup opens.
        // Either way, no rat spawns.
        if (GetStageRatMore() == false)
        {
            if (BoosterManager.GetBooster() == true)
            {
                //** 부스터에 의한 강제 종료
                boosterani.BoosterOff();
                BoosterText.gameObject.SetActive(false);
                BoosterManager.EndBooster();
            }
            else
            {
                ManyRatsPopup.Open(true);
            }
            return;
        }

        bool isNew = false;
        // isNew is set by reference and triggers the fanfare and last mission below.
        uint RatID = RatData.GetRandomRat(ref isNew);
        StageRat rat = RatPoolManager.GetObj<StageRat>(RatID);

        rat.gameObject.transform.position = SpawnSpot.position;
        int ran = Random.Range(0, SectionCount);
        // New rats start at SpawnSpot in a random section and join WaitRats, so they enter the
        // queue through Update.
        rat.Init(GetDesForState, ran);

        // var 4 Sound
        int ranSound = Random.Range(0, 4);
        if (ranSound == 0)
        {
            SoundManager.PlaySFX(SoundManager.SFX.Rat_Sound_01);
        }
        else if (ranSound == 1)
        {
            SoundManager.PlaySFX(SoundManager.SFX.Rat_Sound_02);
        }
        else if (ranSound == 2)
        {
            SoundManager.PlaySFX(SoundManager.SFX.Rat_Sound_03);
        }
        else
        {
            SoundManager.PlaySFX(SoundManager.SFX.Rat_Sound_04);
        }

        // Spawning advances the tutorial only while it is on this zoom-and-spawn step.
        if (NewTutorial.GetStep() == Tutorial_Step.ExplainZoom_AndSpawnRat_18_New)
        {
            NewTutorial.CheckStep(Tutorial_Step.ExplainZoom_AndSpawnRat_18_New);
        }


        if (isNew == true)
        {
            Fanfare.Open(RatID);
            PlayerMissionData.ActLastMission();
        }

        SpawnUIRat.SpawnRat(RatID);

        WaitRats.Add(rat);
        StageRatManager.AddRatID(RatID);
        PlayerMissionData.ActMission(MissionData.Mission.SpawnRat);
    }

    /// <summary>
    /// Rats call this to get a destination for their current state, their position and their
    /// section. States not handled here get Vector3.zero.
    /// </summary>
    Vector3 GetDesForState(RatState state, Vector3 RatPos, int Section)
    {
        Vector3 Des = Vector3.zero;

        if (state == RatState.Fly)
        {
            // Fly picks a random point inside the rat's play-section box.
            Des = new Vector3(Random.Range(PlySections[Section].LeftTop.transform.position.x, PlySections[Section].RightBottom.transform.position.x),
                            Random.Range(PlySections[Section].LeftTop.transform.position.y, PlySections[Section].RightBottom.transform.position.y),
                            Random.Range(PlySections[Section].LeftTop.transform.position.z, PlySections[Section].RightBottom.transform.position.z));
        }
        else if (state == RatState.SectionMove)
        {
            // xr is the section's horizontal midpoint; for example, LeftTop.x of -2 and
            // RightBottom.x of 4 give -2 + 6 * 0.5 = 1.
            float xr = AroundSections[Section].RightBottom.position.x - AroundSections[Section].LeftTop.position.x;
            xr = AroundSections[Section].LeftTop.position.x + (xr * 0.5f);

            Vector3 left = Vector3.zero;
            Vector3 right = Vector3.zero;

            // Which half the rat is in chooses the sign passed to the MathSystem helpers. The
            // destination is a random point on the segment between the two results.
            if (RatPos.x <= xr)
            {
                left = MathSystem.GetXPytha(RatPos, 30, AroundSections[Section].LeftTop.position.y);
                right = MathSystem.GetYPytha(RatPos, 30, AroundSections[Section].RightBottom.position.x);
            }
            else
            {
                left = MathSystem.GetXPytha(RatPos, -30, AroundSections[Section].LeftTop.position.y);
                right = MathSystem.GetYPytha(RatPos, -30, AroundSections[Section].LeftTop.position.x);
            }

            float t = Random.Range(0f, 1f);
            Des = Vector3.Lerp(left, right, t);
        }
        else if (state == RatState.Around)
        {
            //** 선정된 Rat 중에서 4방향에서 랜덤으로 이동

            Direction dir = (Direction)Random.Range(0, (int)Direction.End);

            // .. 이동거리 정리
            Vector3 start = RatPos;
            // Around: left is the near end, MinMoveDis away in the chosen direction, and right is
            // the far end from GetMaxDis. The destination lies randomly between them.
            Vector3 left = Vector3.zero;
            Vector3 right = Vector3.zero;

            if (dir == Direction.LeftTop)
            {
                // .. 최대 거리를 구함
                left = GetLeftTop(start, MinMoveDis);
                // If even the minimum step would leave the section box past its left or top edge,
                // the rat heads the opposite way instead.
                if ((left.x < AroundSections[Section].LeftTop.position.x) || (left.y > AroundSections[Section].LeftTop.position.y))
                {
                    // 반대방향
                    left = GetRightBottom(start, MinMoveDis);
                    float lx = GetMaxDis(start, AroundSections[Section], Direction.RightBottom);
                    right = GetRightBottom(start, lx);
                }
                else
                {
                    float lx = GetMaxDis(start, AroundSections[Section], dir);
                    right = GetLeftTop(start, lx);
                }

                float time = Random.Range(0f, 1f);
                Des = Vector3.Lerp(left, right, time);
            }
            else if (dir == Direction.RightTop)
            {
                left = GetRightTop(start, MinMoveDis);
                // Same bounds test as LeftTop, but against the right edge and the top edge.
                if ((left.x > AroundSections[Section].RightBottom.position.x) || (left.y > AroundSections[Section].LeftTop.position.y))
                {
                    // 반대방향
                    left = GetLeftBottom(start, MinMoveDis);
                    float lx = GetMaxDis(start, AroundSections[Section], Direction.LeftBottom);
                    right = GetLeftBottom(start, lx);
                }
                else
                {
                    float lx = GetMaxDis(start, AroundSections[Section], dir);
                    right = GetRightTop(start, lx);
                }

                float time = Random.Range(0f, 1f);
                Des = Vector3.Lerp(left, right, time);
            }
            else if (dir == Direction.LeftBottom)
            {
                left = GetLeftBottom(start, MinMoveDis);
                // Checks the left edge and the bottom edge; leaving the box turns the step to
                // RightTop.
                if ((left.x < AroundSections[Section].LeftTop.position.x) || (left.y < AroundSections[Section].RightBottom.position.y))
                {
                    // 반대방향
                    left = GetRightTop(start, MinMoveDis);
                    float lx = GetMaxDis(start, AroundSections[Section], Direction.RightTop);
                    right = GetRightTop(start, lx);
                }
                else
                {
                    float lx = GetMaxDis(start, AroundSections[Section], dir);
                    right = GetLeftBottom(start, lx);
                }

                float time = Random.Range(0f, 1f);
                Des = Vector3.Lerp(left, right, time);
            }
            else if (dir == Direction.RightBottom)
            {
                left = GetRightBottom(start, MinMoveDis);
                // Checks the right edge and the bottom edge; leaving the box turns the step to
                // LeftTop.
                if ((left.x > AroundSections[Section].RightBottom.position.x) || (left.y < AroundSections[Section].RightBottom.position.y))
                {
                    // 반대방향
                    left = GetLeftTop(start, MinMoveDis);
                    float lx = GetMaxDis(start, AroundSections[Section], Direction.LeftTop);
                    right = GetLeftTop(start, lx);
                }
                else
                {
                    float lx = GetMaxDis(start, AroundSections[Section], dir);
                    right = GetRightBottom(start, lx);
                }

                float time = Random.Range(0f, 1f);
                Des = Vector3.Lerp(left, right, time);
            }
            else
            {
                // Unreachable for valid draws, since the random pick excludes End.
                Debug.Log("Error Move Rat");
            }
        }
        else if (state == RatState.MoveRight)
        {
            // Rats in sections 1, 2 and 4 head to Right's x and the others to Left's x; y and z
            // are zero.
            if ((Section == 1) || (Section == 2) || (Section == 4))
            {
                Des = new Vector3(Right.position.x, 0f);
            }
            else
            {
                Des = new Vector3(Left.position.x, 0f);
            }
        }

        return Des;
    }

    /// <summary>
    /// For the given direction, measures two x-distances from Start to MathSystem points built
    /// against the section's x edge and y edge, using the same angles as GetLeftTop and the others.
    /// Each is clamped to 0.1 to 1 and the smaller is returned; for example, 2.5 and 0.4 become 1
    /// and 0.4, giving 0.4. Any other direction returns 0.
    /// </summary>
    float GetMaxDis(Vector3 Start, Section section, Direction direction)
    {
        if (direction == Direction.LeftTop)
        {
            // .. 최대 거리를 구함
            float x = Mathf.Abs(Start.x - MathSystem.GetYPytha(Start, -130, section.LeftTop.position.x).x);
            x = Mathf.Clamp(x, MinMoveDis, MaxMoveDis);

            float y = Mathf.Abs(Start.x - MathSystem.GetXPytha(Start, -130, section.LeftTop.position.y).x);
            y = Mathf.Clamp(y, MinMoveDis, MaxMoveDis);

            if (x > y)
            {
                x = y;
            }
            return x;
        }
        else if (direction == Direction.RightTop)
        {
            float x = Mathf.Abs(Start.x - MathSystem.GetYPytha(Start, 130, section.RightBottom.position.x).x);
            x = Mathf.Clamp(x, MinMoveDis, MaxMoveDis);

            float y = Mathf.Abs(Start.x - MathSystem.GetXPytha(Start, 130, section.LeftTop.position.y).x);
            y = Mathf.Clamp(y, MinMoveDis, MaxMoveDis);

            if (x > y)
            {
                x = y;
            }
            return x;
        }
        else if (direction == Direction.LeftBottom)
        {
            float x = Mathf.Abs(Start.x - MathSystem.GetYPytha(Start, -20, section.LeftTop.position.x).x);
            x = Mathf.Clamp(x, MinMoveDis, MaxMoveDis);

            float y = Mathf.Abs(Start.x - MathSystem.GetXPytha(Start, -20, section.RightBottom.position.y).x);
            y = Mathf.Clamp(y, MinMoveDis, MaxMoveDis);

            if (x > y)
            {
                x = y;
            }
            return x;
        }
        else if (direction == Direction.RightBottom)
        {
            float x = Mathf.Abs(Start.x - MathSystem.GetYPytha(Start, 20, section.RightBottom.position.x).x);
            x = Mathf.Clamp(x, MinMoveDis, MaxMoveDis);

            float y = Mathf.Abs(Start.x - MathSystem.GetXPytha(Start, 20, section.RightBottom.position.y).x);
            y = Mathf.Clamp(y, MinMoveDis, MaxMoveDis);

            if (x > y)
            {
                x = y;
            }
            return x;
        }

        return 0;
    }

    Vector3 GetLeftTop(Vector3 Pos, float Dis)
    {
        // The angle values -130, 130, -20 and 20 match those in GetMaxDis, so near and far ends of
        // an Around step use the same line.
        return MathSystem.GetYPytha(Pos, -130, Pos.x - Dis);
    }

    Vector3 GetRightTop(Vector3 Pos, float Dis)
    {
        return MathSystem.GetYPytha(Pos, 130, Pos.x + Dis);
    }

    Vector3 GetLeftBottom(Vector3 Pos, float Dis)
    {
        // Moves left by Dis along x, using the -20 angle shared with the LeftBottom branch of
        // GetMaxDis.
        return MathSystem.GetYPytha(Pos, -20, Pos.x - Dis);
    }

    Vector3 GetRightBottom(Vector3 Pos, float Dis)
    {
        return MathSystem.GetYPytha(Pos, 20, Pos.x + Dis);
    }
}
