/*
 * Fills one reward cell in the ranking list from the item data it is given. The icon sprite is
 * loaded asynchronously by looking up the item's resource name, and the count is shown as text.
 */
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;
using NL;

public class BUIRankingRewardScrollItemCom : BUIBaseComponent
{
    #region 变量成员

    public Image ItemIconImg;
    public Text ItemCountTx;

    #endregion

    public override void OnInit(BUIBaseModule _ParentModule, object _Data)
    {
        base.OnInit(_ParentModule, _Data);

        // Any other kind of data leaves the cell unchanged.
        if (_Data != null && _Data is BGiftData.ItemData)
        {
            BGiftData.ItemData pData = _Data as BGiftData.ItemData;

            if (ItemIconImg != null)
            {
                // The sprite is assigned in the callback, whenever loading completes; a null
                // result leaves the old sprite in place.
                BResourcesManager.GetCloneRes("Icon", BBase.DEPOT.GetItemInfoById(pData.ID).res, delegate(BResourcesData _ResData)
                {
                    Sprite tmpImage = _ResData.GetRes<Sprite>();

                    if (tmpImage != null)
                        ItemIconImg.sprite = tmpImage;

                });
            }

            if (ItemCountTx != null)
            {
                ItemCountTx.text = pData.Count.ToString();
            }
        }


    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}
