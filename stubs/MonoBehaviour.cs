// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the link to the GameObject, Invoke and coroutines.
using System.Collections;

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
        }

        internal override string GetName()
        {
            return owner is null ? base.GetName() : owner.name;
        }

        internal override void SetName(string value)
        {
            if (owner is null)
            {
                base.SetName(value);
            }
            else
            {
                owner.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public MonoBehaviour()
        {
        }

        // Calls the named method (private too) after time seconds of scaled time; 0 or less: next frame.
        public void Invoke(string methodName, float time)
        {
            Host.AddInvoke(this, methodName, time);
        }

        // Runs at once up to the first yield; null, WaitForSeconds, WWW, AsyncOperation, Coroutine or IEnumerator.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }
    }
}
