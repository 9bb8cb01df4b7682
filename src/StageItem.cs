/*
 * Holds one item slot whose visual comes from instantiating ShotManager.Items[ID] under this
 * transform, keeping the prefab's own rotation, and caching the instance per ID. Setting,
 * UnEquipPrefab, SomeOnePlay and PlayOut drive Flag and the clover display; UnEquipPrefab also
 * drops the equipped reference, which lets CheckOnPrefab report false instead of reaching the
 * prefab. Left, right and exit paths come from the child transforms of three marker parents.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageItem : MonoBehaviour {
	public bool Flag = false;

	[SerializeField]
	private uint ID;
	private uint Clover = 0;

	private Dictionary<uint,ItemPrefab> ItemPrefabs = new Dictionary<uint,ItemPrefab>();
	private ItemPrefab EquipPrefab;

	public Transform LeftPathPar;
	public Transform RightPathPar;
	public Transform OutPathPar;

	public UIItemClover UIClover;

	private List<Vector3> LeftPath;

	private List<Vector3> RightPath;

	private List<Vector3> OutPath;

	public float GetQuter()
	{
		return EquipPrefab.Quternion;
	}

	public Animator GetItemAnimator()
	{
		return EquipPrefab.GetItemAnimator();
	}

	public AniState GetAni()
	{
		return EquipPrefab.state;
	}

	public void Setting(uint _id)
	{
		ID = _id;

		if(EquipPrefab != null)
		{
			EquipPrefab.OffPrefab();
		}
		//아래는 널레퍼 익셉션 잡기용코드
		if(!ItemPrefabs.ContainsKey(ID))
		{
			GameObject prefab = Instantiate<GameObject>(ShotManager.Items[ID]);
			ControlObject.SetParent(transform, prefab.transform, Vector3.one, prefab.transform.localRotation.eulerAngles);
			ItemPrefabs[ID] = prefab.GetComponent<ItemPrefab>();
		}

		EquipPrefab = ItemPrefabs[ID];

		EquipPrefab.OnPrefab();

		Clover = 0;

		Flag = true;
	}

	public void UnEquipPrefab()
	{
		if(EquipPrefab != null)
		{
			ID = 0;
			EquipPrefab.OffPrefab();
			Flag = false;
			EquipPrefab = null;
		}
	}

	public void SomeOnePlay()
	{
		Flag = false;
	}

	public bool CheckOnPrefab()
	{
		if(EquipPrefab == null)
			return false;
		return EquipPrefab.CheckPrefab();
	}
	
	public void PlayOut(StageRat rat)
	{
		Flag = true;

		// The amount shown depends on the visiting rat's ID, looked up in the rat data table.
		Clover = CSVRatData.GetItemMoneyByID(rat.ID);

		UIClover.Setting(Clover);
	}
	public List<Vector3> GetLeftPaths()
	{
		if(LeftPath == null || LeftPath.Count == 0)
		{
			LeftPath = new List<Vector3>();
			for(int i = 0; i < LeftPathPar.childCount; i++)
			{
				LeftPath.Add(LeftPathPar.GetChild(i).transform.position);
			}
			// The slot's own position is appended last, so the path ends at the item; two markers
			// give three points.
			LeftPath.Add(transform.position);
		}
		return LeftPath;
	}

	public List<Vector3> GetRightPaths()
	{
		if(RightPath == null || RightPath.Count == 0)
		{
			RightPath = new List<Vector3>();
			for(int i = 0; i < RightPathPar.childCount; i++)
			{
				RightPath.Add(RightPathPar.GetChild(i).transform.position);
			}
			RightPath.Add(transform.position);
		}
		return RightPath;
	}

	public List<Vector3> GetOutPaths()
	{
		if(OutPath == null || OutPath.Count == 0)
		{
			OutPath = new List<Vector3>();
			for(int i = 0; i < OutPathPar.childCount; i++)
			{
				OutPath.Add(OutPathPar.GetChild(i).transform.position);
			}
		}
		return OutPath;
	}
}
