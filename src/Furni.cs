/*
 * Parses rows of the Furniture table into FurniData and serves the name, price and description by
 * ID through static CSVFurni methods. LoadData must run before any getter, because the getters
 * index the static dictionary directly and throw on a missing ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class FurniData
{
    uint ID;
    string Name = string.Empty;
    uint Value;
    string Explain = string.Empty;

    public FurniData(string[] datas)
    {
        ID = MathSystem.StrToUint(datas[0]);
        Name = datas[1];
        Value = MathSystem.StrToUint(datas[2]);
        Explain = datas[3];
        // Every capital E becomes a newline, so a description cannot contain a literal E.
        Explain = Explain.Replace("E", System.Environment.NewLine);
    }

    public uint GetID()
    {
        return ID;
    }

    public uint GetValue()
    {
        return Value;
    }

    public string GetExplain()
    {
        return Explain;
    }

    public string GetName()
    {
        return Name;
    }
}

public class CSVFurni : CSVControll
{
    static Dictionary<uint, FurniData> FurniDatas = new Dictionary<uint, FurniData>();

    public override void LoadData()
    {
        FurniDatas = new Dictionary<uint, FurniData>();
        List<string[]> _record = LoadCSV("Furniture");
        for (int i = 0; i < _record.Count; i++)
        {
            FurniData _temp = new FurniData(_record[i]);
            // A later row with the same ID overwrites the earlier one.
            FurniDatas[_temp.GetID()] = _temp;
        }
    }

    public static string GetFurniName(uint ID)
    {
        return FurniDatas[ID].GetName();
    }

    public static string GetFurniExplain(uint ID)
    {
        return FurniDatas[ID].GetExplain();
    }

    public static uint GetFurniValue(uint ID)
    {
        return FurniDatas[ID].GetValue();
    }

    public static int GetFurniCount()
    {
        return FurniDatas.Count;
    }

    public static List<uint> GetFurniKeys()
    {
        // Returns a new list whose order follows the dictionary's enumeration, not necessarily ID
        // order.
        return new List<uint>(FurniDatas.Keys);
    }
}
