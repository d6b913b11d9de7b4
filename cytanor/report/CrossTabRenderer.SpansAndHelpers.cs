/*
 * Holds the crosstab renderer's stored rendering state, the painting of beans into images,
 * crosstab layout and height computation, and small nested holder classes whose static accessors
 * reach their private fields. SetSource, SetLeftOffset2 and SetWrapEnabled store values that the
 * getters and PaintBean read back later. ComputeHeight sets CurrentCrossTab before rendering, and
 * GetCrossTabIndexes then looks that crosstab up, so the index result follows the most recent
 * ComputeHeight call. The static constructor assigns the constant fields and then runs the two
 * settings loaders.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report.renderer.@base;
using cytanor.report.renderer.crosstab;
using cytanor.report.renderer.doc;

namespace cytanor.report
{
	internal partial class CrossTabRenderer : ReportRendererBase, ICrossTabLayoutBuilder
	{
		internal virtual void SetWrapEnabled(bool b)
		{
			// The int round trip does not change the value: true is stored as true in
			// HasPendingRowOps and false as false.
			int num = b ? 1 : 0;
			this.HasPendingRowOps = (num != 0);
		}

		/// <summary>
		/// Stores all four arguments as given. GetSourceArray and GetRangeStart later return the
		/// array and the first int.
		/// </summary>
		internal virtual void SetSource(int[] iarr, cytanor.lib.list.IntArrayList ial, int i1, int i2)
		{
			this.Mj = iarr;
			this.RowIndexList = ial;
			this.Mq = i1;
			this.Mr = i2;
		}

		internal virtual int GetRangeStart()
		{
			return this.Mq;
		}

		internal virtual int[] GetColumnWidths()
		{
			return this.Rw;
		}

		internal virtual int[] GetSourceArray()
		{
			return this.Mj;
		}

		internal virtual global::java.util.ArrayList GetLayoutCells()
		{
			return this.Rx;
		}

		protected internal override void PaintBean(JavaBean jb)
		{
			jb.setPaintToImage(false);
			// Integer division truncates both sides, so a bean 310 wide and 95 high gives an image
			// 20 by 6. When no image is created, nothing is painted or written.
			global::java.awt.Image image = cytanor.report.util.ImageUtils.CreateTransparentImage(jb.getWidth() / 15, jb.getHeight() / 15);
			if (image != null)
			{
				global::java.awt.Graphics2D graphics2D = (global::java.awt.Graphics2D)image.getGraphics();
				graphics2D.setColor(global::java.awt.Color.BLACK);
				jb.PaintBean(graphics2D);
				// Runs before the x position below is computed, which includes GetRowIndex().
				this.UpdateRowAnchor(jb);
				// The image's x is the bean's own x plus the current row index plus the offset from
				// SetLeftOffset2.
				int num = jb.XPosition + this.GetRowIndex() + this.OffsetX;
				// The bean's full width and height are passed here, not the divided image size.
				// The tooltip text comes from the bean's general property formulas.
				this.WriteImage(image, num, jb.YPosition, jb.getWidth(), jb.getHeight(), jb, cytanor.report.renderer.GeneralPropertyFormulas.GetToolTipText(jb), false, false);
			}
		}

		internal static bool IsVisibleColor(int i)
		{
			// Only a zero alpha counts as invisible; any nonzero alpha, even 1, makes the color
			// visible whatever its RGB part.
			int alpha = cytanor.lib.util.ColorUtils.getAlpha(i);
			return alpha != 0;
		}

		internal virtual void SetLeftOffset2(int i)
		{
			this.OffsetX = i;
		}

		public override global::java.awt.Graphics2D GetGraphics(Element e, int i)
		{
			// Each call replaces CachedImage with a new transparent image. Its width comes from
			// the element and its height from i, both divided by 15 with truncation.
			this.CachedImage = cytanor.report.util.ImageUtils.CreateTransparentImage(e.getWidth() / 15, i / 15);
			return (global::java.awt.Graphics2D)this.CachedImage.getGraphics();
		}

		internal virtual int GetRowSpan()
		{
			return this.Rp;
		}

		internal virtual int GetColumnSpan()
		{
			return this.Rq;
		}

		internal virtual int GetDepthLimit()
		{
			return this.Rr;
		}

		internal virtual bool HasOverflow()
		{
			return this.QX;
		}

		protected internal override bool CanMergeRows()
		{
			// Unconditionally false, so this renderer never reports that rows can merge.
			return false;
		}

		public override bool CanStretch()
		{
			// Unconditionally false, so this renderer never reports that it can stretch.
			return false;
		}

		public virtual CrossTabTableBuilder CreateLayout(CrossTab ct, CrossTabLayout2 cu, ICrossTabMetrics cv)
		{
			CrossTabHeaderList rows = ct.getRows();
			int num;
			// With indented row labels the row side counts as one header level. Otherwise every
			// row header level is counted, so three nested row groups give 3 here but 1 when
			// indented.
			if (rows.getIndentLabel())
			{
				num = 1;
			}
			else
			{
				num = this.GetHeaderLevelCount(rows);
			}
			CrossTabHeaderList columns = ct.getColumns();
			int num2 = this.GetHeaderLevelCount(columns);
			// The exporter receives this renderer and the two level counts, and the cell renderer
			// wraps it together with the crosstab and layout.
			return new CrossTabCellRenderer(ct, cu, new XlsGridExporter(this, num, num2));
		}

		protected internal override int ComputeHeight(global::cytanor.report.renderer.@base.CrossTabRenderer ct, int i)
		{
			// A new crosstab renderer is built on every call, so no rendering state carries over
			// from one height computation to the next.
			global::cytanor.report.renderer.crosstab.CrossTabRenderer renderer = new global::cytanor.report.renderer.crosstab.CrossTabRenderer();
			// Set before rendering begins; GetCrossTabIndexes reads this field.
			this.CurrentCrossTab = (CrossTab)ct.GetElement();
			CrossTabRenderer.CrossRefResolver resolver = new CrossTabRenderer.CrossRefResolver(this);
			// This renderer is passed twice, once for each of the two roles the call expects,
			// together with a resolver bound to it.
			return renderer.RenderCrossTab(ct, i, this, this, resolver);
		}

		internal virtual int[] GetCrossTabIndexes()
		{
			// Returns null when there is no current crosstab, no crosstab list, or the current
			// crosstab is not in the list (indexOf gives -1). Otherwise it returns the columns for
			// that list position.
			if (this.CurrentCrossTab != null && this.CrossTabList != null)
			{
				int num = this.CrossTabList.indexOf(this.CurrentCrossTab);
				if (num != -1)
				{
					return this.GetCrossTabColumns(num);
				}
			}
			return null;
		}

		internal virtual int GetMaxLevel()
		{
			return this.Tc;
		}

		internal virtual void AddRenderedRange(int i1, int i2, int i3, int i4, int i5, Adornment ct, int i6, int i7, CrossTabRenderer.CellBounds cu, CrossTabRenderer.CellBounds cv)
		{
			// A range id of -1 falls back to RN. If RN is also -1, the region writer block is
			// skipped and only the styled block is written.
			if (i5 == -1)
			{
				i5 = this.RN;
			}
			CrossTabRenderer.BlockStyle callback = new CrossTabRenderer.BlockStyle(this, ct);
			if (i5 != -1)
			{
				// The end is exclusive past the span: i1 = 4 and i2 = 2 give rows 4 through 7.
				CrossTabRenderer.CellRegionWriter s = new CrossTabRenderer.CellRegionWriter(this, null, i5, i1, i1 + i2 + 1, cu, cv, null, false);
				// Ud is set on the writer before it is added with kind 2.
				s.Ud = true;
				this.AddBlock(s, 2);
			}
			// Runs whether or not a region writer was added, using the same start, end and bounds,
			// with the adornment wrapped in a BlockStyle.
			this.WriteBlock(callback, i1, i1 + i2 + 1, cu, cv, true);
		}

		internal virtual void AddSection(Section s)
		{
			// The set is created on first use, so it stays null until a section is added. Adding
			// an equal section twice keeps a single entry.
			if (this.SectionSet == null)
			{
				this.SectionSet = new global::java.util.HashSet();
			}
			this.SectionSet.add(s);
		}

		/// <summary>
		/// Static forwarder to the instance MapLineStyle, passing both ints through unchanged.
		/// </summary>
		internal static int CalculateSpan(CrossTabRenderer ct, int i1, int i2)
		{
			return ct.MapLineStyle(i1, i2);
		}

		internal static int MeasureFont(CrossTabRenderer ct, AbstractFontElement afe)
		{
			return ct.GetFontIndex(afe);
		}

		internal static int MeasureValue(CrossTabRenderer ct, AbstractValueElement ave, int i1, int i2)
		{
			return ct.ResolveValueType(ave, i1, i2);
		}

		static CrossTabRenderer()
		{
			// Called on the base class before any field of this class is assigned.
			ReportRendererBase.Marker();
			CrossTabRenderer.HasWideChars = true;
			CrossTabRenderer.ShowGridLines = false;
			CrossTabRenderer.CachedInteger = global::java.lang.Integer.valueOf(0);
			CrossTabRenderer.DefaultRowHeight = 1;
			CrossTabRenderer.DefaultColumnWidth = 2;
			CrossTabRenderer.LINE_STYLE_DASHED = 3;
			CrossTabRenderer.MinRowHeight = 4;
			CrossTabRenderer.MinColumnWidth = 5;
			CrossTabRenderer.LINE_STYLE_DOUBLE = 6;
			CrossTabRenderer.LINE_STYLE_DOTTED = 7;
			CrossTabRenderer.ColumnSpanCounter = 8;
			// Three slots, all null until something fills them.
			CrossTabRenderer.FontMappings = new string[3];
			// The two loaders run last, after every field above has been assigned.
			CrossTabRenderer.LoadDefaultCellTruncate();
			CrossTabRenderer.LoadCellDistributionSetting();
		}

		/// <summary>
		/// Deserialization constructor that hands off entirely to the base and restores no fields
		/// of its own.
		/// </summary>
		protected CrossTabRenderer(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		internal partial class CellBox : CrossTabRenderer.BlockElement
		{
			internal object value;

			internal int valueType;

			internal int Level;

			internal bool IsCollapsed;

			/// <summary>
			/// Private; outer code reads and writes it only through the static AssignPosition and
			/// GetPosition.
			/// </summary>
			private int position;

			internal int minPosition;

			internal int maxPosition;

			internal int spanCount;

			internal int rowIndex;

			private bool selected;

			private int anchor;

			internal CrossTabRenderer Owner;

			private void SetPosition(int i)
			{
				this.position = i;
			}

			private void SetAnchor(int i)
			{
				this.anchor = i;
			}

			private int GetAnchor()
			{
				return this.anchor;
			}

			internal static void AssignPosition(CrossTabRenderer.CellBox box, int i)
			{
				box.SetPosition(i);
			}

			internal static void AssignAnchor(CrossTabRenderer.CellBox box, int i)
			{
				box.SetAnchor(i);
			}

			/// <summary>
			/// Stores the flag and returns the stored value, so the call can be used inside an
			/// expression.
			/// </summary>
			internal static bool AssignSelected(CrossTabRenderer.CellBox box, bool b)
			{
				int num = b ? 1 : 0;
				bool flag;
				box.selected = (flag = (num != 0));
				return flag;
			}

			internal static int GetPosition(CrossTabRenderer.CellBox box)
			{
				return box.position;
			}

			internal static bool IsSelected(CrossTabRenderer.CellBox box)
			{
				return box.selected;
			}

			/// <summary>
			/// Reads through the private GetAnchor rather than the field directly; the result is
			/// the same.
			/// </summary>
			internal static int GetAnchorOf(CrossTabRenderer.CellBox box)
			{
				return box.GetAnchor();
			}
		}

		internal class BorderCache : global::java.lang.Object
		{
			private int cursor;

			private int lastIndex;

			private int step;

			private bool done;

			/// <summary>
			/// Each static Assign method writes the private field and returns the value written.
			/// </summary>
			internal static int AssignCursor(CrossTabRenderer.BorderCache cache, int i)
			{
				int result;
				cache.cursor = (result = i);
				return result;
			}

			internal static bool HasMore(CrossTabRenderer.BorderCache cache)
			{
				return cache.HasPending();
			}

			/// <summary>
			/// Fresh state: cursor 0, no last index (-1), step 1, not done. Clear restores exactly
			/// these values, so Reset leaves the cache as if newly built.
			/// </summary>
			internal BorderCache()
			{
				this.cursor = 0;
				this.lastIndex = -1;
				this.step = 1;
				this.done = false;
			}

			internal static void Reset(CrossTabRenderer.BorderCache cache)
			{
				cache.Clear();
			}

			internal static bool AssignDone(CrossTabRenderer.BorderCache cache, bool b)
			{
				int num = b ? 1 : 0;
				bool flag;
				cache.done = (flag = (num != 0));
				return flag;
			}

			internal static int AssignLastIndex(CrossTabRenderer.BorderCache cache, int i)
			{
				int result;
				cache.lastIndex = (result = i);
				return result;
			}

			internal static bool IsDone(CrossTabRenderer.BorderCache cache)
			{
				return cache.done;
			}

			internal static int GetCursor(CrossTabRenderer.BorderCache cache)
			{
				return cache.cursor;
			}

			internal static int GetLastIndex(CrossTabRenderer.BorderCache cache)
			{
				return cache.lastIndex;
			}

			internal static int GetStep(CrossTabRenderer.BorderCache cache)
			{
				return cache.step;
			}

			private bool HasPending()
			{
				// Pending needs both a nonzero cursor and a recorded last index. Cursor 3 with
				// lastIndex -1 gives false, and so does cursor 0 with lastIndex 5.
				return this.cursor != 0 && this.lastIndex != -1;
			}

			private void Clear()
			{
				this.cursor = 0;
				this.lastIndex = -1;
				this.step = 1;
				this.done = false;
			}
		}

		internal class RowBand : global::java.lang.Object
		{
			private CrossTabRenderer.CellBounds startBound;

			private CrossTabRenderer.CellBounds endBound;

			private int depth;

			private global::java.util.Vector entries;

			private int offset;

			private global::java.util.Vector children;

			/// <summary>
			/// Only the two bounds and an empty entries vector are set here. Children stay null
			/// until AssignChildren, and depth and offset start at 0.
			/// </summary>
			internal RowBand(CrossTabRenderer.CellBounds cell1, CrossTabRenderer.CellBounds cell2)
			{
				this.startBound = cell1;
				this.endBound = cell2;
				this.entries = new global::java.util.Vector();
			}

			internal static CrossTabRenderer.CellBounds GetStartBound(CrossTabRenderer.RowBand band)
			{
				return band.startBound;
			}

			internal static int AssignOffset(CrossTabRenderer.RowBand band, int i)
			{
				int result;
				band.offset = (result = i);
				return result;
			}

			internal static global::java.util.Vector AssignChildren(CrossTabRenderer.RowBand band, global::java.util.Vector v)
			{
				global::java.util.Vector result;
				band.children = (result = v);
				return result;
			}

			internal static CrossTabRenderer.CellBounds GetEndBound(CrossTabRenderer.RowBand band)
			{
				return band.endBound;
			}

			internal static int AssignDepth(CrossTabRenderer.RowBand band, int i)
			{
				int result;
				band.depth = (result = i);
				return result;
			}

			internal static global::java.util.Vector GetChildren(CrossTabRenderer.RowBand band)
			{
				return band.children;
			}

			internal static int GetOffset(CrossTabRenderer.RowBand band)
			{
				return band.offset;
			}

			internal static int GetDepth(CrossTabRenderer.RowBand band)
			{
				return band.depth;
			}

			/// <summary>
			/// Returns the band's own vector, not a copy, so entries that callers add stay on the
			/// band.
			/// </summary>
			internal static global::java.util.Vector GetEntries(CrossTabRenderer.RowBand band)
			{
				return band.entries;
			}
		}

		internal class SpanInfo : global::java.lang.Object
		{
			private bool ready;

			private bool locked;

			private int size;

			private int[] flags;

			private int[] ranks;

			private int[] weights;

			private int[] targets;

			private int capacity;

			private int headIndex;

			private int tailIndex;

			private int lastPosition;

			/// <summary>
			/// All four arrays stay null until Resize is called. Capacity, size and the indices
			/// start at 0.
			/// </summary>
			internal SpanInfo()
			{
				this.ready = false;
				this.locked = false;
			}

			internal static int GetSize(CrossTabRenderer.SpanInfo span)
			{
				return span.size;
			}

			/// <summary>
			/// Only records the number; it does not allocate or resize any array.
			/// </summary>
			internal static int SetCapacity(CrossTabRenderer.SpanInfo span, int i)
			{
				int result;
				span.capacity = (result = i);
				return result;
			}

			internal static bool SetLocked(CrossTabRenderer.SpanInfo span, bool b)
			{
				int num = b ? 1 : 0;
				bool flag;
				span.locked = (flag = (num != 0));
				return flag;
			}

			internal static int[] GetFlags(CrossTabRenderer.SpanInfo span)
			{
				return span.flags;
			}

			internal static int SetHeadIndex(CrossTabRenderer.SpanInfo span, int i)
			{
				int result;
				span.headIndex = (result = i);
				return result;
			}

			internal static bool SetReady(CrossTabRenderer.SpanInfo span, bool b)
			{
				int num = b ? 1 : 0;
				bool flag;
				span.ready = (flag = (num != 0));
				return flag;
			}

			internal static int[] GetRanks(CrossTabRenderer.SpanInfo span)
			{
				return span.ranks;
			}

			internal static int SetTailIndex(CrossTabRenderer.SpanInfo span, int i)
			{
				int result;
				span.tailIndex = (result = i);
				return result;
			}

			internal static int[] GetWeights(CrossTabRenderer.SpanInfo span)
			{
				return span.weights;
			}

			internal static int SetLastPosition(CrossTabRenderer.SpanInfo span, int i)
			{
				int result;
				span.lastPosition = (result = i);
				return result;
			}

			internal static int[] GetTargets(CrossTabRenderer.SpanInfo span)
			{
				return span.targets;
			}

			internal static void Resize(CrossTabRenderer.SpanInfo span, int i)
			{
				span.Initialize(i);
			}

			internal static int GetCapacity(CrossTabRenderer.SpanInfo span)
			{
				return span.capacity;
			}

			internal static int SetSize(CrossTabRenderer.SpanInfo span, int i)
			{
				int result;
				span.size = (result = i);
				return result;
			}

			internal static int GetHeadIndex(CrossTabRenderer.SpanInfo span)
			{
				return span.headIndex;
			}

			internal static int GetTailIndex(CrossTabRenderer.SpanInfo span)
			{
				return span.tailIndex;
			}

			internal static int GetLastPosition(CrossTabRenderer.SpanInfo span)
			{
				return span.lastPosition;
			}

			internal static bool IsReady(CrossTabRenderer.SpanInfo span)
			{
				return span.ready;
			}

			internal static bool IsLocked(CrossTabRenderer.SpanInfo span)
			{
				return span.locked;
			}

			private void Initialize(int i)
			{
				// New arrays are made only when none exist or they are too short. Otherwise the
				// existing ones are reused, so their length can exceed size.
				if (this.flags == null || this.flags.Length < i)
				{
					this.flags = new int[i];
					this.ranks = new int[i];
					this.weights = new int[i];
					this.targets = new int[i];
				}
				// Only the first i slots are reset; flags and weights go to 0, ranks and targets
				// to -1. With arrays of length 10 and Resize(4), slots 0 to 3 are reset, slots 4
				// to 9 keep their old values, and size becomes 4.
				int num = 0;
				while (true)
				{
					if (num >= i)
					{
						break;
					}
					this.flags[num] = 0;
					this.ranks[num] = -1;
					this.weights[num] = 0;
					this.targets[num] = -1;
					num++;
				}
				this.size = i;
			}
		}

		[Serializable]
		internal class RenderState : LineRenderState
		{
			/// <summary>
			/// Defaults to 0; the serialization constructor leaves it to the base to restore any
			/// state.
			/// </summary>
			internal int renderCount;

			internal RenderState()
			{
			}

			protected RenderState(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		internal class LineWriteOperation : CrossTabRenderer.BlockElement
		{
			private int columnIndex;

			private bool pinned;

			internal CrossTabRenderer Owner;

			/// <summary>
			/// The base gets i1, i3 and i4 with kind 3 and no callback, while i2 is kept here as
			/// the column index. Pinned starts true until SetPinned changes it.
			/// </summary>
			internal LineWriteOperation(CrossTabRenderer ct, int i1, int i2, int i3, int i4, CrossTabRenderer.CellBounds cell1, CrossTabRenderer.CellBounds cell2) : base(ct, null, i1, i3, i4, cell1, cell2, 3, null, false)
			{
				this.Owner = ct;
				this.pinned = true;
				this.columnIndex = i2;
			}

			internal static bool IsPinned(CrossTabRenderer.LineWriteOperation ct)
			{
				return ct.pinned;
			}

			internal static bool SetPinned(CrossTabRenderer.LineWriteOperation ct, bool b)
			{
				int num = b ? 1 : 0;
				bool flag;
				ct.pinned = (flag = (num != 0));
				return flag;
			}

			internal static int GetColumnIndex(CrossTabRenderer.LineWriteOperation ct)
			{
				return ct.columnIndex;
			}
		}
	}
}
