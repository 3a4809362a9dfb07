// Stand-in for Unity's scene and prefab files: a plain-text layout that Resources.Load reads and
// Instantiate builds into new object trees.
//
//   Name pos=x,y,z scale=x,y,z active=false     an object; its children are indented two spaces more
//     :Type field=value ...                      a component of the object above, with field values
//
// Values: numbers, true/false, "text", x,y[,z] vectors, RRGGBBAA colours, a sprite or clip name,
// a path from the top of the file (Scene/Child) for an object or component, or JSON for the rest.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    internal class Layout
    {
        private class Node
        {
            public string szName;
            public List<KeyValuePair<string, string>> aProps;
            public readonly List<KeyValuePair<string, List<KeyValuePair<string, string>>>> aComponents = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();
            public readonly List<Node> aChildren = new List<Node>();
        }

        private static readonly Regex s_oProp = new Regex("(\\w+)=(\"[^\"]*\"|[\\[{].*[\\]}]|\\S+)");
        private readonly List<Node> _aRoots = new List<Node>();

        public static Layout Load(string path)
        {
            var oLayout = new Layout();
            var aStack = new List<(int iIndent, Node oNode)>();
            foreach (string szLine in File.ReadAllLines(Resources.FindFile(path, ".layout")))
            {
                string szTrim = szLine.Trim();
                if (szTrim.Length == 0 || szTrim.StartsWith("#")) continue;
                int iIndent = szLine.Length - szLine.TrimStart().Length;
                aStack.RemoveAll(e => e.iIndent >= iIndent);
                var aProps = s_oProp.Matches(szTrim).Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value.Trim('"'))).ToList();
                string szHead = szTrim.Split(' ')[0];
                if (szHead.StartsWith(":"))
                {
                    aStack.Last().oNode.aComponents.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>(szHead.Substring(1), aProps));
                    continue;
                }
                var oNode = new Node { szName = szHead, aProps = aProps };
                (aStack.Count == 0 ? oLayout._aRoots : aStack.Last().oNode.aChildren).Add(oNode);
                aStack.Add((iIndent, oNode));
            }
            return oLayout;
        }

        /// <summary>Builds every top object, sets the fields, then wakes the active ones; returns the first.</summary>
        public GameObject Build()
        {
            var aBuilt = new List<GameObject>();
            var aLater = new List<Action>();
            EngineHost.s_bBuilding = true;
            try
            {
                foreach (Node n in _aRoots) aBuilt.Add(_build(n, null, aBuilt, aLater));
                aLater.ForEach(a => a());
            }
            finally { EngineHost.s_bBuilding = false; }
            aBuilt.ForEach(EngineHost.Awaken);
            return aBuilt[0];
        }

        private static GameObject _build(Node n, Transform oParent, List<GameObject> aTops, List<Action> aLater)
        {
            var go = new GameObject(n.szName);
            go.transform.SetParent(oParent);
            foreach (var p in n.aProps)
            {
                if (p.Key == "active") go.m_bActive = bool.Parse(p.Value);
                else _set(go.transform, p.Key == "pos" ? "localPosition" : p.Key == "scale" ? "localScale" : "localEulerAngles", p.Value, aTops, aLater);
            }
            foreach (var c in n.aComponents)
            {
                Component oComponent = go.AddComponent(_type(c.Key));
                foreach (var p in c.Value) _set(oComponent, p.Key, p.Value, aTops, aLater);
            }
            foreach (Node oChild in n.aChildren) _build(oChild, go.transform, aTops, aLater);
            return go;
        }

        private static readonly Dictionary<string, Type> s_aTypes = new Dictionary<string, Type>();
        private static Type _type(string szName)
        {
            if (!s_aTypes.TryGetValue(szName, out Type oType))
            {
                s_aTypes[szName] = oType = new[] { EngineHost.Scripts, typeof(Layout).Assembly }.Where(a => a != null).SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.FullName == szName || t.Name == szName) ?? throw new ArgumentException("no component type " + szName);
            }
            return oType;
        }

        private static void _set(object oTarget, string szKey, string szValue, List<GameObject> aTops, List<Action> aLater)
        {
            MemberInfo m = null;
            for (Type t = oTarget.GetType(); m == null && t != null; t = t.BaseType)
            {
                m = (MemberInfo)t.GetField(szKey, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    ?? t.GetProperty(szKey, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            }
            if (m == null) throw new ArgumentException($"{oTarget.GetType().Name} has no field {szKey}");
            Type oType = (m as FieldInfo)?.FieldType ?? ((PropertyInfo)m).PropertyType;
            Action<object> set = v => { if (m is FieldInfo f) f.SetValue(oTarget, v); else ((PropertyInfo)m).SetValue(oTarget, v); };
            if (typeof(GameObject).IsAssignableFrom(oType) || typeof(Component).IsAssignableFrom(oType))
            {
                aLater.Add(() =>
                {
                    string[] aPath = szValue.Split(new[] { '/' }, 2);
                    Transform t = aTops.First(o => o.name == aPath[0]).transform;
                    if (aPath.Length > 1) t = t.Find(aPath[1]);
                    set(oType == typeof(GameObject) ? t.gameObject : (object)t.gameObject.GetComponent(oType));
                });
                return;
            }
            set(_convert(szValue, oType));
        }

        private static object _convert(string v, Type t)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return v;
            if (t == typeof(Vector3) || t == typeof(Vector2))
            {
                float[] f = v.Split(',').Select(s => float.Parse(s, c)).ToArray();
                var p = new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
                return t == typeof(Vector2) ? (object)(Vector2)p : p;
            }
            if (t == typeof(Color))
            {
                Func<int, float> hex = i => i < v.Length ? int.Parse(v.Substring(i, 2), NumberStyles.HexNumber) / 255f : 1;
                return new Color(hex(0), hex(2), hex(4), hex(6));
            }
            if (t.IsEnum) return Enum.Parse(t, v);
            if (t.IsPrimitive) return Convert.ChangeType(v, t, c);
            if (typeof(Object).IsAssignableFrom(t))
            {
                // Each asset value becomes a fresh, empty instance named after the text, not one
                // shared asset as in Unity, so two fields naming the same sprite hold different
                // objects that == tells apart.
                var o = (Object)Activator.CreateInstance(t);
                o.name = v;
                return o;
            }
            return JsonSerializer.Deserialize(v, t, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
