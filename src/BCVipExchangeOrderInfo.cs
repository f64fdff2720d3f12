/*
 * Groups exchange order entries by their Viplv so the orders for one VIP level can be fetched
 * together. The grouping is built in Start when AutoRead is set, or lazily on the first
 * ExchangeList call otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class BCVipExchangeOrderInfo : BCInfo<IFExchangeOrder>
{
    private Dictionary<int, List<IFExchangeOrder>> VipExchangeDic;

    protected override void Start()
    {
        base.Start();
        if (AutoRead)
        {
            InitExchangeData();
        }  
    }

    /// <summary>
    /// Returns the stored list itself or null; e.g. entries at Viplv 2, 2 and 5 give two lists, and
    /// asking for 3 yields null.
    /// </summary>
    public List<IFExchangeOrder> ExchangeList(int VipLevel)
    {
        if (VipExchangeDic == null)
        {
            VipExchangeDic = new Dictionary<int, List<IFExchangeOrder>>();
            InitExchangeData();
        }
               
        if (VipExchangeDic != null && VipExchangeDic.ContainsKey(VipLevel))
        {          
            return VipExchangeDic[VipLevel];
        }
        else
        {          
            return null;
        }
    }

    private void InitExchangeData()
    {
        // A fresh dictionary replaces any earlier grouping on each rebuild.
        VipExchangeDic = new Dictionary<int,List<IFExchangeOrder>>();
        VipExchangeDic.Clear();
        for (int i = 0; i < Count; i++)
        {
            IFExchangeOrder _Info = this[i];
            if(_Info != null)
            {
               
                if (VipExchangeDic.ContainsKey(_Info.Viplv))
                {
                    List<IFExchangeOrder> _list = VipExchangeDic[_Info.Viplv];
                    _list.Add(_Info);
                }
                else
                {
                    List<IFExchangeOrder> _list = new List<IFExchangeOrder>();
                    _list.Clear();
                    _list.Add(_Info);
                    VipExchangeDic.Add(_Info.Viplv, _list);
                }
            }
        }
    }


}
