// Stand-in for the game engine: SerializeField, marking a non-public field as saved with the object.
using System;

namespace UnityEngine
{
	/// <summary>A private or protected field that prefabs set (blank prefabs fill it like a public one).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
