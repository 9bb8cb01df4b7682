/*
 * The tutorial: a row of steps (Tutorial_Step, in the enum's order) that the game's code moves on
 * with CheckStep when the player does what a step asks. While a step is on, its guide picture
 * (Tutorial/{step number}) is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NewTutorial : MonoBehaviour
{
    public RawImage Guide;

    static Tutorial_Step Step = Tutorial_Step.None;
    Tutorial_Step ShownStep = Tutorial_Step.None;

    public static Tutorial_Step GetStep()
    {
        return Step;
    }

    // Moves on only when step is the one on now; after the last step the tutorial ends (None).
    public static void CheckStep(Tutorial_Step step)
    {
        if ((step != Step) || (step == Tutorial_Step.None))
        {
            return;
        }

        Step = GetNextStep(step);
    }

    public void StartTutorial()
    {
        Step = GetNextStep(Tutorial_Step.None);
        ShowGuide();
    }

    static Tutorial_Step GetNextStep(Tutorial_Step step)
    {
        Array steps = Enum.GetValues(typeof(Tutorial_Step));
        int index = Array.IndexOf(steps, step);
        if (index + 1 < steps.Length)
        {
            return (Tutorial_Step)steps.GetValue(index + 1);
        }
        return Tutorial_Step.None;
    }

    void Update()
    {
        ShowGuide();
    }

    void ShowGuide()
    {
        if (Step == Tutorial_Step.None)
        {
            if (Guide.gameObject.activeSelf)
            {
                Guide.gameObject.SetActive(false);
            }
            ShownStep = Tutorial_Step.None;
            return;
        }

        if (ShownStep != Step)
        {
            Guide.texture = Resources.Load<Texture2D>(GetLocalData.GetTutorialPath((int)Step));
            ShownStep = Step;
        }

        if (Guide.gameObject.activeSelf == false)
        {
            Guide.gameObject.SetActive(true);
        }
    }
}
