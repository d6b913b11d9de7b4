/*
 * Holds the appearance settings shared by chart plots (background, outline, item labels, colours,
 * transparency, item shape, gradient direction) and moves them to and from XML. saveProperties
 * writes an opening Plot tag with the style attribute from getStyle, then the child elements built
 * by BuildPropertyText, then whatever the SaveExtraProperties hook adds, then the closing tag.
 * readProperties walks the child elements of a Plot element and hands each known name to its
 * setter, so the setters' range and null checks also apply while reading. Most elements are
 * written only when the value differs from what the constructor sets. Subclasses supply the
 * dataset, the style and the title refresh.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.lib.list;
using cytanor.lib.util;
using cytanor.report.chart.axis;
using cytanor.report.chart.dataset;
using cytanor.report.chart.format;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using java.awt;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using Serializable = java.io.Serializable;
using Object = java.lang.Object;
using String = java.lang.String;
using Boolean = java.lang.Boolean;
using Enum = java.lang.Enum;
using List = java.util.List;

namespace cytanor.report.chart.plot
{
	/// <summary>
	/// Base for concrete plots; the three abstract members at the end supply the dataset, the style
	/// and the title refresh that the shared code here depends on.
	/// </summary>
	[Implements(new string[] {"cytanor.report.chart.plot.ChartPlot"})]
	[SourceFile("SourceFile")]
	[Serializable]
	public abstract class AbstractPlot : Object, ChartPlot, Serializable.__Interface, ISerializable
	{
		// Two-valued enum for gradient direction, built on java.lang.Enum with a constant array,
		// valueOf/values and a mirroring .NET enum.
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/chart/plot/AbstractPlot$GradientSetting;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Serializable]
		public sealed class GradientSetting : Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static GradientSetting HorizontalSetting;

			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static GradientSetting VerticalSetting;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
			private static GradientSetting[] allValues;

			/// <summary>
			/// Looks the name up among the constants, so only "GradientHorizontal" or
			/// "GradientVertical" succeed; any other name makes Enum.valueOf throw, and
			/// readProperties passes that exception on.
			/// </summary>
			[LineNumberTable(104)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public new static GradientSetting valueOf(string name)
			{
				return (GradientSetting) Enum.valueOf(ClassLiteral<GradientSetting>.Value, name);
			}

			[Signature("()V")]
			[LineNumberTable(104)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private GradientSetting(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			[LineNumberTable(104)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static GradientSetting[] values()
			{
				// Returns a copy, so a caller that changes the array cannot change the stored
				// order of constants.
				return (GradientSetting[]) AbstractPlot.GradientSetting.allValues.Clone();
			}

			[LineNumberTable(new byte[]
			{
				159,
				116,
				98,
				113,
				17
			})]
			static GradientSetting()
			{
				// Ordinals 0 and 1 fix the order returned by values(); the names given here are
				// what name() writes and valueOf reads back.
				HorizontalSetting = new GradientSetting("GradientHorizontal", 0);
				VerticalSetting = new GradientSetting("GradientVertical", 1);
				allValues = new GradientSetting[]
				{
					HorizontalSetting,
					VerticalSetting
				};
			}

			/// <summary>
			/// Property view of the same static instance, so reference comparison with
			/// HorizontalSetting holds.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static GradientSetting GradientHorizontal
			{
				[HideFromJava]
				get
				{
					return AbstractPlot.GradientSetting.HorizontalSetting;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static GradientSetting GradientVertical
			{
				[HideFromJava]
				get
				{
					return AbstractPlot.GradientSetting.VerticalSetting;
				}
			}

			/// <summary>
			/// Member order matches the ordinals assigned in the static constructor.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				GradientHorizontal,
				GradientVertical
			}
		}

		public const string TOKEN_PLOT = "Plot";

		// Filled once in the static constructor from the charting library's default paint sequence
		// and exposed through DEFAULT_COLOR_SEQUENCE.
		internal static Color[] DefaultPaints;

		public const int DEFAULT_ITEM_LABEL_COLOR = 0;

		public const int DEFAULT_OUTLINE_STYLE = 1;

		public const int DEFAULT_OUTLINE_WIDTH = 20;

		public const float DEFAULT_FOREGROUND_ALPHA = 1f;

		// Both the initial label font of every plot and the value BuildPropertyText compares
		// against to decide whether to write a Label element.
		internal static Font DefaultLabelFont;

		// Outline colour given to new plots, also the reference value in the outline comparison in
		// BuildPropertyText.
		internal static int DefaultOutlineColorValue;

		// Starts at -1 and, unlike the label and outline colours, has no setter check against -1.
		private int backColor;

		private Font itemLabelFont;

		private int itemLabelColor;

		private bool drawOutline;

		private int outlineColor;

		private int outlineStyle;

		private int outlineWidth;

		private bool showLabel;

		private bool showValue;

		private ChartFormat itemLabelFormat;

		private ItemShape itemShape;

		private bool sameColorsForSameGroups;

		private FormulaField colorFormula;

		private Paint[] colorSequence;

		private bool colorBySeries;

		// Kept within 0 to 1 by setForegroundAlpha; 1 is the initial value and is not written to
		// XML.
		private float foregroundAlpha;

		// Null until set, and when null no GradientSetting element is written.
		private GradientSetting gradientSetting;

		// Accepts null, which removes the GradientSetting element from later output.
		[LineNumberTable(new byte[]
		{
			159,
			37,
			66,
			104
		})]
		public virtual void setGradientSetting(GradientSetting gradientSetting)
		{
			this.gradientSetting = gradientSetting;
		}

		[LineNumberTable(304)]
		public virtual ChartFormat getItemLabelFormat()
		{
			return itemLabelFormat;
		}

		// Gathers the objects this plot depends on: the colour formula first, if any, then
		// everything the dataset reports. Either part is skipped when null, so the list can be
		// empty.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			6,
			162,
			103,
			105,
			142,
			105,
			147
		})]
		public virtual List getReferencedObject()
		{
			ArrayList arrayList = new ArrayList();
			if (getColorFormula() != null)
			{
				((List) arrayList).add(getColorFormula());
			}
			if (getDataset() != null)
			{
				((List) arrayList).addAll(getDataset().getReferencedObject());
			}
			return arrayList;
		}

		// Writes the complete Plot element at the given depth; the body is indented one level
		// deeper than the tags.
		[LineNumberTable(new byte[]
		{
			159,
			1,
			66,
			104,
			134,
			137,
			121,
			106,
			141,
			105,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void saveProperties(PrintWriter @out, int depth)
		{
			string indent = BaseUtils.getIndent(depth);
			depth++;
			// The body text is built before any output, so the opening tag, body, extras and
			// closing tag appear in that order with nothing interleaved.
			StringBuilder stringBuilder = BuildPropertyText(depth);
			ChartXmlWriter.WriteTagToWriter(@out, indent, "Plot", getStyle().BuildStyleAttribute(), false);
			if (stringBuilder.length() > 0)
			{
				@out.print(stringBuilder.toString());
			}
			// Subclass output goes after the shared properties and before the closing tag, so it
			// stays inside the Plot element.
			SaveExtraProperties(@out, depth);
			ChartXmlWriter.WriteTagToWriter(@out, indent, "Plot", null, true);
		}

		// Appends item-label alignment and position to sb, skipping alignment 0 and position 10,
		// and returns the same builder. For example (sb, 2, 0, 10) appends nothing, while (sb, 2,
		// 1, 10) appends only ItemLabelAlignment with value 1.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			188,
			66,
			100,
			147,
			102,
			147
		})]
		internal static StringBuilder AppendLabelPlacement(StringBuilder sb, int i1, int i2, int i3)
		{
			if (i2 != 0)
			{
				ChartXmlWriter.WriteValueElement(sb, i1, "ItemLabelAlignment", String.valueOf(i2));
			}
			if (i3 != 10)
			{
				ChartXmlWriter.WriteValueElement(sb, i1, "ItemLabelPosition", String.valueOf(i3));
			}
			return sb;
		}

		// Applies the children of a Plot element to this plot. Unknown element names and
		// non-element nodes are ignored, and settings whose element is absent keep their current
		// values. Numeric parsing uses Integer.parseInt and Float.parseFloat, so malformed numbers
		// throw, and setter checks can throw as well.
		[LineNumberTable(new byte[]
		{
			158,
			238,
			162,
			104,
			110,
			100,
			136,
			175,
			114,
			110,
			115,
			119,
			115,
			105,
			166,
			115,
			110,
			110,
			216,
			118,
			110,
			104,
			100,
			113,
			125,
			103,
			144,
			123,
			106,
			107,
			107,
			48,
			169,
			105,
			166,
			115,
			110,
			110,
			106,
			106,
			137,
			198,
			115,
			110,
			110,
			248,
			69,
			115,
			110,
			110,
			248,
			69,
			115,
			110,
			110,
			248,
			69,
			115,
			105,
			101,
			137,
			105,
			166,
			115,
			109,
			166,
			115,
			110,
			110,
			248,
			69,
			118,
			105,
			139,
			121,
			158,
			105,
			114,
			108,
			116,
			111,
			101,
			203,
			116,
			111,
			102,
			235,
			52,
			236,
			82,
			134,
			118,
			105,
			114,
			108,
			116,
			111,
			105,
			134,
			116,
			111,
			212,
			139,
			136,
			131,
			116,
			111,
			102,
			139,
			137,
			227,
			38,
			236,
			93,
			131,
			115,
			110,
			107,
			240,
			159,
			97,
			234,
			160,
			165
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void readProperties(org.w3c.dom.Element element, Chart2 chart)
		{
			NodeList childNodes = element.getChildNodes();
			// The colour formula is looked up across all children before the loop, and set only
			// when one is found, so a missing entry leaves any existing formula in place.
			FormulaField formulaField = ChartXmlReader.FindFormulaField(childNodes, chart, "ColorFormula");
			if (formulaField != null)
			{
				setColorFormula(formulaField);
			}
			for (int i = 0; i < childNodes.getLength(); i++)
			{
				// Text, comment and other non-element children are skipped.
				if (childNodes.item(i) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element element2 = (org.w3c.dom.Element) childNodes.item(i);
					if (String.instancehelper_equals(element2.getNodeName(), "Background"))
					{
						// An empty color attribute is skipped, leaving the background as it was.
						if (String.instancehelper_length(element2.getAttribute("color")) <= 0)
						{
							continue;
						}
						int num = Integer.parseInt(element2.getAttribute("color"));
						setBackColor(num);
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "ColorBySeries"))
					{
						string attribute = element2.getAttribute("value");
						if (String.instancehelper_length(attribute) > 0)
						{
							setColorBySeries(Boolean.valueOf(attribute).booleanValue());
						}
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "ColorSequence"))
					{
						string attribute2 = element2.getAttribute("value");
						IntList intList = new IntList();
						int num2 = 0;
						// Each separator found ends one item, which is trimmed and parsed; the
						// part after the last separator is added after the loop. For "1 ,2,3" the
						// separators at indexes 2 and 4 add 1 and 2, then index 5 onward adds 3.
						for (int num3 = String.instancehelper_indexOf(attribute2, 44); num3 >= 0; num3 = String.instancehelper_indexOf(attribute2, 44, num2))
						{
							intList.addElement(Integer.parseInt(String.instancehelper_trim(String.instancehelper_substring(attribute2, num2, num3))));
							num2 = num3 + 1;
						}
						// Every parsed integer is converted to a Java colour before the whole
						// array replaces the current sequence.
						intList.addElement(Integer.parseInt(String.instancehelper_trim(String.instancehelper_substring(attribute2, num2))));
						int[] array = intList.toArray();
						Color[] array2 = new Color[array.Length];
						for (int j = 0; j < array.Length; j++)
						{
							array2[j] = ColorUtils.toJavaColor(array[j]);
						}
						setColorSequence(array2);
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "Alpha"))
					{
						string attribute3 = element2.getAttribute("value");
						if (String.instancehelper_length(attribute3) > 0)
						{
							float num4 = Float.parseFloat(attribute3);
							// Only negative values are dropped here; values above 1 still reach
							// setForegroundAlpha, which throws for them.
							if (num4 >= 0f)
							{
								setForegroundAlpha(num4);
							}
						}
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "SameColors"))
					{
						string attribute4 = element2.getAttribute("value");
						if (String.instancehelper_length(attribute4) > 0)
						{
							setSameColorsForSameGroups(Boolean.valueOf(attribute4).booleanValue());
						}
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "ShowLabel"))
					{
						string attribute5 = element2.getAttribute("value");
						if (String.instancehelper_length(attribute5) > 0)
						{
							setShowLabel(Boolean.valueOf(attribute5).booleanValue());
						}
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "ShowValue"))
					{
						string attribute6 = element2.getAttribute("value");
						if (String.instancehelper_length(attribute6) > 0)
						{
							setShowValue(Boolean.valueOf(attribute6).booleanValue());
						}
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "Format"))
					{
						ChartFormat chartFormat = cytanor.report.ChartXmlReader.ParseFormat(element2);
						if (chartFormat != null)
						{
							chartFormat.readProperties(element2);
						}
						// Also called when parsing returns null, so a Format element that cannot
						// be parsed clears any existing label format.
						setItemLabelFormat(chartFormat);
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "ItemShape"))
					{
						setItemShape(ItemShape.FromElement(element2));
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "DrawOutline"))
					{
						string attribute7 = element2.getAttribute("value");
						if (String.instancehelper_length(attribute7) > 0)
						{
							setDrawOutline(Boolean.valueOf(attribute7).booleanValue());
						}
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "Label"))
					{
						NodeList childNodes2 = element2.getChildNodes();
						// Two layouts are read: if the Label element has children, colour and font
						// come from the children of its first child; otherwise from its font and
						// color attributes.
						if (childNodes2.getLength() > 0)
						{
							setItemLabelColor(cytanor.report.ChartXmlReader.ParseFontColor(childNodes2.item(0).getChildNodes()));
							setItemLabelFont(cytanor.report.ChartXmlReader.ParseFont(childNodes2.item(0).getChildNodes()));
						}
						else
						{
							// Attributes are visited in map order and only font and color are
							// used; other attribute names are ignored.
							NamedNodeMap attributes = element2.getAttributes();
							for (int k = 0; k < attributes.getLength(); k++)
							{
								Node item = attributes.item(k);
								if (String.instancehelper_equals(item.getNodeName(), "font"))
								{
									Font font = cytanor.report.chart.ChartXmlWriter.ParseFont(item.getNodeValue());
									if (font != null)
									{
										setItemLabelFont(font);
									}
								}
								else if (String.instancehelper_equals(item.getNodeName(), "color"))
								{
									int num5 = Integer.parseInt(item.getNodeValue());
									// -1 is skipped because setItemLabelColor throws for it, so
									// that value leaves the current colour unchanged.
									if (num5 != -1)
									{
										setItemLabelColor(num5);
									}
								}
							}
						}
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "Outline"))
					{
						NamedNodeMap attributes2 = element2.getAttributes();
						for (int l = 0; l < attributes2.getLength(); l++)
						{
							Node item2 = attributes2.item(l);
							if (String.instancehelper_equals(item2.getNodeName(), "color"))
							{
								int num6 = Integer.parseInt(item2.getNodeValue());
								setOutlineColor(num6);
							}
							else if (String.instancehelper_equals(item2.getNodeName(), "style"))
							{
								int num7 = Integer.parseInt(item2.getNodeValue());
								// Styles 0, 1, 3 and 4 are kept as read; any other number, such as
								// 2 or 7, becomes 1, so setOutlineStyle is not given other values
								// from here.
								switch (num7)
								{
								case 0:
								case 1:
								case 3:
								case 4:
									setOutlineStyle(num7);
									break;
								default:
									setOutlineStyle(1);
									break;
								}
							}
							else if (String.instancehelper_equals(item2.getNodeName(), "width"))
							{
								int num8 = Integer.parseInt(item2.getNodeValue());
								// Widths below 1 become 20 instead of reaching setOutlineWidth,
								// which would throw; for example 0 or -5 are stored as 20.
								if (num8 < 1)
								{
									setOutlineWidth(20);
								}
								else
								{
									setOutlineWidth(num8);
								}
							}
						}
					}
					else if (String.instancehelper_equals(element2.getNodeName(), "GradientSetting"))
					{
						string attribute8 = element2.getAttribute("value");
						if (String.instancehelper_length(attribute8) > 0)
						{
							// Assigned to the field directly; the name must match a constant name
							// exactly or valueOf throws.
							gradientSetting = GradientSetting.valueOf(attribute8);
						}
					}
				}
			}
		}

		// Writes the dataset, when present, followed by the two axes tagged CategoryAxis and
		// DataAxis in that order; both axes must be non-null since they are called without a
		// check.
		[LineNumberTable(new byte[]
		{
			158,
			192,
			66,
			100,
			137,
			110,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SaveAxisProperties(PrintWriter pw, int i, BaseDataset bd, BaseAxis ba1, BaseAxis ba2)
		{
			if (bd != null)
			{
				DatasetHelper.SaveProperties(bd, pw, i);
			}
			ba1.saveProperties(pw, i, "CategoryAxis");
			ba2.saveProperties(pw, i, "DataAxis");
		}

		[LineNumberTable(new byte[]
		{
			159,
			58,
			129,
			67,
			104
		})]
		public virtual void setSameColorsForSameGroups(bool sameColorsForSameGroups)
		{
			int num = (sameColorsForSameGroups ? 1 : 0);
			this.sameColorsForSameGroups = num != 0;
		}

		[LineNumberTable(new byte[]
		{
			159,
			73,
			65,
			67,
			104
		})]
		public virtual void setShowLabel(bool showLabel)
		{
			int num = (showLabel ? 1 : 0);
			this.showLabel = num != 0;
		}

		[LineNumberTable(new byte[]
		{
			159,
			69,
			129,
			67,
			104
		})]
		public virtual void setShowValue(bool showValue)
		{
			this.showValue = showValue;
		}

		// Only bar, 3D, Gantt and stock styles may turn colouring by series off; for any other
		// style the flag is forced to true whatever is passed. getStyle must therefore already
		// return the final style when this is called, including during readProperties.
		[LineNumberTable(new byte[]
		{
			159,
			32,
			97,
			67,
			104,
			127,
			2,
			138,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setColorBySeries(bool colorBySeries)
		{
			int num = (colorBySeries ? 1 : 0);
			ChartStyle style = getStyle();
			if (style is BarStyle || style is Chart3DStyle || style is GanttStyle || style is StockStyle)
			{
				this.colorBySeries = num != 0;
			}
			else
			{
				this.colorBySeries = true;
			}
		}

		// Accepts null or a formula of type 3, throwing for any other type. The old formula has
		// its references reset before being replaced, and the dataset is then asked to update
		// references so it sees the new formula.
		[LineNumberTable(new byte[]
		{
			159,
			51,
			66,
			109,
			145,
			105,
			140,
			104,
			105,
			142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setColorFormula(FormulaField colorFormula)
		{
			if (colorFormula != null && colorFormula.getFormulaType() != 3)
			{
				string text = "This formula is not from type FormulaField.FORMULA_PROPERTY";
				throw new IllegalArgumentException(text);
			}
			// Reset happens before the field changes so the old formula is still reachable for the
			// reset.
			if (this.colorFormula != null)
			{
				this.colorFormula.resetReferences();
			}
			this.colorFormula = colorFormula;
			// Skipped when there is no dataset yet.
			if (getDataset() != null)
			{
				getDataset().updateReferences();
			}
		}

		// Null clears the sequence; a non-null array must hold at least one colour. The array is
		// stored as passed.
		[LineNumberTable(new byte[]
		{
			159,
			43,
			162,
			104,
			145,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setColorSequence(Color[] colorSequence)
		{
			if (colorSequence != null && colorSequence.Length == 0)
			{
				string text = "Empty color sequence is not supported.";
				throw new IllegalArgumentException(text);
			}
			this.colorSequence = colorSequence;
		}

		[LineNumberTable(new byte[]
		{
			159,
			63,
			130,
			104
		})]
		public virtual void setItemLabelFormat(ChartFormat valueFormat)
		{
			itemLabelFormat = valueFormat;
		}

		[LineNumberTable(new byte[]
		{
			159,
			78,
			129,
			67,
			104
		})]
		public virtual void setDrawOutline(bool drawOutline)
		{
			int num = (drawOutline ? 1 : 0);
			this.drawOutline = num != 0;
		}

		// -1 is refused; every other integer is stored.
		[LineNumberTable(new byte[]
		{
			159,
			13,
			98,
			101,
			145,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setItemLabelColor(int itemLabelColor)
		{
			if (itemLabelColor == -1)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateInvalidValueException("itemLabelColor");
			}
			this.itemLabelColor = itemLabelColor;
		}

		// Null is refused, so BuildPropertyText can call equals on the font without a null check.
		[LineNumberTable(new byte[]
		{
			159,
			20,
			98,
			100,
			145,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setItemLabelFont(Font itemLabelFont)
		{
			if (itemLabelFont == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("itemLabelFont");
			}
			this.itemLabelFont = itemLabelFont;
		}

		// Accepts the closed range 0 to 1; for example 0 and 1 pass, 1.5 and -0.1 throw.
		[LineNumberTable(new byte[]
		{
			159,
			26,
			98,
			115,
			145,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setForegroundAlpha(float foregroundAlpha)
		{
			if (foregroundAlpha < 0f || (double)foregroundAlpha > 1.0)
			{
				string text = "Parameter 'foregroundAlpha' less than 0 or greater than 1.";
				throw new IllegalArgumentException(text);
			}
			this.foregroundAlpha = foregroundAlpha;
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			98,
			100,
			145,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setItemShape(ItemShape itemShape)
		{
			if (itemShape == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("itemShape");
			}
			this.itemShape = itemShape;
		}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			162,
			104
		})]
		public virtual void setBackColor(int backgroundColor)
		{
			backColor = backgroundColor;
		}

		// Width must be at least 1; readProperties maps smaller values to 20 before calling here.
		[LineNumberTable(new byte[]
		{
			159,
			83,
			98,
			101,
			145,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOutlineWidth(int outlineWidth)
		{
			if (outlineWidth < 1)
			{
				string text = "The parameter 'outlineWidth' should be greater zero.";
				throw new IllegalArgumentException(text);
			}
			this.outlineWidth = outlineWidth;
		}

		// -1 is refused, while setBackColor accepts it.
		[LineNumberTable(new byte[]
		{
			159,
			97,
			162,
			101,
			145,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOutlineColor(int outlineColor)
		{
			if (outlineColor == -1)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateInvalidValueException("outlineColor");
			}
			this.outlineColor = outlineColor;
		}

		[LineNumberTable(new byte[]
		{
			159,
			88,
			66,
			103,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOutlineStyle(int outlineStyle)
		{
			// The style is checked by ArgumentChecks.CheckLineStyle before it is stored.
			cytanor.report.chart.axis.ArgumentChecks.CheckLineStyle(outlineStyle);
			this.outlineStyle = outlineStyle;
		}

		// Sets the starting values that BuildPropertyText treats as not worth writing; the colour
		// formula, label format and gradient setting start as null.
		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			233,
			26,
			168,
			108,
			136,
			104,
			108,
			104,
			137,
			104,
			200,
			140,
			136,
			104,
			136,
			236,
			81
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AbstractPlot()
		{
			backColor = -1;
			itemLabelFont = DefaultLabelFont;
			itemLabelColor = 0;
			drawOutline = true;
			outlineColor = DefaultOutlineColorValue;
			outlineStyle = 1;
			outlineWidth = 20;
			showLabel = false;
			showValue = false;
			itemShape = new ItemShape();
			sameColorsForSameGroups = false;
			colorSequence = null;
			colorBySeries = true;
			foregroundAlpha = 1f;
		}

		[LineNumberTable(349)]
		public virtual FormulaField getColorFormula()
		{
			return colorFormula;
		}

		[LineNumberTable(386)]
		public virtual Color[] getColorSequence()
		{
			return (Color[]) colorSequence;
		}

		[LineNumberTable(411)]
		public virtual GradientSetting getGradientSetting()
		{
			return gradientSetting;
		}

		[LineNumberTable(504)]
		public virtual int getItemLabelColor()
		{
			return itemLabelColor;
		}

		[LineNumberTable(479)]
		public virtual Font getItemLabelFont()
		{
			return itemLabelFont;
		}

		[LineNumberTable(455)]
		public virtual float getForegroundAlpha()
		{
			return foregroundAlpha;
		}

		[LineNumberTable(329)]
		public virtual bool isSameColorsForSameGroups()
		{
			return sameColorsForSameGroups;
		}

		[LineNumberTable(285)]
		public virtual bool isShowValue()
		{
			return showValue;
		}

		[LineNumberTable(267)]
		public virtual bool isShowLabel()
		{
			return showLabel;
		}

		[LineNumberTable(430)]
		public virtual bool isColorBySeries()
		{
			return colorBySeries;
		}

		[LineNumberTable(249)]
		public virtual bool isDrawOutline()
		{
			return drawOutline;
		}

		// Empty hook called by saveProperties inside the Plot element after the shared properties;
		// subclasses override it to add their own elements at depth i.
		[LineNumberTable(635)]
		protected internal virtual void SaveExtraProperties(PrintWriter pw, int i)
		{
		}

		[LineNumberTable(124)]
		public virtual int getBackColor()
		{
			return backColor;
		}

		[LineNumberTable(171)]
		public virtual int getOutlineColor()
		{
			return outlineColor;
		}

		[LineNumberTable(200)]
		public virtual int getOutlineStyle()
		{
			return outlineStyle;
		}

		[LineNumberTable(226)]
		public virtual int getOutlineWidth()
		{
			return outlineWidth;
		}

		[LineNumberTable(146)]
		public virtual ItemShape getItemShape()
		{
			return itemShape;
		}

		// Builds the shared child elements at indent level i. Background, colour sequence and item
		// shape are always passed to their writers; the rest are written only when they differ
		// from the constructor's values or are non-null, which keeps the output short for a fresh
		// plot.
		[LineNumberTable(new byte[]
		{
			158,
			252,
			66,
			103,
			125,
			105,
			152,
			105,
			147,
			115,
			105,
			152,
			111,
			106,
			106,
			155,
			110,
			152,
			127,
			5,
			105,
			152,
			105,
			152,
			105,
			152,
			123,
			148,
			105,
			142,
			105,
			152
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual StringBuilder BuildPropertyText(int i)
		{
			StringBuilder stringBuilder = new StringBuilder();
			cytanor.report.chart.ChartXmlWriter.WriteEmptyElement(stringBuilder, i, "Background", "color", String.valueOf(getBackColor()));
			// Written only when false, since true is the constructor's value.
			if (!isColorBySeries())
			{
				cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "ColorBySeries", String.valueOf(isColorBySeries()));
			}
			if (getColorFormula() != null)
			{
				ChartXmlReader.AppendFormulaField(stringBuilder, i, getColorFormula(), "ColorFormula");
			}
			cytanor.report.chart.ChartXmlWriter.WriteColorArray(stringBuilder, i, "ColorSequence", getColorSequence());
			if (!isDrawOutline())
			{
				cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "DrawOutline", String.valueOf(isDrawOutline()));
			}
			// One Outline element carries colour, style and width together, and it is written when
			// any of the three differs from DefaultOutlineColorValue, 1 or 20.
			if (getOutlineColor() != DefaultOutlineColorValue || getOutlineStyle() != 1 || getOutlineWidth() != 20)
			{
				cytanor.report.chart.ChartXmlWriter.WriteOutlineElement(stringBuilder, null, i, getOutlineColor(), getOutlineStyle(), getOutlineWidth());
			}
			if (getForegroundAlpha() != 1f)
			{
				cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "Alpha", String.valueOf(getForegroundAlpha()));
			}
			stringBuilder.append(getItemShape().BuildXmlText(i));
			if (isSameColorsForSameGroups())
			{
				cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "SameColors", String.valueOf(isSameColorsForSameGroups()));
			}
			if (isShowLabel())
			{
				cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "ShowLabel", String.valueOf(isShowLabel()));
			}
			if (isShowValue())
			{
				cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "ShowValue", String.valueOf(isShowValue()));
			}
			// Font and colour share one Label element, so a change to either writes both.
			if (!getItemLabelFont().equals(DefaultLabelFont) || getItemLabelColor() != 0)
			{
				cytanor.report.chart.ChartXmlWriter.WriteLabelElement(stringBuilder, i, getItemLabelFont(), getItemLabelColor());
			}
			if (getItemLabelFormat() != null)
			{
				getItemLabelFormat().saveProperties(stringBuilder, i);
			}
			if (getGradientSetting() != null)
			{
				// Writes the constant's name, which GradientSetting.valueOf reads back in
				// readProperties.
				cytanor.report.chart.ChartXmlWriter.WriteValueElement(stringBuilder, i, "GradientSetting", gradientSetting.name());
			}
			return stringBuilder;
		}

		/// <summary>Empty: calling it runs the static constructor first.</summary>
		public static void InitializeDefaults()
		{
		}

		// Sets the shared defaults before any instance is built, so the constructor's label font
		// and outline colour are never read before assignment.
		[LineNumberTable(new byte[]
		{
			159,
			0x80,
			0x42,
			0xF0,
			0x46,
			0xF3,
			0x49
		})]
		static AbstractPlot()
		{
			DefaultPaints = ChartUtil.GetColors(cytanor.jfree.chart.plot.DefaultDrawingSupplier.DEFAULT_PAINT_SEQUENCE);
			DefaultLabelFont = new Font("SansSerif", Font.PLAIN, 12);
			// Stored as an int converted by ColorUtils, matching the int form used by the outline
			// colour field and setter.
			DefaultOutlineColorValue = ColorUtils.toCcColor(Color.lightGray);
		}

		// Routes .NET serialization to the Java-style writeObject for this instance.
		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		// Deserialization constructor: fields come from readObject, not from the defaults set in
		// the public constructor.
		[HideFromJava]
		protected AbstractPlot(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}

		// Returns the shared DefaultPaints array itself, not a copy.
		[HideFromJava]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Color[] DEFAULT_COLOR_SEQUENCE
		{
			get
			{
				return DefaultPaints;
			}
		}

		[HideFromJava]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Font DEFAULT_ITEM_LABEL_FONT
		{
			get
			{
				return DefaultLabelFont;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		[HideFromJava]
		public static int DEFAULT_OUTLINE_COLOR
		{
			get
			{
				return DefaultOutlineColorValue;
			}
		}

		// Used by getReferencedObject and setColorFormula; may return null, which both handle.
		[HideFromJava]
		public abstract BaseDataset getDataset();

		// Used by saveProperties for the tag's style attribute and by setColorBySeries to decide
		// whether false may be stored.
		public abstract ChartStyle getStyle();

		// Not called anywhere in this class; each subclass implements it for the given chart.
		public abstract void refreshAutoTitles(Chart2 c);
	}
}
