// The part of Unity's player loop the scripts rely on, and the host API: scene registry, lifecycle
// calls, the frame (Start, Update, coroutines, Invoke, LateUpdate, physics, OnGUI, destroys, level load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal sealed class InvokeEntry { public MonoBehaviour Owner; public MethodInfo Method; public float Due, Rate; }

    internal static readonly List<GameObject> s_Objects = new List<GameObject>();
    static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
    internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
    static readonly List<(Object Obj, float Due)> s_Destroys = new List<(Object, float)>();
    static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
    internal static string s_PendingLevel;

    // True once Application.Quit has been called.
    public static bool QuitRequested { get; internal set; }

    // Active scene objects, a snapshot in creation order.
    public static IEnumerable<GameObject> AllObjects => s_Objects.Where(g => g.activeInHierarchy).ToArray();

    // Loads Resources/Scenes/NAME.json now (Application.LoadLevel waits for the end of the frame).
    public static void LoadScene(string name) => SceneLoader.Load(name);

    // Runs one frame of deltaSeconds real time.
    public static void Frame(float deltaSeconds = 1f / 60f)
    {
        Time.Advance(deltaSeconds);
        RunStarts();
        Broadcast("Update", true);
        Guard(WWW.AwaitPending);
        Coroutine.StepAll(false);
        RunInvokes();
        Broadcast("LateUpdate", true);
        Guard(Physics2D.Step);
        Guard(Input.EndFrame);
        Broadcast("OnGUI", true);
        Guard(GUI.EndFrame);
        Coroutine.StepAll(true);
        ProcessDestroys();
        string level = s_PendingLevel;
        s_PendingLevel = null;
        if (level != null) SceneLoader.Load(level);
    }

    // Runs 1/60 s frames until that much scaled time has passed (real time while timeScale is 0).
    public static void Run(float seconds)
    {
        float passed = 0f;
        for (int i = 0, cap = (int)(seconds * 1200f) + 10; passed < seconds - 1e-4f && i < cap; i++)
        {
            Frame();
            passed += Time.timeScale > 0f ? Time.deltaTime : Time.unscaledDeltaTime;
        }
    }

    // Destroys every object (DontDestroyOnLoad ones too) and clears the engine's static state.
    public static void Reset()
    {
        foreach (GameObject g in s_Objects.ToArray()) if (g.m_Transform.m_Parent is null) DestroyNow(g);
        s_Objects.Clear();
        s_Behaviours.Clear();
        s_Invokes.Clear();
        s_Destroys.Clear();
        Coroutine.s_All.Clear();
        s_PendingLevel = null;
        QuitRequested = false;
        SceneLoader.s_LoadedName = "";
        Time.ResetClock();
        Resources.ClearCache();
    }

    // Calls OnApplicationPause(paused) on the behaviours of active objects.
    public static void SendApplicationPause(bool paused) => Broadcast("OnApplicationPause", false, paused);
    internal static void SendApplicationQuit() => Broadcast("OnApplicationQuit", false);

    // ---- registry and lifecycle ----

    internal static void Register(GameObject go)
    {
        go.m_InScene = true;
        s_Objects.Add(go);
        foreach (Component c in go.m_Components.ToArray()) RegisterComponent(c);
        foreach (Transform child in go.m_Transform.m_Children.ToArray()) Register(child.m_GameObject);
    }

    internal static void RegisterComponent(Component c)
    {
        if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
        Guard(c.OnEngineAdded);
    }

    // Awake/OnEnable or OnDisable, parents first, on every object below go whose active-in-scene state changed.
    internal static void RefreshActive(GameObject go)
    {
        if (go.m_Destroyed || !go.m_InScene) return;
        bool live = go.activeInHierarchy;
        if (live != go.m_Live)
        {
            go.m_Live = live;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (!mb.m_Destroyed && go.m_Live == live) { if (live) Activate(mb); else Deactivate(mb); }
        }
        foreach (Transform child in go.m_Transform.m_Children.ToArray()) RefreshActive(child.m_GameObject);
    }

    // Awake once (when first active), then OnEnable if enabled.
    internal static void Activate(MonoBehaviour mb)
    {
        if (!mb.m_Awoken) { mb.m_Awoken = true; CallNamed(mb, "Awake"); }
        if (mb.m_Enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.m_GameObject.m_Live)
        {
            mb.m_OnEnabled = true;
            CallNamed(mb, "OnEnable");
        }
    }

    // An object going inactive loses its coroutines; a disabled behaviour keeps them.
    static void Deactivate(MonoBehaviour mb, bool stopCoroutines = true)
    {
        if (stopCoroutines) Coroutine.Stop(c => c.m_Owner == mb);
        if (!mb.m_OnEnabled) return;
        mb.m_OnEnabled = false;
        CallNamed(mb, "OnDisable");
    }

    internal static void SetEnabledState(MonoBehaviour mb, bool enabled)
    {
        if (enabled) Activate(mb); else Deactivate(mb, false);
    }

    // Start runs before a behaviour's first Update (also for ones created by another Start).
    static void RunStarts()
    {
        for (int round = 0; round < 10; round++)
        {
            MonoBehaviour[] pending = s_Behaviours.Where(mb => mb.m_OnEnabled && !mb.m_Started && !mb.m_Destroyed).ToArray();
            if (pending.Length == 0) return;
            foreach (MonoBehaviour mb in pending)
            {
                if (!mb.m_OnEnabled || mb.m_Started || mb.m_Destroyed) continue;
                mb.m_Started = true;
                if (CallNamed(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
        }
    }

    // To running behaviours (enabled, active, started) or to all behaviours of active objects.
    static void Broadcast(string message, bool runningOnly, params object[] args)
    {
        foreach (MonoBehaviour mb in s_Behaviours.ToArray())
        {
            if (mb.m_Destroyed || (runningOnly ? !(mb.m_OnEnabled && mb.m_Started) : !(mb.m_Awoken && mb.m_GameObject.m_Live))) continue;
            MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
            if (m != null) Call(mb, m, args.Length == 0 ? null : args);
        }
    }

    static void Guard(Action step)
    {
        try { step(); } catch (Exception e) { Debug.LogException(e); }
    }

    // ---- reflection ----

    // A method of that name and parameter count declared on the type or a base class, any access.
    internal static MethodInfo FindMethod(Type type, string name, int paramCount)
    {
        if (s_Methods.TryGetValue((type, name, paramCount), out MethodInfo found)) return found;
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition);
        return s_Methods[(type, name, paramCount)] = found;
    }

    // SendMessage / StartCoroutine(name, value): a one-parameter method taking value, else a parameterless one.
    internal static MethodInfo FindMessage(Type type, string name, object value)
    {
        MethodInfo one = FindMethod(type, name, 1);
        Type p = one?.GetParameters()[0].ParameterType;
        if (p != null && (value == null ? !p.IsValueType : p.IsInstanceOfType(value) || p.IsPrimitive && value.GetType().IsPrimitive)) return one;
        return FindMethod(type, name, 0) ?? one;
    }

    static object CallNamed(MonoBehaviour mb, string name)
    {
        MethodInfo m = FindMethod(mb.GetType(), name, 0);
        return m == null ? null : Call(mb, m, null);
    }

    // Calls a script method; an exception is logged and the caller goes on, as in Unity.
    internal static object Call(object target, MethodInfo m, object[] args)
    {
        try
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && args?[0] is IConvertible v && ps[0].ParameterType.IsPrimitive)
                args = new[] { Convert.ChangeType(v, ps[0].ParameterType) };
            return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args ?? new object[ps.Length], null);
        }
        catch (Exception e) { Debug.LogException(e); return null; }
    }

    // ---- Invoke / InvokeRepeating: scaled time, at most once per frame each; they go on while inactive ----

    internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
    {
        MethodInfo m = FindMethod(mb.GetType(), name, 0);
        if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
        else s_Invokes.Add(new InvokeEntry { Owner = mb, Method = m, Due = Time.time + time, Rate = rate });
    }

    static void RunInvokes()
    {
        foreach (InvokeEntry e in s_Invokes.ToArray())
        {
            if (e.Due > Time.time || !s_Invokes.Contains(e)) continue;
            if (e.Rate < 0f) s_Invokes.Remove(e); else e.Due += e.Rate;
            Call(e.Owner, e.Method, null);
        }
    }

    // ---- Destroy ----

    internal static void ScheduleDestroy(Object obj, float delay) =>
        s_Destroys.Add((obj, delay > 0f ? Time.time + delay : float.NegativeInfinity));

    static void ProcessDestroys()
    {
        for (int round = 0; round < 100; round++)
        {
            var due = s_Destroys.Where(d => d.Due <= Time.time || d.Obj.m_Destroyed).ToList();
            if (due.Count == 0) break;
            s_Destroys.RemoveAll(due.Contains);
            foreach (var d in due) DestroyNow(d.Obj);
        }
        s_Objects.RemoveAll(g => g.m_Destroyed);
        s_Behaviours.RemoveAll(b => b.m_Destroyed);
    }

    // A GameObject goes with its children: OnDisable on all, then OnDestroy on those that had Awake.
    internal static void DestroyNow(Object obj)
    {
        if (obj.m_Destroyed) return;
        if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
        if (obj is GameObject go)
        {
            List<GameObject> tree = Tree(go);
            foreach (GameObject g in tree)
            {
                g.m_Live = false;
                foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>()) Deactivate(mb);
            }
            foreach (MonoBehaviour mb in tree.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray())
                if (mb.m_Awoken && !mb.m_Destroyed) CallNamed(mb, "OnDestroy");
            foreach (GameObject g in Tree(go))
            {
                foreach (Component c in g.m_Components.ToArray()) Remove(c);
                g.m_Destroyed = true;
            }
            go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
            go.m_Transform.m_Parent = null;
        }
        else if (obj is Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Deactivate(mb);
                if (mb.m_Awoken) CallNamed(mb, "OnDestroy");
            }
            Remove(c);
            c.m_GameObject.m_Components.Remove(c);
        }
        obj.m_Destroyed = true;
    }

    static void Remove(Component c)
    {
        if (c.m_GameObject.m_InScene) Guard(c.OnEngineRemoved);
        c.m_Destroyed = true;
        if (c is not MonoBehaviour mb) return;
        Coroutine.Stop(co => co.m_Owner == mb);
        s_Invokes.RemoveAll(i => i.Owner == mb);
    }

    static List<GameObject> Tree(GameObject go)
    {
        var list = new List<GameObject> { go };
        for (int i = 0; i < list.Count; i++) list.AddRange(list[i].m_Transform.m_Children.Select(t => t.m_GameObject));
        return list;
    }

    // Scene change: every root not marked DontDestroyOnLoad goes, with its children.
    internal static void UnloadScene()
    {
        foreach (GameObject g in s_Objects.ToArray())
            if (!g.m_Destroyed && g.m_Transform.m_Parent is null && !g.m_DontDestroy) DestroyNow(g);
        s_Objects.RemoveAll(g => g.m_Destroyed);
        s_Behaviours.RemoveAll(b => b.m_Destroyed);
    }
}
