/*
 * Holds the ordered headers of one crosstab axis and keeps the body cells and layout of the owning
 * CrossTab in step with that list. The list decides whether it is the row or the column axis by
 * checking its identity against the crosstab's rows list, and that choice picks sizes, layout
 * direction and formula ids. Slot 0 is treated as the grand total: it is read by getGrandTotal and
 * is refused by remove and move. Most changes (add, remove, move, indent settings) finish by
 * asking the crosstab's change handler to reapply horizontal and/or vertical layout.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using java.lang;
using java.util;
using cytanor.report.i18n;

namespace cytanor.report
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	[SourceFile("SourceFile")]
	public class CrossTabHeaderList : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(191)]
		[return: DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual CrossTabHeader @get(int index)
		{
			// Out-of-range indexes throw from the underlying ArrayList.
			return (CrossTabHeader)this.headers.@get(index);
		}

		[LineNumberTable(340)]
		public virtual bool getIndentLabel()
		{
			return this.indentLabel;
		}

		[LineNumberTable(211)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int size()
		{
			return this.headers.size();
		}

		[LineNumberTable(new byte[]
		{
			159,
			30,
			66,
			113,
			115,
			115,
			227,
			61,
			231,
			70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int IndexOfElement(Element element)
		{
			// Linear scan for the first header whose text or field element is this exact element;
			// -1 when no header matches.
			for (int i = 0; i < this.headers.size(); i++)
			{
				CrossTabHeader crossTabHeader = (CrossTabHeader)this.headers.@get(i);
				bool flag = crossTabHeader.getText() == element || crossTabHeader.getFieldElement() == element;
				if (flag)
				{
					return i;
				}
			}
			return -1;
		}

		[LineNumberTable(436)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int IndexOfHeader(CrossTabHeader cth)
		{
			// Uses the list's indexOf, so the result is -1 when the header is not in this list.
			return this.headers.indexOf(cth);
		}

		[LineNumberTable(365)]
		public virtual int getIndentLabelSize()
		{
			return this.indentLabelSize;
		}

		[LineNumberTable(222)]
		[return: DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CrossTabHeader getGrandTotal()
		{
			// Slot 0 holds the grand total; on an empty list this throws.
			return (CrossTabHeader)this.headers.@get(0);
		}

		[Deprecated(new object[]
		{
			64,
			"Ljava/lang/Deprecated;"
		})]
		[return: DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			99,
			162,
			111,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		internal virtual CrossTabHeader AddEmptyHeader()
		{
			// Appends a header with no field and, unlike add, creates no body cells and sets no
			// size.
			CrossTabHeader crossTabHeader = new CrossTabHeader(this.crossTab, this, null);
			this.headers.@add(crossTabHeader);
			return crossTabHeader;
		}

		[LineNumberTable(new byte[]
		{
			159,
			55,
			161,
			67,
			106,
			104,
			113,
			147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setIndentLabel(bool indentLabel)
		{
			// Nothing happens when the value is unchanged; otherwise both layouts are reapplied.
			bool flag = this.indentLabel != indentLabel;
			if (flag)
			{
				this.indentLabel = indentLabel;
				this.crossTab.GetChangeHandler().ApplyHorizontalLayout();
				this.crossTab.GetChangeHandler().ApplyVerticalLayout();
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			48,
			130,
			101,
			147,
			106,
			104,
			105,
			147,
			179
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setIndentLabelSize(int indentLabelSize)
		{
			// Negative sizes are rejected before any state changes; zero is accepted.
			bool flag = indentLabelSize < 0;
			if (flag)
			{
				throw ExceptionFactory.NegativeParameterException("indentLabelSize", indentLabelSize, null);
			}
			bool flag2 = this.indentLabelSize != indentLabelSize;
			if (flag2)
			{
				this.indentLabelSize = indentLabelSize;
				// Only this axis's layout is redone: horizontal for rows, vertical for columns.
				bool flag3 = this.isRow();
				if (flag3)
				{
					this.crossTab.GetChangeHandler().ApplyHorizontalLayout();
				}
				else
				{
					this.crossTab.GetChangeHandler().ApplyVerticalLayout();
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			68,
			97,
			67,
			104
		})]
		public virtual void setSuppressEmptyLines(bool suppressEmptyLines)
		{
			// Only stores the flag; no layout is reapplied.
			int num = suppressEmptyLines ? 1 : 0;
			this.suppressEmptyLines = (num != 0);
		}

		[LineNumberTable(new byte[]
		{
			159,
			82,
			161,
			67,
			104
		})]
		public virtual void setTotalOnStart(bool value)
		{
			// Only stores the flag; no layout is reapplied.
			int num = value ? 1 : 0;
			this.totalOnStart = (num != 0);
		}

		[LineNumberTable(new byte[]
		{
			159,
			27,
			130,
			109,
			113,
			115,
			109,
			104,
			100,
			232,
			59,
			231,
			72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AttachListeners()
		{
			// Registers the crosstab's change handler on each header's text and, when present, its
			// field element, so property changes on them reach the resizer.
			CrossTabResizer resizer = this.crossTab.GetChangeHandler();
			for (int i = 0; i < this.headers.size(); i++)
			{
				CrossTabHeader crossTabHeader = (CrossTabHeader)this.headers.@get(i);
				crossTabHeader.getText().addPropertyChangeListener(resizer);
				FieldElement fieldElement = crossTabHeader.getFieldElement();
				bool flag = fieldElement != null;
				if (flag)
				{
					fieldElement.addPropertyChangeListener(resizer);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			105,
			104,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CrossTabHeaderList(CrossTab crossTab)
		{
			// The list starts empty, while getGrandTotal and the index-0 guards expect a header in
			// slot 0.
			this.crossTab = crossTab;
			this.headers = new ArrayList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			111,
			206,
			109,
			114,
			110,
			108,
			104,
			104,
			104,
			106,
			121,
			145,
			103,
			169,
			104,
			104,
			104,
			106,
			121,
			145,
			100,
			199,
			105,
			106,
			137,
			106,
			106
		})]
		[return: DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual CrossTabHeader add([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] Field field)
		{
			// The header is appended before the body cells are created for it, so the body sees it
			// as part of this axis.
			CrossTabHeader crossTabHeader = new CrossTabHeader(this.crossTab, this, field);
			this.headers.@add(crossTabHeader);
			CrossTabBody body = this.crossTab.getBody();
			bool summaryHorizontal = this.crossTab.getOptions().getSummaryHorizontal();
			// At least 1, so a body with no summary fields still gives a nonzero size below.
			int num = java.lang.Math.max(1, body.getSummaryFieldsCount());
			bool flag = this.isRow();
			int height;
			int width;
			if (flag)
			{
				// Row headers start 2036 wide and 230 high; with 3 summary fields stacked
				// vertically the height becomes 230 * 3 = 690.
				body.AddCellsForRow(crossTabHeader);
				width = 2036;
				height = 230;
				// When this is the first header after the grand total, it becomes at least as wide
				// as the grand total's text.
				bool flag2 = this.size() == 2;
				if (flag2)
				{
					Text text = ((CrossTabHeader)this.headers.@get(0)).getText();
					width = java.lang.Math.max(width, text.getWidth());
				}
				bool flag3 = !summaryHorizontal;
				if (flag3)
				{
					height = height * num;
				}
			}
			else
			{
				// Column headers start 810 wide and 230 high; with 2 summary fields laid out
				// horizontally the width becomes 810 * 2 = 1620.
				body.AddCellsForColumn(crossTabHeader);
				width = 810;
				height = 230;
				// When this is the first header after the grand total, it becomes at least as tall
				// as the grand total's text.
				bool flag4 = this.size() == 2;
				if (flag4)
				{
					Text text2 = ((CrossTabHeader)this.headers.@get(0)).getText();
					height = java.lang.Math.max(height, text2.getHeight());
				}
				bool flag5 = summaryHorizontal;
				if (flag5)
				{
					width = width * num;
				}
			}
			// The size goes to the field element when the header has one, otherwise to its text.
			Element element = crossTabHeader.getFieldElement();
			bool flag6 = element == null;
			if (flag6)
			{
				element = crossTabHeader.getText();
			}
			element.setWidth(width);
			element.setHeight(height);
			return crossTabHeader;
		}

		[LineNumberTable(new byte[]
		{
			159,
			38,
			162,
			113,
			115,
			8,
			199,
			121,
			121
		})]
		[Signature("(Ljava/util/List<Lcom/solrivik/report/FormulaField;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void CollectProperties([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] List l)
		{
			// Each header adds its own formulas first; the two properties of this list are
			// appended after them.
			int i = 0;
			while (i < this.headers.size())
			{
				CrossTabHeader crossTabHeader = (CrossTabHeader)this.headers.@get(i);
				crossTabHeader.CollectFormulas(l);
				i++;
			}
			// Each entry pairs a formula field with the current boolean value as its default.
			l.@add(PropertyConstants.setPropertyDefault(this.suppressEmptyLinesFormula, this.getSuppressEmptyLines()));
			l.@add(PropertyConstants.setPropertyDefault(this.totalOnStartFormula, this.getTotalOnStart()));
		}

		[LineNumberTable(286)]
		public virtual bool getSuppressEmptyLines()
		{
			return this.suppressEmptyLines;
		}

		[LineNumberTable(330)]
		public virtual FormulaField getSuppressEmptyLinesFormula()
		{
			return this.suppressEmptyLinesFormula;
		}

		[LineNumberTable(232)]
		public virtual bool getTotalOnStart()
		{
			return this.totalOnStart;
		}

		[LineNumberTable(276)]
		public virtual FormulaField getTotalOnStartFormula()
		{
			return this.totalOnStartFormula;
		}

		[LineNumberTable(new byte[]
		{
			159,
			41,
			130,
			113,
			55,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void resetReferences()
		{
			// Forwards to every header in list order.
			int i = 0;
			while (i < this.headers.size())
			{
				((CrossTabHeader)this.headers.@get(i)).resetReferences();
				i++;
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			43,
			66,
			113,
			55,
			167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void setReferences()
		{
			// Forwards to every header in list order.
			int i = 0;
			while (i < this.headers.size())
			{
				((CrossTabHeader)this.headers.@get(i)).setReferences();
				i++;
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			65,
			98,
			172,
			105,
			103,
			137,
			103,
			135,
			117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSuppressEmptyLinesFormula(FormulaField newFormula)
		{
			// The old formula is reset and detached before the new one is bound; the stored value
			// is whatever BindFormula returns.
			FormulaField.ResetAndDetach(this.suppressEmptyLinesFormula);
			int transientLineNumber_;
			string id2;
			// The axis selects the id and number passed to BindFormula.
			if (this.isRow())
			{
				transientLineNumber_ = 455;
				id2 = "suppressEmptyRows";
			}
			else
			{
				transientLineNumber_ = 454;
				id2 = "suppressEmptyColumns";
			}
			this.suppressEmptyLinesFormula = this.crossTab.BindFormula(newFormula, transientLineNumber_, id2);
		}

		[LineNumberTable(new byte[]
		{
			159,
			79,
			162,
			172,
			105,
			103,
			137,
			103,
			135,
			117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTotalOnStartFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(this.totalOnStartFormula);
			int transientLineNumber_;
			string id2;
			// The axis selects the id and number passed to BindFormula.
			if (this.isRow())
			{
				transientLineNumber_ = 465;
				id2 = "rowTotalOnLeft";
			}
			else
			{
				transientLineNumber_ = 466;
				id2 = "columnTotalOnTop";
			}
			this.totalOnStartFormula = this.crossTab.BindFormula(newFormula, transientLineNumber_, id2);
		}

		[LineNumberTable(201)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isRow()
		{
			// Identity check against the crosstab's rows list; any other list is treated as the
			// column axis.
			return this == this.crossTab.getRows();
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			126,
			98,
			100,
			151,
			115,
			114,
			110,
			103,
			113,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void remove(int index)
		{
			// The grand total in slot 0 cannot be removed.
			bool flag = index == 0;
			if (flag)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.GrandTotalNotMovable, new object[0]);
			}
			CrossTabHeader crossTabHeader = (CrossTabHeader)this.headers.@get(index);
			// Body cells are removed while the header is still in the list; then the header is
			// dropped, its references are reset and both layouts are reapplied.
			this.crossTab.getBody().RemoveCellsForHeader(crossTabHeader);
			this.headers.@remove(index);
			crossTabHeader.resetReferences();
			this.crossTab.GetChangeHandler().ApplyHorizontalLayout();
			this.crossTab.GetChangeHandler().ApplyVerticalLayout();
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			109,
			162,
			103,
			151,
			174,
			104,
			114,
			104,
			120,
			21,
			231,
			70,
			185,
			106,
			122,
			100,
			142,
			236,
			59,
			233,
			74,
			113,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void move(int from, int to)
		{
			// Neither the source nor the target may be the grand-total slot.
			bool flag = from == 0;
			if (flag || to == 0)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.GrandTotalNotMovable, new object[0]);
			}
			// The result is discarded; an out-of-range target throws here, before any sizes or
			// positions change.
			this.headers.@get(to);
			bool flag2 = this.isRow();
			// Saves each slot's extent (height for rows, width for columns) by position, skipping
			// slot 0, so that slots keep their sizes while headers change places.
			int[] array = new int[this.headers.size()];
			for (int i = 1; i < array.Length; i++)
			{
				CrossTabHeader crossTabHeader = (CrossTabHeader)this.headers.@get(i);
				Element element = crossTabHeader.GetEffectiveElement();
				array[i] = (flag2 ? element.Height : element.width);
			}
			// Removal happens first, so the target index refers to the shortened list: moving 1 to
			// 3 in [G,A,B,C] gives [G,B,C,A].
			this.headers.@add(to, this.headers.@remove(from));
			// Sizes go back by slot: with saved sizes 100, 200, 300 in the example above, B gets
			// 100, C gets 200 and the moved A gets 300.
			for (int j = 1; j < array.Length; j++)
			{
				CrossTabHeader crossTabHeader2 = (CrossTabHeader)this.headers.@get(j);
				Element element2 = crossTabHeader2.GetEffectiveElement();
				bool flag3 = flag2;
				if (flag3)
				{
					element2.Height = array[j];
				}
				else
				{
					element2.width = array[j];
				}
			}
			this.crossTab.GetChangeHandler().ApplyHorizontalLayout();
			this.crossTab.GetChangeHandler().ApplyVerticalLayout();
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the object's fields through the runtime's Java serialization helper.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected CrossTabHeaderList(SerializationInfo info, StreamingContext context)
		{
			// Restores fields through the same helper used by GetObjectData.
			ikvm.@internal.Serialization.readObject(this, info);
		}

		[ModifiersAttribute(Modifiers.Final | Modifiers.Private)]
		private CrossTab crossTab;

		// Ordered headers of this axis; slot 0 is the grand total.
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		[Signature("Ljava/util/List<Lcom/solrivik/report/CrossTabHeader;>;")]
		[ModifiersAttribute(Modifiers.Final | Modifiers.Private)]
		private List headers;

		private bool totalOnStart;

		private FormulaField totalOnStartFormula;

		private FormulaField suppressEmptyLinesFormula;

		private bool suppressEmptyLines;

		private bool indentLabel;

		private int indentLabelSize;
	}
}
