/*
 * Represents one body cell of a cross-tab: its row and column headers, its bounds, and an ordered
 * list of field elements that show summary fields. While a report loads, the cell acts as a
 * NodeParser. Each Element tag adds a field element for the body's next summary field, and a
 * CrossTabCellProperties group sets the margins on the cross-tab's shared options, but only for
 * the body's first cell. WriteXml writes the cell back as an Element, followed by its margin
 * properties and each field element in order. Both switches look up small case numbers in
 * EnumOrdinalMaps, keyed by enum ordinal.
 */
using System;
using IKVM.Attributes;
using ikvm.@internal;
using java.beans;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using org.xml.sax;

#pragma warning disable 109

namespace cytanor.report
{
	[System.Serializable]
	public class CrossTabBodyCell : java.lang.Object, cytanor.report.parser.NodeParser, java.io.Serializable.__Interface
	{
		private CrossTab crossTab;

		private CrossTabHeader row;

		private CrossTabHeader column;

		/// <summary>
		/// Holds FieldElement objects in display order; parseElement ties the element at position n
		/// to the body's summary field n.
		/// </summary>
		private ArrayList fieldElements;

		/// <summary>
		/// The bounds fields are set by SetBounds or the single setters and are written unchanged
		/// as XML attributes.
		/// </summary>
		private int x;

		private int y;

		private int width;

		private int height;

		/// <summary>
		/// Created on the first GetLazyWorker call and reused after that.
		/// </summary>
		[Obsolete]
		private CrossTabCellElement cellElement;

		internal CrossTabBodyCell(CrossTab crossTab, CrossTabHeader row, CrossTabHeader col)
		{
			fieldElements = new ArrayList();
			this.crossTab = crossTab;
			this.row = row;
			column = col;
		}

		/// <summary>
		/// Reads x, y, width and height in that order; fewer than four values throws
		/// IndexOutOfRangeException, and extra values are ignored.
		/// </summary>
		internal virtual void SetBounds(params int[] bounds)
		{
			x = bounds[0];
			y = bounds[1];
			width = bounds[2];
			height = bounds[3];
		}

		internal virtual void setWidth(int width)
		{
			this.width = width;
		}

		internal virtual void setX(int x)
		{
			this.x = x;
		}

		internal virtual void setY(int y)
		{
			this.y = y;
		}

		internal virtual void setHeight(int height)
		{
			this.height = height;
		}

		internal virtual void @remove(int index)
		{
			fieldElements.@remove(index);
		}

		/// <summary>
		/// The insert index applies to the list after the removal; for example, with [A, B, C],
		/// move(0, 2) gives [B, C, A].
		/// </summary>
		internal virtual void move(int from, int to)
		{
			fieldElements.@add(to, fieldElements.@remove(from));
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		public virtual cytanor.report.parser.NodeParser parseElement(cytanor.report.parser.XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			// With a group, the tag is a child of that group: common, border and hyperlink
			// children are skipped, and cell-property children are parsed; any other group falls
			// through to handle the tag itself.
			if (group != null)
			{
				switch (EnumOrdinalMaps.TagKindMap[group.ordinal()])
				{
				case 1:
				case 2:
				case 3:
				{
					return null;
				}
				case 4:
				{
					ParseCellProperty(tag, atts);
					return null;
				}
				}
			}
			cytanor.report.parser.XMLTag xmlTag = cytanor.report.parser.XMLTag.getValueOf(tag);
			// Only an Element tag creates a field element; any other tag returns null.
			if (EnumOrdinalMaps.TagKindMap[xmlTag.ordinal()] != 5)
			{
				return null;
			}
			// The element count so far picks the summary field; for example, with two elements
			// present, summary field 2 is used.
			SummaryField summaryField = crossTab.getBody().getSummaryField(fieldElements.size());
			FieldElement element = AddSummaryField(summaryField);
			// AddSummaryField sets bold to true, so a parsed element turns it off before the
			// bounds from the tag's attributes are applied.
			element.setBold(false);
			cytanor.report.util.ReportLoaderHelper.ApplyElementBounds(element, atts);
			// The new element is returned as the parser for this tag's nested content.
			return element;
		}

		private void ParseCellProperty(string name, Attributes attributes)
		{
			// Margins live on the options shared by the whole cross-tab, so only the body's first
			// cell applies them; a missing value attribute changes nothing.
			if (crossTab.getBody().getCell(0) == this)
			{
				string value = attributes.getValue("value");
				if (value == null)
				{
					return;
				}
				CellProperty property;
				// An unknown property name maps to DefaultAttribute, whose case 3 ignores it.
				try
				{
					property = CellProperty.valueOf(name);
				}
				catch (IllegalArgumentException)
				{
					property = CellProperty.DefaultAttribute;
				}
				// MarginX sets the X margin and returns; MarginY breaks out of the switch to set
				// the Y margin below; a non-numeric value makes Integer.parseInt throw
				// NumberFormatException.
				switch (EnumOrdinalMaps.CellPropertyMap[property.ordinal()])
				{
				case 3:
				{
					return;
				}
				case 1:
				{
					crossTab.getOptions().setCellMarginsX(Integer.parseInt(value));
					return;
				}
				case 2:
				{
					break;
				}
				default:
				{
					return;
				}
				}
				crossTab.getOptions().setCellMarginsY(Integer.parseInt(value));
			}
		}

		internal virtual void SetRow(CrossTabHeader cth)
		{
			row = cth;
		}

		internal virtual void SetColumn(CrossTabHeader cth)
		{
			column = cth;
		}

		internal virtual FieldElement AddSummaryField(SummaryField sf)
		{
			FieldElement.EnsureTypeInitialized();
			// The element is tied to the cross-tab's renderer and parent section, marked as in the
			// cross-tab, and appended to the list.
			FieldElement element = new FieldElement(crossTab.Renderer, crossTab.ParentSection);
			element.setField(sf);
			element.InCrossTab = true;
			fieldElements.@add(element);
			element.ResetFontCache();
			element.setBold(true);
			// The default size depends on summary orientation: horizontal summaries set width
			// 2036, others set height 230.
			if (crossTab.getOptions().getSummaryHorizontal())
			{
				element.setWidth(2036);
			}
			else
			{
				element.setHeight(230);
			}
			// Registers the cross-tab's change handler so that it receives this element's property
			// changes.
			element.addPropertyChangeListener(crossTab.GetChangeHandler());
			return element;
		}

		public virtual CrossTabHeader getRow()
		{
			return row;
		}

		public virtual CrossTabHeader getColumn()
		{
			return column;
		}

		/// <summary>
		/// The index must be in [0, getFieldElementCount()); otherwise ArrayList throws.
		/// </summary>
		public virtual FieldElement getFieldElement(int index)
		{
			return (FieldElement)fieldElements.@get(index);
		}

		public virtual int getX()
		{
			return x;
		}

		public virtual int getY()
		{
			return y;
		}

		public virtual int getWidth()
		{
			return width;
		}

		public virtual int getHeight()
		{
			return height;
		}

		public virtual int getFieldElementCount()
		{
			return fieldElements.size();
		}

		[Obsolete]
		internal virtual CrossTabCellElement GetLazyWorker()
		{
			if (cellElement == null)
			{
				CrossTabCellElement.InitStatic();
				cellElement = new CrossTabCellElement(this, crossTab.Renderer, crossTab.ParentSection, crossTab);
			}
			return cellElement;
		}

		internal virtual void WriteXml(PrintWriter pw, int i)
		{
			// The indent is taken before i is incremented, so properties and field elements nest
			// one level deeper than the Element tag.
			string indent = BaseUtils.getIndent(i);
			i++;
			// The count attribute equals the number of field elements written inside the tag.
			StringBuilder startTag = new StringBuilder().append(indent).append("<").append("Element")
				.append(XmlHelper.FormatAttribute("type", "CrosstabCell"))
				.append(XmlHelper.FormatAttribute("count", XmlHelper.IntToString(fieldElements.size())))
				.append(XmlHelper.FormatAttribute("x_position", XmlHelper.IntToString(getX())))
				.append(XmlHelper.FormatAttribute("y_position", XmlHelper.IntToString(getY())))
				.append(XmlHelper.FormatAttribute("width", XmlHelper.IntToString(getWidth())))
				.append(XmlHelper.FormatAttribute("height", XmlHelper.IntToString(getHeight())))
				.append(">\n");
			pw.print(startTag.toString());
			// Cell properties are written before the field elements.
			WriteCellProperties(pw, i);
			for (int index = 0; index < fieldElements.size(); index++)
			{
				FieldElement element = (FieldElement)fieldElements.@get(index);
				element.WriteElementXml(pw, i);
			}
			pw.print(new StringBuilder().append(indent).append("<").append("/").append("Element").append(">\n")
				.toString());
		}

		private void WriteCellProperties(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			i++;
			StringBuilder properties = new StringBuilder();
			// Both margins come from the shared options, so every cell writes the same values; the
			// tag names come from CellProperty names, which lets ParseCellProperty read them back
			// through valueOf.
			XmlHelper.AppendProperty(properties, i, CellProperty.MarginX.name(), XmlHelper.IntToString(crossTab.getOptions().getCellMarginsX()));
			XmlHelper.AppendProperty(properties, i, CellProperty.MarginY.name(), XmlHelper.IntToString(crossTab.getOptions().getCellMarginsY()));
			// The properties block is left out when XmlHelper.AppendProperty writes nothing for either margin.
			if (properties.length() > 0)
			{
				pw.print(new StringBuilder().append(indent).append("<").append("CrossTabCellProperties").append(">\n")
					.toString());
				pw.print(properties.toString());
				pw.print(new StringBuilder().append(indent).append("<").append("/").append("CrossTabCellProperties").append(">\n")
					.toString());
			}
		}

		[Obsolete]
		internal virtual void AddFieldElement(FieldElement fe)
		{
			fieldElements.@add(fe);
			if (crossTab == null)
			{
				return;
			}
			fe.addPropertyChangeListener(crossTab.GetChangeHandler());
		}

		/// <summary>
		/// Returns false; parseDOM, parseEndElement and parseText have empty bodies, so all loading
		/// work happens in parseElement.
		/// </summary>
		public virtual bool isDOMParser()
		{
			return false;
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		public virtual void parseDOM(Node node, Map parserMap)
		{
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		public virtual void parseEndElement(cytanor.report.parser.XMLTag group, string tag, Map parserMap)
		{
		}

		public virtual void parseText(string text, Map parserMap)
		{
		}

		[System.Serializable]
		internal sealed class CellProperty : java.lang.Enum
		{
			public static CellProperty DefaultAttribute;

			public static CellProperty MarginX;

			public static CellProperty MarginY;

			private static CellProperty[] allValues;

			static CellProperty()
			{
				DefaultAttribute = new CellProperty("DefaultAttribute", 0);
				MarginX = new CellProperty("MarginX", 1);
				MarginY = new CellProperty("MarginY", 2);
				allValues = new CellProperty[]
				{
					DefaultAttribute,
					MarginX,
					MarginY
				};
			}

			public static CellProperty[] values()
			{
				// Returns a copy, so callers cannot change allValues.
				return (CellProperty[])allValues.Clone();
			}

			public static CellProperty valueOf(string name)
			{
				// Throws IllegalArgumentException for an unknown name, which ParseCellProperty
				// catches.
				return (CellProperty)java.lang.Enum.valueOf(ClassLiteral<CellProperty>.Value, name);
			}

			private CellProperty(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			public static void Initialize()
			{
			}
		}

		/// <summary>
		/// Maps enum ordinals to the case numbers used in the switches; an unmapped ordinal stays
		/// 0, which matches none of the cases listed.
		/// </summary>
		internal class EnumOrdinalMaps : java.lang.Object
		{
			internal static int[] TagKindMap;

			internal static int[] CellPropertyMap;

			static EnumOrdinalMaps()
			{
				// Sized from values(), so every ordinal has an entry; if a constant is missing,
				// the NoSuchFieldError is swallowed and its entry stays 0.
				CellPropertyMap = new int[CellProperty.values().Length];
				try
				{
					CellPropertyMap[CellProperty.MarginX.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					CellPropertyMap[CellProperty.MarginY.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					CellPropertyMap[CellProperty.DefaultAttribute.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				TagKindMap = new int[cytanor.report.parser.XMLTag.values().Length];
				try
				{
					TagKindMap[cytanor.report.parser.XMLTag.CommonProperties.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					TagKindMap[cytanor.report.parser.XMLTag.BorderProperties.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					TagKindMap[cytanor.report.parser.XMLTag.HyperlinkProperties.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					TagKindMap[cytanor.report.parser.XMLTag.CrossTabCellProperties.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					TagKindMap[cytanor.report.parser.XMLTag.Element.ordinal()] = 5;
				}
				catch (NoSuchFieldError)
				{
				}
			}

			public static void Initialize()
			{
			}
		}
	}
}
