// Stand-in for iTween, the tweening plug-in, in the game's own copy that adds speedFactor (a rate
// multiplier the runner changes on a running move, also given as "speedfactor"). Each tween is an
// iTween component on the object it moves; the engine's frames run it, and when it ends it calls
// "oncomplete" on "oncompletetarget" (the moved object by default). Only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Launch adds one iTween component per call and records it in the static running list, which Stop,
/// Pause and Resume search by object. Each frame, Update counts down the delay. Begin then reads
/// the starting values and builds apply, which is fed the eased fraction of time elapsed. At 1 the
/// tween removes and destroys itself, then sends oncomplete.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these six ease names exist here, so an "easetype" naming any other iTween curve, such
    /// as easeInQuad, makes Enum.Parse throw in Launch, whereas iTween itself accepts it.
    /// </summary>
    public enum EaseType { linear, easeInOutCubic, easeOutBack, easeOutElastic, easeOutSine, easeOutExpo }

    public float speedFactor = 1f;

    static readonly List<iTween> running = new List<iTween>();

    string kind;
    Hashtable args;
    EaseType ease;
    float delay, runningTime = 1f, elapsed, realTime;
    bool started, paused, done, ignoreTimeScale;
    Action<float> apply;

    public static Hashtable Hash(params object[] args)
    {
        // Keys are read in lower case, so "Color" and "color" are one key.
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punchscale", args); }
    public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args); }
    public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, "fade", Hash("alpha", alpha, "time", time)); }

    public static void AudioTo(GameObject target, float volume, float pitch, float time)
    {
        Launch(target, "audio", Hash("volume", volume, "pitch", pitch, "time", time));
    }

    // Ends every tween on the object where it stands, without its oncomplete.
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in On(target)) tween.End();
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween tween in On(target)) tween.paused = true;
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween tween in On(target)) tween.paused = false;
    }

    static List<iTween> On(GameObject target)
    {
        return running.FindAll(tween => tween != null && tween.gameObject == target);
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        // A new tween of one kind takes over from the one already running on the object.
        foreach (iTween old in On(target))
        {
            if (old.kind == kind) old.End();
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.delay = Number("delay", 0f, args);
        tween.speedFactor = Number("speedfactor", 1f, args);
        tween.ignoreTimeScale = Flag("ignoretimescale", false, args);
        tween.realTime = Time.realtimeSinceStartup;
        tween.ease = args["easetype"] == null ? EaseType.easeOutExpo
            : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString());
        running.Add(tween);
    }

    void Update()
    {
        if (paused || done) return;
        float step = ignoreTimeScale ? Time.realtimeSinceStartup - realTime : Time.deltaTime;
        realTime = Time.realtimeSinceStartup;
        if (!started)
        {
            delay -= step;
            if (delay > 0f) return;
            started = true;
            Begin();
        }
        elapsed += step * speedFactor;
        float percent = runningTime > 0f ? Math.Min(elapsed / runningTime, 1f) : 1f;
        apply(kind == "punchscale" ? percent : Ease(ease, percent));
        if (percent < 1f) return;
        End();
        if (args["oncomplete"] != null)
        {
            GameObject callee = args["oncompletetarget"] as GameObject ?? gameObject;
            callee.SendMessage((string)args["oncomplete"]);
        }
    }

    void End()
    {
        done = true;
        running.Remove(this);
        Destroy(this);
    }

    void OnDestroy()
    {
        running.Remove(this);
    }

    // Reads where the tween starts when its delay is over, and sets how a fraction moves it.
    void Begin()
    {
        runningTime = Number("time", 1f, args);
        bool local = Flag("islocal", false, args);
        switch (kind)
        {
            case "move":
                Vector3[] points = Path(local ? transform.localPosition : transform.position, local);
                float length = 0f;
                for (int i = 1; i < points.Length; i++) length += (points[i] - points[i - 1]).magnitude;
                if (args["speed"] != null) runningTime = length / Number("speed", 1f, args);
                bool orient = Flag("orienttopath", false, args);
                apply = p =>
                {
                    Vector3 at = Along(points, length, p);
                    Vector3 was = local ? transform.localPosition : transform.position;
                    if (orient && at != was) transform.rotation = Quaternion.LookRotation(at - was);
                    if (local) transform.localPosition = at; else transform.position = at;
                };
                break;
            case "scale":
                Vector3 fromScale = transform.localScale;
                Vector3 toScale = Axes(args["scale"] != null ? (Vector3)args["scale"] : fromScale);
                apply = p => transform.localScale = Vector3.Lerp(fromScale, toScale, p);
                break;
            case "rotate":
                Quaternion fromRotation = local ? transform.localRotation : transform.rotation;
                Quaternion toRotation = (Quaternion)args["rotation"];
                apply = p =>
                {
                    Quaternion at = Quaternion.Lerp(fromRotation, toRotation, p);
                    if (local) transform.localRotation = at; else transform.rotation = at;
                };
                break;
            case "punchscale":
                Vector3 rest = transform.localScale;
                Vector3 amount = Axes(args["amount"] != null ? (Vector3)args["amount"] : Vector3.zero);
                // A shake that dies away and leaves the scale where it was.
                apply = p => transform.localScale = rest + amount * (float)(Math.Sin(p * Math.PI * 6) * (1 - p));
                break;
            case "color":
            case "fade":
                List<Material> materials = new List<Material>();
                Materials(transform, Flag("includechildren", true, args), materials);
                List<Color> from = materials.ConvertAll(m => m.color);
                apply = p =>
                {
                    for (int i = 0; i < materials.Count; i++)
                    {
                        Color to = kind == "fade" ? new Color(from[i].r, from[i].g, from[i].b, Number("alpha", 0f, args))
                            : (Color)args["color"];
                        materials[i].color = new Color(from[i].r + (to.r - from[i].r) * p, from[i].g + (to.g - from[i].g) * p,
                            from[i].b + (to.b - from[i].b) * p, from[i].a + (to.a - from[i].a) * p);
                    }
                };
                break;
            case "audio":
                AudioSource source = audio;
                if (source == null)
                {
                    Debug.LogError("iTween: AudioTo needs an AudioSource on " + name);
                    apply = p => { };
                    break;
                }
                float fromVolume = source.volume, fromPitch = source.pitch;
                float toVolume = Number("volume", fromVolume, args), toPitch = Number("pitch", fromPitch, args);
                apply = p =>
                {
                    source.volume = fromVolume + (toVolume - fromVolume) * p;
                    source.pitch = fromPitch + (toPitch - fromPitch) * p;
                };
                break;
        }
    }

    // The points a move passes: from where the object stands to "position", or along "path".
    Vector3[] Path(Vector3 from, bool local)
    {
        if (args["path"] is Transform[])
        {
            List<Vector3> points = new List<Vector3>();
            if (Flag("movetopath", true, args)) points.Add(from);
            foreach (Transform t in (Transform[])args["path"]) points.Add(local ? t.localPosition : t.position);
            return points.ToArray();
        }
        object position = args["position"];
        Vector3 to = position is Transform ? (local ? ((Transform)position).localPosition : ((Transform)position).position)
            : position != null ? (Vector3)position : from;
        return new[] { from, Axes(to) };
    }

    static Vector3 Along(Vector3[] points, float length, float p)
    {
        float left = length * p;
        for (int i = 1; i < points.Length; i++)
        {
            float piece = (points[i] - points[i - 1]).magnitude;
            if (left <= piece || i == points.Length - 1)
            {
                return Vector3.Lerp(points[i - 1], points[i], piece > 0f ? left / piece : 1f);
            }
            left -= piece;
        }
        return points[0];
    }

    // "x", "y" and "z" set one axis of a vector argument.
    Vector3 Axes(Vector3 v)
    {
        return new Vector3(Number("x", v.x, args), Number("y", v.y, args), Number("z", v.z, args));
    }

    static void Materials(Transform t, bool children, List<Material> into)
    {
        if (t.renderer != null) into.Add(t.renderer.material);
        if (!children) return;
        foreach (Transform child in t) Materials(child, true, into);
    }

    static float Number(string key, float fallback, Hashtable args)
    {
        return args[key] == null ? fallback : Convert.ToSingle(args[key]);
    }

    static bool Flag(string key, bool fallback, Hashtable args)
    {
        return args[key] == null ? fallback : (bool)args[key];
    }

    static float Ease(EaseType ease, float p)
    {
        switch (ease)
        {
            case EaseType.linear: return p;
            case EaseType.easeInOutCubic: return p < 0.5f ? 4 * p * p * p : 1 - (float)Math.Pow(2 - 2 * p, 3) / 2;
            case EaseType.easeOutBack: return 1 + 2.70158f * (float)Math.Pow(p - 1, 3) + 1.70158f * (p - 1) * (p - 1);
            case EaseType.easeOutElastic:
                return p >= 1 ? 1 : (float)(Math.Pow(2, -10 * p) * Math.Sin((10 * p - 0.75) * 2 * Math.PI / 3) + 1);
            case EaseType.easeOutSine: return (float)Math.Sin(p * Math.PI / 2);
            default: return p >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * p);
        }
    }
}
