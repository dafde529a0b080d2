// Stand-in for UnityEngine.Time: a simulated clock that Engine.Frame advances.
namespace UnityEngine;

public static class Time
{
    static float s_TimeScale = 1f;

    public static float deltaTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float time { get; private set; }
    public static float unscaledTime { get; private set; }
    public static float realtimeSinceStartup { get; private set; }
    public static int frameCount { get; private set; }
    public static float maximumDeltaTime { get; set; } = 1f / 3f;
    public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0f ? 0f : value; } }

    // deltaTime = the frame's real time, capped by maximumDeltaTime, times timeScale.
    internal static void Advance(float realDelta)
    {
        frameCount++;
        unscaledDeltaTime = realDelta;
        unscaledTime += realDelta;
        // Moves only by the delta handed to each frame, unlike Unity, which reads the system clock
        // on every access.
        realtimeSinceStartup += realDelta;
        deltaTime = System.Math.Min(realDelta, maximumDeltaTime) * s_TimeScale;
        time += deltaTime;
    }

    internal static void ResetClock()
    {
        deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0f;
        frameCount = 0;
        s_TimeScale = 1f;
        maximumDeltaTime = 1f / 3f;
    }
}
