/*
 * Toggles a booster effect. BoosterOn shows the object, the count text and the dance object, then
 * plays the animation. AniDone hides only the dance object, and BoosterOff hides the text and the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterAni : MonoBehaviour
{
    public Animation ani;

    public Text CountT;

    public GameObject Dance;

    public void BoosterOn()
    {
        Dance.SetActive(true);
        this.gameObject.SetActive(true);
        CountT.gameObject.SetActive(true);
        ani.Play();
    }

    public void AniDone()
    {
        Dance.SetActive(false);
    }

    public void BoosterOff()
    {
        CountT.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
