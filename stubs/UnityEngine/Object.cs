// Stand-in for UnityEngine.Object: names, ids, "destroyed equals null", Destroy/Instantiate/Find.
using System;
using System.Linq;

namespace UnityEngine;

public class Object
{
    static int s_NextId;
    readonly int m_Id = ++s_NextId;
    string m_Name = "";
    internal bool m_Destroyed;

    public virtual string name { get => m_Name; set => m_Name = value ?? ""; }
    public int GetInstanceID() => m_Id;
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override int GetHashCode() => m_Id;
    public override bool Equals(object other) => other is Object o ? this == o : other is null && m_Destroyed;

    internal static bool IsNull(Object o) => o is null || o.m_Destroyed;
    public static bool operator ==(Object a, Object b)
    {
        bool an = IsNull(a), bn = IsNull(b);
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);

    // Destroy takes effect at the end of the frame (or once t seconds of scaled time have passed).
    public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
    public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        // This marks the root of the target's hierarchy even when the target is a child; Unity's
        // DontDestroyOnLoad accepts only a root GameObject or a component on one, and otherwise
        // just logs a warning.
        if (!IsNull(go)) go.transform.root.gameObject.m_DontDestroy = true;
    }

    public static Object Instantiate(Object original) => Serialization.Instantiate(original, null, null);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Serialization.Instantiate(original, position, rotation);
    public static T Instantiate<T>(T original) where T : Object => (T)Serialization.Instantiate(original, null, null);

    // Active scene objects and their components.
    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
    public static Object[] FindObjectsOfType(Type type) =>
        Engine.AllObjects.SelectMany(g => g.m_Components.Prepend<Object>(g)).Where(o => !o.m_Destroyed && type.IsInstanceOfType(o)).ToArray();
}
