// Stand-in for the game engine: Vector4, a 4-component vector.
namespace UnityEngine
{
	/// <summary>4D vector (x, y, z, w).</summary>
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}
}
