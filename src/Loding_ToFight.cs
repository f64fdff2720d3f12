/*
 * On each enable, snaps the local rotation to the From angles and tweens it to To over Floater
 * seconds, then applies the shared tween options. KillDOTWEEN zeroes the rotation and kills the
 * transform's tweens.
 */
using DG.Tweening;
using UnityEngine;

public class Loding_ToFight : NSDoTweenTranser
{
    private void OnEnable()
    {
        Quaternion fromRotation = Quaternion.Euler(From);
        Quaternion toRotation = Quaternion.Euler(To);
        transform.localRotation = fromRotation;
        Twer = transform.DOLocalRotate(To, Floater);
        SetTweenOption();
    }

    public void KillDOTWEEN()
    {
        transform.localRotation = Quaternion.identity;
        transform.DOKill();
    }

}
