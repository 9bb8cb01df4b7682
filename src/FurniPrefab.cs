/*
 * Sits on a furniture prefab (Furni/{id}): the angle and animation a rat takes on it, switching it
 * on and off, and the three paths a rat follows (the ladder up, the way to its place, the way out),
 * each given as the children of a Transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class FurniPrefab : ItemPrefab
{
    public Transform Ladder;
    public Transform Path;
    public Transform Out;

    public float GetQuternion()
    {
        return Quternion;
    }

    public AniState GetAni()
    {
        return state;
    }

    public List<Vector3> GetLadder()
    {
        return GetChildPositions(Ladder);
    }

    public List<Vector3> GetPathList()
    {
        return GetChildPositions(Path);
    }

    public List<Vector3> GetOutList()
    {
        return GetChildPositions(Out);
    }

    List<Vector3> GetChildPositions(Transform par)
    {
        List<Vector3> positions = new List<Vector3>();
        for (int i = 0; i < par.childCount; i++)
        {
            positions.Add(par.GetChild(i).position);
        }
        return positions;
    }
}
