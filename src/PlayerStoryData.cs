/*
 * The stories the player has unlocked (Storys in the save).
 */
namespace DataClass
{
    public class PlayerStoryData
    {
        public static bool GetStoryUnlock(int id)
        {
            return DataManager.dataclass.Storys.Contains(id);
        }

        public static int GetStoryCount()
        {
            return DataManager.dataclass.Storys.Count;
        }
    }
}
