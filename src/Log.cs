/*
 * Provides a static Log helper that can name the method which called into it by walking the
 * current stack trace.
 */
using UnityEngine;

public static class Log
{
    public static string Text = string.Empty;

    public static void D(object o)
    {
    }

    public static void C(object aMessage = null)
    {
    }

    /// <summary>
    /// Frames run from this method outward. The loop returns the first method declared outside Log,
    /// so when called through GetMethodName it skips both Log frames and yields the outside caller.
    /// If no frame lies outside Log, it returns the last frame's method.
    /// </summary>
    public static System.Reflection.MethodBase GetMethodBase()
    {
        System.Reflection.MethodBase methodBase = null;
        var st = new System.Diagnostics.StackTrace();
        for (var i = 0; i < st.FrameCount; i++)
        {
            var sf = st.GetFrame(i);
            methodBase = sf.GetMethod();
            if (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName != methodBase.DeclaringType.FullName)
            {
                break;
            }
        }
        st = null;
        return methodBase;
    }

    public static string GetMethodName()
    {
        var methodBase = GetMethodBase();
        return methodBase.Name;
    }

    public static string GetMethodFullName()
    {
        var methodBase = GetMethodBase();
        return methodBase.DeclaringType.FullName + "." + methodBase.Name;
    }
}
