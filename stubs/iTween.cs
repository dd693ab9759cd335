// Replacement for the iTween tween library, not iTween itself: the calls the game makes, each a real
// tween over scaled time with the named expo ease, then the oncomplete message to the tweened object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind, easeType, oncomplete;
    float time, elapsed;
    Vector3 from, to;
    bool done;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move", false, false);
    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, "move", true, false);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale", false, false);
    public static void FadeTo(GameObject target, Hashtable args) => Launch(target, args, "fade", false, false);

    /// <summary>Sets the given alpha at once and tweens back to the current one.</summary>
    public static void FadeFrom(GameObject target, Hashtable args) => Launch(target, args, "fade", false, true);

    /// <summary>A new tween of the same kind on an object replaces the running one.</summary>
    static void Launch(GameObject target, Hashtable args, string kind, bool by, bool reverse)
    {
        foreach (Component c in target.components)
            if (c is iTween old && old.kind == kind && !old.done)
            {
                old.done = true;
                Destroy(old);
            }
        Vector3 current = Read(target, kind), goal = current;
        if (kind == "fade") goal.x = Number(args, "alpha", current.x);
        else
        {
            // Only the x, y, alpha, time, easeType and oncomplete keys are read; real iTween's z,
            // delay, speed, looptype and other options are ignored here.
            goal.x = by ? current.x + Number(args, "x", 0) : Number(args, "x", current.x);
            goal.y = by ? current.y + Number(args, "y", 0) : Number(args, "y", current.y);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.from = reverse ? goal : current;
        tween.to = reverse ? current : goal;
        tween.time = Number(args, "time", 1);
        tween.easeType = args["easeType"] as string ?? "easeOutExpo";
        tween.oncomplete = args["oncomplete"] as string;
        if (reverse) Write(target, kind, goal);
    }

    static float Number(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    void Update()
    {
        if (done) return;
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        Write(gameObject, kind, from + (to - from) * Ease(t));
        if (t < 1) return;
        done = true;
        Destroy(this);
        if (oncomplete != null) gameObject.SendMessage(oncomplete);
    }

    float Ease(float t)
    {
        if (t <= 0 || t >= 1) return t;
        switch (easeType)
        {
            case "easeInExpo": return (float)Math.Pow(2, 10 * (t - 1));
            case "easeInOutExpo": return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
            // Only the three expo eases are known, and any other easeType name, such as linear,
            // falls back to easeOutExpo, while real iTween offers many more curves.
            default: return 1 - (float)Math.Pow(2, -10 * t);
        }
    }

    /// <summary>Position, scale, or the alpha (in x) of the object's GUIText or renderer colour.</summary>
    static Vector3 Read(GameObject target, string kind)
    {
        if (kind == "move") return target.transform.position;
        if (kind == "scale") return target.transform.localScale;
        GUIText text = target.guiText;
        Renderer renderer = target.renderer;
        return new Vector3(text != null ? text.color.a : renderer != null ? renderer.material.color.a : 1, 0, 0);
    }

    static void Write(GameObject target, string kind, Vector3 value)
    {
        if (kind == "move") target.transform.position = new Vector3(value.x, value.y, target.transform.position.z);
        else if (kind == "scale") target.transform.localScale = new Vector3(value.x, value.y, target.transform.localScale.z);
        else
        {
            if (target.guiText != null) target.guiText.color.a = value.x;
            if (target.renderer != null) target.renderer.material.color.a = value.x;
        }
    }
}
