/*
 * Tracks an active booster and a separate Dotori booster flag in static fields, while the booster
 * cooldown lives on the saved DataManager.dataclass.Booster instance. UseBooster arms a rat count,
 * SpawnRatByBooster counts it down, and EndBooster closes the session, starting the cooldown
 * unless a gem paid for it, then saves.
 */
using System;
using UnityEngine;

[Serializable]
public class BoosterManager
{
    public const int CoolTimeConst = 150;
    public float CoolTime;
    public BoosterManager() {
        CoolTime = 0;
    }
	static int LeftCount = 0;
	static bool Booster = false;
	static bool UseGem = false;

	static bool DotoriBooster = false;
	/// <summary>
	/// Decrements first, then reports whether the count has run out; with a count of 3, successive
	/// calls return false, false, true.
	/// </summary>
	public static bool SpawnRatByBooster() {
		LeftCount--;
		if (LeftCount <= 0)
		{
			return true;
		}
		return false;
	}

	public static void CoolingDownTime(float cool) {
		DataManager.dataclass.Booster.CoolTime -= cool;
		// Clamps at zero, and data is saved only on that clamp, not on every tick.
		if (DataManager.dataclass.Booster.CoolTime < 0)
		{
			DataManager.dataclass.Booster.CoolTime = 0;
			DataManager.SaveData();
		}
	}

	public static int GetLeftCount() {
		return LeftCount;
	}

	public static int GetCoolTime() {
		return (int)DataManager.dataclass.Booster.CoolTime;
	}

	public static void UseBooster(bool Gem)
	{
		UseGem = Gem;
		LeftCount = CSVBooster.GetRatCount();
		Booster = true;
	}
	public static void UseDotoriBooster() {
		DotoriBooster = true;
	}

	public static bool GetDotoriBooster() {
		return DotoriBooster;
	}


	public static void EndDotoriBooster() {
		DotoriBooster = false;
	}

	public static void EndBooster()
	{
		if (Booster)
		{
			if (!UseGem)
			{
				DataManager.dataclass.Booster.CoolTime = CoolTimeConst;
			}
			if (NewTutorial.GetStep() == Tutorial_Step.PlayBooster_25)
			{
				NewTutorial.CheckStep(Tutorial_Step.PlayBooster_25);
			}
			LeftCount = 0;
			PlayerMissionData.ActMission(MissionData.Mission.UseBooster);
			Booster = false;
			DataManager.SaveData();
		}
	}

	public static bool GetBooster() {
		return Booster;
	}
}
