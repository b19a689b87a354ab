// Stand-in for Unity's UnityEngine.Audio.AudioMixer (keeps the exposed values set; mixes nothing).
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> values = new Dictionary<string, float>();

        internal AudioMixer()
        {
        }

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
    }
}
