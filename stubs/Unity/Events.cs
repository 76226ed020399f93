// Stand-in for UnityEngine.Events (UnityEvent, UnityEvent<T0>, UnityAction): listeners kept in lists.
// Persistent listeners are the ones the scene wires in the Inspector; the scene stand-in adds them with
// AddPersistentListener. Invoke runs the persistent ones whose state is not Off, then the runtime ones.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    public abstract class UnityEventBase
    {
        readonly List<Delegate> persistentCalls = new List<Delegate>();
        readonly List<UnityEventCallState> persistentStates = new List<UnityEventCallState>();
        readonly List<Delegate> calls = new List<Delegate>();

        protected void AddPersistent(Delegate call)
        {
            persistentCalls.Add(call);
            persistentStates.Add(UnityEventCallState.RuntimeOnly);
        }

        protected void AddCall(Delegate call) { calls.Add(call); }

        public void SetPersistentListenerState(int index, UnityEventCallState state) { persistentStates[index] = state; }

        // Runtime listeners only; the persistent ones stay, as in Unity.
        public void RemoveAllListeners() { calls.Clear(); }

        protected void InvokeCalls(Action<Delegate> invoke)
        {
            List<Delegate> list = new List<Delegate>();
            for (int i = 0; i < persistentCalls.Count; i++)
                if (persistentStates[i] != UnityEventCallState.Off) list.Add(persistentCalls[i]);
            list.AddRange(calls);
            foreach (Delegate call in list)
            {
                try { invoke(call); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddPersistentListener(UnityAction call) { AddPersistent(call); }
        public void AddListener(UnityAction call) { AddCall(call); }
        public void Invoke() { InvokeCalls(c => ((UnityAction)c)()); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddPersistentListener(UnityAction<T0> call) { AddPersistent(call); }
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void Invoke(T0 arg0) { InvokeCalls(c => ((UnityAction<T0>)c)(arg0)); }
    }
}
