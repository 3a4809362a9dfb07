// Stand-in for the iTween plugin: each tween is a component on the tweened object that changes a
// value over "time" after "delay" (linear easing), sends each value to "onupdate", and at the end
// sends "oncomplete" to "oncompletetarget" (default: the tweened object). Keys are in any case.
// A new move, scale, rotate or fade that starts stops the running one of the same kind.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private enum Kind { Value, Move, Scale, Rotate, Fade }
    private Kind _eKind;
    private Hashtable _oArgs;
    private float _fElapsed, _fFrom, _fTo;
    private Vector3 _oFrom, _oTo;
    private bool _bRunning, _bDone;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void ValueTo(GameObject target, Hashtable args) => _add(target, Kind.Value, args);
    public static void MoveTo(GameObject target, Hashtable args) => _add(target, Kind.Move, args);
    public static void ScaleTo(GameObject target, Hashtable args) => _add(target, Kind.Scale, args);
    public static void RotateTo(GameObject target, Hashtable args) => _add(target, Kind.Rotate, args);
    public static void FadeTo(GameObject target, Hashtable args) => _add(target, Kind.Fade, args);

    private static void _add(GameObject target, Kind eKind, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t._eKind = eKind;
        t._oArgs = args;
    }

    private float _num(string szKey, float fDefault) => _oArgs.ContainsKey(szKey) ? Convert.ToSingle(_oArgs[szKey]) : fDefault;

    private Vector3 _target(Vector3 oCurrent, string szWhole)
    {
        // Only a Vector3 is taken as a whole target here. iTween also accepts a Transform for
        // position, scale or rotation, and such a value falls back to the x, y and z keys in this
        // stub.
        if (_oArgs[szWhole] is Vector3 v) return v;
        return new Vector3(_num("x", oCurrent.x), _num("y", oCurrent.y), _num("z", oCurrent.z));
    }

    private bool _local => _oArgs["islocal"] is bool b && b;

    private void _begin()
    {
        _bRunning = true;
        if (_eKind != Kind.Value)
        {
            foreach (iTween t in gameObject.m_aComponents.OfType<iTween>().Where(t => t != this && t._bRunning && t._eKind == _eKind))
            {
                t._bDone = true;
                Destroy(t);
            }
        }
        switch (_eKind)
        {
            // Value tweens take numbers only, read through Convert.ToSingle, while iTween's
            // ValueTo also tweens vectors, colours and rects.
            case Kind.Value: _fFrom = _num("from", 0); _fTo = _num("to", 0); break;
            case Kind.Move: _oFrom = _local ? transform.localPosition : transform.position; _oTo = _target(_oFrom, "position"); break;
            case Kind.Scale: _oFrom = transform.localScale; _oTo = _target(_oFrom, "scale"); break;
            case Kind.Rotate: _oFrom = transform.localEulerAngles; _oTo = _target(_oFrom, "rotation"); break;
            case Kind.Fade: _fFrom = GetComponent<SpriteRenderer>().color.a; _fTo = _num("alpha", 0); break;
        }
        _send("onstart", null);
    }

    void Update()
    {
        if (_bDone) return;
        _fElapsed += Time.deltaTime;
        float fDelay = _num("delay", 0), fTime = _num("time", 1);
        if (_fElapsed < fDelay) return;
        if (!_bRunning) _begin();
        float p = fTime <= 0 ? 1 : Math.Min(1, (_fElapsed - fDelay) / fTime);
        switch (_eKind)
        {
            case Kind.Value: _send("onupdate", _fFrom + (_fTo - _fFrom) * p); break;
            case Kind.Move:
                if (_local) transform.localPosition = Vector3.Lerp(_oFrom, _oTo, p);
                else transform.position = Vector3.Lerp(_oFrom, _oTo, p);
                break;
            case Kind.Scale: transform.localScale = Vector3.Lerp(_oFrom, _oTo, p); break;
            case Kind.Rotate: transform.localEulerAngles = Vector3.Lerp(_oFrom, _oTo, p); break;
            case Kind.Fade:
                SpriteRenderer r = GetComponent<SpriteRenderer>();
                r.color = new Color(r.color.r, r.color.g, r.color.b, _fFrom + (_fTo - _fFrom) * p);
                break;
        }
        if (p >= 1)
        {
            _bDone = true;
            Destroy(this);
            _send("oncomplete", null);
        }
    }

    private void _send(string szKey, object oValue)
    {
        if (!(_oArgs[szKey] is string szMethod)) return;
        GameObject oTarget = _oArgs[szKey + "target"] as GameObject ?? gameObject;
        if (oTarget) oTarget.SendMessage(szMethod, _oArgs[szKey + "params"] ?? oValue);
    }
}
