/*
 * Level settlement score module; Awake, init and message overrides only call BUIBaseModule, so it
 * behaves as the base class and Start is empty.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;

/// <summary>
/// 关卡结算分数UI
/// </summary>
public class BUISettleScoreMod : BUIBaseModule {

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Forwarding keeps the base module's own Awake setup.
    /// </summary>
    protected override void Awake()
    {
        base.Awake(); 
    }

    #region UI通用接口
    /// <summary>
    /// 初始化Base Module
    /// </summary>
    /// <param name="_ParentWindow"></param>
    /// <param name="_Data"></param>
    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }

    /// <summary>
    /// Module messages and component calls are handled only by the base class.
    /// </summary>
    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }

    //当组件被按下
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }
    #endregion
}
