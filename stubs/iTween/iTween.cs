// Stand-in for iTween: Hash and ColorTo with the keys the code passes ("color", "time",
// "includechildren"). As in iTween, each tween is an iTween component on the target object, run by
// its Update on game time (so it pauses while the object is inactive and ends with the object); a
// new ColorTo on an object replaces the one running there. The colour moved is the object's UI
// graphic's, else its sprite's, else its renderer material's; iTween's default ease (easeOutExpo)
// and time (1 s) apply.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    private Color _to;
    private float _time;
    private Color _from;
    private float _elapsed;
    private bool _started;
    private bool _done;

    // Pairs of key and value; keys are matched without regard to case.
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return table;
        }
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ColorTo(GameObject target, Hashtable args)
    {
        bool includeChildren = !args.ContainsKey("includechildren") || (bool)args["includechildren"];
        if (includeChildren)
        {
            foreach (Transform child in target.transform)
            {
                ColorTo(child.gameObject, args);
            }
        }
        foreach (iTween running in target.GetComponents<iTween>())
        {
            running._done = true;
            Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween._to = args.ContainsKey("color") ? (Color)args["color"] : Color.white;
        tween._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    private void Update()
    {
        if (_done)
        {
            return;
        }
        if (!_started)
        {
            // The start colour is read when the tween starts, as iTween does.
            _started = true;
            _from = ReadColor();
        }
        _elapsed += Time.deltaTime;
        if (_elapsed >= _time)
        {
            WriteColor(_to);
            _done = true;
            Destroy(this);
            return;
        }
        float t = _elapsed / _time;
        WriteColor(Color.LerpUnclamped(_from, _to, 1f - Mathf.Pow(2f, -10f * t)));
    }

    private Color ReadColor()
    {
        Graphic graphic = GetComponent<Graphic>();
        if (graphic != null)
        {
            return graphic.color;
        }
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            return sprite.color;
        }
        Renderer renderer = GetComponent<Renderer>();
        if (renderer != null && renderer.material != null)
        {
            return renderer.material.color;
        }
        return _to;
    }

    private void WriteColor(Color color)
    {
        Graphic graphic = GetComponent<Graphic>();
        if (graphic != null)
        {
            graphic.color = color;
            return;
        }
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            sprite.color = color;
            return;
        }
        Renderer renderer = GetComponent<Renderer>();
        if (renderer != null && renderer.material != null)
        {
            renderer.material.color = color;
        }
    }
}
