// Stand-in for Unity's UnityEngine.Component: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        internal override string NameOf()
        {
            return owner != null ? owner.name : objectName;
        }

        internal override void SetName(string value)
        {
            owner.name = value;
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName, object value)
        {
            owner.SendMessage(methodName, value);
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null && mb.awakened && mb.enabled && owner.activeInHierarchy)
            {
                Coroutine.StopAllOf(mb);
                EngineHost.SendMessageTo(mb, "OnDisable", new object[0]);
            }
            DestroyComponent();
            owner.components.Remove(this);
        }

        internal void DestroyComponent()
        {
            if (destroyed)
            {
                return;
            }
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null)
            {
                Coroutine.StopAllOf(mb);
                if (mb.awakened)
                {
                    EngineHost.SendMessageTo(mb, "OnDestroy", new object[0]);
                }
                EngineHost.behaviours.Remove(mb);
                EngineHost.invocations.RemoveAll(i => i.owner == mb);
            }
            Physics.Forget(this);
            destroyed = true;
        }
    }
}
