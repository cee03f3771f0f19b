// Stands in for UnityEngine.UI: Image, Text, Toggle, Button and ScrollRect, holding the values the scripts set.
namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public UnityEvent onClick = new UnityEvent ();
	}

	public class Toggle : Component
	{
		bool on = true;

		public UnityEvent<bool> onValueChanged = new UnityEvent<bool> ();

		/// <summary>Raises onValueChanged when the value changes, as Unity's does.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke (value);
			}
		}
	}

	public class ScrollRect : Component
	{
		public Vector2 velocity;
	}
}
