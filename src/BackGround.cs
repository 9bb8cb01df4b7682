/*
 * Parses background rows into BGData and serves them through static lookups keyed by ID.
 * CSVBackGround.LoadData replaces the shared dictionary with rows from the BackGround table, and
 * every getter reads that dictionary. LoadData must therefore run first, and an unknown ID throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGData
{
    uint ID;
    string Name = string.Empty;
    uint Value;
    string Explain = string.Empty;

    public BGData(string[] datas)
    {
        ID = MathSystem.StrToUint(datas[0]);
        Name = datas[1];
        Value = MathSystem.StrToUint(datas[2]);
        Explain = datas[3];
        // Each capital E becomes a line break, so "AEB" turns into A and B on two lines.
        Explain = Explain.Replace("E", System.Environment.NewLine);
    }

    public uint GetID()
    {
        return ID;
    }

    public string GetName()
    {
        return Name;
    }

    public uint GetValue()
    {
        return Value;
    }

    public string GetExplain()
    {
        return Explain;
    }
}

public class CSVBackGround : CSVControll
{
    static Dictionary<uint, BGData> BGDatas = new Dictionary<uint, BGData>();

    public override void LoadData()
    {
        BGDatas = new Dictionary<uint, BGData>();
        List<string[]> _record = LoadCSV("BackGround");
        for (int i = 0; i < _record.Count; i++)
        {
            BGData _temp = new BGData(_record[i]);
            // Assigning through the indexer means a repeated ID keeps the later row instead of
            // throwing.
            BGDatas[_temp.GetID()] = _temp;
        }
    }

    public static List<uint> GetBGKeys()
    {
        return new List<uint>(BGDatas.Keys);
    }

    public static string GetBGExplain(uint ID)
    {
        return BGDatas[ID].GetExplain();
    }

    public static int GetBGCount()
    {
        return BGDatas.Count;
    }

    public static uint GetBGValue(uint ID)
    {
        return BGDatas[ID].GetValue();
    }

    public static string GetBGName(uint ID)
    {
        return BGDatas[ID].GetName();
    }
}
