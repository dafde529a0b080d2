// Stand-in for Unity's serializer as the scripts meet it: which fields are serialized, no null
// strings/lists/arrays/[Serializable] classes, and Instantiate (a deep copy, references remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

internal static class Serialization
{
    /// <summary>
    /// Nesting stops at 7 levels here, while Unity's serializer goes to a depth of 10.
    /// </summary>
    const int MaxDepth = 7;
    static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

    // Public or [SerializeField] instance fields of a serializable type, declared below Object/Component.
    internal static FieldInfo[] Fields(Type type)
    {
        if (s_Fields.TryGetValue(type, out FieldInfo[] fields)) return fields;
        var list = new List<FieldInfo>();
        for (Type t = type; t != typeof(Object) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType)));
        return s_Fields[type] = list.ToArray();
    }

    static bool IsSerializable(Type t)
    {
        if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
        // Through this recursion, arrays of arrays and lists of lists count as serializable here,
        // though Unity's serializer skips nested collections.
        if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
        if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
        if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface || t.IsSubclassOf(typeof(Delegate))) return false;
        return IsEngineStruct(t) || t.IsDefined(typeof(SerializableAttribute), false);
    }
    static bool IsEngineStruct(Type t) => t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
    static bool IsPlainClass(Type t) => t.IsClass && !t.IsArray && !t.IsGenericType && t != typeof(string) && !typeof(Object).IsAssignableFrom(t);

    internal static object New(Type t) =>
        t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

    // As in Unity, serialized strings, lists, arrays and [Serializable] class fields are never null.
    internal static void FillNulls(object target, int depth = 0)
    {
        foreach (FieldInfo f in Fields(target.GetType()))
        {
            Type t = f.FieldType;
            object v = f.GetValue(target);
            if (v == null)
            {
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType) v = Activator.CreateInstance(t);
                else if (IsPlainClass(t) && depth < MaxDepth) v = New(t);
                else continue;
                f.SetValue(target, v);
            }
            if (IsPlainClass(t) && depth < MaxDepth) FillNulls(v, depth + 1);
        }
    }

    internal static void CopyFields(object src, object dst, Func<Object, Object> remap, int depth = 0)
    {
        foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), remap, depth));
    }

    static object Copy(object v, Func<Object, Object> remap, int depth)
    {
        if (v is Object o) return remap(o);
        Type t = v?.GetType();
        if (v == null || t.IsPrimitive || t.IsEnum || v is string || IsEngineStruct(t)) return v;
        if (depth > MaxDepth) return null;
        if (v is Array a)
        {
            Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), remap, depth + 1), i);
            return copy;
        }
        if (v is IList list)
        {
            var copy = (IList)Activator.CreateInstance(t);
            foreach (object item in list) copy.Add(Copy(item, remap, depth + 1));
            return copy;
        }
        object result = New(t);
        CopyFields(v, result, remap, depth + 1);
        return result;
    }

    // ---- Instantiate ----

    internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
    {
        if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject source = original as GameObject ?? (original as Component)?.gameObject;
        if (source is null)
        {
            var asset = (Object)New(original.GetType());
            CopyFields(original, asset, x => x);
            asset.name = original.name + "(Clone)";
            return asset;
        }
        var map = new Dictionary<Object, Object>();
        GameObject clone = CloneTree(source, map);
        clone.name = source.name + "(Clone)";
        if (position.HasValue) clone.m_Transform.m_LocalPosition = position.Value;
        if (rotation.HasValue) clone.m_Transform.m_LocalRotation = rotation.Value;
        Engine.Register(clone);
        Engine.RefreshActive(clone);
        return map[original];
    }

    // Copies a tree outside the scene (no callbacks yet): components made by their constructors, then
    // serialized fields copied, references into the source tree pointing at the copies.
    internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
    {
        GameObject root = CloneObjects(source, null, map);
        foreach (var pair in map.Where(p => p.Key is Component).ToArray())
        {
            CopyFields(pair.Key, pair.Value, o => map.TryGetValue(o, out Object c) ? c : o);
            FillNulls(pair.Value);
        }
        return root;
    }

    static GameObject CloneObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
    {
        var go = new GameObject(src.name, false) { m_ActiveSelf = src.m_ActiveSelf, tag = src.tag, layer = src.layer };
        Transform t = go.m_Transform.AsType(src.m_Transform.GetType());
        (t.m_LocalPosition, t.m_LocalRotation, t.m_LocalScale, t.m_Parent) =
            (src.m_Transform.m_LocalPosition, src.m_Transform.m_LocalRotation, src.m_Transform.m_LocalScale, parent);
        parent?.m_Children.Add(t);
        map[src] = go;
        map[src.m_Transform] = t;
        foreach (Component c in src.m_Components.Where(c => c is not Transform && !c.m_Destroyed))
            go.Attach((Component)(map[c] = (Component)Activator.CreateInstance(c.GetType(), true)));
        foreach (Transform child in src.m_Transform.m_Children) CloneObjects(child.m_GameObject, t, map);
        return go;
    }
}
