// Stand-in for Unity's Animator (with RuntimeAnimatorController and AnimatorStateInfo) and ParticleSystem.
// No clips run: the Animator keeps its parameters and the last state Play'd, whose normalizedTime grows with
// game time times speed while the Animator is active and enabled; a ParticleSystem keeps whether it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_Name;
        private readonly float m_NormalizedTime;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            m_Name = name;
            m_NormalizedTime = normalizedTime;
        }

        /// <summary>True for the state name or "Layer.State" of the current state.</summary>
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(m_Name) || name == null) return false;
            return name == m_Name || name.EndsWith("." + m_Name);
        }

        /// <summary>Whole part = loops done; clips count as one second long.</summary>
        public float normalizedTime => m_NormalizedTime;
        public float length => 1f;
    }

    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private float m_Speed = 1f;

        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        private readonly HashSet<string> m_Triggers = new HashSet<string>();
        private string m_State = "";
        private float m_StateTime;
        private float m_LastTime;

        public RuntimeAnimatorController runtimeAnimatorController { get => m_Controller; set => m_Controller = value; }

        public float speed
        {
            get { return m_Speed; }
            set { Advance(); m_Speed = value; }
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Advance();
            if (stateName != m_State || !float.IsNegativeInfinity(normalizedTime))
                m_StateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            m_State = stateName ?? "";
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            return new AnimatorStateInfo(m_State, m_StateTime);
        }

        public void SetTrigger(string name) { m_Triggers.Add(name); }
        public void ResetTrigger(string name) { m_Triggers.Remove(name); }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        // a trigger reads as a bool that stays set until ResetTrigger (no transitions consume it here)
        public bool GetBool(string name) { return m_Triggers.Contains(name) || (m_Parameters.TryGetValue(name, out object v) && v is bool b && b); }
        public int GetInteger(string name) { return m_Parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public float GetFloat(string name) { return m_Parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }

        internal override void OnEngineAdded()
        {
            base.OnEngineAdded();
            m_LastTime = Time.time;
        }

        private void Advance()
        {
            float now = Time.time;
            if (isActiveAndEnabled) m_StateTime += (now - m_LastTime) * m_Speed;
            m_LastTime = now;
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private bool m_PlayOnAwake = true;
        private bool m_Playing;

        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }
        public bool isPlaying => m_Playing;

        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }

        internal override void OnEngineAdded()
        {
            base.OnEngineAdded();
            m_Playing = m_PlayOnAwake;
        }
    }
}
