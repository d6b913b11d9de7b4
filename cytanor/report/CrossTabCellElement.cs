/*
 * Represents one cross tab body cell as a report element. Position and size come from the wrapped
 * body cell, and the X and Y setters ignore their input. Cell margin settings go to the options of
 * the owning cross tab, but only from the element that is the lazy worker of body cell 0.
 */
using System;
using System.Runtime.Serialization;
using ikvm.runtime;
using java.lang;
using java.util;

namespace cytanor.report
{
	[Serializable]
	[Obsolete]
	internal class CrossTabCellElement : Element
	{
		private readonly CrossTab crossTab;

		private readonly CrossTabBodyCell bodyCell;

		public static void InitStatic()
		{
		}

		internal virtual void SetCellMarginX(int i)
		{
			// Only the lazy worker of cell 0 may write the shared margin option, so other cells
			// cannot overwrite it with their own values.
			if (this.crossTab.getBody().getCell(0).GetLazyWorker() == this)
			{
				this.crossTab.getOptions().setCellMarginsX(i);
			}
		}

		internal virtual void SetCellMarginY(int i)
		{
			if (this.crossTab.getBody().getCell(0).GetLazyWorker() == this)
			{
				this.crossTab.getOptions().setCellMarginsY(i);
			}
		}

		[Obsolete]
		internal virtual void AddFieldElement(FieldElement fe)
		{
			this.bodyCell.AddFieldElement(fe);
		}

		internal virtual void SetFieldIndexes(params int[] iarr)
		{
			this.bodyCell.SetBounds(iarr);
		}

		[Obsolete]
		internal virtual FieldElement getFieldElement(int idx)
		{
			return this.bodyCell.getFieldElement(idx);
		}

		internal CrossTabCellElement(CrossTabBodyCell ctbc, ReportRendererBase renderer, Section s, CrossTab ct) : base(50, renderer, s)
		{
			this.crossTab = ct;
			this.bodyCell = ctbc;
		}

		/// <summary>
		/// Position comes from the body cell, so this setter and setY discard their input.
		/// </summary>
		public override void setX(int x)
		{
		}

		public override void setY(int y)
		{
		}

		[Obsolete]
		public override int getX()
		{
			return this.bodyCell.getX();
		}

		[Obsolete]
		public override int getY()
		{
			return this.bodyCell.getY();
		}

		[Obsolete]
		public override int getWidth()
		{
			return this.bodyCell.getWidth();
		}

		[Obsolete]
		public override int getHeight()
		{
			return this.bodyCell.getHeight();
		}

		/// <summary>
		/// Only codes 460 and 461 have an effect; any other code is ignored. The string is parsed
		/// with Integer.parseInt, which throws on text that is not an integer.
		/// </summary>
		internal virtual void ApplyMarginSetting(int i, string str)
		{
			switch (i)
			{
			case 460:
				this.SetCellMarginX(Integer.parseInt(str));
				break;
			case 461:
				this.SetCellMarginY(Integer.parseInt(str));
				break;
			}
		}

		/// <summary>
		/// Returns null rather than an empty list, so callers must handle null.
		/// </summary>
		public override List getSubComponents()
		{
			return null;
		}

		static CrossTabCellElement()
		{
			Element.InitializeStatics();
		}

		protected CrossTabCellElement(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
