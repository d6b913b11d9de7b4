/*
 * Works as a section visitor that turns qualifying currency field elements into
 * CurrencyFieldRenderer objects and later asks them to lay themselves out. EndSection scans a
 * section, converts each element that NeedsCurrencyFormat accepts through the converter and stores
 * the renderer in a list. BeginSection looks renderers up by their source element and calls
 * LayoutCurrencyField. A renderer is therefore only found when a section is begun after the
 * EndSection that created it, and the list only grows in this code.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.report.renderer.@base
{
	[SourceFile("SourceFile")]
	public class CurrencySuppressionCollector : global::java.lang.Object, global::cytanor.report.renderer.@base.SectionVisitor
	{
		/// <summary>
		/// Kept in creation order; FindRenderer returns the first match.
		/// </summary>
		[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/base/CurrencyFieldRenderer;>;")]
		private global::java.util.List renderers;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private global::cytanor.report.renderer.@base.CurrencyFieldConverter converter;

		/// <summary>
		/// Builds its own converter from the layout provider and field registry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 66, 112
		})]
		public CurrencySuppressionCollector(ITextLayoutProvider layoutProvider, global::cytanor.report.Fields fields) : this(new global::cytanor.report.renderer.@base.CurrencyFieldConverter(layoutProvider, fields))
		{
		}

		/// <summary>
		/// Lets the caller supply the converter directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 233, 57, 236, 72, 104
		})]
		internal CurrencySuppressionCollector(global::cytanor.report.renderer.@base.CurrencyFieldConverter converter)
		{
			this.renderers = new global::java.util.ArrayList();
			this.converter = converter;
		}

		/// <summary>
		/// True only for a field element whose field has value type 6 or 7, whose number format
		/// type is 2 or set by a formula, and whose currency symbol type is 1 or given by a
		/// non-empty formula. CreateRule clears the symbol type and its formula, so an element
		/// already converted fails the last test.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 66, 108, 104, 103, 118, 124, 131, 117,
			110, 115, 115, 227, 69
		})]
		internal virtual bool NeedsCurrencyFormat(global::cytanor.report.Element e)
		{
			if (e is global::cytanor.report.FieldElement)
			{
				global::cytanor.report.Field field = e.getField();
				if (field != null)
				{
					if (field.getValueType() == 6 || field.getValueType() == 7)
					{
						// A format type other than 2 with no formula rules the element out before
						// the currency checks.
						if (((global::cytanor.report.FieldElement)(object)e).getNumberFormatType() != 2 && ((global::cytanor.report.FieldElement)(object)e).getNumberFormatTypeFormula() == null)
						{
							return false;
						}
						if (((global::cytanor.report.FieldElement)(object)e).getCurrencySymbolType() == 1 || ((global::cytanor.report.FieldElement)(object)e).getCurrencySymbolTypeFormula() != null && (object)((global::cytanor.report.FieldElement)(object)e).getCurrencySymbolTypeFormula().getFormula() != null && global::java.lang.String.instancehelper_length(((global::cytanor.report.FieldElement)(object)e).getCurrencySymbolTypeFormula().getFormula()) > 0)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Linear scan comparing by reference, so only the exact element object that was converted
		/// matches; returns null when none does.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 66, 127, 2, 106, 131, 99
		})]
		private global::cytanor.report.renderer.@base.CurrencyFieldRenderer FindRenderer(global::cytanor.report.FieldElement fe)
		{
			global::java.util.Iterator iterator = renderers.iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.renderer.@base.CurrencyFieldRenderer renderer = (global::cytanor.report.renderer.@base.CurrencyFieldRenderer)iterator.next();
				if (renderer.GetSourceField() == fe)
				{
					return renderer;
				}
			}
			return null;
		}

		/// <summary>
		/// Runs layout for each field element in the section that has a stored renderer; other
		/// elements are skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 162, 104, 113, 106, 112, 101, 232, 60,
			231, 72
		})]
		public virtual void BeginSection(global::cytanor.report.Section s)
		{
			global::cytanor.report.Element[] elements = s.getElements();
			global::cytanor.report.Element[] array = elements;
			int num = array.Length;
			int i = 0;
			while (i < num)
			{
				global::cytanor.report.Element e = array[i];
				if (e is global::cytanor.report.FieldElement)
				{
					global::cytanor.report.renderer.@base.CurrencyFieldRenderer renderer = FindRenderer((global::cytanor.report.FieldElement)(object)e);
					if (renderer != null)
					{
						renderer.LayoutCurrencyField();
					}
				}
				i++;
			}
		}

		/// <summary>
		/// Converts the qualifying elements and appends each new renderer; because converted
		/// elements no longer qualify, a repeated EndSection adds nothing for them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 98, 104, 113, 107, 118, 239, 61, 231,
			70
		})]
		public virtual void EndSection(global::cytanor.report.Section s)
		{
			global::cytanor.report.Element[] elements = s.getElements();
			global::cytanor.report.Element[] array = elements;
			int num = array.Length;
			int i = 0;
			while (i < num)
			{
				global::cytanor.report.Element e = array[i];
				if (NeedsCurrencyFormat(e))
				{
					// The cast holds because NeedsCurrencyFormat accepts only FieldElement
					// instances; CreateRule adds its texts to this same section.
					global::cytanor.report.renderer.@base.CurrencyFieldRenderer value = converter.CreateRule((global::cytanor.report.FieldElement)(object)e, s);
					renderers.add(value);
				}
				i++;
			}
		}
	}
}
