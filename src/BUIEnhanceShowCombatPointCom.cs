/*
 * Shows a combat point number with its title on the enhance screen. Opening and closing toggle
 * both parts along with the base component state, and ShowCombatPoint hands the value to the
 * number text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIEnhanceShowCombatPointCom : BUIBaseComponent {

    //战力数值组件（属性标签 + 属性值）
    public GameObject TitleGo;

    //战力文本数值战力跳动
    public BUIRockNum_Text CombatPointTx;
	
    void Start()
    {

    }

    #region BUIBaseComponent
    //初始化
    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);
    }

    //调用组件方法
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
    #endregion

    //展示战力

    public void ShowCombatPoint(int _CombatPoint)
    {
        if (CombatPointTx != null)
        {
            // The value only goes through Num. The title is left untouched and the component is
            // not opened here.
            CombatPointTx.Num = _CombatPoint;
        }
    }

    //展示战力控件
    public void OpenCombatPointCom()
    {
        if (TitleGo != null)
        {
            TitleGo.SetActive(true);
        }
        if (CombatPointTx != null)
        {
            CombatPointTx.gameObject.SetActive(true);
        }
        OpenComponent();
    }

    //关闭战力控件
    public void CloseCombatPointCom()
    {
        if (TitleGo != null)
        {
            TitleGo.SetActive(false);
        }
        if (CombatPointTx != null)
        {
            CombatPointTx.gameObject.SetActive(false);
        }
        // The parts are hidden before the base component closes, mirroring OpenCombatPointCom.
        CloseComponent();
    }
}
