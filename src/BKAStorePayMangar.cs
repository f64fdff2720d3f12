/*
 * PayDataSI describes one item for sale and its goods string, and BKAStorePayMangar completes the
 * purchase through the channel chosen by SDKType. The debug channel grants the goods at once. The
 * Mzyw channel hands the item to a new BKAStoreBuyer child object. The Ydmm channel pays with a
 * code looked up from the goods name and grants the goods on success. Granting goes through
 * AddReward, which parses the goods string, adds it to the player and reports back through the
 * item's _SellBack.
 */
using System;
using UnityEngine;
using SDKConection;

public class PayDataSI
{
    public string GoodName;     // 商品名称
    public int GoodCount;       // 物品个数
    /// <summary>
    /// Goods is a list of id=count pairs separated by ';', which AddReward parses with
    /// BDItemGroup.CreateFromStr.
    /// </summary>
    public string Goods;          // 物品部分
    //--------------
    public int Currence;        // 价格
    //--------------
    public string Desc;
    public CALLBACK_OnGetItem _SellBack;

    public static PayDataSI DiamiondData(int _count,int _currence,CALLBACK_OnGetItem _SellBack)
    {
        PayDataSI rReturnValue = new PayDataSI();

        // For _count 60 this gives GoodName and Desc "60钻石包" and Goods "101=60"; the amount
        // travels in the goods string while GoodCount stays 1.
        rReturnValue.GoodName = string.Format("{0}钻石包", _count);
        rReturnValue.GoodCount = 1;
        rReturnValue.Goods = "101=" + _count.ToString();
        rReturnValue.Currence = _currence;
        rReturnValue.Desc = string.Format("{0}钻石包", _count);

        rReturnValue._SellBack = _SellBack;

        return rReturnValue;
    }

    public static PayDataSI RelifeData(int _currence, CALLBACK_OnGetItem _SellBack)
    {
        PayDataSI rReturnValue = new PayDataSI();

        rReturnValue.GoodName = "复活.v1";
        rReturnValue.GoodCount = 1;
        // Three id=count entries, which AddReward splits at the ';' separators.
        rReturnValue.Goods = "900=1;106=5;101=10";
        rReturnValue.Currence = _currence;
        rReturnValue.Desc = "复活";

        rReturnValue._SellBack = _SellBack;

        return rReturnValue;
    }

    public static PayDataSI EnhanceData(int _currence, CALLBACK_OnGetItem _SellBack)
    {
        PayDataSI rReturnValue = new PayDataSI();

        rReturnValue.GoodName = "强化.v1";
        rReturnValue.GoodCount = 1;
        rReturnValue.Goods = "800=1";
        rReturnValue.Currence = _currence;
        rReturnValue.Desc = "强化卷轴";

        rReturnValue._SellBack = _SellBack;

        return rReturnValue;

    }
}
public class PayData
{
    public EPayDataType Type;   // 支付类型
    public string GoodName;     // 商品名称
    public int GoodCount;   // 物品个数
    public int Currence;        // 价格
    public string Desc;
    //------------
    public string IdentityId;   // Apple 商品ID
    public string ItemString;   // Debug 物品部分 
}
public class BKAStorePayMangar : MonoBehaviour
{
    #region GeneralParam   通用参数
    public ESDKType SDKType = ESDKType.EST_Mzyw;
    public int MaxCheckCount = 5;
    #endregion

    #region GeneralFunc   通用方法
    public void Start()
    {

    }

    public void PayByRmb(PayDataSI _Data)
    {
        if (object.ReferenceEquals(_Data, null))
        {
            return;
        }

        DealWithPayment(_Data);
    }

    public void DealWithPayment(PayDataSI _Data)
    {
        // SDKType values with no case here leave the purchase untouched.
        switch (SDKType)
        {
            case ESDKType.EST_PayDebug:
                {
                    AddReward(_Data);
                    DTRoot.ROOT.ShowMessage("购买成功！");
                }
                break;
            case ESDKType.EST_Mzyw:
                {
                    // Each Mzyw purchase adds a new child object named "Buyer" under this manager,
                    // so repeated buys create one per call.
                    GameObject NewBuyer = new GameObject("Buyer");
                    NewBuyer.transform.parent = this.transform;
                    BKAStoreBuyer tmpBuyer = NewBuyer.AddComponent<BKAStoreBuyer>();
                    
                    tmpBuyer.Buy(_Data);
                }
                break;
            case ESDKType.EST_Ydmm:
                {
                    if (object.ReferenceEquals(_Data, null))
                    {
                        return;
                    }

                    BKYdmmSDK ydmmSDK = BBase.SDKCenter.GetYdmmSDK();
                    if (object.ReferenceEquals(ydmmSDK, null))
                    {
                        return;
                    }

                    // The pay code is looked up by GoodName, so the name in PayDataSI must match
                    // an entry the Ydmm SDK knows. If it doesn't, the purchase stops with no
                    // message.
                    IFYdmmInfo Info = ydmmSDK.GetYdmmInfo(_Data.GoodName);
                    if (object.ReferenceEquals(Info, null))
                    {
                        return;
                    }
                    ydmmSDK.Pay(Info.PayCode,
                    delegate()
                    {
                        AddReward(_Data);
                        DTRoot.ROOT.ShowMessage("购买成功！");
                    },
                    delegate()
                    {
                        DTRoot.ROOT.ShowMessage("购买失败！");
                    });
                }
                break;
        }
    }

    public void AddReward(PayDataSI _Paydata)
    {
        if (object.ReferenceEquals(_Paydata, null))
        {
            return;
        }

        // The separator passed here must match the one used to build Goods in the PayDataSI
        // factories.
        BDItemGroup rItem = BDItemGroup.CreateFromStr(_Paydata.Goods, ';');

        BBase.MY.AddReward(rItem, 1);
        
        if (!object.ReferenceEquals(_Paydata._SellBack, null))
        {
            // _SellBack runs only after the reward has been added, with true and the same parsed
            // group.
            _Paydata._SellBack(true, rItem);
        }
    }
    #endregion
}
