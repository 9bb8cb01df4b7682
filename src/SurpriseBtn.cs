/*
 * Gives press feedback by scaling a target uniformly to Size while the pointer is held down, and
 * back to one on release; the target is trans when it is assigned, otherwise this object.
 */
using DataClass;
using UnityEngine;
using UnityEngine.EventSystems;

public class SurpriseBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Transform trans;
    public float Size = 0.9f;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (trans == null)
        {
            transform.localScale = new Vector3(Size, Size, Size);
        }
        else
        {
            trans.localScale = new Vector3(Size, Size, Size);
        }
    }

    // 포인트가 up 했는지
    public void OnPointerUp(PointerEventData eventData)
    {
        if (trans == null)
        {
            transform.localScale = Vector3.one;
        }
        else
        {
            trans.localScale = Vector3.one;
        }
    }
}
