/*
 * Defines the report XML element names as a Java-style enum for use under IKVM. Each constant
 * carries its name, an ordinal and a group flag. allValues lists the constants in ordinal order,
 * and the static constructor indexes them by name in a HashMap, so getValueOf is a map lookup with
 * etv as the fallback. values hands out a copy of the list, and valueOf goes through
 * java.lang.Enum.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.util;

namespace cytanor.report.parser
{
	/// <summary>
	/// The element names of the report XML format. A constant's name() is the element name written
	/// in the file; getValueOf turns an element name back into its constant (etv for an unknown one,
	/// which the parsers skip).
	/// Group tags are the property blocks whose child elements are read by the parser of the element
	/// around them; the handler keeps them on its group stack.
	/// </summary>
	[Signature("Ljava/lang/Enum<Lcytanor/report/parser/XMLTag;>;")]
	[System.Serializable]
	public sealed class XMLTag : Enum
	{
		/// <summary>
		/// Ordinals must run 0 to 49 in the same order as allValues. A new constant needs both a
		/// fresh ordinal and an entry there, or values and getValueOf will not see it.
		/// </summary>
		public static readonly XMLTag eqm = new XMLTag("eqm", 0, false);
		public static readonly XMLTag Area = new XMLTag("Area", 1, false);
		public static readonly XMLTag AreaPair = new XMLTag("AreaPair", 2, false);
		public static readonly XMLTag AreaPairProperties = new XMLTag("AreaPairProperties", 3, false);
		public static readonly XMLTag CrosstabSection = new XMLTag("CrosstabSection", 4, false);
		public static readonly XMLTag Datasource = new XMLTag("Datasource", 5, false);
		public static readonly XMLTag DataSourceConfiguration = new XMLTag("DataSourceConfiguration", 6, false);
		/// <summary>
		/// DefaultPromptValues is the only group tag below ordinal 27; from 27 to 48 every tag is
		/// one.
		/// </summary>
		public static readonly XMLTag DefaultPromptValues = new XMLTag("DefaultPromptValues", 7, true);
		public static readonly XMLTag DefaultValue = new XMLTag("DefaultValue", 8, false);
		public static readonly XMLTag Element = new XMLTag("Element", 9, false);
		public static readonly XMLTag Field = new XMLTag("Field", 10, false);
		public static readonly XMLTag GridLineStyle = new XMLTag("GridLineStyle", 11, false);
		public static readonly XMLTag Database = new XMLTag("Database", 12, false);
		public static readonly XMLTag Join = new XMLTag("Join", 13, false);
		public static readonly XMLTag property = new XMLTag("property", 14, false);
		public static readonly XMLTag PropertyFormula = new XMLTag("PropertyFormula", 15, false);
		public static readonly XMLTag Reference = new XMLTag("Reference", 16, false);
		public static readonly XMLTag Report = new XMLTag("Report", 17, false);
		public static readonly XMLTag ReportProperties = new XMLTag("ReportProperties", 18, false);
		public static readonly XMLTag Section = new XMLTag("Section", 19, false);
		public static readonly XMLTag SubreportLink = new XMLTag("SubreportLink", 20, false);
		public static readonly XMLTag etm = new XMLTag("etm", 21, false);
		public static readonly XMLTag TableSource = new XMLTag("TableSource", 22, false);
		public static readonly XMLTag ValueRange = new XMLTag("ValueRange", 23, false);
		public static readonly XMLTag ValueRangeList = new XMLTag("ValueRangeList", 24, false);
		public static readonly XMLTag ets = new XMLTag("ets", 25, false);
		public static readonly XMLTag etv = new XMLTag("etv", 26, false);
		public static readonly XMLTag CommonProperties = new XMLTag("CommonProperties", 27, true);
		public static readonly XMLTag LineProperties = new XMLTag("LineProperties", 28, true);
		public static readonly XMLTag euc = new XMLTag("euc", 29, true);
		public static readonly XMLTag BorderProperties = new XMLTag("BorderProperties", 30, true);
		public static readonly XMLTag HyperlinkProperties = new XMLTag("HyperlinkProperties", 31, true);
		public static readonly XMLTag TextProperties = new XMLTag("TextProperties", 32, true);
		public static readonly XMLTag eug = new XMLTag("eug", 33, true);
		public static readonly XMLTag euh = new XMLTag("euh", 34, true);
		public static readonly XMLTag SubreportProperties = new XMLTag("SubreportProperties", 35, true);
		public static readonly XMLTag SubreportLinks = new XMLTag("SubreportLinks", 36, true);
		public static readonly XMLTag FontProperties = new XMLTag("FontProperties", 37, true);
		public static readonly XMLTag eul = new XMLTag("eul", 38, true);
		public static readonly XMLTag eum = new XMLTag("eum", 39, true);
		public static readonly XMLTag eun = new XMLTag("eun", 40, true);
		public static readonly XMLTag euo = new XMLTag("euo", 41, true);
		public static readonly XMLTag eup = new XMLTag("eup", 42, true);
		public static readonly XMLTag euq = new XMLTag("euq", 43, true);
		public static readonly XMLTag eur = new XMLTag("eur", 44, true);
		public static readonly XMLTag eus = new XMLTag("eus", 45, true);
		public static readonly XMLTag CrossTabCellProperties = new XMLTag("CrossTabCellProperties", 46, true);
		public static readonly XMLTag euw = new XMLTag("euw", 47, true);
		public static readonly XMLTag eux = new XMLTag("eux", 48, true);
		/// <summary>
		/// GROUP has the group flag false, so isGroupTag does not follow the name.
		/// </summary>
		public static readonly XMLTag GROUP = new XMLTag("GROUP", 49, false);

		/// <summary>
		/// This array fixes the order values returns and feeds the name map; it must list each
		/// constant exactly once.
		/// </summary>
		private static readonly XMLTag[] allValues = new XMLTag[]
		{
			eqm, Area, AreaPair, AreaPairProperties, CrosstabSection, Datasource, DataSourceConfiguration, DefaultPromptValues,
			DefaultValue, Element, Field, GridLineStyle, Database, Join, property, PropertyFormula,
			Reference, Report, ReportProperties, Section, SubreportLink, etm, TableSource, ValueRange,
			ValueRangeList, ets, etv, CommonProperties, LineProperties, euc, BorderProperties, HyperlinkProperties,
			TextProperties, eug, euh, SubreportProperties, SubreportLinks, FontProperties, eul, eum,
			eun, euo, eup, euq, eur, eus, CrossTabCellProperties, euw,
			eux, GROUP,
		};

		/// <summary>
		/// Maps name() strings to constants; written only in the static constructor and read by
		/// getValueOf.
		/// </summary>
		private static readonly HashMap byName = new HashMap();

		private readonly bool groupTag;

		/// <summary>
		/// C# runs static field initializers in textual order before this body, so all constants
		/// and allValues exist when the loop runs. Two constants with one name would leave only the
		/// later one in the map.
		/// </summary>
		static XMLTag()
		{
			for (int i = 0; i < allValues.Length; i++)
			{
				byName.put(allValues[i].name(), allValues[i]);
			}
		}

		private XMLTag(string name, int ordinal, bool groupTag) : base(name, ordinal)
		{
			this.groupTag = groupTag;
		}

		/// <summary>True for the property blocks the handler keeps on its group stack.</summary>
		public bool isGroupTag()
		{
			return groupTag;
		}

		/// <summary>The constant for an element name, or etv when the name is no tag of the format.</summary>
		public static XMLTag getValueOf(string name)
		{
			// A null name skips the map and, like an unknown name, yields etv, so this method
			// never returns null.
			XMLTag tag = name == null ? null : (XMLTag)byName.get(name);
			return tag == null ? etv : tag;
		}

		public static XMLTag[] values()
		{
			// Clone gives a new array each call, so a caller writing into it cannot change
			// allValues.
			return (XMLTag[])allValues.Clone();
		}

		public static XMLTag valueOf(string name)
		{
			// Unlike getValueOf, this has no fallback: java.lang.Enum.valueOf throws
			// IllegalArgumentException for an unknown name.
			return (XMLTag)Enum.valueOf(ClassLiteral<XMLTag>.Value, name);
		}
	}
}
