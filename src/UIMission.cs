/*
 * The mission window. Opening it fills every mission box (the UIMissionBox children of
 * MissionBoxsPar), then plays the box animations that hand out the rewards of goals and
 * missions completed since it was last seen (NewData.MissionNew and CompleteNew).
 */
using System.Collections.Generic;
using Missions;
using UnityEngine;

public class UIMission : UIBase
{
    public Transform MissionBoxsPar;

    public Sprite CloverSprite, GemSprite, DiaSprite, ItemSprite, StorySprite, BackgroundSprite, DototySprite;

    public override void Open(bool Sound = true, int SendData = 0)
    {
        // Active first: the boxes run their animations as coroutines.
        base.Open(Sound, SendData);

        List<UIMissionBox> boxes = new List<UIMissionBox>();
        for (int i = 0; i < MissionBoxsPar.childCount; i++)
        {
            UIMissionBox box = MissionBoxsPar.GetChild(i).GetComponent<UIMissionBox>();
            if (box != null)
            {
                // An animation still running from an earlier Open would hand out its reward twice.
                box.StopAllCoroutines();
                box.Setting(GetSprite);
                boxes.Add(box);
            }
        }

        // Copies: the animations take the entries off the lists when they end.
        List<NewMissionData> missionNew = new List<NewMissionData>(DataManager.dataclass.NewData.MissionNew);
        for (int i = 0; i < missionNew.Count; i++)
        {
            UIMissionBox box = GetBox(boxes, missionNew[i].Index);
            if (box != null)
            {
                box.SettingNew(missionNew[i], delegate (NewMissionData mission)
                {
                    box.Setting(GetSprite);
                });
            }
        }

        List<int> completeNew = new List<int>(DataManager.dataclass.NewData.CompleteNew);
        for (int i = 0; i < completeNew.Count; i++)
        {
            UIMissionBox box = GetBox(boxes, completeNew[i]);
            if (box != null)
            {
                box.SettingNewComplete(delegate (MissionReward reward)
                {
                    box.Setting(GetSprite);
                });
            }
        }
    }

    UIMissionBox GetBox(List<UIMissionBox> boxes, int id)
    {
        for (int i = 0; i < boxes.Count; i++)
        {
            if (boxes[i].ID == id)
            {
                return boxes[i];
            }
        }
        return null;
    }

    Sprite GetSprite(MissionReward reward)
    {
        switch (reward.type)
        {
            case MissionRewardType.Clover:
                return CloverSprite;
            case MissionRewardType.Gem:
                return GemSprite;
            case MissionRewardType.Dia:
                return DiaSprite;
            case MissionRewardType.Item:
                return ItemSprite;
            case MissionRewardType.Story:
                return StorySprite;
            case MissionRewardType.Background:
                return BackgroundSprite;
            case MissionRewardType.Dototy:
                return DototySprite;
        }
        return null;
    }
}
