// Stand-in for Unity's UI package (UnityEngine.UI): Image, Button and Text, only what the game's
// scripts call. It is not Unity.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Behaviour { }

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		// A copy gets listeners of its own.
		internal override Component Clone()
		{
			Button copy = (Button)base.Clone();
			copy.onClick = new ButtonClickedEvent();
			return copy;
		}

		public class ButtonClickedEvent
		{
			Action listeners;

			public void AddListener(Action call) { listeners += call; }

			public void Invoke()
			{
				if (listeners != null)
					listeners();
			}
		}
	}
}
