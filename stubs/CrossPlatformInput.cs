// Stand-in for Unity's standard assets input (UnityStandardAssets.CrossPlatformInput): the virtual
// buttons that are held down.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static HashSet<string> held = new HashSet<string>();
        public static void SetButtonDown(string name) { held.Add(name); }
        public static void SetButtonUp(string name) { held.Remove(name); }
        public static bool GetButton(string name) { return held.Contains(name); }
    }
}
