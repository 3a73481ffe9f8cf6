// Stand-in for the MasterAudio package (DarkTonic.MasterAudio), the sound device: a sound played is
// logged and its name kept.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        /// <summary>The names played so far, oldest first.</summary>
        public static List<string> played = new List<string>();

        public static void PlaySound(string sType)
        {
            Debug.Log("Sound: " + sType);
            played.Add(sType);
        }
    }
}
