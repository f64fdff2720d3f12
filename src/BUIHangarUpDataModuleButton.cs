/*
 * Button components for the hangar. The attack, break, defense and trudge buttons only pass clicks
 * and messages on to BUIBaseButtonComponent, while BUIHangerFightStateCom keeps the sortie state.
 * That state takes one of three shapes (waiting, locked or fought), set from the fighter pair that
 * BUIHangarShowPlaneModule sends with hmtFightedState. A click moves it to fought before telling
 * the parent module with hmtGoFighte.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// 攻击强化按钮
/// </summary>
public class BUIHangarUpAttBtn : BUIBaseButtonComponent
{
    /// <summary>
    /// 当前等级
    /// </summary>
    public Text TxCurLevel;
    /// <summary>
    /// 强化后属性
    /// </summary>
    public Button AttBtn;
    #region Sound
    /// <summary>
    /// 按钮点击音效
    /// </summary>
    public ICSoundEFF Mod_SE_NormalBt;
    #endregion

    protected override void OnClick()
    {
        base.OnClick();
    }

    /// <summary>
    /// Adds nothing to the base handling; the break, defense and trudge buttons below do the same.
    /// </summary>
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}

/// <summary>
/// 飞机突破按钮
/// </summary>
public class BUIHangarUpBreakthroughBtn : BUIBaseButtonComponent
{
    #region Sound
    /// <summary>
    /// 按钮点击音效
    /// </summary>
    public ICSoundEFF Mod_SE_NormalBt;
    #endregion

    protected override void OnClick()
    {
        base.OnClick();
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}

/// <summary>
/// 防御强化按钮
/// </summary>
public class BUIHangarUpDefBtn : BUIBaseButtonComponent
{
    /// <summary>
    /// 当前等级
    /// </summary>
    public Text TxCurLevel;
    #region Sound
    /// <summary>
    /// 按钮点击音效
    /// </summary>
    public ICSoundEFF Mod_SE_NormalBt;
    #endregion

    protected override void OnClick()
    {
        base.OnClick();
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}

/// <summary>
/// 跑步强化按钮
/// </summary>
public class BUIHangarUpTrudgeBtn : BUIBaseButtonComponent
{
    /// <summary>
    /// 当前等级
    /// </summary>
    public Text TxCurLevel;
    #region Sound
    /// <summary>
    /// 按钮点击音效
    /// </summary>
    public ICSoundEFF Mod_SE_NormalBt;
    #endregion

    protected override void OnClick()
    {
        base.OnClick();
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}

/// <summary>
/// 设置出击
/// </summary>
public class BUIHangerFightStateCom : BUIBaseButtonComponent
{
    /// <summary>
    /// 按下音效
    /// </summary>
    public ICSoundEFF Mod_SE_NormalBt;
    /// <summary>
    /// 没有解锁
    /// </summary>
    public GameObject LockText;
    /// <summary>
    /// 已经出击
    /// </summary>
    public GameObject HaveFighted;

    protected override void OnClick()
    {
        base.OnClick();
        // A click goes through the base handling first, then sets the sortie state locally.
        OnClickSetFighting();
    }


    /// <summary>
    /// 出击
    /// </summary>
    public void OnClickSetFighting()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        // The state is switched to fought before the parent is told, so the view changes even if
        // no parent module is set; when the parent is BUIHangarShowPlaneModule, hmtGoFighte is
        // passed on to its window.
        FightedState();
        if (m_ParentModule != null)
        {
            m_ParentModule.OnComponentCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtGoFighte, 0, null);
        }
    }

    /// <summary>
    /// 解锁没有出击
    /// </summary>
    public void WaitFightState()
    {
        // Waiting: this object is shown with both flags off.
        this.gameObject.SetActive(true);

        if (LockText != null)
        {
            LockText.SetActive(false);
        }
        if (HaveFighted != null)
        {
            HaveFighted.SetActive(false);
        }
    }

    /// <summary>
    /// 没有解锁
    /// </summary>
    public void LockState()
    {
        // Locked and fought both hide this object; LockText and HaveFighted can only appear then
        // if they are not its children, since an inactive parent hides its children.
        this.gameObject.SetActive(false);

        if (LockText != null)
        {
            LockText.SetActive(true);
        }
        if (HaveFighted != null)
        {
            HaveFighted.SetActive(false);
        }
    }

    /// <summary>
    /// 已经出击
    /// </summary>
    public void FightedState()
    {
        this.gameObject.SetActive(false);

        if (LockText != null)
        {
            LockText.SetActive(false);
        }
        if (HaveFighted != null)
        {
            HaveFighted.SetActive(true);
        }
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        // Unlike the plain buttons, base handling runs before the switch here.
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
        UIHangarData.HangarMsgType MsgType = (UIHangarData.HangarMsgType)_HParam;
        switch (MsgType)
        {
            case UIHangarData.HangarMsgType.hmtFightedState:
                // Only an exactly two-entry array of fighter then my-fighter is used; any other
                // shape leaves the state unchanged.
                if (_Data != null && _Data.Length == 2)
                {
                    BHFighter mFighter = _Data[0] as BHFighter;
                    BMyFighter mMyFighter = _Data[1] as BMyFighter;
                    // No my-fighter means the plane is not owned and shows the locked state; an
                    // owned one is fought when it is the same object as the current role's
                    // NowFighter, else waiting.
                    if (mMyFighter != null)
                    {
                        // 已经出击
                        if(mMyFighter == BBase.MY.NowMyRole.NowFighter)
                        {
                            FightedState();
                        }
                        // 没有出击
                        else
                        {
                            WaitFightState();
                        }
                    }
                    else
                    {
                        LockState();
                    }
                }
                break;
        }
    }
}
