// Part of the Unity stand-in: plays MonoBehaviour (coroutines, Invoke) and the yield instructions a coroutine can wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken, m_Started, m_EnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, true);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var ps = m.GetParameters();
            IEnumerator routine;
            try { routine = (IEnumerator)m.Invoke(this, ps.Length == 0 ? null : new[] { Engine.ArgFor(ps[0], value) }); }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, this); return null; }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, co => co.m_Method == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, co => true);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void CancelInvoke(string methodName) => Engine.s_Invokes.RemoveAll(i => ReferenceEquals(i.Target, this) && i.Method == methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_Method;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Engine.Wait m_Wait;
        internal object m_WaitObj;
        internal float m_ResumeAt;
        internal int m_WaitFrame;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        public bool isDone => m_Done;
        /// <summary>
        /// Progress is only ever 0 or 1 here, while Unity reports intermediate values while the
        /// operation runs.
        /// </summary>
        public float progress => m_Done ? 1f : 0f;
        internal AsyncOperation() { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;
        public AssetBundle assetBundle => m_Done ? m_Bundle : null;
        internal AssetBundleCreateRequest() { }
    }
}
