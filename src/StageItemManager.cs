/*
 * The six item slots of the room in the save: each holds an item ID, 0 when empty.
 */
public class StageItemManager
{
    public static bool GetBuildAtIndex(int index)
    {
        return DataManager.dataclass.StageItems[index] != 0;
    }

    public static uint GetIDAtIndex(int index)
    {
        return DataManager.dataclass.StageItems[index];
    }
}
