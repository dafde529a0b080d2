// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (coroutines, Invoke, messages).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject m_GameObject;

    public GameObject gameObject => m_GameObject;
    public Transform transform => m_GameObject?.m_Transform;
    public override string name { get => m_GameObject?.name; set => m_GameObject.name = value; }
    public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
    public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);
    // Unity 4 shortcuts the scripts still use.
    public Camera camera => GetComponent<Camera>();
    public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
    public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
        m_GameObject.SendMessage(methodName, value, options);
    public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, null, options);

    // Engine hooks: the component now lives in the scene (fields set) / has been destroyed there.
    internal virtual void OnEngineAdded() { }
    internal virtual void OnEngineRemoved() { }
}

public class Behaviour : Component
{
    [SerializeField] internal bool m_Enabled = true;

    public bool enabled
    {
        get => m_Enabled;
        set
        {
            if (m_Enabled == value) return;
            m_Enabled = value;
            if (this is MonoBehaviour mb && m_GameObject.m_Live) Engine.SetEnabledState(mb, value);
        }
    }
    public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool m_Awoken, m_OnEnabled, m_Started;

    public static void print(object message) => Debug.Log(message);

    public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
    public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
    public Coroutine StartCoroutine(string methodName, object value)
    {
        MethodInfo m = Engine.FindMessage(GetType(), methodName, value);
        if (m == null)
        {
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        // A method that is no coroutine is just called, as Unity does.
        object routine = Engine.Call(this, m, m.GetParameters().Length == 0 ? null : new[] { value });
        return routine is IEnumerator e ? Coroutine.Start(this, e, methodName) : null;
    }
    // StopCoroutine(string) stops only coroutines started by name, as in Unity.
    public void StopCoroutine(string methodName) => Coroutine.Stop(c => c.m_Owner == this && c.m_MethodName == methodName);
    public void StopCoroutine(IEnumerator routine) => Coroutine.Stop(c => c.m_Owner == this && c.m_Root == routine);
    public void StopCoroutine(Coroutine routine) => Coroutine.Stop(c => c == routine);
    public void StopAllCoroutines() => Coroutine.Stop(c => c.m_Owner == this);

    public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
    /// <summary>
    /// Unity throws for a repeat rate of zero or less, but this stub accepts any rate: a negative
    /// one makes the method run once, as Invoke does, and zero runs it on every frame once it is
    /// due.
    /// </summary>
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
    public void CancelInvoke() => Engine.s_Invokes.RemoveAll(i => i.Owner == this);
    public void CancelInvoke(string methodName) => Engine.s_Invokes.RemoveAll(i => i.Owner == this && i.Method.Name == methodName);
    public bool IsInvoking(string methodName) => Engine.s_Invokes.Any(i => i.Owner == this && i.Method.Name == methodName);
}
