/*
 * Holds a character lookup table covering codes from minChar upward, where entry i stores the
 * replacement for character minChar + i. Subclasses supply the range and table through the
 * constructor.
 */
using System;
using doc = cytanor.report.renderer.doc;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using S = global::System;
using g = global::java.awt;

namespace cytanor.report.renderer.rtf
{
	[SourceFile("SourceFile")]
	public abstract class CharMapping : global::java.lang.Object
	{
		private int minChar;

		private int maxChar;

		private char[] charMap;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			105,
			104,
			104,
			104
		})]
		public CharMapping(int min, int max, char[] map)
		{	unchecked {
			this.minChar = min;
			this.maxChar = max;
			this.charMap = map;
		}}

		/// <summary>
		/// Returns true only when the code is strictly below maxChar, so a character equal to
		/// maxChar reports false.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			132,
			129,
			67,
			106,
			131
		})]
		internal virtual bool IsBelowMax(char ch)
		{
			int num = ch;
			if (num < this.maxChar)
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			65,
			67,
			106,
			135
		})]
		internal virtual char MapChar(char ch)
		{
			int num = ch;
			if (num < this.minChar)
			{
				return '\uFFFF';
			}
			return this.charMap[num - this.minChar];
		}

		[LineNumberTable(67)]
		public virtual int GetMinChar()
		{
			return this.minChar;
		}

		[LineNumberTable(75)]
		public virtual int GetMaxChar()
		{
			return this.maxChar;
		}

		[LineNumberTable(83)]
		public virtual char[] GetCharMap()
		{
			return this.charMap;
		}
	}
}
