// Stand-in for the game engine: TextAsset, a text file loaded through Resources.
namespace UnityEngine
{
	/// <summary>The text of a loaded file.</summary>
	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}
}
