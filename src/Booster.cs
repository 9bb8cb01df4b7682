/*
 * Loads booster rows keyed by ID. The getters look up the row that matches the player's furniture
 * purchase count and return its rat count or percent.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoosterData
{
    int ID;
    int RatCount;
    float Percent;

    public BoosterData(string[] datas)
    {
        // The value is parsed as uint and then cast to int, so the ID and rat count come from
        // unsigned text.
        ID = (int)MathSystem.StrToUint(datas[0]);
        RatCount = (int)MathSystem.StrToUint(datas[1]);
        Percent = MathSystem.StrToFloat(datas[2]);
    }

    public int GetID()
    {
        return ID;
    }

    public int GetRatCount()
    {
        return RatCount;
    }

    public float GetPercent()
    {
        return Percent;
    }
}

public class CSVBooster : CSVControll
{
    static Dictionary<int, BoosterData> BoosterDatas = new Dictionary<int, BoosterData>();
    public override void LoadData()
    {
        BoosterDatas = new Dictionary<int, BoosterData>();
        List<string[]> _record = LoadCSV("Booster");

        for (int i = 0; i < _record.Count; i++)
        {
            BoosterData _temp = new BoosterData(_record[i]);
            BoosterDatas[_temp.GetID()] = _temp;
        }
    }

    public static int GetRatCount()
    {
        // The key is PlayerFurniData.GetBuyCount(), so a count of 3 reads the row with ID 3. The
        // table needs a row for every count that can occur, or the lookup throws.
        return BoosterDatas[PlayerFurniData.GetBuyCount()].GetRatCount();
    }

    public static float GetPercent()
    {
        return BoosterDatas[PlayerFurniData.GetBuyCount()].GetPercent();
    }
}
