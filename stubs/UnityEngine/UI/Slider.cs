// Stand-in for the game engine: UnityEngine.UI.Slider, a control with a value in [minValue, maxValue].
namespace UnityEngine.UI
{
	/// <summary>value is kept clamped to [minValue, maxValue] (0 to 1 by default).</summary>
	public class Slider : Selectable
	{
		private float m_min;
		private float m_max = 1f;
		private float m_value;

		public float minValue {
			get { return m_min; }
			set { m_min = value; this.value = m_value; }
		}

		public float maxValue {
			get { return m_max; }
			set { m_max = value; this.value = m_value; }
		}

		public float value {
			get { return m_value; }
			set { m_value = Mathf.Clamp(value, m_min, m_max); }
		}
	}
}
