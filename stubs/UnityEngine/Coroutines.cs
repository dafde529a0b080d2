// Stand-in for Unity's coroutines: YieldInstruction, WaitForSeconds (scaled time), WaitForEndOfFrame,
// CustomYieldInstruction (waits while keepWaiting; WWW derives from it) and Coroutine, which the
// frame loop steps after Update. Nested IEnumerators and Coroutines are waited for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float m_Seconds;
    public WaitForSeconds(float seconds) { m_Seconds = seconds; }
}

public sealed class WaitForEndOfFrame : YieldInstruction { }

public abstract class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }
    public object Current => null;
    public bool MoveNext() => keepWaiting;
    public virtual void Reset() { }
}

public sealed class Coroutine : YieldInstruction
{
    internal static readonly List<Coroutine> s_All = new List<Coroutine>();

    internal MonoBehaviour m_Owner;
    internal IEnumerator m_Root;
    internal string m_MethodName;
    readonly List<IEnumerator> m_Stack = new List<IEnumerator>();
    readonly List<Coroutine> m_Waiters = new List<Coroutine>();
    bool m_Done, m_EndOfFrame;
    Coroutine m_WaitFor;
    float m_WaitUntil;
    int m_LastStep;

    Coroutine() { }

    // The first step runs at once, up to the first yield.
    internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
    {
        if (routine == null) return null;
        if (!owner.m_GameObject.m_Live)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
        c.m_Stack.Add(routine);
        s_All.Add(c);
        c.Step();
        return c;
    }

    // Stopped coroutines end without resuming those waiting for them, as in Unity.
    internal static void Stop(Predicate<Coroutine> match)
    {
        foreach (Coroutine c in s_All) if (match(c)) c.m_Done = true;
        s_All.RemoveAll(c => c.m_Done);
    }

    void Step()
    {
        m_LastStep = Time.frameCount;
        m_WaitFor = null;
        m_EndOfFrame = false;
        m_WaitUntil = 0f;
        while (!m_Done)
        {
            IEnumerator top = m_Stack[^1];
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); Finish(); return; }
            if (m_Done) return;
            if (!more)
            {
                m_Stack.RemoveAt(m_Stack.Count - 1);
                if (m_Stack.Count == 0) { Finish(); return; }
                continue;
            }
            switch (top.Current)
            {
                case IEnumerator nested: m_Stack.Add(nested); continue;
                case Coroutine other when other.m_Done: continue;
                case Coroutine other: m_WaitFor = other; other.m_Waiters.Add(this); break;
                case WaitForSeconds w: m_WaitUntil = Time.time + w.m_Seconds; break;
                case WaitForEndOfFrame: m_EndOfFrame = true; break;
            }
            return;
        }
    }

    void Finish()
    {
        m_Done = true;
        s_All.Remove(this);
        foreach (Coroutine w in m_Waiters) if (!w.m_Done && w.m_WaitFor == this) w.Step();
    }

    // After Update (yield null: the next frame; WaitForSeconds: once its time has come) or at the end of the frame.
    internal static void StepAll(bool endOfFrame)
    {
        foreach (Coroutine c in s_All.ToArray())
        {
            if (c.m_Done || c.m_WaitFor != null || c.m_EndOfFrame != endOfFrame) continue;
            if (endOfFrame || c.m_LastStep < Time.frameCount && Time.time >= c.m_WaitUntil) c.Step();
        }
    }
}
