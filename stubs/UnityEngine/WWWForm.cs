// Stand-in for the game engine: WWWForm, the fields of an HTTP form post.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Fields posted as application/x-www-form-urlencoded by WWW.</summary>
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}
}
