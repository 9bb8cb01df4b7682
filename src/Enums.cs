/*
 * The game's enums: rat states, rat animations (named after the Animator states), line spot
 * states, mission reward types, tutorial steps and scenes.
 */
public enum RatState
{
    Fly,
    Wait,
    SectionMove,
    Around,
    MoveRight,
    WaitLine,
    MoveLine,
    StandLine,
    Eating,
    LeftFree,
    RightFree,
    Playing,
    Out
}

public enum AniState
{
    Sit,
    Walk,
    Stand,
    Roll,
    Overturn,
    Dance,
    Eat,
    Up
}

public enum LineState
{
    Null,
    Init,
    Move,
    Arrive,
    Wait
}

public enum MissionRewardType
{
    Clover,
    Gem,
    Dia,
    Item,
    Story,
    Background,
    Dototy
}

public enum Tutorial_Step
{
    None,
    FeedDottory_5 = 5,
    WaitEating_6 = 6,
    ExplainZoom_AndSpawnRat_18_New = 18,
    CompleteMission2_20 = 20,
    PlayBooster_25 = 25
}

public enum Scenes
{
    Intro,
    Stage
}
