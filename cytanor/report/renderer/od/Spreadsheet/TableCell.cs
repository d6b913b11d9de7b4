/*
 * Builds one table:table-cell of an ODS sheet with optional text, hyperlink children and a hidden
 * annotation. Creating a cell bumps the writer's row count, and setting an annotation sets the
 * writer's content flag. Writing takes two calls in order: WriteOpen starts the cell element and
 * writes its span attributes. WriteAttributes then adds the paragraph, children and annotation,
 * and closes the element that WriteOpen opened.
 */
using System;
using System.Runtime.CompilerServices;

using System.Collections.Generic;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.lang;
using java.lang.annotation;
using java.net;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;
using java.util.regex;
using javax.accessibility;
using javax.security.auth;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class TableCell : StyledElement
	{
		internal TableCell(OdsWriter writer, IStyleOwner style, string str) : base(writer, style)
		{
			this.hidden = false;
			this.children = new global::java.util.ArrayList();
			// Every constructed cell calls this once, whether or not it is ever written.
			writer.IncrementRowCount();
			this.text = str;
		}

		internal virtual string GetText()
		{
			return this.text;
		}

		private void WriteAnnotation(OdsWriter writer)
		{
			if (this.annotation == null)
			{
				return;
			}
			writer.StartElement("office:annotation");
			writer.WriteAttribute("office:display", "false");
			writer.WriteAttribute("draw:style-name", "an_gr1");
			writer.WriteAttribute("draw:text-style-name", "an_p1");
			writer.StartElement("text:p");
			writer.WriteAttribute("text:style-name", "P1");
			writer.WriteText(this.annotation);
			writer.EndElement();
			writer.EndElement();
		}

		/// <summary>
		/// A cell without text writes no text:p paragraph in WriteAttributes.
		/// </summary>
		internal TableCell(OdsWriter writer, IStyleOwner style) : this(writer, style, null)
		{
		}

		internal override void WriteOpen()
		{
			OdsWriter writer = this.GetWriter();
			IStyleOwner style = this.GetStyle();
			writer.StartElement("table:table-cell");
			writer.WriteAttribute("table:style-name", style.getName());
			// Spans are written only when one of them exceeds 1, and each is then raised to at
			// least 1, so columnSpan 3 with rowSpan 0 writes 3 and 1.
			if (this.columnSpan > 1 || this.rowSpan > 1)
			{
				writer.WriteAttribute("table:number-columns-spanned", cytanor.report.renderer.od.OdFormatter.FormatInt(global::System.Math.Max(1, this.columnSpan)));
				writer.WriteAttribute("table:number-rows-spanned", cytanor.report.renderer.od.OdFormatter.FormatInt(global::System.Math.Max(1, this.rowSpan)));
			}
		}

		internal override void WriteAttributes()
		{
			OdsWriter writer = this.GetWriter();
			if (this.text != null)
			{
				writer.StartElement("text:p");
				writer.WriteText(this.GetText());
				writer.EndElement();
			}
			global::java.util.Iterator iterator = this.children.iterator();
			while (iterator.hasNext())
			{
				// Every child must be a HyperlinkGroup, or this cast throws.
				HyperlinkGroup child = (HyperlinkGroup)iterator.next();
				child.WriteElement();
			}
			// An empty annotation writes nothing, even though SetAnnotation has already set the
			// content flag.
			if (this.annotation != null && !global::java.lang.String.instancehelper_isEmpty(this.annotation))
			{
				this.WriteAnnotation(writer);
			}
			// Closes the table:table-cell started in WriteOpen, so the two calls must run as a
			// pair.
			writer.EndElement();
		}

		internal virtual int GetColumnSpan()
		{
			return this.columnSpan;
		}

		internal virtual void SetColumnSpan(int i)
		{
			this.columnSpan = i;
		}

		internal virtual int GetRowSpan()
		{
			return this.rowSpan;
		}

		internal virtual void SetRowSpan(int i)
		{
			this.rowSpan = i;
		}

		internal virtual void SetHidden(bool b)
		{
			this.hidden = b;
		}

		/// <summary>
		/// Returns the live list, so adding to it changes what WriteAttributes writes.
		/// </summary>
		internal virtual global::java.util.List GetChildren()
		{
			return this.children;
		}

		internal virtual void SetChildren(global::java.util.List l)
		{
			this.children = l;
		}

		internal virtual void SetBorder(NumberStyle2 border)
		{
			this.border = border;
		}

		internal virtual NumberStyle2 GetBorder()
		{
			return this.border;
		}

		internal virtual void SetBackground(TextPropertiesStyle background)
		{
			this.background = background;
		}

		internal virtual TextPropertiesStyle GetBackground()
		{
			return this.background;
		}

		internal virtual void SetAnnotation(string str)
		{
			// The flag is set for any value, including null or empty.
			this.GetWriter().SetContentFlag(true);
			this.annotation = str;
		}

		private int columnSpan;

		private int rowSpan;

		private bool hidden;

		private global::java.util.List children;

		private string text;

		private NumberStyle2 border;

		private TextPropertiesStyle background;

		private string annotation;
	}
}
