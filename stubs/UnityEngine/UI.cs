// Stand-in for Unity's UI text and toggle: no renderer, so each prints its value when it changes
// (a toggle its first value too).
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string value = "";

		public string text
		{
			get { return value; }
			set
			{
				if (value != this.value)
					Console.WriteLine(name + ": " + value);
				this.value = value;
			}
		}

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			Console.WriteLine(name + ": fade " + alpha);
		}
	}

	public class Toggle : Behaviour
	{
		bool? on;

		public bool isOn
		{
			get { return on == true; }
			set
			{
				if (value != on)
					Console.WriteLine(name + ": " + (value ? "on" : "off"));
				on = value;
			}
		}
	}
}
