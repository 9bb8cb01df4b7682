/*
 * The "new" marks in the save: stories not opened yet, and mission goals and missions whose
 * rewards the mission window has not shown yet.
 */
using Missions;

public class NewDataManager
{
    public static int GetNewStoryCount()
    {
        return DataManager.dataclass.NewData.StoryNew.Count;
    }

    public static void ClearNewStory()
    {
        // Saves only when there was something to clear, so opening the story list with nothing new
        // writes no file.
        if (DataManager.dataclass.NewData.StoryNew.Count > 0)
        {
            DataManager.dataclass.NewData.StoryNew.Clear();
            DataManager.SaveData();
        }
    }

    public static bool GetIncludeMissionNew(uint id, int mission)
    {
        // Both the mission ID and the goal must match: goal 1 of mission 3 counts as new only if
        // an entry with Index 3 and Mission 1 is in the list.
        return DataManager.dataclass.NewData.MissionNew.Exists(m => m.Index == (int)id && m.Mission == mission);
    }

    public static void ClearMission(NewMissionData data)
    {
        // RemoveAll drops every matching entry, duplicates included, and the file is written only
        // if at least one was removed.
        int removed = DataManager.dataclass.NewData.MissionNew.RemoveAll(m => m.Index == data.Index && m.Mission == data.Mission);
        if (removed > 0)
        {
            DataManager.SaveData();
        }
    }

    public static bool GetIncludeMissionCompleteNew(int id)
    {
        return DataManager.dataclass.NewData.CompleteNew.Contains(id);
    }

    public static void ClearComplete(int id)
    {
        // Same as ClearMission: every copy of the ID goes, and the save is written only when one
        // was there.
        int removed = DataManager.dataclass.NewData.CompleteNew.RemoveAll(c => c == id);
        if (removed > 0)
        {
            DataManager.SaveData();
        }
    }
}
