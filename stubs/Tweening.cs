// Replacement for the tween library (DG.Tweening): the few tweens the scripts call. Each moves its
// value from where it is to the end value over the duration in scaled time, run each frame by one
// script on a hidden object, as the library does.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Component target;
        internal Vector3 from, to;
        internal Action<Vector3> set;
        internal float duration, elapsed;
    }

    public static class ShortcutExtensions
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static GameObject runner;

        class TweenRunner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tweener t in tweens.ToArray())
                {
                    if (t.target == null) { tweens.Remove(t); continue; }
                    t.elapsed += Time.deltaTime;
                    float k = t.duration <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.duration);
                    // Values move linearly in this stub, while DOTween eases with OutQuad by
                    // default, so values partway through differ.
                    t.set(Vector3.Lerp(t.from, t.to, k));
                    if (k >= 1) tweens.Remove(t);
                }
            }
        }

        static Tweener To(Component target, Vector3 from, Vector3 to, Action<Vector3> set, float duration)
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]");
                runner.AddComponent<TweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
            Tweener t = new Tweener { target = target, from = from, to = to, set = set, duration = duration };
            tweens.Add(t);
            return t;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, target.localScale, endValue, v => target.localScale = v, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, Vector3.one * endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            To(target, target.localPosition, endValue, v => target.localPosition = v, duration);

        /// <summary>
        /// Euler angles are interpolated component by component, so 350 to 10 turns through 340
        /// degrees, while DOTween's default rotate mode takes the shorter way.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            To(target, target.localEulerAngles, endValue, v => target.localEulerAngles = v, duration);

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            To(target, Vector3.one * target.color.a, Vector3.one * endValue, v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), duration);

        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            To(target, Vector3.one * target.color.a, Vector3.one * endValue, v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), duration);

        // Stops the target's tweens where they are.
        public static int DOKill(this Component target) => tweens.RemoveAll(t => t.target == target);
    }
}
