// Stand-in for LeanTween: moves and scales GameObjects over scaled time, once per frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeInSine,
    easeInOutQuad,
    easeInQuint
}

public class LTBezierPath
{
    // In LeanTween's order: start, control near the end, control near the start, end.
    internal Vector3[] pts;

    public LTBezierPath(Vector3[] pts)
    {
        this.pts = pts;
    }
}

public class LTDescr
{
    internal GameObject target;
    internal bool scale;
    internal Vector3 from;
    internal Vector3 to;
    internal Vector3[] bezier;      // p0, c0, c1, p1 in curve order, or null for a straight line
    internal float duration;
    internal double elapsed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal int pingPongCount;     // 0: one way only
    internal bool orientToPath2d;

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    public LTDescr setLoopPingPong(int count)
    {
        // A count below 1 still gives one round trip here, while in LeanTween a count of -1
        // ping-pongs without end.
        pingPongCount = Math.Max(count, 1);
        return this;
    }

    public LTDescr setOrientToPath2d(bool orient)
    {
        orientToPath2d = orient;
        return this;
    }

    // Advances by dt; returns true when the tween is over.
    internal bool Advance(float dt)
    {
        elapsed += dt;
        int legs = pingPongCount > 0 ? pingPongCount * 2 : 1;
        // A small allowance so that summed 0.02 s frames end a 0.08 s tween on its fourth frame.
        double total = (double)duration * legs - 1e-6;
        if (duration <= 0f || elapsed >= total)
        {
            Write(legs % 2 == 0 ? 0f : 1f, legs % 2 == 0 ? -1f : 1f, true);
            return true;
        }
        double p = elapsed / duration;
        int leg = (int)Math.Floor(p);
        float t = (float)(p - leg);
        if (leg % 2 == 1)
        {
            Write(1f - t, -1f, false);
        }
        else
        {
            Write(t, 1f, false);
        }
        return false;
    }

    // t is the linear progress along the path (0 start, 1 end); direction -1 when going back.
    private void Write(float t, float direction, bool exact)
    {
        float e = Ease(ease, t);
        Vector3 value;
        if (exact)
        {
            value = t >= 1f ? End() : Start();
        }
        else
        {
            value = At(e);
        }
        if (scale)
        {
            target.transform.localScale = value;
            return;
        }
        target.transform.position = value;
        if (orientToPath2d)
        {
            Vector3 d = Tangent(e);
            if (d.x != 0f || d.y != 0f)
            {
                float angle = (float)(Math.Atan2(d.y * direction, d.x * direction) * 180.0 / Math.PI);
                target.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            }
        }
    }

    private Vector3 Start()
    {
        return bezier != null ? bezier[0] : from;
    }

    private Vector3 End()
    {
        return bezier != null ? bezier[3] : to;
    }

    private Vector3 At(float t)
    {
        if (bezier == null)
        {
            return Sum(from, 1f - t, to, t);
        }
        float u = 1f - t;
        Vector3 a = Sum(bezier[0], u * u * u, bezier[1], 3f * u * u * t);
        Vector3 b = Sum(bezier[2], 3f * u * t * t, bezier[3], t * t * t);
        return Sum(a, 1f, b, 1f);
    }

    private Vector3 Tangent(float t)
    {
        if (bezier == null)
        {
            return Sum(to, 1f, from, -1f);
        }
        float u = 1f - t;
        Vector3 a = Sum(bezier[1], 3f * u * u, bezier[0], -3f * u * u);
        Vector3 b = Sum(bezier[2], 6f * u * t, bezier[1], -6f * u * t);
        Vector3 c = Sum(bezier[3], 3f * t * t, bezier[2], -3f * t * t);
        return Sum(Sum(a, 1f, b, 1f), 1f, c, 1f);
    }

    private static Vector3 Sum(Vector3 a, float ka, Vector3 b, float kb)
    {
        return new Vector3(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb);
    }

    private static float Ease(LeanTweenType ease, float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInSine:
                return 1f - (float)Math.Cos(t * Math.PI / 2.0);
            case LeanTweenType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
            case LeanTweenType.easeInQuint:
                return t * t * t * t * t;
            default:
                return t;
        }
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Host.FrameTick += Tick;
        Host.Resetting += () => tweens.Clear();
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = Add(gameObject, false, time);
        d.to = to;
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector2 to, float time)
    {
        LTDescr d = Add(gameObject, false, time);
        d.to = new Vector3(to.x, to.y, d.from.z);
        return d;
    }

    public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
    {
        LTDescr d = Add(gameObject, false, time);
        // Curve order: start, the control near the start, the control near the end, end.
        d.bezier = new Vector3[] { to[0], to[2], to[1], to[3] };
        return d;
    }

    public static LTDescr move(GameObject gameObject, LTBezierPath to, float time)
    {
        return move(gameObject, to.pts, time);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = Add(gameObject, true, time);
        d.to = to;
        return d;
    }

    private static LTDescr Add(GameObject gameObject, bool scale, float time)
    {
        LTDescr d = new LTDescr();
        d.target = gameObject;
        d.scale = scale;
        d.from = scale ? gameObject.transform.localScale : gameObject.transform.position;
        d.duration = time;
        tweens.Add(d);
        return d;
    }

    private static void Tick(float dt)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            bool over;
            if (d.target == null)
            {
                over = true;
            }
            else if (dt <= 0f)
            {
                over = false;
            }
            else
            {
                try
                {
                    over = d.Advance(dt);
                }
                catch (Exception e)
                {
                    Host.LogException(e);
                    over = true;
                }
            }
            if (over)
            {
                tweens.Remove(d);
            }
        }
    }
}
