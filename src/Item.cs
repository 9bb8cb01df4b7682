/*
 * Parses rows of the Item table into ItemData and exposes them by ID through static CSVItem
 * getters. Each row holds an ID, a name, a ChainRatID, a description and a price. Unlike the other
 * tables, ItemDatas starts as null. Any getter called before LoadData therefore throws
 * NullReferenceException rather than working on an empty table.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemData
{
    uint ID;
    string Name;
    uint ChainRatID;
    string Explain;
    uint Value;

    public ItemData(string[] datas)
    {
        ID = MathSystem.StrToUint(datas[0]);
        Name = datas[1];
        // Column 2 holds ChainRatID, which is parsed like the ID and returned unchanged by
        // GetChainRatID.
        ChainRatID = MathSystem.StrToUint(datas[2]);
        Explain = datas[3];
        Explain = Explain.Replace("E", System.Environment.NewLine);
        Value = MathSystem.StrToUint(datas[4]);
    }

    public uint GetID()
    {
        return ID;
    }

    public uint GetValue()
    {
        return Value;
    }

    public uint GetChainRatID()
    {
        return ChainRatID;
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

public class CSVItem : CSVControll
{
    static Dictionary<uint, ItemData> ItemDatas;

    public static uint GetChainRatID(uint ID)
    {
        return ItemDatas[ID].GetChainRatID();
    }

    public static string GetItemName(uint ID)
    {
        return ItemDatas[ID].GetName();
    }

    public static string GetItemExplain(uint ID)
    {
        return ItemDatas[ID].GetExplain();
    }

    public static uint GetItemValue(uint ID)
    {
        return ItemDatas[ID].GetValue();
    }

    /// <summary>
    /// Counts loaded rows only; the header is not included because LoadCSV skips it.
    /// </summary>
    public static int GetItemCount()
    {
        return ItemDatas.Count;
    }

    public static List<uint> GetItemKeys()
    {
        return new List<uint>(ItemDatas.Keys);
    }

    public override void LoadData()
    {
        // A new dictionary is made on every load, so a reload drops rows that were removed from
        // the table.
        ItemDatas = new Dictionary<uint, ItemData>();
        List<string[]> _record = LoadCSV("Item");
        for (int i = 0; i < _record.Count; i++)
        {
            ItemData _temp = new ItemData(_record[i]);
            ItemDatas[_temp.GetID()] = _temp;
        }
    }
}
