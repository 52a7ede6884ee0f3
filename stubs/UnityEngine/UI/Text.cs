// Stand-in for the game engine: UnityEngine.UI.Text, a UI element showing a string.
namespace UnityEngine.UI
{
	/// <summary>Shows text (empty by default).</summary>
	public class Text : Graphic
	{
		private string m_text = "";

		public string text {
			get { return m_text; }
			set { m_text = value ?? ""; }
		}
	}
}
