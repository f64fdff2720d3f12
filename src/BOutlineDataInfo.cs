/*
 * Turns the rows held by the BCInfo base into outline fight records keyed by "mapID=level", so
 * other code can look a fight up by map and level. Start runs the base Start and then
 * ParseDataToInfo, which fills OutlineFightDic and FightMaps. GetOutlineInfo returns null while
 * OutlineFightDic is unset. Each row's VIP coefficient string becomes a per-VIP-level table of
 * fight-time reductions.
 */
using UnityEngine;
using NL;
using System.Collections.Generic;
using System;

public class BOutlineDataInfo : BCInfo<IFOutlineData> {
	
	public Dictionary<string , OutLineFightInfo> OutlineFightDic;
	public List<int> FightMaps;


	public OutLineFightInfo GetOutlineInfo(string _Key)
	{
		if (OutlineFightDic != null && OutlineFightDic.ContainsKey(_Key))
		{
			return OutlineFightDic[_Key];
		}
		return null;
	}

	public OutLineFightInfo GetNextOulineInfo(int _MapID , int MapLevel = 1)
	{
		// Levels of zero or below never match a record, so they return null without a lookup.
		if (MapLevel <= 0)
		{
			return null;
		}
		// Same key form as OutLineFightInfo.Key: map 3 at level 2 gives "3=2".
		string _Key = _MapID + "=" + MapLevel;
		return GetOutlineInfo(_Key);
	}

	protected override void Start ()
	{
		base.Start ();
		ParseDataToInfo();
	}

	private void ParseDataToInfo()
	{
		if (OutlineFightDic == null)
		{
			OutlineFightDic = new Dictionary<string, OutLineFightInfo>();
		}
		if (FightMaps == null)
		{
			FightMaps = new List<int>();
		}
		// Walks every row exposed by the base class through Count and the indexer.
		for (int i = 0; i < Count; i++) 
		{
			IFOutlineData item = this[i];
			OutLineFightInfo tmpInfo = new OutLineFightInfo();

			tmpInfo.ID = item.ID;
			tmpInfo.OutlineMapID = item.OutlineMapID;
			tmpInfo.OutlineMapLevel = item.OutlineMapLevel;
			tmpInfo.NextLevel = item.NextLevel;
			tmpInfo.UnlockType = (UnLockMapType)item.UnlockType;
			tmpInfo.UnlockCondition = item.UnlockCondition;
			tmpInfo.UnlockFightID = item.UnlockFightID;
			tmpInfo.FightingTime = item.FightingTime;
			
			tmpInfo.VipSubTimeCoefficientDic = ParseVipCoefficientToDic (item.VipSubTimeCoefficient);
			
			tmpInfo.FinishFightCostPerMinute = item.FinishFightCostPerMinute;
			tmpInfo.FightingCost = item.FightingCost;
			tmpInfo.GiftID = item.GiftID;
			// FightMaps keeps each distinct map ID once, in first-seen order.
			if(!FightMaps.Contains(tmpInfo.OutlineMapID))
			{
				FightMaps.Add(tmpInfo.OutlineMapID);
			}
			// Dictionary.Add throws on a repeated key, so two rows with the same map ID and level
			// stop the parse at the second.
			OutlineFightDic.Add(tmpInfo.Key , tmpInfo);

		}
	}

	/// <summary>
	/// Hands the string to NLIni with ';' as separator and turns each key/value pair into a VIP
	/// level entry; null or empty input gives an empty table.
	/// </summary>
	public Dictionary<int, VipSubTimeCoeficient> ParseVipCoefficientToDic(string _Info)
	{
		Dictionary<int, VipSubTimeCoeficient> mDictionary = new Dictionary<int, VipSubTimeCoeficient>();
		if(!String.IsNullOrEmpty(_Info))
		{
			NLIni tmpObj = new NLIni(_Info , ';');
			KeyValuePair<string, nill>[] keyvalue = tmpObj.AsArray;
			for (int i = 0; i < keyvalue.Length; i++) 
			{
				VipSubTimeCoeficient tmpItem = new VipSubTimeCoeficient();
				int tmpKey = 0;
				int SubCoefficient = 0;
				// An unparseable key leaves VIP level 0, because TryParse writes 0 on failure.
				int.TryParse(keyvalue[i].Key , out tmpKey);
				SubCoefficient = keyvalue[i].Value.AsInt;
				tmpItem.VipLevel = tmpKey;
				// Values are stored as percentages: 25 becomes 0.25, the share of fight time
				// removed.
				tmpItem.SubCoefficient = SubCoefficient / 100.0f;
				
				mDictionary.Add(tmpItem.VipLevel ,tmpItem);
			}
		}
		return mDictionary;
	}

	public class OutLineFightInfo
	{
		public int ID;
		public int OutlineMapID;
		public int OutlineMapLevel;
		public int NextLevel;
		public UnLockMapType UnlockType;
		public int UnlockCondition;
		public int UnlockFightID;
		public int FightingTime;
		public Dictionary<int, VipSubTimeCoeficient> VipSubTimeCoefficientDic;
		public int FinishFightCostPerMinute;
		public int FightingCost;
		public int GiftID;

		public OutLineFightInfo()
		{
		}

		/// <summary>
		/// Lookup key for this record: map 3 at level 2 gives "3=2".
		/// </summary>
		public string Key
		{
			get{
				return OutlineMapID + "=" + OutlineMapLevel;
			}
		}


		/// <summary>
		/// Same form as Key but built from NextLevel, so it names the record that follows this one.
		/// </summary>
		public string NextKey
		{
			get{
				return OutlineMapID + "=" + NextLevel;
			}
		}
		
	}


	public class VipSubTimeCoeficient
	{
		public int VipLevel;
		public float SubCoefficient;
	}


	public enum UnLockMapType
	{
		umtFinishCustomLevel = 1,
	}
	
	
}
