/*
 * Stores the body cells of a cross table and the summary fields they all share, and keeps the two
 * in step. Cells sit in one flat list, ordered so that a row and column pair maps to a list
 * position. Adding, removing or moving a summary field updates every non-blank cell at the same
 * position and then asks the owning table's change handler to redo horizontal and vertical layout.
 * The table's rows and columns are read from the owner on each call, and reference-holder links
 * between fields and the owning table are set or cleared in matching passes over summary fields
 * and cell elements.
 */
namespace cytanor.report
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
	[global::System.Serializable]
	public class CrossTabBody : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		// Owning table; it supplies the row and column header lists, the change handler for
		// relayout and the renderer for new summary fields.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.CrossTab crossTab;
		
		// Body cells, kept with the cell for row 0 and column 0 at the end, so each column's cells
		// form a block and the blocks run from the highest column down.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/report/CrossTabBodyCell;>;")]
		private global::java.util.List cells;
		
		// Summary fields in display order; a cell's field elements are kept at the same positions,
		// so index k here matches element k in each cell that carries summary fields.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/report/SummaryField;>;")]
		private global::java.util.List summaryFields;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 83, 66, 115, 147, 159, 5, 115, 115, 195, 120, 116, 117, 164 })]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual global::cytanor.report.CrossTabBodyCell getCell(int rowIdx, int columnIdx)
		{
			global::cytanor.report.CrossTabHeader cth = this.crossTab.getRows().get(rowIdx);
			global::cytanor.report.CrossTabHeader cth2 = this.crossTab.getColumns().get(columnIdx);
			// Counts back from the list end by columnIdx whole column blocks plus rowIdx; with 2
			// rows, 3 columns and 6 cells, (0,0) gives 6-0-0-1 = 5 and (1,2) gives 6-1-4-1 = 0.
			int index = this.cells.size() - rowIdx - columnIdx * this.crossTab.getRows().size() - 1;
			global::cytanor.report.CrossTabBodyCell crossTabBodyCell = (global::cytanor.report.CrossTabBodyCell)this.cells.get(index);
			// Headers are compared by reference, so the cell must hold the very header objects now
			// in the table's lists.
			if (crossTabBodyCell.getRow() == cth && crossTabBodyCell.getColumn() == cth2)
			{
				return crossTabBodyCell;
			}
			// Sorting restores the column-then-row descending order that the index formula
			// assumes, after which the same index is tried once more.
			global::java.util.Collections.sort(this.cells, new global::cytanor.report.CrossTabBody.CellComparator(this.crossTab));
			global::cytanor.report.CrossTabBodyCell crossTabBodyCell2 = (global::cytanor.report.CrossTabBodyCell)this.cells.get(index);
			if (crossTabBodyCell2.getRow() == cth && crossTabBodyCell2.getColumn() == cth2)
			{
				return crossTabBodyCell2;
			}
			// Still no match after sorting, for example when the cell count differs from rows
			// times columns, so the pair cannot be found by position.
			string message = new global::java.lang.StringBuilder().append("Cell not found: ").append(rowIdx).append(", ").append(columnIdx).toString();
			throw new global::java.lang.IllegalStateException(message);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(42)]
		public virtual int getCellCount()
		{
			return this.cells.size();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 57, 130, 115, 115, 110, 107, 3, 7, 231, 72 })]
		internal virtual int IndexOfElement([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] global::cytanor.report.Element element)
		{
			// Scans cells and their elements from the end; a null argument matches a null element.
			for (int i = this.cells.size() - 1; i >= 0; i--)
			{
				global::cytanor.report.CrossTabBodyCell crossTabBodyCell = (global::cytanor.report.CrossTabBodyCell)this.cells.get(i);
				for (int j = crossTabBodyCell.getFieldElementCount() - 1; j >= 0; j--)
				{
					if (object.ReferenceEquals(element, crossTabBodyCell.getFieldElement(j)))
					{
						return i;
					}
				}
			}
			return -1;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(223)]
		public virtual global::cytanor.report.CrossTabBodyCell getCell(int idx)
		{
			return (global::cytanor.report.CrossTabBodyCell)this.cells.get(idx);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(116)]
		public virtual int getSummaryFieldsCount()
		{
			return this.summaryFields.size();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(263)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		internal virtual global::cytanor.report.CrossTabBodyCell AddBlankCell()
		{
			return this.InsertCell(this.cells.size(), null, null);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 53, 130, 109, 113, 115, 104, 105, 47, 233, 61, 234, 71 })]
		internal virtual void AttachListeners()
		{
			global::cytanor.report.CrossTabResizer resizer = this.crossTab.GetChangeHandler();
			for (int i = 0; i < this.cells.size(); i++)
			{
				global::cytanor.report.CrossTabBodyCell crossTabBodyCell = (global::cytanor.report.CrossTabBodyCell)this.cells.get(i);
				int fieldElementCount = crossTabBodyCell.getFieldElementCount();
				for (int j = 0; j < fieldElementCount; j++)
				{
					crossTabBodyCell.getFieldElement(j).addPropertyChangeListener(resizer);
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 130, 105, 104, 108, 108 })]
		internal CrossTabBody([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.report.CrossTab crossTab)
		{
			this.crossTab = crossTab;
			this.cells = new global::java.util.ArrayList();
			this.summaryFields = new global::java.util.ArrayList();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 106, 66, 110, 113, 57, 167, 113, 113, 104, 100, 104, 143 })]
		internal virtual void addSummaryField([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.report.SummaryField summaryField)
		{
			this.summaryFields.add(summaryField);
			for (int i = 0; i < this.cells.size(); i++)
			{
				((global::cytanor.report.CrossTabBodyCell)this.cells.get(i)).AddSummaryField(summaryField);
			}
			// Layout is reapplied only after every cell has its new element, so sizes are computed
			// from the complete body.
			this.crossTab.GetChangeHandler().ApplyHorizontalLayout();
			this.crossTab.GetChangeHandler().ApplyVerticalLayout();
			global::cytanor.report.Field field = summaryField.getField();
			// The field stops naming the summary field as its reference holder and names the
			// owning table instead.
			if (field != null)
			{
				field.removeReferenceHolder(summaryField);
				field.addReferenceHolder(this.crossTab);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 102, 162, 111, 115, 118, 62, 199 })]
		internal virtual void SyncSummaryFields()
		{
			// With no cells there is nothing to read from, so the list is left as it is.
			if (this.cells.size() <= 0)
			{
				return;
			}
			global::cytanor.report.CrossTabBodyCell crossTabBodyCell = (global::cytanor.report.CrossTabBodyCell)this.cells.get(0);
			// Starts past the fields already known; if the list is already as long as the first
			// cell's elements or longer, nothing is added.
			int i = this.summaryFields.size();
			while (i < crossTabBodyCell.getFieldElementCount())
			{
				this.summaryFields.add((global::cytanor.report.SummaryField)crossTabBodyCell.getFieldElement(i).getField());
				i++;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(107)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual global::cytanor.report.SummaryField getSummaryField(int index)
		{
			return (global::cytanor.report.SummaryField)this.summaryFields.get(index);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 92, 66, 113, 115, 105, 146, 231, 59, 231, 71, 113, 115, 110, 46, 9, 231, 70 })]
		internal virtual void resetReferences()
		{
			for (int i = 0; i < this.summaryFields.size(); i++)
			{
				global::cytanor.report.SummaryField summaryField = (global::cytanor.report.SummaryField)this.summaryFields.get(i);
				// Only the first field is checked here; a summary field without one is still
				// reset.
				if (summaryField.getField() != null)
				{
					summaryField.getField().removeReferenceHolder(this.crossTab);
				}
				summaryField.resetReferences();
			}
			for (int i = 0; i < this.cells.size(); i++)
			{
				global::cytanor.report.CrossTabBodyCell crossTabBodyCell = (global::cytanor.report.CrossTabBodyCell)this.cells.get(i);
				for (int j = 0; j < crossTabBodyCell.getFieldElementCount(); j++)
				{
					crossTabBodyCell.getFieldElement(j).resetReferences();
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 98, 66, 135, 113, 115, 105, 146, 105, 242, 58, 234, 73, 113, 115, 110, 46, 9, 231, 70 })]
		internal virtual void setReferences()
		{
			this.SyncSummaryFields();
			for (int i = 0; i < this.summaryFields.size(); i++)
			{
				global::cytanor.report.SummaryField summaryField = (global::cytanor.report.SummaryField)this.summaryFields.get(i);
				// Both fields of a summary field, when present, gain the owning table as reference
				// holder.
				if (summaryField.getField() != null)
				{
					summaryField.getField().addReferenceHolder(this.crossTab);
				}
				if (summaryField.getField2nd() != null)
				{
					summaryField.getField2nd().addReferenceHolder(this.crossTab);
				}
			}
			// Each element of each cell then sets its own references, after all summary-field
			// links are in place.
			for (int i = 0; i < this.cells.size(); i++)
			{
				global::cytanor.report.CrossTabBodyCell crossTabBodyCell = (global::cytanor.report.CrossTabBodyCell)this.cells.get(i);
				for (int j = 0; j < crossTabBodyCell.getFieldElementCount(); j++)
				{
					crossTabBodyCell.getFieldElement(j).setReferences();
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 62, 66, 111, 142, 135, 109, 103, 57, 199 })]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		private global::cytanor.report.CrossTabBodyCell InsertCell(int position, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] global::cytanor.report.CrossTabHeader row, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] global::cytanor.report.CrossTabHeader column)
		{
			global::cytanor.report.CrossTabBodyCell crossTabBodyCell = new global::cytanor.report.CrossTabBodyCell(this.crossTab, row, column);
			this.cells.add(position, crossTabBodyCell);
			// A blank cell, with row or column null, is left with no summary elements.
			if (row != null && column != null)
			{
				int size = this.summaryFields.size();
				for (int i = 0; i < size; i++)
				{
					crossTabBodyCell.AddSummaryField((global::cytanor.report.SummaryField)this.summaryFields.get(i));
				}
			}
			return crossTabBodyCell;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 98, 111, 151, 101, 147, 115, 113, 56, 167, 146, 113, 115 })]
		public virtual void removeSummaryField(int index)
		{
			// The upper bound is checked before the sign, so an index equal to the count fails
			// with the report exception and a negative one with the parameter exception.
			if (index >= this.summaryFields.size())
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.fnl, new object[0]);
			}
			if (index < 0)
			{
				throw global::cytanor.report.ExceptionFactory.NegativeParameterException("index", index, default(global::cytanor.error.ErrorCode));
			}
			global::cytanor.report.SummaryField summaryField = (global::cytanor.report.SummaryField)this.summaryFields.remove(index);
			// Every cell's element at this index goes too, keeping cell elements aligned with the
			// summary list.
			for (int i = 0; i < this.cells.size(); i++)
			{
				((global::cytanor.report.CrossTabBodyCell)this.cells.get(i)).remove(index);
			}
			// The owning table is dropped as reference holder for the removed field's first field.
			if (summaryField.getField() != null)
			{
				summaryField.getField().removeReferenceHolder(this.crossTab);
			}
			this.crossTab.GetChangeHandler().ApplyHorizontalLayout();
			this.crossTab.GetChangeHandler().ApplyVerticalLayout();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 123, 98, 111, 147, 111, 147, 101, 147, 101, 179, 153, 113, 57, 167, 113, 115 })]
		public virtual void moveSummaryField(int from, int to)
		{
			// Both indexes must lie in range; too-large values are checked before negative ones.
			if (from >= this.summaryFields.size())
			{
				throw global::cytanor.report.ExceptionFactory.InvalidIntArgumentException(from, "from", default(global::cytanor.error.ErrorCode));
			}
			if (to >= this.summaryFields.size())
			{
				throw global::cytanor.report.ExceptionFactory.InvalidIntArgumentException(to, "to", default(global::cytanor.error.ErrorCode));
			}
			if (from < 0)
			{
				throw global::cytanor.report.ExceptionFactory.NegativeParameterException("from", from, default(global::cytanor.error.ErrorCode));
			}
			if (to < 0)
			{
				throw global::cytanor.report.ExceptionFactory.NegativeParameterException("to", to, default(global::cytanor.error.ErrorCode));
			}
			// Removal happens before insertion, so "to" indexes the shortened list: moving 0 to 2
			// in [A, B, C] gives [B, C] and then [B, C, A].
			this.summaryFields.add(to, this.summaryFields.remove(from));
			for (int i = 0; i < this.cells.size(); i++)
			{
				((global::cytanor.report.CrossTabBodyCell)this.cells.get(i)).move(from, to);
			}
			this.crossTab.GetChangeHandler().ApplyHorizontalLayout();
			this.crossTab.GetChangeHandler().ApplyVerticalLayout();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 111, 162, 119, 109, 104, 104, 104, 104 })]
		public virtual global::cytanor.report.SummaryField addSummaryField([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.report.Field field, int operation)
		{
			// The summary field type is initialized before any instance is built.
			global::cytanor.report.SummaryField.InitializeType();
			global::cytanor.report.SummaryField summaryField = new global::cytanor.report.SummaryField(this.crossTab.Renderer);
			summaryField.setName(field.getName());
			summaryField.setField(field);
			summaryField.setSummaryOperation(operation);
			summaryField.setSummaryFieldType(1);
			this.addSummaryField(summaryField);
			return summaryField;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 74, 66, 113, 115, 115, 110, 229, 60, 231, 71 })]
		internal virtual void RemoveCellsForHeader([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] global::cytanor.report.CrossTabHeader header)
		{
			// Removes every cell whose row or column is this exact header object.
			for (int i = 0; i < this.cells.size(); i++)
			{
				global::cytanor.report.CrossTabBodyCell crossTabBodyCell = (global::cytanor.report.CrossTabBodyCell)this.cells.get(i);
				if (object.ReferenceEquals(crossTabBodyCell.getRow(), header) || object.ReferenceEquals(crossTabBodyCell.getColumn(), header))
				{
					this.cells.remove(i);
					// Steps back after a removal so the cell that shifted into slot i is checked
					// on the next pass.
					i--;
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 71, 162, 109, 104, 114, 103, 106, 18, 199 })]
		internal virtual void AddCellsForRow([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.report.CrossTabHeader row)
		{
			global::cytanor.report.CrossTabHeaderList columns = this.crossTab.getColumns();
			int columnCount = columns.size();
			int size = this.crossTab.getRows().size();
			for (int i = 0; i < columnCount; i++)
			{
				global::cytanor.report.CrossTabHeader cth = columns.get(i);
				// Positions are size-1, 2*size-1 and so on; each insert shifts later cells right,
				// so the next block's position already counts the cells added before it.
				this.InsertCell((i + 1) * size - 1, row, cth);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 67, 130, 109, 104, 103, 105, 21, 199 })]
		internal virtual void AddCellsForColumn([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.report.CrossTabHeader column)
		{
			global::cytanor.report.CrossTabHeaderList rows = this.crossTab.getRows();
			int rowCount = rows.size();
			for (int i = 0; i < rowCount; i++)
			{
				global::cytanor.report.CrossTabHeader cth = rows.get(i);
				this.InsertCell(this.cells.size(), cth, column);
			}
		}
		
		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		// The interface call is routed to the protected virtual method so a subclass override is
		// used.
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		protected CrossTabBody(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
		
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		[global::IKVM.Attributes.Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/solrivik/report/CrossTabBodyCell;>;")]
		internal class CellComparator : global::java.lang.Object, global::java.util.Comparator
		{
			/// <summary>
			/// Row and column header lists of the table, taken when the comparator is created and
			/// used for every comparison.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private global::cytanor.report.CrossTabHeaderList rows;
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private global::cytanor.report.CrossTabHeaderList columns;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 45, 162, 105, 109, 109 })]
			internal CellComparator([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] global::cytanor.report.CrossTab crossTab)
			{
				this.rows = crossTab.getRows();
				this.columns = crossTab.getColumns();
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 42, 98, 115, 147, 101, 115, 115, 145 })]
			public virtual int CompareCells(global::cytanor.report.CrossTabBodyCell first, global::cytanor.report.CrossTabBodyCell second)
			{
				// Header positions come from IndexOfHeader on the table's lists, so cells are
				// ranked by where their headers stand now.
				int column1 = this.columns.IndexOfHeader(first.getColumn());
				int column2 = this.columns.IndexOfHeader(second.getColumn());
				if (column1 != column2)
				{
					if (column1 < column2)
					{
						return 1;
					}
					return -1;
				}
				else
				{
					int row1 = this.rows.IndexOfHeader(first.getRow());
					int row2 = this.rows.IndexOfHeader(second.getRow());
					if (row1 > row2)
					{
						return -1;
					}
					if (row1 < row2)
					{
						return 1;
					}
					return 0;
				}
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(380)]
			public virtual int compare(object obj1, object obj2)
			{
				return this.CompareCells((global::cytanor.report.CrossTabBodyCell)obj1, (global::cytanor.report.CrossTabBodyCell)obj2);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator other)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, other);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator reversed()
			{
				return global::java.util.Comparator.__DefaultMethods.reversed(this);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function keyExtractor, global::java.util.Comparator keyComparator)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function keyExtractor)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction keyExtractor)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction keyExtractor)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction keyExtractor)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}
			
			/// <summary>
			/// Interface equals is answered by the object's own equals.
			/// </summary>
			bool global::java.util.Comparator.equals(object obj)
			{
				return this.equals(obj);
			}
		}
	}
}
