/*
 * Groups the goods entries of the base BCInfo table by their GoodsType so callers can fetch all
 * goods of one kind at once. Start runs the base startup first and then builds the grouping from
 * the entries the table holds at that moment. GetGoodsList only reads the finished dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class BCMarketGoodsInfo : BCInfo<IFMarkGoods>
{
    /// <summary>
    /// Maps a goods type to the entries of that type, in table order; only gtDiamond and gtGiftBag
    /// keys are ever added.
    /// </summary>
    private Dictionary<SDKConection.GoodsType, List<IFMarkGoods>> GoodsDic;
    protected override void Start()
    {
        base.Start();

        InitGoodDic();
    }

    private void InitGoodDic()
    {
        if (GoodsDic == null)
        {
            GoodsDic = new Dictionary<SDKConection.GoodsType, List<IFMarkGoods>>();
        }
        // Clearing makes a rebuild start from scratch, so calling this again does not duplicate
        // entries.
        GoodsDic.Clear();
        for (int i = 0; i < Count; i++)
        {
            IFMarkGoods _Info = this[i];
            if (_Info != null)
            {
                // Entries of any other type fall through the switch and are left out of every
                // group.
                switch ((SDKConection.GoodsType)_Info.GoodsType)
                {
                    case SDKConection.GoodsType.gtDiamond:
                        if (!GoodsDic.ContainsKey(SDKConection.GoodsType.gtDiamond))
                        {
                            List<IFMarkGoods> _list = new List<IFMarkGoods>();
                            _list.Add(_Info);
                            GoodsDic.Add(SDKConection.GoodsType.gtDiamond, _list);
                        }
                        else
                        {
                            if (GoodsDic[SDKConection.GoodsType.gtDiamond] != null)
                            {
                                GoodsDic[SDKConection.GoodsType.gtDiamond].Add(_Info);
                            }
                        }
                        break;
                    case SDKConection.GoodsType.gtGiftBag:
                        if (!GoodsDic.ContainsKey(SDKConection.GoodsType.gtGiftBag))
                        {
                            List<IFMarkGoods> _list = new List<IFMarkGoods>();
                            _list.Add(_Info);
                            GoodsDic.Add(SDKConection.GoodsType.gtGiftBag, _list);
                        }
                        else
                        {
                            if (GoodsDic[SDKConection.GoodsType.gtGiftBag] != null)
                            {
                                GoodsDic[SDKConection.GoodsType.gtGiftBag].Add(_Info);
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so edits by the caller change the grouping; a
    /// type with no entries yields null.
    /// </summary>
    public List<IFMarkGoods> GetGoodsList(SDKConection.GoodsType _TypeKey)
    {
        if (GoodsDic.ContainsKey(_TypeKey))
        {
            return GoodsDic[_TypeKey];
        }
        return null;
    }
}
