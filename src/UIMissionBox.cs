/*
 * Fills one mission box of three sub-missions from the mission table and the player's progress,
 * and plays stamp animations when a sub-mission or the whole box is newly completed. Setting picks
 * one of three layouts: the last box, an unlocked box, or a locked box. Stamps that still carry a
 * pending new flag are left hidden by Setting. SettingNew and SettingNewComplete then reveal them
 * with an animation, grant the reward, clear the flag and report back through the callback. The
 * caller supplies the reward sprite lookup and the completion callbacks.
 */
using CSVData;

using Missions;

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class UIMissionBox : MonoBehaviour
{
    /// <summary>
    /// Box index, compared with the player's complete count to decide whether the box is locked.
    /// </summary>
    public uint ID;

    public Image Lock;
    public Image BG;
    public Image Complete;

    [Header("Mission1")]
    public Text Mission1Progress;
    public Text Mission1Goal;
    public Text Mission1Goal2;
    public Text Mission1Reward;
    public Image Mission1Complete;
    public Image Mission1RewardImage;

    [Header("Mission2")]
    public Text Mission2Progress;
    public Text Mission2Goal;
    public Text Mission2Goal2;
    public Text Mission2Reward;
    public Image Mission2Complete;
    public Image Mission2RewardImage;

    [Header("Mission3")]
    public Text Mission3Progress;
    public Text Mission3Goal;
    public Text Mission3Goal2;
    public Text Mission3Reward;
    public Image Mission3Complete;
    public Image Mission3RewardImage;


    /// <summary>
    /// Entry point for a box whose missions have all just finished; the work runs in
    /// CheckCompleteAnimation.
    /// </summary>
    public void SettingNewComplete(Action<MissionReward> _Act)
    {
        Debug.Log("New Complete");
        StartCoroutine(CheckCompleteAnimation(_Act));
    }

    /// <summary>
    /// Shrinks the first child of the big stamp from four times its size (2912×2316) to its resting
    /// 728×579 over about one second, because time grows by deltaTime until it passes 1. It then
    /// grants the box reward and clears the pending complete flag, so later Setting calls show the
    /// stamp without animation. Finally it waits half a second and passes the reward to Act.
    /// </summary>
    IEnumerator CheckCompleteAnimation(Action<MissionReward> Act)
    {
        float time = 0;

        Vector2 Origin = new Vector2(728f, 579f);
        Vector2 Big = new Vector2(2912f, 2316f);

        SoundManager.PlaySFX(SoundManager.SFX.MissionComplete);

        Complete.gameObject.SetActive(true);

        // The loop ends once time passes 1; Lerp clamps its factor, so the last frame lands on
        // Origin.
        while (time <= 1f)
        {
            time += Time.deltaTime * 1f;
            Complete.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(Big, Origin, time);
            yield return null;
        }

        MissionReward reward = CSVMission.GetLastMissionReward(ID);
        PlayerMissionData.GetReward(reward);
        NewDataManager.ClearComplete((int)ID);
        yield return new WaitForSeconds(0.5f);
        Act(reward);
        yield return null;
    }

    /// <summary>
    /// Mission values 0, 1 and 2 select the first, second and third stamp image.
    /// </summary>
    public void SettingNew(NewMissionData NewMission, Action<NewMissionData> _Act)
    {
        Transform trans = null;
        if (NewMission.Mission == 0)
        {
            trans = Mission1Complete.gameObject.transform;
        }
        else if (NewMission.Mission == 1)
        {
            trans = Mission2Complete.gameObject.transform;
        }
        else if (NewMission.Mission == 2)
        {
            trans = Mission3Complete.gameObject.transform;
        }

        StartCoroutine(CheckAnimation(trans, NewMission, _Act));
    }

    /// <summary>
    /// Hides the box stamp, shows the sub-mission stamp and shrinks it from 476×352 to 119×88, a
    /// factor of four. At speed 1.5 this takes about two thirds of a second at any frame rate. The
    /// sub-mission reward is then granted, its new flag cleared and Act called.
    /// </summary>
    IEnumerator CheckAnimation(Transform trans, NewMissionData _Mission, Action<NewMissionData> Act)
    {
        Complete.gameObject.SetActive(false);
        trans.gameObject.SetActive(true);

        float time = 0;
        Vector2 Origin = new Vector2(119f, 88f);
        Vector2 Big = new Vector2(476f, 352f);

        SoundManager.PlaySFX(SoundManager.SFX.MiniComplete);


        while (time <= 1f)
        {
            time += Time.deltaTime * 1.5f;
            trans.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(Big, Origin, time);
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);

        // Index selects the box and Mission selects the slot within it.
        MissionReward reward = CSVMission.GetMissionReward((uint)_Mission.Index, _Mission.Mission);
        PlayerMissionData.GetReward(reward);
        NewDataManager.ClearMission(_Mission);
        Act(_Mission);

        yield return null;
    }

    /// <summary>
    /// Dia and Gem rewards show their amount, the other listed types show a fixed Korean label, and
    /// any other type gives an empty string.
    /// </summary>
    private string GetStringByReward(MissionReward reward)
    {
        string str = string.Empty;
        if (reward.type == MissionRewardType.Dia || reward.type == MissionRewardType.Gem)
        {
            str = reward.Amount.ToString();
        }
        else if (reward.type == MissionRewardType.Background)
        {
            str = "배경";
        }
        else if (reward.type == MissionRewardType.Dototy)
        {
            str = "도토리";
        }
        else if (reward.type == MissionRewardType.Item)
        {
            str = "아이템";
        }
        else if (reward.type == MissionRewardType.Story)
        {
            str = "스토리";
        }
        return str;
    }

    /// <summary>
    /// Handles three cases by ID. The last box (one below GetLastMission) is always filled in and
    /// locked only when ID exceeds the complete count. Other boxes up to the complete count are
    /// unlocked. All remaining boxes are shown locked, with their texts left as they were. For
    /// example, with a complete count of 2, boxes 0 to 2 are open and box 3 onward is locked, so
    /// the box right after the last completed one is playable.
    /// </summary>
    public void Setting(Func<MissionReward, Sprite> GetSprite)
    {
        
        if (ID == CSVMission.GetLastMission() - 1)
        {

            // Runs the last-mission check while this box's first slot is still incomplete.
            if (!PlayerMissionData.GetComplete(ID, 0))
            {
                PlayerMissionData.ActLastMission();
            }

            // The last box's first slot shows the open count from RatData instead of stored
            // progress.
            Mission1Progress.text = RatData.GetOpenCount().ToString();
            Mission1Goal.text = CSVMission.GetMissionGoal(ID, 0).ToString();
            Mission1Goal2.text = CSVMission.GetMissionGoal(ID, 0).ToString();
            MissionReward missionReward =  CSVMission.GetMissionReward(ID, 0);
            Mission1Reward.text = GetStringByReward(missionReward);
            Mission1RewardImage.sprite = GetSprite(missionReward);

            #region NewCheck
            // A pending new flag keeps the stamp hidden so SettingNew can animate it; otherwise
            // the stamp mirrors the stored completion.
            if (NewDataManager.GetIncludeMissionNew(ID, 0))
            {
                Mission1Complete.gameObject.SetActive(false);
            }
            else
            {
                Mission1Complete.gameObject.SetActive(PlayerMissionData.GetComplete(ID, 0));
            }
            #endregion

            Mission2Progress.text = PlayerMissionData.GetProgress(ID, 1).ToString();
            Mission2Goal.text = CSVMission.GetMissionGoal(ID, 1).ToString();
            Mission2Goal2.text = CSVMission.GetMissionGoal(ID, 1).ToString();
            MissionReward missionReward2 = CSVMission.GetMissionReward(ID, 1);
            Mission2Reward.text = GetStringByReward(missionReward2);
            Mission2RewardImage.sprite = GetSprite(missionReward2);

            #region NewCheck
            if (NewDataManager.GetIncludeMissionNew(ID, 1))
            {
                Mission2Complete.gameObject.SetActive(false);
            }
            else
            {
                Mission2Complete.gameObject.SetActive(PlayerMissionData.GetComplete(ID, 1));
            }
            #endregion

            Mission3Progress.text = PlayerMissionData.GetProgress(ID, 2).ToString();
            Mission3Goal.text = CSVMission.GetMissionGoal(ID, 2).ToString();
            Mission3Goal2.text = CSVMission.GetMissionGoal(ID, 2).ToString();
            MissionReward mission3Reward = CSVMission.GetMissionReward(ID, 2);
            Mission3Reward.text = GetStringByReward(mission3Reward);
            Mission3RewardImage.sprite = GetSprite(mission3Reward);

            #region NewCheck
            if (NewDataManager.GetIncludeMissionNew(ID, 2))
            {
                Mission3Complete.gameObject.SetActive(false);
            }
            else
            {
                Mission3Complete.gameObject.SetActive(PlayerMissionData.GetComplete(ID, 2));
            }
            #endregion

            #region NewCheck
            // The box stamp shows only when no completion animation is pending and ID is below the
            // complete count; for example, a count of 3 shows it for IDs 0 to 2.
            if (!NewDataManager.GetIncludeMissionCompleteNew((int)ID))
            {
                if (ID <= PlayerMissionData.GetCompleteCount() - 1)
                {
                    Complete.gameObject.SetActive(true);
                }
                else
                {
                    Complete.gameObject.SetActive(false);
                }
            }
            else
            {
                Complete.gameObject.SetActive(false);
            }
            #endregion


            // A locked last box hides the stamp again, overriding the check above.
            if (ID > PlayerMissionData.GetCompleteCount())
            {
                Lock.gameObject.SetActive(true);
                Complete.gameObject.SetActive(false);
                BG.gameObject.SetActive(false);
            }
            else
            {
                Lock.gameObject.SetActive(false);
                BG.gameObject.SetActive(true);
            }
        }
        else if (ID <= PlayerMissionData.GetCompleteCount())
        {
            // On an unlocked box that is finished, every slot shows its goal in place of stored
            // progress.
            if (PlayerMissionData.GetComplete((int)ID))
            {
                Mission1Progress.text = CSVMission.GetMissionGoal(ID, 0).ToString();
                Mission1Goal.text = CSVMission.GetMissionGoal(ID, 0).ToString();
                Mission1Goal2.text = CSVMission.GetMissionGoal(ID, 0).ToString();
                MissionReward missionReward = CSVMission.GetMissionReward(ID, 0);
                Mission1Reward.text = GetStringByReward(missionReward);
                Mission1RewardImage.sprite = GetSprite(missionReward);

                #region NewCheck
                if (NewDataManager.GetIncludeMissionNew(ID, 0))
                {
                    Mission1Complete.gameObject.SetActive(false);
                }
                else
                {
                    Mission1Complete.gameObject.SetActive(PlayerMissionData.GetComplete(ID, 0));
                }
                #endregion

                Mission2Progress.text = CSVMission.GetMissionGoal(ID, 1).ToString();
                Mission2Goal.text = CSVMission.GetMissionGoal(ID, 1).ToString();
                Mission2Goal2.text = CSVMission.GetMissionGoal(ID, 1).ToString();
                MissionReward missionReward2 = CSVMission.GetMissionReward(ID, 1);
                Mission2Reward.text = GetStringByReward(missionReward2);
                Mission2RewardImage.sprite = GetSprite(missionReward2);

                #region NewCheck
                if (NewDataManager.GetIncludeMissionNew(ID, 1))
                {
                    Mission2Complete.gameObject.SetActive(false);
                }
                else
                {
                    Mission2Complete.gameObject.SetActive(PlayerMissionData.GetComplete(ID, 1));
                }
                #endregion


                Mission3Progress.text = CSVMission.GetMissionGoal(ID, 2).ToString();
                Mission3Goal.text = CSVMission.GetMissionGoal(ID, 2).ToString();
                Mission3Goal2.text = CSVMission.GetMissionGoal(ID, 2).ToString();
                MissionReward missionReward3 = CSVMission.GetMissionReward(ID, 2);
                Mission3Reward.text = GetStringByReward(missionReward3);
                Mission3RewardImage.sprite = GetSprite(missionReward3);

                #region NewCheck
                if (NewDataManager.GetIncludeMissionNew(ID, 2))
                {
                    Mission3Complete.gameObject.SetActive(false);
                }
                else
                {
                    Mission3Complete.gameObject.SetActive(PlayerMissionData.GetComplete(ID, 2));
                }
                #endregion

                #region NewCheck
                // The box stamp stays hidden while its completion animation is pending.
                if (!NewDataManager.GetIncludeMissionCompleteNew((int)ID))
                {
                    Complete.gameObject.SetActive(true);
                }
                else
                {
                    Complete.gameObject.SetActive(false);
                }
                #endregion
            }
            else
            {
                // On an unfinished box, each slot shows stored progress against its goal.
                Mission1Progress.text = PlayerMissionData.GetProgress(ID, 0).ToString();
                Mission1Goal.text = CSVMission.GetMissionGoal(ID, 0).ToString();
                Mission1Goal2.text = CSVMission.GetMissionGoal(ID, 0).ToString();

                
                MissionReward missionReward = CSVMission.GetMissionReward(ID, 0);
                Mission1Reward.text = GetStringByReward(missionReward);
                Mission1RewardImage.sprite = GetSprite(missionReward);

                #region NewCheck
                if (NewDataManager.GetIncludeMissionNew(ID, 0))
                {
                    Mission1Complete.gameObject.SetActive(false);
                }
                else
                {
                    Mission1Complete.gameObject.SetActive(PlayerMissionData.GetComplete(ID, 0));
                }
                #endregion

                Mission2Progress.text = PlayerMissionData.GetProgress(ID, 1).ToString();
                Mission2Goal.text = CSVMission.GetMissionGoal(ID, 1).ToString();
                Mission2Goal2.text = CSVMission.GetMissionGoal(ID, 1).ToString();
                MissionReward missionReward2 = CSVMission.GetMissionReward(ID, 1);
                Mission2Reward.text = GetStringByReward(missionReward2);
                Mission2RewardImage.sprite = GetSprite(missionReward2);

                #region NewCheck
                if (NewDataManager.GetIncludeMissionNew(ID, 1))
                {
                    Mission2Complete.gameObject.SetActive(false);
                }
                else
                {
                    Mission2Complete.gameObject.SetActive(PlayerMissionData.GetComplete(ID, 1));
                }
                #endregion

                Mission3Progress.text = PlayerMissionData.GetProgress(ID, 2).ToString();
                Mission3Goal.text = CSVMission.GetMissionGoal(ID, 2).ToString();
                Mission3Goal2.text = CSVMission.GetMissionGoal(ID, 2).ToString();
                MissionReward missionReward3 = CSVMission.GetMissionReward(ID, 2);
                Mission3Reward.text = GetStringByReward(missionReward3);
                Mission3RewardImage.sprite = GetSprite(missionReward3);

                #region NewCheck
                if (NewDataManager.GetIncludeMissionNew(ID, 2))
                {
                    Mission3Complete.gameObject.SetActive(false);
                }
                else
                {
                    Mission3Complete.gameObject.SetActive(PlayerMissionData.GetComplete(ID, 2));
                }
                #endregion

                // An unfinished box never shows the box stamp.
                Complete.gameObject.SetActive(false);
            }
            // Reached for both finished and unfinished unlocked boxes.
            Lock.gameObject.SetActive(false);
            BG.gameObject.SetActive(true);
        }
        else
        {
            // A locked box shows only the lock; its texts and slot stamps are not updated.
            BG.gameObject.SetActive(false);
            Complete.gameObject.SetActive(false);
            Lock.gameObject.SetActive(true);
        }
    }
}
