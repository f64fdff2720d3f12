/*
 * Indexes the base collection's entries by Rank once Start runs, so GiftInfo finds one directly,
 * and keeps the last entry as TheEndGift.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NL.U3D;

[Serializable]
public class BLeaderBoardGiftInfo : BCInfo<ILeaderBoardGiftInfo>
{
	
	private Dictionary<int,ILeaderBoardGiftInfo> GiftDic;
	public ILeaderBoardGiftInfo TheEndGift;

	public ILeaderBoardGiftInfo GiftInfo(int _Rank)
	{
		// Null before Start or for a rank with no entry.
		if(GiftDic != null && GiftDic.ContainsKey(_Rank))
		{
			return GiftDic[_Rank];
		}
		return null;
	}
		
	protected override void Start()
	{
		base.Start();
		
		InitGiftDic();
	}


	protected void InitGiftDic()
	{
		if(GiftDic == null)
		{
			GiftDic = new Dictionary<int, ILeaderBoardGiftInfo>();
		}
		
		for(int i=0; i<Count; i++)
		{
			var curGiftInfo = this[i];
			if(curGiftInfo != null)
			{
				// Dictionary.Add throws if two entries share a Rank.
				GiftDic.Add(curGiftInfo.Rank, curGiftInfo);
			}
			// Checked apart from the null test, so a null final entry still sets TheEndGift to
			// null.
			if(i == (Count-1))
			{
				TheEndGift = curGiftInfo;
			}
		}
		
	}
}
