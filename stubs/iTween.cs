// Stand-in for the iTween tweening asset: MoveAdd, MoveTo, ScaleTo and Stop, moving objects frame by
// frame through the engine stand-in, with the argument keys the game's scripts pass. Own code.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad }
    public enum LoopType { none, pingPong }

    Hashtable args;
    bool scale, relative, begun;
    float delay, time, t;
    Vector3 from, to;

    /// <summary>Moves by x, y (and z) from where the object is when the tween begins.</summary>
    public static void MoveAdd(GameObject target, Hashtable args) => Launch(target, args, false, true);
    /// <summary>Moves to position, or to x, y (and z) where they are given.</summary>
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false, false);
    /// <summary>Scales to scale, or to x, y (and z) where they are given.</summary>
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, true, false);

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) { tween.enabled = false; Destroy(tween); }
    }

    static void Launch(GameObject target, Hashtable args, bool scale, bool relative)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        tween.scale = scale;
        tween.relative = relative;
        tween.time = tween.args.Contains("time") ? Convert.ToSingle(tween.args["time"]) : 1f;
        tween.delay = tween.args.Contains("delay") ? Convert.ToSingle(tween.args["delay"]) : 0f;
    }

    Vector3 Value
    {
        get => scale ? transform.localScale : transform.position;
        set { if (scale) transform.localScale = value; else transform.position = value; }
    }

    float Axis(string key, float current, float start) =>
        !args.Contains(key) ? current : Convert.ToSingle(args[key]) + (relative ? start : 0f);

    float Ease(float x)
    {
        switch (args["easetype"] is EaseType e ? e : EaseType.linear)
        {
            case EaseType.easeInQuad: return x * x;
            case EaseType.easeOutQuad: return x * (2f - x);
            default: return x;
        }
    }

    void Update()
    {
        if (!begun)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            begun = true;
            from = Value;
            Vector3 goal = !relative && args[scale ? "scale" : "position"] is Vector3 v ? v : from;
            to = new Vector3(Axis("x", goal.x, from.x), Axis("y", goal.y, from.y), Axis("z", goal.z, from.z));
            Callback("onstart");
        }
        t = time > 0f ? t + Time.deltaTime / time : 1f;
        Value = Vector3.Lerp(from, to, Ease(Mathf.Min(t, 1f)));
        Callback("onupdate");
        if (t < 1f) return;
        if (args["looptype"] is LoopType loop && loop == LoopType.pingPong)
        {
            (from, to) = (to, from);
            t = 0f;
            return;
        }
        Callback("oncomplete");
        Destroy(this);
    }

    /// <summary>Sends the named method to its target (the tweened object by default), needing no receiver.</summary>
    void Callback(string key)
    {
        if (!(args[key] is string method)) return;
        GameObject target = args[key + "target"] as GameObject ?? gameObject;
        target.SendMessage(method, args[key + "params"], SendMessageOptions.DontRequireReceiver);
    }
}
