/*
 * Models a report line or box that can run from its own section into a different end section,
 * storing the far corner as X2/Y2 and one style shared by all four border sides. Width and height
 * are derived from X2/Y2 minus the inherited position, and the setters write back through
 * setX2/setY2. Properties reach the element in two ways: by numeric code through ApplyLineCode, or
 * by XML attribute name through parseElement and ApplyLineAttribute, and both routes call the same
 * setters. WriteXml emits only the values that differ from Line.DefaultAttributes, plus an
 * EndSection tag that parseElement reads back.
 */
using System;
using System.Runtime.Serialization;

using cytanor.error;
using cytanor.report.parser;

using Exception = System.Exception;
using StringBuilder = java.lang.StringBuilder;
using PrintWriter = java.io.PrintWriter;
using ObjectInputStream = java.io.ObjectInputStream;
using Map = java.util.Map;
using Attributes = org.xml.sax.Attributes;

namespace cytanor.report
{
	/// <summary>
	/// Base type shared by Line and Box; ApplyLineAttribute and ApplyLineCode cast this to Line
	/// when getType() is 37 and to Box otherwise.
	/// </summary>
	[Serializable]
	public abstract class AbstractLineElement : Element, BorderProperties, LineProperties
	{
		/// <summary>
		/// Right edge coordinate; getWidth is endX minus XPosition, so it is expected to be at
		/// least XPosition.
		/// </summary>
		private int endX;
		/// <summary>
		/// Bottom edge coordinate; getHeight is endY minus YPosition unless the multisection case
		/// applies.
		/// </summary>
		private int endY;
		/// <summary>
		/// Single style used for all four borders; starts at 1, and setLineStyle keeps it within 0
		/// to 4.
		/// </summary>
		private int style = 1;
		/// <summary>
		/// Section where the element ends; null or the parent section means the element stays
		/// within one section.
		/// </summary>
		private Section endSection;
		private bool extendToBottom;
		/// <summary>
		/// Marked NonSerialized, so this flag is not kept across serialization and comes back
		/// false.
		/// </summary>
		[NonSerialized]
		[Obsolete]
		private bool suppressed;

		protected internal static void InitializeLineDefaults()
		{
		}

		public virtual Section getEndSection() => endSection;

		public virtual int getX2() => endX;

		public virtual int getY2() => endY;

		public virtual bool isExtendToBottomOfSectionWhenPrinting() => extendToBottom;

		/// <summary>
		/// True only when an end section is set and it is a different object from the parent; this
		/// gives the same result as spansMultipleSections.
		/// </summary>
		public virtual bool isMultiSectionElement() => 0 != ((getEndSection() != null && getEndSection() != getParent()) ? 1 : 0);

		public virtual void setEndSection(Section newValue)
		{
			endSection = newValue;
		}

		public virtual void setX2(int x2)
		{
			if (x2 < 0)
			{
				throw ExceptionFactory.NegativeParameterException("x2", x2, null);
			}
			endX = x2;
			// Clears the stored width field, because getWidth now derives the width from endX.
			width = 0;
		}

		public virtual void setY2(int y2)
		{
			if (y2 < 0)
			{
				throw ExceptionFactory.NegativeParameterException("y2", y2, null);
			}
			endY = y2;
			// Clears the stored Height, because getHeight derives the height from endY.
			Height = 0;
		}

		[Obsolete]
		internal virtual bool GetSuppressFlag() => suppressed;

		[System.Obsolete]
		internal virtual void SetSuppressFlag(bool b)
		{
			suppressed = (b ? true : false);
		}

		public int getLineStyle() => style;

		/// <summary>
		/// The line width is kept in the inherited IndentWidth property, and setLineWidth writes to
		/// the same property.
		/// </summary>
		public virtual int getLineWidth() => IndentWidth;

		public void setExtendToBottomOfSectionWhenPrinting(bool newValue)
		{
			extendToBottom = (newValue ? true : false);
		}

		public virtual void setLineStyle(int lineStyle)
		{
			// Accepts styles 0 to 4, but 0 is refused when getType() is 37; any other value throws
			// before the state changes.
			switch (lineStyle)
			{
				case 0:
					if (getType() == 37)
					{
						throw ExceptionFactory.InvalidPropertyException("LineStyle", lineStyle, null);
					}
					break;

				case 1:
				case 2:
				case 3:
				case 4:
					break;

				default:
					throw ExceptionFactory.InvalidPropertyException("LineStyle", lineStyle, null);
			}
			style = lineStyle;
			// The four border-side setters run with the same value, and the sealed getters below
			// all return style, so every side reports one style.
			setLeftLineStyle(lineStyle);
			setRightLineStyle(lineStyle);
			setTopLineStyle(lineStyle);
			setBottomLineStyle(lineStyle);
		}

		/// <summary>
		/// Writes a self-closing EndSection tag with area, optional groupIndex and sectionIndex;
		/// parseElement rebuilds the end section from these three attributes.
		/// </summary>
		private void WriteEndSection(StringBuilder sb, int i)
		{
			Section section = getEndSection();
			// A section id of -1 makes this write nothing, so the LineProperties block has no
			// EndSection tag.
			if (section.GetSectionId() == -1)
			{
				return;
			}
			string areaCode = GetAreaCode(section.type);
			int groupIndex = -1;
			// The end section's parent must be an Area, because this cast would fail otherwise;
			// its group, if it has one, is looked up among the renderer's groups.
			Group group = ((Area)(section.getParent())).getGroup();
			if (group != null)
			{
				int groupCount = Renderer.getGroupCount();
				for (int j = 0; j < groupCount; j++)
				{
					if (group == Renderer.getGroup(j))
					{
						// Group indices are written one-based, for example the third group j=2 is
						// written as 3; -1 means no group, and then no groupIndex attribute is
						// written.
						groupIndex = j + 1;
						break;
					}
				}
			}
			int sectionIndex = -1;
			try
			{
				// If indexOf throws, sectionIndex stays at -1 and is written as -1.
				sectionIndex = section.indexOf();
			}
			catch (Exception)
			{
			}
			string indent = BaseUtils.getIndent(i);
			sb.append(indent).append("<").append(LineAttribute.EndSection.name()).append(XmlHelper.FormatAttribute("area", areaCode));
			if (groupIndex != -1)
			{
				sb.append(XmlHelper.FormatAttribute("groupIndex", XmlHelper.IntToString(groupIndex)));
			}
			sb.append(XmlHelper.FormatAttribute("sectionIndex", XmlHelper.IntToString(sectionIndex))).append("/").append(">\n");
		}

		/// <summary>
		/// Maps a section type to the short area code used in the XML; any type not listed gives
		/// "unknown".
		/// </summary>
		private string GetAreaCode(int i)
		{
			switch (i)
			{
				case 25:
					return "PH";
				case 26:
					return "PF";
				case 28:
					return "RH";
				case 29:
					return "RF";
				case 31:
					return "GH";
				case 32:
					return "GF";
				case 34:
					return "D";
				default:
					return "unknown";
			}
		}

		internal abstract string GetDescription();

		/// <summary>
		/// Applies one named LineProperties attribute. A name that LineAttribute.valueOf rejects
		/// falls back to DefaultAttribute, which maps to 0 in the switch map and matches no case,
		/// so the attribute is ignored.
		/// </summary>
		private void ApplyLineAttribute(string str1, string str2)
		{
			LineAttribute attribute = LineAttribute.DefaultAttribute;
			try
			{
				attribute = LineAttribute.valueOf(str1);
			}
			catch (java.lang.IllegalArgumentException)
			{
			}
			switch (LineElementSwitchMaps.LineAttributeOrdinals[attribute.ordinal()])
			{
				case 1:
				{
					int lineStyle = ParseBorderStyle(str2);
					if (getType() == 37)
					{
						if (lineStyle == 0)
						{
							// When getType() is 37, a style of 0 is turned into 1 before
							// setLineStyle runs, so setLineStyle never receives the value it
							// rejects for this type.
							lineStyle = 1;
						}
						((Line)this).setLineStyle(lineStyle);
						PendingUpdate = true;
					}
					else
					{
						((Box)this).setLineStyle(lineStyle);
					}

					break;
				}
				case 2:
				{
					if (getType() == 37)
					{
						((Line)this).setLineWidth(java.lang.Integer.parseInt(str2));
					}
					else
					{
						((Box)this).setLineWidth(java.lang.Integer.parseInt(str2));
					}

					break;
				}
				case 3:
				{
					setForeColor(java.lang.Integer.parseInt(str2));
					break;
				}
				case 4:
				{
					setExtendToBottomOfSectionWhenPrinting(java.lang.Boolean.valueOf(str2).booleanValue());
					break;
				}
				case 5:
				{
					setSuppress(java.lang.Boolean.valueOf(str2).booleanValue());
					break;
				}
				// The Id attribute maps to case 6, so its value is stored as Priority.
				case 6:
				{
					Priority = java.lang.Integer.parseInt(str2);
					break;
				}
			}
		}

		public void setLineWidth(int newValue)
		{
			IndentWidth = newValue;
		}

		internal AbstractLineElement(int type, ReportRendererBase report, Section parentSection) : base(type, report, parentSection)
		{
		}

		private void readObject(ObjectInputStream @in)
		{
			@in.defaultReadObject();
		}

		public sealed override int getLeftLineStyle() => style;

		public sealed override int getTopLineStyle() => style;

		public sealed override int getRightLineStyle() => style;

		public sealed override int getBottomLineStyle() => style;

		/// <summary>
		/// Width is derived, for example X2=150 and XPosition=100 give 50.
		/// </summary>
		public override int getWidth() => getX2() - XPosition;

		public override int getHeight()
		{
			if (getEndSection() != null && !getEndSection().getElementsV().contains(this))
			{
				// When an end section is set but its element list does not contain this element, a
				// fixed 100 is returned instead of Y2 minus YPosition.
				return 100;
			}
			return getY2() - YPosition;
		}

		public sealed override void setWidth(int w)
		{
			if (w < 0)
			{
				throw ExceptionFactory.InvalidPropertyException("w", w, null);
			}
			// The same multisection condition as getHeight: such an element has no settable size,
			// so this throws instead.
			if (getEndSection() != null && !getEndSection().getElementsV().contains(this))
			{
				throw new java.lang.UnsupportedOperationException("cannot set width of multisection " + GetDescription());
			}
			// With XPosition=100 and w=50, X2 becomes 150, and getWidth then returns 50.
			setX2(XPosition + w);
			width = 0;
		}

		public sealed override void setHeight(int h)
		{
			if (h < 0)
			{
				throw ExceptionFactory.NegativeParameterException("h", h, null);
			}
			if (getEndSection() != null && !getEndSection().getElementsV().contains(this))
			{
				throw new java.lang.UnsupportedOperationException("cannot set height of multisection " + GetDescription());
			}
			setY2(YPosition + h);
			Height = 0;
		}

		/// <summary>
		/// Numeric-code counterpart of ApplyLineAttribute, using the same codes that WriteXml
		/// checks against Line.DefaultAttributes: 1099 style, 1102 width, 1100 color, 1101 extend,
		/// 1001 suppress, 214 priority. Any other code is ignored.
		/// </summary>
		internal void ApplyLineCode(int i, string str)
		{
			switch (i)
			{
				case 1099:
					if (getType() == 37)
					{
						int lineStyle = java.lang.Integer.parseInt(str);
						if (lineStyle == 0)
						{
							lineStyle = 1;
						}
						((Line)this).setLineStyle(lineStyle);
						PendingUpdate = true;
					}
					else
					{
						((Box)this).setLineStyle(java.lang.Integer.parseInt(str));
					}
					break;
				case 1102:
					if (getType() == 37)
					{
						((Line)this).setLineWidth(java.lang.Integer.parseInt(str));
					}
					else
					{
						((Box)this).setLineWidth(java.lang.Integer.parseInt(str));
					}
					break;
				case 1100:
					setForeColor(java.lang.Integer.parseInt(str));
					break;
				case 1101:
					setExtendToBottomOfSectionWhenPrinting(java.lang.Boolean.valueOf(str).booleanValue());
					break;
				case 1001:
					setSuppress(java.lang.Boolean.valueOf(str).booleanValue());
					break;
				case 214:
					Priority = java.lang.Integer.parseInt(str);
					break;
			}
		}

		public bool spansMultipleSections() => 0 != ((getEndSection() != null && getEndSection() != getParent()) ? 1 : 0);

		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			if (group != null)
			{
				// Tag groups 1 to 3 go to the base parser in every case; group 4 goes to it only
				// for the PropertyFormula tag and otherwise falls through to the line handling
				// below.
				switch (LineElementSwitchMaps.XmlTagOrdinals[group.ordinal()])
				{
					case 1:
					case 2:
					case 3:
					{
						NodeParser nodeParser = base.parseElement(group, tag, atts, parserMap);
						return nodeParser;
					}
					case 4:
					{
						if (XMLTag.getValueOf(tag).Equals(XMLTag.PropertyFormula))
						{
							return base.parseElement(group, tag, atts, parserMap);
						}
						break;
					}
				}
			}
			if (group != null)
			{
				string value = atts.getValue("value");
				// A tag with no value attribute is handled only when it is EndSection, whose data
				// is in the area, groupIndex and sectionIndex attributes.
				if (value == null)
				{
					if (LineAttribute.valueOf(tag) == LineAttribute.EndSection)
					{
						string areaName = atts.getValue("area");
						string groupIndex = atts.getValue("groupIndex");
						string sectionIndexText = atts.getValue("sectionIndex");
						if (groupIndex != null)
						{
							// Rebuilds the area name that the renderer looks up, for example area
							// "GH" with groupIndex "2" becomes "GH2".
							areaName += groupIndex;
						}
						try
						{
							Area area = Renderer.getArea(areaName);
							int sectionIndex = java.lang.Integer.parseInt(sectionIndexText);
							// Calls addSection missing+1 times so that sectionIndex can be
							// reached; for example sectionIndex 3 with 2 sections gives missing=1
							// and two calls. When the area already has more sections than
							// sectionIndex, the loop does not run.
							int missing = sectionIndex - area.getSectionCount();
							for (int i = 0; i <= missing; i++)
							{
								area.addSection();
							}
							setEndSection(area.getSection(sectionIndex));
						}
						catch (java.lang.NumberFormatException ex)
						{
							// A sectionIndex that is not a number is only printed, and the end
							// section stays as it was.
							BaseUtils.printStackTrace(ex);
						}
					}
				}
				else
				{
					// Valued attributes are applied only inside the LineProperties group, which is
					// entry 5 of the switch map; failures while applying them are caught and leave
					// the element unchanged.
					if (LineElementSwitchMaps.XmlTagOrdinals[group.ordinal()] == 5)
					{
						try
						{
							ApplyLineAttribute(tag, value);
						}
						catch (Exception)
						{
						}
					}
				}
			}
			return null;
		}

		public override void parseText(string text, Map parserMap)
		{
		}

		internal void WriteXml(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			// Child properties are written one indent level deeper than the LineProperties
			// wrapper.
			i++;
			StringBuilder stringBuilder = new StringBuilder();
			if (!Line.DefaultAttributes.MatchesInt(1099, getLineStyle()))
			{
				XmlHelper.AppendProperty(stringBuilder, i, LineAttribute.Style.name(), XmlHelper.IntToString(getLineStyle()));
			}
			if (!Line.DefaultAttributes.MatchesInt(1102, getLineWidth()))
			{
				XmlHelper.AppendProperty(stringBuilder, i, LineAttribute.LineWidth.name(), XmlHelper.IntToString(getLineWidth()));
			}
			if (!Line.DefaultAttributes.MatchesInt(1100, getForeColor()))
			{
				XmlHelper.AppendProperty(stringBuilder, i, LineAttribute.Color.name(), XmlHelper.IntToString(getForeColor()));
			}
			if (!Line.DefaultAttributes.MatchesBool(1101, isExtendToBottomOfSectionWhenPrinting()))
			{
				XmlHelper.AppendProperty(stringBuilder, i, LineAttribute.ExpandToBottomOfPageWhenPrinting.name(), XmlHelper.BoolToString(isExtendToBottomOfSectionWhenPrinting()));
			}
			if (!Line.DefaultAttributes.MatchesBool(1001, isSuppress()))
			{
				XmlHelper.AppendProperty(stringBuilder, i, LineAttribute.Suppress.name(), XmlHelper.BoolToString(isSuppress()));
			}
			if (getEndSection() != null)
			{
				WriteEndSection(stringBuilder, i);
			}
			// The wrapper is printed only when at least one property or an EndSection tag was
			// collected, so an element with all-default values writes nothing.
			if (stringBuilder.length() > 0)
			{
				pw.print(indent + "<" + "LineProperties" + ">\n");
				pw.print(stringBuilder.toString());
				pw.print(indent + "<" + "/" + "LineProperties" + ">\n");
			}
		}

		/// <summary>
		/// Runs Element.InitializeStatics once, when this type is first used.
		/// </summary>
		static AbstractLineElement() => Element.InitializeStatics();

		protected AbstractLineElement(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[Serializable]
		public sealed class LineAttribute : java.lang.Enum
		{
			internal static LineAttribute DefaultAttribute;
			internal static LineAttribute Style;
			internal static LineAttribute LineWidth;
			internal static LineAttribute Color;
			internal static LineAttribute ExpandToBottomOfPageWhenPrinting;
			internal static LineAttribute EndSection;
			internal static LineAttribute Suppress;
			internal static LineAttribute Id;
			private static LineAttribute[] allValues;

			public static LineAttribute DefaultKind => DefaultAttribute;
			public static LineAttribute StyleKind => Style;
			public static LineAttribute LineWidthKind => LineWidth;
			public static LineAttribute ColorKind => Color;
			public static LineAttribute ExpandToBottomKind => ExpandToBottomOfPageWhenPrinting;
			public static LineAttribute EndSectionKind => EndSection;
			public static LineAttribute SuppressKind => Suppress;
			public static LineAttribute IdKind => Id;

			public static void InitializeEnumMembers()
			{
			}

			private LineAttribute(string str, int i) : base(str, i)
			{
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Returns a clone, so callers cannot change the shared array of values.
			/// </summary>
			public static LineAttribute[] values() => (LineAttribute[])allValues.Clone();

			public static LineAttribute valueOf(string name) => (LineAttribute)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<LineAttribute>.Value, name);

			static LineAttribute()
			{
				DefaultAttribute = new LineAttribute("DefaultAttribute", 0);
				Style = new LineAttribute("Style", 1);
				LineWidth = new LineAttribute("LineWidth", 2);
				Color = new LineAttribute("Color", 3);
				ExpandToBottomOfPageWhenPrinting = new LineAttribute("ExpandToBottomOfPageWhenPrinting", 4);
				EndSection = new LineAttribute("EndSection", 5);
				Suppress = new LineAttribute("Suppress", 6);
				Id = new LineAttribute("Id", 7);
				allValues = new LineAttribute[8]
				{
			DefaultAttribute,
			Style,
			LineWidth,
			Color,
			ExpandToBottomOfPageWhenPrinting,
			EndSection,
			Suppress,
			Id
				};
			}
		}

		/// <summary>
		/// Converts enum ordinals into the small case numbers used by the switch statements above;
		/// any entry left at 0 matches no case.
		/// </summary>
		internal class LineElementSwitchMaps : object
		{
			internal static int[] XmlTagOrdinals;
			internal static int[] LineAttributeOrdinals;

			public static void InitializeSwitchMaps()
			{
			}

			static LineElementSwitchMaps()
			{
				// The array is sized from values(), so every LineAttribute has a slot;
				// DefaultAttribute and EndSection are left at 0.
				LineAttributeOrdinals = new int[LineAttribute.values().Length];
				try
				{
					LineAttributeOrdinals[LineAttribute.Style.ordinal()] = 1;
				}
				catch (Exception)
				{
				}
				try
				{
					LineAttributeOrdinals[LineAttribute.LineWidth.ordinal()] = 2;
				}
				catch (Exception)
				{
				}
				try
				{
					LineAttributeOrdinals[LineAttribute.Color.ordinal()] = 3;
				}
				catch (Exception)
				{
				}
				try
				{
					LineAttributeOrdinals[LineAttribute.ExpandToBottomOfPageWhenPrinting.ordinal()] = 4;
				}
				catch (Exception)
				{
				}
				try
				{
					LineAttributeOrdinals[LineAttribute.Suppress.ordinal()] = 5;
				}
				catch (Exception)
				{
				}
				try
				{
					LineAttributeOrdinals[LineAttribute.Id.ordinal()] = 6;
				}
				catch (Exception)
				{
				}
				// XML tag groups not listed here stay at 0, so parseElement does not send them to
				// the base parser and ignores their valued attributes.
				XmlTagOrdinals = new int[XMLTag.values().Length];
				try
				{
					XmlTagOrdinals[XMLTag.CommonProperties.ordinal()] = 1;
				}
				catch (Exception)
				{
				}
				try
				{
					XmlTagOrdinals[XMLTag.BorderProperties.ordinal()] = 2;
				}
				catch (Exception)
				{
				}
				try
				{
					XmlTagOrdinals[XMLTag.HyperlinkProperties.ordinal()] = 3;
				}
				catch (Exception)
				{
				}
				try
				{
					XmlTagOrdinals[XMLTag.euh.ordinal()] = 4;
				}
				catch (Exception)
				{
				}
				try
				{
					XmlTagOrdinals[XMLTag.LineProperties.ordinal()] = 5;
				}
				catch (Exception)
				{
				}
			}

			internal LineElementSwitchMaps()
			{
			}
		}
	}
}
