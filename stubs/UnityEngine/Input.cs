// Stands in for Unity's engine (UnityEngine), which no registry serves; it is not the engine.
// Input that the host sets for each frame, and Application's level loads, which take effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Return,
        Escape,
        Space,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        W,
        A,
        S,
        D
    }

    public static class Input
    {
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int mouseButton = -1;
        public static float scroll;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !heldBefore.Contains(key);

        public static bool GetMouseButtonDown(int button) => mouseButton == button;

        /// <summary>
        /// Every axis but the wheel reads 0 here, unlike Unity's configured axes.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
    }

    public static class Application
    {
        internal static string pendingLevel;

        public static Action<string> buildScene;
        public static string loadedLevelName = "";
        public static bool hasQuit;

        public static void LoadLevel(string name) => pendingLevel = name;

        public static void Quit() => hasQuit = true;
    }
}
