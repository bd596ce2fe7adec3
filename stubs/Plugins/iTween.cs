// Stand-in for the iTween animation plugin (not available here): each call adds an iTween component to the target
// that counts time on the engine's simulated clock (Time.deltaTime, advanced by frames), moves the value linearly
// from its start to its end over "time" (or distance / "speed") after "delay", sets the exact end value and then
// sends "oncomplete" (with "oncompleteparams" if given) to "oncompletetarget" (default: the tweened object).
// Easing is accepted and drawn as linear; only the end value is exact. "looptype" loop restarts from the start.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only four ease types are declared here, while iTween declares many more, such as spring and
    /// the bounce curves.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeOutQuad,
        easeOutCirc,
        easeInOutBack
    }

    /// <summary>
    /// This enum has no pingPong member, unlike iTween's LoopType. A "pingpong" looptype string
    /// fails the "loop" check in Update, so the tween stops instead of running back.
    /// </summary>
    public enum LoopType
    {
        none,
        loop
    }

    enum Property
    {
        Position,
        LocalPosition,
        Scale,
        Rotation,
        LocalRotation
    }

    enum Mode
    {
        To,
        Add,
        Shake
    }

    /// <summary>
    /// Shake offsets come from this generator seeded with 1, so every run of the program gives the
    /// same jitter, while iTween draws them from UnityEngine.Random.
    /// </summary>
    static readonly System.Random shakeRandom = new System.Random(1);

    Hashtable args;
    Property property;
    Mode mode;
    Vector3 amount;
    Vector3 start;
    Vector3 end;
    bool startFixed;
    float time;
    float delay;
    float elapsed;
    bool running;
    bool stopped;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, IsLocal(args) ? Property.LocalPosition : Property.Position, Mode.To, false);
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Launch(target, args, IsLocal(args) ? Property.LocalPosition : Property.Position, Mode.To, true);
    }

    public static void MoveAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, Property.Position, Mode.Add, false);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Property.Scale, Mode.To, false);
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Launch(target, args, Property.Scale, Mode.To, true);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, IsLocal(args) ? Property.LocalRotation : Property.Rotation, Mode.To, false);
    }

    // RotateBy counts whole turns (z = 0.5 is half a turn); RotateAdd counts degrees.
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Hashtable degrees = new Hashtable(args);
        foreach (string axis in new[] { "x", "y", "z" })
        {
            if (degrees.ContainsKey(axis))
            {
                degrees[axis] = ToFloat(degrees[axis]) * 360f;
            }
        }
        Launch(target, degrees, Property.LocalRotation, Mode.Add, false);
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Launch(target, args, Property.LocalRotation, Mode.Add, false);
    }

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, args, IsLocal(args) ? Property.LocalPosition : Property.Position, Mode.Shake, false);
    }

    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        Launch(target, args, IsLocal(args) ? Property.LocalRotation : Property.Rotation, Mode.Shake, false);
    }

    public static void ShakeScale(GameObject target, Hashtable args)
    {
        Launch(target, args, Property.Scale, Mode.Shake, false);
    }

    static void Launch(GameObject target, Hashtable args, Property property, Mode mode, bool from)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.property = property;
        tween.mode = mode;
        tween.amount = Axes(args, Vector3.zero);
        tween.time = args.ContainsKey("time") ? ToFloat(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? ToFloat(args["delay"]) : 0f;
        if (from)
        {
            // The object jumps to the given values at once and goes back to where it was.
            Vector3 current = tween.Read();
            tween.end = current;
            tween.start = tween.Target(current);
            tween.startFixed = true;
            tween.Write(tween.start);
        }
    }

    static bool IsLocal(Hashtable args)
    {
        return args.ContainsKey("islocal") && (bool)args["islocal"];
    }

    static float ToFloat(object value)
    {
        return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    // The "x"/"y"/"z" entries laid over a base vector.
    static Vector3 Axes(Hashtable args, Vector3 baseValue)
    {
        if (args.ContainsKey("x"))
        {
            baseValue.x = ToFloat(args["x"]);
        }
        if (args.ContainsKey("y"))
        {
            baseValue.y = ToFloat(args["y"]);
        }
        if (args.ContainsKey("z"))
        {
            baseValue.z = ToFloat(args["z"]);
        }
        return baseValue;
    }

    // End value of a "To" tween from the current value: the whole vector, then single axes.
    Vector3 Target(Vector3 current)
    {
        string key = property == Property.Scale ? "scale" : property == Property.Position || property == Property.LocalPosition ? "position" : "rotation";
        if (args.ContainsKey(key) && args[key] is Vector3)
        {
            current = (Vector3)args[key];
        }
        return Axes(args, current);
    }

    string Group()
    {
        if (mode == Mode.Shake)
        {
            return "shake" + property;
        }
        return property == Property.Scale ? "scale" : property == Property.Position || property == Property.LocalPosition ? "move" : "rotate";
    }

    Vector3 Read()
    {
        switch (property)
        {
            case Property.Position: return transform.position;
            case Property.LocalPosition: return transform.localPosition;
            case Property.Scale: return transform.localScale;
            case Property.Rotation: return transform.eulerAngles;
            default: return transform.localEulerAngles;
        }
    }

    void Write(Vector3 value)
    {
        switch (property)
        {
            case Property.Position: transform.position = value; break;
            case Property.LocalPosition: transform.localPosition = value; break;
            case Property.Scale: transform.localScale = value; break;
            case Property.Rotation: transform.eulerAngles = value; break;
            default: transform.localEulerAngles = value; break;
        }
    }

    void Begin()
    {
        running = true;
        // A newer tween of the same kind takes over from a running one, as in iTween.
        foreach (iTween other in GetComponents<iTween>())
        {
            if (other != this && other.running && !other.stopped && other.Group() == Group())
            {
                other.Stop();
            }
        }
        if (!startFixed)
        {
            start = Read();
            end = mode == Mode.To ? Target(start) : mode == Mode.Add ? start + amount : start;
        }
        if (args.ContainsKey("speed") && mode != Mode.Shake)
        {
            float speed = ToFloat(args["speed"]);
            time = speed > 0f ? Vector3.Distance(start, end) / speed : 0f;
        }
    }

    void Stop()
    {
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        // Only scaled Time.deltaTime is counted. An "ignoretimescale" entry, which makes iTween
        // use real time, is never read here, so a zero time scale also halts these tweens.
        elapsed += Time.deltaTime;
        if (!running)
        {
            if (elapsed < delay)
            {
                return;
            }
            elapsed -= delay;
            Begin();
        }
        if (elapsed < time)
        {
            float t = elapsed / time;
            if (mode == Mode.Shake)
            {
                Vector3 jitter = new Vector3(Jitter(amount.x), Jitter(amount.y), Jitter(amount.z));
                Write(start + jitter * (1f - t));
            }
            else
            {
                Write(start + (end - start) * t);
            }
            return;
        }
        Write(end);
        bool loop = args.ContainsKey("looptype") && args["looptype"].ToString() == "loop";
        if (loop)
        {
            elapsed = 0f;
            Write(start);
        }
        else
        {
            Stop();
        }
        Complete();
    }

    static float Jitter(float range)
    {
        return ((float)shakeRandom.NextDouble() * 2f - 1f) * range;
    }

    /// <summary>
    /// Only "oncomplete" is sent. iTween's "onstart" and "onupdate" callbacks, along with their
    /// target and params keys, are never called in this stub.
    /// </summary>
    void Complete()
    {
        if (!args.ContainsKey("oncomplete"))
        {
            return;
        }
        GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
        if (receiver == null)
        {
            return;
        }
        string method = args["oncomplete"].ToString();
        if (args.ContainsKey("oncompleteparams"))
        {
            receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
    }
}
