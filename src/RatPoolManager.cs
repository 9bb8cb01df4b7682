/*
 * Keeps per-id lists of rat instances under this transform, created from the Prefabs table. Init
 * pre-fills each prefab id, and GetObj hands out the first instance whose GameObject is inactive,
 * growing the pool when every instance is in use; an instance counts as free only while it is
 * inactive.
 */
using System.Collections.Generic;
using UnityEngine;

public class RatPoolManager : MonoBehaviour
{
    public List<StageControlPrefab> Prefabs;

    private Dictionary<uint,List<GameObject>> objs = new Dictionary<uint, List<GameObject>>();

    public void Init() {
        //일단 4개씩만 처음에 만든다.
        for (int x = 0; x < Prefabs.Count; x++) {
            MakeObj(Prefabs[x].ID, 4);
        }
    }

    /// <summary>
    /// Missing ids get an empty list first; each new instance starts inactive and has its StageRat
    /// ID set to _Id, so the prefab must carry a StageRat.
    /// </summary>
    public void MakeObj(uint _Id,int _count) {
        if (objs == null) {
            objs = new Dictionary<uint, List<GameObject>>();
        }
        if (!objs.ContainsKey(_Id)) {
            objs[_Id] = new List<GameObject>();
        }

        for (int x = 0; x < _count; x++) {
            GameObject gameObject = GameObject.Instantiate(Prefabs.Find(prefab=>prefab.ID == _Id).Obj);
            gameObject.SetActive(false);
            gameObject.GetComponent<StageRat>().ID = _Id;
            ControlObject.SetParent(transform, gameObject.transform, gameObject.transform.localScale);
            objs[_Id].Add(gameObject);
        }
    }

    public T GetObj<T>(uint _id) {
        if (!objs.ContainsKey(_id)) {
            MakeObj(_id, 4);
        }
        int count = objs[_id].Count;
        for (int x = 0; x < count; x++) {
            if (!objs[_id][x].activeSelf) {
                return objs[_id][x].GetComponent<T>();
            }
        }

        // With none free, the pool doubles: 4 busy instances add 4 more, and index count (4) is
        // the first new one.
        MakeObj(_id, count);
        return objs[_id][count].GetComponent<T>();
    }


    public GameObject GetObj(uint _id)
    {
        if (!objs.ContainsKey(_id))
        {
            MakeObj(_id, 4);
        }
        int count = objs[_id].Count;
        for (int x = 0; x < count; x++)
        {
            if (!objs[_id][x].activeSelf)
            {
                return objs[_id][x];
            }
        }

        MakeObj(_id, count);
        return objs[_id][count];
    }

    [System.Serializable]
    public class StageControlPrefab {
        public uint ID;
        public GameObject Obj;
    }
}
