/*
 * The saved queue of rats in the room: a spawned rat joins the end, the first one leaves to eat.
 */
using System.Collections.Generic;

public class StageRatManager
{
    public static void AddRatID(uint id)
    {
        DataManager.dataclass.StageRat.RatIDDatas.Add(id);
        DataManager.SaveData();
    }

    public static void RemoveFirst()
    {
        List<uint> rats = DataManager.dataclass.StageRat.RatIDDatas;
        if (rats.Count > 0)
        {
            rats.RemoveAt(0);
            DataManager.SaveData();
        }
    }
}
