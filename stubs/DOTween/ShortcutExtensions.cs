// Stand-in for DOTween's shortcut extensions (outside code): DOPunchScale on Transform, DOAnchorMax and DOAnchorMin on RectTransform.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorMax(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 startValue = target.anchorMax;
            return new Tweener(target, duration, t => target.anchorMax = Vector2.Lerp(startValue, endValue, t));
        }

        public static Tweener DOAnchorMin(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 startValue = target.anchorMin;
            return new Tweener(target, duration, t => target.anchorMin = Vector2.Lerp(startValue, endValue, t));
        }

        // The scale swings away from its start value by the punch and back, vibrato times over the
        // duration, each swing smaller than the last; swings the other way are scaled by elasticity.
        // It ends on the start value.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 startValue = target.localScale;
            return new Tweener(target, duration, t =>
            {
                float swing = (float)System.Math.Sin(t * vibrato * System.Math.PI) * (1f - t);
                target.localScale = startValue + punch * (swing < 0 ? swing * elasticity : swing);
            });
        }
    }
}
