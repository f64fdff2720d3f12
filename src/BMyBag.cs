/*
 * Keeps the player's item counts in a dictionary keyed by item ID, each entry pairing a count with
 * its BBase.DEPOT info. ReadData fills the dictionary from save records, and GetItemSavingData
 * turns it back into ID/count records. ReadData must get a non-null list before AddItem runs,
 * because AddItem uses the dictionary without a null check. AddItem and UseItem change counts, add
 * to totals in BBase.MY.MyStatistic, send those totals to the TalkingData listener and call
 * BBase.MY.Save. The indexer, GetItemCount and IsEnough only read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//背包
public class BMyBag: MonoBehaviour {
	//成员
	Dictionary<int, BItemData> ItemBag;


	
	//构造
	public BMyBag(){}
	
	//读取物品的存档数据
	public void ReadData(List<BItemSavingData> _SavingData){
		// A null list leaves the bag as it was. If nothing was ever loaded the dictionary stays
		// null, so the getters keep returning null, 0 or false.
		if(_SavingData != null){
			if(ItemBag == null){
				ItemBag = new Dictionary<int, BItemData>();
			}
			//清空
			ItemBag.Clear();
			//存档数据读取
			foreach(BItemSavingData data in _SavingData){
				// Records for which the depot returns null are dropped. A repeated ID in the list
				// makes Dictionary.Add throw.
				BDItemInfo item_info = BBase.DEPOT[data.ID.ToString()];
				if(item_info != null){
					BItemData item_data = new BItemData();
					item_data.ID = data.ID;
					item_data.Count = data.Count;
					item_data.DataInfo = item_info;
					ItemBag.Add(item_data.ID, item_data);
				}
			}
		}
	}
	
	//通过物品的ID获得任意物品
	public BItemData this[int _ItemID]{
		get{
			// Missing or null entries give null, so callers must check the result before reading
			// Count.
			if( (ItemBag != null) && ItemBag.ContainsKey(_ItemID) && ItemBag[_ItemID] != null ){
				return ItemBag[_ItemID];
			}
			return null;
		}
	}

	public int GetItemCount(int _ItemID){
		// An item never owned, or one removed when its count reached zero, reports 0.
		if( (ItemBag != null) && ItemBag.ContainsKey(_ItemID) && ItemBag[_ItemID] != null ){
			return ItemBag[_ItemID].Count;
		}
		return 0;
	}
	
	//增加一种物品
	public void AddItem(int _ItemID, int _Count, int _flag){
		//以前拥有这个物品
		if( ItemBag.ContainsKey(_ItemID) ){
			//如果Item不为空
			if(ItemBag[_ItemID] != null){
				//添加数量
			    ItemBag[_ItemID].Count += _Count;
			}
		}else{//这是一件新物品
			//初始化物品
			BItemData item_data = new BItemData();
			//得到物品数据
			BDItemInfo item_info = BBase.DEPOT[_ItemID.ToString()];
			//如果数据不为空
			if(item_data != null){
				//赋值
				item_data.DataInfo = item_info;
				// A new entry takes _Count as given. An existing entry gets _Count added, so 30
				// owned plus 20 gives 50.
				item_data.ID = _ItemID;
				item_data.Count = _Count;
			}
			//添加背包
			ItemBag.Add(_ItemID, item_data);
		}
		
		//Talkingdata数据上传
		UploadTalkingdata( _ItemID,  _Count,  _flag);

        // Every AddItem call ends in a save, whichever branch ran.
        BBase.MY.Save();
	}

	//删除一种物品
	public bool UseItem(int _ItemID, int _Count){
		//道具背包不为空，背包里有这种道具，这种道具不等于空并且数量足够
		if( (ItemBag != null) && (ItemBag.ContainsKey(_ItemID)) && (ItemBag[_ItemID] != null) && (ItemBag[_ItemID].Count >= _Count) ){
			//减少道具数量
			ItemBag[_ItemID].Count -= _Count;
			//如果当前数量小于等于0
			if(ItemBag[_ItemID].Count <= 0){
				//就将该类道具从背包移除
				ItemBag.Remove(_ItemID);
			}

            //根据物品ID传给任务中心
            Dictionary<string, object> _params = new Dictionary<string, object>();
            // Item 100 also drives the tpConsumeGolden task, and item 101 drives the
            // tpConsumeDiamond task. Item 102 and the materials 103–105 and 107–109 only add to
            // statistics. Any other ID leaves _params empty and sends nothing.
            if (_ItemID == 100)
            {
                BBase.MY.TaskEvent(BTaskData.TaskType.tpConsumeGolden, _Count);
                BBase.MY.MyStatistic.ExpendCoin += _Count;
                // The event carries the accumulated ExpendCoin, not this call's amount, so
                // spending 30 after 50 sends 80.
                _params.Add("每日金币消耗", BBase.MY.MyStatistic.ExpendCoin);
                Debug.Log(string.Format("-=<Talkingdata : 每日金币消耗:{0}>=-", BBase.MY.MyStatistic.ExpendCoin));
            }
            else if (_ItemID == 101)
            {
                BBase.MY.TaskEvent(BTaskData.TaskType.tpConsumeDiamond, _Count);
                BBase.MY.MyStatistic.ExpendDiam += _Count;
                _params.Add("每日钻石消耗", BBase.MY.MyStatistic.ExpendDiam);
                Debug.Log(string.Format("-=<Talkingdata : 每日钻石消耗:{0}>=-", BBase.MY.MyStatistic.ExpendDiam));
            }
            else if (_ItemID == 102)
            {
                BBase.MY.MyStatistic.ExpendFuel += _Count;
                _params.Add("每日燃料消耗", BBase.MY.MyStatistic.ExpendFuel);
                Debug.Log(string.Format("-=<Talkingdata : 每日燃料消耗:{0}>=-", BBase.MY.MyStatistic.ExpendFuel));
            }
            else if ((103 <= _ItemID && _ItemID <= 105) || (107 <= _ItemID && _ItemID <= 109))
            {
                BBase.MY.MyStatistic.ExpendMaterial += _Count;
                _params.Add("每日材料消耗", BBase.MY.MyStatistic.ExpendMaterial);
                Debug.Log(string.Format("-=<Talkingdata : 每日材料消耗:{0}>=-", BBase.MY.MyStatistic.ExpendMaterial));
            }
            // At most one key is added, so this is true exactly when the ID matched a branch
            // above. The event goes out under the eltExpend label.
            if (_params.Count > 0)
            {
                CSdkDataListener.ScheduleFuncWithType(SdkDataListener.EnDataType.TalkingData).SdkTrackEventWithParameters(_params, SdkDataListener.EventLabelType.eltExpend,
                    SdkDataListener.EventIDType.eItGame);
            }

            BBase.MY.Save();
			//返回true
			return true;
		}

        // This path is reached when the bag is null, the item is missing or fewer than _Count are
        // held (for example 5 owned and 6 asked). Counts stay unchanged, but a save still runs.
        BBase.MY.Save();
		//返回false
		return false;
	}
	
	//这些道具数量是不是足够
	public bool IsEnough(int _ItemID, int _Count){
		// A _Count of zero or less succeeds for any held item but still fails for an item not in
		// the bag.
		if( (ItemBag != null) && (ItemBag.ContainsKey(_ItemID)) && (ItemBag[_ItemID] != null) && (ItemBag[_ItemID].Count >= _Count) ){
			return true;
		}
		return false;
	}
	
	//得到背包中物品的存档数据
	public List<BItemSavingData> GetItemSavingData(){
		// Returns null rather than an empty list until ReadData has received non-null data. Only
		// ID and count are stored, not the depot info.
		if(ItemBag != null){
			List<BItemSavingData> list = new List<BItemSavingData>();
			foreach(BItemData data in ItemBag.Values){
				BItemSavingData item_data = new BItemSavingData();
				item_data.ID = data.ID;
				item_data.Count = data.Count;
				list.Add(item_data);
			}
			return list;
		}
		return null;
	}

    /// <summary>
    /// Talkingdata数据上传
    /// 原材料产出(每日)、 金币产出(每日)、 钻石产出(每日)
    /// </summary>
    /// <param name="_ItemId">获得的物品ID</param>
    /// <param name="_ItemCount">获得的物品数量</param>
    /// <param name="_Flag">日志来源标识，1购买2活动/任务7招募6因为排行奖励3系统补偿14分享奖励</param>
    public void UploadTalkingdata(int _ItemId,int _ItemCount,int _Flag)
    {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        // Only flags 1 and 2 record anything; the other flags listed above pass through each case
        // without changing statistics. ID 101 has no case, so nothing is recorded for it here.
        switch (_ItemId)
        {
            case 100:
                if(_Flag == 1)
                {
                    BBase.MY.MyStatistic.BuyCoin += _ItemCount;
                    _params.Add("每日购买获得的金币", BBase.MY.MyStatistic.BuyCoin);
                    Debug.Log(string.Format("-=<Talkingdata : 每日购买获得的金币:{0}>=-", BBase.MY.MyStatistic.BuyCoin));
                }
                else if(_Flag == 2)
                {
                    BBase.MY.MyStatistic.GetCoin += _ItemCount;
                    _params.Add("每日非购买获得的金币", BBase.MY.MyStatistic.GetCoin);
                    Debug.Log(string.Format("-=<Talkingdata : 每日非购买获得的金币:{0}>=-", BBase.MY.MyStatistic.GetCoin));
                }                   
                break;
            case 102:
                if (_Flag == 1)
                {
                    BBase.MY.MyStatistic.BuyFuel += _ItemCount;
                    _params.Add("每日购买获得的燃料", BBase.MY.MyStatistic.BuyFuel);
                    Debug.Log(string.Format("-=<Talkingdata : 每日购买获得的燃料:{0}>=-", BBase.MY.MyStatistic.BuyFuel));
                }
                else if (_Flag == 2)
                {
                    BBase.MY.MyStatistic.GetFuel += _ItemCount;
                    _params.Add("每日非购买获得的燃料", BBase.MY.MyStatistic.GetFuel);
                    Debug.Log(string.Format("-=<Talkingdata : 每日非购买获得的燃料:{0}>=-", BBase.MY.MyStatistic.GetFuel));
                }                    
                break;
            // Items 107–109 share one chip total and items 103–105 share one gem total. Buying 3
            // of 107 and then 2 of 108 gives BuyChip 5.
            case 107:
            case 108:
            case 109:
                if (_Flag == 1)
                {
                    BBase.MY.MyStatistic.BuyChip += _ItemCount;
                    _params.Add("每日购买获得的碎片", BBase.MY.MyStatistic.BuyChip);
                    Debug.Log(string.Format("-=<Talkingdata : 每日购买获得的碎片:{0}>=-", BBase.MY.MyStatistic.BuyChip));
                }
                else if (_Flag == 2)
                {
                    BBase.MY.MyStatistic.GetChip += _ItemCount;
                    _params.Add("每日非购买获得的碎片", BBase.MY.MyStatistic.GetChip);
                    Debug.Log(string.Format("-=<Talkingdata : 每日非购买获得的碎片:{0}>=-", BBase.MY.MyStatistic.GetChip));
                }
                break;
            case 103:
            case 104:
            case 105:
                if (_Flag == 1)
                {
                    BBase.MY.MyStatistic.BuyGem += _ItemCount;
                    _params.Add("每日购买获得的宝石", BBase.MY.MyStatistic.BuyGem);
                    Debug.Log(string.Format("-=<Talkingdata : 每日购买获得的宝石:{0}>=-", BBase.MY.MyStatistic.BuyGem));
                }
                else if (_Flag == 2)
                {
                    BBase.MY.MyStatistic.GetGem += _ItemCount;
                    _params.Add("每日非购买获得的宝石", BBase.MY.MyStatistic.GetGem);
                    Debug.Log(string.Format("-=<Talkingdata : 每日非购买获得的宝石:{0}>=-", BBase.MY.MyStatistic.GetGem));
                }
                break;
            default:
                break;
        }

        // Sent with the eltProduction label, while UseItem reports spending under eltExpend.
        if (_params.Count > 0)
        {
            CSdkDataListener.ScheduleFuncWithType(SdkDataListener.EnDataType.TalkingData).SdkTrackEventWithParameters(_params, SdkDataListener.EventLabelType.eltProduction, SdkDataListener.EventIDType.eItGame);
        }
    }
}
