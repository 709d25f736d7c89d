using System;
using UnityEngine;

namespace _Utilities
{
	public static class RichTextUtility
	{
		/// <summary>
		/// Unity rich text: the text inside a color tag with the colour as #RRGGBBAA.
		/// </summary>
		public static string Color(string text, Color color)
		{
			return "<color=#" + Hex(color.r) + Hex(color.g) + Hex(color.b) + Hex(color.a) + ">" + text + "</color>";
		}

		private static string Hex(float channel)
		{
			return ((int)Math.Round(Mathf.Clamp01(channel) * 255)).ToString("X2");
		}
	}
}
