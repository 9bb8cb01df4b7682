/*
 * Parses rows of the Roll table into RollData and serves the rolling texts by ID through static
 * CSVRoll getters. IDs run from 0 to GetRollCount() - 1; an unknown ID throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class RollData
{
    uint ID;
    string Text = string.Empty;

    public RollData(string[] datas)
    {
        ID = MathSystem.StrToUint(datas[0]);
        Text = datas[1];
    }

    public uint GetID()
    {
        return ID;
    }

    public string GetText()
    {
        return Text;
    }
}

public class CSVRoll : CSVControll
{
    static Dictionary<uint, RollData> RollDatas = new Dictionary<uint, RollData>();

    public override void LoadData()
    {
        RollDatas = new Dictionary<uint, RollData>();
        List<string[]> _record = LoadCSV("Roll");
        for (int i = 0; i < _record.Count; i++)
        {
            RollData _temp = new RollData(_record[i]);
            RollDatas[_temp.GetID()] = _temp;
        }
    }

    public static string GetRollText(uint ID)
    {
        return RollDatas[ID].GetText();
    }

    public static int GetRollCount()
    {
        return RollDatas.Count;
    }
}
