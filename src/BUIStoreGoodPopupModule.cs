/*
 * Runs the purchase quantity popup of the store window. DTStore opens it with
 * BUISOpenGetGoodPopup, carrying the shop type and the chosen item. The count field is reset to 1,
 * and each edit recomputes the count and the cost. The close and confirm buttons call back through
 * OnComponentCall, and both scale the panel down. Confirm then reports a non-zero count to the
 * parent window with BUISReturnShopingCost.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class BUIStoreGoodPopupModule : BUIBaseModule
{
    public GameObject ParentPanel;


    public Image CurrencyIcon;


    public InputField ShopingCountInputFiled;

    public Text ShopingCostShowText;


    /// <summary>
    /// Last computed total price, UnitPrice times CurCount, or -1 when no item is set.
    /// </summary>
    private int CurCost = 0;
    /// <summary>
    /// Quantity parsed from the input field; it is 0 when the field is empty or not a number.
    /// </summary>
    private int CurCount = 0;

    public IShopItemData CurShopData;
    public BShopType CurShopType;

    public float ScaleTime = 0.3f;

    public ICSoundEFF Mod_Sound_Sure = null;
    public ICSoundEFF Mod_Sound_Close = null;

    protected override void Awake()
    {
        base.Awake();

        // Falls back to the DTStore ancestor, the window that later receives
        // BUISReturnShopingCost.
        if (m_ParentWindow == null)
        {
            m_ParentWindow = GetComponentInParent<DTStore>();
        }

        if (ShopingCountInputFiled != null)
        {
            ShopingCountInputFiled.onEndEdit.AddListener(InputEndEvent);
            ShopingCountInputFiled.onValueChanged.AddListener(InputChangeEvent);

            // Three characters cap a typed count at 999.
            ShopingCountInputFiled.characterLimit = 3;
            ShopingCountInputFiled.keyboardType = TouchScreenKeyboardType.NumberPad;

        }
    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        // The popup starts hidden until the open message arrives.
        CloseUIModule();
    }


    /// <summary>
    /// 初始化商品选购框的数据
    /// </summary>
    public void InitGoodPopupData()
    {
        // Each opening starts from a count of 1, so the cost text shows the price of one unit.
        DealWithInputFiled("1");
       
        if (CurrencyIcon != null)
        {
            // Reads CurShopData.CurrencyType, so an item must be set before this runs. The icon is
            // the item whose id is CurrencyType times 1000.
            BResourcesManager.GetCloneRes("Icon", BBase.DEPOT.GetItemInfoById(CurShopData.CurrencyType * 1000).res, (_Data) =>
            {
                Sprite icon = _Data.GetRes<Sprite>();
                if (icon != null)
                {
                    CurrencyIcon.sprite = icon;
                }

            }
                                             );
        }
    }

    public override void CallModuleDo(string _Msg, int _HParam, int _LParam, object _Data)
    {
        base.CallModuleDo(_Msg, _HParam, _LParam, _Data);

        switch (_HParam)
        {
            case BUIStoreMessageDef.BUISOpenGetGoodPopup:
                {

                    // The low parameter carries the shop type as an int. Data of another type
                    // keeps the earlier CurShopData.
                    CurShopType = (BShopType)_LParam;

                    if (_Data is IShopItemData)
                    {
                        CurShopData = (IShopItemData)_Data;
                    }

                    InitGoodPopupData();

                    OpenPlaneAnim(delegate { });
                    break;
                }
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        {
            // Both buttons send the same empty message, so only the sender's type picks the
            // action.
            if (_Who is BUIStoreGoodPopupCloseButton)
            {
                OnCloseClick();
            }else if (_Who is BUIStoreGoodPopupReceiveButton)
            {
                OnSureClick();
            }
        }
    }

    public void OpenPlaneAnim(UnityAction _Action = null)
    {
        OpenUIModule();
        // Scale is set to zero first, so each opening grows from nothing to full size over
        // ScaleTime seconds with an overshooting ease.
        this.transform.localScale = Vector3.zero;

        this.transform.DOScale(Vector3.one, ScaleTime).SetEase(Ease.InOutBack).OnComplete(delegate
        {
            if (_Action != null)
            {
                _Action();
            }
        });
    }

    public void ClosePlaneAnim(UnityAction _Action = null)
    {
        this.transform.localScale = Vector3.one;
        this.transform.DOScale(Vector3.zero, ScaleTime).OnComplete(delegate
        {
            // The field is cleared only after the shrink finishes, so the old count stays visible
            // during the animation.
            if (ShopingCountInputFiled != null)
            {
                ShopingCountInputFiled.text = string.Empty;
            }
            CloseUIModule();
            if (_Action != null)
            {
                _Action();
            }
        });
    }

    public override void OpenUIModule()
    {
        if (MaskPlane != null)
        {
            // The mask becomes a raycast target before opening, so clicks behind the popup are
            // blocked while it shows. CloseUIModule turns this off again.
            MaskPlane.raycastTarget = true;
        }
        base.OpenUIModule();
    }

    public override void CloseUIModule()
    {
        base.CloseUIModule();
        if (MaskPlane != null)
        {
            MaskPlane.raycastTarget = false;
        }
    }

    /// <summary>
    /// 点击购买确认按钮
    /// </summary>
    public void OnSureClick()
    {

        // The count is copied before closing, so the value sent is the one on screen at confirm,
        // whatever the close completion does to the input field. A count of 0 closes without
        // reporting anything.
        int tmpCount = CurCount;
        ClosePlaneAnim(delegate 
         {
          if (tmpCount > 0)
          {
                   // The low parameter carries the count, which DTStore passes to the shop
                   // manager's CheckCanBuy and Buy.
                   m_ParentWindow.OnModuleCall(this, string.Empty, BUIStoreMessageDef.BUISReturnShopingCost, tmpCount, CurShopData);
          }
       });
        Debug.LogWarning("---<SureClick>---");
    }

    /// <summary>
    /// 点击购买关闭按钮
    /// </summary>
    public void OnCloseClick()
    {
        if (Mod_Sound_Close != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_Sound_Close);

        }

        ClosePlaneAnim(delegate { });
    }

    /// <summary>
    /// 当内容有改变的时候
    /// </summary>
    /// <param name="_changeValue"></param>
    public void InputChangeEvent(string _changeValue)
    {

        DealWithInputFiled(_changeValue);
        

        Debug.LogWarning("---<InputChangeEvent>---");
    }

    /// <summary>
    /// 只有结束编辑的时候
    /// </summary>
    /// <param name="_endValue"></param>
    public void InputEndEvent(string _endValue)
    {
        Debug.LogWarning("---<InputEndEvent>---");
    }



    private void DealWithInputFiled(string _text)
    {
        string tmpText = _text;
        // Leading zeros and minus signs are stripped, so "-05" becomes "5" and "000" becomes an
        // empty field with a count of 0.
        while (tmpText.Length > 0
            && (tmpText[0] == '0'
            || tmpText[0] == '-'))
        {
            tmpText = tmpText.Remove(0, 1);
        }

        if (ShopingCountInputFiled != null)
        {
            ShopingCountInputFiled.text = tmpText;
        }
        if (!string.IsNullOrEmpty(tmpText))
        {
            // A failed parse leaves CurCount at 0, because TryParse writes its out value in every
            // case.
            int.TryParse(tmpText, out CurCount);
        }
        else
        {
            CurCount = 0;
        }


        //展示给玩家购买花费要几个Buy
        if (CurShopData != null)
        {
            CurCost = CurShopData.UnitPrice * CurCount;
        }
        else
        {
            CurCost = -1;
        }

        if (ShopingCostShowText != null
            && CurShopData != null)
        {
            // A zero count shows the unit price per item instead of a total. For example, price 50
            // with count 3 shows "150", and with count 0 it shows "50 / 1".
            if (CurCount != 0)
            {
                ShopingCostShowText.text = string.Format("{0}", CurCost);
            }
            else
            {
                ShopingCostShowText.text = string.Format("{0} / 1", CurShopData.UnitPrice);
            }

        }
    }
}
