/*
 * Scrolls a material's main texture offset from From to To. It builds one tween on the first
 * enable that has a material, resumes that tween on each later enable and pauses it on disable.
 */
using UnityEngine;
using DG.Tweening;

public class BUIAnimUV : MonoBehaviour
{
    public Vector2 From;
    public Vector2 To;
    public Ease EaseType = Ease.Linear;
    public float DuratiomTime;
    public float DelayTime;
    public LoopType LType;
    public int LCount;
    public Material mMaterial;
    private Tweener mTweener;

    void OnEnable()
    {
        if (mMaterial != null)
        {
            // The offset is reset to From on every enable, including the ones after the tween
            // already exists.
            mMaterial.mainTextureOffset = From;
        }
        // The tween is built only once. SetAutoKill(false) keeps it alive after it completes, so
        // later enables can Play it again.
        if (!ReferenceEquals(mMaterial, null) && ReferenceEquals(mTweener, null))
        {
            mTweener = mMaterial.DOOffset(To, DuratiomTime).SetDelay(DelayTime).SetEase(EaseType).SetLoops(LCount, LType).SetAutoKill(false).
                OnStepComplete(() => 
                {
                    // Runs after each loop cycle completes.
                    mTweener.SetDelay(DelayTime);
                });
        }
        if (!ReferenceEquals(mTweener, null))
        {
            mTweener.Play();
        }
    }

    void OnDisable()
    {
        if (!ReferenceEquals(mTweener, null))
        {
            mTweener.Pause();
        }
    }

    void Start()
    {

    }
}
