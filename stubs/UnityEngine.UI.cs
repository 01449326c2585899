// Stand-in for Unity's UI components that the scripts use: Text, Image, Toggle and InputField.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class Toggle : Behaviour
	{
		bool _isOn;
		/// <summary>Called when isOn changes, as the toggle's On Value Changed list is.</summary>
		public Action<bool> onValueChanged;

		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn == value) return;
				_isOn = value;
				if (onValueChanged != null) onValueChanged(value);
			}
		}
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}
}
