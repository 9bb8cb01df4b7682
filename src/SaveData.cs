/*
 * The saved game. JsonUtility writes every public field to save.json; a new SaveData is the save
 * of a new player: food slot 0 bought, rat 0 seen, everything else empty or 0.
 */
using System;
using System.Collections.Generic;
using Missions;

namespace DataClass
{
    [Serializable]
    public class SaveData
    {
        public BoosterManager Booster = new BoosterManager();
        public StageRatData StageRat = new StageRatData();
        public uint BG_ID = 0;
        public NewData NewData = new NewData();

        public uint Clover = 0;
        public uint Gem = 0;
        public uint Dotori = 0;

        // One entry a food bowl; the bowl of slot 0 comes with the game.
        public List<bool> FoodBought = new List<bool> { true, false, false, false };
        public int FoodLevel = 0;

        // Item ID of each of the six item slots, 0 = empty.
        public List<uint> StageItems = new List<uint> { 0, 0, 0, 0, 0, 0 };
        // 0 = no furniture.
        public uint FurniID = 0;
        public int FurniBuyCount = 0;

        // Missions completed, which is also the ID of the current mission.
        public int MissionCount = 0;
        public List<uint> MissionProgress = new List<uint> { 0, 0, 0 };

        public List<int> Storys = new List<int>();
        public List<uint> OpenRats = new List<uint> { 0 };
        public List<uint> Items = new List<uint>();
        public List<uint> BGs = new List<uint>();
    }

    // The rats waiting in the room, in queue order, so they come back on the next start.
    [Serializable]
    public class StageRatData
    {
        public List<uint> RatIDDatas = new List<uint>();
    }

    // What the player has not seen yet: new stories, reached mission goals, completed missions.
    [Serializable]
    public class NewData
    {
        public List<int> StoryNew = new List<int>();
        public List<NewMissionData> MissionNew = new List<NewMissionData>();
        public List<int> CompleteNew = new List<int>();
    }
}
