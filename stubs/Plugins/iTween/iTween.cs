// Stand-in for iTween: MoveTo and ScaleTo tweens of a transform, eased frame by frame.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One tween, a component on the object it moves or scales. Each frame (Update, Time.deltaTime,
/// or Time.unscaledDeltaTime with "ignoretimescale" true)
/// it waits out "delay", then takes the value from what it is at that moment to the target over
/// "time" along the "easetype" curve (easeOutExpo when none is named). At the end it sets the
/// target exactly, removes itself and sends "oncomplete" to "oncompletetarget" (the tweened
/// object by default), with "oncompleteparams" as the argument when given.
/// Hashtable keys: "x", "y", "z" (one axis each), "position" or "scale" (a Vector3 for all three;
/// "x", "y", "z" then override single axes), "time", "delay", "easetype" (an EaseType or its
/// name), "islocal" (MoveTo: local position instead of world position), "oncomplete",
/// "oncompletetarget", "oncompleteparams".
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInCubic,
        easeOutCubic,
        easeInExpo,
        easeOutExpo
    }

    private enum Property
    {
        Position,
        LocalPosition,
        Scale
    }

    private Property property;
    private Hashtable args;
    private string vectorKey;
    private float duration;
    private float delay;
    private bool unscaled;
    private EaseType ease;
    private string onComplete;
    private GameObject onCompleteTarget;
    private object onCompleteParams;

    private float elapsed;
    private bool running;
    private Vector3 from;
    private Vector3 to;

    /// <summary>
    /// Moves target's position (local with "islocal" true, else world) to the hashtable's values.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
        Launch(target, args, isLocal ? Property.LocalPosition : Property.Position, "position");
    }

    /// <summary>
    /// Scales target's localScale to the hashtable's values.
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Property.Scale, "scale");
    }

    private static void Launch(GameObject target, Hashtable args, Property property, string vectorKey)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.property = property;
        tween.args = args;
        tween.vectorKey = vectorKey;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.unscaled = args.ContainsKey("ignoretimescale") && Convert.ToBoolean(args["ignoretimescale"]);
        tween.ease = args.ContainsKey("easetype") ? ToEaseType(args["easetype"]) : EaseType.easeOutExpo;
        tween.onComplete = args.ContainsKey("oncomplete") ? (string)args["oncomplete"] : null;
        object completeTarget = args["oncompletetarget"];
        tween.onCompleteTarget = completeTarget != null ? (GameObject)completeTarget : target;
        tween.onCompleteParams = args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null;
    }

    void Update()
    {
        elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (!running)
        {
            running = true;
            from = Read();
            to = TargetFrom(from);
        }

        float t = duration > 0f ? Math.Min((elapsed - delay) / duration, 1f) : 1f;
        if (t < 1f)
        {
            Write(from + (to - from) * Ease(ease, t));
            return;
        }

        Write(to);
        Destroy(this);
        if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget)
        {
            if (onCompleteParams != null)
            {
                onCompleteTarget.SendMessage(onComplete, onCompleteParams);
            }
            else
            {
                onCompleteTarget.SendMessage(onComplete);
            }
        }
    }

    /// <summary>
    /// The end value: the hashtable's vector if given, else the start value, with any "x", "y",
    /// "z" replacing that axis.
    /// </summary>
    private Vector3 TargetFrom(Vector3 start)
    {
        Vector3 target = args.ContainsKey(vectorKey) ? (Vector3)args[vectorKey] : start;
        if (args.ContainsKey("x"))
        {
            target.x = Convert.ToSingle(args["x"]);
        }
        if (args.ContainsKey("y"))
        {
            target.y = Convert.ToSingle(args["y"]);
        }
        if (args.ContainsKey("z"))
        {
            target.z = Convert.ToSingle(args["z"]);
        }
        return target;
    }

    private Vector3 Read()
    {
        switch (property)
        {
            case Property.LocalPosition:
                return transform.localPosition;
            case Property.Scale:
                return transform.localScale;
            default:
                return transform.position;
        }
    }

    private void Write(Vector3 value)
    {
        switch (property)
        {
            case Property.LocalPosition:
                transform.localPosition = value;
                break;
            case Property.Scale:
                transform.localScale = value;
                break;
            default:
                transform.position = value;
                break;
        }
    }

    private static EaseType ToEaseType(object value)
    {
        if (value is EaseType)
        {
            return (EaseType)value;
        }
        return (EaseType)Enum.Parse(typeof(EaseType), value.ToString(), true);
    }

    /// <summary>
    /// The share of the way covered at t, the share of the time gone (both 0 to 1).
    /// </summary>
    private static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeOutCubic:
                float u = t - 1f;
                return u * u * u + 1f;
            case EaseType.easeInExpo:
                return t <= 0f ? 0f : (float)Math.Pow(2.0, 10.0 * (t - 1f));
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
            default:
                return t;
        }
    }
}
