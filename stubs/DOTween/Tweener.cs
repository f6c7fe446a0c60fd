// Stand-in for DOTween's Tweener (outside code): a running tween that a hidden "[DOTween]" object advances each frame by Time.deltaTime, firing OnComplete once at its end.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        private static readonly List<Tweener> running = new List<Tweener>();
        private static DOTweenComponent runner;

        private readonly Object target;
        private readonly float duration;
        private readonly System.Action<float> apply;
        private float elapsed;
        internal TweenCallback onComplete;

        internal Tweener(Object target, float duration, System.Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            if (runner == null)
            {
                running.Clear();
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            running.Add(this);
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (Tweener tween in running.ToArray())
            {
                if (tween.target == null)
                {
                    running.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                if (tween.elapsed + 0.0001f >= tween.duration)
                {
                    running.Remove(tween);
                    tween.apply(1f);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
                else
                {
                    tween.apply(tween.elapsed / tween.duration);
                }
            }
        }
    }
}
