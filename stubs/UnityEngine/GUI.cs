// Stand-in for Unity's immediate-mode GUI. Nothing is drawn; the host presses a button by its label with GUI.PressButton,
// and the next OnGUI pass's GUI.Button with that label answers true (once). Engine calls EndFrame after the OnGUI pass.
namespace UnityEngine
{
    public static class GUI
    {
        private static string s_Pressed;

        public static bool Button(Rect position, string text)
        {
            if (s_Pressed == null || s_Pressed != text) return false;
            s_Pressed = null;
            return true;
        }

        public static string TextArea(Rect position, string text) { return text; }

        public static void Label(Rect position, string text) { }

        public static void Box(Rect position, string text) { }

        // ---- host API ----

        /// <summary>Makes the next OnGUI pass's GUI.Button with this label return true.</summary>
        public static void PressButton(string label) { s_Pressed = label; }

        /// <summary>Called by Engine after the OnGUI pass: a press nobody answered is dropped.</summary>
        internal static void EndFrame() { s_Pressed = null; }
    }
}
