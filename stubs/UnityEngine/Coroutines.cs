// Stands in for Unity's coroutine scheduler. A coroutine runs at once up to its first yield and
// belongs to the behaviour whose StartCoroutine was called. It resumes after the frame's Updates:
// yield null (or WWW, AssetBundleRequest, anything else) the next frame, WaitForSeconds after that
// much game time (at least one frame), a Coroutine as soon as that one ends.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> Running = new List<Coroutine>();

        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        bool done;
        bool stopped;
        int readyFrame;
        Coroutine waitFor;

        Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            Running.Add(c);
            c.Advance();
            return c;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in Running.ToArray())
            {
                if (c.owner == owner)
                {
                    c.stopped = true;
                    Running.Remove(c);
                }
            }
        }

        // The frame loop's coroutine phase: resumes those whose wait is over.
        internal static void Tick()
        {
            foreach (Coroutine c in Running.ToArray())
            {
                if (c.done || c.stopped)
                {
                    continue;
                }
                if (c.waitFor != null ? c.waitFor.done : Host.Frame >= c.readyFrame)
                {
                    c.waitFor = null;
                    c.Advance();
                }
            }
        }

        void Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch
            {
                done = true;
                Running.Remove(this);
                throw;
            }
            if (stopped)
            {
                return;
            }
            if (!more)
            {
                Finish();
                return;
            }
            object y = routine.Current;
            if (y is Coroutine c)
            {
                waitFor = c;
            }
            else if (y is WaitForSeconds w)
            {
                readyFrame = Host.Frame + Math.Max(1, (int)Math.Ceiling(w.seconds / Time.deltaTime - 1e-4));
            }
            else
            {
                readyFrame = Host.Frame + 1;
            }
        }

        void Finish()
        {
            done = true;
            Running.Remove(this);
            foreach (Coroutine c in Running.ToArray())
            {
                if (c.waitFor == this && !c.stopped && !c.done)
                {
                    c.waitFor = null;
                    c.Advance();
                }
            }
        }
    }
}
