// Stand-in for iTween (Bob Berkebile's iTween animation plug-in): MoveTo, ValueTo, Hash, Stop, EaseType.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween, held as a component on the tweened object. MoveTo moves the object's (local)
/// position, ValueTo interpolates a float and reports it through "onupdate"; both advance by
/// Time.deltaTime after their "delay", and SendMessage "oncomplete" when done, then remove themselves.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
        easeInQuart,
        easeOutQuart,
        easeInOutQuart,
        easeInQuint,
        easeOutQuint,
        easeInOutQuint,
        easeInSine,
        easeOutSine,
        easeInOutSine,
        easeInExpo,
        easeOutExpo,
        easeInOutExpo,
        easeInCirc,
        easeOutCirc,
        easeInOutCirc,
        linear,
        spring,
        easeInBounce,
        easeOutBounce,
        easeInOutBounce,
        easeInBack,
        easeOutBack,
        easeInOutBack,
        easeInElastic,
        easeOutElastic,
        easeInOutElastic,
        punch
    }

    const float DefaultTime = 1f;
    const EaseType DefaultEaseType = EaseType.easeOutExpo;

    string method;
    Hashtable args;
    float time;
    float delay;
    float runningTime;
    float delayElapsed;
    bool running;
    bool stopped;
    EaseType easeType;

    bool isLocal;
    Vector3 fromPosition;
    Vector3 toPosition;

    float fromValue;
    float toValue;
    float currentValue;

    /// <summary>Builds the argument table from name/value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2)
        {
            table.Add(args[i], args[i + 1]);
        }
        return table;
    }

    /// <summary>Moves the object to "position" (or "x"/"y"/"z"), in local space when "islocal" is true.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    /// <summary>Interpolates from "from" to "to", sending each value to "onupdate".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, "value", args);
    }

    /// <summary>Stops and removes every tween on the object.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Dispose();
        }
    }

    static void Launch(GameObject target, string method, Hashtable args)
    {
        if (target == null)
        {
            return;
        }
        Hashtable clean = CleanArgs(args);
        if (method == "move")
        {
            // A newer move on the same object replaces the running one.
            foreach (iTween other in target.GetComponents<iTween>())
            {
                if (other.method == method && !other.stopped)
                {
                    other.Dispose();
                }
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.Setup(method, clean);
    }

    // Keys lower-cased; ints and doubles turned into floats.
    static Hashtable CleanArgs(Hashtable args)
    {
        Hashtable clean = new Hashtable();
        if (args == null)
        {
            return clean;
        }
        foreach (DictionaryEntry entry in args)
        {
            string key = entry.Key == null ? string.Empty : entry.Key.ToString().ToLowerInvariant();
            object value = entry.Value;
            if (value is int)
            {
                value = (float)(int)value;
            }
            else if (value is double)
            {
                value = (float)(double)value;
            }
            else if (value is long)
            {
                value = (float)(long)value;
            }
            clean[key] = value;
        }
        return clean;
    }

    void Setup(string tweenMethod, Hashtable tweenArgs)
    {
        method = tweenMethod;
        args = tweenArgs;
        // Keys such as "speed", "looptype" and "ignoretimescale" are never read in this stub. A
        // tween therefore always runs once, over "time" seconds of scaled Time.deltaTime. iTween,
        // by contrast, also honours these keys.
        time = args.Contains("time") ? ToFloat(args["time"]) : DefaultTime;
        delay = args.Contains("delay") ? ToFloat(args["delay"]) : 0f;
        isLocal = args.Contains("islocal") && args["islocal"] is bool && (bool)args["islocal"];
        easeType = DefaultEaseType;
        if (args.Contains("easetype"))
        {
            object value = args["easetype"];
            if (value is EaseType)
            {
                easeType = (EaseType)value;
            }
            else if (value is string)
            {
                EaseType parsed;
                if (Enum.TryParse((string)value, true, out parsed))
                {
                    easeType = parsed;
                }
            }
        }
        if (method == "value")
        {
            // A missing "from" or "to" becomes 0 here, and a missing "onupdate" is allowed.
            // iTween's ValueTo instead logs an error and starts no tween when "from", "to" or
            // "onupdate" is absent.
            fromValue = args.Contains("from") ? ToFloat(args["from"]) : 0f;
            toValue = args.Contains("to") ? ToFloat(args["to"]) : 0f;
        }
    }

    static float ToFloat(object value)
    {
        if (value is float)
        {
            return (float)value;
        }
        return value == null ? 0f : Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    void Update()
    {
        if (stopped || args == null)
        {
            return;
        }
        if (!running)
        {
            if (delayElapsed < delay)
            {
                delayElapsed += Time.deltaTime;
                if (delayElapsed < delay)
                {
                    return;
                }
            }
            Begin();
            return;
        }
        runningTime += Time.deltaTime;
        if (runningTime >= time)
        {
            Apply(1f);
            Callback("onupdate");
            Callback("oncomplete");
            Dispose();
        }
        else
        {
            Apply(Ease(easeType, runningTime / time));
            Callback("onupdate");
        }
    }

    void Begin()
    {
        running = true;
        runningTime = 0f;
        if (method == "move")
        {
            fromPosition = isLocal ? transform.localPosition : transform.position;
            toPosition = fromPosition;
            if (args.Contains("position"))
            {
                object position = args["position"];
                if (position is Transform)
                {
                    Transform t = (Transform)position;
                    toPosition = isLocal ? t.localPosition : t.position;
                }
                else if (position is Vector3)
                {
                    toPosition = (Vector3)position;
                }
            }
            if (args.Contains("x"))
            {
                toPosition.x = ToFloat(args["x"]);
            }
            if (args.Contains("y"))
            {
                toPosition.y = ToFloat(args["y"]);
            }
            if (args.Contains("z"))
            {
                toPosition.z = ToFloat(args["z"]);
            }
        }
        Callback("onstart");
        if (time <= 0f)
        {
            Apply(1f);
            Callback("onupdate");
            Callback("oncomplete");
            Dispose();
        }
    }

    void Apply(float eased)
    {
        if (method == "move")
        {
            Vector3 p = eased == 1f
                ? toPosition
                : new Vector3(
                    fromPosition.x + (toPosition.x - fromPosition.x) * eased,
                    fromPosition.y + (toPosition.y - fromPosition.y) * eased,
                    fromPosition.z + (toPosition.z - fromPosition.z) * eased);
            if (isLocal)
            {
                transform.localPosition = p;
            }
            else
            {
                transform.position = p;
            }
        }
        else if (method == "value")
        {
            currentValue = eased == 1f ? toValue : fromValue + (toValue - fromValue) * eased;
        }
    }

    // Sends the named callback ("onupdate", "oncomplete", ...) to its target, by default this object.
    void Callback(string kind)
    {
        if (stopped || !args.Contains(kind))
        {
            return;
        }
        string methodName = args[kind] as string;
        if (string.IsNullOrEmpty(methodName))
        {
            return;
        }
        GameObject target = args[kind + "target"] as GameObject;
        if (target == null)
        {
            target = gameObject;
        }
        object parameter;
        if (method == "value" && kind == "onupdate")
        {
            parameter = currentValue;
        }
        else
        {
            parameter = args[kind + "params"];
        }
        if (parameter == null)
        {
            target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            target.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Dispose()
    {
        if (stopped)
        {
            return;
        }
        stopped = true;
        Destroy(this);
    }

    // Penner's easing equations over the normalised progress p in [0, 1].
    static float Ease(EaseType type, float p)
    {
        switch (type)
        {
            case EaseType.easeInQuad: return p * p;
            case EaseType.easeOutQuad: return 1f - (1f - p) * (1f - p);
            case EaseType.easeInOutQuad: return InOut(p, x => x * x);
            case EaseType.easeInCubic: return p * p * p;
            case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - p, 3f);
            case EaseType.easeInOutCubic: return InOut(p, x => x * x * x);
            case EaseType.easeInQuart: return Mathf.Pow(p, 4f);
            case EaseType.easeOutQuart: return 1f - Mathf.Pow(1f - p, 4f);
            case EaseType.easeInOutQuart: return InOut(p, x => Mathf.Pow(x, 4f));
            case EaseType.easeInQuint: return Mathf.Pow(p, 5f);
            case EaseType.easeOutQuint: return 1f - Mathf.Pow(1f - p, 5f);
            case EaseType.easeInOutQuint: return InOut(p, x => Mathf.Pow(x, 5f));
            case EaseType.easeInSine: return 1f - Mathf.Cos(p * Mathf.PI * 0.5f);
            case EaseType.easeOutSine: return Mathf.Sin(p * Mathf.PI * 0.5f);
            case EaseType.easeInOutSine: return 0.5f * (1f - Mathf.Cos(p * Mathf.PI));
            case EaseType.easeInExpo: return p <= 0f ? 0f : Mathf.Pow(2f, 10f * (p - 1f));
            case EaseType.easeOutExpo: return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
            case EaseType.easeInOutExpo: return InOut(p, x => x <= 0f ? 0f : Mathf.Pow(2f, 10f * (x - 1f)));
            case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - p * p);
            case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (p - 1f) * (p - 1f));
            case EaseType.easeInOutCirc: return InOut(p, x => 1f - Mathf.Sqrt(1f - x * x));
            case EaseType.spring:
                return (Mathf.Sin(p * Mathf.PI * (0.2f + 2.5f * p * p * p)) * Mathf.Pow(1f - p, 2.2f) + p) * (1f + 1.2f * (1f - p));
            case EaseType.easeInBounce: return 1f - OutBounce(1f - p);
            case EaseType.easeOutBounce: return OutBounce(p);
            case EaseType.easeInOutBounce: return InOut(p, x => 1f - OutBounce(1f - x));
            case EaseType.easeInBack: return InBack(p);
            case EaseType.easeOutBack: return 1f - InBack(1f - p);
            case EaseType.easeInOutBack: return InOut(p, InBack);
            case EaseType.easeInElastic: return InElastic(p);
            case EaseType.easeOutElastic: return 1f - InElastic(1f - p);
            case EaseType.easeInOutElastic: return InOut(p, InElastic);
            default: return p;
        }
    }

    static float InOut(float p, Func<float, float> easeIn)
    {
        return p < 0.5f ? easeIn(p * 2f) * 0.5f : 1f - easeIn((1f - p) * 2f) * 0.5f;
    }

    static float InBack(float p)
    {
        const float s = 1.70158f;
        return p * p * ((s + 1f) * p - s);
    }

    static float InElastic(float p)
    {
        if (p <= 0f || p >= 1f)
        {
            return p <= 0f ? 0f : 1f;
        }
        const float period = 0.3f;
        return -Mathf.Pow(2f, 10f * (p - 1f)) * Mathf.Sin(((p - 1f) - period / 4f) * (2f * Mathf.PI) / period);
    }

    static float OutBounce(float p)
    {
        if (p < 1f / 2.75f)
        {
            return 7.5625f * p * p;
        }
        if (p < 2f / 2.75f)
        {
            p -= 1.5f / 2.75f;
            return 7.5625f * p * p + 0.75f;
        }
        if (p < 2.5f / 2.75f)
        {
            p -= 2.25f / 2.75f;
            return 7.5625f * p * p + 0.9375f;
        }
        p -= 2.625f / 2.75f;
        return 7.5625f * p * p + 0.984375f;
    }
}
