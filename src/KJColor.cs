/*
 * Converts Unity colors to and from six-digit RRGGBB hex. Alpha is dropped on output and set to
 * 255 on input.
 */
using UnityEngine;

public class KJColor
{
	public static string ColorToHex(Color32 color)
	{
		// Each channel gives two uppercase digits, so (255,128,0) becomes "FF8000".
		return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
	}

	public static Color HexToColor(string hex)
	{
		// Needs at least six hex digits and no leading "#". Shorter input throws from Substring,
		// and non-hex input throws from byte.Parse.
		byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r, g, b, byte.MaxValue);
	}
}
