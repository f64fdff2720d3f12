/*
 * Holds the player's runtime state (roles, map, statistics, bag, VIP data, daily tasks, chests,
 * achievements and tower rewards) and moves it to and from a BSaving.PlayerInfo: FromSaving builds
 * the objects from a save, and AsSaving flattens them back. Awake must run before FromSaving,
 * because FromSaving writes into RecordSkill and reads the bag, equipment and offline components
 * that Awake looks up. Most changes end in Save, which delays the write by one second so that
 * several calls made close together produce one write. Task progress works as a queue: TaskEvent
 * records an event, and FixedUpdate passes one event per step to Taskruner, which updates daily
 * tasks, chest states and achievements, then notifies listeners and saves. Items enter through
 * AddItem, which acts on the item's use type and calls itself again for gift bundles.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;
using SDKConection;
/// <summary>
/// 我的信息
/// </summary>
public class BMy : MonoBehaviour {
	//玩家角色
	private BMyRole mNowMyRole;
	//技能存档
	public SkillRemainRecord RecordSkill;
	//所有自己的角色
	public Dictionary<int, BMyRole> MyRoles = new Dictionary<int, BMyRole>();
//*技能布局相关信息.
	public GameObject Family = null;
	//*章节信息相关的
	public BMyMap MyMap;
	//统计信息的
	public BMyStatistic MyStatistic;
	//自己剧情触发
	public List<int> MyEventDatas;
	//*vip相关
	public int MyVipLevel;
	/// <summary>
	/// Progress toward the next VIP level. UpVipExp resets it on each level-up and carries any
	/// surplus into the next level through its recursive call.
	/// </summary>
	public int MyCurVipExp;
	/// <summary>
	/// MyCurNeedExp is written only by CurVipUpLevelPrograss, which caches the next level's
	/// requirement here.
	/// </summary>
	[NoToLua]
	public int MyCurNeedExp;
	/// <summary>
	/// Coin and fuel exchanges bought in the current day. CheckExchangeOrder resets them when the
	/// day refreshes and uses them as the index into the price tiers. Buy increments them.
	/// </summary>
	public int MyCurrentBuyCoinCount;
	public int MyCurrentBuyFuelCount;
	/// <summary>
	/// Bit mask of bought VIP gifts: bit (level - 1) is set once the gift for that VIP level is
	/// bought. For example, level 3 sets the value 4.
	/// </summary>
	public int MyVipGiftData;
	//Tower
	private int m_CurTowerFightUsedCount = 0;
	//Task
	public List<BTaskData.DailyTask> MyDailyList;
	/// <summary>
	/// MyChestGift is refreshed by reference through TaskCenter.DailyTaskList, and CheckChestState
	/// moves its entries from sleep to active.
	/// </summary>
	public List<BTaskData.ChestGift> MyChestGift;
	/// <summary>
	/// Achievements grouped by task type. Order inside each list matters, because Taskruner uses a
	/// task's 1-based position. The save stores them as a flat list, which AchievementTaskListToDic
	/// regroups in the same order.
	/// </summary>
	public Dictionary<BTaskData.TaskType, List<BTaskData.AchievementTask>> MyAchevenmentDic;

//加工站.
	private BMyUpgradeCenter mUpgradeCenter;

	//----------背包、拥有的道具
	public BMyBag MyBag;
	/// <summary>
	/// MyEquipment and MyOutLineCtrl are found by GetComponentInChildren in Awake and may be null,
	/// so the load and save paths check them before use.
	/// </summary>
	public BMyEquipment MyEquipment;
	public BMyOutlineFightCtrl MyOutLineCtrl;
	[NoToLua]
	public EDTWindowType DefaultWindow= EDTWindowType.dwtNone;
	/// <summary>
	/// One entry per tower floor. AddUnlimitedReward ignores a floor that already has an entry.
	/// Awake creates an empty list, and FromSaving replaces it with the saved one.
	/// </summary>
	public List<UnlimitedRewardData> MyUnlimitedReward;

	//金钱兑换	
	[NoToLua]
	public ExchangeOrder MyCoinExchange = new ExchangeOrder();
	//体力兑换
	[NoToLua]
	public ExchangeOrder MyFuelExchange = new ExchangeOrder();

	public BMyRole NowMyRole{
		get{
			return mNowMyRole;
		}
		set{
			mNowMyRole = value;
		}
	}
	/// <summary>
	/// Null whenever no current role is selected.
	/// </summary>
	public BUHero MyHero{
		get{
			if(NowMyRole != null){
				return NowMyRole.MyHero;
			}
			return null;
		}
	}

	/// <summary>
	/// Adds the role's points and the current fighter's points as floats, then truncates toward
	/// zero. For example, 1200.6 + 300.7 = 1501.3 gives 1501. A missing role or fighter counts as
	/// 0.
	/// </summary>
	public int MyCombatPoint{
		get{
			int _result = 0;
			float _rolePoint = 0;
			float _fighterPoint = 0;
			if(NowMyRole != null){
				_rolePoint = NowMyRole.RoleCombatPoint;
				if(NowMyRole.NowFighter != null){
					_fighterPoint = NowMyRole.NowFighter.FighterCombatPoint;
				}
			}
			_result = (int)(_rolePoint + _fighterPoint);
			return _result;
		}
	}


	/// <summary>
	/// Created lazily on first access. Awake creates it too, so after Awake this getter only
	/// returns the existing instance.
	/// </summary>
	public BMyUpgradeCenter UpgradeCenter{
		get{
			if(mUpgradeCenter == null){
				mUpgradeCenter = new BMyUpgradeCenter();
				mUpgradeCenter.Init(this);
			}
			return mUpgradeCenter;
		}
	}


	/// <summary>
	/// RecordSkill is created here, before FromSaving writes the saved skill counts into it.
	/// </summary>
	public void Awake(){
		RecordSkill = new SkillRemainRecord();
		if(mUpgradeCenter == null){
			mUpgradeCenter = new BMyUpgradeCenter();
			mUpgradeCenter.Init(this);
		}

		// GetComponentInChildren also searches this GameObject itself and returns null when no
		// component is found. That is why later code checks these three for null.
		MyBag = GetComponentInChildren < BMyBag >();
		MyEquipment = GetComponentInChildren< BMyEquipment >();
		MyOutLineCtrl = GetComponentInChildren< BMyOutlineFightCtrl >();
		MyUnlimitedReward = new List<UnlimitedRewardData>();
	}
	//***********塔观测相关********
	/// <summary>
	/// 塔战斗的次数
	/// </summary>
	[NoToLua]
	public int CurTowerFightUsedCount
	{
		get{
			return m_CurTowerFightUsedCount;
		}
	}
	/// <summary>
	/// 可以使用
	/// </summary>
	/// <returns>返回次数是否已经足够，可以进入DI</returns>
	public bool CheckTowerFightCanbeUsed(){
		// Resets the daily count before comparing. In DEBUG the minute-based test decides the
		// reset. Otherwise the reset happens when BBase.RefeshIsOKByDay reports a new day for the
		// "TowerFight" key.
		if(BBase.DEBUG){
			if(BBase.RefreshByMinuteTest()){
				m_CurTowerFightUsedCount = 0;
			}
		}else{
			if(BBase.RefeshIsOKByDay("TowerFight")){
				m_CurTowerFightUsedCount = 0;
			}
		}
		// For example, at VIP 2 the limit is 3 + 2 × 2 = 7: with 6 fights used this returns true,
		// and with 7 used it returns false.
		if(m_CurTowerFightUsedCount < TowerFightMaxCount){
			return true;
		}
		if(Input.GetKey( KeyCode.LeftAlt )){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Base daily tower fights before the VIP bonus. TowerFightMaxCount adds 2 per VIP level.
	/// </summary>
	private int BaseTowerFightCount = 3;
	public int TowerFightMaxCount{
		get{
			return BaseTowerFightCount + MyVipLevel * 2;
		}
	}

	/// <summary>
	/// Stops counting at the limit, so the count never exceeds TowerFightMaxCount. This method does
	/// no daily reset of its own, so CheckTowerFightCanbeUsed should run first.
	/// </summary>
	public void AddTowerFightCount(){
		if(m_CurTowerFightUsedCount < TowerFightMaxCount){
			m_CurTowerFightUsedCount ++;
			Save();
		}
	}
	/// <summary>
	/// 剧情结束后操作
	/// </summary>
	/// <param name="_EventID"></param>
	public void OnEventFinshed(int _EventID){
		// Keeps event IDs unique. MyEventDatas comes from the save, so calling this before
		// FromSaving throws NullReferenceException. Save runs even when the ID was already
		// recorded.
		if(!MyEventDatas.Contains(_EventID)){
			MyEventDatas.Add(_EventID);
		}
		Save();
	}

	/// <summary>
	/// Linear scan of the finished event IDs. It has the same result as MyEventDatas.Contains.
	/// </summary>
	public bool CheckEventState(int _EventID) {
		foreach (int _ID in MyEventDatas) {
			if (_EventID == _ID) {
				return true;
			}
		}
		return false;	
	}
	/// <summary>
	/// 读取记录
	/// </summary>
	/// <param name="_saving">存储单元</param>
	public void FromSaving(BSaving.PlayerInfo _saving){
		// Builds a fresh "MyFamily" object with one child per saved role. Because MyRoles.Add
		// throws on a key that already exists, this should run only once per BMy.
		GameObject _myfamily = new GameObject("MyFamily");
		_myfamily.transform.SetParent(transform);
		for(int _i = 0;_i <_saving.Family.Length;_i++){
			BSaving.SFRoleInfo _roleInfo = _saving.Family[_i];
			GameObject _myrole = new GameObject("Role_" + _roleInfo.ID);
			_myrole.transform.SetParent(_myfamily.transform);
			BMyRole _role =  _myrole.AddComponent < BMyRole >();
			_role.FromSaving(_roleInfo);
			// A duplicate role ID in the save throws ArgumentException here.
			MyRoles.Add(_role.RoleID,_role);
		}
		Family = _myfamily;
		// Takes the save's list by reference, so later OnEventFinshed calls change that same list
		// object.
		MyEventDatas = _saving.EventDatas;
		//-----
		GameObject _mapObject = new GameObject("MyMap");
		_mapObject.transform.SetParent(this.transform);
		MyMap = _mapObject.AddComponent< BMyMap >();
		MyMap.FromSaving(_saving.Map);

		MyStatistic = new BMyStatistic();
		MyStatistic.FromSaving(_saving.Statistic);

		// The save's CurrentRole must be a key in MyRoles, and that role's Planes must hold
		// CurrentPlane. Otherwise the lookups fail.
		NowMyRole = MyRoles[_saving.CurrentRole];
		//装机
		NowMyRole.NowFighter = NowMyRole.Planes[_saving.CurrentPlane];
		//背包
		if(MyBag != null){
			MyBag.ReadData(_saving.Bag);
		}
		//装备
		if(MyEquipment != null){
			MyEquipment.ReadData(_saving.Equipment);
		}
		//离线果实
		if(MyOutLineCtrl != null){
			MyOutLineCtrl.InitData( this ,_saving.OutLineMapMsg ,_saving.OutLineFigitMsg);
		}
		//塔使用次数
		m_CurTowerFightUsedCount = _saving.CurUsedTowerFightCount;
		//vip
		MyVipLevel = _saving.VipLevel;
		MyCurVipExp = _saving.CurVipExp;
		MyCurrentBuyCoinCount = _saving.CurrentBuyCoinCount;
		MyCurrentBuyFuelCount = _saving.CurrentBuyFuelCount;
		//技能数量
		RecordSkill.BombSkillCount = _saving.BombSkillVolume;
		RecordSkill.LaserSkillCount = _saving.LaserSkillVolume;
		RecordSkill.ShieldSkillCount = _saving.ShieldSkillVolume;
		//任务相关
		MyDailyList = _saving.DailyList;
		MyChestGift = _saving.ChestGift;
		// Regroups the flat saved achievement list by Type and keeps the list order.
		MyAchevenmentDic = AchievementTaskListToDic(_saving.AchevenmentDic);
		//无限之塔
		MyUnlimitedReward = _saving.UnlimitedReward;
		//vip礼包
		MyVipGiftData = _saving.VipGiftData;
		// Runs after the current fighter is set, because MyCombatPoint reads NowFighter.
		BBase.SDKCenter.CommitUserScore ( "2" , MyCombatPoint);
	}
	/// <summary>
	/// 存档
	/// </summary>
	[NoToLua]
	public BSaving.PlayerInfo AsSaving{
		get{
			// Builds a new PlayerInfo on every read. It has one side effect: if the current role
			// has no fighter, the first plane is assigned as the current fighter.
			BSaving.PlayerInfo _playerInfo = new BSaving.PlayerInfo();
			List<BSaving.SFRoleInfo> _familyL = new List<BSaving.SFRoleInfo>();
			foreach(KeyValuePair < int , BMyRole > _role in MyRoles){
				_familyL.Add(_role.Value.AsSaving);
			}
			_playerInfo.Family = _familyL.ToArray();
			//地图
			_playerInfo.Map = MyMap.AsSaving;
			//统计
			_playerInfo.Statistic = MyStatistic.AsSaving;
			//当前的操控单位
			_playerInfo.CurrentRole = NowMyRole.RoleID;
			if(NowMyRole.NowFighter == null){
				// Enumerable.First throws InvalidOperationException when the role has no planes.
				NowMyRole.NowFighter = NowMyRole.Planes.Values.First();
			}
			_playerInfo.CurrentPlane = NowMyRole.NowFighter.PlaneID;
			//塔的信息
			_playerInfo.CurUsedTowerFightCount = m_CurTowerFightUsedCount;
			//剧情信息
			_playerInfo.EventDatas = MyEventDatas;
			//vip等级
			_playerInfo.VipLevel = MyVipLevel;
			_playerInfo.CurVipExp = MyCurVipExp;
			_playerInfo.CurrentBuyCoinCount = MyCurrentBuyCoinCount;
			_playerInfo.CurrentBuyFuelCount = MyCurrentBuyFuelCount;
			//技能数量
			_playerInfo.BombSkillVolume = RecordSkill.BombSkillCount;
			_playerInfo.LaserSkillVolume = RecordSkill.LaserSkillCount;
			_playerInfo.ShieldSkillVolume = RecordSkill.ShieldSkillCount;
			//任务相关
			_playerInfo.DailyList = MyDailyList;
			_playerInfo.ChestGift = MyChestGift;
			_playerInfo.AchevenmentDic = AchievementTaskDicToList();
			//背包轮渊
			if(MyBag != null){
				_playerInfo.Bag = MyBag.GetItemSavingData();
			}
			//装备
			if(MyEquipment != null){
				_playerInfo.Equipment = MyEquipment.GetFighterSavingData();
			}
			//无限之塔
			if(MyUnlimitedReward != null){
				_playerInfo.UnlimitedReward = MyUnlimitedReward;
			}
			//离线果实的脑集地图
			if(MyOutLineCtrl != null){
				_playerInfo.OutLineFigitMsg = MyOutLineCtrl.CurFightData;
				_playerInfo.OutLineMapMsg = MyOutLineCtrl.CanBeUsedMaps;
			}
			//vip礼包
			_playerInfo.VipGiftData = MyVipGiftData;

			return _playerInfo;
		}
	}

	/// <summary>
	/// 外部添加道具手段
	/// </summary>
	/// <param name="_ItemID">道具ID</param>
	/// <param name="_ItemCount">道具数量</param>
	public void AddItem(int _ItemID, int _ItemCount,int _flag){
		//获取道具信息
		BDItemInfo _itemInfo =  BBase.DEPOT.GetItemInfoById(_ItemID);
		if(_itemInfo != null){
			//道具使用类型
			ICWebRequester _request = null;
			// Only item ID 101 builds a web "Commit" request carrying the granted count. Other IDs
			// send no request.
			switch(_itemInfo.id){
			case 101:
				_request = new ICWebRequester("Commit",null,
					"_game", "DMC",
					"_name", "DiamondGot",
					"_score",_ItemCount.ToString(),
					"_sum","1");
				break;
			}
			if(_request != null) {
				ICWebCenter.Request(_request);
			}

			// The UI effect plays before the item is applied, and only while the main scene
			// exists.
			if(DTRoot_MainScene.MainScene != null){
				DTRoot_MainScene.MainScene.ShowEffect(EUIEffectType.EET_Normal);
			}
			switch((ItemUseType)_itemInfo.UseType){
				//背包物体
			case ItemUseType.iutBag:
				if(MyBag != null){
					MyBag.AddItem(_ItemID,_ItemCount,_flag);
				}
				break;
				//飞机
			case ItemUseType.iutPlane:
				int _result = 0;
				// The fighter is added to equipment only when CreateFighter reports result 2.
				// Other result codes grant nothing further.
				UpgradeCenter.CreateFighter(_itemInfo.MappingID,out _result,0);
				if(_result == 2){
					BBase.MY.MyEquipment.AddFighter(_itemInfo.MappingID);
				}
				break;
				//角色
			case ItemUseType.iutRole:
				int _roleresult = 0;
				// The role's fighter is equipped only when CreateRole reports result 0.
				UpgradeCenter.CreateRole(_itemInfo.MappingID,out _roleresult,0);
				if(_roleresult == 0){
					BBase.MY.MyEquipment.UseRoleFighter(_itemInfo.MappingID);
				}

				break;
				//模块化功能
			case ItemUseType.iutUsing:
				break;
				//Vip经验
			case ItemUseType.iuiVipExp:
				// The item count is used directly as VIP experience.
				UpVipExp(_ItemCount);
				break;
				//打开礼包
			case ItemUseType.iuiGift:
				// Expands the gift's contents and grants each entry through AddItem with the same
				// flag, so gifts inside gifts expand in turn. Null lists and null entries are
				// skipped.
				List < BGiftData.ItemData > _list = BBase.GiftCenter.GetGift(_itemInfo.MappingID);
				if (_list != null) {
					foreach (BGiftData.ItemData _Data in _list) {
						if (_Data != null) {
							AddItem(_Data.ID ,_Data.Count ,_flag);
						}
					}
				}
				break;
			}
		}
	}
	/// <summary>
	/// Returns -1 rather than 0 when there is no bag, so a caller can tell a missing bag from an
	/// empty stack.
	/// </summary>
	public int GetItemCount(int _ItemID){
		if(MyBag != null){
			return MyBag.GetItemCount(_ItemID);
		}
		return -1;
	}
	public BItemData GetItemData(int _ItemID){
		if(MyBag != null){
			return MyBag[_ItemID];
		}
		return null;
	}
	//外部消耗道具手段
	public bool UseItem(int _ItemID,int _ItemCount){
		if(MyBag != null){
			// The bag's result is passed through. Without a bag nothing is consumed and the result
			// is false.
			return MyBag.UseItem(_ItemID,_ItemCount);
		}
		return false;
	}
	/// <summary>
	/// 获取激励
	/// </summary>
	/// <param name="_GiftId">激励ID</param>
	public void AddReward(int _GiftId){
	}

	/// <summary>
	/// 添加激励
	/// </summary>
	/// <param name="_ItemGroup">道具群集</param>
	public void AddReward(BDItemGroup _ItemGroup, int _flag){
		// A null group is ignored, and null entries are skipped. Each remaining entry goes through
		// AddItem and its use-type handling.
		if(_ItemGroup == null){
			return;
		}
		//取出所有的激励，分别给出
		foreach(BDItemData _item in _ItemGroup.AsArry){
			if(_item == null){
				continue;
			}
			AddItem(_item.ID,_item.Count,_flag);
		}
	}

	/// <summary>
	/// Only sets a flag and schedules Saverunner one second later. For example, Save at t=0 and
	/// t=0.3 writes once at t=1, and the run at t=1.3 finds the flag cleared and does nothing.
	/// </summary>
	public void Save(){
		hassave = true;
		Invoke("Saverunner",1f);
	}
	bool hassave = false;
	/// <summary>
	/// The snapshot is taken when this runs, not when Save was called, so it includes every change
	/// made during the delay.
	/// </summary>
	private void Saverunner(){
		if(hassave){
			BSaving.PlayerInfo _saving = AsSaving;
			BBase.SAVING.Saving = _saving;
			BBase.SAVING.Save();
		}
		hassave = false;
	}

	/// <summary>
	/// 选定角色和设备
	/// </summary>
	/// <param name="_role">角色</param>
	/// <param name="_fighter">角色战斗机</param>
	public void SelectMyRoleAndMyFighter(BMyRole _myRole,BMyFighter _myFighter){
		// Acts on BBase.MY rather than on this instance, and sets the role before its fighter. A
		// null role throws at the fighter check. The combat score is submitted after every call.
		if(BBase.MY.NowMyRole != _myRole){
			BBase.MY.NowMyRole = _myRole;
		}
		if(BBase.MY.NowMyRole.NowFighter != _myFighter){
			BBase.MY.NowMyRole.NowFighter = _myFighter;
		}
		BBase.SDKCenter.CommitUserScore ( "2" , MyCombatPoint);
	}

	/// <summary>
	/// 根据我的ID来获取响应的角色对象
	/// </summary>
	/// <returns>The role.</returns>
	/// <param name="_ID">我的ID</param>
	public BMyRole GetMyRole(int _ID){
		// Returns null for an unknown role ID instead of throwing.
		if(MyRoles.ContainsKey(_ID)){
			return MyRoles[_ID];
		}
		return null;
	}

	/// <summary>
	/// 通过飞机的ID来查找我的飞机
	/// </summary>
	/// <returns>The my fighter.</returns>
	/// <param name="_ID">飞机的ID</param>
	public BMyFighter GetMyFighter(int _ID){
		// Scans every role and does not stop at the first match. If several roles hold the same
		// plane ID, the last one in enumeration order wins. Roles with no Planes are skipped.
		BMyFighter _result = null;
		foreach(KeyValuePair < int ,BMyRole >_role in MyRoles){
			if(_role.Value.Planes == null){
				continue;
			}else if (_role.Value.Planes.ContainsKey(_ID)){
				_result = _role.Value.Planes[_ID];
			}
		}
		return _result;
	}
	#region 商城
	/// <summary>
	/// 进入商城的检查
	/// </summary>
	/// <returns>The store shop.</returns>
	public BaseOrder CheckExchangeOrder(OrderType _Type){
		// The tier list for the current VIP level decides both the number of daily purchases and
		// each purchase's price.
		List< IFExchangeOrder > _list = new List<IFExchangeOrder> ();
		_list.Clear();
		_list = BBase.VipCenter.ExchangeOrder.ExchangeList(MyVipLevel);

		// Both daily counters reset together on a new day. In DEBUG they reset on every call.
		if(BBase.RefeshIsOKByDay("ExchangeOrder")){
			MyCurrentBuyCoinCount = 0;
			MyCurrentBuyFuelCount = 0;
		}

		if(BBase.DEBUG){
			MyCurrentBuyCoinCount = 0;
			MyCurrentBuyFuelCount = 0;
		}

		switch (_Type) {
		case OrderType.otExchangeCoin:
			// The price and amount come from the tier at index equal to today's purchase count.
			// For example, with 3 tiers, count 1 uses tier 1, and count 5 falls to the last tier,
			// tier 2.
			MyCoinExchange.MaxTime = _list.Count;
			MyCoinExchange.CurType = _Type;
			MyCoinExchange.CurTime = MyCurrentBuyCoinCount;
			if(MyCurrentBuyCoinCount >= _list.Count){
				// Once the daily purchases reach the tier count, the last tier's price and amount
				// are reused. With 0 tiers this indexes -1 and throws, so ExchangeList must
				// return at least one entry.
				MyCoinExchange.NeedDiamond = _list[_list.Count - 1].Diamond;
				MyCoinExchange.ExChangeCount = _list[_list.Count - 1].Gold;
			}else{
				MyCoinExchange.NeedDiamond = _list[MyCurrentBuyCoinCount].Diamond;
				MyCoinExchange.ExChangeCount = _list[MyCurrentBuyCoinCount].Gold;
			}
			// Returns the shared MyCoinExchange object, which is updated in place. References held
			// by callers see later changes.
			return MyCoinExchange;
		case OrderType.otExchangeFuel:
			MyFuelExchange.MaxTime  = _list.Count;
			MyFuelExchange.CurType = _Type;
			MyFuelExchange.CurTime = MyCurrentBuyFuelCount;
			if(MyCurrentBuyFuelCount >= _list.Count){
				MyFuelExchange.NeedDiamond = _list[_list.Count - 1].Diamond;
				MyFuelExchange.ExChangeCount = _list[_list.Count - 1].Fuel;
			}else{
				MyFuelExchange.NeedDiamond = _list[MyCurrentBuyFuelCount].Diamond;
				MyFuelExchange.ExChangeCount = _list[MyCurrentBuyFuelCount].Fuel;
			}
			return MyFuelExchange;
		}
		return null;
	}

	/// <summary>
	/// 当检查通过时
	/// </summary>
	/// <returns>OrderType.</returns>
	public BaseOrder Buy(OrderType _Type,out int _Result){
		// Uses the price and amount stored by the last CheckExchangeOrder call. The result is 0 on
		// success, 1 when the count of item 101 is below the price, and 2 for an unhandled order
		// type.
		switch (_Type) {
		case OrderType.otExchangeCoin:
			if(Input.GetKey( KeyCode.LeftAlt )){
				MyCoinExchange.NeedDiamond = 0;
			}
			// Spends item 101, grants item 100, then counts the purchase. The price is not
			// recomputed here, so CheckExchangeOrder must run again to move to the next tier.
			if(GetItemCount(101) >= MyCoinExchange.NeedDiamond){
				UseItem(101,MyCoinExchange.NeedDiamond);
				AddItem(100,MyCoinExchange.ExChangeCount, 1);
				MyCurrentBuyCoinCount ++;
				MyCoinExchange.CurTime ++;
				// This only queues the task event. Progress is applied later in FixedUpdate.
				TaskEvent(BTaskData.TaskType.tpBuyCoin , 1);
				Save();
				_Result = 0;
			}else{
				_Result = 1;
			}
			return MyCoinExchange;
		case OrderType.otExchangeFuel:
			if(Input.GetKey( KeyCode.LeftAlt )){
				MyFuelExchange.NeedDiamond = 0;
			}
			// Same flow as the coin branch, but it grants item 102 and queues the fuel purchase
			// task.
			if(GetItemCount(101) >= MyFuelExchange.NeedDiamond){
				UseItem(101,MyFuelExchange.NeedDiamond);
				AddItem(102,MyFuelExchange.ExChangeCount , 1);
				MyCurrentBuyFuelCount ++;
				MyFuelExchange.CurTime ++;
				TaskEvent(BTaskData.TaskType.tpBuyFule , 1);
				Save();
				_Result = 0;
			}else{
				_Result = 1;
			}
			return MyFuelExchange;
		}
		_Result = 2;
		return null;
	}
	[NoToLua]
	public void Buy(string IdentityID , SDKConection.SellBack_DiamStore _SellBack){
		m_SellBack_DiamStore = _SellBack;
		if(BBase.Market != null){
			BBase.Market.Buy(IdentityID , OnSellBack);
		}
	}
	[NoToLua]
	public void OnSellBack(string _IdentityID,bool IsSellingOK, string Msg){
		if(m_SellBack_DiamStore != null){
			m_SellBack_DiamStore(_IdentityID , IsSellingOK , Msg);
			m_SellBack_DiamStore = null;
		}
		//增加钻石
		if(IsSellingOK){
			IFMarkGoods _Goods =  BBase.Market.GetGoods(_IdentityID);
			if(_Goods.GoodsType == (int)GoodsType.gtExchange){
				//增加VIP经验
				UpVipExp(_Goods.ExchangeValue);
				//增加钻石
				AddItem(101,_Goods.ExchangeValue , 1);
			}else if(_Goods.GoodsType == (int)GoodsType.gtGift){
			}
			TaskEvent(BTaskData.TaskType.tpPayMoney , _Goods.Cost);
		}
		Save();
	}

	public void Buy(PayDataSI _Data)
	{
		// Does nothing when the SDK center or its pay manager is missing.
		if(!ReferenceEquals(BBase.SDKCenter , null) && !ReferenceEquals(BBase.SDKCenter.AStorePayManager , null))
		{
			BBase.SDKCenter.AStorePayManager.PayByRmb(_Data);
		}
	}
	public void BuyEnhanceNNBBB(int _currence, CALLBACK_OnGetItem _onback){
		// Requires a current role with a current fighter, whose UltraEnhanceRMBCost becomes the
		// payment amount.
		BMyFighter _fighter = BBase.MY.NowMyRole.NowFighter;
		PayDataSI _Data = PayDataSI.EnhanceData( _fighter.UltraEnhanceRMBCost ,_onback);
		Buy(_Data);
	}

	/// <summary>
	/// Holds the one pending diamond store callback that OnSellBack calls and then clears.
	/// </summary>
	[NoToLua]
	private event SDKConection.SellBack_DiamStore m_SellBack_DiamStore;
	[NoToLua]
	private event SDKConection.SellBack_NormalStore m_SellBack_NormalStore;

	/// <summary>
	/// Shows a fixed success message or the provider's message, then forwards the result to any
	/// normal-store listener.
	/// </summary>
	public void OnFinishSellBack(PayData _Data ,bool _IsSellingOK, string _Msg){
		if(_IsSellingOK){
			DTRoot.ROOT.ShowMessage(string.Format("购买成功"));
		}else{
			DTRoot.ROOT.ShowMessage(_Msg);
		}
		if(!ReferenceEquals(m_SellBack_NormalStore,null)){
			m_SellBack_NormalStore(_Data,_IsSellingOK,_Msg);
		}
	}

	#endregion
	#region VipCenter

	/// <summary>
	/// 增加VIP经验
	/// </summary>
	/// <param name="_Exp">经验值.</param>
	public void UpVipExp(int _Exp){
		// Uses the entry for the next level (current + 1). When that entry is missing, the
		// experience is dropped, not stored. For example, at level 0 with 50 experience, a need of
		// 100 for level 1 and 200 for level 2, gaining 180 gives 230, then level 1, and the
		// surplus 130 stays below 200.
		int _CurVipLevel = MyVipLevel + 1;
		if(BBase.VipCenter != null && BBase.VipCenter.VipMsg != null){
			IFVipMsg msg = BBase.VipCenter.VipMsg.GetVipMsg(_CurVipLevel);
			if (msg != null) {
				MyCurVipExp += _Exp;
				if(MyCurVipExp >= msg.NeedExp){
					MyVipLevel ++;
					// The surplus is passed back in recursively, so one large grant can cross
					// several levels.
					int _Diff = MyCurVipExp - msg.NeedExp;
					if(_Diff > 0){
						MyCurVipExp = 0;
						UpVipExp(_Diff);
					}else{
						MyCurVipExp = 0;
					}
				}
			}
		}
	}
	/// <summary>
	/// Curs the vip up level prograss.
	/// </summary>
	[NoToLua]
	public float CurVipUpLevelPrograss(){
		// Returns experience divided by the next level's need, for example 50 / 200 = 0.25. It
		// returns 0 when there is no next-level entry or the need is 0. Unlike UpVipExp, it does
		// not check BBase.VipCenter for null.
		int _CurVipLevel = MyVipLevel + 1;
		IFVipMsg msg = BBase.VipCenter.VipMsg.GetVipMsg(_CurVipLevel);
		if (msg != null) {
			MyCurNeedExp = msg.NeedExp;
			if(MyCurNeedExp != 0){
				float _Value = (float)MyCurVipExp / (float)MyCurNeedExp;
				return _Value;
			}
		}
		return 0f;
	}

	[NoToLua]
	public int CurVIPNeedExp(){
		// Returns 0 when the VIP table has no entry for the next level.
		int _CurVipLevel = MyVipLevel + 1;
		IFVipMsg msg = BBase.VipCenter.VipMsg.GetVipMsg(_CurVipLevel);
		if (msg != null) {
			return msg.NeedExp;
		}
		return 0;
	}
	#endregion
	#region Task
	/// <summary>
	/// Rids the list of the collection.
	/// </summary>
	/// <returns>The of the collection.</returns>
	public List< BTaskData.DailyTask > GetDailyList(){
		// TaskCenter refreshes both lists by reference and may replace them, so the fields are
		// read again after the call.
		BBase.TaskCenter.DailyTaskList(ref MyDailyList , ref MyChestGift);
		Save();
		return MyDailyList;
	}
	/// <summary>
	/// 成就列表
	/// </summary>
	/// <returns>The achievement list.</returns>
	public List< BTaskData.AchievementTask > GetAchievementList(){
		// AchievementList keeps one summary per type: the first task in that type's list not yet
		// finished. The first call builds the entries. Later calls update those same objects in
		// place, so types that first appear after the build are not added.
		BBase.TaskCenter.AchievementTasDic(ref MyAchevenmentDic);
		if(AchievementList.Count <= 0){
			foreach(KeyValuePair< BTaskData.TaskType ,List < BTaskData.AchievementTask > > _item in MyAchevenmentDic){
				BTaskData.AchievementTask _Task = new BTaskData.AchievementTask();
				foreach(BTaskData.AchievementTask _DataTask in _item.Value){
					if(_DataTask.CurGiftState != BTaskData.GiftState.gsFinished){
						_Task.ID = _DataTask.ID;
						_Task.NextID = _DataTask.NextID;
						_Task.Type = _DataTask.Type;
						_Task.CurCollectType = _DataTask.CurCollectType;
						_Task.CurConditionVaule = _DataTask.CurConditionVaule;
						_Task.CurGiftState = _DataTask.CurGiftState;
						
						break;
					}
				}
				// _Task is never null at this point, so a type whose tasks are all finished still
				// adds an entry with default field values.
				if(_Task != null){
					AchievementList.Add(_Task);
				}
			}
		}else{
			// When every task of a type is finished, its summary keeps the values it had before.
			foreach(BTaskData.AchievementTask _achievement in AchievementList){
				if(MyAchevenmentDic.ContainsKey(_achievement.Type)){
					List < BTaskData.AchievementTask > _list = MyAchevenmentDic[_achievement.Type];
					foreach(BTaskData.AchievementTask _DataTask in _list){
						if(_DataTask.CurGiftState != BTaskData.GiftState.gsFinished){
							_achievement.ID = _DataTask.ID;
							_achievement.NextID = _DataTask.NextID;
							_achievement.Type = _DataTask.Type;
							_achievement.CurCollectType = _DataTask.CurCollectType;
							_achievement.CurConditionVaule = _DataTask.CurConditionVaule;
							_achievement.CurGiftState = _DataTask.CurGiftState;
							break;
						}
					}
				}
			}
		}
		return AchievementList;
	}
	[NoToLua]
	public void RegisterUpTaskInfo(UnityAction _Action){
		UpTaskInfo += _Action;
	}

	[NoToLua]
	public void UnRegisterUpTaskInfo(UnityAction _Aciton){
		UpTaskInfo -= _Aciton;
	}

	/// <summary>
	/// 获取相应的成就奖励.
	/// </summary>
	/// <param name="_Task">Task.</param>
	/// 
	public void GetAchievementTaskGift( BTaskData.AchievementTask _Task){
		// Finds the stored task by Key and marks it finished, then saves and refreshes the summary
		// list. Types not in the dictionary are ignored.
		if(_Task == null){
			return;
		}
		if(MyAchevenmentDic.ContainsKey(_Task.Type)){
			List < BTaskData.AchievementTask > _list = MyAchevenmentDic[_Task.Type];
			foreach(BTaskData.AchievementTask _DataTask in _list){
				if(_DataTask.Key == _Task.Key){
					_DataTask.CurGiftState = BTaskData.GiftState.gsFinished;
					break;
				}
			}
			Save();
			GetAchievementList();
		}
	}

	/// <summary>
	/// After a GetGiftItemList call, this field refers to whatever list GiftCenter.GetGift
	/// returned, so the Clear at the start of the next call acts on that list.
	/// </summary>
	private List <BGiftData.ItemData > CurGiftDataList;
    private List<BTaskData.AchievementTask> AchievementList = new List<BTaskData.AchievementTask>();
    /// <summary>
    /// 获取成就道具
    /// </summary>
    /// <param name="_AchieveTask"></param>
    /// <returns></returns>
    public List<BGiftData.ItemData> GetGiftItemList(BTaskData.AchievementTask _AchieveTask)
    {
        if (CurGiftDataList == null){
            CurGiftDataList = new List<BGiftData.ItemData>();
        }
        if (CurGiftDataList.Count > 0){
            CurGiftDataList.Clear();
        }
        if (_AchieveTask == null){
            return null;
        }
        // Marks the matching task finished as a side effect, without saving. The dictionary
        // indexer throws KeyNotFoundException when the type is absent, and the config lookup must
        // not return null.
        List<BTaskData.AchievementTask> _list = MyAchevenmentDic[_AchieveTask.Type];
        foreach (BTaskData.AchievementTask _DataTask in _list){
            if (_DataTask.Key == _AchieveTask.Key){
                _DataTask.CurGiftState = BTaskData.GiftState.gsFinished;
                break;
            }
        }
        IFAchievement _achievement = BBase.TaskCenter.GetAchevenment(_AchieveTask.Key);
        if ((CurGiftDataList = BBase.GiftCenter.GetGift(_achievement.GiftID)) != null)
        {
            return CurGiftDataList;
        }
        return null;
    }

	private void FixedUpdate(){
		// Handles one queued task event per fixed step, first in first out. For example, three
		// TaskEvent calls made in one frame are handled over three steps.
		if(mEvents.Count > 0){
			TastNode _node = mEvents[0];
			mEvents.RemoveAt(0);
			Taskruner(_node.Type,_node.Value);
		}

	}
	/// <summary>
	/// A queued task event: a task type and the value reported with it.
	/// </summary>
	protected class TastNode {
		public BTaskData.TaskType Type;
		public int Value;
		public TastNode(BTaskData.TaskType _t,int _v){
			Type = _t;
			Value = _v;
		}
	}

	/// <summary>
	/// 任务系统需要记录的事情
	/// </summary>
	/// <param name="_Value">Value.</param>
	/// 
	protected List <TastNode> mEvents = new List<TastNode>();
	/// <summary>
	/// Only enqueues. All progress, saving and listener calls happen later in Taskruner.
	/// </summary>
	public void TaskEvent(BTaskData.TaskType _Type, int _Value){
		mEvents.Add(new TastNode(_Type,_Value));
	}
	private event UnityAction UpTaskInfo;
	/// <summary>
	/// 根据任务类型 更新 每日任务的条件 以及成就任务的进度
	/// </summary>
	/// <param name="_Type">Type.</param>
	/// <param name="_Value">Value.</param>
	protected void Taskruner(BTaskData.TaskType _Type,int _Value){
		//修改每日组队宝箱
		foreach(BTaskData.DailyTask _task in MyDailyList){
			if(_task.Type == _Type){
				if(_task.CurGiftState == BTaskData.GiftState.gsFinished){
					break;
				}
				// Times tasks add 1 per event, and Amount tasks add the event value. For example,
				// an Amount task at 800 with condition 1000 that gets 500 reaches 1300 and is
				// finished.
				if(_task.CurCollectType == BTaskData.CollectionType.ctTimes){
					_task.CurConditionVaule ++;
				}else if (_task.CurCollectType == BTaskData.CollectionType.ctAmount){
					_task.CurConditionVaule += _Value;
				}
				//获取配置表
				IFDaily _DailyInfo = BBase.TaskCenter.GetDailyData(_task.Key);

				if(_task.CurConditionVaule >= _DailyInfo.ConditionValue){
					_task.CurGiftState = BTaskData.GiftState.gsFinished;
				}
				// Chest activation is rechecked after every matching daily task, using the summed
				// grade of finished tasks.
				CheckChestState(GetCurGrade());
			}
		}

		//成就
		foreach(KeyValuePair< BTaskData.TaskType ,List < BTaskData.AchievementTask > > _item in MyAchevenmentDic){
			int _Index = 0;
			foreach(BTaskData.AchievementTask _atask in _item.Value){
				_Index ++;
				if(_atask.Type != _Type){
					break;
				}
				if(_atask.Type == BTaskData.TaskType.tpUpPlane){
					if(DoTPUpPlane(_atask,_Value,_Index)){
						break;
					}
				}else if(_atask.Type == BTaskData.TaskType.tpBreakThroughPlane){
					if(DoTPBreakPlane(_atask,_Value,_Index)){
						break;
					}
				}else if(_atask.Type == BTaskData.TaskType.tpUpRoleLevel){
					if(DoTPUpRoleLevel(_atask,_Value,_Index)){
						break;
					}
				}else if(_atask.Type == BTaskData.TaskType.tpLevelFinished){
					if(DoTPLevelFinish(_atask,_Value,_Index)){
						break;
					}
				}else if(_atask.Type == BTaskData.TaskType.tpLevelPass){
					if(DoTPLevelPass(_atask,_Value,_Index)){
						break;
					}
				}else if(_atask.Type == BTaskData.TaskType.tpRankSort){
					if(DoTPRankSort(_atask,_Value,_Index)){
						break;
					}
				}else if(_atask.Type == BTaskData.TaskType.tpConsumeGolden){
					if(DoTPConsumeGolden(_atask,_Value,_Index)){
						break;
					}
				}else if(_atask.Type == BTaskData.TaskType.tpConsumeDiamond){
					if(DOTPConsumeDiamond(_atask,_Value,_Index)){
						break;
					}
				}
			}
		}
		// Listeners are notified, then the state is saved and the achievement summary is
		// refreshed.
		if(UpTaskInfo != null){
			UpTaskInfo();
		}
		Save();
		GetAchievementList();
	}
	/// <summary>
	/// 检查宝箱领取状态
	/// </summary>
	/// <param name="_Value">Value.</param>
	/// 
	public void CheckChestState(int _Value ){
		// Activates each chest whose threshold is at most _Value and leaves finished chests as
		// they are. For example, a grade of 60 with thresholds 30, 60 and 90 activates the first
		// two.
		foreach(BTaskData.ChestGift _Gift in MyChestGift){
			if(_Value >= _Gift.ActiveChestGiftCount){
				if(_Gift.CurState != BTaskData.GiftState.gsFinished){
					_Gift.CurState = BTaskData.GiftState.gsActive;
				}
			}
		}
	}

	/// <summary>
	/// Curs the total grade by the grade of  my daily task
	/// </summary>
	/// <returns>The grade.</returns>
	public int GetCurGrade(){
		// Adds the Grade of each finished daily task. Unfinished tasks count for nothing.
		int _value = 0;
		foreach(BTaskData.DailyTask _Task in MyDailyList){
			if(_Task.CurGiftState == BTaskData.GiftState.gsFinished){
				_value += _Task.Grade;
			}
		}
		return _value;
	}
	/// <summary>
	/// 获取宝箱列表
	/// </summary>
	/// <returns>The chest list.</returns>
	public List < BTaskData.ChestGift > GetChestList(){
		// Same refresh as GetDailyList, but it returns the chest list.
		BBase.TaskCenter.DailyTaskList(ref MyDailyList , ref MyChestGift);
		Save();
		return MyChestGift;
	}

	/// <summary>
	/// 领取宝箱
	/// </summary>
	/// <param name="_Chest">宝箱数据.</param>
	public void SetChestFinishState(BTaskData.ChestGift _Chest){
		// Matches by reference. Only an active chest becomes finished, and the state is saved for
		// each change.
		if(_Chest != null){
			foreach(BTaskData.ChestGift _Gift in MyChestGift){
				if(_Gift == _Chest){
					if(_Gift.CurState == BTaskData.GiftState.gsActive){
						_Gift.CurState = BTaskData.GiftState.gsFinished;
						Save();
					}
				}
			}
		}
	}

	/// <summary>
	/// Finishes the first active task in _Task's type list, which need not be _Task itself.
	/// </summary>
	public void SetAchieveFinishState(BTaskData.AchievementTask _Task){
		if(_Task != null){
			if(MyAchevenmentDic.ContainsKey(_Task.Type)){
				List < BTaskData.AchievementTask > _list = MyAchevenmentDic[_Task.Type];
				foreach(BTaskData.AchievementTask _DataTask in _list){
					if(_DataTask.CurGiftState== BTaskData.GiftState.gsActive){
						_DataTask.CurGiftState = BTaskData.GiftState.gsFinished;
						Save();
						break;
					}
				}
			}
		}
	}
	/// <summary>
	/// 根据任务道具 显示弹出UI的图集
	/// </summary>
	/// <returns>The chest list.</returns>
	/// <param name="_Task">Task.</param>
	public List < BGiftData.ItemData > GetGiftItemList(BTaskData.ChestGift _Gift){
		// Returns null when the chest, matched by reference, is finished or still sleeping. It
		// changes no state: claiming is done separately through SetChestFinishState and
		// GetChestGift. A null _Gift throws at the GetGift call.
		if(CurGiftDataList == null){
			CurGiftDataList = new List<BGiftData.ItemData>();
		}
		if(CurGiftDataList.Count > 0){
			CurGiftDataList.Clear();
		}
		foreach(BTaskData.ChestGift _Data in MyChestGift){
			if(_Data == _Gift){
				if(_Data.CurState == BTaskData.GiftState.gsFinished || _Data.CurState == BTaskData.GiftState.gsSleep){
					return null;
				}
			}
		}
		if((CurGiftDataList = BBase.GiftCenter.GetGift(_Gift.GiftID))!= null){
			return CurGiftDataList;
		}
		return null;
	}

	/// <summary>
	/// Grants every listed item through AddItem. Entries are not null-checked here.
	/// </summary>
	public void GetChestGift(List < BGiftData.ItemData > _DataList , int _flag){
		if(_DataList != null){
			foreach(BGiftData.ItemData _Data in _DataList){
				AddItem(_Data.ID , _Data.Count , _flag);
			}
		}
	}
	/// <summary>
	/// 检查是否还有需要立即领取的宝箱
	/// </summary>
	/// <returns><c>true</c>, if sure receive treasure was gotten, <c>false</c> otherwise.</returns>
	public bool GetSureReceiveTreasure(){
		// True as soon as any chest is active and ready to claim.
		foreach(BTaskData.ChestGift _Data in MyChestGift){
			if(_Data.CurState == BTaskData.GiftState.gsActive){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 检查是否还有需要领取的成就
	/// </summary>
	/// <returns><c>true</c>, if sure receive achievement was gotten, <c>false</c> otherwise.</returns>
	public bool GetSureReceiveAchievement(){
		// Within each type, _Index holds the ID of the last sleeping task seen. An active task
		// before any sleeping one returns true. After a sleeping one, an active ID greater than it
		// returns false. For example, IDs [1 finished, 2 sleep, 3 active] return false. The first
		// active task found decides the result for the whole method.
		foreach(KeyValuePair< BTaskData.TaskType ,List < BTaskData.AchievementTask > > _item in MyAchevenmentDic){
			int _Index = -1;
			for(int _I = 0; _I < _item.Value.Count;_I++){
				if(_item.Value[_I].CurGiftState == BTaskData.GiftState.gsActive){
					if(_Index == -1){
						return true;
					}else{
						if(_item.Value[_I].ID > _Index){
							return false;
						}else{
							return true;
						}
					}
				}else if(_item.Value[_I].CurGiftState == BTaskData.GiftState.gsSleep){
					_Index = _item.Value[_I].ID;
				}
			}
		}
		return false;
	}
//---------------------成就系统切换顺序的
	private List < BTaskData.AchievementTask > AchievementTaskDicToList(){
		// Flattens the lists in dictionary enumeration order, keeping each list's order. Returns
		// null when there is no dictionary.
		if(MyAchevenmentDic!= null){
			List < BTaskData.AchievementTask > _List = new List<BTaskData.AchievementTask>();
			foreach(List < BTaskData.AchievementTask > _Tasks in MyAchevenmentDic.Values){
				_List.AddRange(_Tasks);
			}
			return _List;
		}
		return null;
	}

	private Dictionary < BTaskData.TaskType , List < BTaskData.AchievementTask > > AchievementTaskListToDic(List < BTaskData.AchievementTask > _List){
		// Creating MyAchevenmentDic here only ensures the next check passes. The result is a new
		// dictionary that the caller assigns. A null _List throws at the foreach.
		if(MyAchevenmentDic == null){
			MyAchevenmentDic = new Dictionary<BTaskData.TaskType, List < BTaskData.AchievementTask >>();
			MyAchevenmentDic.Clear();
		}
		if(MyAchevenmentDic != null){
			Dictionary < BTaskData.TaskType ,List <BTaskData.AchievementTask> > _Task = new Dictionary<BTaskData.TaskType, List< BTaskData.AchievementTask >>();
			// Appending in input order keeps each task's position, which Taskruner's _Index relies
			// on.
			foreach(BTaskData.AchievementTask _achievement in _List){
				if(_Task.ContainsKey(_achievement.Type)){
					_Task[_achievement.Type].Add(_achievement);
				}else{
					List< BTaskData.AchievementTask > _TaskList = new List<BTaskData.AchievementTask>();
					_TaskList.Add(_achievement);
					_Task.Add(_achievement.Type,_TaskList);
				}
			}
			return _Task;
		}
		return null;
	}

	/// <summary>
	/// 升级飞机
	/// </summary>
	/// <returns><c>true</c>, if up plane was dotped, <c>false</c> otherwise.</returns>
	/// <param name="_Task">Task.</param>
	/// <param name="_Value">Value.</param>
	private bool DoTPUpPlane(BTaskData.AchievementTask _Task,int _Value,int _Index){
		// Only a sleeping task can advance. Returning true tells Taskruner to stop scanning this
		// type.
		if(_Task.CurGiftState != BTaskData.GiftState.gsSleep){
			return false;
		}
		ChangeAchevenmentState(_Task,_Value);
		return true;
	}

	/// <summary>
	/// 飞机突破
	/// </summary>
	/// <returns><c>true</c>, if break plane was dotped, <c>false</c> otherwise.</returns>
	/// <param name="_Task">Task.</param>
	/// <param name="_Value">Value.</param>
	private bool DoTPBreakPlane(BTaskData.AchievementTask _Task,int _Value,int _Index){
		// Same rule: the first sleeping task of this type advances.
		if(_Task.CurGiftState != BTaskData.GiftState.gsSleep){
			return false;
		}
		ChangeAchevenmentState(_Task,_Value);
		return true;
	}
	/// <summary>
	/// 升级角色
	/// </summary>
	/// <returns><c>true</c>, if up role level was dotped, <c>false</c> otherwise.</returns>
	/// <param name="_Task">Task.</param>
	/// <param name="_Value">Value.</param>
	private bool DoTPUpRoleLevel(BTaskData.AchievementTask _Task,int _Value , int _Index){
		// The event value must be one more than the task's position. For example, a value of 3 can
		// only advance the second task in the list.
		if(_Value - 1 != _Index){
			return false;
		}
		if(_Task.CurGiftState != BTaskData.GiftState.gsSleep){
			return false;
		}
		ChangeAchevenmentState(_Task,_Value);
		return true;
	}
	/// <summary>
	/// 完成一次战斗
	/// </summary>
	/// <returns><c>true</c>, if level finish was dotped, <c>false</c> otherwise.</returns>
	/// <param name="_Task">Task.</param>
	/// <param name="_Value">Value.</param>
	private bool DoTPLevelFinish(BTaskData.AchievementTask _Task, int _Value, int _Index){
		// The event value must equal the task's position. For example, a value of 2 can only
		// advance the second task.
		if(_Index != _Value){
			return false;
		}
		if(_Task.CurGiftState != BTaskData.GiftState.gsSleep){
			return false;
		}
		ChangeAchevenmentState(_Task,_Value);
		return true;
	}
	/// <summary>
	/// 通关一个完整的关卡==》获取三颗星
	/// </summary>
	/// <returns><c>true</c>, if level pass was dotped, <c>false</c> otherwise.</returns>
	/// <param name="_Task">Task.</param>
	/// <param name="_Value">Value.</param>
	///
	private bool DoTPLevelPass(BTaskData.AchievementTask _Task,int _Value,int _Index){
		// Same position rule as DoTPLevelFinish, and the level with ID _Value must also have 3
		// stars. A null level info throws here.
		if(_Index != _Value){
			return false;
		}
		if(_Task.CurGiftState != BTaskData.GiftState.gsSleep){
			return false;
		}
		BMyLevelInfo _InfoData = MyMap.GetMyLevelInfo(_Value);
		if(_InfoData.Star < 3){
			return false;
		}
		ChangeAchevenmentState(_Task,_Value);
		return true;
	}

	/// <summary>
	/// 战场排名
	/// </summary>
	/// <returns><c>true</c>, if rank sort was dotped, <c>false</c> otherwise.</returns>
	/// <param name="_Task">Task.</param>
	/// <param name="_Value">Value.</param>
	private bool DoTPRankSort(BTaskData.AchievementTask _Task, int _Value, int _Index){
		// The first sleeping ranking task advances.
		if(_Task.CurGiftState != BTaskData.GiftState.gsSleep){
			return false;
		}
		ChangeAchevenmentState(_Task,_Value);
		return true;
	}
	/// <summary>
	/// 累积花费金币
	/// </summary>
	/// <returns><c>true</c>, if consume golden was dotped, <c>false</c> otherwise.</returns>
	/// <param name="_Task">Task.</param>
	/// <param name="_Value">Value.</param>
	private bool DoTPConsumeGolden(BTaskData.AchievementTask _Task,int _Value, int _Index){
		// The first sleeping gold-spending task advances, with its amount added by
		// ChangeAchevenmentState.
		if(_Task.CurGiftState != BTaskData.GiftState.gsSleep){
			return false;
		}
		ChangeAchevenmentState(_Task,_Value);
		return true;

	}

	/// <summary>
	/// 累积花费钻石
	/// </summary>
	/// <returns><c>true</c>, if consume diamond was dotped, <c>false</c> otherwise.</returns>
	/// <param name="_Task">Task.</param>
	/// <param name="_Value">Value.</param>
	private bool DOTPConsumeDiamond(BTaskData.AchievementTask _Task,int _Value , int _Index){
		// The first sleeping diamond-spending task advances.
		if(_Task.CurGiftState != BTaskData.GiftState.gsSleep){
			return false;
		}
		ChangeAchevenmentState(_Task,_Value);
		return true;
	}
	/// <summary>
	/// 根据服务器事件记录的内容改变成就 状态
	/// </summary>
	/// <param name="_Task">Task.</param>
	/// <param name="_Value">Value.</param>
	private void ChangeAchevenmentState(BTaskData.AchievementTask _Task,int _Value){
		// The counter update is the same as for daily tasks. Reaching the configured condition
		// makes the task active (claimable), not finished. Finishing happens when it is claimed.
		// The extra Save here is merged with Taskruner's Save by the delayed write.
		if( _Task.CurCollectType == BTaskData.CollectionType.ctTimes){
			_Task.CurConditionVaule ++;
		}else if(_Task.CurCollectType == BTaskData.CollectionType.ctAmount){
			_Task.CurConditionVaule += _Value;
		}
		//获取配置表
		IFAchievement _AchievementInfo =BBase.TaskCenter.GetAchevenment(_Task.Key);
		if(_AchievementInfo != null && _Task.CurConditionVaule >= _AchievementInfo.ConditionValue){
			_Task.CurGiftState = BTaskData.GiftState.gsActive;
		}

		Save();
	}
	#endregion
	#region UnlimitedTower

	/// <summary>
	/// 更新无限之塔宝箱状态
	/// </summary>
	/// <param name="_Floor">层数</param>
	public void UpdataUnlimitedRewardState(int _Floor){
		// Activates every sleeping reward at or below the floor. For example, floor 12 with
		// rewards at 5, 10 and 15 activates 5 and 10.
		for(int _i = 0; _i < MyUnlimitedReward.Count; _i ++){
			if(_Floor >= MyUnlimitedReward[_i].Floor){
				if(MyUnlimitedReward[_i].State == UnlimitedRewardState.rsSleep){
					MyUnlimitedReward[_i].State = UnlimitedRewardState.rsActive;
				}
			}
		}
		Save();
	}

	/// <summary>
	/// 获取宝箱状态
	/// </summary>
	/// <param name="_Floor">层数</param>
	/// <returns>宝箱状态</returns>
	public UnlimitedRewardState GetUnlimitedRewardState(int _Floor){
		// A floor with no entry reports sleep.
		for(int _i = 0; _i < MyUnlimitedReward.Count; _i ++){
			if(_Floor != MyUnlimitedReward[_i].Floor){
				continue;
			}
			return MyUnlimitedReward[_i].State;
		}
		return UnlimitedRewardState.rsSleep;
	}

	/// <summary>
	/// 添加宝箱信息
	/// </summary>
	/// <param name="_Data">数据信息</param>
	public void AddUnlimitedReward(UnlimitedRewardData _Data){
		// A duplicate floor is ignored without saving.
		for(int _i = 0; _i < MyUnlimitedReward.Count; _i ++){
			if(_Data.Floor == MyUnlimitedReward[_i].Floor){
				return;
			}
		}
		MyUnlimitedReward.Add(_Data);
		Save();
	}

	/// <summary>
	/// 获取宝箱信息
	/// </summary>
	/// <param name="_Floor">层数</param>
	/// <returns>宝箱信息</returns>
	public UnlimitedRewardData GetUnlimitedReward(int _Floor){
		for(int _i = 0; _i < MyUnlimitedReward.Count; _i ++){
			if(_Floor == MyUnlimitedReward[_i].Floor){
				return MyUnlimitedReward[_i];
			}
		}
		return null;
	}

	/// <summary>
	/// 领取宝箱
	/// </summary>
	/// <param name="_Floor">层数</param>
	public void ReceiveUnlimitedReward(int _Floor){
		// Sets finished regardless of the current state, for every entry on that floor.
		for(int _i = 0; _i < MyUnlimitedReward.Count; _i ++){
			if(_Floor == MyUnlimitedReward[_i].Floor){
				MyUnlimitedReward[_i].State = UnlimitedRewardState.rsFinished;
			}
		}
		Save();
	}
#endregion
#region VIP礼包
	/// <summary>
	/// 检查礼包是否解锁
	/// </summary>
	/// <returns><c>true</c>, if vip gift unlock was ised, <c>false</c> otherwise.</returns>
	/// <param name="_VipLevel">Vip level.</param>
	public bool IsVipGiftUnlock(int _VipLevel)
	{
		// A gift is unlocked for any VIP level up to and including the player's own.
		return _VipLevel <= MyVipLevel;
	}

	public bool IsVipGiftHadBought(int _VipLevel)
	{
		// Tests bit (level - 1). For example, level 3 gives a mask of 4, and 5 & 4 = 4 > 0 means
		// bought. For level 0, C# masks the shift count -1 to 31, so the sign bit is tested.
		int _Code = 1 << (_VipLevel - 1);
		int _Result = MyVipGiftData & _Code;
		return _Result > 0;
	}

	public void AddVipGiftMark(int _VipLevel)
	{
		// Only sets the bit. The caller is responsible for saving.
		int _Code = 1 << (_VipLevel - 1);
		MyVipGiftData |= _Code;
	}

	/// <summary>
	/// Always returns a new object with a state, so it never returns null.
	/// </summary>
	public VipGiftData GetVipGiftDataByVipLevel(int _VipLevel){
		VipGiftData _Data = new VipGiftData ();
		_Data.VipLevel = _VipLevel;
		if (IsVipGiftUnlock (_VipLevel)) {
			if(IsVipGiftHadBought(_VipLevel)){
				_Data.State = VipGiftState.vrsHaveBought;
			}else{
				_Data.State = VipGiftState.vrsUnlock;
			}
		} else {
			_Data.State = VipGiftState.vrsLock;
		}
		return _Data;
	}

	public BuyResultType BuyVipGift(int _VipLevel)
	{
		if (_VipLevel < -1) {
			return BuyResultType.brtDataError;
		}
		// Looks up the VIP entry for the requested level itself, unlike UpVipExp, which reads
		// level + 1.
		IFVipMsg vipMsg = BBase.VipCenter.VipMsg.GetVipMsg (_VipLevel);
		if (vipMsg == null) {
			return BuyResultType.brtDataError;
		}
		VipGiftData _Data = GetVipGiftDataByVipLevel (_VipLevel);
		if (_Data == null) {
			return BuyResultType.brtDataError;
		}
		if (MyVipLevel < _VipLevel) {
			return BuyResultType.brtNoCondition;
		}
		if(_Data.State == VipGiftState.vrsLock){
			return BuyResultType.brtNoCondition;
		}
		if (_Data.State == VipGiftState.vrsHaveBought) {
			return BuyResultType.brtHadOwned;
		}
		// The price is the amount of item 101 in the ';'-separated Spend string. The bag must hold
		// at least that amount.
		BDItemGroup _ItemGroup = BDItemGroup.CreateFromStr (vipMsg.Spend, ';');
		int _Count = _ItemGroup.GetItemCount (101);
		if (!MyBag.IsEnough (101, _Count)) {
			return BuyResultType.brtNoEnoughDiam;
		}
		List < BGiftData.ItemData > _DataItemDataList = BBase.GiftCenter.GetGift (vipMsg.VipGiftId);
		// Gift items are granted before the price is spent. Then the bought bit is set and the
		// state is saved.
		foreach (BGiftData.ItemData _ItemData in _DataItemDataList) {
			AddItem(_ItemData.ID, _ItemData.Count , 1);
		}
		MyBag.UseItem (101, _Count);
		AddVipGiftMark (_VipLevel);
		Save ();
		return BuyResultType.brtSuccess;
	}
	#endregion
}
