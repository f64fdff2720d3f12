/*
 * Sets the scale to From, tweens it to To over Floater seconds, then starts the NSprite lifetime.
 */
using UnityEngine;
using DG.Tweening;

public class NSTranser_Scale : NSDoTweenTranser
{

    protected override void Start()
    {

        transform.localScale = From;
        Twer = transform.DOScale(To, Floater);
        SetTweenOption();
        base.Start();
    }

}
