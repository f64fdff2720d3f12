/*
 * Keeps per-day resource counters and a per-map failure count for idle fights, and converts both
 * to and from the save record. FromSaving restores the counters only when the saved day of year
 * matches today's and otherwise zeroes them. It then stamps today and loads the failure list.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class BMyStatistic
{
	public int Enhance;
	public int ExpendCoin;
	public int ExpendDiam;
	public int ExpendFuel;
	public int ExpendMaterial;
	public int GetCoin;
	public int GetFuel;
	public int GetChip;
	public int GetGem;
	public int BuyCoin;
	public int BuyFuel;
	public int BuyChip;
	public int BuyGem;
	private int mKillingEnemyCount;
	public int KillingEnemyCount
	{
		get
		{
			return mKillingEnemyCount;
		}
		set
		{
			mKillingEnemyCount = value;
            // Each assignment also sends the new total to the SDK center under the ID "3", so each
            // ++ is reported separately.
            BBase.SDKCenter.CommitUserScore("3", mKillingEnemyCount);
		}
	}

    public Dictionary<int, int> MapFailSumDic = null;

    /// <summary>
    /// Day of year (1 to 366) that the counters belong to; it is written back as Date on save.
    /// </summary>
    int mDate;

	public void ExpendStatistic(int _ItemID, int _ItemCount)
	{
	}

	public void GetStatistic(int _ItemId, int _ItemCount)
	{
	}

	public void BuyStatistic(int _ItemId, int _ItemCount)
	{
	}

	public void FromSaving(BSaving.SFStatistic _saving)
	{
		// Only the day of year is compared, not the year.
		if(_saving.Date != DateTime.Now.DayOfYear)
        {
			Enhance = 0;
			ExpendCoin = 0;
			ExpendDiam = 0;
			ExpendFuel = 0;
			ExpendMaterial = 0;
			GetCoin = 0;
			GetFuel = 0;
			GetChip = 0;
			GetGem = 0;
			BuyCoin = 0;
			BuyFuel = 0;
			BuyChip = 0;
			BuyGem = 0;
		}
		else
		{
			Enhance = _saving.Enhance;
			ExpendCoin = _saving.ExpendCoin;
			ExpendDiam = _saving.ExpendDiam;
			ExpendFuel = _saving.ExpendFuel;
			ExpendMaterial = _saving.ExpendMaterial;
			GetCoin = _saving.GetCoin;
			GetFuel = _saving.GetFuel;
			GetChip = _saving.GetChip;
			GetGem = _saving.GetGem;
			BuyCoin = _saving.BuyCoin;
			BuyFuel = _saving.BuyFuel;
			BuyChip = _saving.BuyChip;
			BuyGem = _saving.BuyGem;
		}
        // Set to today after either branch, so the next save carries the current day.
        mDate = DateTime.Now.DayOfYear;

        InitFailSumDic(_saving.OutLineFaillList);
	}

	public BSaving.SFStatistic AsSaving
	{
		get
		{
			var result = new BSaving.SFStatistic();
			result.Enhance = Enhance;
			result.ExpendCoin = ExpendCoin;
			result.ExpendDiam = ExpendDiam;
			result.ExpendFuel = ExpendFuel;
			result.ExpendMaterial = ExpendMaterial;
			result.GetCoin = GetCoin;
			result.GetFuel = GetFuel;
			result.GetChip = GetChip;
			result.GetGem = GetGem;
			result.BuyCoin = BuyCoin;
			result.BuyFuel = BuyFuel;
			result.BuyChip = BuyChip;
			result.BuyGem = BuyGem;
            result.Date = mDate;

            // MapFailSumDic may never have been created, for example when the save had no
            // failure list and nothing was recorded.
            if (MapFailSumDic != null)
            foreach (KeyValuePair<int, int> FailData in MapFailSumDic)
            {
                BOutlineMapFail TmpData = new BOutlineMapFail();
                TmpData.MapId = FailData.Key;
                TmpData.FailSum = FailData.Value;
                result.OutLineFaillList.Add(TmpData);
            }
			return result;
		}
	}

    /// <summary>
    /// Returns whether the stored day is today; if it is not, mDate is moved to today as a side
    /// effect.
    /// </summary>
    bool IsSameDate()
    {
        bool nFlag = mDate == DateTime.Now.DayOfYear;

        if (!nFlag)
        {
            mDate = DateTime.Now.DayOfYear;
        }

        return nFlag;
    }


    public void InitFailSumDic(List<BOutlineMapFail> _OutlineFailList)
    {
        if (_OutlineFailList == null)
        {
            return;
        }

        if (MapFailSumDic == null)
        {
            MapFailSumDic = new Dictionary<int, int>();
        }

        foreach (BOutlineMapFail FailData in _OutlineFailList)
        {
            if (FailData == null)
            {
                continue;
            }
            
            // Entries are added to any already present, and a MapId that is already in the
            // dictionary makes Add throw.
            MapFailSumDic.Add(FailData.MapId, FailData.FailSum);

        }
    }

    // 增加挂机领地挂机次数
    public bool AddOutlineFightFailCount(int _MapId)
    {
        // Always returns true. It creates the dictionary on first use and starts an unseen map at
        // 1, so two calls for map 7 leave 2.
        bool nFlag = false;

        if (MapFailSumDic == null)
        {
            MapFailSumDic = new Dictionary<int, int>();
        }

        if (MapFailSumDic.ContainsKey(_MapId))
        {
            MapFailSumDic[_MapId]++;
            nFlag = true;
        }
        else
        {
            MapFailSumDic.Add(_MapId, 1);
            nFlag = true;
        }

        return nFlag;
    }

   // 挂机领地挂机次数
   public int GetOutlineFightCount(int _MapId)
   {
       // Returns 0 for a map never recorded and creates the empty dictionary as a side effect.
       int nSum = 0;

       if (MapFailSumDic == null)
       {
           MapFailSumDic = new Dictionary<int, int>();
       }

       if (MapFailSumDic.ContainsKey(_MapId))
       {
           nSum = MapFailSumDic[_MapId];
       }

       return nSum;
   }
}
