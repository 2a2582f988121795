// Stand-in for the iTween animation library: ScaleTo, MoveTo (linear, after "delay", over "time",
// default 1 s; other keys ignored) and ShakeRotation (about z, then the angle is restored). Each tween
// is an iTween component on its target that removes itself at the end; one that starts replaces a
// running tween of the same kind on that target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Scale, Move, Shake }

    Kind kind;
    Hashtable args;
    float delay, time, elapsed;
    bool running;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // With an odd number of arguments, the trailing key is silently dropped. iTween logs an
        // error and returns null instead.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => ScaleTo(target, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);

    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);

    public static void ShakeRotation(GameObject target, Hashtable args) => Launch(target, Kind.Shake, args);

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.delay = Number(args, "delay", 0f);
        tween.time = Number(args, "time", 1f);
    }

    static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    Vector3 Current
    {
        get { return kind == Kind.Scale ? transform.localScale : kind == Kind.Move ? transform.position : transform.eulerAngles; }
        set
        {
            if (kind == Kind.Scale) transform.localScale = value;
            else if (kind == Kind.Move) transform.position = value;
            else transform.eulerAngles = value;
        }
    }

    void Begin()
    {
        running = true;
        foreach (iTween other in GetComponents<iTween>())
            if (other != this && other.running && other.kind == kind) Destroy(other);
        from = Current;
        to = kind == Kind.Shake ? from : new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
    }

    void Update()
    {
        if (!running)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            Begin();
        }
        elapsed += Time.deltaTime;
        float factor = time > 0f ? Mathf.Clamp(elapsed / time, 0f, 1f) : 1f;
        if (kind == Kind.Shake)
        {
            float swing = Number(args, "z", 0f) * (1f - factor) * (float)Math.Sin(elapsed * 60f);
            Current = factor < 1f ? from + new Vector3(0f, 0f, swing) : from;
        }
        else
        {
            Current = Vector3.Lerp(from, to, factor);
        }
        if (factor >= 1f) Destroy(this);
    }
}
