/*
 * The food bowls in the save: which of the four are bought, and the food level.
 */
public class PlayerFoodData
{
    public static bool GetFoodBought(int index)
    {
        return DataManager.dataclass.FoodBought[index];
    }

    public static int GetFoodLevel()
    {
        return DataManager.dataclass.FoodLevel;
    }
}
