/*
 * The gauge that calls a new rat. Each tap on the room (Click) fills a step; a full gauge spawns a
 * rat and empties. FillGuage is the booster's version: it fills the gauge over about a second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClickGuage : MonoBehaviour
{
    public Image Guage;
    public StageBase Stage;

    const float ClickStep = 0.2f;
    const float FillTime = 1f;
    // Steps of 0.2f add up to a hair under or over 1, so "full" allows for that.
    const float Full = 0.999f;

    public void Click()
    {
        Guage.fillAmount += ClickStep;
        if (Guage.fillAmount >= Full)
        {
            GuageFull();
        }
    }

    public IEnumerator FillGuage()
    {
        while (true)
        {
            Guage.fillAmount = Mathf.Min(1f, Guage.fillAmount + (Time.deltaTime / FillTime));
            if (Guage.fillAmount >= Full)
            {
                break;
            }
            yield return null;
        }

        GuageFull();
    }

    void GuageFull()
    {
        Stage.SpawnRat();
        Guage.fillAmount = 0f;
    }
}
