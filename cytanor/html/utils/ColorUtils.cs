/*
 * Picks the two bevel colors for 3D borders from the platform's control shadow and highlight
 * colors on first use and caches them. Dark or light gray is used instead when the system value is
 * missing or is pure black or pure white.
 */
using IKVM.Attributes;
using java.awt;
using java.lang;
using System;
using System.Runtime.CompilerServices;
using Object = java.lang.Object;

namespace cytanor.html.utils
{
	public class ColorUtils : Object
	{
		private static Color light;

		private static Color dark;

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 133, 98, 104, 104,
			122, 119, 173, 171
		})]
		public static Color get3DDark()
		{
			// Copied through getRGB into a plain Color and computed once, so later changes to the
			// system color are not picked up.
			if (dark == null)
			{
				if (SystemColor.controlDkShadow != null)
				{
					dark = new Color(SystemColor.controlDkShadow.getRGB());
					if (Color.BLACK.getRGB() == dark.getRGB())
					{
						dark = Color.DARK_GRAY;
					}
				}
				else
				{
					dark = Color.DARK_GRAY;
				}
			}
			return dark;
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 162, 104, 104,
			122, 119, 173, 171
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public static Color get3DLight()
		{
			if (light == null)
			{
				if (SystemColor.controlHighlight != null)
				{
					light = new Color(SystemColor.controlHighlight.getRGB());
					if (Color.WHITE.getRGB() == light.getRGB())
					{
						light = Color.LIGHT_GRAY;
					}
				}
				else
				{
					light = Color.LIGHT_GRAY;
				}
			}
			return light;
		}

		[LineNumberTable(9)]
		public ColorUtils()
		{
		}
	}
}
