// Stand-in for the LeanTween tweening library: scaleX and scaleY tweens, with setLoopPingPong, run on the
// engine stand-in's frames by a helper object, as the library does with its own.
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr scaleX(GameObject gameObject, float to, float time) => Add(new LTDescr(gameObject, 0, to, time));
    public static LTDescr scaleY(GameObject gameObject, float to, float time) => Add(new LTDescr(gameObject, 1, to, time));

    static LTDescr Add(LTDescr tween)
    {
        if (!FindObjectOfType<LeanTween>()) new GameObject("~LeanTween").AddComponent<LeanTween>();
        tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        tweens.RemoveAll(t => !t.Step(Time.deltaTime));
    }
}

public class LTDescr
{
    readonly GameObject target;
    readonly int axis;
    readonly float from, to, time;
    float elapsed;
    bool pingPong;

    internal LTDescr(GameObject target, int axis, float to, float time)
    {
        this.target = target;
        this.axis = axis;
        from = axis == 0 ? target.transform.localScale.x : target.transform.localScale.y;
        this.to = to;
        this.time = time;
    }

    /// <summary>Goes to the value and back, over and over.</summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    /// <summary>Moves the scale on; false once the tween is over or its object is gone.</summary>
    internal bool Step(float deltaTime)
    {
        if (!target) return false;
        elapsed += deltaTime;
        float t = elapsed / time;
        if (pingPong) t = t % 2 > 1 ? 2 - t % 2 : t % 2;
        Vector3 scale = target.transform.localScale;
        float value = from + (to - from) * System.Math.Min(t, 1);
        if (axis == 0) scale.x = value; else scale.y = value;
        target.transform.localScale = scale;
        return pingPong || t < 1;
    }
}
