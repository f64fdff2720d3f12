/*
 * Cycles the color of an Image, a SpriteRenderer or both on this object: the first leg tweens to
 * color1, then the color goes back and forth between color2 and color1 with no end. Each leg is a
 * linear DOColor tween lasting smooth seconds. ReturnColor and LoopColor start each other from
 * OnComplete callbacks, so once Start begins the chain it keeps itself going.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BUIAnimColor : MonoBehaviour {
    public Color color1;
    public Color color2;

    /// <summary>
    /// Duration in seconds of every leg, both the first one and each later one toward color2 or
    /// color1.
    /// </summary>
    public float smooth = 0.7f;

    private SpriteRenderer mSprite;
    private Image mImage;
    // Use this for initialization
    void Start () {
        // Works with an Image, a SpriteRenderer or both. If both are present, the Image's chain
        // drives the next leg for both.
        mImage = gameObject.GetComponent<Image>();
        mSprite = gameObject.GetComponent<SpriteRenderer>();
        if (mImage != null) {
            // OnStart sets the Image to clear when the tween first starts. OnComplete hands off to
            // ReturnColor, which begins the color2 leg.
            mImage.DOColor(color1, smooth).SetEase(Ease.Linear).OnStart(
                () => { mImage.color = Color.clear; }
                ).OnComplete(
                () => { ReturnColor(); }
                );
        }
        if (mSprite != null) {
            // With no Image present, this sprite chain is the one that advances the loop.
            mSprite.DOColor(color1, smooth).SetEase(Ease.Linear).OnStart(
                () => { mSprite.color = Color.clear; }
                ).OnComplete(
                () => { if (mImage == null) ReturnColor(); }
                );
        }
    }

    /// <summary>
    /// Tweens toward color2 and then hands off to LoopColor. Only one component's completion
    /// triggers the next call, so the legs never start twice.
    /// </summary>
    public void ReturnColor()
    {
        if (mImage != null)
        {
            mImage.DOColor(color2, smooth).SetEase(Ease.Linear).OnComplete(
            () => { LoopColor(); }
            );
        }
        if (mSprite != null)
        {
            mSprite.DOColor(color2, smooth).SetEase(Ease.Linear).OnComplete(
            () => { if (mImage == null) LoopColor(); }
            );
        }
    }

    /// <summary>
    /// Mirror of ReturnColor: tweens toward color1 and then calls ReturnColor again, so the two
    /// methods alternate forever.
    /// </summary>
    public void LoopColor()
    {
        if (mImage != null)
        {
            mImage.DOColor(color1, smooth).SetEase(Ease.Linear).OnComplete(
                () => { ReturnColor(); }
                );
        }
        if (mSprite != null)
        {
            mSprite.DOColor(color1, smooth).SetEase(Ease.Linear).OnComplete(
                () => { if (mImage == null) ReturnColor(); }
                );
        }
    }
}
