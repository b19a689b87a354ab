// Stand-in for Unity's UnityEngine.Animator (keeps the last trigger and the bools; plays nothing).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal string lastTrigger;
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        /// <summary>
        /// Ignores layerIndex; state is the last trigger name, not Unity's animated state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(lastTrigger);
        }
    }
}
