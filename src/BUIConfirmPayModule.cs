/*
 * Shows a pay confirmation for a hangar action and sends the matching request once the player
 * confirms. The module starts hidden. An hmtConfirmPayModOpen message, arriving through
 * CallUIModuleDo or OnComponentCall, opens it, sets the description, stores the action kind from
 * the low parameter in mState and reads the role and fighter data to list the costs. Item costs
 * appear as cloned prefab entries under ContentRt, while cash prices are appended to the
 * description text instead. OnClickConfirm turns mState into a request message for the parent
 * window and closes the module either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;

public class BUIConfirmPayModule : BUIBaseModule
{
    //消费提示
    public Text DescTx;
    //资源预制件
    public BUIHangarCostItem Mod_ItemPrefab;
    //预制件存放区域
    public Transform ContentRt;
    //消费资源列表
    List<BUIHangarCostItem> mRewardItemList;
    /// <summary>
    /// Action kind taken from the opening message's low parameter. Both UpPlaneShowMsg and
    /// OnClickConfirm read it, so it keeps its value until the next open.
    /// </summary>
    int mState;

    #region ShowData
    BHRole mRole = null;
    BMyRole mMyRole = null;
    BHFighter mFighter = null;
    BMyFighter mMyFighter = null;
    #endregion

    #region MonoBehaviour
    // Use this for initialization
    protected void Start()
    {

    }
    #endregion

    #region BUIBaseMoudle
    //此方法用来模块初始化
    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        // Hidden at once, so the dialog only appears when an open message arrives.
        CloseModuleImmediate();
    }

    //组件模块方法
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        // Handled here first, then passed up so the window also sees the message.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);

        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    //调用模块方法
    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // Handled here before the base module runs its own handling.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

    }

    //处理信息
    void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        DealWith(_Msg, _HParam, _LParam, _Data);
    }

    //窗口关闭
    public override void CloseUIModule()
    {
        if (MaskPlane != null)
        {
            // The mask behind the dialog is turned off with it and turned back on in OpenUIModule.
            MaskPlane.enabled = false;
        }
        base.CloseUIModule();
    }

    //窗口打开
    public override void OpenUIModule()
    {
        if (MaskPlane != null)
        {
            MaskPlane.enabled = true;
        }
        base.OpenUIModule();
    }

    //具体处理信息
    public void DealWith(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        UIHangarData.HangarMsgType MsgType = (UIHangarData.HangarMsgType)_HParam;
        switch (MsgType)
        {
            case UIHangarData.HangarMsgType.hmtConfirmPayModOpen:
                // The order of these steps matters. The description is set before UpPlaneShowMsg
                // may append a price to it, and mState must be set before UpPlaneShowMsg switches
                // on it. Other message types are ignored.
                OpenUIModule();
                if (DescTx != null)
                {
                    DescTx.text = _Msg;
                }
                mState = _LParam;
                UpPlaneShowMsg(_Data);
                break;
        }
    }
    #endregion

    //战机外观展示信息
    void UpPlaneShowMsg(object[] _Data)
    {
        if (_Data == null)
        {
            return;
        }

        if (ContentRt == null && Mod_ItemPrefab == null)
        {
            return;
        }

        // Expects at least four entries in the order role, owned role, fighter, owned fighter. A
        // wrong type in a slot yields null rather than an error.
        mRole = _Data[0] as BHRole;
        mMyRole = _Data[1] as BMyRole;
        mFighter = _Data[2] as BHFighter;
        mMyFighter = _Data[3] as BMyFighter;

        // Kinds 1, 2 and 4 list item costs. Kinds 3, 5 and 6 clear the list and put a cash price
        // into the text. A null source object leaves the previous list in place.
        switch (mState)
        {
                //战机突破
            case 1:
                if (mMyFighter != null)
                {
                    // 战机突破消费
                    InitCostItemList(mMyFighter.FighterBreakCost);
                }
                break;
                //战机装备
            case 2:
                if (mFighter != null)
                {
                    BDItemGroup FighterSpend = BDItemGroup.CreateFromStr(mFighter.spend);
                    InitCostItemList(FighterSpend);
                }
                break;
                //战机进阶
            case 3:
                if (mMyFighter != null)
                {
                    int PayCost = mMyFighter.UltraEnhanceRMBCost;
                    if (DescTx != null)
                    {
                        // Appends to the description set in DealWith, so a cost of 30 gives the
                        // original text followed by 人民币30元.
                        DescTx.text += string.Format("人民币{0}元", PayCost.ToString());
                    }
                    InitCostItemList(null);
                }
                break;
                //碎片解锁角色
            case 4:
                if (mRole != null)
                {
                    BDItemGroup UnlockRoleSpend = BDItemGroup.CreateFromStr(mRole.spend);
                    InitCostItemList(UnlockRoleSpend);
                }
                break;
                //Rmb解锁战机
            case 5:
                {
                    BDItemGroup PayFighterSpend = BDItemGroup.CreateFromStr(mFighter.spend);
                    if (PayFighterSpend != null)
                    {
                       // The price is the count of item id 99 in the fighter's spend list.
                       int PayCost = PayFighterSpend.GetItemCount(99);
                        if (DescTx != null)
                        {
                            DescTx.text += string.Format("人民币{0}元", PayCost.ToString());
                        }
                        InitCostItemList(null);
                    }
                }
                break;
                //Rmb解锁角色
            case 6:
                {
                    BDItemGroup PayRoleSpend = BDItemGroup.CreateFromStr(mRole.spend);
                    if (PayRoleSpend != null)
                    {
                        int PayCost = PayRoleSpend.GetItemCount(99);
                        if (DescTx != null)
                        {
                            DescTx.text += string.Format("人民币{0}元", PayCost.ToString());
                        }
                        InitCostItemList(null);
                    }
                }
                break;
        }
    }

    #region Button Event
    public void OnClickConfirm()
    {
        if (m_ParentWindow != null)
        {
            switch (mState)
            {
                case 1:
                    // Each kind maps to one request. Kind 5 reuses the equip request of kind 2,
                    // and kind 6 reuses the unlock request of kind 4. Any other value sends
                    // nothing.
                    m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtUpPlaneBreakReq, 0, null);
                    break;
                case 2:
                    m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtUpPlaneEquipReq, 0, null);
                    break;
                case 3:
                    m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtReqPurchaseForEnhanceFighter, 0, null);
                    break;
                case 4:
                    m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtUpRoleUnLockReq, 0, null);
                    break;
                case 5:
                    m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtUpPlaneEquipReq, 0, null);
                    break;
                case 6:
                    m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtUpRoleUnLockReq, 0, null);
                    break;
            }
        }
        // Closes whether or not a request was sent.
        CloseUIModule();
    }

    public void OnClickCancel()
    {
        CloseUIModule();
    }
    #endregion

    // 设置列表
    private void InitCostItemList(BDItemGroup _ItemGroup)
    {
        // Rebuilds the cost entries. Earlier clones are destroyed first, so each call starts from
        // an empty list.
        if(mRewardItemList == null)
        {
            mRewardItemList = new List<BUIHangarCostItem>();
        }

        if (mRewardItemList.Count > 0)
        {
            foreach(BUIHangarCostItem item in mRewardItemList)
            {
                GameObject.Destroy(item.gameObject);
            }
            mRewardItemList.Clear();
        }

        // A null group, used for cash prices, leaves the list empty.
        if (_ItemGroup == null)
        {
            return;
        }

        foreach (BDItemData itemData in _ItemGroup.AsArry)
        {
            if (itemData == null)
            {
                continue;
            }
            // Makes one clone per non-null item. InitItem receives ContentRt as the parent plus
            // the item id and count, for example id 5 with count 3.
            BUIHangarCostItem item = GameObject.Instantiate<BUIHangarCostItem>(Mod_ItemPrefab);

            if (item != null)
            {
                item.InitItem(ContentRt, itemData.ID, itemData.Count);
                mRewardItemList.Add(item);
            }
        }
    }
}
