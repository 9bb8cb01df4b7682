/*
 * How many pieces of furniture the player has bought, which picks the booster's row.
 */
public class PlayerFurniData
{
    public static int GetBuyCount()
    {
        return DataManager.dataclass.FurniBuyCount;
    }
}
