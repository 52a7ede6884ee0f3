// Stand-in for the game engine: Sprite, a blank placeholder image of fixed size.
namespace UnityEngine
{
	/// <summary>Every sprite is 100x100 pixels with its pivot at the centre; only its name tells them apart.</summary>
	public sealed class Sprite : Object
	{
		internal Sprite(string name)
		{
			m_name = name;
		}

		public Rect rect {
			get { return new Rect(0f, 0f, 100f, 100f); }
		}

		/// <summary>In pixels from the bottom left, as the engine gives it.</summary>
		public Vector2 pivot {
			get { return new Vector2(50f, 50f); }
		}
	}
}
