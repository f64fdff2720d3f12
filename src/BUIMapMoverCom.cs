/*
 * Moves a marker between map positions with a DOTween tween, adding OffSet to every target and
 * setting an Animator bool while the marker travels. Move replaces any running tween and records
 * the pending target in mToPos, which is reset to zero on completion. OnDisable snaps the marker
 * to that target if the marker is turned off mid-move.
 */
using UnityEngine;
using DG.Tweening;
using NL.Debugger;
using NL.U3D;
using System;

public class BUIMapMoverCom : BUIBaseComponent
{
    public Animator MoverAnimator;
    /// <summary>
    /// Tween duration in seconds, or speed in units per second when IsBasedSpeed makes the tween
    /// speed based.
    /// </summary>
    public float Floater;
    public float DelayTime;
    public Vector3 OffSet;

    public bool IsBasedSpeed = true;
    public Ease EaseType = Ease.Linear;

    /// <summary>
    /// Offset target of the running move; zero when no move is pending.
    /// </summary>
    public Vector3 mToPos;

    #region 脚本工具生成的代码
    private DG.Tweening.Tweener mTweener;
    void OnEnable()
    {

    }

    void OnDisable()
    {
        if (mTweener != null && mTweener.IsPlaying())
        {
            transform.localPosition = mToPos;
            mToPos = Vector3.zero;
        }
    }
    #endregion

    public override void OnInit(BUIBaseModule _ParentModule, params object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);

    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);

    }

    private void DealWithMsg(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {

        UIMapData.MapMsgType tmpMsgTpye = (UIMapData.MapMsgType)_HParam;
        switch (tmpMsgTpye)
        {
            default:
                break;
        }
    }

    public void ResetPosition(Vector3 _Position)
    {
        transform.localPosition =  _Position + OffSet;
    }

    public void Move(Vector3 _ToPos, Action _OnStart = null, Action _OnComplete = null)
    {
        if (mTweener != null)
        {
            // Kill does not run the old tween's OnComplete, so the previous caller's completion
            // action and the IsMove reset are skipped.
            mTweener.Kill();
        }
        mToPos =  _ToPos + OffSet;
        mTweener = transform.DOLocalMove(mToPos, Floater).SetEase(EaseType).SetDelay(DelayTime).OnStart(() =>
        {
            if (MoverAnimator != null)
            {
                MoverAnimator.SetBool("IsMove",true);
            }
            if (_OnStart != null)
            {
                _OnStart();
            }

        }).OnComplete(() =>
        {
            if (MoverAnimator != null)
            {
                MoverAnimator.SetBool("IsMove", false);
            }
            if (_OnComplete != null)
            {
                _OnComplete();
            }

            mToPos = Vector3.zero;

        });

        if (mTweener != null && IsBasedSpeed)
        {
            mTweener.SetSpeedBased(IsBasedSpeed);
        }
    }

}
