/*
 * Parses rows of the Story table into StoryData and serves them by ID through static CSVStory
 * getters. Each row holds an ID, a name and the last cut of its cartoon (Cuts 2 = pictures 0 to 2).
 * An unknown ID throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CSVData
{
    public class StoryData
    {
        uint ID;
        string Name = string.Empty;
        uint Cuts;

        public StoryData(string[] datas)
        {
            ID = MathSystem.StrToUint(datas[0]);
            Name = datas[1];
            Cuts = MathSystem.StrToUint(datas[2]);
        }

        public uint GetID()
        {
            return ID;
        }

        public string GetName()
        {
            return Name;
        }

        public uint GetCuts()
        {
            return Cuts;
        }
    }

    public class CSVStory : CSVControll
    {
        static Dictionary<uint, StoryData> StoryDatas = new Dictionary<uint, StoryData>();

        public override void LoadData()
        {
            StoryDatas = new Dictionary<uint, StoryData>();
            List<string[]> _record = LoadCSV("Story");
            for (int i = 0; i < _record.Count; i++)
            {
                StoryData _temp = new StoryData(_record[i]);
                StoryDatas[_temp.GetID()] = _temp;
            }
        }

        public static string GetStoryName(uint ID)
        {
            return StoryDatas[ID].GetName();
        }

        public static uint GetStoryCuts(uint ID)
        {
            return StoryDatas[ID].GetCuts();
        }

        public static int GetStoryCount()
        {
            return StoryDatas.Count;
        }
    }
}
