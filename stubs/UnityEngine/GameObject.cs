// Stand-in for UnityEngine.GameObject: active state, tag, layer, components, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

public sealed class GameObject : Object
{
    internal readonly List<Component> m_Components = new List<Component>();
    internal Transform m_Transform;
    internal bool m_ActiveSelf = true;
    internal bool m_InScene;    // false for views loaded from Resources (prefabs) and copies being built
    internal bool m_Live;       // Awake/OnEnable state: active in the scene
    internal bool m_DontDestroy;
    string m_Tag = "Untagged";

    public GameObject() : this("New Game Object") { }
    public GameObject(string name, params Type[] components) : this(name, true)
    {
        Engine.RefreshActive(this);
        foreach (Type t in components) AddComponent(t);
    }
    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        Attach(m_Transform = new Transform());
        if (inScene) Engine.Register(this);
    }
    internal void Attach(Component c) { c.m_GameObject = this; m_Components.Add(c); }

    public GameObject gameObject => this;
    public Transform transform => m_Transform;
    public bool activeSelf => m_ActiveSelf;
    public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (m_Transform.m_Parent is null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);
    public void SetActive(bool value)
    {
        if (m_ActiveSelf == value) return;
        m_ActiveSelf = value;
        Engine.RefreshActive(this);
    }
    /// <summary>
    /// Any string is accepted as a tag in this stub, and null becomes "Untagged"; Unity throws when
    /// the tag is not defined in the project's tag list.
    /// </summary>
    public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
    /// <summary>
    /// Any int is stored as the layer in this stub; Unity reports an error for a layer outside 0 to
    /// 31.
    /// </summary>
    public int layer { get; set; }
    public bool CompareTag(string tag) => m_Tag == tag;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(string className) => AddComponent(ViewLoader.FindType(className, typeof(Component)));
    // Awake and OnEnable run inside AddComponent when the object is active in the scene.
    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type)) return m_Transform.AsType(type);
        var c = (Component)Activator.CreateInstance(type, true);
        Attach(c);
        Serialization.FillNulls(c);
        if (m_InScene) Engine.RegisterComponent(c);
        if (m_Live && c is MonoBehaviour mb) Engine.Activate(mb);
        return c;
    }

    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c));
    public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
    public Component[] GetComponents(Type type) => m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    // Depth first from this object; inactive objects only when asked.
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var list = new List<T>();
        void Collect(GameObject go)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Collect(child.m_GameObject);
        }
        Collect(this);
        return list.ToArray();
    }
    public T GetComponentInParent<T>()
    {
        for (Transform t = m_Transform; t is not null; t = t.m_Parent)
            if (t.m_GameObject.activeInHierarchy && t.m_GameObject.GetComponent(typeof(T)) is Component c) return (T)(object)c;
        return default;
    }

    // Calls methodName (0 or 1 parameter, any access) on every MonoBehaviour of this object.
    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        bool received = false;
        if (activeInHierarchy)
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = mb.m_Destroyed ? null : Engine.FindMessage(mb.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                if (Engine.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value }) is System.Collections.IEnumerator e) mb.StartCoroutine(e);
            }
        if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }
    public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

    // Active scene object by name, or by path "a/b/c" ("/a/b" starts at a root).
    public static GameObject Find(string name)
    {
        if (name == null) return null;
        string[] parts = name.Trim('/').Split('/', 2);
        foreach (GameObject g in Engine.s_Objects)
        {
            if (g.name != parts[0] || !g.activeInHierarchy || name.StartsWith('/') && g.m_Transform.m_Parent is not null) continue;
            Transform t = parts.Length > 1 ? g.m_Transform.Find(parts[1]) : g.m_Transform;
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        return null;
    }
}
