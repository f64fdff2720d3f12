/*
 * One goods entry on a shelf. OnInit reads an IFMarkGoods from the first data item and fills the
 * price, icon, name and exchange amount from it. It also keeps the goods' IdentityID and hooks the
 * order button. A click plays a sound and reports to the parent module with the identity ID as
 * _Msg and 2 as _HParam.
 */
using UnityEngine;
using UnityEngine.UI;
using NL;

public class BUIGoodsComponet : BUIBaseComponent
{
    public Button    OrderButton = null;
    public Text      CostMsg     = null;
    public Image     GoodsIcon   = null;
    public Text      ExchangeDsc = null;
    public Text      ExchangeNum = null;
    public string    GoodsIdentityID = string.Empty;

    public ICSoundEFF Mod_SE_ClickBt = null;

    public override void OnInit(BUIBaseModule _ParentModule, params object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);

        // If the first data item is missing or is not an IFMarkGoods, nothing is filled in and the
        // button gets no listener.
        if (_Data != null && _Data.Length > 0 && _Data[0] != null && _Data[0] is IFMarkGoods)
        {
            IFMarkGoods TmpGoods = _Data[0] as IFMarkGoods;

            if (OrderButton != null)
            {
                OrderButton.onClick.AddListener(OnButtonClick);
            }

            if (CostMsg != null)
            {
                CostMsg.text = "¥" + TmpGoods.Cost;
            }

            if (GoodsIcon != null)
            {
                // The sprite is applied inside the load callback. GoodsIcon is checked again there
                // and an error is logged if it is null when the resource comes back.
                BResourcesManager.GetCloneRes("Icon", TmpGoods.Res, (BResourcesData _IconData) =>
                {
                    if (_IconData != null)
                    {
                        Sprite CurrencySprite = _IconData.GetRes<Sprite>();
                        if (GoodsIcon != null)
                        {
                            GoodsIcon.sprite = CurrencySprite;
                            GoodsIcon.SetNativeSize();
                        }
                        else
                        {
                            Debug.LogError("CurrencyIcon is null");
                        }
                    }
                });
            }

            if (ExchangeDsc != null)
            {
                ExchangeDsc.text = "购买" + TmpGoods.GoodsName;
            }

            if (ExchangeNum != null)
            {
                ExchangeNum.text = TmpGoods.ExchangeValue.ToString();
            }
            // The stored ID is what OnButtonClick sends upward, so it stays empty for entries
            // given no goods.
            GoodsIdentityID = TmpGoods.IdentityID;
        }
    }

    void OnButtonClick()
    {
        if (Mod_SE_ClickBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ClickBt);
        }

        if (m_ParentModule != null)
        {
            m_ParentModule.OnComponentCall(this, GoodsIdentityID, 2, 0, null);
        }
    }
}
