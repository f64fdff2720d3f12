/*
 * Shows one VIP page, which the VIP info module creates and fills with a VIP level and a gift id.
 * RefreshVipGiftData reads the gift state for VipLevel and sets the buy button and the bought
 * marker to one of three looks: locked, buyable or bought. A buy click attempts the purchase. On
 * success the item refreshes itself. Otherwise it reports to its parent module: code 201 with a
 * message text when the VIP level is too low or the gift is already bought, and code 101 with an
 * empty message when diamonds are lacking.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIVIPInformItemCom : BUIBaseComponent
{
    [HideInInspector]
    public int VipLevel;

    [HideInInspector]
    public int VipGiftId;

    public Text VIPTitleTex;
    public Text VIPDescTex;
    public Image VIPGiftIconImg;
    public Text VIPGiftTipTex;
    public Text VIPGiftCostTex;
    public GameObject HaveBoughtObj;
    public Button BuyBtn;

    public ICSoundEFF Mod_SE_NormalBtn;

    void Awake()
    {
    }

    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data = null)
    {
        base.OnInit(_ParentModule, _Data);
    }

    public override void CallComponentDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }

    /// <summary>
    /// 刷新VIP礼包状态数据
    /// </summary>
    public void RefreshVipGiftData()
    {
        // If no gift data exists for the level, the item is shown as locked.
        VipGiftData tmpVipGiftData = BBase.MY.GetVipGiftDataByVipLevel(VipLevel);
        if (tmpVipGiftData != null)
        {
            // A state value not listed here leaves the button and the marker unchanged.
            switch (tmpVipGiftData.State)
            {
                case VipGiftState.vrsLock:
                    LockState();
                    break;
                case VipGiftState.vrsUnlock:
                    UnlockState();
                    break;
                case VipGiftState.vrsHaveBought:
                    HaveReceived();
                    break;
            }
        }
        else//无数据则加锁
        {
            LockState();
        }
    }

    #region 按钮触发
    public void OnClickBuyBtn()
    {
        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }
        
        // BuyVipGift decides the outcome. Result values not listed here do nothing apart from the
        // sound.
        BuyResultType tmpBuyResultType = BBase.MY.BuyVipGift(VipLevel);
        switch (tmpBuyResultType)
        {
            case BuyResultType.brtDataError:
                Debug.LogWarning("DataError");
                break;
            case BuyResultType.brtNoCondition:
                if (m_ParentModule != null)
                {
                    // The message text travels upward, and the parent module forwards it unchanged
                    // to the window.
                    m_ParentModule.OnComponentCall(this, "当前VIP等级不足", 201);
                }
                break;
            case BuyResultType.brtHadOwned:
                if (m_ParentModule != null)
                {
                    m_ParentModule.OnComponentCall(this, "该礼包已经购买", 201);
                }
                break;
            case BuyResultType.brtNoEnoughDiam:
                if (m_ParentModule != null)
                {
                    m_ParentModule.OnComponentCall(this, string.Empty, 101); 
                }
                break;
            case BuyResultType.brtSuccess:
                // Re-reads the state after a purchase, so a gift that is now bought switches to
                // the bought look.
                RefreshVipGiftData();
                break;
        }
    }
    #endregion

    /// <summary>
    /// In the locked look the button stays visible but cannot be pressed, and the bought marker is
    /// hidden.
    /// </summary>
    private void LockState()
    {
        if (BuyBtn != null)
        {
            BuyBtn.gameObject.SetActive(true);
            BuyBtn.interactable = false;
        }

        if (HaveBoughtObj != null)
        {
            HaveBoughtObj.SetActive(false);
        }
    }

    /// <summary>
    /// In the buyable look the button is visible and can be pressed.
    /// </summary>
    private void UnlockState()
    {
        if (BuyBtn != null)
        {
            BuyBtn.gameObject.SetActive(true);
            BuyBtn.interactable = true;
        }

        if (HaveBoughtObj != null)
        {
            HaveBoughtObj.SetActive(false);
        }
    }

    /// <summary>
    /// In the bought look the button is hidden and the marker is shown.
    /// </summary>
    private void HaveReceived()
    {
        if (BuyBtn != null)
        {
            BuyBtn.gameObject.SetActive(false);
            BuyBtn.interactable = false;
        }

        if (HaveBoughtObj != null)
        {
            HaveBoughtObj.SetActive(true);
        }
    }
}
