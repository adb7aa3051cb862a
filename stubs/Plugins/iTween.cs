// Stand-in for iTween (the tweening kit), not the kit itself: written from its callers in src/.
// Each tween is a component on its target that brings it to the end value over its time on the
// frame loop (linear easing), then sends its oncomplete message. Paths are Catmull-Rom curves
// through their nodes.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale, Color, Shake }

    Kind kind;
    Hashtable args;
    float duration, delay, elapsed;
    bool ignoreTimeScale;
    Vector3 fromVec, toVec, shakeAmount, shakeOrigin;
    Color fromColor, toColor;
    bool colorSet, started;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // A trailing odd argument is dropped here, whereas iTween logs an error and returns null
        // when the count is odd.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, 0); }
    public static void MoveFrom(GameObject target, Vector3 position, float time) { MoveFrom(target, Hash("position", position, "time", time)); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, -1); }
    public static void MoveAdd(GameObject target, Vector3 amount, float time) { MoveAdd(target, Hash("amount", amount, "time", time)); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, 1); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, 0); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, args, 0); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args, 0); }

    /// <summary>Stops every tween on the target where it is.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.Finish(false);
    }

    static void Launch(GameObject target, Kind kind, Hashtable args, int mode)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        t.delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
        t.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        Transform tr = target.transform;
        switch (kind)
        {
            case Kind.Move:
                // Moves are always in world space here; iTween also reads an islocal key, which
                // this stub ignores.
                if (mode == 1) { t.fromVec = tr.position; t.toVec = tr.position + (Vector3)args["amount"]; }
                else if (mode == -1) { t.toVec = tr.position; t.fromVec = (Vector3)args["position"]; tr.position = t.fromVec; }
                else { t.fromVec = tr.position; t.toVec = (Vector3)args["position"]; }
                break;
            case Kind.Scale:
                t.fromVec = tr.localScale;
                t.toVec = (Vector3)args["scale"];
                break;
            case Kind.Shake:
                t.shakeAmount = (Vector3)args["amount"];
                break;
        }
    }

    void Update()
    {
        if (!started)
        {
            delay -= ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            if (delay > 0f) return;
            started = true;
            shakeOrigin = transform.localPosition;
            if (kind == Kind.Color) BeginColor();
        }
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        Apply(p);
        if (p >= 1f) Finish(true);
    }

    void BeginColor()
    {
        Renderer r = renderer;
        SpriteText text = GetComponent<SpriteText>();
        fromColor = text != null ? text.color : r != null ? r.material.color : Color.white;
        toColor = args.ContainsKey("color") ? (Color)args["color"] : fromColor;
        // Only the color, a and alpha keys are read here; iTween also takes r, g and b keys.
        if (args.ContainsKey("a")) toColor.a = System.Convert.ToSingle(args["a"]);
        if (args.ContainsKey("alpha")) toColor.a = System.Convert.ToSingle(args["alpha"]);
        colorSet = true;
    }

    void Apply(float p)
    {
        switch (kind)
        {
            case Kind.Move: transform.position = Vector3.Lerp(fromVec, toVec, p); break;
            case Kind.Scale: transform.localScale = Vector3.Lerp(fromVec, toVec, p); break;
            case Kind.Shake:
                transform.localPosition = p >= 1f ? shakeOrigin : shakeOrigin + Vector3.Scale(shakeAmount, Random.insideUnitSphere) * (1f - p);
                break;
            case Kind.Color:
                if (!colorSet) return;
                Color c = Color.Lerp(fromColor, toColor, p);
                SpriteText text = GetComponent<SpriteText>();
                // Only this object is coloured here, whereas iTween's ColorTo also colours the
                // children by default.
                if (text != null) text.SetColor(c);
                else if (renderer != null) renderer.material.color = c;
                break;
        }
    }

    void Finish(bool complete)
    {
        // Only oncomplete is sent; iTween's onstart and onupdate callbacks are never called by
        // this stub.
        if (complete && args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this);
        enabled = false;
    }

    // ---- paths ----

    static Vector3[] Padded(Vector3[] path)
    {
        Vector3[] p = new Vector3[path.Length + 2];
        System.Array.Copy(path, 0, p, 1, path.Length);
        p[0] = path[0] + (path[0] - path[1]);
        p[p.Length - 1] = path[path.Length - 1] + (path[path.Length - 1] - path[path.Length - 2]);
        return p;
    }

    static Vector3 Interpolate(Vector3[] pts, float t)
    {
        int sections = pts.Length - 3;
        int i = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
        float u = t * sections - i;
        Vector3 a = pts[i], b = pts[i + 1], c = pts[i + 2], d = pts[i + 3];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }

    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path.Length < 2) return path.Length == 1 ? path[0] : Vector3.zero;
        return Interpolate(Padded(path), Mathf.Clamp01(percent));
    }

    public static float PathLength(Vector3[] path)
    {
        if (path.Length < 2) return 0f;
        Vector3[] pts = Padded(path);
        float length = 0f;
        Vector3 prev = Interpolate(pts, 0f);
        int steps = path.Length * 20;
        for (int i = 1; i <= steps; i++)
        {
            Vector3 cur = Interpolate(pts, (float)i / steps);
            length += Vector3.Distance(prev, cur);
            prev = cur;
        }
        return length;
    }

    public static void PutOnPath(GameObject target, Vector3[] path, float percent) { target.transform.position = PointOnPath(path, percent); }
}

/// <summary>A named path of nodes placed in a scene.</summary>
public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable() { paths[pathName.ToLower()] = this; }
    void OnDisable() { paths.Remove(pathName.ToLower()); }

    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath p;
        if (paths.TryGetValue(requestedName.ToLower(), out p) && p != null) return p.nodes.ToArray();
        Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
        return null;
    }
}
