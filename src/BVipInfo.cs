/*
 * In Start, indexes the VIP entries held by the BCInfo base by VIP level, then copies them into a
 * list for callers who need all of them. Lookups return null when the level is absent or Start has
 * not yet run.
 */
using System.Collections.Generic;

public class BVipInfo : BCInfo<IFVipMsg>
{
    private Dictionary<int, IFVipMsg> VipDic;
    private List<IFVipMsg> VipList;

    protected override void Start()
    {
        base.Start();

        // The list is built from the dictionary, so InitVipDic has to run first.
        InitVipDic();

        InitVipList();
    }

    private void InitVipDic()
    {
        if (null == VipDic)
        {
            VipDic = new Dictionary<int, IFVipMsg>();
        }

        for (int i = 0; i < Count; i++)
        {
            IFVipMsg stickInfo = this[i];
            if (null != stickInfo)
            {
                // Null entries are skipped, and for a repeated level the first entry wins.
                if (!VipDic.ContainsKey(stickInfo.VipLv))
                {
                    VipDic.Add(stickInfo.VipLv, stickInfo);
                }
            }
        }
    }

    private void InitVipList()
    {
        if (null == VipDic)
        {
            return;
        }

        if (null == VipList)
        {
            VipList = new List<IFVipMsg>();
        }

        // List order follows dictionary enumeration, which is not guaranteed to be sorted by
        // level.
        foreach (var o in VipDic)
        {
            VipList.Add(o.Value);
        }
    }
    /// <summary>
    /// 获取Vip信息
    /// </summary>
    public IFVipMsg GetVipMsg(int _VipLevel)
    {
        if (null != VipDic)
        {
            if (VipDic.ContainsKey(_VipLevel))
            {
                return VipDic[_VipLevel];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取VipList
    /// </summary>
    public List<IFVipMsg> GetVipMsgList()
    {
        if (null == VipList)
        {
            // Before Start, VipDic is also null, so InitVipList returns early and this method
            // returns null.
            InitVipList();
        }
        return VipList;
    }
}
