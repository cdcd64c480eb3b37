/*
 * Static helpers that add NGUI tween components to a GameObject, reusing any already there through
 * AddMissingComponent, and set them up. AddClickTween prepares disabled position, alpha and scale
 * tweens plus a TweenPlay. AdjustTransformToClick then takes the TweenPosition that AddClickTween
 * hands back through its out parameter and sets its start point. The three Add*Component methods
 * build a one-shot ease-in tween and start it at once unless run is false.
 */
using com.game.module.test;
using com.game.module.matchRoom;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TweenUtils
{
    public static TweenPlay AddClickTween(GameObject go, out TweenPosition tweenPosition)
    {
        tweenPosition = NGUITools.AddMissingComponent<TweenPosition>(go);
        tweenPosition.duration = 0.3f;
        // Each tween is left disabled so it does not play as soon as it is added; only durations
        // and from values are set here, so the to values stay whatever the components already
        // hold.
        tweenPosition.enabled = false;
        var tweenAlpha = NGUITools.AddMissingComponent<TweenAlphas>(go);
        tweenAlpha.duration = 0.3f;
        tweenAlpha.from = 0f;
        tweenAlpha.enabled = false;
        var tweenScale = NGUITools.AddMissingComponent<TweenScale>(go);
        tweenScale.duration = 0.3f;
        // With alpha from 0 and scale from 0.2, the object fades in and grows over 0.3 seconds.
        tweenScale.from = new Vector3(0.2f,0.2f,0.2f);
        tweenScale.enabled = false;
        var tween = NGUITools.AddMissingComponent<TweenPlay>(go);
        return tween;
    }

    /// <summary>
    /// 根据射线检测调整物体位置
    /// </summary>
    /// <param name="tweenPosition"></param>
    public static void AdjustTransformToClick(TweenPosition tweenPosition)
    {
        //设置tween收尾
        NGUITools.SetLocalPositionToRayHit(tweenPosition.transform);
        // After the ray-hit move, the current position becomes the tween start, so the position
        // tween begins at the hit point.
        tweenPosition.@from = tweenPosition.value;
    }

    public static TweenScale AddTweenScaleComponent(GameObject go, float from, float to, float duration, bool run = true)
    {
        var component = NGUITools.AddMissingComponent<TweenScale>(go);
        component.duration = duration;
        component.style = UITweener.Style.Once;
        component.method = UITweener.Method.EaseIn;
        // A single scalar gives a uniform scale, e.g. from 0.5 becomes (0.5, 0.5, 0.5).
        component.from = new Vector3(from, from, from);
        component.to = new Vector3(to, to, to);
        // With run false, the tween is only configured and the caller must start it.
        if (run)
            component.Begin();

        return component;
    }

    public static TweenAlpha AddTweenAlphaComponent(GameObject go, float from, float to, float duration, bool run = true)
    {
        var component = NGUITools.AddMissingComponent<TweenAlpha>(go);
        component.from = from;
        component.to = to;
        component.style = UITweener.Style.Once;
        component.method = UITweener.Method.EaseIn;
        component.duration = duration;
        if (run)
            component.Begin();

        return component;
    }

    public static TweenPosition AddTweenPositionComponent(GameObject go, Vector3 from, Vector3 to, float duration, bool run = true)
    {
        var component = NGUITools.AddMissingComponent<TweenPosition>(go);
        component.from = from;
        component.to = to;
        component.style = UITweener.Style.Once;
        component.method = UITweener.Method.EaseIn;
        component.duration = duration;
        if (run)
            component.Begin();

        return component;
    }
}
