/*
 * Works out and writes out a field element's text interpretation settings.
 * GetTextInterpretationType and GetBaseUrlValue each evaluate an optional formula against the
 * stored value and field. WriteTextInterpretation appends the settings as XML properties. It
 * checks the interpretation value against the shared static map that the static constructor fills.
 */
using System.Runtime.CompilerServices;
using cytanor.report.list;
using IKVM.Attributes;
using java.lang;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	public partial class TextInterpretationHelper : FormulaEvaluator
	{
		/// <summary>The default values of the text interpretation properties by property key (1061: mode 0).</summary>
		private static TypedValueMap interpretationMap;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 162, 121, 109, 131 })]
		public static int GetTextInterpretationType(FieldElement fieldElement, ReportRendererBase renderer)
		{
			int num = FormulaEvaluator.EvaluateInt(fieldElement.getTextInterpretationFormula(), fieldElement.getTextInterpretation(), fieldElement.getField());
			// A result of 3 becomes 2 when the renderer disallows page breaks; for example, 3 with
			// AllowsPageBreak false returns 2, and other values pass through unchanged.
			if (num == 3 && !renderer.AllowsPageBreak())
			{
				num = 2;
			}
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 66, 104, 115, 152, 104, 100, 174, 104,
			100, 147, 104, 100, 144
		})]
		public static void WriteTextInterpretation(TextInterpretationProperties textInterpretationProperties, StringBuilder stringBuilder, int num)
		{
			int textInterpretation = textInterpretationProperties.getTextInterpretation();
			// The property is skipped when MatchesInt reports the value equal to the map entry
			// under key 1061.
			if (!interpretationMap.MatchesInt(1061, textInterpretation))
			{
				XmlHelper.AppendProperty(stringBuilder, num, Element.ElementOption.TextInterpretationInstance.name(), XmlHelper.IntToString(textInterpretation));
			}
			FormulaField textInterpretationFormula = textInterpretationProperties.getTextInterpretationFormula();
			// Each formula and the base URL are appended only when non-null, after the
			// interpretation value and in this fixed order.
			if (textInterpretationFormula != null)
			{
				textInterpretationFormula.WriteXml(stringBuilder, num, "text interpretation");
			}
			string baseUrl = textInterpretationProperties.getBaseUrl();
			if (baseUrl != null)
			{
				XmlHelper.AppendProperty(stringBuilder, num, Element.ElementOption.BaseUrlInstance.name(), baseUrl);
			}
			FormulaField baseUrlFormula = textInterpretationProperties.getBaseUrlFormula();
			if (baseUrlFormula != null)
			{
				baseUrlFormula.WriteXml(stringBuilder, num, "base url");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(49)]
		public static string GetBaseUrlValue(FieldElement fieldElement)
		{
			return FormulaEvaluator.EvaluateString(fieldElement.getBaseUrlFormula(), fieldElement.getBaseUrl(), fieldElement.getField());
		}

		[LineNumberTable(new byte[] { 159, 140, 162, 139, 119 })]
		static TextInterpretationHelper()
		{
			// The entry is filled here, before any static member reads it.
			interpretationMap = new TypedValueMap();
			interpretationMap.put(1061, Integer.valueOf(0));
		}
	}
}
