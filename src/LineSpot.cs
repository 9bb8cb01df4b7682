/*
 * One of the spots of the rats' line: its state and the rat on it.
 */
public class LineSpot
{
    public LinsState state = LinsState.Null;
    public StageRat Rat;

    // A rat that will walk to this spot.
    public void Init(StageRat rat)
    {
        state = LinsState.Init;
        Rat = rat;
    }

    // The rat is walking to this spot.
    public void Setting(StageRat rat)
    {
        state = LinsState.Move;
        Rat = rat;
    }

    public void End()
    {
        state = LinsState.Arrive;
    }

    public void Wait()
    {
        state = LinsState.Wait;
    }

    public void Clear()
    {
        state = LinsState.Null;
        Rat = null;
    }
}
