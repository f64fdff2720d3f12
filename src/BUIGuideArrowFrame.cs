/*
 * Bounces an arrow image back and forth beside a guide node. InitArrowFrame stores the node, picks
 * the move offsets from its direction and starts MoveAnim1. Each leg's OnComplete starts the other
 * leg, so the two DOTween moves alternate without end.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BUIGuideArrowFrame : MonoBehaviour
{
    public Image ArrowImg;
    /// <summary>
    /// Offset of the first leg, flipped for downward nodes. For example, (0,50,0) on a LeftDown
    /// node moves the arrow 50 units down, and then the default Move2EndValue moves it 50 units
    /// back up.
    /// </summary>
    public Vector3 Move1EndValue = new Vector3(0,50,0);
    public float Move1Duration = 0.5f;
    public Ease Move1EaseType = Ease.Linear;
    /// <summary>
    /// Used only when Move1EaseType is Unset.
    /// </summary>
    public AnimationCurve Move1Curve;

    public Vector3 Move2EndValue = new Vector3(0, -50, 0);
    public float Move2Duration = 0.5f;
    public Ease Move2EaseType = Ease.Linear;
    public AnimationCurve Move2Curve;


    private Vector3 mMove1TargetPos;
    private Vector3 mMove2TargetPos;

    private BEventMappingNode mParent;

    private void Start()
    {
    }

    public void InitArrowFrame(BEventMappingNode _Parent)
    {
        mParent = _Parent;
        InitAnimDir();
        PlayAnimation();
    }

    /// <summary>
    /// 动画方向
    /// </summary>
    public void InitAnimDir()
    {
        // Without an arrow image, both offsets stay zero.
        if(ArrowImg == null)
        {
            return;
        }
        if (mParent != null)
        {
            switch (mParent.CurDirType)
            {
                case GuideNodeDirType.LeftDown:
                case GuideNodeDirType.RightDown:
                    mMove1TargetPos = -Move1EndValue;
                    mMove2TargetPos = -Move2EndValue;
                    break;
                 case GuideNodeDirType.LeftUp:
                 case GuideNodeDirType.RightUp:
                    mMove1TargetPos = Move1EndValue;
                    mMove2TargetPos = Move2EndValue;
                    break;
                // Center, None and any other type leave both offsets at zero, so the arrow stays
                // still although the tweens keep looping.
                default:
                    break;
            }

        }
    }

    public void PlayAnimation()
    {
        MoveAnim1();
    }

    public void MoveAnim1()
    {
        if (ArrowImg == null)
        {
            return;
        }
        // Each leg moves relative to the current position, so the arrow returns to its start only
        // when the two offsets cancel, as the defaults do.
        Tweener tmpT = ArrowImg.transform.DOLocalMove(ArrowImg.transform.localPosition + mMove1TargetPos, Move1Duration).OnComplete(() =>
            {
                MoveAnim2();
            }
            );
        if (Move1EaseType != Ease.Unset)
        {
            tmpT.SetEase(Move1EaseType);
        }
        else
        {
            tmpT.SetEase(Move1Curve);
        }
    }

    public void MoveAnim2()
    {
        if(ArrowImg == null)
        {
            return;
        }
        Tweener tmpT = ArrowImg.transform.DOLocalMove(ArrowImg.transform.localPosition + mMove2TargetPos, Move2Duration).OnComplete(() =>
        {
            MoveAnim1();
        }
    );
        if (Move2EaseType != Ease.Unset)
        {
            tmpT.SetEase(Move2EaseType);
        }
        else
        {
            tmpT.SetEase(Move2Curve);
        }
    }
}
