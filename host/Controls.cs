// The human player's controller in a fight: `press BUTTON` (Button1..Button12; Up jumps) and
// `hold forward|back SECONDS` (toward or away from the computer, as Player2 faces now).
using System;
using UnityEngine;

namespace Host
{
	public static class Controls
	{
		static ControlsScript Human()
		{
			GameObject player = GameObject.Find("Player2");
			return player != null ? player.GetComponent<ControlsScript>() : throw new ArgumentException("no fight is running");
		}

		public static void Press(string button)
		{
			Human();
			if (button == "Up") UFE.GetPlayer2Controller().Hold(InputType.VerticalAxis, 1, 0.1f);
			else if (button.StartsWith("Button") && Enum.TryParse(button, out ButtonPress b)) UFE.GetPlayer2Controller().Press(b);
			else throw new ArgumentException("no button " + button + " (Button1..Button12, Up)");
		}

		/// <summary>The axis a fighter walks forward on is the opposite of its mirror (1: facing -x).</summary>
		public static void Hold(string direction, float seconds)
		{
			int mirror = Human().mirror;
			float value = direction == "forward" ? -mirror : direction == "back" ? mirror : throw new ArgumentException("hold forward or back, not " + direction);
			UFE.GetPlayer2Controller().Hold(InputType.HorizontalAxis, value, seconds);
		}
	}
}
