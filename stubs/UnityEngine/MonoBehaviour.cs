// Stand-in for the Unity engine (which can't run here): only the members that src/ calls.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Gets the messages Awake, Start and Update, by name whether private or public, and runs
    /// its coroutines once a frame after the Updates.
    /// </summary>
    public class MonoBehaviour : Component
    {
        private class Routine
        {
            public IEnumerator body;
            public float resumeAt;
            public bool stopped;
        }

        private readonly List<Routine> routines = new List<Routine>();
        internal bool started;

        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)?.Invoke(this, null);
        }

        /// <summary>
        /// Runs the coroutine at once up to its first yield.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine started = new Routine { body = routine };
            routines.Add(started);
            Advance(started);
        }

        public void StopAllCoroutines()
        {
            foreach (Routine routine in routines)
            {
                routine.stopped = true;
            }
            routines.Clear();
        }

        /// <summary>
        /// Resumes the coroutines that are due: a WaitForSeconds once its time has passed, any
        /// other yield in the next frame. Those started meanwhile wait for the next frame.
        /// </summary>
        internal void RunCoroutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                // A small margin keeps float rounding from costing a frame.
                if (!routine.stopped && Time.time >= routine.resumeAt - 0.0001f)
                {
                    Advance(routine);
                }
            }
        }

        private void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            // Any other yield resumes one frame later.
            routine.resumeAt = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            StopAllCoroutines();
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
}
