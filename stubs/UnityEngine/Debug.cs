// Stand-in for UnityEngine.Debug: every log line goes to stdout.
using System;

namespace UnityEngine;

/// <summary>
/// Unlike Unity's log, these lines carry no stack trace; only a text prefix tells the levels apart.
/// </summary>
public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
    public static void LogWarning(object message) { Console.WriteLine("[warning] " + (message ?? "Null")); }
    public static void LogError(object message) { Console.WriteLine("[error] " + (message ?? "Null")); }
    public static void LogException(Exception exception) { Console.WriteLine("[exception] " + exception); }
}
