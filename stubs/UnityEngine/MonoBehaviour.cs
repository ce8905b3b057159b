// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// MonoBehaviour: the base of the game's scripts, with coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly System.Collections.Generic.Stack<IEnumerator> m_stack =
            new System.Collections.Generic.Stack<IEnumerator>();
        internal IEnumerator m_routine;
        internal Coroutine m_waitFor;
        internal int m_resumeFrame;
        internal bool m_done;
    }

    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state kept by the frame loop.
        internal bool m_awoken;
        internal bool m_started;
        internal Engine.ScriptMethods m_methods;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
