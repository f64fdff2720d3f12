// Stand-in for DOTween's sprite module (DOTweenModuleSprite): DOColor on a SpriteRenderer.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleSprite
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return TweenFactory.ColorTween(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }
}
