/*
 * Static helpers that chart code uses to build localized summary and group labels, to check chart
 * field choices and to supply fixed color palettes. Label building runs from
 * generateLocalizedSummaryFieldName through GetLocalizedOperationName into ChartAxisUtil message
 * lookups against the chart's localization resources, and getFieldName supplies the field part.
 * The check methods return an empty string when a choice is acceptable and a localized message
 * when it is not. The group helpers reach the enclosing group by walking from the chart to its
 * Section parent and then to that section's Area parent, so the chart must already sit inside that
 * hierarchy. The palette methods build Color arrays and return them typed as Paint arrays.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report.chart;
using cytanor.report.chart.plot;
using java.awt;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;
using Object = System.Object;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	public class DChartUtilities : Object
	{
		/// <summary>
		/// Chooses between the date-specific and the general invalid-summary text; isFirstField is
		/// passed only to the general one.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 134, 65, 70, 100, 140 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string createErrorMessageForCheckSummaryField(Field field, int operation, bool isFirstField, Chart2 chart, bool isDate)
		{
			return isDate ? ChartAxisUtil.GetInvalidDateSummaryText(field, operation, chart) : ChartAxisUtil.GetInvalidSummaryFieldText(field, operation, isFirstField, chart);
		}

		/// <summary>
		/// Builds "&lt;operation&gt; &lt;separator&gt; &lt;field&gt;[ #index]". Operation code 20
		/// skips the operation and the separator, leaving only the field name. A nonzero index
		/// appends " #" and the number, so code 20 with index 2 on a field labeled Sales gives
		/// "Sales #2"; index 0 adds nothing.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 123, 161, 68, 103, 102, 113, 159, 13, 110,
			101, 109, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string generateLocalizedSummaryFieldName(Chart2 chart, Field field, int operation, int nth, int index, bool isPercent)
		{
			var percent = isPercent;
			var builder = new StringBuilder();
			if (operation != 20)
			{
				builder.append(GetLocalizedOperationName(chart, operation, nth, percent));
				builder.append(" ").append(ChartAxisUtil.getMsg("Sum_Separator", chart.getLocalizationResources())).append(" ");
			}

			builder.append(getFieldName(field));
			if (index != 0)
			{
				builder.append(" #");
				builder.append(index);
			}

			return builder.toString();
		}

		/// <summary>
		/// Operations 14, 15, 16 and 18 take an extra nth argument; GetLocalizedOperationName uses
		/// this to decide whether nth goes into the message.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 127, 66, 117, 131 })]
		public static bool isNthRequired(int operation)
		{
			switch (operation)
			{
				case 15:
				case 16:
				case 18:
				case 14:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Operations 10, 11 and 12 need a second field; every other code returns false.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 131, 130, 112, 131 })]
		public static bool isSecondFieldRequired(int operation)
		{
			switch (operation)
			{
				case 10:
				case 11:
				case 12:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Each call builds a new ten-entry array, so a caller may change it without affecting
		/// later calls. Named AWT grays are mixed with explicit RGB grays, and the last entry is
		/// white.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 95, 130, 127, 122 })]
		[Modifiers(Modifiers.Static | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Paint[] getDefaultBlackAndWhiteColorSequence()
		{
			return new Color[10]
			{
				new Color(10, 10, 10), Color.lightGray, Color.gray, new Color(220, 220, 220), Color.darkGray,
				new Color(150, 150, 150), new Color(75, 75, 75), new Color(125, 125, 125), new Color(195, 195, 195),
				Color.white
			};
		}

		/// <summary>
		/// Database fields are shown by their column label; every other field uses its reference
		/// name.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 118, 130, 105, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getFieldName(Field field)
		{
			return field is DatabaseField ? ((DatabaseField) field).getColumnLabel() : field.getRefName();
		}

		[LineNumberTable(new byte[]
		{
			159, 61, 129, 67, 109, 114, 103, 105, 121, 100,
			110, 135, 191, 10, 255, 15, 69, 227, 60, 99,
			104, 232, 69, 100, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getGroupNameSubtitle(Chart2 chart, bool isSample)
		{
			// These casts throw InvalidCastException if the chart's parent is not a Section or the
			// section's parent is not an Area.
			Section section = (Section) chart.getParent();
			Group @group = ((Area) section.getParent()).getGroup();
			object name = "";
			var engine = chart.getEngine();
			if (@group.getAreaPairType() == 30 && @group.getField() != null)
			{
				if (isSample)
				{
					if (@group.getField() is DatabaseField) name = "@";
					name = new StringBuilder().append((string) name).append(getFieldName(@group.getField())).toString();
				}
				else
				{
					// If this throws a ReportException, name stays "" and the subtitle is empty;
					// the stack trace is printed only in debug mode.
					try
					{
						name = engine.ReportModel.GetDataSource().GetFieldValue(false, @group.getGroupNameField());
					}
					catch (ReportException ex)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.printStackTrace(ex);
						}
					}
				}
			}

			if (name == null)
			{
				return "";
			}

			return name.ToString();
		}

		/// <summary>
		/// True only for sections of type 5 or 6; like getGroupNameSubtitle, it requires the
		/// chart's parent to be a Section.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 52, 66, 109, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isInGroupHeaderFooter(Chart2 chart)
		{
			Section section = (Section) chart.getParent();
			var type = section.getType();
			return type is 5 or 6;
		}

		/// <summary>
		/// Builds the operation label: an optional localized "PercentOf" prefix and a space, then
		/// the message keyed by the operation's name. For operations that need nth, a negative nth
		/// passes the placeholder "x" as the message argument and any other value passes nth
		/// itself, so nth 3 is formatted into the message as 3.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 111, 129, 67, 103, 100, 159, 0, 104, 105,
			101, 155, 188, 148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetLocalizedOperationName(Chart2 chart, int operation, int nth, bool isPercent)
		{
			var percent = isPercent;
			var builder = new StringBuilder();
			if (percent)
			{
				builder.append(ChartAxisUtil.getMsg("PercentOf", chart.getLocalizationResources())).append(' ');
			}

			string operationName = SummaryField.getOperationName(operation);
			if (isNthRequired(operation))
			{
				if (nth < 0)
				{
					builder.append(ChartAxisUtil.getMsg(operationName, "x", chart.getLocalizationResources()));
				}
				else
				{
					builder.append(ChartAxisUtil.getMsg(operationName, Integer.valueOf(nth), chart.getLocalizationResources()));
				}
			}
			else
			{
				builder.append(ChartAxisUtil.getMsg(operationName, chart.getLocalizationResources()));
			}

			return builder.toString();
		}

		[LineNumberTable(19)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DChartUtilities()
		{
		}

		/// <summary>
		/// Passes nth -1 and no percent, so nth-based operations come back with the "x"
		/// placeholder.
		/// </summary>
		[LineNumberTable(114)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getLocalizedSumName(Chart2 chart, int operation)
		{
			return GetLocalizedOperationName(chart, operation, -1, false);
		}

		/// <summary>
		/// Returns "" when the field can group the chart and a localized reason when it cannot.
		/// Summary, special and group fields are rejected first, then fields with value type -1.
		/// The style checks apply only to the first group (groupIndex 0); any later group passes.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 104, 98, 121, 148, 104, 101, 154, 103, 127,
			9, 115, 148, 127, 9, 105, 244, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string createErrorMessageForCheckGroup(Field field, ChartStyle style, Chart2 chart, int groupIndex)
		{
			if (field is SummaryField || field is SpecialField || field is GroupField)
			{
				return ChartAxisUtil.getMsg("NotSupportedGroupFieldType", chart.getLocalizationResources());
			}

			int valueType = field.getValueType();
			if (valueType == -1)
			{
				return ChartAxisUtil.getMsg("UnknownFieldType", field.getRefName(), chart.getLocalizationResources());
			}

			var isFirstGroup = groupIndex == 0;
			// The three continuous date styles accept only value types 9, 10 and 15; any other
			// type gives ChartSupportsDateOnly.
			var isDateStyle = isFirstGroup && (style.equals(ContinuousAreaStyle.DateAreaStyle) || style.equals(ContinuousBarStyle.BarDateInstance) || style.equals(ContinuousLineStyle.LineDate));
			if (isDateStyle)
			{
				switch (valueType)
				{
					case 9:
					case 10:
					case 15:
						return "";
					default:
						return ChartAxisUtil.getMsg("ChartSupportsDateOnly", chart.getLocalizationResources());
				}
			}

			// Reached only when the first group's style is not a date style; the continuous number
			// styles accept only value types 6 and 7.
			var isNumberStyle = isFirstGroup && (style.equals(ContinuousAreaStyle.NumberAreaStyle) || style.equals(ContinuousBarStyle.BarNumberInstance) || style.equals(ContinuousLineStyle.LineNumber));
			if (isNumberStyle)
			{
				switch (valueType)
				{
					case 6:
					case 7:
						return "";
					default:
						return ChartAxisUtil.getMsg("ChartSupportsNumberOnly", chart.getLocalizationResources());
				}
			}

			return "";
		}

		/// <summary>
		/// Returns AbstractPlot.DefaultPaints directly, whereas the other palette methods build a
		/// new array on each call.
		/// </summary>
		[LineNumberTable(181)]
		[Modifiers(Modifiers.Static | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Paint[] getDefaultColorSequence()
		{
			return AbstractPlot.DefaultPaints;
		}

		/// <summary>
		/// Thirty fixed colors, in a new array on each call.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 92, 66, 127, 161, 116 })]
		[Modifiers(Modifiers.Static | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Paint[] getOldChartColorSequence()
		{
			return new Color[30]
			{
				Color.blue, Color.red, Color.yellow, Color.green, Color.cyan, Color.magenta, new Color(128, 64, 0),
				Color.lightGray, new Color(10, 200, 10), Color.orange, new Color(170, 80, 180),
				new Color(180, 180, 80),
				new Color(64, 128, 128), new Color(220, 40, 90), new Color(10, 10, 10), Color.pink,
				new Color(128, 0, 128), new Color(50, 190, 200), Color.gray, Color.white, new Color(105, 150, 100),
				new Color(10, 10, 200), new Color(220, 220, 30), new Color(240, 15, 160), new Color(0, 170, 255),
				new Color(250, 160, 10), new Color(255, 100, 0), new Color(10, 250, 160), new Color(100, 170, 170),
				new Color(180, 90, 80)
			};
		}

		/// <summary>
		/// Twenty reds running from (179,58,58) to (255,85,85); the red channel rises by 4 at each
		/// step and the other two by 1 or 2, so the colors get lighter along the sequence.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 90, 130, 159, 161, 9 })]
		[Modifiers(Modifiers.Static | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Paint[] getDefaultRedGradientColorSequence()
		{
			return new Color[20]
			{
				new Color(179, 58, 58), new Color(183, 59, 59), new Color(187, 60, 60), new Color(191, 62, 62),
				new Color(195,
					63, 63), new Color(199, 65, 65), new Color(203, 66, 66), new Color(207, 67, 67),
				new Color(211, 69,
					69), new Color(215, 70, 70), new Color(219, 72, 72), new Color(223, 73, 73), new Color(227, 75, 75),
				new Color(231,
					76, 76), new Color(235, 77, 77), new Color(239, 79, 79), new Color(243, 80, 80), new Color(247, 82, 82),
				new Color(251,
					83, 83), new Color(255, 85, 85)
			};
		}

		/// <summary>
		/// Uses the same steps as the red gradient, with the channels rotated so that green carries
		/// the ramp.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 87, 98, 127, 161, 9 })]
		[Modifiers(Modifiers.Static | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Paint[] getDefaultGreenGradientColorSequence()
		{
			return new Color[20]
			{
				new Color(58, 179, 58), new Color(59, 183, 59), new Color(60, 187, 60), new Color(62, 191, 62),
				new Color(63, 195,
					63), new Color(65, 199, 65), new Color(66, 203, 66), new Color(67, 207, 67), new Color(69, 211, 69),
				new Color(70, 215,
					70), new Color(72, 219, 72), new Color(73, 223, 73), new Color(75, 227, 75), new Color(76, 231, 76),
				new Color(77, 235, 77), new Color(79, 239, 79), new Color(80, 243, 80), new Color(82, 247, 82),
				new Color(83, 251, 83), new Color(85, 255, 85)
			};
		}

		/// <summary>
		/// Uses the same steps as the red gradient, with blue carrying the ramp.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 85, 162, 127, 161, 9 })]
		[Modifiers(Modifiers.Static | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Paint[] getDefaultBlueGradientColorSequence()
		{
			return new Color[20]
			{
				new Color(58, 58, 179), new Color(59, 59, 183), new Color(60, 60, 187), new Color(62, 62, 191),
				new Color(63, 63, 195), new Color(65, 65, 199), new Color(66, 66, 203), new Color(67, 67, 207),
				new Color(69, 69, 211),
				new Color(70, 70, 215), new Color(72, 72, 219), new Color(73, 73, 223), new Color(75, 75, 227),
				new Color(76, 76, 231), new Color(77, 77, 235), new Color(79, 79, 239), new Color(80, 80, 243),
				new Color(82, 82, 247), new Color(83, 83, 251), new Color(85, 85, 255)
			};
		}

		/// <summary>
		/// Fifteen colors move from red to blue, from blue to green, then from green back toward
		/// red, in steps of about 24 per channel. The last entry, (154,82,58), is one step away
		/// from the first, so a series that wraps around has no hard jump.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 82, 98, 127, 160, 175 })]
		[Modifiers(Modifiers.Static | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Paint[] getDefaultRBGGradientColorSequence()
		{
			return new Color[15]
			{
				new Color(179, 58, 58), new Color(154, 58, 82), new Color(130, 58, 106), new Color(106, 58, 130),
				new Color(82, 58, 154), new Color(58, 58, 179), new Color(58, 82, 154), new Color(58, 106, 130),
				new Color(58, 130, 106), new Color(58, 154, 82), new Color(58, 179, 58), new Color(82, 154, 58),
				new Color(106, 130, 58), new Color(130, 106, 58), new Color(154, 82, 58)
			};
		}

		/// <summary>
		/// Thirty colors run from black through dark red, orange and yellow to white: red rises
		/// first, then green, and blue reaches 255 last.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 80, 162, 127, 161, 185 })]
		[Modifiers(Modifiers.Static | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Paint[] getDefaultFireGradientColorSequence()
		{
			return new Color[30]
			{
				new Color(0, 0, 0), new Color(22, 0, 0), new Color(44, 0, 0), new Color(66, 0, 0), new Color(88, 0, 0),
				new Color(110, 0, 0), new Color(132, 0, 0), new Color(154, 0, 0), new Color(180, 0, 0),
				new Color(190, 8, 0), new Color(200, 16, 0), new Color(210, 24, 0), new Color(220, 32, 0),
				new Color(230, 40, 0), new Color(240, 48, 0), new Color(255, 60, 0), new Color(255, 87, 0),
				new Color(255, 114, 0), new Color(255, 141, 0), new Color(255, 168, 0), new Color(255, 195, 0),
				new Color(255, 222, 0), new Color(255, 255, 0), new Color(255, 255, 36), new Color(255, 255, 72),
				new Color(255, 255, 108), new Color(255, 255, 144), new Color(255, 255, 180), new Color(255, 255, 216),
				new Color(255, 255, 255)
			};
		}

		/// <summary>
		/// A four-color palette that alternates two blues and two golds.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 77, 98, 127, 63 })]
		[Modifiers(Modifiers.Static | Modifiers.Public)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Paint[] getDefaultSolrivikColorSequence()
		{
			return new Color[4]
			{
				new Color(120, 141, 190), new Color(230, 183, 94), new Color(160, 175, 220), new Color(247, 211, 146)
			};
		}

		/// <summary>
		/// Passes the call straight to ChartAxisUtil.getMsg with the same arguments.
		/// </summary>
		[LineNumberTable(273)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getMsg(string msgID, ResourceBundle localizationResources)
		{
			return ChartAxisUtil.getMsg(msgID, localizationResources);
		}

		/// <summary>
		/// setAutoTitle and getTitle hand the work to ChartBuilder unchanged.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 72, 162, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setAutoTitle(ChartTitle title, string value)
		{
			ChartBuilder.setAutoTitle(title, value);
		}

		[LineNumberTable(294)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getTitle(ChartTitle chartTitle)
		{
			return ChartBuilder.getTitle(chartTitle);
		}

		/// <summary>
		/// Builds a new prompt field bound to the report model, with prompt type 6, a single value,
		/// discrete-or-range type 0 and value -1.0. Exceptions that map to java.lang.Exception are
		/// swallowed: if the constructor throws, null is returned, and if a setter throws, the
		/// partly configured field is returned. Exceptions that do not map this way are rethrown.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 66, 66, 131, 114, 104, 104, 104, 191, 13,
			3, 162
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Field getCurrentField(Chart2 chart)
		{
			PromptField promptField = null;
			try
			{
				promptField = new PromptField(chart.getEngine().ReportModel);
				promptField.setPromptType(6);
				promptField.setAllowMultipleValues(false);
				promptField.setDiscreteOrRangeType(0);
				promptField.setPromptValue(new java.lang.Double(-1.0));
			}
			catch (System.Exception caught)
			{
				if (ByteCodeHelper.MapException<java.lang.Exception>(caught, ByteCodeHelper.MapFlags.None) == null)
				{
					throw;
				}
			}

			return promptField;
		}
	}
}
