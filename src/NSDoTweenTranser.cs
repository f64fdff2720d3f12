/*
 * Base for DOTween-driven sprites. Subclasses build Twer from From, To and Floater, then call
 * SetTweenOption to apply speed-basing, easing, delay and looping to that tween.
 */
using DG.Tweening;
using UnityEngine;

public class NSDoTweenTranser : NSprite
{
    public Vector3 From;
    public Vector3 To;
    public float Floater;
    protected Tweener Twer;
    public bool SpeedBased = false;
    public Ease EaseType = Ease.Linear;
    public float Delay = 0;
    public LoopType LType;
    public int LCount;

    protected void SetTweenOption()
    {
        if (SpeedBased)
        {
            Twer.SetSpeedBased();
        }
        Twer.SetEase(EaseType);
        Twer.SetDelay(Delay);
        Twer.SetLoops(LCount, LType);
    }
}
