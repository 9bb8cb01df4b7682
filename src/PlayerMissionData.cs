/*
 * Mission progress in the save. The current mission's ID is MissionCount (missions completed);
 * MissionProgress holds its three goals' progress. A goal that is reached goes into MissionNew;
 * when all three are reached the mission goes into CompleteNew and the next one starts.
 */
using System;
using DataClass;
using Missions;

public class PlayerMissionData
{
    public static void ActMission(MissionData.Mission mission)
    {
        // The enum's value is used as the goal index into MissionProgress and the table's goals.
        ActMission((int)mission);
    }

    public static void ActMission(int index)
    {
        SaveData data = DataManager.dataclass;
        // Once MissionCount reaches the table's mission count, no mission is current, so nothing
        // is counted.
        if (data.MissionCount >= CSVMission.GetMissionCount())
        {
            return;
        }

        // Goal 0 of the last mission counts the kinds of rats seen, set by ActLastMission.
        if ((index == 0) && (data.MissionCount == CSVMission.GetLastMission() - 1))
        {
            return;
        }

        uint goal = CSVMission.GetMissionGoal((uint)data.MissionCount, index);
        // A reached goal stops counting, so it is marked new and saved just once: with goal 5 and
        // progress 5 the call returns here.
        if (data.MissionProgress[index] >= goal)
        {
            return;
        }

        // With progress 4 and goal 5, this makes it 5 and CheckGoal then adds it to MissionNew.
        data.MissionProgress[index]++;
        CheckGoal(index, goal);
        DataManager.SaveData();
    }

    public static void ActLastMission()
    {
        SaveData data = DataManager.dataclass;
        // Only the last mission's goal 0 is set here; at any other mission this does nothing.
        if (data.MissionCount != CSVMission.GetLastMission() - 1)
        {
            return;
        }

        uint goal = CSVMission.GetMissionGoal((uint)data.MissionCount, 0);
        if (data.MissionProgress[0] >= goal)
        {
            return;
        }

        // Progress is set, not added, and capped at the goal: with 7 kinds seen and a goal of 5 it
        // becomes 5.
        data.MissionProgress[0] = Math.Min((uint)RatData.GetOpenCount(), goal);
        CheckGoal(0, goal);
        DataManager.SaveData();
    }

    // After goal index of the current mission moved: mark it new when reached, and complete the
    // mission when all three goals are reached.
    static void CheckGoal(int index, uint goal)
    {
        SaveData data = DataManager.dataclass;
        // Callers pass any change, so a goal still short of its target marks nothing.
        if (data.MissionProgress[index] < goal)
        {
            return;
        }

        NewMissionData newMission = new NewMissionData();
        newMission.Index = data.MissionCount;
        newMission.Mission = index;
        data.NewData.MissionNew.Add(newMission);

        // Every goal is checked against the table; the first one still short leaves the mission
        // open.
        for (int i = 0; i < data.MissionProgress.Count; i++)
        {
            if (data.MissionProgress[i] < CSVMission.GetMissionGoal((uint)data.MissionCount, i))
            {
                return;
            }
        }

        // The finished mission's ID is recorded before MissionCount moves on, which makes the next
        // mission current; its three goals then start again from 0.
        data.NewData.CompleteNew.Add(data.MissionCount);
        data.MissionCount++;
        for (int i = 0; i < data.MissionProgress.Count; i++)
        {
            data.MissionProgress[i] = 0;
        }
    }

    /// <summary>
    /// Completed missions report their full goals, the current one its saved progress, later ones
    /// 0. With MissionCount 3: ID 1 gives its goal, ID 3 its progress, ID 5 gives 0.
    /// </summary>
    public static uint GetProgress(uint id, int index)
    {
        SaveData data = DataManager.dataclass;
        if (id < data.MissionCount)
        {
            return CSVMission.GetMissionGoal(id, index);
        }
        if (id == data.MissionCount)
        {
            return data.MissionProgress[index];
        }
        return 0;
    }

    public static bool GetComplete(uint id, int index)
    {
        // Same split as GetProgress: earlier missions are complete, the current one by its
        // progress, later ones not.
        SaveData data = DataManager.dataclass;
        if (id < data.MissionCount)
        {
            return true;
        }
        if (id == data.MissionCount)
        {
            return data.MissionProgress[index] >= CSVMission.GetMissionGoal(id, index);
        }
        return false;
    }

    public static bool GetComplete(int id)
    {
        return id < DataManager.dataclass.MissionCount;
    }

    public static int GetCompleteCount()
    {
        return DataManager.dataclass.MissionCount;
    }

    public static void GetReward(MissionReward reward)
    {
        SaveData data = DataManager.dataclass;
        if (reward.type == MissionRewardType.Clover)
        {
            data.Clover += reward.Amount;
        }
        else if ((reward.type == MissionRewardType.Gem) || (reward.type == MissionRewardType.Dia))
        {
            data.Gem += reward.Amount;
        }
        else if (reward.type == MissionRewardType.Dototy)
        {
            data.Dotori += reward.Amount;
        }
        else if (reward.type == MissionRewardType.Story)
        {
            // For a story reward the Amount is the story ID; it is added to each list only if
            // absent, so the same reward twice adds no duplicate.
            int story = (int)reward.Amount;
            if (!data.Storys.Contains(story))
            {
                data.Storys.Add(story);
            }
            if (!data.NewData.StoryNew.Contains(story))
            {
                data.NewData.StoryNew.Add(story);
            }
        }
        else if (reward.type == MissionRewardType.Item)
        {
            data.Items.Add(reward.Amount);
        }
        else if (reward.type == MissionRewardType.Background)
        {
            data.BGs.Add(reward.Amount);
        }
        // The save is written after every reward, whatever its type.
        DataManager.SaveData();
    }
}
