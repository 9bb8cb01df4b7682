/*
 * Holds one furniture slot whose visual is a FurniPrefab loaded from Resources by ID and
 * instantiated under this transform the first time that ID is set. Setting hides the previous
 * prefab, shows the one for the new ID and sets Flag; SomeOnePlay clears Flag, and PlayOut sets it
 * again while showing the rat's item money on the clover UI. Ladder, rotation, animation and path
 * queries all go to the equipped prefab, so they need Setting to have run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageFurni : MonoBehaviour {
	public bool Flag = false;

	[SerializeField]
	private uint ID;
	private uint Clover = 0;

	private Dictionary<uint,FurniPrefab> FurniPrefabs = new Dictionary<uint,FurniPrefab>();
	private FurniPrefab EquipPrefab;

	public UIItemClover UIClover;

	private List<Vector3> LeftPath;

	private List<Vector3> RightPath;

	private List<Vector3> OutPath;

	public uint GetID()
	{
		return ID;
	}

	public List<Vector3> GetLadder()
	{
		return EquipPrefab.GetLadder();
	}

	public float GetQuter()
	{
		return EquipPrefab.GetQuternion();
	}

	public AniState GetAni()
	{
		return EquipPrefab.GetAni();
	}

	public void Setting(uint _id)
	{
		ID = _id;

		if(EquipPrefab != null)
		{
			EquipPrefab.OffPrefab();
		}
		//아래는 널레퍼 익셉션 잡기용코드
		if(!FurniPrefabs.ContainsKey(ID))
		{
			GameObject prefab = Instantiate(Resources.Load(GetLocalData.GetFurniPrefabPath(ID))) as GameObject;
			ControlObject.SetParent(transform, prefab.transform,Vector3.one);

			FurniPrefabs[ID] = prefab.GetComponent<FurniPrefab>();
		}

		EquipPrefab = FurniPrefabs[ID];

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
		}
	}

	public void SomeOnePlay()
	{
		Flag = false;
	}

	public bool CheckOnPrefab()
	{
		return EquipPrefab.CheckPrefab();
	}

	public void PlayOut(StageRat rat)
	{
		Flag = true;

		Clover = CSVRatData.GetItemMoneyByID(rat.ID);

		UIClover.Setting(Clover);
	}

	public List<Vector3> GetPaths()
	{
		return EquipPrefab.GetPathList();
	}

	public List<Vector3> GetOutPaths()
	{
		return EquipPrefab.GetOutList();
	}
}
