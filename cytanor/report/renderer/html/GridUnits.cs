/*
 * Converts integer lengths to a grid of 15 units, either as a count of cells or snapped to the
 * nearest multiple of 15. It also keeps two static constants that the static constructor sets
 * once.
 */
using System.Diagnostics.CodeAnalysis;

namespace cytanor.report.renderer.html
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class GridUnits : global::java.lang.Object
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		internal static byte[] pixelSuffixBytes;

		internal static float gridRatio;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EmptyInitializer()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(61)]
		internal static int RoundToGridUnits(int i)
		{
			// Dividing by 15f keeps the fraction, so Math.round can round half up: 22 gives 1.47
			// and so 1, and 23 gives 1.53 and so 2.
			return java.lang.Math.round(i / 15f);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(52)]
		internal static int SnapToGrid(int i)
		{
			// Uses the same rounding and scales back up, so 22 snaps to 15 and 23 snaps to 30.
			return java.lang.Math.round(i / 15f) * 15;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 130, 208 })]
		static GridUnits()
		{
			pixelSuffixBytes = java.lang.String.instancehelper_getBytes("px");
			gridRatio = 0.3f;
		}
	}
}
