// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awakened && !destroyed && owner.activeInHierarchy)
                {
                    EngineHost.SendMessageTo(mb, value ? "OnEnable" : "OnDisable", new object[0]);
                }
            }
        }

        /// <summary>
        /// Sets the flag without sending OnEnable or OnDisable, which setting enabled in Unity
        /// would send.
        /// </summary>
        internal void SetEnabledQuietly(bool value)
        {
            enabledFlag = value;
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && owner != null && owner.activeInHierarchy; }
        }
    }
}
