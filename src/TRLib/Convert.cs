using UnityEngine;

namespace TRLib
{
	/// <summary>
	/// Colour and time conversions shared by the screens.
	/// </summary>
	public static class Convert
	{
		// Takes 0..255 channels, as the designers write them.
		public static Color	ConvertRGB2Color(int nR, int nG, int nB)
		{
			return new Color(nR / 255f, nG / 255f, nB / 255f);
		}

		public static long	Second2Ticks(int nSecond)
		{
			return nSecond * System.TimeSpan.TicksPerSecond;
		}

		// Whole minutes of a span, for "mm : ss".
		public static int	Ticks2Minute(long lTicks)
		{
			return (int)(lTicks / System.TimeSpan.TicksPerMinute);
		}

		// The seconds left over after the whole minutes, for "mm : ss".
		public static int	Ticks2Second(long lTicks)
		{
			return (int)(lTicks / System.TimeSpan.TicksPerSecond % 60);
		}
	}
}
