/*
 * Picks the kind of each new rat by the Rat table's percents and keeps the kinds the player has
 * seen (OpenRats in the save).
 */
using System.Collections.Generic;
using UnityEngine;

public class RatData
{
    public static uint GetRandomRat(ref bool isNew)
    {
        List<uint> keys = CSVRatData.GetRatKeys();

        int total = 0;
        for (int i = 0; i < keys.Count; i++)
        {
            total += (int)CSVRatData.GetRatPercent(keys[i]);
        }

        int ran = Random.Range(0, total);
        uint id = keys[keys.Count - 1];
        for (int i = 0; i < keys.Count; i++)
        {
            ran -= (int)CSVRatData.GetRatPercent(keys[i]);
            if (ran < 0)
            {
                id = keys[i];
                break;
            }
        }

        isNew = false;
        if (!DataManager.dataclass.OpenRats.Contains(id))
        {
            DataManager.dataclass.OpenRats.Add(id);
            isNew = true;
            DataManager.SaveData();
        }

        return id;
    }

    public static int GetOpenCount()
    {
        return DataManager.dataclass.OpenRats.Count;
    }
}
