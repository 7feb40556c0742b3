// Stand-in for the maker's framework type QuaneniaSoftware.Drawing.UIColor, not in the tree; written from its callers in 001.
using System;
using System.Drawing;
using System.Globalization;

namespace QuaneniaSoftware.Drawing
{
	/// <summary>
	/// A color made from a web color text or from a mix of two colors.
	/// </summary>
	public class UIColor
	{
		private Color color;

		public UIColor(Color color)
		{
			this.color = color;
		}

		/// <summary>
		/// Mixes two colors: <paramref name="amount"/> 0 gives <paramref name="startColor"/>, 1 gives <paramref name="endColor"/>.
		/// </summary>
		public static UIColor FromMix(Color startColor, Color endColor, float amount)
		{
			amount = Math.Max(0f, Math.Min(1f, amount));
			return new UIColor(Color.FromArgb(
				Mix(startColor.A, endColor.A, amount), Mix(startColor.R, endColor.R, amount),
				Mix(startColor.G, endColor.G, amount), Mix(startColor.B, endColor.B, amount)));
		}

		/// <summary>
		/// Reads a web color: "#RRGGBB", "#RGB", "0xRRGGBB", "RRGGBB" or a color name such as "Red".
		/// </summary>
		public static UIColor FromWebColor(string value)
		{
			string text = (value ?? string.Empty).Trim();
			string hex = null;
			if (text.StartsWith("#"))
				hex = text.Substring(1);
			else if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				hex = text.Substring(2);
			else if (text.Length == 6 && IsHex(text))
				hex = text;
			if (hex == null)
			{
				Color named = Color.FromName(text);
				if (!named.IsKnownColor)
					throw new FormatException("'" + value + "' is not a web color.");
				return new UIColor(named);
			}
			if (hex.Length == 3)
				hex = new string(new char[] { hex[0], hex[0], hex[1], hex[1], hex[2], hex[2] });
			if (hex.Length != 6 || !IsHex(hex))
				throw new FormatException("'" + value + "' is not a web color.");
			return new UIColor(Color.FromArgb(int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture) | unchecked((int)0xFF000000)));
		}

		public Color ToColor()
		{
			return this.color;
		}

		private static int Mix(int start, int end, float amount)
		{
			return (int)Math.Round(start + (end - start) * amount);
		}

		private static bool IsHex(string text)
		{
			foreach (char c in text)
			{
				if (!Uri.IsHexDigit(c))
					return false;
			}
			return true;
		}
	}
}
