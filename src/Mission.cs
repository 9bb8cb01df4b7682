/*
 * Parses mission rows and serves them by mission ID. Each row has three goals, three rewards and a
 * final reward. Reward cells are short codes read by MissionReward: the first character picks the
 * reward type, and the text from index 2 onward is the amount. CSVMission.GetMissionGoal and
 * GetMissionReward take an index from 0 to 2 and pass it to the row.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionReward
{
    public MissionRewardType type;
    public uint Amount;

    /// <summary>
    /// The parameterless constructor gives 10 clovers.
    /// </summary>
    public MissionReward()
    {
        type = MissionRewardType.Clover;
        Amount = 10;
    }

    public MissionReward(string str)
    {
        // The letter checks are independent. An unrecognized first letter leaves type at the
        // enum's default value, and an empty string throws here.
        if (str[0] == 'C')
        {
            type = MissionRewardType.Clover;
        }
        if (str[0] == 'G')
        {
            type = MissionRewardType.Gem;
        }
        if (str[0] == 'I')
        {
            type = MissionRewardType.Item;
        }
        if (str[0] == 'S')
        {
            type = MissionRewardType.Story;
        }
        if (str[0] == 'B')
        {
            type = MissionRewardType.Background;
        }
        if(str[0] == 'D')
        {
            type = MissionRewardType.Dototy;
        }
        // The character at index 1 is never read. A code such as "G_50" gives type Gem with an
        // amount of 50.
        Amount = MathSystem.StrToUint(str.Substring(2));
    }
}

public class MissionData
{
    public enum Mission { SpawnRat, EatFood, UseBooster }

    uint ID;
    public uint Mission1Goal;
    public uint Mission2Goal;
    public uint Mission3Goal;

    public MissionReward Mission1Reward;
    public MissionReward Mission2Reward;
    public MissionReward Mission3Reward;

    public MissionReward MissionLastReward;

    public MissionData(string[] datas)
    {
        ID = MathSystem.StrToUint(datas[0]);
        Mission1Goal = MathSystem.StrToUint(datas[1]);
        Mission2Goal = MathSystem.StrToUint(datas[2]);
        Mission3Goal = MathSystem.StrToUint(datas[3]);
        Mission1Reward = new MissionReward(datas[4]);
        Mission2Reward = new MissionReward(datas[5]);
        Mission3Reward = new MissionReward(datas[6]);
        MissionLastReward = new MissionReward(datas[7]);
    }

    /// <summary>
    /// An index from 0 to 2 selects a goal; any other index returns 0.
    /// </summary>
    public uint GetMissionGoal(int Index)
    {
        if (Index == 0)
            return Mission1Goal;
        if (Index == 1)
            return Mission2Goal;
        if (Index == 2)
            return Mission3Goal;
        return 0;
    }

    /// <summary>
    /// An out-of-range index returns null, so callers must check before reading type or Amount.
    /// </summary>
    public MissionReward GetMissionReward(int Index)
    {
        if (Index == 0)
            return Mission1Reward;
        if (Index == 1)
            return Mission2Reward;
        if (Index == 2)
            return Mission3Reward;
        return null;
    }

    public MissionReward GetLastReward()
    {
        return MissionLastReward;
    }

    public uint GetID()
    {
        return ID;
    }
}

public class CSVMission : CSVControll
{
    static Dictionary<uint, MissionData> MissionDatas = new Dictionary<uint, MissionData>();

    public override void LoadData()
    {
        MissionDatas = new Dictionary<uint, MissionData>();
        List<string[]> _record = LoadCSV("Mission");
        for (int i = 0; i < _record.Count; i++)
        {
            MissionData _temp = new MissionData(_record[i]);
            MissionDatas[_temp.GetID()] = _temp;
        }
    }

    public static int GetMissionCount()
    {
        return MissionDatas.Count;
    }

    /// <summary>
    /// Returns the row count as the last mission ID. This matches the highest ID only when IDs run
    /// from 1 with no gaps; for example, IDs 1 to 5 give 5.
    /// </summary>
    public static uint GetLastMission()
    {
        return (uint)MissionDatas.Count;
    }

    public static uint GetMissionGoal(uint ID, int Index)
    {
        return MissionDatas[ID].GetMissionGoal(Index);
    }

    public static MissionReward GetMissionReward(uint ID, int Index)
    {
        return MissionDatas[ID].GetMissionReward(Index);
    }

    public static MissionReward GetLastMissionReward(uint ID)
    {
        return MissionDatas[ID].GetLastReward();
    }
}
