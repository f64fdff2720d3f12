// Stand-in for Unity's Animator, AnimatorStateInfo and StateMachineBehaviour: the animator keeps its parameters and current state; no clips are played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int m_FullPath, m_Name;
        internal float m_NormalizedTime, m_Length;
        public int fullPathHash { get { return m_FullPath; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
    }

    public abstract class StateMachineBehaviour : Object
    {
        /// <summary>
        /// This Animator never calls these callbacks, unlike Unity, which calls OnStateUpdate each
        /// frame a state runs and OnStateExit when the state is left.
        /// </summary>
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public sealed class Animator : Behaviour
    {
        // With no animation clips, every state lasts one second at speed 1.
        const float StateLength = 1f;

        public float speed = 1f;
        [NonSerialized] Dictionary<int, object> m_Params;
        [NonSerialized] Dictionary<int, KeyValuePair<string, float>> m_States;

        Dictionary<int, object> Params { get { return m_Params ?? (m_Params = new Dictionary<int, object>()); } }
        Dictionary<int, KeyValuePair<string, float>> States { get { return m_States ?? (m_States = new Dictionary<int, KeyValuePair<string, float>>()); } }

        // Unity hashes names with CRC-32.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }

        /// <summary>
        /// A trigger stays true here, since no transition ever consumes it, whereas Unity resets a
        /// trigger when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { Params[StringToHash(name)] = true; }
        public void SetBool(string name, bool value) { Params[StringToHash(name)] = value; }
        public void SetInteger(string name, int value) { Params[StringToHash(name)] = value; }

        // The state starts at once (the blend is not modelled); its time counts from now.
        public void CrossFade(string stateName, float normalizedTransitionDuration) { States[0] = new KeyValuePair<string, float>(stateName, Time.time); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            KeyValuePair<string, float> s;
            if (!States.TryGetValue(layerIndex, out s)) return new AnimatorStateInfo { m_Length = StateLength };
            string layerName = layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex;
            return new AnimatorStateInfo
            {
                m_FullPath = StringToHash(layerName + "." + s.Key), m_Name = StringToHash(s.Key), m_Length = StateLength,
                m_NormalizedTime = (Time.time - s.Value) * speed / StateLength
            };
        }
    }
}
