/*
 * Stand-in for DOTween (DG.Tweening): only the tweens, shortcuts and settings the game's code
 * calls. Tweens live in a list driven by DOTweenComponent on a root GameObject "[DOTween]"
 * (created with the first tween): each Update advances every live tween by Time.deltaTime,
 * applies the linearly interpolated value, and at the end fires OnComplete and drops it. The
 * start value is read on the tween's first update, as DOTween does. DOLocalPath runs through the
 * points at constant speed from the current local position and reports waypoint indexes (0 is the
 * start, k is reached when path[k-1] is passed). DOKill stops the tweens of one target. A tween
 * whose target object was destroyed is dropped quietly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public abstract class Tween
    {
        public object target;
        internal float duration, elapsed;
        internal bool started, killed;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;
        internal abstract void Setup();
        internal abstract void Apply(float t);
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> setup;
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            DOTweenComponent.Add(this);
        }

        internal override void Setup() { apply = setup(); }
        internal override void Apply(float t) { apply(t); }
    }

    class PathTweener : Tweener
    {
        int waypoint = -1;
        float[] ends;

        readonly Vector3[] path;
        Vector3[] points;

        internal PathTweener(Transform target, Vector3[] path, float duration)
            : base(target, duration, null) { this.path = path; }

        internal override void Setup()
        {
            points = new Vector3[path.Length + 1];
            points[0] = ((Transform)target).localPosition;
            Array.Copy(path, 0, points, 1, path.Length);
            ends = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
                ends[i] = ends[i - 1] + Vector3.Distance(points[i - 1], points[i]);
        }

        internal override void Apply(float t)
        {
            float total = ends[ends.Length - 1], d = t * total;
            int seg = 1;
            while (seg < ends.Length - 1 && d > ends[seg]) seg++;
            float len = ends[seg] - ends[seg - 1];
            Vector3 p = points.Length == 1 ? points[0]
                : Vector3.Lerp(points[seg - 1], points[seg], len > 0 ? (d - ends[seg - 1]) / len : 1f);
            ((Transform)target).localPosition = p;
            int reached = t >= 1f ? ends.Length - 1 : seg - 1;
            while (waypoint < reached && !killed)
            {
                waypoint++;
                if (onWaypointChange != null) DOTweenComponent.Safe(() => onWaypointChange(waypoint));
            }
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent instance;

        internal static void Add(Tween t)
        {
            // Real DOTween marks its "[DOTween]" object DontDestroyOnLoad, but this stub does not.
            // A scene load destroys the object, and the next tween creates a new one. Tweens still
            // in the static list are kept.
            if (instance == null) instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            tweens.Add(t);
        }

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                n++;
                if (complete) Finish(t);
                else { t.killed = true; tweens.Remove(t); }
            }
            return n;
        }

        static void Finish(Tween t)
        {
            if (!t.started) { t.started = true; t.Setup(); }
            t.Apply(1f);
            if (t.killed) return;
            t.killed = true;
            tweens.Remove(t);
            if (t.onComplete != null) Safe(() => t.onComplete());
        }

        // As DOTween's safe mode: an error inside a tween callback is logged and the tweens go on.
        internal static void Safe(Action callback)
        {
            try { callback(); }
            catch (Exception e) { UnityEngine.Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e.Message); }
        }

        /// <summary>
        /// Real DOTween eases with OutQuad unless told otherwise, but every tween here moves at an
        /// even rate. Halfway through the duration, the value sits exactly halfway between start
        /// and end.
        /// </summary>
        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                UnityEngine.Object o = t.target as UnityEngine.Object;
                if (o == null) { t.killed = true; tweens.Remove(t); continue; }
                if (!t.started) { t.started = true; t.Setup(); }
                t.elapsed += Time.deltaTime;
                if (t.elapsed >= t.duration) Finish(t);
                else t.Apply(t.elapsed / t.duration);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            t.onWaypointChange = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 s = target.position;
                return t => target.position = Vector3.Lerp(s, endValue, t);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 s = target.localPosition;
                return t => target.localPosition = Vector3.Lerp(s, endValue, t);
            });
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration)
        {
            return new PathTweener(target, path, duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector2 s = target.anchoredPosition;
                return t => target.anchoredPosition = Vector2.Lerp(s, endValue, t);
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float s = target.alpha;
                return t => target.alpha = s + (endValue - s) * t;
            });
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color s = target.color;
                return t => target.color = Color.Lerp(s, endValue, t);
            });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color s = target.color;
                return t => target.color = Color.Lerp(s, endValue, t);
            });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenComponent.Kill(target, complete);
        }
    }
}
