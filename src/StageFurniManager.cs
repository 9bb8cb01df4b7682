/*
 * The furniture placed in the room in the save: its ID, 0 when there is none.
 */
public class StageFurniManager
{
    public static bool GetBuild()
    {
        return DataManager.dataclass.FurniID != 0;
    }

    public static uint GetID()
    {
        return DataManager.dataclass.FurniID;
    }
}
