/*
 * Whether the tutorial is to run: set for a new save, cleared when the tutorial cartoon ends.
 */
public class DataSaveLoad
{
    public static bool Tutorial = false;
}
