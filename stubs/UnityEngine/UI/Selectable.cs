// Stand-in for the game engine: UnityEngine.UI.Selectable, the base of controls that can be interacted with.
namespace UnityEngine.UI
{
	/// <summary>A control; interactable is true by default.</summary>
	public class Selectable : MonoBehaviour
	{
		private bool m_interactable = true;

		public bool interactable {
			get { return m_interactable; }
			set { m_interactable = value; }
		}
	}
}
