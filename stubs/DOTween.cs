// Stand-in for the DOTween library (DG.Tweening): tweens and sequences advanced by the engine's frames,
// linear, each taking its start value when it starts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart }

    public class Tween
    {
        internal float duration, time;
        internal bool begun;
        internal Action onBegin;
        internal Action<float> onUpdate;

        internal virtual void Rewind()
        {
            time = 0;
            begun = false;
        }

        /// <summary>Plays dt more seconds; returns the time left over once it has ended, or -1 while it runs.</summary>
        internal virtual float Advance(float dt)
        {
            if (!begun)
            {
                begun = true;
                onBegin?.Invoke();
            }
            time += dt;
            onUpdate?.Invoke(duration > 0 ? MathF.Min(time / duration, 1) : 1);
            return time >= duration ? time - duration : -1;
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new();
        int index, loops = 1, loopsDone;
        float delay;

        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            items.Add(tween);
            return this;
        }

        public Sequence AppendCallback(Action callback) => Append(new Tween { onBegin = callback });
        public Sequence AppendInterval(float interval) => Append(new Tween { duration = interval });

        /// <summary>-1 loops for ever.</summary>
        public Sequence SetLoops(int count, LoopType type)
        {
            loops = count;
            return this;
        }

        /// <summary>Waited once, before the first loop.</summary>
        public Sequence SetDelay(float seconds)
        {
            delay = seconds;
            return this;
        }

        public Sequence Play() => this;

        internal override float Advance(float dt)
        {
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return -1;
                dt = -delay;
            }
            while (true)
            {
                if (index == items.Count)
                {
                    if (loops >= 0 && ++loopsDone >= loops) return dt;
                    index = 0;
                    items.ForEach(t => t.Rewind());
                }
                dt = items[index].Advance(dt);
                if (dt < 0) return -1;
                index++;
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tween> active = new();

        public static Sequence Sequence() => Play(new Sequence());

        public static Tween ToAlpha(Func<Color> getter, Action<Color> setter, float alpha, float duration)
        {
            Color from = default;
            return Play(new Tween
            {
                duration = duration,
                onBegin = () => from = getter(),
                onUpdate = t => setter(new Color(from.r, from.g, from.b, from.a + (alpha - from.a) * t))
            });
        }

        internal static T Play<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        internal static void Update(float dt)
        {
            foreach (var tween in active.ToList())
                if (active.Contains(tween) && tween.Advance(dt) >= 0) active.Remove(tween);
        }

        internal static void KillAll() => active.Clear();
    }

    public static class TransformTweens
    {
        public static Tween DOMove(this Transform transform, Vector3 to, float duration)
        {
            Vector3 from = default;
            return DOTween.Play(new Tween
            {
                duration = duration,
                onBegin = () => from = transform.position,
                onUpdate = t => transform.position = from + (to - from) * t
            });
        }

        /// <summary>Turns about z, the short way round.</summary>
        public static Tween DORotateQuaternion(this Transform transform, Quaternion to, float duration)
        {
            float from = 0;
            return DOTween.Play(new Tween
            {
                duration = duration,
                onBegin = () => from = transform.rotation.eulerAngles.z,
                onUpdate = t => transform.rotation = Quaternion.AngleAxis(
                    from + ((to.eulerAngles.z - from + 540) % 360 - 180) * t, Vector3.forward)
            });
        }

        /// <summary>A new random offset every frame, shrinking with fadeOut; it ends back at the start.</summary>
        public static Tween DOShakePosition(this Transform transform, float duration, float strength, int vibrato,
            float randomness, bool snapping, bool fadeOut)
        {
            Vector3 from = default;
            var random = new System.Random();
            return DOTween.Play(new Tween
            {
                duration = duration,
                onBegin = () => from = transform.position,
                onUpdate = t =>
                {
                    float angle = random.NextSingle() * 2 * MathF.PI, size = t >= 1 ? 0 : strength * (fadeOut ? 1 - t : 1);
                    Vector3 p = from + new Vector3(MathF.Cos(angle), MathF.Sin(angle)) * size;
                    transform.position = snapping ? new Vector3(MathF.Round(p.x), MathF.Round(p.y), p.z) : p;
                }
            });
        }
    }
}
