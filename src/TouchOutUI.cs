/*
 * Closes this panel on the first mouse or touch press, or three seconds after opening, whichever
 * comes first; either way it advances the tutorial if the tutorial is waiting at
 * CompleteMission2_20.
 */
using DataClass;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TouchOutUI : UIBase
{
    public override void Open(bool Sound = true, int SendData = 0)
    {
        base.Open(Sound);
        StartCoroutine(GOOut());
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {          
            if (NewTutorial.GetStep() == Tutorial_Step.CompleteMission2_20)
            {
                NewTutorial.CheckStep(Tutorial_Step.CompleteMission2_20);
            }

            Out();           
        }
    }

    IEnumerator GOOut()
    {
        yield return new WaitForSeconds(3);
        // The timed close runs only if the panel is still active, so a panel already closed by a
        // press is not closed twice.
        if (gameObject.activeSelf)
        {           
            if (NewTutorial.GetStep() == Tutorial_Step.CompleteMission2_20)
            {
                NewTutorial.CheckStep(Tutorial_Step.CompleteMission2_20);
            }

            Out();
        }
    }
}
