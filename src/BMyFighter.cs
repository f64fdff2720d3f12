/*
 * Holds one owned fighter's plane ID and its three enhancement levels (attack, HP, crit), and
 * works out costs, scores and level checks from the hangar tables in BBase.HANGAR. Most derived
 * properties look the tables up again on every read, using the current level fields. Cost
 * properties parse semicolon-separated spend strings into BDItemGroup objects and merge several of
 * them through AddItem. FromSaving loads the levels and caches PlaneInfo, which FighterCombatPoint
 * and IsMax read, so it must run before either of those is used.
 */
using UnityEngine;
using System.Linq;

public class BMyFighter : MonoBehaviour {
	public int PlaneID;
	public int PlaneLevel;
	public int LV_ATT;
	public int LV_HP;
	public int LV_CRT;

	public int UnlockState;

	/// <summary>
	/// Cached plane entry, set only by FromSaving; PFighterInfo looks the entry up fresh instead.
	/// </summary>
	public BHFighter PlaneInfo;
	public BHFighterLevel LevelInfo;

	public BMyRole Owner;
	
	public BUHero Hero=null;
	
	public float Speed;
	public float MoveYPos;
	public Vector3 initialPos=Vector3.zero;

	

	public BHFighter PFighterInfo
	{
		get{return BBase.HANGAR.GetPlane(PlaneID);}
	}
	
	public BHFighterEnhance ATTInfo
	{
		get{return BBase.HANGAR.GetPlaneATTEnhance(PlaneID, LV_ATT);}
	}

	public BHFighterEnhance HPInfo
	{
		get{return BBase.HANGAR.GetPlaneHPEnhance(PlaneID, LV_HP);}
	}

	public BHFighterEnhance CRTInfo
	{
		get{return BBase.HANGAR.GetPlaneCRTEnhance(PlaneID, LV_CRT);}
	}

	/// <summary>
	/// Uses the raw LV_ fields, so it can differ from GetPlaneLevel, which reads levels from the
	/// enhance entries.
	/// </summary>
	public int FighterAttributeMaxLevel{
		get{
			int _value=Mathf.Max(LV_ATT, LV_HP);
			_value=Mathf.Max(_value, LV_CRT);
			return _value;
		}
	}

	public int FighterAttributeMinLevel{
		get{
			int _value=Mathf.Min(LV_ATT, LV_HP);
			_value=Mathf.Min(_value, LV_CRT);
			return _value;
		}
	}
	private int[] mUltraEnhanceRMBCost=new int[]{30,30,30,30,30,30,30,30,30,30,30,30,30,30,30,30,30,30,30,30};
	public int UltraEnhanceRMBCost{
		get{
			// The lowest attribute level picks the entry, so it must be between 1 and 20; for
			// example, a lowest level of 3 reads index 2.
			return mUltraEnhanceRMBCost[FighterAttributeMinLevel-1];
		}
	}

	public float FighterCombatPoint{
		get{
			float _point=0;
			// A rank other than c, b, a or s keeps the scale at 0, so the score is 0.
			float _rankScale=0;
			if (PlaneInfo.rank=="c") {
				_rankScale=1.2f;
			}else if(PlaneInfo.rank=="b"){
				_rankScale=1.25f;
			}else if(PlaneInfo.rank=="a"){
				_rankScale=1.35f;
			}else if(PlaneInfo.rank=="s"){
				_rankScale=1.45f;
			}
			// Crit is weighted 30 times more than attack or HP; for example, rank "a" with points
			// 5, 20 and 1 gives (50+200+300)*1.35 = 742.5.
			_point=(ATTInfo.point*10+HPInfo.point*10+CRTInfo.point*300)*_rankScale;
			return _point;
		}
	}

	public BDItemGroup FighterCost
	{
		get{
			BDItemGroup _item=BDItemGroup.CreateFromStr(PFighterInfo.spend, ';');
			return _item;
		}
	}

	public BDItemGroup ATTEnhanceCost
	{
		get{
			BDItemGroup _item=BDItemGroup.CreateFromStr(ATTInfo.spend, ';');
			return _item;
		}
	}
	public BDItemGroup ATTEnhanceMostCost
	{
		get{
			BDItemGroup _item=new BDItemGroup();
			// Adds the spend of every level from the current one up to, but not including, the max
			// of the current entry; levels with no table entry are skipped.
			for (int i=LV_ATT ; i < ATTInfo.max ; i++) {
				BHFighterEnhance _info=BBase.HANGAR.GetPlaneATTEnhance(PlaneID, i);
				if (_info!=null) {
					BDItemGroup _costCheck=BDItemGroup.CreateFromStr(_info.spend, ';');

					foreach(BDItemData _data in _costCheck.AsArry){
						_item.AddItem(_data.ID, _data.Count);
					}
				}
			}
			return _item;
		}
	}

	public BDItemGroup HPEnhanceCost
	{
		get{
			BDItemGroup _item=BDItemGroup.CreateFromStr(HPInfo.spend, ';');
			return _item;
		}
	}

	public BDItemGroup HPEnhanceMostCost
	{
		get{
			BDItemGroup _item=new BDItemGroup();
			for (int i=LV_HP ; i < HPInfo.max ; i++) {
				BHFighterEnhance _info=BBase.HANGAR.GetPlaneHPEnhance(PlaneID, i);
				if (_info!=null) {
					BDItemGroup _costCheck=BDItemGroup.CreateFromStr(_info.spend, ';');
					
					foreach(BDItemData _data in _costCheck.AsArry){
						_item.AddItem(_data.ID, _data.Count);
					}
				}
			}
			return _item;
		}
	}

	public BDItemGroup CRTEnhanceCost
	{
		get{
			BDItemGroup _item=BDItemGroup.CreateFromStr(CRTInfo.spend, ';');
			return _item;
		}
	}

	public BDItemGroup CRTEnhanceMostCost
	{
		get{
			BDItemGroup _item=new BDItemGroup();
			for (int i=LV_CRT ; i < CRTInfo.max ; i++) {
				BHFighterEnhance _info=BBase.HANGAR.GetPlaneCRTEnhance(PlaneID, i);
				if (_info!=null) {
					BDItemGroup _costCheck=BDItemGroup.CreateFromStr(_info.spend, ';');
					
					foreach(BDItemData _data in _costCheck.AsArry){
						_item.AddItem(_data.ID, _data.Count);
					}
				}
			}
			return _item;
		}
	}

	public BDItemGroup FighterBreakCost
	{
		get{
			// Reads each attribute's entry at its max level; a missing entry leaves that spend
			// string empty.
			BHFighterEnhance _itemATTEnhance=BBase.HANGAR.GetPlaneATTEnhance(PlaneID, ATTInfo.max);
			BHFighterEnhance _itemHPEnhance=BBase.HANGAR.GetPlaneHPEnhance(PlaneID, HPInfo.max);
			BHFighterEnhance _itemCRTEnhance=BBase.HANGAR.GetPlaneCRTEnhance(PlaneID, CRTInfo.max);

			string _spendATTString=string.Empty;
			string _spendHPString=string.Empty;
			string _spendCRTString=string.Empty;

			if (_itemATTEnhance!=null) {
				_spendATTString=_itemATTEnhance.spend;
			}

			if (_itemHPEnhance!=null) {
				_spendHPString=_itemHPEnhance.spend;
			}

			if (_itemCRTEnhance!=null) {
				_spendCRTString=_itemCRTEnhance.spend;
			}

			BDItemGroup _item=new BDItemGroup();

			BDItemGroup _spendATT=BDItemGroup.CreateFromStr(_spendATTString, ';');
			BDItemGroup _spendHP=BDItemGroup.CreateFromStr(_spendHPString, ';');
			BDItemGroup _spendCRT=BDItemGroup.CreateFromStr(_spendCRTString, ';');

			// Adding through AddItem merges the three spends by item ID into a single group.
			foreach(BDItemData _data in _spendATT.AsArry){
				_item.AddItem(_data.ID, _data.Count);
			}
			foreach(BDItemData _data in _spendHP.AsArry){
				_item.AddItem(_data.ID, _data.Count);
			}
			foreach(BDItemData _data in _spendCRT.AsArry){
				_item.AddItem(_data.ID, _data.Count);
			}
			return _item;
		}
	}

	/// <summary>
	/// Only IDs and levels are restored; UnlockState, Hero and the movement fields are left as they
	/// are.
	/// </summary>
	public void FromSaving(BSaving.SFPlaneInfo _saving)
	{
		PlaneID=_saving.ID;
		PlaneLevel=_saving.Level;
		LV_ATT=_saving.LV_ATT;
		LV_HP=_saving.LV_HP;
		LV_CRT=_saving.LV_CRT;

		PlaneInfo=BBase.HANGAR.GetPlane(PlaneID);
	}
	
	public BSaving.SFPlaneInfo AsSaving
	{
		get{
			BSaving.SFPlaneInfo _saving=new BSaving.SFPlaneInfo(PlaneID, PlaneLevel, LV_ATT, LV_HP, LV_CRT);
			return _saving;
		}
	}

	public bool IsBreak()
	{
		// If any attribute has no entry at the next level, the fighter cannot break, whatever its
		// current levels.
		if(BBase.HANGAR.GetPlaneATTEnhance(PlaneID, LV_ATT+1)==null||
		   BBase.HANGAR.GetPlaneHPEnhance(PlaneID, LV_HP+1)==null||
		   BBase.HANGAR.GetPlaneCRTEnhance(PlaneID, LV_CRT+1)==null)
			return false;
		
		return ATTInfo.level==ATTInfo.max&&HPInfo.level==HPInfo.max&&CRTInfo.level==CRTInfo.max;
	}

	public bool IsMax()
	{
		bool _returnValue=false;

		// Compares each current level with the level of the last entry in that attribute's enhance
		// collection, so it depends on that collection's enumeration order.
		if (PlaneInfo.ATTEnhance.Last().Value.level==ATTInfo.level&&
		    PlaneInfo.HPEnhance.Last().Value.level==HPInfo.level&&
		    PlaneInfo.CRTEnhance.Last().Value.level==CRTInfo.level) 
		{
			_returnValue=true;
		}

		return _returnValue;
	}

	public int GetPlaneLevel()
	{
		int _planeLevel=ATTInfo.level;

		if (HPInfo.level>_planeLevel) {
			_planeLevel=HPInfo.level;
		}

		if(CRTInfo.level>_planeLevel){
			_planeLevel=CRTInfo.level;
		}

		return _planeLevel;
	}

	protected void RequestPanleList(BBPlaneListRequester _req)
	{
		// An empty role ID, the value "0" or the owner's own role ID all match, and each match
		// adds this fighter to the request's list.
		if (string.IsNullOrEmpty(_req.RoleID)||_req.RoleID==Owner.RoleID.ToString()||_req.RoleID=="0") 
		{
			BBPlane _item=new BBPlane();
			_item.ID=PlaneID.ToString();
			_item.RoleID=Owner.RoleID.ToString();
			_item.ICON=PFighterInfo.icon;
			_item.My=this;
			/********集成新英雄系统之信息传输*************************/
			_item.SetNowHero(Hero);
			/********集成新英雄系统之信息传输-END********************/
			_req.mPlanes.Add(_item);
		}
	}

}
