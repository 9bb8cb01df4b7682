/*
 * One of the spots of the rats' line: its state and the rat on it.
 */
public class LineSpot
{
    public LineState state = LineState.Null;
    public StageRat Rat;

    // A rat that will walk to this spot.
    public void Init(StageRat rat)
    {
        state = LineState.Init;
        Rat = rat;
    }

    // The rat is walking to this spot.
    public void Setting(StageRat rat)
    {
        state = LineState.Move;
        Rat = rat;
    }

    public void End()
    {
        state = LineState.Arrive;
    }

    public void Wait()
    {
        state = LineState.Wait;
    }

    public void Clear()
    {
        state = LineState.Null;
        Rat = null;
    }
}
