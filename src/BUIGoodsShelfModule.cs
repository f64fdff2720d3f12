/*
 * Builds a shelf by cloning GoodComPrefab once for each IFMarkGoods in the init data. Each clone
 * is placed under this transform and initialised with its goods. Calls from those components go to
 * the parent window first, then to base handling.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;

public class BUIGoodsShelfModule : BUIBaseModule
{
    public BUIGoodsComponet GoodComPrefab = null;

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, params object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // Entries that are null or not IFMarkGoods are skipped, so the shelf has one clone per
        // goods item.
        foreach (var tmp in _Data)
        {
            if (tmp != null && tmp is IFMarkGoods)
            {
                if (GoodComPrefab != null)
                {
                    BUIGoodsComponet tmpGoodsCom = Instantiate(GoodComPrefab) as BUIGoodsComponet;

                    if (!tmpGoodsCom.gameObject.activeInHierarchy)
                    {
                        // Activating the clone lets the prefab itself be stored inactive.
                        tmpGoodsCom.gameObject.SetActive(true);
                    }
                    // SetParent keeps world placement by default, so scale and rotation are reset
                    // afterwards; local position is left as it comes out.
                    tmpGoodsCom.transform.SetParent(transform);
                    tmpGoodsCom.transform.localScale = Vector3.one;
                    tmpGoodsCom.transform.localRotation = Quaternion.identity;

                    tmpGoodsCom.OnInit(this, new object[] { tmp as IFMarkGoods });
                }
            }
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam , params object[] _Data)
    {
        if ( m_ParentWindow != null )
        {
            // Forwarding comes before base.OnComponentCall, so the parent window hears of a click
            // before this module's base handling runs.
            m_ParentWindow.OnUIModuleCall( this, _Msg , _HParam, _LParam , _Data );
        }

        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }
}
