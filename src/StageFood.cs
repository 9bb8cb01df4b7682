/*
 * Runs one feeding spot that switches between an Empty and a Full visual: Clicked fills it and
 * disables its collider, EatStart clears Flag, and EatEnd empties it again, refreshes the clover
 * display and re-enables the collider. Both visuals hold one child per food level, and
 * OnPrefabLevel shows only the child whose index equals the player's food level. ClickByBooster
 * starts a coroutine that waits until Full is hidden and then refills the spot if the acorn
 * booster is still on. GetPaths and GetOutPaths turn child transforms into cached world positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageFood : MonoBehaviour
{
	public bool Left = true;

	/// <summary>
	/// Set by Clicked and cleared by On and EatStart; Evolve reads it to decide which visual to
	/// keep showing.
	/// </summary>
	public bool Flag = false;

	public GameObject Empty;

	public GameObject Full;

	public UIItemClover UIClover;

	public Transform PathPar;

	public Transform OutPathPar;

	private BoxCollider col;

	/// <summary>
	/// Blocks a second booster coroutine while one is pending; Clicked clears it once the spot is
	/// refilled.
	/// </summary>
	private bool BoosterClick = false;

	private List<Vector3> Path;

	private List<Vector3> OutPath;

	// Use this for initialization
	void Start ()
	{
		col = gameObject.GetComponent<BoxCollider>();
	}

	public void TestDown()
	{
		Debug.Log("Down");
	}

	//사육장에 있는 레벨프리팹에서 현재레벨을 가져와 그 레벨의 프리팹을 효율적으로 띄운다.
	void OnPrefabLevel(Transform trans)
	{
		// Child index i matches level i, so level 2 shows the third child; if the level is not
		// below childCount, every child ends up hidden.
		int level = PlayerFoodData.GetFoodLevel();
		for(int i=0; i< trans.childCount; i++)
		{
			//레벨이 맞지 않는 프리팹은 끈다.
			if(level != i)
			{
				trans.GetChild(i).gameObject.SetActive(false);
			}
			else //맞는 프리팹은 킨다.
			{
				trans.GetChild(i).gameObject.SetActive(true);
			}
		}
	}
	public void Bye()
	{
		OnPrefabLevel(Empty.transform);
		OnPrefabLevel(Full.transform);
	}
	public void On() //퇴장시 비어있을 시 활성화
	{
		Flag = false;
		OnPrefabLevel(Empty.transform);
		Empty.SetActive(true);
		Full.SetActive(false);
		if(col == null) //임시
		{
			col = gameObject.GetComponent<BoxCollider>();
		}
		col.enabled = true;

	}
	public void Evolve() //성장시 상태 유지
	{
		if(Flag)
		{
			OnPrefabLevel(Full.transform);
			Empty.SetActive(false);
			Full.SetActive(true);
		}
		else
		{
			OnPrefabLevel(Empty.transform);
			Empty.SetActive(true);
			Full.SetActive(false);
		}
	}
	public void Off() //껏을시
	{
		Empty.SetActive(false);
		Full.SetActive(false);
		if(col == null) //임시
		{
			col = gameObject.GetComponent<BoxCollider>();
		}
		col.enabled = false;
	}

	// 부스터가 켜져있을 시 주기적으로 도토리 날린다.
	public bool ClickByBooster()
	{
		// Returns false without starting anything while a booster wait is already running.
		if(BoosterClick)
			return false;
		BoosterClick = true;
		StartCoroutine(ClickByBoosterAsync());
		return true;
	}

	//부스터용 코루틴
	IEnumerator ClickByBoosterAsync()
	{
		while(Full.activeSelf)
		{
			yield return new WaitForSeconds(0.01f);
		}
		yield return new WaitForSeconds(1f);
		// If the booster is still active, Clicked refills the spot and resets BoosterClick, so the
		// caller must ask again for the next cycle; otherwise only the guard is released.
		if(BoosterManager.GetDotoriBooster())
		{
			Clicked();
		}
		else
		{
			BoosterClick = false;
		}
	}

	//도토리 주기
	public bool Clicked()
	{
		// A spot that already shows Full is left unchanged and reports false.
		if(Full.activeSelf)
			return false;
		if(col == null) //임시
		{
			col = gameObject.GetComponent<BoxCollider>();
		}
		BoosterClick = false;
		col.enabled = false;
		Flag = true;
		OnPrefabLevel(Full.transform);
		Full.SetActive(true);
		Empty.SetActive(false);
		SoundManager.PlaySFX(SoundManager.SFX.GiveFood);
		if(NewTutorial.GetStep() == Tutorial_Step.FeedDottory_5)
		{
			NewTutorial.CheckStep(Tutorial_Step.FeedDottory_5);
		}
		return true;
	}

	public void EatStart() // 먹기 시작
	{
		Flag = false; //누구나 먹을수 있게 변경
	}

	public void EatEnd() //먹었을때 변경
	{
		OnPrefabLevel(Empty.transform);
		Empty.SetActive(true);
		Full.SetActive(false);
		if(col == null) //임시
		{
			col = gameObject.GetComponent<BoxCollider>();
		}
		UIClover.Setting(CSVFood.GetFoodClover((uint)PlayerFoodData.GetFoodLevel()));
		PlayerMissionData.ActMission(MissionData.Mission.EatFood);
		col.enabled = true;
		if(NewTutorial.GetStep() == Tutorial_Step.WaitEating_6)
		{
			NewTutorial.CheckStep(Tutorial_Step.WaitEating_6);
		}
	}

	//길을 가져온다.
	public List<Vector3> GetPaths()
	{
		// Built once from PathPar's children in child order and then reused; an empty list is
		// rebuilt on the next call.
		if(Path == null || Path.Count == 0)
		{
			Path = new List<Vector3>();
			for(int i=0; i<PathPar.childCount; i++)
			{
				Path.Add(PathPar.GetChild(i).transform.position);
			}
		}
		return Path;
	}

	//나가는 길을 가져온다.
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
