/*
 * Sits on an item's prefab (Item/{id}): the angle and animation a rat takes to play with it, the
 * item's own Animator, and switching the item on and off.
 */
using UnityEngine;

public class ItemPrefab : MonoBehaviour
{
    public float Quternion;
    public AniState state;
    public Animator ItemAni;

    public Animator GetItemAnimator()
    {
        return ItemAni;
    }

    public void OnPrefab()
    {
        gameObject.SetActive(true);
    }

    public void OffPrefab()
    {
        gameObject.SetActive(false);
    }

    public bool CheckPrefab()
    {
        return gameObject.activeSelf;
    }
}
