// Stand-in for the Unity player loop (the host that Unity itself is): it loads scenes, runs frames
// (mouse messages, Start, Update, coroutines, deferred Destroy), and prints the screen as text, since
// the renderer is not rebuilt. Player/ and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> s_aObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_aBehaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> s_aDestroy = new List<Object>();
        private static readonly List<(MonoBehaviour oOwner, IEnumerator oRoutine)> s_aCoroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static bool s_bBuilding;
        internal static int s_iPendingScene = -1;
        private static GameObject s_oHover;

        /// <summary>The game's scripts, where layouts find their component types.</summary>
        public static Assembly Scripts { get; private set; }
        /// <summary>Set by Application.Quit.</summary>
        public static bool Quit { get; internal set; }

        /// <summary>Clears everything (objects, PlayerPrefs, time, input) and loads scene 0.</summary>
        public static void Start(Assembly oScripts)
        {
            Scripts = oScripts;
            s_iPendingScene = -1;
            foreach (GameObject o in s_aObjects.ToList()) { o.m_bKeep = false; Object.Destroy(o); }
            EndFrame();
            s_aCoroutines.Clear();
            PlayerPrefs.s_aValues.Clear();
            Time.s_iFrames = 0;
            Quit = false;
            AudioListener.volume = 1;
            s_oHover = null;
            SceneManager.LoadScene(0);
            EndFrame();
        }

        public static void Frame()
        {
            Time.s_iFrames++;
            // Only OnMouseOver and OnMouseExit are sent, and there is no click handling;
            // OnMouseEnter, OnMouseDown and the other mouse messages that Unity sends are never
            // raised by this stub.
            _sendMouseMessages();
            foreach (MonoBehaviour mb in s_aBehaviours.ToList())
            {
                if (!mb.m_bStarted && mb && mb.isActiveAndEnabled) { mb.m_bStarted = true; Call(mb, "Start"); }
            }
            foreach (MonoBehaviour mb in s_aBehaviours.ToList())
            {
                if (mb.m_bStarted && mb && mb.isActiveAndEnabled) Call(mb, "Update");
            }
            foreach (var c in s_aCoroutines.ToList())
            {
                _step(c.oOwner, c.oRoutine);
            }
            EndFrame();
        }

        public static void Run(float fSeconds)
        {
            for (int i = 0; i < Math.Round(fSeconds / Time.deltaTime) && !Quit; i++) Frame();
        }

        private static void _sendMouseMessages()
        {
            Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            BoxCollider2D oHit = null;
            foreach (BoxCollider2D c in s_aObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.m_aComponents).OfType<BoxCollider2D>())
            {
                Vector3 oCentre = c.transform.position + (Vector3)c.offset, s = c.transform.lossyScale;
                bool bInside = Math.Abs(p.x - oCentre.x) <= Math.Abs(c.size.x * s.x) / 2 && Math.Abs(p.y - oCentre.y) <= Math.Abs(c.size.y * s.y) / 2;
                // There is no physics raycast as in Unity: among enabled colliders whose scaled
                // box holds the point, the one whose object has the lowest z wins, and on equal z
                // the later one in the list wins.
                if (c.enabled && bInside && (oHit is null || oCentre.z <= oHit.transform.position.z)) oHit = c;
            }
            GameObject oOver = oHit?.gameObject;
            if (!(s_oHover is null) && !ReferenceEquals(s_oHover, oOver) && s_oHover) s_oHover.SendMessage("OnMouseExit");
            s_oHover = oOver;
            oOver?.SendMessage("OnMouseOver");
        }

        internal static void EndFrame()
        {
            while (s_aDestroy.Count > 0)
            {
                Object o = s_aDestroy[0];
                s_aDestroy.RemoveAt(0);
                if (o.m_bDestroyed) continue;
                if (o is GameObject go) _destroyTree(go.transform);
                else if (o is Component c)
                {
                    c.m_bDestroyed = true;
                    c.gameObject.m_aComponents.Remove(c);
                    if (c is MonoBehaviour mb) { s_aBehaviours.Remove(mb); Call(mb, "OnDestroy"); }
                }
                else o.m_bDestroyed = true;
            }
            if (s_iPendingScene >= 0)
            {
                foreach (GameObject o in s_aObjects.Where(o => o.transform.parent is null && !o.m_bKeep).ToList()) Object.Destroy(o);
                int iScene = s_iPendingScene;
                s_iPendingScene = -1;
                EndFrame();
                Layout.Load("scenes/scene" + iScene).Build();
            }
            Input.EndFrame();
        }

        private static void _destroyTree(Transform t)
        {
            t.SetParent(null);
            foreach (Transform oChild in t.m_aChildren.ToList()) _destroyTree(oChild);
            GameObject go = t.gameObject;
            go.m_bDestroyed = true;
            s_aObjects.Remove(go);
            foreach (Component c in go.m_aComponents)
            {
                c.m_bDestroyed = true;
                if (c is MonoBehaviour mb && s_aBehaviours.Remove(mb) && mb.m_bAwoken) Call(mb, "OnDestroy");
            }
        }

        /// <summary>Awake for each script of the active part of the tree that has not had it yet.</summary>
        internal static void Awaken(GameObject go)
        {
            if (s_bBuilding || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.m_aComponents.OfType<MonoBehaviour>().ToList())
            {
                // Only Awake is called; OnEnable, which Unity calls right after Awake when a
                // script becomes active, is never sent by this stub.
                if (!mb.m_bAwoken) { mb.m_bAwoken = true; Call(mb, "Awake"); }
            }
            foreach (Transform oChild in go.transform.m_aChildren.ToList()) Awaken(oChild.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour oOwner, IEnumerator oRoutine)
        {
            s_aCoroutines.Add((oOwner, oRoutine));
            _step(oOwner, oRoutine, true);
            return new Coroutine();
        }

        /// <summary>A coroutine waiting on a WWW resumes once the request is done; the frame waits for it.</summary>
        private static void _step(MonoBehaviour oOwner, IEnumerator oRoutine, bool bFirst = false)
        {
            // Unlike Unity, which keeps running frames while a WWW request is pending, this stub
            // blocks the whole frame until the request ends, so a coroutine that yields a WWW
            // always resumes on the very next frame.
            if (!bFirst && oRoutine.Current is WWW www) www.Wait();
            if (!oOwner || !oRoutine.MoveNext()) s_aCoroutines.Remove((oOwner, oRoutine));
        }

        /// <summary>Calls a method by name on a script, as Unity's messages do: any visibility, no or one argument.</summary>
        internal static bool Call(object oTarget, string szMethod, object oValue = null)
        {
            // Messages are looked up only on types outside this stub assembly (plus iTween),
            // walking up the base classes; the first type that declares the name is the one
            // called, so a derived method hides a base one of the same name.
            for (Type t = oTarget.GetType(); t != null && (t.Assembly != typeof(EngineHost).Assembly || t == typeof(iTween)); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(szMethod, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (m == null) continue;
                ParameterInfo[] aParams = m.GetParameters();
                object[] aArgs = null;
                if (aParams.Length == 1)
                {
                    aArgs = new[] { aParams[0].ParameterType == typeof(object[]) && !(oValue is object[]) ? (oValue == null ? new object[0] : new[] { oValue }) : oValue };
                }
                try { m.Invoke(oTarget, aArgs); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return true;
            }
            return false;
        }

        /// <summary>The screen as text: every active object that draws, with its path, world position, sprite, text and alpha.</summary>
        public static string Look()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"--- screen at {Time.time:0.00}s ---");
            foreach (GameObject o in s_aObjects.Where(o => o.transform.parent is null).ToList()) _look(o.transform, "", sb);
            string szPlaying = string.Join(", ", s_aObjects.SelectMany(o => o.m_aComponents).OfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name));
            sb.AppendLine($"sound: volume {AudioListener.volume}, playing [{szPlaying}]");
            return sb.ToString();
        }

        private static void _look(Transform t, string szPath, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            szPath += "/" + t.name;
            var oSprite = t.GetComponent<SpriteRenderer>();
            var oMesh = t.GetComponent<TextMesh>();
            var oText = t.GetComponent<UI.Text>();
            string szText = oMesh?.text ?? oText?.text;
            float fAlpha = oSprite?.color.a ?? oMesh?.color.a ?? oText?.color.a ?? 0;
            if (fAlpha > 0 && (oSprite?.sprite != null || szText != null))
            {
                Vector3 p = t.position;
                sb.Append($"{szPath.Substring(1)} ({p.x:0.00}, {p.y:0.00}, {p.z:0.00})");
                if (oSprite?.sprite != null) sb.Append($" sprite={oSprite.sprite.name}");
                if (szText != null) sb.Append($" text=\"{szText}\"");
                sb.AppendLine(fAlpha < 1 ? $" alpha={fAlpha:0.00}" : "");
            }
            foreach (Transform oChild in t.m_aChildren.ToList()) _look(oChild, szPath, sb);
        }
    }
}
