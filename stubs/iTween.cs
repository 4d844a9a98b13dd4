// Stand-in for the iTween tweening library: MoveTo (linear, over "time" or at "speed") and Hash; easing is ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 target, from;
    float time, speed, elapsed, duration;
    string oncomplete;
    GameObject oncompletetarget;
    bool running;

    // Key/value pairs.
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    // Moves target's position; a move already running on it is replaced.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in args) a[e.Key.ToString()] = e.Value;
        iTween tw = null;
        foreach (var t in target.GetComponents<iTween>()) if (!t.m_PendingDestroy) tw = t;
        if (tw == null) tw = target.AddComponent<iTween>();
        var p = a["position"];
        tw.target = p is Vector2 v2 ? (Vector3)v2 : (Vector3)p;
        tw.time = a.TryGetValue("time", out var ti) ? Convert.ToSingle(ti) : -1;
        tw.speed = a.TryGetValue("speed", out var sp) ? Convert.ToSingle(sp) : -1;
        tw.oncomplete = a.TryGetValue("oncomplete", out var oc) ? oc as string : null;
        tw.oncompletetarget = a.TryGetValue("oncompletetarget", out var ot) ? ot as GameObject : target;
        tw.running = false;
    }

    void Update()
    {
        if (!running)
        {
            running = true;
            elapsed = 0;
            from = transform.position;
            // iTween's default is one second when neither time nor speed is given.
            duration = time >= 0 ? time : speed > 0 ? Vector3.Distance(from, target) / speed : 1;
        }
        elapsed += Time.deltaTime;
        if (elapsed < duration)
        {
            transform.position = Vector3.Lerp(from, target, elapsed / duration);
            return;
        }
        transform.position = target;
        Destroy(this);
        if (oncomplete != null && oncompletetarget != null)
            oncompletetarget.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
    }
}
