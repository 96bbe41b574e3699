/*
 * Stand-in for DOTween (DG.Tweening): tweens advanced every frame in scaled time by a runner kept
 * across scenes; a tween whose target is destroyed is dropped without completing. Camera shakes by
 * random offsets within the strength for the duration, then goes back; AudioSource fades its volume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;

namespace DG.Tweening
{
    /// <summary>
    /// Run makes the runner on the first tween, and its Update calls UpdateAll, which walks a copy
    /// of the list so an onComplete may start new tweens; a zero duration applies the end value and
    /// completes on the next update. The shake takes its offsets from a fixed seed and does not
    /// fade out, unlike DOTween, whose shake fades out by default.
    /// </summary>
    public delegate void TweenCallback();

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        static GameObject runner;
        internal Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal static Tweener Run(Object target, float duration, Action<float> apply)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]");
                runner.AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(runner);
            }
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            running.Add(tween);
            return tween;
        }

        internal static void UpdateAll()
        {
            foreach (var tween in running.ToList())
            {
                if (tween.target == null)
                {
                    running.Remove(tween);
                    continue;
                }
                tween.elapsed += Time.deltaTime;
                tween.apply(tween.duration > 0 ? Mathf.Clamp01(tween.elapsed / tween.duration) : 1);
                if (tween.elapsed < tween.duration) continue;
                running.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }

    public class Tweener : Tween
    {
    }

    class DOTweenComponent : MonoBehaviour
    {
        void Update() => Tween.UpdateAll();
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class DOTweenModuleAudio
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            var from = target.volume;
            return Tween.Run(target, duration, t => target.volume = Mathf.Lerp(from, endValue, t));
        }
    }

    public static class ShortcutExtensions
    {
        static readonly Random random = new Random(1);

        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3)
        {
            var origin = target.transform.position;
            float Offset() => (float)(random.NextDouble() * 2 - 1) * strength;
            return Tween.Run(target, duration, t =>
                target.transform.position = t < 1 ? origin + new Vector3(Offset(), Offset(), 0) : origin);
        }
    }
}
