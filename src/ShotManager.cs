/*
 * Loads the pictures and prefabs the stage shows: the item prefabs once at start (Items), and the
 * background, floor material and story shot textures when asked.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShotManager
{
    public static Dictionary<uint, GameObject> Items = new Dictionary<uint, GameObject>();

    public static void Load()
    {
        List<uint> keys = CSVItem.GetItemKeys();
        for (int i = 0; i < keys.Count; i++)
        {
            Items[keys[i]] = Resources.Load<GameObject>(GetLocalData.GetItemPrefabPath(keys[i]));
        }
    }

    public static Texture2D GetBG(uint id)
    {
        return Resources.Load<Texture2D>(GetLocalData.GetBGPath(id));
    }

    public static Texture2D GetMat(uint id)
    {
        return Resources.Load<Texture2D>(GetLocalData.GetMapMatPath(id));
    }

    public static Texture2D GetStoryShot(uint id)
    {
        return Resources.Load<Texture2D>(GetLocalData.GetStoryShotPath(id));
    }
}
