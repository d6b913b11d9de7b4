/*
 * Turns a total width into a run of equally spaced column boundaries and passes them, together
 * with a boolean flag, to a page renderer. The constructor works out the column count and fills
 * the boundary array once. Accept and the three getters only read that array afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using cytanor.report;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Serializable]
	internal class ColumnLayout : ActionBase
	{
		[LineNumberTable(new byte[]
		{
			159,
			136,
			129,
			68,
			105,
			104,
			110,
			113,
			133,
			105,
			111,
			111,
			48,
			169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ColumnLayout(int startOffset, int columnWidth, int minRemainder, int totalWidth, bool flag)
		{
			this.flag = flag;
			// With a width of 100 and a total of 450, this gives 4 whole columns and a remainder
			// of 50. A column width of -1 gives a negative count and no remainder. A column width
			// of 0 makes the division throw.
			int count = (columnWidth == -1) ? (-totalWidth) : (totalWidth / columnWidth);
			int remainder = (columnWidth == -1) ? 0 : (totalWidth % columnWidth);
			// A leftover of at least minRemainder earns one more, partial column. For example, a
			// remainder of 50 against a minimum of 30 turns 4 columns into 5.
			if (remainder >= minRemainder)
			{
				count++;
			}
			// Clamping to 1 means the array always has at least two entries, so getWidth and
			// GetPenultimateOffset can index it without checking.
			int columns = java.lang.Math.max(1, count);
			// There is one more boundary than columns. With start 10, width 100 and 5 columns, the
			// array holds 10, 110, 210, 310, 410 and 510.
			this.offsets = new int[columns + 1];
			for (int i = 0; i < this.offsets.Length; i++)
			{
				this.offsets[i] = i * columnWidth + startOffset;
			}
		}

		[HideFromJava]
		protected ColumnLayout(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			117
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Accept(IDocumentPageRenderer renderer)
		{
			renderer.ApplyColumnWidths(this.offsets, this.flag);
		}

		[LineNumberTable(52)]
		internal virtual int getOffset()
		{
			return this.offsets[0];
		}

		[LineNumberTable(60)]
		internal virtual int getWidth()
		{
			// This always equals the columnWidth that was passed in, because the boundaries are
			// evenly spaced.
			return this.offsets[1] - this.offsets[0];
		}

		[LineNumberTable(68)]
		internal virtual int GetPenultimateOffset()
		{
			// This is the left edge of the last column, which is 410 in the five-column example.
			return this.offsets[this.offsets.Length - 2];
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int[] offsets;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool flag;
	}
}
