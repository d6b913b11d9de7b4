/*
 * Answers cross-tab lookups for one axis of a CrossTab: cell field elements, headers by level, and
 * each level's subtotal placement. The constructor picks the row or column header list and works
 * out one placement per header up front, so later calls just index stored data.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using cytanor.report;
using cytanor.report.renderer;
using ikvm.@internal;
using ikvm.runtime;
using java.io;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.crosstab
{
	[SourceFile("SourceFile")]
	public class HeaderLookup : object, ICrossTabLookup
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CrossTab crossTab;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CrossTabHeaderList headers;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ICrossTabModel.SubtotalPosition[] subtotalPositions;

		[LineNumberTable(new byte[]
		{
			159, 135, 66, 105, 104, 157, 119, 112, 110, 105,
			105, 144, 176, 110, 144, 238, 52, 234, 80
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HeaderLookup(CrossTab ct, CrossTabBuilder.AxisKind direction)
		{
			this.crossTab = ct;
			// Row selects the row headers. Any other value, null included, selects the columns.
			this.headers = ((direction != CrossTabBuilder.AxisKind.Row) ? ct.getColumns() : ct.getRows());
			this.subtotalPositions = new ICrossTabModel.SubtotalPosition[this.headers.size()];
			for (int i = 0; i < this.subtotalPositions.Length; i++)
			{
				CrossTabHeader crossTabHeader = this.headers.get(i);
				// Suppression checks come first and take priority. A level that suppresses its
				// total becomes SuppressGroupLabel if it also suppresses the group label, and
				// Suppress otherwise.
				if (BorderMetrics.HasSuppressTotal(crossTabHeader))
				{
					if (BorderMetrics.HasSuppressGroupLabel(crossTabHeader))
					{
						this.subtotalPositions[i] = ICrossTabModel.SubtotalPosition.SuppressGroupLabel;
						continue;
					}
					this.subtotalPositions[i] = ICrossTabModel.SubtotalPosition.Suppress;
					continue;
				}
				// This test looks at the whole header list, not header i, so every unsuppressed
				// level gets the same choice: AsFirst if it passes, AsLast if not.
				if (BorderMetrics.HasTotalOnStart(this.headers))
				{
					this.subtotalPositions[i] = ICrossTabModel.SubtotalPosition.AsFirst;
					continue;
				}
				this.subtotalPositions[i] = ICrossTabModel.SubtotalPosition.AsLast;
			}
		}

		[LineNumberTable(56)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual FieldElement GetCell(int rowIndex, int colIndex, int fieldIndex)
		{
			// Goes from the body cell at the row and column to the field element at fieldIndex.
			// Any index out of range fails in those lookups.
			return this.crossTab.getBody().getCell(rowIndex, colIndex).getFieldElement(fieldIndex);
		}

		[LineNumberTable(90)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CrossTabHeader GetHeader(int levelIndex)
		{
			return this.headers.get(levelIndex);
		}

		[LineNumberTable(98)]
		public virtual ICrossTabModel.SubtotalPosition GetSubtotalPosition(int levelIndex)
		{
			// Returns the subtotal placement computed in the constructor. A levelIndex outside the
			// header count throws.
			return this.subtotalPositions[levelIndex];
		}
	}
}
