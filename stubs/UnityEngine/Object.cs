// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform: the object tree, components and the messages the engine sends to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_bDestroyed;
        public virtual string name { get; set; }

        public static Object Instantiate(Object original) => original.CloneObject();
        public static T Instantiate<T>(T original) where T : Object => (T)original.CloneObject();
        /// <summary>
        /// A copied component is a shallow member copy that still points at the same GameObject and
        /// is not added to its component list, whereas Unity's Instantiate on a component clones
        /// its whole GameObject.
        /// </summary>
        internal virtual Object CloneObject() => (Object)MemberwiseClone();

        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) { if (!(obj is null)) EngineHost.s_aDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = (obj as GameObject)?.transform ?? ((Component)obj).transform;
            while (!(t.parent is null)) t = t.parent;
            t.gameObject.m_bKeep = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            EngineHost.s_aObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.m_aComponents).OfType<T>().FirstOrDefault();

        public static bool operator ==(Object a, Object b)
        {
            bool bANull = a is null || a.m_bDestroyed, bBNull = b is null || b.m_bDestroyed;
            return bANull || bBNull ? bANull && bBNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.m_bDestroyed;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_aComponents = new List<Component>();
        internal Layout m_oLayout;
        internal bool m_bActive = true, m_bKeep;

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string szName, bool bInScene)
        {
            name = szName;
            transform = new Transform { m_oGameObject = this };
            m_aComponents.Add(transform);
            if (bInScene) EngineHost.s_aObjects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => m_bActive;
        public bool activeInHierarchy => m_bActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Activating wakes the scripts that were never awake (Awake runs on first activation).</summary>
        public void SetActive(bool bValue)
        {
            m_bActive = bValue;
            if (activeInHierarchy) EngineHost.Awaken(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.m_oGameObject = this;
            m_aComponents.Add(c);
            if (c is MonoBehaviour mb)
            {
                EngineHost.s_aBehaviours.Add(mb);
                if (activeInHierarchy && !EngineHost.s_bBuilding) EngineHost.Awaken(this);
            }
            return c;
        }

        public T GetComponent<T>() => m_aComponents.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => m_aComponents.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>Calls the named method, of any visibility, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in m_aComponents.ToList()) EngineHost.Call(c, methodName, value);
        }

        /// <summary>
        /// The name is compared whole, so a '/' path that Unity's GameObject.Find would follow
        /// finds nothing here.
        /// </summary>
        public static GameObject Find(string name) => EngineHost.s_aObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>Only prefabs loaded from Resources are instantiated; each copy is built anew from its layout.</summary>
        internal override Object CloneObject() => m_oLayout.Build();
    }

    public class Component : Object
    {
        internal GameObject m_oGameObject;
        public GameObject gameObject => m_oGameObject;
        public Transform transform => m_oGameObject.transform;
        public override string name { get => m_oGameObject.name; set => m_oGameObject.name = value; }
        public T GetComponent<T>() => m_oGameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken, m_bStarted;
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine { }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_aChildren = new List<Transform>();
        private Transform _oParent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent => _oParent;
        /// <summary>
        /// Local position, scale and angles are kept as they are, so the world position changes,
        /// unlike Unity's SetParent(parent), which keeps the world position.
        /// </summary>
        public void SetParent(Transform oParent)
        {
            _oParent?.m_aChildren.Remove(this);
            _oParent = oParent;
            oParent?.m_aChildren.Add(this);
        }

        public Vector3 lossyScale => _oParent is null ? localScale : Vector3.Scale(_oParent.lossyScale, localScale);
        public Vector3 position
        {
            // Rotation is ignored: localEulerAngles never affects position or lossyScale here, as
            // it does in Unity.
            get => _oParent is null ? localPosition : _oParent.position + Vector3.Scale(_oParent.lossyScale, localPosition);
            set
            {
                if (_oParent is null) { localPosition = value; return; }
                Vector3 d = value - _oParent.position, s = _oParent.lossyScale;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        /// <summary>A child by name, or a path of names separated by '/'.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string szPart in n.Split('/'))
            {
                t = t?.m_aChildren.FirstOrDefault(c => c.name == szPart);
            }
            return t;
        }

        public IEnumerator GetEnumerator() => m_aChildren.ToList().GetEnumerator();
    }
}
