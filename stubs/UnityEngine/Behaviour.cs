// Part of the UnityEngine stand-in: Behaviour (enabled, which toggles OnEnable/OnDisable and the
// per-frame messages).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (go == null || !awoken || !go.IsLive) return;
                if (value) EngineLoop.EnableComponent(this); else EngineLoop.DisableComponent(this);
            }
        }

        internal override bool EnabledFlag { get { return m_Enabled; } }
    }
}
