/*
 * Low-fuel prompt for the unlimited level. Its InitBaseMoudle closes it immediately, so it starts
 * hidden. CallUIModuleDo reads HParam as an UnlimitedLevelMsgType: lack-fuel-open shows it,
 * lack-fuel-close hides it, and other values are ignored. Component calls with HParam 302 close
 * it, and every component call is then passed to the parent window. Open and close also switch the
 * mask's raycastTarget, so the mask blocks input only while the prompt is up.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIUnlimitedLevelLackFuelModule : BUIBaseModule
{

    #region 公开变量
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
        // The cast is not range-checked; only the two lack-fuel values do anything here.
        UIUnlimitedLevelData.UnlimitedLevelMsgType Msg = (UIUnlimitedLevelData.UnlimitedLevelMsgType)_HParam;
        switch (Msg)
        {
            case UIUnlimitedLevelData.UnlimitedLevelMsgType.umtLackFuelClose:
                CloseUIModule();
                break;
            case UIUnlimitedLevelData.UnlimitedLevelMsgType.umtLackFuelOpen:
                {
                    OpenUIModule();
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
        // The close happens before the forward, and the parent window still receives this call.
        if (_HParam == 302)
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
        if (MaskPlane != null)
        {
            // Raycasts are turned off before the base close, so the mask stops catching clicks as
            // the prompt hides.
            MaskPlane.raycastTarget = false;
        }
        base.CloseUIModule();
    }
    public override void OpenUIModule()
    {
        if (MaskPlane != null)
        {
            // Raycasts are turned on before the base open, so input behind the prompt is blocked
            // while it appears.
            MaskPlane.raycastTarget = true;
        }
        base.OpenUIModule();
    }
    #endregion 子类实现

    #region 按钮事件
    /// <summary>
    /// The prompt closes before the fuel store opens, so it is not left up behind the store.
    /// </summary>
    public void OnClickYesBtn()
    {
        CloseUIModule();
        DTRoot.OPEN(EDTWindowType.EDL_MS_FuelStore);
    }

    /// <summary>
    /// Just dismisses the prompt, with no window change.
    /// </summary>
    public void OnClickNoBtn()
    {
        CloseUIModule();
    }
    #endregion 按钮事件
}
