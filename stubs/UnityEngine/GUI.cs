// Stand-in for the Unity engine's immediate-mode GUI: what the last OnGUI pass drew is recorded for
// the host, and a button answers true once after the host has tapped the button with its text.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static readonly GUISkin skin = new GUISkin();
        public static readonly List<string> drawn = new List<string>();
        public static string tapped;

        public static void Label(Rect position, string text)
        {
            drawn.Add("label: " + text);
        }

        public static bool Button(Rect position, string text)
        {
            drawn.Add("button: " + text);
            if (tapped != text)
                return false;
            tapped = null;
            return true;
        }
    }
}
