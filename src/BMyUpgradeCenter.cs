/*
 * Applies purchases and upgrades to the player data held by the BMy given to Init, which must run
 * before the methods that read mMy. The buy and enhance methods look up definitions in
 * BBase.HANGAR and check ownership and level limits. They charge costs through SpendItemFromString
 * or SpendItemFromItemGroup, then raise levels or create role and fighter objects, and save. Costs
 * are item groups parsed from ';'-separated spend strings. Callers return any spend result other
 * than brtSuccess, cast to BuyResultType. The ByRmb variants spend nothing here: they build a
 * PayDataSI and hand it to mMy.Buy.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using NL;

public class BMyUpgradeCenter
{
	/// <summary>
	/// Player data set by Init. It supplies the roles, bag, statistics and Save used by every
	/// operation here.
	/// </summary>
	BMy mMy;

	public BMyUpgradeCenter()
	{
	}

	public void Init(BMy _My)
	{
		mMy = _My;
	}

	/// <summary>
	/// 购买整个角色
	/// </summary>
	/// <param name="_RoleId">_RoleId.</param>
	public BuyResultType BuyRole(int _RoleId)
	{
		BHRole xRoleInfo = BBase.HANGAR.GetRole (_RoleId);
		if (xRoleInfo == null) {
			return BuyResultType.brtDataError;
		}

		// A null MyRoles is treated as owning no roles.
		if (mMy.MyRoles != null && mMy.MyRoles.ContainsKey (_RoleId)) {
			return BuyResultType.brtHadOwned;
		}

		// The cost is charged before the role is created. A failed check leaves the bag untouched
		// and returns the mapped code, e.g. 1 when item 100 is short.
		int nSpendRes = SpendItemFromString (xRoleInfo.spend);
		if (nSpendRes != (int)BuyResultType.brtSuccess) {
			return (BuyResultType)nSpendRes;
		}

		CreateRole(_RoleId);
		mMy.Save ();
		return BuyResultType.brtSuccess;
	}

	public void BuyRoleByRmb(int _RoleId, CALLBACK_OnGetItem _Sellback)
	{
		BHRole xRoleInfo = BBase.HANGAR.GetRole (_RoleId);
		if (xRoleInfo == null) {
			// 角色数据不存在
			return;
		}

		if (mMy.MyRoles != null && mMy.MyRoles.ContainsKey (_RoleId)) {	// 角色已经购买过了
			return;
		}

		// The spend string is parsed only to read the count of item 99 as Currence. If the spend
		// holds 30 of item 99, Currence is 30, and any other items in it are ignored.
		BDItemGroup _tmpCost = BDItemGroup.CreateFromStr(xRoleInfo.spend, ';');
		if (_tmpCost == null) {
			return;
		}

		PayDataSI m_PayDataSI = new PayDataSI ();
		m_PayDataSI.GoodName = string.Format("角色{0}:{1}", _RoleId, xRoleInfo.name);
		m_PayDataSI.GoodCount = 1;
		m_PayDataSI.Desc = string.Format ("购买角色{0}:{1}", _RoleId, xRoleInfo.name);
		m_PayDataSI.Currence = _tmpCost.GetItemCount (99);
		// Goods is "<3000 + role id>=1", so role 5 gives "3005=1". BuyFighterByRmb uses 2000 as
		// the offset instead.
		m_PayDataSI.Goods = string.Format ("{0}={1}", 3000 + _RoleId, 1);
		m_PayDataSI._SellBack = _Sellback;

		// Nothing is spent and no role is created by this method itself.
		mMy.Buy (m_PayDataSI);
	}

	/// <summary>
	/// 购买战机
	/// </summary>
	/// <param name="_FighterId">_FighterId.</param>
	public BuyResultType BuyFighter(int _FighterId)
	{
		BHFighter xFighterInfo = BBase.HANGAR.GetPlane (_FighterId);
		if (xFighterInfo == null) {
			// 战机数据不存在
			return BuyResultType.brtDataError;
		}

		BHRole xRoleInfo = BBase.HANGAR.GetRole (xFighterInfo.roleid);
		if (xRoleInfo == null) {
			// 角色数据不存在
			return BuyResultType.brtDataError;
		}

		// A fighter can be bought only once the role named by its roleid is owned.
		BMyRole xMyRole = mMy.GetMyRole (xFighterInfo.roleid);
		if (xMyRole == null) {	// 角色不存在
			return BuyResultType.brtNoRole;
		}

		// Owned fighters live in their role's Planes dictionary, keyed by fighter id.
		if (xMyRole.Planes.ContainsKey (_FighterId)) {	// 已经购买过了
			return BuyResultType.brtHadOwned;
		}

		int nSpendRes = SpendItemFromString (xFighterInfo.spend);
		if (nSpendRes != (int)BuyResultType.brtSuccess) {
			return (BuyResultType)nSpendRes;
		}

		CreateFighter(_FighterId);
		mMy.Save ();
		return BuyResultType.brtSuccess;
	}

	public void BuyFighterByRmb(int _FighterId, CALLBACK_OnGetItem _Sellback)
	{
		BHFighter xFighterInfo = BBase.HANGAR.GetPlane (_FighterId);
		if (xFighterInfo == null) {
			// 战机数据不存在
			return;
		}

		BHRole xRoleInfo = BBase.HANGAR.GetRole (xFighterInfo.roleid);
		if (xRoleInfo == null) {
			// 角色数据不存在
			return;
		}

		BMyRole xMyRole = mMy.GetMyRole (xFighterInfo.roleid);
		if (xMyRole == null) {	// 角色不存在
			return;
		}

		if (xMyRole.Planes.ContainsKey (_FighterId)) {	// 战机已经购买过了
			return;
		}

		BDItemGroup _tmpCost = BDItemGroup.CreateFromStr(xFighterInfo.spend, ';');
		if (_tmpCost == null) {
			return;
		}

		PayDataSI m_PayDataSI = new PayDataSI ();
		m_PayDataSI.GoodName = string.Format("飞机{0}:{1}", _FighterId, xFighterInfo.name);
		m_PayDataSI.GoodCount = 1;
		m_PayDataSI.Desc = string.Format ("购买飞机{0}:{1}", _FighterId, xFighterInfo.name);
		m_PayDataSI.Currence = _tmpCost.GetItemCount (99);
		// As in BuyRoleByRmb, only the count of item 99 becomes the price. Fighter 7 gives Goods
		// "2007=1".
		m_PayDataSI.Goods = string.Format ("{0}={1}", 2000 + _FighterId, 1);
		m_PayDataSI._SellBack = _Sellback;

		mMy.Buy (m_PayDataSI);
	}

	/// <summary>
	/// 升级角色
	/// </summary>
	/// <param name="_RoleId">_RoleId.</param>
	public BuyResultType EnhanceRole(int _RoleId)
	{
		BMyRole xMyRole = mMy.GetMyRole (_RoleId);
		BHRole xRoleInfo = BBase.HANGAR.GetRole (_RoleId);
		if (xMyRole == null || xRoleInfo == null) {
			return BuyResultType.brtDataError;
		}

		// The next level must exist in the role's Levels table. At level 4, with keys 1 to 4,
		// brtHadLevelMax is returned before anything is spent.
		if (!xRoleInfo.Levels.ContainsKey(xMyRole.RoleLevel+1)) {
			return BuyResultType.brtHadLevelMax;
		}

		// 扣除消耗
		int nSpendRes = SpendItemFromString (xMyRole.LevelInfo.spend);
		if (nSpendRes != (int)BuyResultType.brtSuccess) {
			return (BuyResultType)nSpendRes;
		}

		// The cost comes from the current level's LevelInfo and is charged before the level rises.
		// TaskEvent then receives the new level.
		xMyRole.RoleLevel++;

		AddEnhanceCount (1);

        BBase.MY.TaskEvent(BTaskData.TaskType.tpUpRoleLevel, xMyRole.RoleLevel);

        mMy.Save ();
		return BuyResultType.brtSuccess;
	}

	/// <summary>
	/// 强化战机
	/// </summary>
	/// <param name="_FighterId">_FighterId.</param>
	/// <param name="_EnhanceType">强化类型  1 ATT,  2 HP,  3 CRT.</param>
	public BuyResultType EnhanceFighter(int _FighterId, int _EnhanceType, bool isEnhanceMost = false)
	{
		BMyFighter xMyFighter = mMy.GetMyFighter (_FighterId);
		BHFighter xFighterInfo = BBase.HANGAR.GetPlane (_FighterId);
		if (xMyFighter == null || xFighterInfo == null) {
			return BuyResultType.brtDataError;
		}

		// Any _EnhanceType other than 1, 2 or 3 skips every branch, yet still saves and returns
		// brtSuccess.
		if (_EnhanceType == 1) {
			// 检查是否已经到达最高级
			if (!xFighterInfo.ATTEnhance.ContainsKey(xMyFighter.LV_ATT+1)) {
				return BuyResultType.brtHadLevelMax;
			}

			// At exactly ATTInfo.max the current stage cap is reached and nothing is charged. A
			// level above max is reported as brtDataError.
			if (xMyFighter.LV_ATT > xMyFighter.ATTInfo.max) {
				return BuyResultType.brtDataError;
			} else if (xMyFighter.LV_ATT == xMyFighter.ATTInfo.max) {
				// 到达当前阶级最大等级
				return BuyResultType.brtHadStageLevelMax;
			}

			// Enhance-most collects the costs of every level from LV_ATT up to ATTInfo.max - 1
			// into one group, charges it at once, and sets LV_ATT straight to max. From level 3
			// with max 6, the costs of levels 3, 4 and 5 are charged and the enhance count grows
			// by 3.
			if (isEnhanceMost == true) {
				BDItemGroup _tmpItemGroup = new BDItemGroup ();
				for (int i = xMyFighter.LV_ATT; i < xMyFighter.ATTInfo.max; i++) {
					BHFighterEnhance xEnhanceInfo = BBase.HANGAR.GetPlaneATTEnhance (_FighterId, i);
					// A level with no enhance entry adds no cost.
					if (xEnhanceInfo != null) {
						BDItemGroup _itemGroup = BDItemGroup.CreateFromStr (xEnhanceInfo.spend, ';');
						foreach (var itemData in _itemGroup.AsArry) {
							_tmpItemGroup.AddItem (itemData.ID, itemData.Count);
						}
					}
				}
					
				int nSpendRes = SpendItemFromItemGroup (_tmpItemGroup);
				if (nSpendRes != (int)BuyResultType.brtSuccess) {
					return (BuyResultType)nSpendRes;
				}
					
				int nAddCount = xMyFighter.ATTInfo.max - xMyFighter.LV_ATT;
				xMyFighter.LV_ATT = xMyFighter.ATTInfo.max;
				AddEnhanceCount (nAddCount);
			} else {
					
				// 扣除消耗
				int nSpendRes = SpendItemFromString (xMyFighter.ATTInfo.spend);
				if (nSpendRes != (int)BuyResultType.brtSuccess) {
					return (BuyResultType)nSpendRes;
				}
					
				// Single steps report tpUpPlane with 1. The enhance-most path raises the levels
				// without calling TaskEvent.
				xMyFighter.LV_ATT++;
				AddEnhanceCount (1);
                BBase.MY.TaskEvent(BTaskData.TaskType.tpUpPlane, 1);
            }
		
		} else if (_EnhanceType == 2) {
			// For HP, the enhance-most path comes before the level-max and stage checks, which
			// here apply only to single steps. Its costs are read straight from the HPEnhance
			// table by level.
			if (isEnhanceMost == true) {
				BDItemGroup _tmpItemGroup = new BDItemGroup ();
				for (int i = xMyFighter.LV_HP; i < xMyFighter.HPInfo.max; i++) {
					// ContainsKey guards the lookup, so a missing level adds no cost instead of
					// throwing.
					BHFighterEnhance xEnhanceInfo = xFighterInfo.HPEnhance.ContainsKey (i) ? xFighterInfo.HPEnhance [i] : null;
					if (xEnhanceInfo != null) {
						BDItemGroup _itemGroup = BDItemGroup.CreateFromStr (xEnhanceInfo.spend, ';');
						foreach (var itemData in _itemGroup.AsArry) {
							_tmpItemGroup.AddItem (itemData.ID, itemData.Count);
						}
					}
				}

				int nSpendRes = SpendItemFromItemGroup (_tmpItemGroup);
				if (nSpendRes != (int)BuyResultType.brtSuccess) {
					return (BuyResultType)nSpendRes;
				}

				// If LV_HP already equals HPInfo.max, the loop adds nothing and nAddCount is 0.
				int nAddCount = xMyFighter.HPInfo.max - xMyFighter.LV_HP;
				xMyFighter.LV_HP = xMyFighter.HPInfo.max;
				AddEnhanceCount (nAddCount);
			} else {
				// 检查是否已经到达最高级
				if (!xFighterInfo.HPEnhance.ContainsKey (xMyFighter.LV_HP + 1)) {
					return BuyResultType.brtHadLevelMax;
				}

				if (xMyFighter.LV_HP > xMyFighter.HPInfo.max) {
					return BuyResultType.brtDataError;
				} else if (xMyFighter.LV_HP == xMyFighter.HPInfo.max) {
					// 到达当前阶级最大等级
					return BuyResultType.brtHadStageLevelMax;
				}

				// 扣除消耗
				int nSpendRes = SpendItemFromString (xMyFighter.HPInfo.spend);
				if (nSpendRes != (int)BuyResultType.brtSuccess) {
					return (BuyResultType)nSpendRes;
				}

				xMyFighter.LV_HP++;
				AddEnhanceCount (1);
                BBase.MY.TaskEvent(BTaskData.TaskType.tpUpPlane, 1);
            }
		} else if (_EnhanceType == 3) {
			// Crit follows the same layout as HP, reading its costs from CRTEnhance and capping at
			// CRTInfo.max.
			if (isEnhanceMost == true) {
				BDItemGroup _tmpItemGroup = new BDItemGroup ();
				for (int i = xMyFighter.LV_CRT; i < xMyFighter.CRTInfo.max; i++) {
					BHFighterEnhance xEnhanceInfo = xFighterInfo.CRTEnhance.ContainsKey (i) ? xFighterInfo.CRTEnhance [i] : null;
					if (xEnhanceInfo != null) {
						BDItemGroup _itemGroup = BDItemGroup.CreateFromStr (xEnhanceInfo.spend, ';');
						foreach (var itemData in _itemGroup.AsArry) {
							_tmpItemGroup.AddItem (itemData.ID, itemData.Count);
						}
					}
				}

				int nSpendRes = SpendItemFromItemGroup (_tmpItemGroup);
				if (nSpendRes != (int)BuyResultType.brtSuccess) {
					return (BuyResultType)nSpendRes;
				}

				int nAddCount = xMyFighter.CRTInfo.max - xMyFighter.LV_CRT;
				xMyFighter.LV_CRT = xMyFighter.CRTInfo.max;
				AddEnhanceCount (nAddCount);
			} else {
				// 检查是否已经到达最高级
				if (!xFighterInfo.CRTEnhance.ContainsKey (xMyFighter.LV_CRT + 1)) {
					return BuyResultType.brtHadLevelMax;
				}

				if (xMyFighter.LV_CRT > xMyFighter.CRTInfo.max) {
					return BuyResultType.brtDataError;
				} else if (xMyFighter.LV_CRT == xMyFighter.CRTInfo.max) {
					// 到达当前阶级最大等级
					return BuyResultType.brtHadStageLevelMax;
				}

				// 扣除消耗
				int nSpendRes = SpendItemFromString (xMyFighter.CRTInfo.spend);
				if (nSpendRes != (int)BuyResultType.brtSuccess) {
					return (BuyResultType)nSpendRes;
				}

				xMyFighter.LV_CRT++;
				AddEnhanceCount (1);
                BBase.MY.TaskEvent(BTaskData.TaskType.tpUpPlane, 1);
            }
		}
		// Every branch that does not return early reaches this single Save.
		mMy.Save ();
		return BuyResultType.brtSuccess;
	}

	/// <summary>
	/// 突破战机等级
	/// </summary>
	/// <param name="_FighterId">_FighterId.</param>
	public BuyResultType BreakFighter(int _FighterId)
	{
		BMyFighter xMyFighter = mMy.GetMyFighter (_FighterId);
		BHFighter xFighterInfo = BBase.HANGAR.GetPlane (_FighterId);
		if (xMyFighter == null || xFighterInfo == null) {
			return BuyResultType.brtDataError;
		}

		// 检查是否已经到达最高级
		if (!xFighterInfo.ATTEnhance.ContainsKey (xMyFighter.LV_ATT + 1) || 
			!xFighterInfo.HPEnhance.ContainsKey (xMyFighter.LV_HP + 1) ||
			!xFighterInfo.CRTEnhance.ContainsKey (xMyFighter.LV_CRT + 1)) {
			// Reached when any one of the three stats has no next level, so a single maxed table
			// blocks the break.
			return BuyResultType.brtHadLevelMax;
		}

		// 检查是否到达阶级点
		if (!xMyFighter.IsBreak ()) {
			// Unless IsBreak returns true, nothing is charged.
			return BuyResultType.brtHadNotBroken;
		}

		// 扣除消耗
		BDItemGroup _atkCost = BDItemGroup.CreateFromStr (xMyFighter.ATTInfo.spend, ';');
		BDItemGroup _hpCost = BDItemGroup.CreateFromStr (xMyFighter.HPInfo.spend, ';');
		BDItemGroup _crtCost = BDItemGroup.CreateFromStr (xMyFighter.CRTInfo.spend, ';');
		if (_atkCost == null || _hpCost == null || _crtCost == null) {
			return BuyResultType.brtDataError;
		}

		// The three current-level costs are gathered into one group, so they are checked and spent
		// together: no stat's cost is deducted unless the whole group passes.
		BDItemGroup _tmpItemGroup = new BDItemGroup ();
		foreach (var itemData in _atkCost.AsArry) {
			_tmpItemGroup.AddItem (itemData.ID, itemData.Count);
		}
		foreach (var itemData in _hpCost.AsArry) {
			_tmpItemGroup.AddItem (itemData.ID, itemData.Count);
		}
		foreach (var itemData in _crtCost.AsArry) {
			_tmpItemGroup.AddItem (itemData.ID, itemData.Count);
		}

		int nSpendRes = SpendItemFromItemGroup (_tmpItemGroup);
		if (nSpendRes != (int)BuyResultType.brtSuccess) {
			return (BuyResultType)nSpendRes;
		}

		//
		// 突破
		//
		xMyFighter.LV_ATT++;
		xMyFighter.LV_HP++;
		xMyFighter.LV_CRT++;
		// Each stat rises by one, so the enhance count grows by 3, and one tpBreakThroughPlane
		// event is sent.
		AddEnhanceCount (3);
        BBase.MY.TaskEvent(BTaskData.TaskType.tpBreakThroughPlane, 1);
        mMy.Save ();
		return BuyResultType.brtSuccess;
	}

	/// <summary>
	/// 超进化战机,并不修正战力数据
	/// </summary>
	/// <param name="_FighterId">_FighterId.</param>
	public BuyResultType UltraEnhanceFighter(int _FighterId)
	{
		BMyFighter xMyFighter = mMy.GetMyFighter (_FighterId);
		BHFighter xFighterInfo = BBase.HANGAR.GetPlane (_FighterId);
		if (xMyFighter == null || xFighterInfo == null) {
			return BuyResultType.brtDataError;
		}

		// Nothing is charged here. Each stat jumps to the level of the last entry in its enhance
		// table, and LINQ Last() throws on an empty table.
		BHFighterEnhance atk_enhance = xFighterInfo.ATTEnhance.Last ().Value;
		BHFighterEnhance hp_enhance = xFighterInfo.HPEnhance.Last ().Value;
		BHFighterEnhance crt_enhance = xFighterInfo.CRTEnhance.Last ().Value;
		if (atk_enhance == null || hp_enhance == null || crt_enhance == null) {
			return BuyResultType.brtDataError;
		}

		//
		// 超进化
		//
		int _enhanceSumAdd = 0;
		// The enhance count grows by the total jump. Levels 3, 4 and 5 moving to tops of 10 add 7
		// + 6 + 5 = 18; a stat already above its top lowers the sum.
		_enhanceSumAdd += atk_enhance.level - xMyFighter.LV_ATT;
		_enhanceSumAdd += hp_enhance.level - xMyFighter.LV_HP;
		_enhanceSumAdd += crt_enhance.level - xMyFighter.LV_CRT;
		xMyFighter.LV_ATT = atk_enhance.level;
		xMyFighter.LV_HP = hp_enhance.level;
		xMyFighter.LV_CRT = crt_enhance.level;
		AddEnhanceCount (_enhanceSumAdd);
		mMy.Save ();
		return BuyResultType.brtSuccess;
	}

	/// <summary>
	/// 支出物品
	/// </summary>
	public int SpendItemFromString(string _Spend)
	{
		// Returns -1 for a null spend string or when CreateFromStr yields null. Callers cast -1 to
		// BuyResultType like any other failure.
		if(_Spend == null)
		{
			return -1;
		}

		BDItemGroup _tmpCost = BDItemGroup.CreateFromStr(_Spend, ';');
		if(_tmpCost == null)
		{
			return -1;
		}

		return SpendItemFromItemGroup (_tmpCost);
	}

	/// <summary>
	/// 支出物品
	/// </summary>
	public int SpendItemFromItemGroup(BDItemGroup _ItemGroup)
	{
		// 检查材料是否足够
		int res = 0;
		// Every item is checked before any is deducted, so a shortage in a later item leaves
		// earlier items untouched. The code of the first failing item is returned.
		foreach (var itemData in _ItemGroup.AsArry) {
			res = CheckSpendItemID (itemData.ID, itemData.Count);
			if (res != 0) {
				return res;
			}
		}

		// 扣除材料
		foreach (var itemData in _ItemGroup.AsArry) {
			SpendItemID(itemData.ID, itemData.Count);
		}

		// res is 0 here, since any nonzero check returned early. An empty group also gives 0.
		return res;
	}

	/// <summary>
	/// 检查物品是否足够
	/// </summary>
	public int CheckSpendItemID(int _ItemId, int ItemCount)
	{
		int res = 0;
		// Only ids 100 to 110 are checked, and any other id returns 0, so it passes. Shortfalls
		// map to codes: 100→1, 101→3, 102→2, 103–105→5, 106→6, 107–110→4.
		switch(_ItemId)
		{
		case 100:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 1;
			}
			break;
		case 101:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 3;
			}
			break;
		case 102:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 2;
			}
			break;
		case 103:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 5;
			}
			break;
		case 104:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 5;
			}
			break;
		case 105:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 5;
			}
			break;
		case 106:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 6;
			}
			break;
		case 107:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 4;
			}
			break;
		case 108:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 4;
			}
			break;
		case 109:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 4;
			}
			break;
		case 110:
			if (mMy.MyBag.IsEnough(_ItemId, ItemCount)) {
				return res;
			} else {
				res = 4;
			}
			break;
		}
		return res;
	}

	public void SpendItemID(int _ItemId, int ItemCount)
	{
		// Only ids 100 to 110 are deducted, the same ids CheckSpendItemID checks. Other ids, such
		// as 99, are neither checked nor spent.
		switch(_ItemId)
		{
		case 100:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		case 101:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		case 102:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		case 103:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		case 104:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		case 105:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		case 106:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		case 107:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		case 108:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		case 109:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		case 110:
			mMy.MyBag.UseItem(_ItemId, ItemCount);
			break;
		}
	}

	/// <summary>
	/// 创建角色
	/// </summary>
	public BMyRole CreateRole(int _RoleId, int unLockState = 0)
	{
		int res = 0;
		// The result code is discarded. Use the out overload to tell missing data (-1) from a role
		// that already exists (1).
		return CreateRole (_RoleId, out res, unLockState);
	}

	/// <summary>
	/// 创建角色
	/// </summary>
	public BMyRole CreateRole(int _RoleId, out int result, int unLockState = 0)
	{
		BHRole xRoleInfo = BBase.HANGAR.GetRole (_RoleId);
		if (xRoleInfo == null) {
			// 角色数据不存在
			result = -1;
			return null;
		}

		// 如果角色已经存在
		if (mMy.MyRoles != null && mMy.MyRoles.ContainsKey (_RoleId)) {
			result = 1;
			return null;
		}

		// 创建角色
		GameObject _roleObj = new GameObject ("Role_" + _RoleId);
		// The role object is parented under mMy.Family. Adding it to MyRoles records ownership,
		// and UseRoleFighter is then called for the new role.
		_roleObj.transform.SetParent (mMy.Family.transform);
		BMyRole role = _roleObj.AddComponent<BMyRole> ();
		role.RoleID = _RoleId;
		role.RoleLevel = 1;
		role.RoleInfo = BBase.HANGAR.GetRole (_RoleId);

        mMy.MyRoles.Add (role.RoleID, role);
		// 角色上阵
		BBase.MY.MyEquipment.UseRoleFighter (_RoleId);

		mMy.Save ();

        result = 0;
		return role;
	}

	/// <summary>
	/// 创建战机
	/// </summary>
	public BMyFighter CreateFighter(int _FighterId, int unLockState = 0)
	{
		int res = 0;
		return CreateFighter (_FighterId, out res, unLockState);
	}

	/// <summary>
	/// 创建战机
	/// </summary>
	public BMyFighter CreateFighter(int _FighterId, out int result, int unLockState = 0)
	{
		BHFighter xFighterInfo = BBase.HANGAR.GetPlane (_FighterId);
		if (xFighterInfo == null) {
			// 战机数据不存在
			result = -1;
			return null;
		}

		BHRole xRoleInfo = BBase.HANGAR.GetRole (xFighterInfo.roleid);
		if (xRoleInfo == null) {
			// 角色数据不存在
			result = -1;
			return null;
		}

		BMyRole xMyRole = mMy.GetMyRole (xFighterInfo.roleid);
		if (xMyRole == null) {	// 角色不存在
			// Result codes: -1 for a missing definition, 2 when the role is not owned, 1 when the
			// fighter is already owned, 0 when it was created.
			result = 2;
			return null;
		}

		// 如果战机已经存在
		if (xMyRole.Planes.ContainsKey (_FighterId)) {
			result = 1;
			return null;
		}

		// 创建战机
		GameObject _fighterObj = new GameObject ("Plane" + _FighterId.ToString ());
		_fighterObj.transform.SetParent (xMyRole.transform);
		BMyFighter plane = _fighterObj.AddComponent<BMyFighter> ();
		// The plane is initialised from a SFPlaneInfo built from the id and 1, before Owner and
		// PlaneInfo are set. Planes is then keyed by plane.PlaneID as FromSaving leaves it.
		plane.FromSaving (new BSaving.SFPlaneInfo (_FighterId, 1));
		plane.Owner = xMyRole;
		plane.PlaneInfo = BBase.HANGAR.GetPlane (_FighterId);
		xMyRole.Planes.Add (plane.PlaneID, plane);
		mMy.Save ();
		result = 0;
		return plane;
	}

	/// <summary>
	/// 增加强化次数
	/// </summary>
	public void AddEnhanceCount(int _Increment)
	{
		// The running total, not the increment, is sent to the TalkingData tracker under the key
		// "每日强化次数", along with a debug log line.
		mMy.MyStatistic.Enhance += _Increment;
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add ("每日强化次数", mMy.MyStatistic.Enhance);
		Debug.Log (string.Format("-=<Talkingdata : 每日强化次数:{0}>=-", mMy.MyStatistic.Enhance));
		CSdkDataListener.ScheduleFuncWithType(SdkDataListener.EnDataType.TalkingData).SdkTrackEventWithParameters (dictionary, SdkDataListener.EventLabelType.eltExpend, SdkDataListener.EventIDType.eItGame);
	}
}
