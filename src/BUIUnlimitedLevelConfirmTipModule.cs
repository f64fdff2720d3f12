/*
 * Confirmation tip module for the unlimited level. Its InitBaseMoudle closes it immediately, so it
 * starts hidden. CallUIModuleDo reads HParam as an UnlimitedLevelMsgType: confirm-open shows the
 * module and puts _Msg in TipTex, confirm-close hides it, and any other value does nothing.
 * Component calls with HParam 202 close the module, and every component call is then passed to the
 * parent window with this module as the sender. Opening and closing also switch the mask's
 * raycastTarget, so the mask catches clicks only while the tip is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIUnlimitedLevelConfirmTipModule : BUIBaseModule
{

    #region 公开变量
    public Text TipTex;
    #endregion 公开变量

    #region 私有变量
    #endregion 私有变量

    #region 保护方法
    protected override void Awake()
    {
        base.Awake();
    }
    #endregion 保护方法

    #region 公开方法
    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="_ParentWindow">界面</param>
    /// <param name="_Data">数据</param>
    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        CloseModuleImmediate();
    }

    /// <summary>
    /// 由其它模块调用
    /// </summary>
    /// <param name="_Msg">由自己定义的</param>
    /// <param name="_HParam">H参数 使用被切分为枚举</param>
    /// <param name="_LParam">L参数 </param>
    /// <param name="_Data">数据类型,结构,引用</param>
    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        // The cast is not range-checked; an HParam that matches neither case falls through the
        // switch untouched.
        UIUnlimitedLevelData.UnlimitedLevelMsgType Msg = (UIUnlimitedLevelData.UnlimitedLevelMsgType)_HParam;
        switch (Msg)
        {
            case UIUnlimitedLevelData.UnlimitedLevelMsgType.umtConfirmClose:
                CloseUIModule();
                break;
            case UIUnlimitedLevelData.UnlimitedLevelMsgType.umtConfirmOpen:
                {
                    OpenUIModule();
                    if (TipTex != null)
                    {
                        // The text is set after opening, and only when TipTex is assigned;
                        // otherwise the message is dropped.
                        TipTex.text = _Msg;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 由该界面下的组件进行调用
    /// </summary>
    /// <param name="_Who">调用对象</param>
    /// <param name="_Msg">由自己定义的</param>
    /// <param name="_HParam">H参数</param>
    /// <param name="_LParam">L参数</param>
    /// <param name="_Data">数据类型,结构,引用</param>
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        // The close happens before the forward, so the parent window is told after the module has
        // already started closing.
        if (_HParam == 202)
        {
            CloseUIModule();
        }
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }
    #endregion 公开方法

    #region 私有方法
    protected void Start()
    {

    }
    #endregion 私有方法

    #region 子类实现
    public override void CloseUIModule()
    {
        // The mask stops taking raycasts before the base close runs, so clicks pass through it as
        // the module hides.
        if (MaskPlane != null)
        {
            MaskPlane.raycastTarget = false;
        }
        base.CloseUIModule();
    }
    public override void OpenUIModule()
    {
        // Raycasts are turned on before the base open, so input behind the tip is blocked from the
        // start of the opening.
        if (MaskPlane != null)
        {
            MaskPlane.raycastTarget = true;
        }
        base.OpenUIModule();
    }
    #endregion 子类实现

    #region 按钮事件
    /// <summary>
    /// Only closes the tip; nothing is sent to the parent window.
    /// </summary>
    public void OnClickConfirmBtn()
    {
        CloseUIModule();
    }

    #endregion 按钮事件
}
