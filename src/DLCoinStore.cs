/*
 * A dialog that exchanges diamonds for coins. On enable it fetches the current coin exchange order
 * and shows the diamond cost, coin amount and a "used/max" counter. OnOK tries to buy: result 0
 * refreshes the display, and result 1 shows a message whose confirm opens the diamond store. The
 * dialog then closes whatever the result. OpenDTMain only plays the return sound and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DLCoinStore : Dialog
{
    public Text TxDiamCount;
    public Text TxCoinCount;
    public Text Title;
    public Button OKButton;
    public Button CancleButton;
    public string TitleContent;

    [Header("音效")]
    public ICSoundEFF Mod_SE_NormalBt = null;
    public ICSoundEFF Mod_SE_ReturnBt = null;

    void OnEnable()
    {
        if (BBase.MY != null)
        {
            BaseOrder Order = BBase.MY.CheckExchangeOrder(OrderType.otExchangeCoin);
            if (Order != null && Order is ExchangeOrder)
            {
                UpShowingInfo(Order as ExchangeOrder);
            }
            else
            {
                // This error is logged when the order is null or not an ExchangeOrder; the display
                // then keeps its old values.
                Debug.LogError("ExchangeOrder is Wrong ");
            }
        }
    }

    public void OnOK()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }

        if (OKButton == null)
        {
            // With no OK button, the method returns before buying and before CloseDialog, so the
            // dialog stays open.
            return;
        }

        if (BBase.MY != null)
        {
            // Buy sets the result code through out. Codes other than 0 and 1 go straight to
            // closing with no message.
            int iBuyRet = -1;
            BaseOrder Order = BBase.MY.Buy(OrderType.otExchangeCoin, out iBuyRet);
            if (iBuyRet == 0)
            {
                //购买成功
                if (Order != null && Order is ExchangeOrder)
                {
                    UpShowingInfo(Order as ExchangeOrder);
                }
                else
                {
                    Debug.LogError("ExchangeOrder is Wrong ");
                }
            }
            else if (iBuyRet == 1)
            {
                //钱币不足
                UnityAction OKCallBack = () =>
                {
                    DTRoot.OPEN(EDTWindowType.EDT_MS_DiamStore);
                };

                DTRoot.ROOT.ShowMessage(
                   EMessageBoxType.EMBT_Cancel,
                   ("钻石不足,是否前往充值"),
                   (""),
                   0f
                   )
               .SetConfirmCallbackFunc(OKCallBack);
                ;
            }
        }

        // Reached after success, shortage or any other code. The next OnEnable fetches the order
        // again anyway.
        CloseDialog();
    }

    public void OpenDTMain()
    {
        if (Mod_SE_ReturnBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBt);
        }

        CloseDialog();
    }

    public void UpShowingInfo(ExchangeOrder _Order)
    {
        if (_Order != null)
        {
            if (OKButton != null)
            {
                // Exact equality: 3/3 disables the button, while 2/3 leaves it usable.
                if (_Order.MaxTime == _Order.CurTime)
                {
                  
                    OKButton.interactable = false;
                }
                else
                {
                    OKButton.interactable = true;
                }
            }

            if (TxDiamCount != null)
            {
                TxDiamCount.text = _Order.NeedDiamond.ToString();
            }
            if (TxCoinCount != null)
            {
                TxCoinCount.text = _Order.ExChangeCount.ToString();
            }
            if (Title != null)
            {
                // With TitleContent empty and the order at 2 of 5, the title reads "2/5".
                Title.text = TitleContent + _Order.CurTime + "/" + _Order.MaxTime;
            }
        }
    }
}
