// Stand-in for DOTween: a small working replacement, only what Bullet.Explode calls. Each tween is
// a behaviour on its target, run by the engine's frames.
using System;
using UnityEngine;

namespace DG.Tweening;

public enum Ease { Linear, OutCubic }

public class Tween : MonoBehaviour
{
    private float duration, elapsed;
    private Ease ease;
    private Action<float> apply;
    private Action complete;

    internal static Tween Run(Component target, float duration, Action<float> apply)
    {
        var tween = target.gameObject.AddComponent<Tween>();
        (tween.duration, tween.apply) = (duration, apply);
        return tween;
    }

    public Tween SetEase(Ease ease)
    {
        this.ease = ease;
        return this;
    }

    public Tween OnComplete(Action action)
    {
        complete = action;
        return this;
    }

    void Update()
    {
        elapsed = Math.Min(elapsed + Time.deltaTime, duration);
        var t = elapsed / duration;
        apply(ease == Ease.OutCubic ? 1 - (1 - t) * (1 - t) * (1 - t) : t);
        if (elapsed == duration)
        {
            enabled = false;
            complete?.Invoke();
        }
    }
}

public static class ShortcutExtensions
{
    private static readonly System.Random Random = new System.Random();
    private static float Offset() => (float)Random.NextDouble() * 2 - 1;

    public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
    {
        var from = target.color.a;
        return Tween.Run(target, duration, t => target.color.a = from + (endValue - from) * t);
    }

    // Random offsets up to strength around the start, shrinking to none at the end.
    public static Tween DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
    {
        var start = target.position;
        return Tween.Run(target, duration, t =>
        {
            var reach = strength * (1 - t);
            target.position = new Vector3(start.x + reach * Offset(), start.y + reach * Offset(), start.z);
        });
    }
}
