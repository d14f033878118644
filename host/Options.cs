// The start program's options: --data DIR, --screen WxH, --platform NAME, --seed N.
using System;
using UnityEngine;

namespace Host
{
	public class Options
	{
		public string Data = "data";
		public int Width = 1024, Height = 768;
		public RuntimePlatform Platform = RuntimePlatform.IPhonePlayer;
		public int? Seed;

		/// <summary>
		/// Takes the arguments as flag-value pairs; an unknown flag or an odd count gives null, and
		/// a malformed size, number or platform name throws.
		/// </summary>
		public static Options Parse(string[] args)
		{
			var o = new Options();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				string value = args[i + 1];
				switch (args[i])
				{
					case "--data": o.Data = value; break;
					case "--screen":
						// "800x600" gives Width 800 and Height 600.
						string[] wh = value.Split('x');
						o.Width = int.Parse(wh[0]); o.Height = int.Parse(wh[1]);
						break;
					case "--platform": o.Platform = Enum.Parse<RuntimePlatform>(value, true); break;
					case "--seed": o.Seed = int.Parse(value); break;
					default: return null;
				}
			}
			return args.Length % 2 == 0 ? o : null;
		}
	}
}
