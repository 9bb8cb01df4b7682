/*
 * Holds the save data and reads and writes it as save.json in Application.persistentDataPath.
 */
using System.IO;
using DataClass;
using UnityEngine;

public class DataManager
{
    const string FileName = "save.json";

    public static SaveData dataclass;

    static string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, FileName);
    }

    public static void LoadData()
    {
        string path = GetPath();
        if (File.Exists(path))
        {
            dataclass = JsonUtility.FromJson<SaveData>(File.ReadAllText(path));
            DataSaveLoad.Tutorial = false;
        }
        else
        {
            dataclass = null;
        }

        if (dataclass == null)
        {
            // A new player: the tutorial runs once the stage opens.
            dataclass = new SaveData();
            DataSaveLoad.Tutorial = true;
            SaveData();
        }
    }

    public static void SaveData()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(), JsonUtility.ToJson(dataclass));
    }
}
