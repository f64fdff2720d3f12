/*
 * Shows the selected role's picture and attribute panels and starts role unlocking. At init it
 * gathers the BUIHangarRoleAttributeCom children. An hmtUpPlaneShow message stores the four data
 * objects, shows the unlock button only when no owned role is given, loads the role image and
 * passes the same data to every gathered panel. Success messages play the unlock or enhance
 * particles, and the unlock click asks the window to open the pay confirmation.
 */
using System.Collections.Generic;
using System.Linq;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;

public class BUIHangarShowRoleModule : BUIBaseModule
{
    //角色图片
    public Image RoleImg;

    public Button UnlockBtn;

    public ParticleSystem UnlockParSys;
    public ParticleSystem EnhanceSuccessParSys;

    public ICSoundEFF  Mod_SE_NormalBt;

    //角色属性展示
    List<BUIHangarRoleAttributeCom> mRoleAttriComList;

    BHRole mRole;
    BMyRole mMyRole;
    BHFighter mFighter;
    BMyFighter mMyFighter;

    #region MonoBehaviour
    protected override void Awake()
    {
        base.Awake();
    }
    #endregion

    #region BUIBaseMoudle
    //此方法用来模块初始化
    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);


        // Only children active at this moment are found, so panels activated later receive no show
        // messages.
        BUIHangarRoleAttributeCom[] mRoleAttriComs = GetComponentsInChildren<BUIHangarRoleAttributeCom>();

        if (mRoleAttriComList == null)
        {
            mRoleAttriComList = new List<BUIHangarRoleAttributeCom>();
        }
        mRoleAttriComList.AddRange(mRoleAttriComs);
    }

    //调用模块方法
    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        // Base handling runs first, then the local switch.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }

    //组件模块方法
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        // Messages from the panels, such as hmtReqEnhanceRole, are handled here and then passed on
        // to the window.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);

        //当外挂组件信息向上层父级窗口传递时调用，这里主要用于模块间调用
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }


    //处理信息
    void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // The high parameter carries the message type; other types are ignored.
        UIHangarData.HangarMsgType MsgType = (UIHangarData.HangarMsgType)_HParam;
        switch (MsgType)
        {
            case UIHangarData.HangarMsgType.hmtUpPlaneShow:
                UpPlaneShowMsg(_Data);
                break;
            // Success messages only play particles; the panels are not refreshed here.
            case UIHangarData.HangarMsgType.hmtRoleUnlockSuccess:
                {
                    if (UnlockParSys != null)
                    {
                        UnlockParSys.Play();
                    }
                }
                break;
            case UIHangarData.HangarMsgType.hmtRoleEnhanceSuccess:
                {
                    if (EnhanceSuccessParSys != null)
                    {
                        EnhanceSuccessParSys.Play();
                    }
                }
                break;
        }
    }

    //战机外观展示信息
    void UpPlaneShowMsg(object[] _Data)
    {
        if (_Data == null)
        {
            return;
        }

        mRole = _Data[0] as BHRole;
        mMyRole = _Data[1] as BMyRole;
        mFighter = _Data[2] as BHFighter;
        mMyFighter = _Data[3] as BMyFighter;

        // Visible only while the role is not owned.
        if (UnlockBtn != null) { UnlockBtn.gameObject.SetActive(mMyRole == null); }

        if (mRole != null)
        {
            // The image arrives asynchronously, and RoleImg is set in the callback only when a
            // sprite was loaded.
            BResourcesManager.GetCloneRes("Image", mRole.res, (_ResData) =>
            {
                Sprite mRoleSp = _ResData.GetRes<Sprite>();
                if (mRoleSp != null && RoleImg != null)
                {
                    RoleImg.sprite = mRoleSp;
                }
            });
        }

        if (mRoleAttriComList != null)
        {
            foreach (BUIHangarRoleAttributeCom mRoleAttriCom in mRoleAttriComList)
            {
                if (mRoleAttriCom.gameObject == null)
                {
                    continue;
                }
                // Each panel gets the untouched data array and picks out its own entries.
                mRoleAttriCom.CallComponentDo(string.Empty, (int)UIHangarData.HangarMsgType.hmtUpPlaneShow, 0, _Data);
            }
        }
    }
    #endregion

    #region Button Event
    public void OnClickUnlockRole()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        //解锁角色

        //确认支付
        List<object> mUnLockData = new List<object>();
        // Same order in which UpPlaneShowMsg and BUIConfirmPayModule read the array: role, owned
        // role, fighter, owned fighter.
        mUnLockData.Add(mRole);
        mUnLockData.Add(mMyRole);
        mUnLockData.Add(mFighter);
        mUnLockData.Add(mMyFighter);
        // Unlock type 0 opens the confirmation with the PIECES2 state and type 99 with DIAMOND2.
        // Any other type opens nothing, though the sound has already played.
        if (mRole.unlocktype == 0)
        {
            if (m_ParentWindow != null)
            {
                // The message string becomes the description when BUIConfirmPayModule handles
                // hmtConfirmPayModOpen, and the low parameter becomes its action kind.
                m_ParentWindow.OnUIModuleCall(this,
                                              "角色解锁所需花费",
                                              (int)UIHangarData.HangarMsgType.hmtConfirmPayModOpen,
                                              (int)UIHangarData.PayState.PIECES2,
                                              mUnLockData.ToArray());
            }
        }
        else if(mRole.unlocktype == 99)
        {
            if (m_ParentWindow != null)
            {
                m_ParentWindow.OnUIModuleCall(this,
                                              "角色解锁所需花费",
                                              (int)UIHangarData.HangarMsgType.hmtConfirmPayModOpen,
                                              (int)UIHangarData.PayState.DIAMOND2,
                                              mUnLockData.ToArray());
            }
        }
    }
    #endregion
}
