/*
 * Holds owned but unused fighters keyed by ID, each mapped to its BHFighter from BBase.HANGAR.
 * ReadData builds the dictionary from saved IDs, and GetFighterSavingData returns those IDs. Until
 * ReadData gets a non-null list the dictionary is null, IsOwnFighter reports false and the other
 * methods change nothing. Using a fighter moves it out of this bag and into
 * BBase.MY.UpgradeCenter.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//获得装备系统
public class BMyEquipment : MonoBehaviour {
	//成员
	Dictionary<int, BHFighter> FighterBag;//战机背包

	//当前是否拥有这个战机
	public bool IsOwnFighter(int _FighterID){
		bool RV = false;

		//如果战机背包不为空
		if(!ReferenceEquals(FighterBag, null)){
			RV = FighterBag.ContainsKey(_FighterID);
		}

		return RV;
	}

	//当前使用这个战机
	public bool UseFighter(int _FighterID){
		bool RV = false;
		
		//如果拥有这个战机
		if(IsOwnFighter(_FighterID) == true){
			//这个战机在背包里面被拿出来了
			RV = FighterBag.Remove(_FighterID);
			//如果有这个战机
			if(RV == true){
				//创建这个战机
				BBase.MY.UpgradeCenter.CreateFighter(_FighterID, 0);
			}
		}

        // Saves even when the fighter was not owned and nothing changed.
        BBase.MY.Save();
		return RV;
	}
	
	//添加一个新的飞机
	public bool AddFighter(int _FighterID){
		bool RV = false;

		//如果战机背包为空
		if(ReferenceEquals(FighterBag, null)){
			return RV;
		}
		BHFighter fighter = BBase.HANGAR.GetPlane(_FighterID);
		//如果飞机不为空
		if(!ReferenceEquals(fighter,null)){
			//将这个战机添加到战机背包
			FighterBag.Add(_FighterID, fighter);
		}

        BBase.MY.Save();
		return RV;
	}

	//使用武将相关的战机
	public bool UseRoleFighter(int _RoleID){
		bool RV = false;

		if(ReferenceEquals(FighterBag, null)){
			return RV;
		}

		// Keys are copied first because UseFighter removes entries, and removing while enumerating
		// FighterBag.Keys would throw InvalidOperationException.
		int[] fighters = new int[FighterBag.Keys.Count];
		FighterBag.Keys.CopyTo(fighters, 0);

		foreach(int _id in fighters){

			//防止意外出错
			if(FighterBag.ContainsKey(_id) ){
				BHFighter fighter = FighterBag[_id];

				//战机不为空并且战机的角色ID等于这个武将ID
				if(!ReferenceEquals(fighter,null) && fighter.roleid == _RoleID){
					// Every fighter with this role ID is used. RV keeps the result of the last
					// one, so it is false when none match.
					RV = UseFighter(_id);
				}
			}
		}

		return RV;
	}
	
	//得到战机背包的存档数据
	public List<int> GetFighterSavingData(){
		if(FighterBag != null){
			List<int> list = new List<int>();
			foreach(int ID in FighterBag.Keys){
				list.Add(ID);
			}
			return list;
		}
		return null;
	}

	//读取战机背包的存档数据
	public void ReadData(List<int> _SavingData){
		if(_SavingData != null){
			//如果战机背包为空
			if(FighterBag == null){
				FighterBag = new Dictionary<int, BHFighter>();
			}
			//清空
			FighterBag.Clear();
			//到飞机中心获得飞机信息
			BHFighter info = null;
			//存档数据读取
			foreach(int id in _SavingData){
				// IDs for which the hangar returns null are skipped, so they drop out of the next
				// save.
				info = BBase.HANGAR.GetPlane(id);
				//如果飞机信息不为空
				if(info != null){
					FighterBag.Add(id, info);
				}
			}
		}
	}
}
