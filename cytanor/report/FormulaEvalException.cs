namespace cytanor.report
{
	/// <summary>
	/// Thrown when a value can't be known yet while a page is laid out (the total page count, "page N of M").
	/// The exception stays in its renderer's pending items as a placeholder: it remembers the page it came
	/// up on and, once the renderer has the value, writes the element into that page (<see cref="write"/>).
	/// Neither an Exception nor an Error, it passes through a formula's evaluation unchanged (FormulaBuiltins
	/// rethrows such throwables as they are), so a formula field that reads the page count is pending too.
	/// </summary>
	[System.Serializable]
	public class FormulaEvalException : java.lang.Throwable
	{
		private readonly ReportRendererBase renderer;
		private Element element;
		private int x;
		private int y;
		private int page;
		private readonly int pageBase;
		private readonly int parentPage;
		private object marker;

		/// <summary>Page offset given when the page is finished; -1 while it is still open.</summary>
		internal int OG = -1;

		public FormulaEvalException(ReportRendererBase renderer)
		{
			this.renderer = renderer;
			// The page being laid out and the page numbering's base (its page number is page - base).
			this.page = renderer.printWidth;
			this.pageBase = renderer.printHeight;
			ReportRendererBase parent = renderer.GetParentRenderer();
			this.parentPage = parent != null ? parent.printWidth : this.page;
			java.util.ArrayList pending = renderer.GetPendingItems();
			if (pending == null)
			{
				// The first such value: the pages are held until the page count is known.
				renderer.SetUsingTotalPage(true);
				// A subreport's page is its parent's page: the parent holds its pages too (DocumentController.ResolvePendingItems, GetParentPage()).
				parent?.SetUsingTotalPage(true);
				renderer.SetFields(pending = new java.util.ArrayList());
			}
			pending.add(this);
		}

		protected FormulaEvalException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>Binds the element whose value is pending, with the place it was laid out at.</summary>
		public virtual void SetElement(Element element)
		{
			this.element = element;
			this.x = element.XPosition;
			this.y = element.YPosition;
		}

		public virtual Element getElement()
		{
			return this.element;
		}

		public virtual int getPage()
		{
			return this.page;
		}

		/// <summary>The page the pending item moves onto when its own page is already past.</summary>
		public virtual void SetPage(int page)
		{
			this.page = page;
		}

		/// <summary>The page the parent report was on when the item came up (1-based, as its page store key + 1).</summary>
		public virtual int GetParentPage()
		{
			return this.parentPage;
		}

		/// <summary>The marker the renderer put in the page in place of the value.</summary>
		public virtual void SetMarker(object marker)
		{
			this.marker = marker;
		}

		public virtual object GetMarker()
		{
			return this.marker;
		}

		/// <summary>
		/// Writes the element, now with its value, at the place it was laid out at. offset is the page offset
		/// the renderer counts the item's page with (kept in OG when the page had none yet).
		/// </summary>
		public virtual void write(int offset)
		{
			if (this.OG == -1)
			{
				this.OG = offset;
			}
			if (this.element == null)
			{
				return;
			}
			// The element is evaluated as on its own page: that page's number, and OG pages in all.
			int pages = this.renderer.printWidth, pagesBase = this.renderer.printHeight;
			this.renderer.printWidth = this.page;
			this.renderer.printHeight = this.pageBase;
			this.renderer.SetPageLimit(this.OG);
			// Formula values kept from the last item's page are read again, as when an area is rendered.
			this.renderer.SetFormulaFields(this.renderer.formulaFields, 0);
			try
			{
				this.renderer.WriteElement(this.x, this.y, this.element.getWidth(), this.element.getHeight(), this.element, this.renderer.auxStream);
			}
			finally
			{
				this.renderer.printWidth = pages;
				this.renderer.printHeight = pagesBase;
			}
		}
	}
}
