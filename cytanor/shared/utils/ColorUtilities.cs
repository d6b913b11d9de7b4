/*
 * Declares an internal class whose only member is an empty no-argument constructor.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.shared.utils
{
	[SourceFile("SourceFile")]
	internal class ColorUtilities : java.lang.Object
	{
		[LineNumberTable(48)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ColorUtilities()
		{
		}
	}
}
