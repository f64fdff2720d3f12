/*
 * Shows the rage animation for the fighter on display in the hangar by picking one Animator from
 * FighterRageEffectList by fighter id. On hmtUpPlaneShow it hides the previous animator, then
 * activates the new one with the FighterRage flag set. On hmtFighterSelectStart it hides the
 * current one. mCurFighterAnimator keeps the active choice, so OnEnable can set the flag again
 * when this component is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BUIHangarFighterRageEffectCom : BUIBaseComponent
{
    /// <summary>
    /// Ordered by fighter id: id N uses element N-1.
    /// </summary>
    public List<Animator> FighterRageEffectList;
    private Animator mCurFighterAnimator;

    private void OnEnable()
    {
        if (mCurFighterAnimator != null)
        {
            mCurFighterAnimator.SetBool("FighterRage", true);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_ParentModule"></param>
    /// <param name="_Data"></param>
    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);

        
    }

    /// <summary>
    /// 组件回调
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);

        UIHangarData.HangarMsgType _MsgType = (UIHangarData.HangarMsgType)_HParam;

        switch (_MsgType)
        {
            case UIHangarData.HangarMsgType.hmtUpPlaneShow:
                {
                    UpPlaneShowMsg(_Data);
                }
                break;
            case UIHangarData.HangarMsgType.hmtFighterSelectStart:
                { // 飞机选择开始，设置动画使其不显示
                    if (mCurFighterAnimator != null)
                    {
                        mCurFighterAnimator.gameObject.SetActive(false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 上飞机信息，展示
    /// </summary>
    /// <param name="_Data"></param>
    private void UpPlaneShowMsg(object[] _Data)
    {
        if (_Data == null)
        {
            return;
        }

        var tmpFighter = _Data[0] as BHFighter;
        var tmpMyFighter = _Data[1] as BMyFighter;

        Animator tmpAnimatoer = null;
        if (tmpFighter != null && FighterRageEffectList != null)
        {
            // The id string is parsed as a 1-based list position, so id "3" selects
            // FighterRageEffectList[2]. An id of 0, a negative id or one past the end selects
            // nothing.
            int tmpIndex = int.Parse(tmpFighter.id);
            if (0 < tmpIndex && tmpIndex <= FighterRageEffectList.Count)
            {
                tmpAnimatoer = FighterRageEffectList[tmpIndex - 1];
            }
        }

        // The previous animator is hidden even when no new one is found. In that case
        // mCurFighterAnimator keeps pointing at the hidden one.
        if(mCurFighterAnimator != null)
        {
            mCurFighterAnimator.gameObject.SetActive(false);
        }

        if (tmpAnimatoer != null)
        {
            mCurFighterAnimator = tmpAnimatoer;
            mCurFighterAnimator.gameObject.SetActive(true);
            mCurFighterAnimator.SetBool("FighterRage", true);
        }
    }
}
