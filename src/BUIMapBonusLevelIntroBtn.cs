/*
 * Bonus level entry button. Its module enables or disables it through message 109 with a boolean
 * payload. A click plays a grow-and-brighten tween on the image and reports message 501 to the
 * parent module. OnDisable undoes the tween so the image is back at rest the next time it is
 * shown.
 */
using System;
using DG.Tweening;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励关卡。
/// </summary>
public class BUIMapBonusLevelIntroBtn : BUIBaseButtonComponent
{
    /// <summary>
    /// 激活标志。
    /// </summary>
    public GameObject ActiveFlagGo;

    public Image BonusLevelImg;

    public Single ClickZoom = 1.1f;
    public Single ClickAnimDuration = 0.5f;

    /// <summary>
    /// 初始化BUIBaseComponent。
    /// </summary>
    /// <param name="_ParentModule"></param>
    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);
    }

    /// <summary>
    /// Only code 109 with a boxed bool is acted on. True enables the button and shows the active
    /// flag; false hides the flag, stops tweens on this transform and disables the button. Other
    /// payloads are ignored.
    /// </summary>
    public override void CallComponentDo( string _Msg ,  int _HParam ,  int _LParam ,  object _Data )
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
        if (_HParam == 109)
        {
            if (_Data != null && _Data is bool)
            {
                if ((bool)_Data)
                {
                    ActiveState();
                }
                else
                {
                    UnactiveState();
                }
            }
        }
    }
    protected override void OnClick()
    {
        base.OnClick();
        
        if (BonusLevelImg!=null)
        {
            // With the defaults, the image grows to 1.1 times its size and turns opaque white over
            // 0.5 seconds.
            BonusLevelImg.transform.DOScale(Vector3.one*ClickZoom, ClickAnimDuration);
            BonusLevelImg.DOColor(new Color(1, 1, 1, 1), ClickAnimDuration);
        }
        if (m_ParentModule != null)
            m_ParentModule.OnComponentCall(this, String.Empty, 501, 0, null);
    }

    private void ActiveState()
    {
        if (ActiveFlagGo != null)
        {
            ActiveFlagGo.SetActive(true);
        }
        m_Button.enabled = true;
    }

    private void UnactiveState()
    {
        if (ActiveFlagGo != null)
        {
            ActiveFlagGo.SetActive(false);
        }
        transform.DOKill(false);
        m_Button.enabled = false;
    }

    void OnDisable()
    {
        if (BonusLevelImg != null)
        {
            BonusLevelImg.transform.localScale = Vector3.one;
            BonusLevelImg.color = Color.white;
        }
    }
}
