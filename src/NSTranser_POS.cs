/*
 * Tweens an NSprite's position from From to To over Floater seconds, reading both points according
 * to MountType before the tween is built.
 */
using UnityEngine;
using DG.Tweening;

public class NSTranser_POS : NSDoTweenTranser
{
    public float TransLookDuratrion = 0.1f;
    public NSTranserLook TransLook;
	protected override void Awake () {
        base.Awake();
        transform.localPosition = From;
	}

    protected override void Start()
    {
        if (MountType == NSPriteMountType.smInWorld)
        {
            Twer = transform.DOMove(To, Floater);
        }
        else if (MountType == NSPriteMountType.smByParentSpace)
        {
            // From and To are converted into world coordinates through the parent's transform.
            From = transform.parent.TransformPoint(From);
            To = transform.parent.TransformPoint(To);
            Twer = transform.DOLocalMove(To, Floater);
        }
        else if (MountType == NSPriteMountType.smRefenceByParent)
        {
            // In this mode, From and To are offsets added to the current world position.
            From += transform.position;
            To += transform.position;
            Twer = transform.DOLocalMove(To, Floater);
        }
        else
        {
            Twer = transform.DOLocalMove(To, Floater);
        }

        SetTweenOption();
        if (TransLook == NSTranserLook.tlTransDir)
        {
            transform.DOLookAt(To, TransLookDuratrion);
        }
        // The tween is built before base.Start reparents the object under the sprite root and
        // schedules End.
        base.Start();
    }
}
