/*
 * Computes the timing and cost of outline fights held in BOutlineFightSaveData, using records
 * looked up from BOutlineDataInfo by "mapID=level". GetLeftTime starts or advances a fight's
 * countdown and has to run before GetFinishFightCost or LeftTimeShower, which only read LeftTime.
 * BeginTime moves from "NoTimeSave" to a UTC timestamp and then to "Done". The file also lists
 * maps unlockable by a condition value and holds the small serializable save types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BOutlineFightManager : MonoBehaviour {

	public BOutlineDataInfo m_OutlineDataInfo;



	/// <summary>
	/// Writes LeftTime in seconds from the record's FightingTime in minutes, reduced by the VIP
	/// coefficient; bad input only logs an error and leaves the save data unchanged.
	/// </summary>
	public void GetLeftTime(ref BOutlineFightSaveData _SaveData , int VipLevel)
	{
		if(_SaveData == null)
		{
			Debug.LogError("_OutlineSave Data is Null !!!!");
			return ;
		}
		if(_SaveData.MapID <= 0 || _SaveData.MapLevel <= 0)
		{
			Debug.LogError("_OutlineSave MapID Or MapLevel Data Is Wrong !!!");
			return ;
		}
		if(m_OutlineDataInfo == null)
		{
			Debug.LogError("OutlineData is Null");
			return;
		}

		string CurKey = _SaveData.MapID + "=" + _SaveData.MapLevel;
		BOutlineDataInfo.OutLineFightInfo CurInfo = m_OutlineDataInfo.GetOutlineInfo(CurKey);
		if(CurInfo == null)
		{
			Debug.LogError("OutLineInfo is Wrong");
			return;
		}
		float Coefficient = 0;
		// VIP levels absent from the table get coefficient 0, meaning the full fighting time.
		if(CurInfo.VipSubTimeCoefficientDic.ContainsKey(VipLevel))
		{
			Coefficient = CurInfo.VipSubTimeCoefficientDic[VipLevel].SubCoefficient;
		}
		if(_SaveData.BeginTime == "NoTimeSave")
		{
			_SaveData.BeginTime = DateTime.UtcNow.ToString();
			// First call stamps the start time: FightingTime 10 with coefficient 0.25 gives
			// ceil(10*60*0.75) = 450 seconds.
			_SaveData.LeftTime = Mathf.CeilToInt(CurInfo.FightingTime * 60 * (1 - Coefficient));
		}
		else if(_SaveData.BeginTime != "Done")
		{
			// BeginTime has to parse with DateTime.Parse, as written by the ToString call above.
			DateTime BeginTime = System.DateTime.Parse(_SaveData.BeginTime);
			TimeSpan tmpSpan = System.DateTime.UtcNow - BeginTime;
			// Once elapsed seconds reach the full duration the save is marked "Done" with LeftTime
			// 0, and later calls leave it untouched.
			if(Mathf.CeilToInt(CurInfo.FightingTime * 60 * (1 - Coefficient)) - tmpSpan.TotalSeconds <= 0)
			{
				_SaveData.BeginTime = "Done";
				_SaveData.LeftTime = 0;
			}
			else
			{
				// Remaining time is duration minus whole elapsed seconds: 450 with 100.7 seconds
				// elapsed gives 350.
				_SaveData.LeftTime = Mathf.CeilToInt(CurInfo.FightingTime * 60 * (1 - Coefficient)) - (int)tmpSpan.TotalSeconds;
			}
		}
	}

	/// <summary>
	/// Returns -1 for missing or finished save data or an unknown record; otherwise charges per
	/// whole minute left.
	/// </summary>
	public int GetFinishFightCost(ref BOutlineFightSaveData _SaveData)
	{
		if(_SaveData == null)
		{
			return -1;
		}
		if(_SaveData.MapID <= 0)
		{
			return -1;
		}
		if(_SaveData.MapLevel <= -1)
		{
			return -1;
		}
		if(_SaveData.LeftTime <= 0)
		{
			return -1;
		}
		string CurKey = _SaveData.MapID + "=" + _SaveData.MapLevel;
		BOutlineDataInfo.OutLineFightInfo CurInfo = m_OutlineDataInfo.GetOutlineInfo(CurKey);
		if(CurInfo == null)
		{
			Debug.LogError("OutLineInfo is Wrong");
			return -1;
		}

		// Partial minutes are dropped: 150 seconds left at 4 per minute gives floor(2.5)*4 = 8,
		// and under 60 seconds costs 0.
		return Mathf.FloorToInt(_SaveData.LeftTime / 60.0f) * CurInfo.FinishFightCostPerMinute;
	}

	/// <summary>
	/// Formats LeftTime as hour:minute:second without zero padding, or "Done" when nothing is left.
	/// </summary>
	public string LeftTimeShower(ref BOutlineFightSaveData _SaveData)
	{
		if(_SaveData.LeftTime <= 0)
		{
			return "Done";
		}
		else
		{
			// LeftTime / 60 and / 3600 are integer divisions, so CeilToInt gets whole numbers;
			// 3725 seconds gives "1:2:5".
			int second = (_SaveData.LeftTime - Mathf.CeilToInt(_SaveData.LeftTime / 60)  * 60);
			int minute = Mathf.CeilToInt((_SaveData.LeftTime - Mathf.CeilToInt(_SaveData.LeftTime / 3600) * 3600) / 60);
			int hour = Mathf.CeilToInt(_SaveData.LeftTime / 3600);
			return ""+hour +":"+minute+":"+second;
		}
	}

	/// <summary>
	/// Returns null when no data is loaded; otherwise each record with the matching unlock type and
	/// an UnlockCondition strictly below the value, so value 5 skips condition 5.
	/// </summary>
	public List<BUnlockOutlineMap> getCanBeUnLockMap(BOutlineDataInfo.UnLockMapType _Type , int _ConditionValue)
	{
		if(m_OutlineDataInfo != null && m_OutlineDataInfo.OutlineFightDic != null)
		{
			List<BUnlockOutlineMap> returnInfo = new List<BUnlockOutlineMap>();
			foreach (var item in m_OutlineDataInfo.OutlineFightDic.Values) 
			{
				if(item != null && item.UnlockType == _Type && _ConditionValue > item.UnlockCondition)
				{
					BUnlockOutlineMap CurItem = new BUnlockOutlineMap();
					CurItem.MapID = item.OutlineMapID;
					CurItem.MapLevel = item.OutlineMapLevel;
					returnInfo.Add(CurItem);
				}
			}
			return returnInfo;
		}
		return null;
	}

	/// <summary>
	/// Delegates to BOutlineDataInfo, returning null when none is assigned.
	/// </summary>
	public BOutlineDataInfo.OutLineFightInfo GetNextOutLineInfo(int MapID , int MapLevel = 1)
	{
		if(m_OutlineDataInfo != null)
		{
			return m_OutlineDataInfo.GetNextOulineInfo(MapID , MapLevel);
		}
		return null;
	}
}


/// <summary>
/// Save state of one outline fight; the defaults mark an unstarted fight, and "NoTimeSave" makes
/// GetLeftTime start the clock.
/// </summary>
[System.Serializable]
public class BOutlineFightSaveData
{
	public int  MapID = -1;
	public int MapLevel = -1;
	public string BeginTime = "NoTimeSave";
	public int LeftTime = -999999;
	public int PlaneID = -1;

}


/// <summary>
/// Map ID and level pair produced by getCanBeUnLockMap.
/// </summary>
[Serializable]
public class BUnlockOutlineMap
{
	public int MapID = -1;
	public int MapLevel = -1;
}

[Serializable]
public class BOutlineMapFail
{
	public int MapId;
	public int FailSum;
}
