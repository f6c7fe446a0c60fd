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

        // As DOTween's Punch: waypoints away from the start and back, each smaller than the one
        // before, the later ones shorter in time; the last waypoint is the start value itself.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            elasticity = System.Math.Clamp(elasticity, 0f, 1f);
            float strength = punch.magnitude;
            int iterations = System.Math.Max((int)(vibrato * duration), 2);
            float decay = strength / iterations;
            float[] durations = new float[iterations];
            float sum = 0f;
            for (int i = 0; i < iterations; i++)
            {
                durations[i] = duration * (i + 1) / iterations;
                sum += durations[i];
            }
            Vector3[] offsets = new Vector3[iterations];
            for (int i = 0; i < iterations; i++)
            {
                durations[i] = durations[i] * duration / sum;
                if (i == iterations - 1)
                {
                    offsets[i] = Vector3.zero;
                }
                else if (i == 0)
                {
                    offsets[i] = punch;
                }
                else if (i % 2 != 0)
                {
                    offsets[i] = -ClampMagnitude(punch, strength * elasticity);
                }
                else
                {
                    offsets[i] = ClampMagnitude(punch, strength);
                }
                strength -= decay;
            }
            Vector3 startValue = target.localScale;
            return new Tweener(target, duration, t =>
            {
                if (t >= 1f)
                {
                    target.localScale = startValue;
                    return;
                }
                float time = t * duration;
                Vector3 from = Vector3.zero;
                for (int i = 0; i < iterations; i++)
                {
                    if (time <= durations[i] || i == iterations - 1)
                    {
                        float u = durations[i] > 0f ? System.Math.Min(time / durations[i], 1f) : 1f;
                        target.localScale = startValue + from + (offsets[i] - from) * u;
                        return;
                    }
                    time -= durations[i];
                    from = offsets[i];
                }
            });
        }

        private static Vector3 ClampMagnitude(Vector3 v, float maxLength)
        {
            float length = v.magnitude;
            if (length > maxLength && length > 0f)
            {
                return v * (maxLength / length);
            }
            return v;
        }
    }
}
