/*
 * Box shorthand whose side values are all lengths: each piece is parsed by LengthUnit.PARSER, and
 * concrete subclasses name the four side attributes.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.swing.text;

namespace cytanor.html.parser.converter
{
	public abstract class LengthUnitBox : Box
	{
		[HideFromJava]
		static LengthUnitBox() => Box.staticInit();

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static void staticInit()
		{
		}

		[LineNumberTable(12)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LengthUnitBox()
		{
		}

		/// <summary>
		/// Box.parseCssValue passes each split piece to this shared length parser.
		/// </summary>
		[LineNumberTable(19)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override SingleAttributeValue getParser() => LengthUnit.PARSER;
	}
}
