/*
 * Base of the game's popup windows. Open shows the window and registers its Out on
 * StageBase.UIOuts, so Android's back button closes the newest window first; Out hides it and
 * takes it off that list again.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    public virtual void Open(bool Sound = true, int SendData = 0)
    {
        if (Sound)
        {
            SoundManager.PlaySFX(SoundManager.SFX.Popup);
        }

        gameObject.SetActive(true);

        // A window opened again while open stays on the list once, so one Out takes it off.
        if (!StageBase.UIOuts.Contains(Out))
        {
            StageBase.UIOuts.Add(Out);
        }
    }

    public virtual void Out(bool Sound = true)
    {
        gameObject.SetActive(false);
        StageBase.UIOuts.Remove(Out);
    }
}
