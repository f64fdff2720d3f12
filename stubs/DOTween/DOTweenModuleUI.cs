// Stand-in for DOTween's UI module (DOTweenModuleUI): tweens on Image, Text and RectTransform.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return TweenFactory.ColorTween(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return TweenFactory.ColorTween(target, () => target.color, c => target.color = c, endValue, duration);
        }

        /// <summary>Tweens only the alpha of the color.</summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return TweenFactory.FloatTween(target, () => target.color.a,
                a => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, a); }, endValue, duration, false);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return TweenFactory.FloatTween(target, () => target.color.a,
                a => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, a); }, endValue, duration, false);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Vector2Tween(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Vector2Tween(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, snapping);
        }
    }
}
