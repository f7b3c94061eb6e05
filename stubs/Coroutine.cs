// Stand-in for Unity's coroutines: Coroutine and WaitForSeconds, stepped by the host each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each Coroutine holds a stack of enumerators, so a yielded IEnumerator runs inside it at
    /// once, plus the object it waits on. It runs as soon as it is started, then after Update in
    /// any later frame where Ready finds the wait over. As in Unity, it ends on an exception or
    /// when its owner is destroyed or deactivated. Any yielded value other than the four checked
    /// types resumes on the next frame.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal int waitFrame;
        internal double waitUntil;
        internal bool done;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static partial class Host
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!(owner.gameObject is null) && !owner.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("no coroutine started: '" + owner.name + "' is not active");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine until it waits for something or ends; a nested IEnumerator runs inside it.
        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator inner)
                {
                    co.stack.Push(inner);
                    continue;
                }
                co.waitFor = current;
                co.waitFrame = frameCount;
                if (current is WaitForSeconds wait)
                {
                    co.waitUntil = time + wait.seconds;
                }
                return;
            }
            co.stack.Clear();
            co.done = true;
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            if (frameCount <= co.waitFrame)
            {
                return false;
            }
            switch (co.waitFor)
            {
                case WaitForSeconds _:
                    return time + Epsilon >= co.waitUntil;
                case WWW www:
                    return www.isDone;
                case Coroutine other:
                    return other.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed)
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
                else if (Ready(co))
                {
                    Advance(co);
                }
            }
        }

        // Coroutines stop when their object is deactivated, as in Unity.
        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!(co.owner.gameObject is null) && !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
            }
        }
    }
}
