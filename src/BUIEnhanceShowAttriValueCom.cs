/*
 * Displays one attribute value on the enhance screen as a title, a fill bar with a scale effect
 * and an up marker. Opening and closing toggle the title, bar and effect together with the base
 * component state. ShowAttriValue plays the fill toward a value.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// 增强界面属性数值组件
/// </summary>
public class BUIEnhanceShowAttriValueCom : BUIBaseComponent {

    //属性数值组件（属性标签 + 属性值组）
    public GameObject TitleGo;

    //属性图片填充
    public BUIComFillMultitude AttFillImg;
    //属性图片填充效果
    public BUIHangarScale AttFillEffect;
    //属性加载图片 
    public Image AttUpImg;

	// Use this for initialization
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
    //展示属性数值

    public void ShowAttriValue(float _AttriValue, Action _CallbackComplete)
    {
        // The completion callback is handed to the fill component, so it is never invoked when
        // AttFillImg is unassigned.
        if (TitleGo != null)
        {
            TitleGo.gameObject.SetActive(true);
        }
	    if (AttFillEffect != null)
	    {
            AttFillEffect.PlayScaleAnim();
		}
        // Only this method turns the up marker on; OpenAttriValueCom and CloseAttriValueCom leave
        // it as it is.
        if (AttUpImg != null)
        {
            AttUpImg.gameObject.SetActive(true);
        }
        if (AttFillImg != null)
        {
            AttFillImg.SetFillAmount(_AttriValue, _CallbackComplete);
        }
    }

    //展示属性控件
    public void OpenAttriValueCom()
    {
        if (TitleGo != null)
        {
            TitleGo.SetActive(true);
        }
        if (AttFillImg != null)
        {
            AttFillImg.gameObject.SetActive(true);
        }
        if (AttFillEffect != null)
        {
            AttFillEffect.gameObject.SetActive(true);
        }
        // The child parts are activated before the base component opens.
        OpenComponent();
    }

    public void CloseAttriValueCom()
    {
        if (TitleGo != null)
        {
            TitleGo.SetActive(false);
        }
        if (AttFillImg != null)
        {
            AttFillImg.gameObject.SetActive(false);
        }
        if (AttFillEffect != null)
        {
            AttFillEffect.gameObject.SetActive(false);
        }
        // The child parts are hidden first, then the base component is closed.
        CloseComponent();
    }
}
