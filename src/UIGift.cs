/*
 * The gift popup that a rat leaving the room may bring. It opens at most once a cooldown;
 * StageBase counts CoolTime down to 0.
 */
public class UIGift : UIBase
{
    public static float CoolTime = 0f;

    const float GiftCoolTime = 60f;

    public void SpawnGift()
    {
        if (CoolTime <= 0f)
        {
            Open();
            CoolTime = GiftCoolTime;
        }
    }
}
