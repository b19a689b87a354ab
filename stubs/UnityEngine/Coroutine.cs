// Stand-in for Unity's coroutines: StartCoroutine runs the routine at once up to its first yield;
// it then resumes after Update each frame: after `yield return null` on the next frame, after a
// WaitForSeconds when its time has passed, after a nested IEnumerator or Coroutine when that one has
// finished, after an AsyncOperation when it is done. It stops when its object sleeps or dies.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Coroutine parent;
        object waitingFor;
        float resumeAt;
        int yieldedFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in EngineHost.coroutines.ToArray())
            {
                if (c.owner == owner && c.routine == routine)
                {
                    c.Finish(false);
                }
            }
        }

        internal static void StopAllOf(MonoBehaviour owner)
        {
            foreach (Coroutine c in EngineHost.coroutines.ToArray())
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    c.done = true;
                    EngineHost.coroutines.Remove(c);
                }
            }
        }

        internal static void ResumeAll()
        {
            foreach (Coroutine c in EngineHost.coroutines.ToArray())
            {
                if (!c.done && c.Ready())
                {
                    c.Step();
                }
            }
        }

        bool Ready()
        {
            if (EngineHost.FrameCount <= yieldedFrame)
            {
                return false;
            }
            if (waitingFor == null)
            {
                return true;
            }
            if (waitingFor is WaitForSeconds)
            {
                return Time.time >= resumeAt - 0.00001f;
            }
            if (waitingFor is Coroutine)
            {
                return ((Coroutine)waitingFor).done;
            }
            if (waitingFor is AsyncOperation)
            {
                return ((AsyncOperation)waitingFor).isDone;
            }
            return true;
        }

        void Step()
        {
            waitingFor = null;
            yieldedFrame = EngineHost.FrameCount;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (System.Exception e)
            {
                EngineHost.Report(e);
                more = false;
            }
            if (done)
            {
                return;
            }
            if (!more)
            {
                Finish(true);
                return;
            }
            object current = routine.Current;
            // Any other yielded value leaves nothing to wait for, so the routine resumes on the
            // next frame after Update; Unity instead resumes after WaitForEndOfFrame at the end of
            // the same frame and after WaitForFixedUpdate at the next physics step.
            if (current is WaitForSeconds)
            {
                resumeAt = Time.time + ((WaitForSeconds)current).seconds;
                waitingFor = current;
            }
            else if (current is IEnumerator)
            {
                Coroutine child = new Coroutine { owner = owner, routine = (IEnumerator)current, parent = this };
                EngineHost.coroutines.Add(child);
                waitingFor = child;
                child.Step();
            }
            else if (current is Coroutine || current is AsyncOperation)
            {
                waitingFor = current;
            }
        }

        void Finish(bool resumeParent)
        {
            done = true;
            EngineHost.coroutines.Remove(this);
            if (resumeParent && parent != null && !parent.done && parent.waitingFor == this)
            {
                parent.Step();
            }
        }
    }
}
