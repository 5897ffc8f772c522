// Stand-in for DOTween (DG.Tweening): tweens move transforms' values over time and sequences play
// their parts one after another, all driven from a hidden updater object kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal float duration, elapsed;
        internal bool killed, begun;
        internal Action begin;
        internal Action<float> apply;
        internal Transform target;
        Action onComplete;

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        public void Kill() => killed = true;

        /// <summary>Moves on by dt; true once it has ended (its OnComplete has then run).</summary>
        internal virtual bool Advance(float dt)
        {
            if (killed || (!ReferenceEquals(target, null) && target == null)) return true;
            if (!begun) { begun = true; begin?.Invoke(); }
            elapsed += dt;
            // Progress is passed to apply unchanged, so every tween here runs linearly; real
            // DOTween eases tweens by default (OutQuad unless its settings change it).
            apply?.Invoke(duration <= 0 ? 1f : Math.Min(1f, elapsed / duration));
            if (elapsed < duration) return false;
            killed = true;
            onComplete?.Invoke();
            return true;
        }
    }

    public class Sequence : Tween
    {
        readonly Queue<Tween> parts = new Queue<Tween>();

        public Sequence Append(Tween tween)
        {
            DOTween.playing.Remove(tween);
            parts.Enqueue(tween);
            return this;
        }

        public Sequence AppendCallback(Action callback) => Append(new Tween { begin = callback });

        internal override bool Advance(float dt)
        {
            if (killed) return true;
            while (parts.Count > 0 && parts.Peek().Advance(dt))
            {
                parts.Dequeue();
                // Time left over when a part ends is dropped rather than carried into the next
                // part, so each part can start up to a frame late; in DOTween, a sequence's
                // leftover time flows on to the next part.
                dt = 0;
            }
            return parts.Count == 0 && base.Advance(0);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> playing = new List<Tween>();
        static GameObject updater;

        static DOTween() => Engine.ResetHandlers += () => { playing.Clear(); updater = null; };

        public static Sequence Sequence() => Play(new Sequence());

        internal static T Play<T>(T tween) where T : Tween
        {
            if (updater == null)
            {
                updater = new GameObject("[DOTween]");
                updater.AddComponent<Updater>();
                UnityEngine.Object.DontDestroyOnLoad(updater);
            }
            playing.Add(tween);
            return tween;
        }

        class Updater : MonoBehaviour
        {
            void Update()
            {
                foreach (var tween in playing.ToArray())
                    if (tween.Advance(Time.deltaTime)) playing.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(Vector3.one * endValue, duration);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => target.localScale, v => target.localScale = v, endValue);

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);

        static Tween To(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            var start = Vector3.zero;
            var tween = new Tween { target = target, duration = duration };
            tween.begin = () => start = get();
            tween.apply = t => set(Vector3.Lerp(start, end, t));
            return DOTween.Play(tween);
        }
    }
}
