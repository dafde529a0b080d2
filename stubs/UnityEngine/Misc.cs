// Stand-in for Unity's Screen, SleepTimeout, RuntimePlatform, NetworkReachability and LayerMask.
// The screen is a fixed 640x1136 portrait phone; layers come from a fixed name table.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 640;
        public static int height => 1136;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    [System.Serializable]
    public struct LayerMask
    {
        // the project's layers: Unity's built-in ones and the user layers the scripts name
        private static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "RankBox", 8 }, { "ChangeScreenFadeOut", 9 },
        };

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        /// <summary>The layer number of a name, -1 for an unknown name (as Unity).</summary>
        public static int NameToLayer(string layerName)
        {
            return layerName != null && s_Layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}

namespace UnityEngine
{
    // Stand-in for Unity's AndroidJNI: there is no Java VM here; the scripts only call it when running on Android.
    public static class AndroidJNI
    {
        public static int AttachCurrentThread() { return 0; }
    }
}
