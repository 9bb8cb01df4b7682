/*
 * Places this UI element at the screen position of trans, shifted by fixed offsets and rounded to
 * whole units.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingUI : MonoBehaviour
{
    public Transform trans;
    public void Setting()
    {
        Vector3 loc = Camera.main.WorldToScreenPoint(trans.position);
        transform.localPosition = new Vector3(Mathf.Round(loc.x - 540), Mathf.Round(loc.y - 960));
        transform.localScale = Vector3.one;
    }
}
