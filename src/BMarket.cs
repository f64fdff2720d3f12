/*
 * Front for store purchases and goods lookup. Buy either reports success straight away in debug
 * mode or forwards to the SDK pay handle; GetGoodsList and GetGoods read from BCMarketGoodsInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using NL.Message;

public class BMarket : MonoBehaviour {
    [SerializeField]
    private BCMarketGoodsInfo GoodsInfo;

    private void Awake()
    {
    }

    public void Buy(string _IdentityID, SDKConection.SellBack_DiamStore _SellBack)
    {
        // In debug mode the callback runs synchronously, before Buy returns.
        if (BBase.DEBUG)
        {
            //Buy中的成功失败回调是由第三方sdk调用的，这里模拟
            _SellBack(_IdentityID, true, "debug Success");
            return;
        }

        // With no SDK centre or pay handle, _SellBack is not called, so a caller waiting on it
        // gets no answer.
        if (BBase.SDKCenter != null && BBase.SDKCenter.PayHandle != null)
        {
            BBase.SDKCenter.PayHandle.Buy(_IdentityID, _SellBack);
        }
    }
	/// <summary>
	/// 返回目标类型的goods表
	/// </summary>
	/// <param name="_TypeKey"></param>
	/// <returns></returns>
    public List<IFMarkGoods> GetGoodsList(SDKConection.GoodsType _TypeKey)
    {
        if (GoodsInfo != null)
        {
            return GoodsInfo.GetGoodsList(_TypeKey);
        }

        return null;
    }

    public IFMarkGoods GetGoods(string IdentityID)
    {
        return GoodsInfo[IdentityID];
    }

}
