/*
 * Models one area pair of a report, usually a group (area pair type 30), holding its header and
 * footer areas, the grouped field, sort settings, print interval and group name options. Settings
 * come in from XML through parseElement, which routes tag names through GroupAttribute and
 * AttributeOrdinalMap either to readAttribute or to nested order and formula parsers. They go out
 * through writeAreaPair and writeProperties, which skip values equal to defaultValues. Several
 * setters call resetReferences before a change and setReferences after it, so referenceHolder
 * stays registered with the objects in use. The effective sort comes from getSortDirection, which
 * prefers a cached sort-direction formula and normalises through resolveSort.
 */
using System;
using System.Runtime.Serialization;
using ikvm.@internal;
namespace cytanor.report
{
	/// <summary>
	/// Acts as a reference holder and as a referenced object at once. referenceTracker records the
	/// fields and formulas this group uses, and referencedObjectTracker records the holders that
	/// point at it. The interface methods near the end only delegate to these two trackers.
	/// Cloneable support is used by cloneGroup, and ISerializable forwards to the ikvm
	/// serialization helpers.
	/// </summary>
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] { "cytanor.report.ReferenceHolder", "cytanor.report.ReferencedObject", "cytanor.report.parser.NodeParser", "java.io.Serializable", "java.lang.Cloneable" })]
	[Serializable]
	public class Group : java.lang.Object, ReferenceHolder, ReferencedObject, cytanor.report.parser.NodeParser, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface, ISerializable
	{
		// Java-style enum whose constant names are the XML element and attribute names a group
		// reads. valueOf turns a tag such as "SortType" into a constant, and that constant's
		// ordinal then indexes AttributeOrdinalMap.OrdinalIndexes to pick a switch case.
		[Serializable]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/solrivik/report/Group$GroupAttribute;>;")]
		public sealed class GroupAttribute : java.lang.Enum
		{
			/// <summary>
			/// Lists the same thirteen names with a Value suffix, in the same order as the
			/// constants, so each member's numeric value equals the matching constant's ordinal:
			/// DefaultAttributeValue is 0 and CustomizeGroupNameValue is 12.
			/// </summary>
			[Serializable]
			[global::IKVM.Attributes.HideFromJava]
			public enum __Enum
			{
				DefaultAttributeValue,
				ReferenceValue,
				GroupBySummaryValue,
				ValueRangeListValue,
				PropertyFormulaValue,
				SortTypeValue,
				HierarchicalGroupingValue,
				IndentationValue,
				RepeatGroupHeaderValue,
				RepeatGroupHeaderInFooterValue,
				KeepGroupTogetherValue,
				PrintSectionValue,
				CustomizeGroupNameValue
			}

			/// <summary>
			/// Ordinal 0, and the fallback that both readAttribute and parseElement start from.
			/// When valueOf rejects a tag the variable keeps this constant, and because
			/// AttributeOrdinalMap never maps it, its case number stays 0.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute DefaultAttribute;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute Reference;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute GroupBySummary;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute ValueRangeList;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute PropertyFormula;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute SortType;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute HierarchicalGrouping;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute Indentation;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute RepeatGroupHeader;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute RepeatGroupHeaderInFooter;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute KeepGroupTogether;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute PrintSection;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			internal static global::cytanor.report.Group.GroupAttribute CustomizeGroupName;

			/// <summary>
			/// Holds every constant in declaration order, so allValues[k].ordinal() is k. values()
			/// hands out clones of it, and AttributeOrdinalMap sizes its table from that length
			/// (13).
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			private static global::cytanor.report.Group.GroupAttribute[] allValues;

			/// <summary>
			/// Looks the name up among this enum's constants through java.lang.Enum.valueOf, using
			/// the class literal. The match is on the exact constant name, so "SortType" succeeds
			/// while any other spelling throws IllegalArgumentException, which both callers in this
			/// class catch so they can fall back to DefaultAttribute.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(1576)]
			public static global::cytanor.report.Group.GroupAttribute valueOf(string name)
			{
				return (global::cytanor.report.Group.GroupAttribute)java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.report.Group.GroupAttribute>.Value, name);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(1576)]
			public static global::cytanor.report.Group.GroupAttribute[] values()
			{
				// Returns a copy, so callers can't reorder the shared constant array.
				return (global::cytanor.report.Group.GroupAttribute[])global::cytanor.report.Group.GroupAttribute.allValues.Clone();
			}

			/// <summary>
			/// Private, so the static initializer is the only place instances are made. The name
			/// and ordinal go straight to java.lang.Enum, which returns them later from name() and
			/// ordinal().
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(1576)]
			[global::IKVM.Attributes.Signature("()V")]
			private GroupAttribute(string str, int i) : base(str, i)
			{
				global::System.GC.KeepAlive(this);
			}

			/// <summary>
			/// Creates the thirteen constants with ordinals 0 to 12, in the order of the fields
			/// above, and only then builds allValues, so the array holds no null entry.
			/// writeProperties uses these names: it writes GroupAttribute.SortType.name() as the
			/// element that readAttribute later resolves back with valueOf.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 4, 98, 113, 127, 34, 127, 18, 127, 20, 255, 4, 59 })]
			static GroupAttribute()
			{
				global::cytanor.report.Group.GroupAttribute.DefaultAttribute = new global::cytanor.report.Group.GroupAttribute("DefaultAttribute", 0);
				global::cytanor.report.Group.GroupAttribute.Reference = new global::cytanor.report.Group.GroupAttribute("Reference", 1);
				global::cytanor.report.Group.GroupAttribute.GroupBySummary = new global::cytanor.report.Group.GroupAttribute("GroupBySummary", 2);
				global::cytanor.report.Group.GroupAttribute.ValueRangeList = new global::cytanor.report.Group.GroupAttribute("ValueRangeList", 3);
				global::cytanor.report.Group.GroupAttribute.PropertyFormula = new global::cytanor.report.Group.GroupAttribute("PropertyFormula", 4);
				global::cytanor.report.Group.GroupAttribute.SortType = new global::cytanor.report.Group.GroupAttribute("SortType", 5);
				global::cytanor.report.Group.GroupAttribute.HierarchicalGrouping = new global::cytanor.report.Group.GroupAttribute("HierarchicalGrouping", 6);
				global::cytanor.report.Group.GroupAttribute.Indentation = new global::cytanor.report.Group.GroupAttribute("Indentation", 7);
				global::cytanor.report.Group.GroupAttribute.RepeatGroupHeader = new global::cytanor.report.Group.GroupAttribute("RepeatGroupHeader", 8);
				global::cytanor.report.Group.GroupAttribute.RepeatGroupHeaderInFooter = new global::cytanor.report.Group.GroupAttribute("RepeatGroupHeaderInFooter", 9);
				global::cytanor.report.Group.GroupAttribute.KeepGroupTogether = new global::cytanor.report.Group.GroupAttribute("KeepGroupTogether", 10);
				global::cytanor.report.Group.GroupAttribute.PrintSection = new global::cytanor.report.Group.GroupAttribute("PrintSection", 11);
				global::cytanor.report.Group.GroupAttribute.CustomizeGroupName = new global::cytanor.report.Group.GroupAttribute("CustomizeGroupName", 12);
				global::cytanor.report.Group.GroupAttribute.allValues = new global::cytanor.report.Group.GroupAttribute[]{global::cytanor.report.Group.GroupAttribute.DefaultAttribute, global::cytanor.report.Group.GroupAttribute.Reference, global::cytanor.report.Group.GroupAttribute.GroupBySummary, global::cytanor.report.Group.GroupAttribute.ValueRangeList, global::cytanor.report.Group.GroupAttribute.PropertyFormula, global::cytanor.report.Group.GroupAttribute.SortType, global::cytanor.report.Group.GroupAttribute.HierarchicalGrouping, global::cytanor.report.Group.GroupAttribute.Indentation, global::cytanor.report.Group.GroupAttribute.RepeatGroupHeader, global::cytanor.report.Group.GroupAttribute.RepeatGroupHeaderInFooter, global::cytanor.report.Group.GroupAttribute.KeepGroupTogether, global::cytanor.report.Group.GroupAttribute.PrintSection, global::cytanor.report.Group.GroupAttribute.CustomizeGroupName};
			}

			/// <summary>
			/// Each read-only property here returns the instance stored by the static initializer,
			/// giving public access to the internal static fields. Repeated reads return the same
			/// object, so constants can be compared by identity.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute DefaultAttributeValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.DefaultAttribute;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute ReferenceValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.Reference;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute GroupBySummaryValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.GroupBySummary;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute ValueRangeListValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.ValueRangeList;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute PropertyFormulaValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.PropertyFormula;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute SortTypeValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.SortType;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute HierarchicalGroupingValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.HierarchicalGrouping;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute IndentationValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.Indentation;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute RepeatGroupHeaderValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.RepeatGroupHeader;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute RepeatGroupHeaderInFooterValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.RepeatGroupHeaderInFooter;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute KeepGroupTogetherValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.KeepGroupTogether;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute PrintSectionValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.PrintSection;
				}
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Group.GroupAttribute CustomizeGroupNameValue
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return global::cytanor.report.Group.GroupAttribute.CustomizeGroupName;
				}
			}
		}

		// Translates a GroupAttribute ordinal into a dense case number for the switches in
		// parseElement and readAttribute. GroupBySummary (ordinal 2) maps to case 3,
		// ValueRangeList (3) to case 4 and PropertyFormula (4) to case 2, while the other mapped
		// constants keep their ordinal. A change here therefore needs the same change in both
		// switch statements.
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal class AttributeOrdinalMap : java.lang.Object
		{
			/// <summary>
			/// Indexed by ordinal. Each slot holds the case number 1 to 12 assigned below, or 0 for
			/// a constant that is never mapped.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static int[] OrdinalIndexes;

			[global::IKVM.Attributes.LineNumberTable(1462)]
			static AttributeOrdinalMap()
			{
				// The array covers every attribute; unmapped entries, DefaultAttribute among them,
				// stay 0 and fall through to default handling.
				global::cytanor.report.Group.AttributeOrdinalMap.OrdinalIndexes = new int[global::cytanor.report.Group.GroupAttribute.values().Length];
				// parseElement handles cases 1 to 4 directly: field references, property formulas,
				// the by-summary order and the specified order. Cases 5 to 12 reach readAttribute
				// through parseElement's default branch and are read from the element's value
				// attribute.
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.Reference, 1);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.PropertyFormula, 2);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.GroupBySummary, 3);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.ValueRangeList, 4);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.SortType, 5);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.HierarchicalGrouping, 6);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.Indentation, 7);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.RepeatGroupHeader, 8);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.RepeatGroupHeaderInFooter, 9);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.KeepGroupTogether, 10);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.PrintSection, 11);
				global::cytanor.report.Group.AttributeOrdinalMap.Map(global::cytanor.report.Group.GroupAttribute.CustomizeGroupName, 12);
			}

			/// <summary>
			/// Writes index into the slot for the constant's ordinal. Exceptions other than
			/// NoSuchFieldError are rethrown unchanged.
			/// </summary>
			private static void Map(global::cytanor.report.Group.GroupAttribute attribute, int index)
			{
				try
				{
					global::cytanor.report.Group.AttributeOrdinalMap.OrdinalIndexes[attribute.ordinal()] = index;
				}
				catch (global::System.Exception ex)
				{
					// A missing enum constant surfaces as NoSuchFieldError and is skipped, leaving
					// that slot 0.
					global::java.lang.NoSuchFieldError mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					// mapped is null when the exception is not a NoSuchFieldError, so the throw
					// statement rethrows the original exception with its stack.
					if (mapped == null)
					{
						throw;
					}
				}
			}
		}

		// Kind of area pair; getAreaPairName maps 24, 27, 30 and 33 to PageAreaPair,
		// ReportAreaPair, GroupAreaPair and DetailArea. Every constructor sets 30. Group-only
		// behaviour depends on it staying 30: the id attribute, the sort suffix in toString and
		// the check for a field at end of element.
		private int areaPairType;

		// Header and Footer may be null. Every use in this class checks for null first, and
		// writeAreaPair never writes the footer of a type 33 pair.
		internal global::cytanor.report.Area Header;

		internal global::cytanor.report.Area Footer;

		// Optional property formula (token 602) that overrides sortType when the sort direction is
		// evaluated. It is assigned only in setGroupDirectionFormula, which also clears
		// cachedSortDirection.
		private global::cytanor.report.FormulaField sortDirectionFormula;

		// Boxed result of the last evaluation of sortDirectionFormula. Null means it has not been
		// evaluated yet, and evaluateSortFormula fills it at most once per formula assignment.
		private global::java.lang.Integer cachedSortDirection;

		// Sort code as stored, before resolveSort. It can hold 16 or 17, and through setRawSort,
		// readAttribute or setAttributeValue any integer, so readers that need the effective
		// direction go through getSort or getSortDirection.
		private int sortType;

		// Codes 0 to 5 plus 16 and 17 are the values setSort accepts. setSpecifiedOrder sets 3 and
		// setBySummaryOrder sets 4, and toString labels 2 as "orig" and 5 as "realorig".
		public const int SORT_ASCENDING_ORDER = 0;

		public const int SORT_DESCENDING_ORDER = 1;

		public const int SORT_ORIGINAL_ORDER = 2;

		public const int SORT_SPECIFIED_ORDER = 3;

		public const int SORT_SUMMARY_ORDER = 4;

		public const int SORT_ORIGINAL_ORDER_2 = 5;

		public const int SORT_ASCENDING_ORDER_ALPHA_NUMERIC = 16;

		public const int SORT_DESCENDING_ORDER_ALPHA_NUMERIC = 17;

		// Created lazily by formatValue on the first date value, then reused for this group.
		private global::cytanor.report.rowsource.DateFormatter dateFormatter;

		// setHierarchicalGrouping keeps this consistent with parentField and indentation, clearing
		// both when grouping is turned off. readAttribute and setAttributeValue write it directly,
		// without that step.
		internal bool hierarchicalGrouping;

		internal int indentation;

		internal int[] ordinalIndexes;

		internal global::cytanor.report.Field parentField;

		internal bool repeatGroupHeader;

		internal bool repeatGroupHeaderWithinFooter;

		// An integer rather than a boolean, so file values can be any number; both readAttribute
		// and setAttributeValue store the literal "true" as -1.
		internal int keepGroupTogether;

		internal global::java.lang.Boolean cachedFlag;

		private global::cytanor.report.Field field;

		// Mirrors the grouped field: setField points it at the new field and copies the value
		// type, and cloneGroup gives each copy a fresh instance bound to that copy.
		internal global::cytanor.report.GroupField groupNameField;

		// Only one of the two orders is written: writeProperties writes the specified order only
		// while sortType is 3, and the by-summary order only while it is 4. Both references can
		// still be non-null at the same time.
		internal global::cytanor.report.SpecifiedOrder specifiedOrder;

		internal global::cytanor.report.BySummaryOrder bySummaryOrder;

		// Holds one of the PRINT_FOR_EACH_* or PRINT_ON_EACH_* codes. setSectionWillBePrinted
		// limits it to 0..11, while the field constructor and setField adjust it to the grouped
		// field's value type.
		private int sectionWillBePrinted;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.list.TypedValueMap defaultValues;

		// Interval codes: 0..7 are calendar periods and 8..11 are periods within a day. setField
		// moves a field of value type 10 to 10 (hour) when the code is below 8.
		// buildFilterExpression and formatValue pass the code on to compute period bounds and
		// labels.
		public const int PRINT_FOR_EACH_DAY = 0;

		public const int PRINT_FOR_EACH_WEEK = 1;

		public const int PRINT_FOR_EACH_TWO_WEEKS = 2;

		public const int PRINT_FOR_EACH_HALF_MONTH = 3;

		public const int PRINT_FOR_EACH_MONTH = 4;

		public const int PRINT_FOR_EACH_QUAURTER = 5;

		public const int PRINT_FOR_EACH_HALF_YEAR = 6;

		public const int PRINT_FOR_EACH_YEAR = 7;

		public const int PRINT_FOR_EACH_SECOND = 8;

		public const int PRINT_FOR_EACH_MINUTE = 9;

		public const int PRINT_FOR_EACH_HOUR = 10;

		public const int PRINT_FOR_EACH_AMPM = 11;

		// These change codes reuse the numbers 0..6 and are stored in the same
		// sectionWillBePrinted field as the interval codes, so the number alone does not tell
		// which set is meant.
		public const int PRINT_ON_EACH_CHANGE = 0;

		public const int PRINT_ON_EACH_CHANGE_TO_YES = 1;

		public const int PRINT_ON_EACH_CHANGE_TO_NO = 2;

		public const int PRINT_ALWAYS_IF_YES = 3;

		public const int PRINT_ALWAYS_IF_NO = 4;

		public const int PRINT_IF_NEXT_VALUE_IS_YES = 5;

		public const int PRINT_IF_NEXT_VALUE_IS_NO = 6;

		// 0 turns group name customisation off; any nonzero value makes setReferences and
		// setGroupNameFormula register the group name formula's references.
		// setCustomizeGroupNameField accepts only 0, 1 and 2.
		internal int customizeGroupNameField;

		public const int CUSTOMIZE_GROUP_NAME_FIELD_DISABLED = 0;

		public const int CUSTOMIZE_GROUP_NAME_FIELD_ENABLED = 1;

		public const int CUSTOMIZE_GROUP_NAME_FIELD_ENABLED_WITH_FM = 2;

		// Property formula stamped with token 270 by applyPropertyFormula. It is written to XML
		// whenever it is non-null, whether or not customisation is on.
		internal global::cytanor.report.FormulaField groupNameFormula;

		[global::IKVM.Attributes.Signature("Lcom/solrivik/report/bc<*>;")]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.ReportRendererBase renderer;

		// Records the holders that reference this group; the ReferencedObject methods near the end
		// delegate to it.
		private global::cytanor.report.ReferencedObjectTracker referencedObjectTracker;

		// Records the objects that this group's holder references. It is created with the holder
		// given to the constructor, and getReferencedObjects reads it when setGroupType turns
		// tracking off.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.ReferenceTracker referenceTracker;

		// The holder registered with fields and formulas: this group for the renderer-only
		// constructor, or the outside holder passed to the two-argument constructor. Every add and
		// remove call in this class uses this final field, so the holder removed is the one that
		// was added.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.report.ReferenceHolder referenceHolder;

		// Group kinds. Any nonzero kind on a group that is its own holder turns reference tracking
		// off, as isReferenceTrackingEnabled shows.
		public const int GROUP_TYPE_REPORT = 0;

		public const int GROUP_TYPE_CHART = 1;

		public const int GROUP_TYPE_CROSS_TAB = 2;

		private int groupType;

		[global::IKVM.Attributes.LineNumberTable(661)]
		public virtual int getCustomizeGroupNameField()
		{
			return this.customizeGroupNameField;
		}

		[global::IKVM.Attributes.LineNumberTable(968)]
		public virtual global::cytanor.report.GroupField getGroupNameField()
		{
			return this.groupNameField;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(696)]
		public virtual global::cytanor.report.FormulaField getGroupNameFormula()
		{
			// Property index 11 names the default slot for this formula; a null field yields the
			// default.
			return global::cytanor.report.PropertyConstants.setPropertyDefault(this.groupNameFormula, null, 11);
		}

		// Returns the stored code through resolveSort, without consulting the direction formula.
		// For example, a stored 16 on a field whose value type is not 11 reads as 0.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(408)]
		public virtual int getSort()
		{
			return this.resolveSort(this.sortType);
		}

		// Renames an alias everywhere this group can mention it: both areas, the specified order,
		// the grouped field when it is a formula, and the two property formulas. The by-summary
		// order and the parent field are not visited here. An exception from any step propagates
		// and leaves the later steps undone.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 154, 66, 105, 175, 105, 175, 105, 175, 118, 148, 105,
			143, 105, 145 })]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		internal virtual void changeAllAliases(string oldAlias, string newAlias, global::cytanor.report.Datasource dc)
		{
			if (this.Header != null)
			{
				this.Header.changeAllAliases(oldAlias, newAlias, dc);
			}
			if (this.Footer != null)
			{
				this.Footer.changeAllAliases(oldAlias, newAlias, dc);
			}
			if (this.specifiedOrder != null)
			{
				this.specifiedOrder.changeAllAliases(oldAlias, newAlias, dc);
			}
			if (this.field != null && this.field is global::cytanor.report.FormulaField)
			{
				((global::cytanor.report.FormulaField)this.field).RenameInFormula(oldAlias, newAlias, dc);
			}
			if (this.sortDirectionFormula != null)
			{
				this.sortDirectionFormula.RenameInFormula(oldAlias, newAlias, dc);
			}
			if (this.groupNameFormula != null)
			{
				this.groupNameFormula.RenameInFormula(oldAlias, newAlias, dc);
			}
		}

		// Checks by reference identity whether the renderer's group array contains this group.
		// Unlike indexOf, it scans from slot 0 in every report, and it calls GetGroups() on each
		// pass.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 148, 66, 114, 113, 3, 231, 69 })]
		internal virtual bool isRegistered()
		{
			int i;
			for (i = 0; i < this.renderer.GetGroups().Length; i++)
			{
				if (this.renderer.GetGroups()[i] == this)
				{
					return true;
				}
			}
			return false;
		}

		// Routes a parsed formula by its property token: 270 becomes the group name formula, 602
		// the sort direction formula, and any other token is ignored. A ReportException from the
		// direction setter is swallowed. sortDirectionFormula then keeps its old value, although
		// the setter has already reset and detached that old formula.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 132, 98, 159, 1, 104, 163, 186, 3, 162,
			131, 130 })]
		internal virtual void assignFormula(global::cytanor.report.FormulaField ff)
		{
			int num = ff.propertyToken;
			if (num == 270)
			{
				this.setGroupNameFormula(ff);
			}
			else if (num == 602)
			{
				try
				{
					this.setGroupDirectionFormula(ff);
				}
				catch (global::cytanor.report.ReportException)
				{
				}
			}
		}

		// Writes this pair as XML. Wrapped output is an AreaPair element with a type attribute
		// from getAreaPairName, plus an id for groups. Inside it come the properties, then the
		// header and footer areas one level deeper, and the closing tag at the original indent.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 240, 129, 67, 136, 103, 104, 108, 108, 114,
			107, 151, 172, 254, 70, 227, 59, 162, 127, 16, 231, 69, 105, 176, 115, 176,
			159, 34, 138 })]
		internal virtual void writeAreaPair(global::java.io.PrintWriter pw, int i, bool wrapped)
		{
			// Wrapped output writes a full AreaPair element with its header and footer; unwrapped
			// output writes only the property lines at the given indent.
			int num = (wrapped ? 1 : 0);
			string indent = global::cytanor.report.BaseUtils.getIndent(i);
			if (num != 0)
			{
				pw.print(indent);
				pw.print("<");
				pw.print("AreaPair");
				global::cytanor.report.XmlHelper.AppendAttribute(pw, "type", this.getAreaPairName());
				if (this.getAreaPairType() == 30)
				{
					// Only group area pairs carry an id, which is the group's position from
					// indexOf.
					global::cytanor.report.XmlHelper.AppendAttribute(pw, "id", global::cytanor.report.XmlHelper.IntToString(this.indexOf()));
				}
				pw.print(">\n");
				try
				{
					// Property errors are logged, and the areas are still written so the element
					// stays complete.
					this.writeProperties(pw, i + 1, num != 0);
				}
				catch (global::java.lang.IllegalArgumentException ex)
				{
					// The warning names the area pair type, for example "issues saving group
					// properties for #30...", and the stack trace is printed separately.
					global::cytanor.report.BaseUtils.warning(new global::java.lang.StringBuilder()
						.append("issues saving group properties for #")
						.append(this.getAreaPairType())
						.append("...")
						.toString());
					global::cytanor.report.BaseUtils.printStackTrace(ex);
				}
				if (this.Header != null)
				{
					// Areas nest one level inside AreaPair, at the same depth as the
					// AreaPairProperties element that writeProperties writes.
					this.Header.WriteXml(pw, i + 1);
				}
				// Area pair type 33 (DetailArea) writes no footer.
				if (this.Footer != null && this.getAreaPairType() != 33)
				{
					this.Footer.WriteXml(pw, i + 1);
				}
				pw.print(new global::java.lang.StringBuilder().append(indent).append("<").append("/").append("AreaPair").append(">\n")
					.toString());
			}
			else
			{
				// Unwrapped output keeps the caller's indent, because writeProperties adds a level
				// only when asAreaPair is true. No IllegalArgumentException is caught on this
				// path.
				this.writeProperties(pw, i, num != 0);
			}
		}

		// Picks the initial print interval from the database field's value type before setField
		// runs, so setField's own adjustment starts from that value. dbField must be non-null,
		// because its value type is read before setField's null check. For other value types the
		// interval keeps its default of 0.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/Field;Lcom/solrivik/report/bc<*>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 90, 66, 106, 107, 107, 117, 136, 106 })]
		internal Group(global::cytanor.report.Field dbField, global::cytanor.report.ReportRendererBase renderer)
			: this(renderer)
		{
			// Date-time fields (type 10) default to printing for each hour (10); types 9 and 15
			// default to each day (0).
			if (dbField.getValueType() == 10)
			{
				this.sectionWillBePrinted = 10;
			}
			else if (dbField.getValueType() == 9 || dbField.getValueType() == 15)
			{
				this.sectionWillBePrinted = 0;
			}
			this.setField(dbField);
		}

		// Stores the code without setSort's range check and without touching the attached orders;
		// resolveSort later turns out-of-range values into a direction.
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 62, 130, 104 })]
		internal virtual void setRawSort(int i)
		{
			this.sortType = i;
		}

		// Finalizes the sections of the header, then of the footer, skipping an area that is
		// absent. A ReportException from the header means the footer is not finalized.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 46, 162, 104, 100, 135, 104, 100, 137 })]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		internal virtual void refreshAreas()
		{
			global::cytanor.report.Area area;
			if ((area = this.getHeader()) != null)
			{
				area.FinalizeSections();
			}
			global::cytanor.report.Area area2;
			if ((area2 = this.getFooter()) != null)
			{
				area2.FinalizeSections();
			}
		}

		[global::IKVM.Attributes.LineNumberTable(433)]
		public virtual global::cytanor.report.Field getField()
		{
			return this.field;
		}

		// Lists the objects recorded by referenceTracker. setGroupType walks this list to detach
		// the holder when tracking is turned off.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1217)]
		public global::cytanor.report.ReferencedObject[] getReferencedObjects()
		{
			return this.referenceTracker.getReferencedObjects();
		}

		[global::IKVM.Attributes.LineNumberTable(1440)]
		internal virtual int getAreaPairType()
		{
			return this.areaPairType;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 161, 66, 99, 110, 131, 114, 113, 5, 231,
			69 })]
		public virtual int indexOf()
		{
			// Worked example: in a main report whose groups are [g0, gA, gB], num is 1, the scan
			// starts at gA, and gB returns 2 - 1 = 1. When IsMainReport is false, the same array
			// gives gB the index 2.
			int num = 0;
			if (this.renderer.IsMainReport())
			{
				num = 1;
			}
			int j;
			// In a main report slot 0 is skipped, so the first real group gets index 0. A group
			// that is not found also reports 0.
			for (j = num; j < this.renderer.GetGroups().Length; j++)
			{
				if (this.renderer.GetGroups()[j] == this)
				{
					return j - num;
				}
			}
			return 0;
		}

		// Undoes setReferences in the same order. It clears referenceTracker, detaches
		// referenceHolder from the grouped field, the group name formula, the parent field and the
		// summary fields, and lets nested formulas and both areas reset their own references.
		// Callers pair it with setReferences around a change, as setBySummaryOrder and
		// setSpecifiedOrder do.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 83, 162, 105, 162, 140, 105, 110, 145, 146, 105, 114, 140, 105, 146, 104,
			100, 108, 45, 199, 104, 100, 108, 51, 199, 105, 101, 168, 105, 172, 105, 142
		})]
		public virtual void resetReferences()
		{
			// With tracking off nothing is touched, matching setReferences, which then registers
			// nothing either.
			if (!this.isReferenceTrackingEnabled())
			{
				return;
			}
			this.referenceTracker.resetReferences();
			if (this.field != null)
			{
				if (this.field is global::cytanor.report.FormulaField)
				{
					((global::cytanor.report.FormulaField)this.field).resetReferences();
				}
				// Only the holder link is removed here. The field keeps its back link to this
				// group, which setField clears when the field is replaced.
				this.field.removeReferenceHolder(this.referenceHolder);
			}
			if (this.groupNameFormula != null)
			{
				this.groupNameFormula.removeReferenceHolder(this.referenceHolder);
				this.groupNameFormula.resetReferences();
			}
			if (this.parentField != null)
			{
				this.parentField.removeReferenceHolder(this.referenceHolder);
			}
			global::cytanor.report.SpecifiedOrder specifiedOrder;
			if ((specifiedOrder = this.getSpecifiedOrder()) != null)
			{
				int j;
				for (j = 0; j < specifiedOrder.getCount(); j++)
				{
					// Specified order formulas only reset their own references. setReferences
					// never adds this group as their holder, so there is no holder to remove.
					specifiedOrder.getFormulaField(j).resetReferences();
				}
			}
			global::cytanor.report.BySummaryOrder bySummaryOrder;
			if ((bySummaryOrder = this.getBySummaryOrder()) != null)
			{
				int k;
				for (k = 0; k < bySummaryOrder.getSummaryFieldCount(); k++)
				{
					// Uses the order attached now, so this has to run before bySummaryOrder is
					// replaced; setBySummaryOrder calls resetReferences first for that reason.
					bySummaryOrder.getSummaryField(k).removeReferenceHolder(this.referenceHolder);
				}
			}
			global::cytanor.report.FormulaField groupDirectionFormula;
			// Uses the getter rather than the field, so any default that getGroupDirectionFormula
			// supplies when the field is null is reset as well.
			if ((groupDirectionFormula = this.getGroupDirectionFormula()) != null)
			{
				groupDirectionFormula.resetReferences();
			}
			if (this.Header != null)
			{
				this.Header.resetReferences();
			}
			if (this.Footer != null)
			{
				this.Footer.resetReferences();
			}
		}

		// Registers referenceHolder with the grouped field, the group name formula while
		// customisation is on, the parent field and each summary field of the by-summary order. It
		// also asks nested formulas and both areas to register their own references. It is the
		// second half of the reset/set pair that the setters in this class use.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 70, 66, 105, 130, 105, 110, 145, 146, 201, 105, 108, 178, 105, 146, 104,
			100, 108, 45, 199, 104, 100, 108, 51, 199, 105, 101, 168, 105, 172, 105, 142
		})]
		public virtual void setReferences()
		{
			if (!this.isReferenceTrackingEnabled())
			{
				return;
			}
			if (this.field != null)
			{
				if (this.field is global::cytanor.report.FormulaField)
				{
					((global::cytanor.report.FormulaField)this.field).setReferences();
				}
				// The formula sets its own references before the field gains this holder.
				this.field.addReferenceHolder(this.referenceHolder);
			}
			// The group name formula is only registered while customisation is on; resetReferences
			// removes it unconditionally.
			if (this.groupNameFormula != null && this.customizeGroupNameField != 0)
			{
				this.groupNameFormula.setReferences();
				this.groupNameFormula.addReferenceHolder(this.referenceHolder);
			}
			if (this.parentField != null)
			{
				this.parentField.addReferenceHolder(this.referenceHolder);
			}
			global::cytanor.report.SpecifiedOrder specifiedOrder;
			if ((specifiedOrder = this.getSpecifiedOrder()) != null)
			{
				int j;
				for (j = 0; j < specifiedOrder.getCount(); j++)
				{
					specifiedOrder.getFormulaField(j).setReferences();
				}
			}
			global::cytanor.report.BySummaryOrder bySummaryOrder;
			if ((bySummaryOrder = this.getBySummaryOrder()) != null)
			{
				int k;
				for (k = 0; k < bySummaryOrder.getSummaryFieldCount(); k++)
				{
					bySummaryOrder.getSummaryField(k).addReferenceHolder(this.referenceHolder);
				}
			}
			global::cytanor.report.FormulaField groupDirectionFormula;
			if ((groupDirectionFormula = this.getGroupDirectionFormula()) != null)
			{
				groupDirectionFormula.setReferences();
			}
			if (this.Header != null)
			{
				this.Header.setReferences();
			}
			if (this.Footer != null)
			{
				this.Footer.setReferences();
			}
		}

		[global::IKVM.Attributes.LineNumberTable(290)]
		public virtual global::cytanor.report.Area getFooter()
		{
			return this.Footer;
		}

		[global::IKVM.Attributes.LineNumberTable(278)]
		public virtual global::cytanor.report.Area getHeader()
		{
			return this.Header;
		}

		[global::IKVM.Attributes.LineNumberTable(813)]
		public virtual bool getHierarchicalGrouping()
		{
			return this.hierarchicalGrouping;
		}

		[global::IKVM.Attributes.LineNumberTable(617)]
		public virtual int getSectionWillBePrinted()
		{
			return this.sectionWillBePrinted;
		}

		// Makes the group its own reference holder, so its referenceTracker is owned by itself.
		// groupType 0 keeps tracking on, and the area pair type starts at 30 (group). The grouped
		// field, the areas and the orders start unset; the field constructor chains here and then
		// calls setField.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/bc<*>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 94, 130, 233, 159, 138, 232, 69, 232, 75, 236, 160, 81, 237, 164, 177,
			232, 155, 101, 104, 104, 109, 107
		})]
		internal Group(global::cytanor.report.ReportRendererBase renderer)
		{
			this.parentField = null;
			this.cachedFlag = null;
			this.defaultValues = new global::cytanor.report.list.TypedValueMap();
			this.referencedObjectTracker = new global::cytanor.report.ReferencedObjectTracker(this);
			this.groupType = 0;
			this.renderer = renderer;
			this.referenceHolder = this;
			this.referenceTracker = new global::cytanor.report.ReferenceTracker(this);
			this.setAreaPairType(30);
		}

		// Applies one parsed reference property, where f1 is the parsed value and f2 a fallback
		// used when fallback is true. It returns false only when the fallback was applied, which
		// happens for tokens 214 and 269. Unknown tokens change nothing and return true, and a
		// rejected sort direction formula (602) is swallowed.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 178, 161, 68, 159, 35, 103, 104, 131, 104, 163, 104, 134, 109, 163, 191,
			0, 3, 162, 131, 100, 109, 131, 109, 163
		})]
		internal virtual bool assignProperty(int i, global::cytanor.report.Field f1, global::cytanor.report.Field f2, bool fallback)
		{
			int num = (fallback ? 1 : 0);
			switch (i)
			{
			// For the field property a null value with fallback keeps f2 without going through
			// setField; the false result means the fallback was used.
			case 214:
				if (f1 != null || num == 0)
				{
					this.setField(f1);
					return true;
				}
				this.field = f2;
				return false;
			case 262:
				// Stored directly, without setHierarchicalGrouping's class check or holder
				// registration.
				this.parentField = f1;
				break;
			// Unlike 214, the fallback wins here even when f1 is non-null, and no reference or
			// refresh bookkeeping runs. A value that is not a GroupField fails the cast.
			case 269:
				if (num != 0)
				{
					this.groupNameField = (global::cytanor.report.GroupField)f2;
					return false;
				}
				this.groupNameField = (global::cytanor.report.GroupField)f1;
				return true;
			case 270:
				this.setGroupNameFormula((global::cytanor.report.FormulaField)f1);
				break;
			case 602:
				try
				{
					this.setGroupDirectionFormula((global::cytanor.report.FormulaField)f1);
				}
				catch (global::cytanor.report.ReportException)
				{
				}
				break;
			}
			return true;
		}

		// Writes the field as "{" + ref name + "}", the same brace form that setGroupNameDbField
		// puts into its formula; a field whose ref name is X becomes {X}.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 195, 130, 106, 110, 106 })]
		private void appendFieldReference(global::cytanor.report.Field f, global::java.lang.StringBuilder sb)
		{
			sb.append('{');
			sb.append(f.getRefName());
			sb.append('}');
		}

		// Validates a property formula and stamps it in place, returning the same object. A null
		// formula passes through as null so setters can clear a property, a formula whose type is
		// not 3 is rejected, and on success name and propertyToken are overwritten. Example: a
		// formula stamped 602 and passed with 270 throws, while one stamped 270 or 0 is accepted.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 139, 162, 100, 131, 106, 223, 22, 114, 118, 255, 6, 69, 100, 177, 104,
			136
		})]
		internal virtual global::cytanor.report.FormulaField applyPropertyFormula(global::cytanor.report.FormulaField ff, int i, string str)
		{
			if (ff == null)
			{
				return null;
			}
			if (ff.getFormulaType() != 3)
			{
				string text2 = new global::java.lang.StringBuilder()
					.append("A property formula field is required here, but ")
					.append(ff.getFormulaType())
					.append(" found.").toString();
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			// A formula stamped with token 0 can be claimed by any property; once stamped it can't
			// be reused for another.
			if (ff.propertyToken != i && ff.propertyToken != 0)
			{
				string text3 = new global::java.lang.StringBuilder()
					.append("property formula has been already used for property '")
					.append(global::cytanor.report.PropertyConstants.propertyTypeToString(ff.propertyToken))
					.append("'").toString();
				throw new global::java.lang.IllegalArgumentException(text3);
			}
			if (str == null)
			{
				string text4 = "A name is required for a formula field.";
				throw new global::java.lang.IllegalArgumentException(text4);
			}
			ff.name = str;
			ff.propertyToken = i;
			return ff;
		}

		// Collects the non-default properties in a StringBuilder first, so the wrapped form can
		// skip the AreaPairProperties element when nothing was collected. The indent string is
		// taken before i is incremented. Called from writeAreaPair with i + 1, the element tags
		// sit at i + 1 and the properties at i + 2 relative to the AreaPair tag.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 229, 161, 67, 104, 100, 134, 135, 121, 157, 121, 157, 121, 157, 121, 157, 121, 157, 121, 189, 105, 179,
			113, 179, 121, 157, 121, 189, 114, 174, 114, 174, 100, 105, 179, 105, 147, 105, 179, 135, 109, 127, 22, 109,
			255, 34, 69, 106, 175 })]
		internal virtual void writeProperties(global::java.io.PrintWriter pw, int i, bool asAreaPair)
		{
			int num = (asAreaPair ? 1 : 0);
			string indent = global::cytanor.report.BaseUtils.getIndent(i);
			if (num != 0)
			{
				i++;
			}
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			// Each setting is written only when it differs from its registered default, keeping
			// the XML minimal.
			if (!this.defaultValues.MatchesInt(205, this.sortType))
			{
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, global::cytanor.report.Group.GroupAttribute.SortType.name(), global::cytanor.report.XmlHelper.IntToString(this.sortType));
			}
			if (!this.defaultValues.MatchesBool(264, this.repeatGroupHeader))
			{
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, global::cytanor.report.Group.GroupAttribute.RepeatGroupHeader.name(), global::cytanor.report.XmlHelper.BoolToString(this.repeatGroupHeader));
			}
			if (!this.defaultValues.MatchesBool(5264, this.repeatGroupHeaderWithinFooter))
			{
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, global::cytanor.report.Group.GroupAttribute.RepeatGroupHeaderInFooter.name(), global::cytanor.report.XmlHelper.BoolToString(this.repeatGroupHeaderWithinFooter));
			}
			if (!this.defaultValues.MatchesInt(265, this.keepGroupTogether))
			{
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, global::cytanor.report.Group.GroupAttribute.KeepGroupTogether.name(), global::cytanor.report.XmlHelper.IntToString(this.keepGroupTogether));
			}
			if (!this.defaultValues.MatchesInt(267, this.sectionWillBePrinted))
			{
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, global::cytanor.report.Group.GroupAttribute.PrintSection.name(), global::cytanor.report.XmlHelper.IntToString(this.sectionWillBePrinted));
			}
			if (!this.defaultValues.MatchesInt(268, this.customizeGroupNameField))
			{
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, global::cytanor.report.Group.GroupAttribute.CustomizeGroupName.name(), global::cytanor.report.XmlHelper.IntToString(this.customizeGroupNameField));
			}
			if (this.field != null)
			{
				// The field reference is labelled "id" and the parent "parent group", the two
				// reference names that parseElement recognises when reading.
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, this.field, "id");
			}
			// The parent is written only while hierarchical grouping is on, so a stale parent is
			// not saved.
			if (this.hierarchicalGrouping && this.parentField != null)
			{
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, this.parentField, "parent group");
			}
			if (!this.defaultValues.MatchesBool(260, this.hierarchicalGrouping))
			{
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, global::cytanor.report.Group.GroupAttribute.HierarchicalGrouping.name(), global::cytanor.report.XmlHelper.BoolToString(this.hierarchicalGrouping));
			}
			if (!this.defaultValues.MatchesInt(261, this.indentation))
			{
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, global::cytanor.report.Group.GroupAttribute.Indentation.name(), global::cytanor.report.XmlHelper.IntToString(this.indentation));
			}
			// Order details are written only when they match the active sort type: specified for
			// 3, by summary for 4.
			if (this.sortType == 3 && this.specifiedOrder != null)
			{
				this.specifiedOrder.WriteXml(stringBuilder, i);
			}
			if (this.sortType == 4 && this.bySummaryOrder != null)
			{
				this.bySummaryOrder.WriteXml(stringBuilder, i);
			}
			// The group name field reference is written only in the wrapped form.
			if (num != 0 && this.groupNameField != null)
			{
				global::cytanor.report.XmlHelper.AppendProperty(stringBuilder, i, this.groupNameField, "group name");
			}
			if (this.groupNameFormula != null)
			{
				// Both property formulas are written whenever they are set, regardless of
				// customizeGroupNameField and of the sort type written above.
				this.groupNameFormula.WriteXml(stringBuilder, i, "group name formula");
			}
			if (this.sortDirectionFormula != null)
			{
				this.sortDirectionFormula.WriteXml(stringBuilder, i, "SortDirectionFormula");
			}
			if (num != 0)
			{
				// An empty property set writes no AreaPairProperties element at all.
				if (stringBuilder.length() > 0)
				{
					pw.print(new global::java.lang.StringBuilder().append(indent).append("<").append("AreaPairProperties").append(">\n")
						.toString());
					pw.print(stringBuilder.toString());
					pw.print(new global::java.lang.StringBuilder().append(indent).append("<").append("/").append("AreaPairProperties").append(">\n")
						.toString());
					return;
				}
			}
			else if (stringBuilder.length() > 0)
			{
				// Unwrapped output writes the properties straight to pw, with no enclosing
				// element.
				pw.print(stringBuilder.toString());
			}
		}

		// Not validated. An unlisted value prints as "Unknown" in getAreaPairName and as the bare
		// number in toString, and any value other than 30 turns off the group-only behaviour.
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 41, 98, 104 })]
		internal virtual void setAreaPairType(int i)
		{
			this.areaPairType = i;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 136, 66, 101, 131, 120, 139 })]
		private int resolveSort(int i)
		{
			// Values 0..5 are direct sort types and pass through unchanged.
			if (i <= 5)
			{
				return i;
			}
			if (this.field != null)
			{
				// Alphanumeric sorts (16, 17) apply only to value type 11; for any other type they
				// fall back to plain ascending (16 -> 0) or descending (17 -> 1). With no field,
				// 16 or 17 is returned as is.
				if (this.field.getValueType() != 11)
				{
					int num;
					// Any value above 5 other than 16 ends up here. A raw 7 stored by setRawSort
					// therefore reads as 1 (descending) on such a field, but stays 7 when there is
					// no field or the value type is 11.
					if (i == 16)
					{
						num = 0;
					}
					else
					{
						num = 1;
					}
					return num;
				}
			}
			return i;
		}

		// Reads one simple property element from its value attribute; an element without a value
		// attribute is ignored. Parse failures such as NumberFormatException are thrown to
		// parseElement, whose default branch swallows them, so a malformed number leaves the
		// previous value in place.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 0, 66, 109, 100, 130, 135, 186, 3, 162, 159, 26, 105, 146, 136, 134, 114, 134, 109, 134,
			114, 134, 114, 166, 159, 18, 35, 131, 131, 109, 131, 173 })]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		private void readAttribute(string str, global::org.xml.sax.Attributes attributes)
		{
			string value = attributes.getValue("value");
			if (value == null)
			{
				return;
			}
			// Starts from DefaultAttribute, so an unknown name still yields a valid ordinal for
			// the lookup below.
			global::cytanor.report.Group.GroupAttribute attribute = global::cytanor.report.Group.GroupAttribute.DefaultAttribute;
			try
			{
				attribute = global::cytanor.report.Group.GroupAttribute.valueOf(str);
			}
			catch (global::java.lang.IllegalArgumentException)
			{
			}
			// The ordinal is routed through AttributeOrdinalMap, so an unrecognised name falls
			// back to DefaultAttribute, whose slot is never mapped and stays 0; no case matches
			// and the element is ignored.
			switch (global::cytanor.report.Group.AttributeOrdinalMap.OrdinalIndexes[attribute.ordinal()])
			{
			// When a by-summary order is already attached, the stored sort type is forced to 4 and
			// the file value is ignored, so sort type and summary order cannot disagree after
			// parsing.
			case 5:
				if (this.bySummaryOrder == null)
				{
					this.sortType = global::java.lang.Integer.parseInt(value);
				}
				else
				{
					this.sortType = 4;
				}
				break;
			case 6:
				// Boolean.valueOf is true only for "true" in any letter case; any other text,
				// including "1" or "yes", reads as false.
				this.hierarchicalGrouping = global::java.lang.Boolean.valueOf(value).booleanValue();
				break;
			case 7:
				// Unlike setIndentation, this does not reject negative values.
				this.indentation = global::java.lang.Integer.parseInt(value);
				break;
			case 8:
				this.repeatGroupHeader = global::java.lang.Boolean.valueOf(value).booleanValue();
				break;
			case 9:
				this.repeatGroupHeaderWithinFooter = global::java.lang.Boolean.valueOf(value).booleanValue();
				break;
			case 10:
				try
				{
					// The literal "true" maps to -1 so boolean-valued files still load; any other
					// non-numeric text leaves the previous value unchanged instead of failing the
					// parse.
					this.keepGroupTogether = (!global::java.lang.String.instancehelper_equals("true", value) ? global::java.lang.Integer.parseInt(value) : (-1));
				}
				catch (global::java.lang.NumberFormatException)
				{
				}
				break;
			case 11:
				// This goes through the range-checked setter, so values outside 0..11 throw here
				// instead of being stored silently.
				this.setSectionWillBePrinted(global::java.lang.Integer.parseInt(value));
				break;
			case 12:
				// Unlike setCustomizeGroupNameField, this stores the value without validation and
				// without re-registering references on the group name formula.
				this.customizeGroupNameField = global::java.lang.Integer.parseInt(value);
				break;
			}
		}

		[global::IKVM.Attributes.LineNumberTable(1126)]
		public virtual global::cytanor.report.BySummaryOrder getBySummaryOrder()
		{
			return this.bySummaryOrder;
		}

		// Returns the direction formula, or the default for property slot 6 when none is set;
		// getGroupNameFormula does the same lookup with slot 11. resetReferences and setReferences
		// go through this getter.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(365)]
		public virtual global::cytanor.report.FormulaField getGroupDirectionFormula()
		{
			return global::cytanor.report.PropertyConstants.setPropertyDefault(this.sortDirectionFormula, null, 6);
		}

		[global::IKVM.Attributes.LineNumberTable(1091)]
		public virtual global::cytanor.report.SpecifiedOrder getSpecifiedOrder()
		{
			return this.specifiedOrder;
		}

		// The caller must make sure sortDirectionFormula is non-null, as getSortDirection and
		// appendSortSuffix do. The result is 0, 1, 2, 5 or the stored sortType. For example, a
		// formula returning 1 gives 1, while one returning 4 logs an error and yields sortType.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 49, 130, 140, 223, 32, 227, 61, 98, 127, 6, 151, 105, 127, 16, 151,
			127, 12, 127, 12, 58, 166, 183
		})]
		internal virtual int evaluateSortFormula()
		{
			// The evaluated direction is cached until setGroupDirectionFormula clears it; the
			// formula runs at most once per assignment.
			if (this.cachedSortDirection == null)
			{
				try
				{
					// The cached value, still null here, is passed as the evaluation argument.
					this.cachedSortDirection = global::java.lang.Integer.valueOf(((global::java.lang.Number)this.sortDirectionFormula.EvaluateForField(null, this.cachedSortDirection))
						.intValue());
				}
				catch (global::System.Exception ex)
				{
					global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					global::cytanor.report.BaseUtils.error(new global::java.lang.StringBuilder().append("Wrong Sort Direction Formula for Group: ").append(this.getField())
						.toString());
					// A failing formula falls back to the stored sort type, so sorting goes on
					// with the static setting.
					this.cachedSortDirection = global::java.lang.Integer.valueOf(this.sortType);
				}
				if (this.cachedSortDirection == null)
				{
					global::cytanor.report.BaseUtils.error(new global::java.lang.StringBuilder().append("Sort Direction Formula from Group: ")
						.append(this.getField())
						.append(" returns null.")
						.toString());
					this.cachedSortDirection = global::java.lang.Integer.valueOf(this.sortType);
				}
				// Only 0, 1, 2 and 5 are accepted from the formula; anything else, for example 3,
				// is replaced by the stored sort type.
				if (this.cachedSortDirection.intValue() < 0 || this.cachedSortDirection.intValue() > 2)
				{
					if (this.cachedSortDirection.intValue() != 5)
					{
						global::cytanor.report.BaseUtils.error(new global::java.lang.StringBuilder().append("Wrong value: ")
							.append(this.cachedSortDirection.intValue())
							.append(" of Sort Direction Formula from Group: ")
							.append(this.getField())
							.append(". Allowed values see Group.setGroupDirectionFormula.")
							.toString());
						this.cachedSortDirection = global::java.lang.Integer.valueOf(this.sortType);
					}
				}
			}
			return this.cachedSortDirection.intValue();
		}

		// For example, 24 gives "PageAreaPair", 33 gives "DetailArea", and an unlisted type such
		// as 31 gives "Unknown". writeAreaPair writes this string as the type attribute.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 169, 130, 159, 26, 135, 135, 135, 135 })]
		internal virtual string getAreaPairName()
		{
			int num = this.getAreaPairType();
			if (num == 24)
			{
				return "PageAreaPair";
			}
			if (num == 27)
			{
				return "ReportAreaPair";
			}
			if (num != 30)
			{
				if (num == 33)
				{
					return "DetailArea";
				}
			}
			else
			{
				return "GroupAreaPair";
			}
			return "Unknown";
		}

		[global::IKVM.Attributes.LineNumberTable(1251)]
		private bool isReferenceTrackingEnabled()
		{
			// Tracking is off only for non-report group types (chart, cross-tab) that hold their
			// own references; a group built with a separate holder always tracks.
			return ((this.groupType != 0 && this.referenceHolder == this) ? 0 : 1) != 0;
		}

		// Needs a non-null field, because it reads the field's value type first.
		// buildFilterExpression and formatValue use the answer to choose between period handling
		// and plain value handling.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 208, 66, 109, 101, 159, 42 })]
		internal virtual bool isDate()
		{
			int valueType = this.field.getValueType();
			// -1 means an unknown type; it is logged and then treated as not a date.
			if (valueType == -1)
			{
				global::cytanor.report.BaseUtils.error(new global::java.lang.StringBuilder().append("The value type of field ")
					.append(this.field.paramString())
					.append(" in group ")
					.append(this.indexOf())
					.append(" is unknown")
					.toString());
			}
			// Types 9, 15 and 10 count as dates, the same types the constructor and setField treat
			// as date-based.
			if (valueType != 9 && valueType != 15 && valueType != 10)
			{
				return false;
			}
			return true;
		}

		// Attaching an order forces sort 4 through setSort, gives the order the renderer's data
		// source, and links the order back to this group. A specified order that is already
		// attached stays attached but is no longer written, because writeProperties writes it only
		// while sortType is 3.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 114, 66, 103, 104, 100, 104, 119, 143, 136, 105
		})]
		public virtual void setBySummaryOrder(global::cytanor.report.BySummaryOrder order)
		{
			// References are cleared before the order changes and rebuilt afterwards so that
			// summary fields of the old order lose this holder and those of the new order gain it.
			this.resetReferences();
			this.bySummaryOrder = order;
			if (order != null)
			{
				this.setSort(4);
				this.bySummaryOrder.SetRowSource(this.renderer.GetDataSource());
				this.bySummaryOrder.setGroup(this);
			}
			else
			{
				// Removing the order sets the sort back to ascending (0).
				this.sortType = 0;
			}
			this.setReferences();
		}

		// Replaces the grouped field. It rejects null, and warns about formulas that
		// GetWhilePrintingError objects to without rejecting them. It moves holder registration
		// from the old field to the new one, adapts the print interval and keeps the group name
		// field in step. Finally it links the field back to this group and asks for a refresh of
		// the group name field.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 32, 130, 100, 177, 105, 114, 100, 167, 113,
			114, 141, 104, 113, 146, 109, 111, 107, 111, 232, 69, 119, 109, 146, 109, 105,
			149 })]
		public virtual void setField(global::cytanor.report.Field newField)
		{
			if (newField == null)
			{
				// A null argument is rejected before any state changes.
				string text = "Group.setField null is not a valid field";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			if (newField is global::cytanor.report.FormulaField)
			{
				string text2;
				if ((text2 = global::cytanor.report.ReportRuntimeSupport.GetWhilePrintingError((global::cytanor.report.FormulaField)newField, "group")) != null)
				{
					global::cytanor.report.BaseUtils.warning(text2);
				}
			}
			// The old field is detached from this group before the swap, so a field never stays
			// registered with a group that no longer uses it.
			if (this.field != null && this.isReferenceTrackingEnabled())
			{
				this.field.removeReferenceHolder(this.referenceHolder);
				// The old field also loses its back link, so it no longer points at this group.
				this.field.setGroup(null);
			}
			this.field = newField;
			if (this.field != null && this.isReferenceTrackingEnabled())
			{
				this.field.addReferenceHolder(this.referenceHolder);
			}
			// A null argument is rejected above, so the field is non-null here.
			int num = this.field.getValueType();
			// Value type 10 moves to a print interval in the 8..11 range, where 10 is the default;
			// value type 9 drops back to 0 if it held one of those intervals.
			if (num == 10 && this.sectionWillBePrinted < 8)
			{
				// Example: a group printing for each month (4) whose new field has value type 10
				// switches to each hour (10), while one already on 9 (minute) keeps it. Value type
				// 15 is left alone here, although the field constructor treats it like 9.
				this.sectionWillBePrinted = 10;
			}
			else if (num == 9 && this.sectionWillBePrinted >= 8)
			{
				this.sectionWillBePrinted = 0;
			}
			// The group name field follows the group's field and takes over its value type.
			if (this.groupNameField != null && this.groupNameField.getField() != newField)
			{
				this.groupNameField.setField(newField);
				this.groupNameField.valueType = newField.valueType;
			}
			// Runs after the group name field is updated and, unlike the holder link, also runs
			// when tracking is off.
			this.field.setGroup(this);
			if (this.groupNameField != null)
			{
				// The refresh notice goes through the renderer, so the group name field can pick
				// up the changed field.
				global::cytanor.report.Fields.NotifyRefreshSafely(this.renderer, this.groupNameField, 2);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 58, 66, 140, 111, 106, 146, 103, 118, 111,
			104, 103, 178, 108, 138, 136, 104 })]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual void setGroupDirectionFormula(global::cytanor.report.FormulaField formula)
		{
			// The previous formula is always reset and detached first, even when the new one is
			// rejected below.
			global::cytanor.report.FormulaField.ResetAndDetach(this.sortDirectionFormula);
			// A null or empty formula skips the type and content checks; both cases end up
			// clearing the property below.
			if (formula != null && !formula.isEmpty())
			{
				if (formula.getFormulaType() != 3)
				{
					string text = "Wrong type of formula. Only type FormulaField.FORMULA_PROPERTY is permitted.";
					int num = 0;
					throw new global::cytanor.report.ReportException(text, num);
				}
				// References are set so the check below can see what the formula uses; they are
				// reset again if it is rejected.
				formula.setReferences();
				if (global::cytanor.report.ReportRuntimeSupport.ContainsReferencedObject(formula, global::ikvm.@internal.ClassLiteral<global::cytanor.report.DatabaseField>.Value, false)
					|| global::cytanor.report.ReportRuntimeSupport.ContainsReferencedObject(formula, global::ikvm.@internal.ClassLiteral<global::cytanor.report.SQLField>.Value, false)
					|| global::cytanor.report.ReportRuntimeSupport.ContainsReferencedObject(formula, global::ikvm.@internal.ClassLiteral<global::cytanor.report.SpecialField>.Value, false))
				{
					formula.resetReferences();
					string text2 = "Wrong formula. Sort Direction formula must not contains DatabaseFields, SQLFields or SpecialFields.";
					int num2 = 0;
					throw new global::cytanor.report.ReportException(text2, num2);
				}
			}
			// An empty formula clears the property instead of being stored.
			if (formula != null && formula.isEmpty())
			{
				this.sortDirectionFormula = null;
			}
			else
			{
				this.sortDirectionFormula = formula;
			}
			// Clears the cache so that the next evaluateSortFormula runs the new formula.
			this.cachedSortDirection = null;
		}

		// Detaches the current formula, only while tracking is on, before stamping the new one,
		// and a null argument clears the property. If applyPropertyFormula throws, the old formula
		// has already been reset and detached, but groupNameFormula still refers to it.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 229, 130, 105, 140, 152, 185, 142 })]
		public virtual void setGroupNameFormula(global::cytanor.report.FormulaField fm)
		{
			if (this.isReferenceTrackingEnabled())
			{
				global::cytanor.report.FormulaField.ResetAndDetach(this.groupNameFormula);
			}
			// Stamps the formula with property token 270 and its name; it throws if the formula
			// already serves another property or is not a property formula.
			this.groupNameFormula = this.applyPropertyFormula(fm, 270, "group name formula");
			// References are only registered while group name customisation is enabled, matching
			// setReferences.
			if (this.groupNameFormula != null && this.customizeGroupNameField != 0 && this.isReferenceTrackingEnabled())
			{
				this.groupNameFormula.setReferences();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 253, 162, 106, 147, 136 })]
		public virtual void setSectionWillBePrinted(int value)
		{
			// Valid values are 0..11, the union of the PRINT_FOR_EACH_* intervals; the
			// PRINT_ON_EACH_CHANGE* constants share the 0..6 range.
			if (value < 0 || value > 11)
			{
				throw global::cytanor.report.ExceptionFactory.InvalidPropertyException("value", value, null);
			}
			this.sectionWillBePrinted = value;
		}

		// Does not touch the attached orders. setSort(0) with a by-summary order attached keeps
		// the order object, but writeProperties stops writing it because sortType is no longer 4.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 65, 98, 147, 138, 147 })]
		public virtual void setSort(int sortType)
		{
			// 6..15 are rejected; 16 and 17 are the alphanumeric variants resolved in resolveSort.
			if (sortType >= 0 && sortType <= 5 || sortType == 16 || sortType == 17)
			{
				this.sortType = sortType;
				return;
			}
			throw global::cytanor.report.ExceptionFactory.InvalidIntArgumentException(sortType, "sortType", null);
		}

		// Counterpart of setBySummaryOrder for a specified order. References are reset, the order
		// gets the renderer as its field source, and sortType is set to 3 directly rather than
		// through setSort. Passing null drops the sort back to 0, and any by-summary order stays
		// attached.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 122, 98, 103, 104, 100, 114, 170,
			136, 105 })]
		public virtual void setSpecifiedOrder(global::cytanor.report.SpecifiedOrder order)
		{
			this.resetReferences();
			this.specifiedOrder = order;
			if (order != null)
			{
				this.specifiedOrder.SetFieldSource(this.renderer);
				this.sortType = 3;
			}
			else
			{
				this.sortType = 0;
			}
			this.setReferences();
		}

		// Builds readable text such as "Group Area Pair:0:asc:Amount" for a group at index 0
		// sorted ascending on a field named Amount. Other pair types print only their label, or
		// their number when the type is unknown. The raw sortType is shown, so 16 or 17 print as
		// "unknown", and a missing field prints as "null".
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 86, 130, 103, 159, 3, 124, 131, 124, 131, 124, 131, 159, 3, 110, 127,
			18, 159, 10, 124, 134, 124, 134, 124, 134, 124, 131, 124, 131, 124, 131, 156,
			159, 24
		})]
		public override string toString()
		{
			string text = "";
			int num = this.getAreaPairType();
			string text2;
			if (num == 24)
			{
				text2 = new global::java.lang.StringBuilder().append(text).append("Page Area Pair").toString();
			}
			else if (num != 27)
			{
				if (num != 30)
				{
					text2 = new global::java.lang.StringBuilder().append(text).append(global::java.lang.Integer.toString(this.getAreaPairType())).toString();
				}
				else
				{
					text2 = new global::java.lang.StringBuilder().append(text).append("Group Area Pair").toString();
				}
			}
			else
			{
				text2 = new global::java.lang.StringBuilder().append(text).append("Report Area Pair").toString();
			}
			if (this.getAreaPairType() == 30)
			{
				string text3 = new global::java.lang.StringBuilder().append(text2).append(":").append(this.indexOf())
					.append(":")
					.toString();
				string text4;
				switch (this.sortType)
				{
				case 0:
					text4 = new global::java.lang.StringBuilder().append(text3).append("asc").toString();
					break;
				case 1:
					text4 = new global::java.lang.StringBuilder().append(text3).append("desc").toString();
					break;
				case 2:
					text4 = new global::java.lang.StringBuilder().append(text3).append("orig").toString();
					break;
				case 5:
					text4 = new global::java.lang.StringBuilder().append(text3).append("realorig").toString();
					break;
				case 3:
					text4 = new global::java.lang.StringBuilder().append(text3).append("spec").toString();
					break;
				case 4:
					text4 = new global::java.lang.StringBuilder().append(text3).append("bysum").toString();
					break;
				default:
					text4 = new global::java.lang.StringBuilder().append(text3).append("unknown").toString();
					break;
				}
				text2 = new global::java.lang.StringBuilder().append(text4).append(":").append(((this.field == null) ? null : this.field.name))
					.toString();
			}
			return text2;
		}

		// Same set-up as the renderer-only constructor, except that the given holder owns
		// referenceTracker and is the one registered with fields and formulas.
		// isReferenceTrackingEnabled therefore stays true whatever groupType is set later, unless
		// the holder passed is this group itself.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/bc<*>;Lcom/solrivik/report/ReferenceHolder;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 97, 162, 233, 159, 149, 232, 69, 232, 75, 236, 160, 81, 237, 164, 177,
			232, 155, 90, 104, 104, 109, 107
		})]
		internal Group(global::cytanor.report.ReportRendererBase renderer, global::cytanor.report.ReferenceHolder holder)
		{
			this.parentField = null;
			this.cachedFlag = null;
			this.defaultValues = new global::cytanor.report.list.TypedValueMap();
			this.referencedObjectTracker = new global::cytanor.report.ReferencedObjectTracker(this);
			this.groupType = 0;
			this.renderer = renderer;
			this.referenceHolder = holder;
			this.referenceTracker = new global::cytanor.report.ReferenceTracker(holder);
			this.setAreaPairType(30);
		}

		// Returns the effective direction: the formula's cached result when a direction formula
		// exists, otherwise sortType, in both cases passed through resolveSort. Example: sortType
		// 17 on a field of value type 11 stays 17, and a formula result of 5 stays 5.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 38, 130, 105, 138, 136 })]
		internal virtual int getSortDirection()
		{
			int num;
			if (this.sortDirectionFormula != null)
			{
				num = this.evaluateSortFormula();
			}
			else
			{
				num = this.sortType;
			}
			return this.resolveSort(num);
		}

		// Stored as given. A file value of "true" is read into this field as -1.
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 20, 130, 104 })]
		public virtual void setKeepTogether(int keepGroupTogether)
		{
			this.keepGroupTogether = keepGroupTogether;
		}

		[global::IKVM.Attributes.LineNumberTable(499)]
		public virtual int getKeepTogether()
		{
			return this.keepGroupTogether;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 14, 65, 67, 104 })]
		public virtual void setRepeatGroupHeader(bool value)
		{
			int num = (value ? 1 : 0);
			this.repeatGroupHeader = num != 0;
		}

		[global::IKVM.Attributes.LineNumberTable(523)]
		public virtual bool getRepeatGroupHeader()
		{
			return this.repeatGroupHeader;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 8, 129, 67, 104 })]
		public virtual void setRepeatGroupHeaderWithinFooter(bool value)
		{
			int num = (value ? 1 : 0);
			this.repeatGroupHeaderWithinFooter = num != 0;
		}

		[global::IKVM.Attributes.LineNumberTable(549)]
		public virtual bool getRepeatGroupHeaderWithinFooter()
		{
			return this.repeatGroupHeaderWithinFooter;
		}

		// Any value other than 0, 1 or 2 throws before anything changes.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 239, 130, 108, 147, 113, 140, 104, 113, 174 })]
		public virtual void setCustomizeGroupNameField(int value)
		{
			if (value == 0 || value == 1 || value == 2)
			{
				// References are reset under the old setting and set again under the new one,
				// because setReferences consults customizeGroupNameField.
				if (this.groupNameFormula != null && this.isReferenceTrackingEnabled())
				{
					this.groupNameFormula.resetReferences();
				}
				this.customizeGroupNameField = value;
				if (this.groupNameFormula != null && this.isReferenceTrackingEnabled())
				{
					this.groupNameFormula.setReferences();
				}
				return;
			}
			throw global::cytanor.report.ExceptionFactory.InvalidPropertyException("value", value, null);
		}

		// Adds a new property formula (type 3) named "GroupNameDefinitionFormula" to the
		// renderer's fields and makes it the group name formula; a null argument does nothing.
		// Exceptions are logged and printed, not rethrown. customizeGroupNameField is not changed,
		// so the formula's references are registered only once customisation is turned on.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 221, 98, 100, 130, 159, 12, 121, 255, 0, 69, 227, 61, 98, 108, 135
		})]
		public virtual void setGroupNameDbField(global::cytanor.report.DatabaseField dbField)
		{
			if (dbField == null)
			{
				return;
			}
			// Builds a property formula that shows the database field as text; setGroupNameDbField
			// and getGroupNameDbField use the same pattern.
			string text = new global::java.lang.StringBuilder().append("ToText({").append(dbField.name).append("})")
				.toString();
			try
			{
				global::cytanor.report.FormulaField formulaField = this.renderer.getFields().addFormulaField("GroupNameDefinitionFormula", text, 3);
				this.setGroupNameFormula(formulaField);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				global::cytanor.report.BaseUtils.info(global::java.lang.Throwable.instancehelper_getMessage(mapped));
				global::cytanor.report.BaseUtils.printStackTrace(mapped);
			}
		}

		// Reverses setGroupNameDbField: it pulls the field name out of the group name formula's
		// text and looks it up by exact name in the renderer's record list. It returns the first
		// match, or null when there is no formula, renderer, list or match.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 216, 98, 105, 131, 109, 109, 105, 136, 105, 141, 113, 137, 100, 131, 105,
			131, 109, 100, 131, 104, 101, 131, 105, 107, 112, 228, 61, 233, 70
		})]
		public virtual global::cytanor.report.DatabaseField getGroupNameDbField()
		{
			if (this.groupNameFormula == null)
			{
				return null;
			}
			string text = this.groupNameFormula.getFormula();
			// The first segment up to '{' is skipped and the text up to '}' is taken, so
			// "ToText({Name})" yields "Name". When the formula has no '{', the whole text is
			// compared as a name.
			global::java.util.StringTokenizer stringTokenizer = new global::java.util.StringTokenizer(text, "{");
			if (stringTokenizer.hasMoreTokens())
			{
				text = stringTokenizer.nextToken();
			}
			if (stringTokenizer.hasMoreTokens())
			{
				text = stringTokenizer.nextToken("}");
			}
			// nextToken("}") starts at the '{' itself and yields "{Name", which is why a leading
			// '{' is stripped here.
			if (text != null && global::java.lang.String.instancehelper_startsWith(text, "{"))
			{
				text = global::java.lang.String.instancehelper_substring(text, 1);
			}
			if (text == null)
			{
				return null;
			}
			if (this.renderer == null)
			{
				return null;
			}
			global::cytanor.report.list.DatabaseFieldList fieldList;
			if ((fieldList = this.renderer.GetRecordList()) == null)
			{
				return null;
			}
			int size;
			if ((size = fieldList.Size()) < 1)
			{
				return null;
			}
			int i;
			for (i = 0; i < size; i++)
			{
				global::cytanor.report.DatabaseField databaseField;
				if (global::java.lang.String.instancehelper_equals((databaseField = fieldList.GetField(i)).name, text))
				{
					return databaseField;
				}
			}
			return null;
		}

		// Enabling requires a parent of exactly the same class as the grouped field; getClass is
		// compared, so a subclass does not match, and the check is skipped while no field is set.
		// For example, enabling with a null parent throws, while disabling ignores both
		// parentField and indentation. After the change, references are set again and the group
		// name field is refreshed.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 203, 97, 67, 103, 103, 100, 113, 178, 127, 2, 113, 178, 104, 105, 104, 138, 104, 136, 103,
			105, 149
		})]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual void setHierarchicalGrouping(bool enabled, global::cytanor.report.Field parentField, int indentation)
		{
			int num = (enabled ? 1 : 0);
			// References are reset before any check, so a thrown exception below leaves them
			// unregistered until the next setReferences.
			this.resetReferences();
			if (num != 0)
			{
				if (parentField == null)
				{
					object[] array = new object[] { this.toString() };
					throw global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.foy, array);
				}
				// The parent must be of the same field class as the grouped field.
				if (this.field != null && !global::java.lang.Object.instancehelper_equals(global::java.lang.Object.instancehelper_getClass(this.field), global::java.lang.Object.instancehelper_getClass(parentField)))
				{
					object[] array2 = new object[] { this.toString() };
					throw global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.foy, array2);
				}
			}
			this.hierarchicalGrouping = num != 0;
			if (this.hierarchicalGrouping)
			{
				this.indentation = indentation;
				this.parentField = parentField;
			}
			else
			{
				// Disabling drops the parent and sets indentation to 0, whatever indentation was
				// passed.
				this.parentField = null;
				this.indentation = 0;
			}
			this.setReferences();
			if (this.groupNameField != null)
			{
				global::cytanor.report.Fields.NotifyRefreshSafely(this.renderer, this.groupNameField, 2);
			}
		}

		// Zero is allowed. The value is stored even while hierarchical grouping is off, although
		// setHierarchicalGrouping(false) later resets it to 0.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 193, 130, 101, 147, 104 })]
		public virtual void setIndentation(int indentation)
		{
			if (indentation < 0)
			{
				throw global::cytanor.report.ExceptionFactory.NegativeParameterException("indentation", indentation, null);
			}
			this.indentation = indentation;
		}

		[global::IKVM.Attributes.LineNumberTable(833)]
		public virtual int getIndentation()
		{
			return this.indentation;
		}

		[global::IKVM.Attributes.LineNumberTable(842)]
		public virtual global::cytanor.report.Field getParentField()
		{
			return this.parentField;
		}

		// Token-keyed twin of readAttribute, taking the same tokens that writeProperties compares
		// against defaults. Unknown tokens are ignored. A bad number throws NumberFormatException
		// to the caller, except for 265, where the exception is swallowed and the old value kept.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 187, 130, 159, 86, 105, 146, 136, 134, 114, 134, 109, 134, 114, 134, 114,
			163, 127, 16, 100, 131, 109, 131, 173 })]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		internal virtual void setAttributeValue(int i, string str)
		{
			switch (i)
			{
			case 205:
				if (this.bySummaryOrder == null)
				{
					this.sortType = global::java.lang.Integer.parseInt(str);
					return;
				}
				this.sortType = 4;
				return;
			case 260:
				this.hierarchicalGrouping = global::java.lang.Boolean.valueOf(str).booleanValue();
				return;
			case 261:
				this.indentation = global::java.lang.Integer.parseInt(str);
				return;
			case 264:
				this.repeatGroupHeader = global::java.lang.Boolean.valueOf(str).booleanValue();
				return;
			case 5264:
				this.repeatGroupHeaderWithinFooter = global::java.lang.Boolean.valueOf(str).booleanValue();
				return;
			case 265:
				try
				{
					this.keepGroupTogether = (!global::java.lang.String.instancehelper_equals("true", str) ? global::java.lang.Integer.parseInt(str) : (-1));
				}
				catch (global::java.lang.NumberFormatException)
				{
				}
				return;
			case 267:
				this.setSectionWillBePrinted(global::java.lang.Integer.parseInt(str));
				return;
			case 268:
				this.customizeGroupNameField = global::java.lang.Integer.parseInt(str);
				return;
			}
		}

		// True only for area pair type 30, the same test that writeAreaPair, toString and
		// parseEndElement apply.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(939)]
		public virtual bool isGroup()
		{
			return this.getAreaPairType() == 30;
		}

		// Maps the attribute names used in files to property tokens. assignProperty handles 262
		// (parent group) and 269 (group name), and setAttributeValue handles the rest; the sort
		// token 205 is not registered here.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 146, 98, 114, 114, 114, 114, 114, 114, 114, 114, 114, 114 })]
		internal static void registerAttributeNames(global::cytanor.lib.list.StringIntMap sim)
		{
			sim.put("hierarchical grouping", 260);
			sim.put("indentation", 261);
			sim.put("parent group", 262);
			sim.put("repeat group header", 264);
			sim.put("repeat group header in footer", 5264);
			sim.put("keep group together", 265);
			sim.put("print section", 267);
			sim.put("customize group name", 268);
			sim.put("group name", 269);
		}

		// Appends " DESC" for a descending sort and nothing otherwise. The stored code is tested
		// without resolveSort, so 17 adds nothing, and when a direction formula exists only its
		// evaluated result counts.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 142, 130, 105, 106, 143, 106, 141 })]
		internal virtual void appendSortSuffix(global::java.lang.StringBuilder sb)
		{
			if (this.sortDirectionFormula != null)
			{
				// Only a direction of 1 adds DESC; ascending, original and 5 all sort ascending
				// here.
				if (this.evaluateSortFormula() == 1)
				{
					sb.append(" DESC");
					return;
				}
			}
			else if (this.sortType == 1)
			{
				sb.append(" DESC");
			}
		}

		// The ReferencedObject methods from here to getRealReferenceCount delegate to
		// referencedObjectTracker, which lists the holders pointing at this group.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 108, 66, 111 })]
		public void addReferenceHolder(global::cytanor.report.ReferenceHolder holder)
		{
			this.referencedObjectTracker.addReferenceHolder(holder);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1169)]
		public global::cytanor.report.ReferenceHolder[] getReferenceHolders()
		{
			return this.referencedObjectTracker.getReferenceHolders();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1177)]
		public int getReferenceHolderCount()
		{
			return this.referencedObjectTracker.getReferenceHolderCount();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1185)]
		public int getRealReferenceCount()
		{
			return this.referencedObjectTracker.getRealReferenceCount();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 100, 130, 111 })]
		public void removeReferenceHolder(global::cytanor.report.ReferenceHolder holder)
		{
			this.referencedObjectTracker.removeReferenceHolder(holder);
		}

		// The ReferenceHolder methods from here on delegate to referenceTracker, which lists the
		// objects this group's holder uses.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 96, 66, 111 })]
		public void addReferencedObject(global::cytanor.report.ReferencedObject reference)
		{
			this.referenceTracker.addReferencedObject(reference);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1226)]
		public int getRealReferencedObjectCount()
		{
			return this.referenceTracker.getRealReferencedObjectCount();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1234)]
		public int getReferencedObjectCount()
		{
			return this.referenceTracker.getReferencedObjectCount();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 88, 162, 111 })]
		public void removeReferencedObject(global::cytanor.report.ReferencedObject reference)
		{
			this.referenceTracker.removeReferencedObject(reference);
		}

		// Switching tracking back on re-registers nothing; setReferences has to run again to
		// restore the links removed here.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 52, 162, 104, 105, 104, 104, 52, 199 })]
		public virtual void setGroupType(int groupType)
		{
			this.groupType = groupType;
			// Turning tracking off detaches this group from everything it referenced, so those
			// objects no longer list it as a holder.
			if (!this.isReferenceTrackingEnabled())
			{
				global::cytanor.report.ReferencedObject[] referencedObjects = this.getReferencedObjects();
				int j;
				for (j = 0; j < referencedObjects.Length; j++)
				{
					referencedObjects[j].removeReferenceHolder(this.referenceHolder);
				}
			}
		}

		[global::IKVM.Attributes.LineNumberTable(1407)]
		public virtual int getGroupType()
		{
			return this.groupType;
		}

		// Handles the start of a child element of a group, resolving the element name through
		// GroupAttribute and AttributeOrdinalMap. Reference elements set the grouped or parent
		// field, PropertyFormula builds a formula, GroupBySummary and ValueRangeList attach new
		// orders, and anything else is read as a simple property. The return value is the parser
		// for the element's contents, or null when the group handles the element by itself.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 36, 162, 195, 135, 218, 227, 61, 194, 159, 10, 110, 110, 121, 101, 148,
			132, 191, 9, 3, 99, 136, 101, 137, 119, 248, 69, 115, 137, 109, 144, 110,
			101, 111, 179, 141, 127, 4, 99, 163, 108, 119, 104, 131, 104, 105, 110, 100,
			163, 191, 3, 3, 227, 69
		})]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/" +
			"util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik" +
			"/report/parser/NodeParser;")]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		public virtual global::cytanor.report.parser.NodeParser parseElement(global::cytanor.report.parser.XMLTag group, string tag, global::org.xml.sax.Attributes atts, global::java.util.Map parserMap)
		{
			object obj = null;
			global::cytanor.report.Group.GroupAttribute attribute = global::cytanor.report.Group.GroupAttribute.DefaultAttribute;
			try
			{
				attribute = global::cytanor.report.Group.GroupAttribute.valueOf(tag);
			}
			catch (global::java.lang.IllegalArgumentException)
			{
			}
			// Tag names resolve through the same ordinal map as readAttribute; unknown tags yield
			// 0 and reach the default branch, which tries them as plain attributes.
			switch (global::cytanor.report.Group.AttributeOrdinalMap.OrdinalIndexes[attribute.ordinal()])
			{
			case 1:
			{
				// name says which reference this is; for the id reference, value must be present.
				string value = atts.getValue("name");
				string value2 = atts.getValue("value");
				// Only a reference named "id" sets the grouped field; "parent group" sets the
				// parent directly, without setHierarchicalGrouping's class check or reference
				// registration.
				if (value != null && global::java.lang.String.instancehelper_equals(value, "id"))
				{
					// A missing value on the id reference is fatal, because a group without a
					// field is rejected at end of element anyway.
					if (value2 == null)
					{
						string text = tag;
						global::org.xml.sax.Attributes attributes = atts;
						string text2 = "Reference: value is empty ";
						int num = 0;
						throw new global::cytanor.report.parser.FatalParserException(text, attributes, text2, num);
					}
					global::cytanor.report.Field field = null;
					try
					{
						// Any exception while the reference is resolved is printed and swallowed,
						// leaving field null.
						field = global::cytanor.report.Fields.ParseFieldFromRef(atts, this.renderer);
					}
					catch (global::System.Exception ex)
					{
						global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						if (mapped == null)
						{
							throw;
						}
						global::cytanor.report.BaseUtils.printStackTrace(mapped);
					}
					// If the referenced field cannot be resolved, the error is printed and the
					// field stays unset, which parseEndElement then reports.
					if (field != null)
					{
						this.setField(field);
					}
				}
				else if (global::java.lang.String.instancehelper_equals("parent group", value))
				{
					// Unlike with the id reference, exceptions here are not caught and propagate
					// out of parseElement.
					this.parentField = global::cytanor.report.Fields.ParseFieldFromRef(atts, this.renderer);
				}
				break;
			}
			case 2:
			{
				try
				{
					// The formula is given placeholder text "0" so that it is non-empty while it
					// is assigned, and is cleared to "" afterwards; the returned parser then fills
					// in the real text.
					global::cytanor.report.FormulaField formulaField = new global::cytanor.report.FormulaField(this.renderer);
					formulaField.setFormulaType(3);
					formulaField.SetFormulaText("0");
					// Token 3 is only a provisional property token; it is overwritten below when
					// the element names its property type.
					this.applyPropertyFormula(formulaField, 3, "");
					string value3 = atts.getValue("propertyType");
					if (value3 != null)
					{
						formulaField.propertyToken = global::cytanor.report.PropertyConstants.toToken(value3);
						// assignProperty passes on the formula to the matching setter, so 270
						// becomes the group name formula and 602 the sort direction formula.
						this.assignProperty(formulaField.propertyToken, formulaField, null, false);
					}
					formulaField.SetFormulaText("");
					return formulaField;
				}
				catch (global::System.Exception ex)
				{
					global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					// Any failure while the formula is built returns null, so the element gets no
					// child parser.
					return null;
				}
			}
			case 3:
				// setBySummaryOrder already sets the row source and sort type 4; the second
				// SetRowSource call repeats that assignment on the same object.
				this.setBySummaryOrder(new global::cytanor.report.BySummaryOrder());
				this.bySummaryOrder.SetRowSource(this.renderer.GetDataSource());
				obj = this.getBySummaryOrder();
				break;
			case 4:
			{
				global::cytanor.report.SpecifiedOrder specifiedOrder = new global::cytanor.report.SpecifiedOrder();
				// The setter sets sort type 3 and the field source, and it resets and re-registers
				// references around the change.
				this.setSpecifiedOrder(specifiedOrder);
				specifiedOrder.SetFieldSource(this.renderer);
				obj = specifiedOrder;
				break;
			}
			// Exceptions that map to java.lang.Exception, such as NumberFormatException for a bad
			// number, are dropped, so one bad property does not stop parsing.
			default:
				try
				{
					this.readAttribute(tag, atts);
				}
				catch (global::System.Exception ex)
				{
					global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
				}
				break;
			}
			// Returns the child parser for nested order elements, or null for leaf elements.
			return (global::cytanor.report.parser.NodeParser)obj;
		}

		// Text content of a group element is ignored; all data comes from attributes.
		[global::IKVM.Attributes.LineNumberTable(1533)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		public virtual void parseText(string text, global::java.util.Map parserMap)
		{
		}

		// Checks only when an Area element closes. The exception thrown is an
		// IllegalStateException, not the declared FatalParserException.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 13, 162, 120, 100, 105, 209 })]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/Strin" +
			"g;Ljava/lang/Object;>;)V")]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		public virtual void parseEndElement(global::cytanor.report.parser.XMLTag group, string tag, global::java.util.Map parserMap)
		{
			if (global::cytanor.report.parser.XMLTag.getValueOf(tag) == global::cytanor.report.parser.XMLTag.Area)
			{
				// A group area pair (type 30) must have a field when its element closes; other
				// area pair types may lack one.
				if (this.getAreaPairType() == 30 && this != null && this.getField() == null)
				{
					string text = "Warning: Group detected without a field!";
					throw new global::java.lang.IllegalStateException(text);
				}
			}
		}

		// Returns false, and parseDOM below has an empty body; all reading in this class goes
		// through parseElement.
		[global::IKVM.Attributes.LineNumberTable(1560)]
		public virtual bool isDOMParser()
		{
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(1571)]
		[global::IKVM.Attributes.Signature("(Lorg/w3c/dom/Node;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		public virtual void parseDOM(global::org.w3c.dom.Node node, global::java.util.Map parserMap)
		{
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 244, 162, 99, 109, 100, 136 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int readIdAttribute(global::org.xml.sax.Attributes attributes)
		{
			int num = -1;
			string value = attributes.getValue("id");
			if (value != null)
			{
				// A missing id yields -1; a non-numeric id throws NumberFormatException.
				num = global::java.lang.Integer.parseInt(value);
			}
			return num;
		}

		// Builds a filter string that selects rows for one group value (matching) or excludes them
		// (not matching). Non-date example: "({X}=v)" or "({X}<>v)", where v is obj as written by
		// AppendLiteral. Date example: "(start <= {X} and {X} < end)" or "(start > {X} or {X} >=
		// end)", with the bounds taken from GetSectionBounds for the current print interval.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 205, 161, 67, 103, 106, 108, 114, 111, 106, 100, 143, 141, 110, 109, 110,
			100, 143, 141, 106, 99, 110, 100, 140, 141, 136, 106
		})]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.formula.FormulaException" })]
		internal virtual string buildFilterExpression(bool matching, object obj)
		{
			int num = (matching ? 1 : 0);
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			stringBuilder.append('(');
			// For dates the filter is a half-open interval [start, end) of the print period
			// holding the value; the negation is start > field or field >= end.
			if (this.isDate())
			{
				global::cytanor.report.formula.FormulaComparer comparer = this.renderer.GetFormulaContext().GetAstFactory();
				global::java.util.Date[] array = comparer.GetSectionBounds(this.sectionWillBePrinted, obj);
				// Assumes GetSectionBounds returns at least two dates: start, then end.
				global::cytanor.report.ReportRowProcessor.AppendLiteral(array[0], stringBuilder);
				if (num != 0)
				{
					stringBuilder.append(" <= ");
				}
				else
				{
					stringBuilder.append(" > ");
				}
				this.appendFieldReference(this.field, stringBuilder);
				stringBuilder.append((num != 0) ? " and " : " or ");
				this.appendFieldReference(this.field, stringBuilder);
				if (num != 0)
				{
					stringBuilder.append(" < ");
				}
				else
				{
					stringBuilder.append(" >= ");
				}
				global::cytanor.report.ReportRowProcessor.AppendLiteral(array[1], stringBuilder);
			}
			else
			{
				this.appendFieldReference(this.field, stringBuilder);
				if (num != 0)
				{
					stringBuilder.append('=');
				}
				else
				{
					stringBuilder.append("<>");
				}
				global::cytanor.report.ReportRowProcessor.AppendLiteral(obj, stringBuilder);
			}
			stringBuilder.append(')');
			return stringBuilder.toString();
		}

		// Non-date values come back unchanged. Date values are first converted by the comparer if
		// they are not already Dates, then formatted for the current print interval and grouped
		// field by the lazily created formatter.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			157, 191, 98, 105, 105, 141, 99, 105, 138, 137,
			156
		})]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		internal virtual object formatValue(object obj, global::cytanor.report.chart.format.FormatingProperties fp, global::cytanor.report.formula.FormulaComparer comparer, bool flag)
		{
			if (this.isDate())
			{
				// The formatter is created lazily from the first formatting properties and reused
				// afterwards; later properties are ignored.
				if (this.dateFormatter == null)
				{
					this.dateFormatter = new global::cytanor.report.rowsource.DateFormatter(fp);
				}
				global::java.util.Date date;
				if (obj is global::java.util.Date)
				{
					date = (global::java.util.Date)obj;
				}
				else
				{
					date = comparer.ToDate(obj);
				}
				return this.dateFormatter.FormatField(this.getField(), this.getSectionWillBePrinted(), date);
			}
			return obj;
		}

		// Returns a copy whose field is null, so it must receive one through setField before it is
		// a valid group. CloneNotSupportedException is wrapped in a RuntimeException.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 157, 141, 162, 109, 104, 115, 120, 98 })]
		internal virtual global::cytanor.report.Group cloneGroup()
		{
			try
			{
				// The shallow clone shares areas, orders and formulas with this group; only the
				// field is cleared and the group name field is rebuilt for the copy.
				global::cytanor.report.Group group = (global::cytanor.report.Group)base.clone();
				group.field = null;
				group.groupNameField = new global::cytanor.report.GroupField(this.renderer, group);
				return group;
			}
			catch (global::java.lang.CloneNotSupportedException ex)
			{
				throw new global::java.lang.RuntimeException(ex);
			}
		}

		// Delegates writing the fields to ikvm.internal.Serialization.writeObject; the protected
		// constructor below reads them back with readObject.
		[global::IKVM.Attributes.HideFromJava]
		[global::System.Security.SecurityCritical]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		// The explicit interface method forwards to the protected virtual one, so subclasses can
		// override it.
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		// Deserialization constructor; none of the renderer-based set-up done by the other
		// constructors runs here.
		[global::IKVM.Attributes.HideFromJava]
		protected Group(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
