// Stand-in for the Unity engine's Coroutine: a running IEnumerator and what it waits for. null
// and WaitForEndOfFrame wait for the next frame, WaitForSeconds for scaled time.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal bool stopped;
        readonly IEnumerator routine;
        int resumeFrame;
        double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal bool Ready
        {
            get { return PlayerLoop.frameCount >= resumeFrame && Time.now + 1e-6 >= resumeTime; }
        }

        internal void Advance()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    stopped = true;
                    return;
                }
            }
            catch (Exception exception)
            {
                Debug.LogError(exception);
                stopped = true;
                return;
            }
            // Any other yielded value, a coroutine included, resumes next frame in this stub;
            // Unity instead waits for a yielded coroutine to finish.
            resumeFrame = PlayerLoop.frameCount + 1;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeTime = wait != null ? Time.now + wait.seconds : 0;
        }
    }
}
