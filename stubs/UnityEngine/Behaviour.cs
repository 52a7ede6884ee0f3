// Stand-in for the game engine: Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
	/// <summary>
	/// enabled: for a MonoBehaviour, switching it calls OnEnable/OnDisable and Update runs only while enabled.
	/// </summary>
	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled {
			get { return m_enabled; }
			set {
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy) mb.Send(value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled {
			get { return m_enabled && go.activeInHierarchy; }
		}
	}
}
