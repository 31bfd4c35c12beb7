// Stand-in for the Unity engine's MonoBehaviour: a script whose Awake, Start, Update, LateUpdate
// and OnGUI the player loop calls, and which runs coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Run(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)PlayerLoop.Call(this, PlayerLoop.FindMethod(GetType(), methodName, 0), new object[0]);
            return Run(routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in PlayerLoop.coroutines)
                if (coroutine.owner == this && coroutine.methodName == methodName)
                    coroutine.stopped = true;
        }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine(this, routine, methodName);
            PlayerLoop.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }
    }
}
