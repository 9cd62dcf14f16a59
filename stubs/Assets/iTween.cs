// Stand-in for the iTween tweening asset (not the asset's code): Hash, MoveFrom and MoveTo with the
// keys "x" or "y", "time" and "oncomplete". The object really moves, in a straight line, over the
// time; then the oncomplete method is sent to it. A new tween on an object stops the one before.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 from, to;
    private float duration, elapsed;
    private string oncomplete;
    private bool stopped;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Vector3 end = target.transform.position;
        Vector3 start = Moved(end, args);
        target.transform.position = start;
        Launch(target, start, end, args);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 start = target.transform.position;
        Launch(target, start, Moved(start, args), args);
    }

    private static Vector3 Moved(Vector3 position, Hashtable args)
    {
        if (args.ContainsKey("x"))
        {
            position.x = Convert.ToSingle(args["x"]);
        }
        if (args.ContainsKey("y"))
        {
            position.y = Convert.ToSingle(args["y"]);
        }
        return position;
    }

    private static void Launch(GameObject target, Vector3 start, Vector3 end, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            running.stopped = true;
            Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.from = start;
        tween.to = end;
        tween.duration = Convert.ToSingle(args["time"]);
        tween.oncomplete = args["oncomplete"] as string;
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = Math.Min(1, elapsed / duration);
        transform.position = from + (to - from) * t;
        if (t >= 1)
        {
            stopped = true;
            Destroy(this);
            if (oncomplete != null)
            {
                gameObject.SendMessage(oncomplete);
            }
        }
    }
}
