/*
 * Parses rows of the Rat table into RatInfo and serves them by ID through static CSVRatData
 * getters. Each row holds an ID, a name, the percent chance that a new rat is of that kind and the
 * clovers it leaves after playing. An unknown ID throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class RatInfo
{
    uint ID;
    string Name = string.Empty;
    uint Percent;
    uint ItemMoney;

    public RatInfo(string[] datas)
    {
        ID = MathSystem.StrToUint(datas[0]);
        Name = datas[1];
        Percent = MathSystem.StrToUint(datas[2]);
        ItemMoney = MathSystem.StrToUint(datas[3]);
    }

    public uint GetID()
    {
        return ID;
    }

    public string GetName()
    {
        return Name;
    }

    public uint GetPercent()
    {
        return Percent;
    }

    public uint GetItemMoney()
    {
        return ItemMoney;
    }
}

public class CSVRatData : CSVControll
{
    static Dictionary<uint, RatInfo> RatDatas = new Dictionary<uint, RatInfo>();

    public override void LoadData()
    {
        RatDatas = new Dictionary<uint, RatInfo>();
        List<string[]> _record = LoadCSV("Rat");
        for (int i = 0; i < _record.Count; i++)
        {
            RatInfo _temp = new RatInfo(_record[i]);
            RatDatas[_temp.GetID()] = _temp;
        }
    }

    public static uint GetItemMoneyByID(uint ID)
    {
        return RatDatas[ID].GetItemMoney();
    }

    public static string GetRatName(uint ID)
    {
        return RatDatas[ID].GetName();
    }

    public static uint GetRatPercent(uint ID)
    {
        return RatDatas[ID].GetPercent();
    }

    public static List<uint> GetRatKeys()
    {
        return new List<uint>(RatDatas.Keys);
    }
}
