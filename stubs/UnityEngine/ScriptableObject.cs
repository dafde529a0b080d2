// Stand-in for UnityEngine.ScriptableObject: data assets made by CreateInstance or loaded from Resources JSON.
using System;

namespace UnityEngine;

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    public static ScriptableObject CreateInstance(string className)
    {
        Type t = ViewLoader.FindType(className, typeof(ScriptableObject));
        return t == null ? null : CreateInstance(t);
    }
    public static ScriptableObject CreateInstance(Type type)
    {
        var so = (ScriptableObject)Activator.CreateInstance(type, true);
        Serialization.FillNulls(so);
        return so;
    }
}
