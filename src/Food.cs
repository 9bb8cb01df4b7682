/*
 * Parses food rows into FoodData and exposes them through static lookups on CSVFood. Each row
 * holds an ID, a name, a clover amount, a description and a price. LoadData rebuilds the shared
 * dictionary from the Food table. The getters index it by ID and throw for an unknown ID.
 * GetFoodKeys returns a new list, so changing that list does not change the table.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodData
{
    uint ID;
    string Name = string.Empty;
    uint Clover;
    string Explain = string.Empty;
    uint Value;

    public FoodData(string[] datas)
    {
        ID = MathSystem.StrToUint(datas[0]);
        Name = datas[1];
        // Column 2 is the clover amount, later read by GetClover. The price comes last, in
        // column 4, unlike the background and furniture tables, which keep it in column 2.
        Clover = MathSystem.StrToUint(datas[2]);
        Explain = datas[3];
        // Every capital E becomes a newline, so a description cannot show a literal E.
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

    public string GetExplain()
    {
        return Explain;
    }

    public string GetName()
    {
        return Name;
    }

    public uint GetClover()
    {
        return Clover;
    }
}

public class CSVFood : CSVControll
{
    static Dictionary<uint, FoodData> FoodDatas = new Dictionary<uint, FoodData>();

    public override void LoadData()
    {
        FoodDatas = new Dictionary<uint, FoodData>();
        List<string[]> _record = LoadCSV("Food");
        for (int i = 0; i < _record.Count; i++)
        {
            FoodData _temp = new FoodData(_record[i]);
            FoodDatas[_temp.GetID()] = _temp;
        }
    }

    public static string GetFoodName(uint ID)
    {
        return FoodDatas[ID].GetName();
    }

    public static string GetFoodExplain(uint ID)
    {
        return FoodDatas[ID].GetExplain();
    }

    public static uint GetFoodValue(uint ID)
    {
        return FoodDatas[ID].GetValue();
    }

    public static int GetFoodCount()
    {
        return FoodDatas.Count;
    }

    public static uint GetFoodClover(uint ID)
    {
        return FoodDatas[ID].GetClover();
    }

    public static List<uint> GetFoodKeys()
    {
        return new List<uint>(FoodDatas.Keys);
    }
}
