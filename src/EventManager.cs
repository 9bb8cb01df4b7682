/*
 * Handles a tap on the room each frame (StageBase calls ClickEventUpdate): a tap on a food bowl
 * puts an acorn into it, any other tap fills the rat gauge.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public ClickGuage Guage;

    public void ClickEventUpdate()
    {
        if (Input.GetMouseButtonDown(0) == false)
        {
            return;
        }

        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            StageFood food = hit.collider.gameObject.GetComponent<StageFood>();
            if (food != null)
            {
                food.Clicked();
                return;
            }
        }

        Guage.Click();
    }
}
