// The human player's controller in a fight: `press BUTTON` and `hold forward|back SECONDS`.
using System;

namespace Host
{
	public static class Controls
	{
		public static void Press(string button) { throw new ArgumentException("no fight is running"); }
		public static void Hold(string direction, float seconds) { throw new ArgumentException("no fight is running"); }
	}
}
