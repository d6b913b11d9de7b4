/*
 * Forms the abstract base for report elements. It keeps the layout, border and hyperlink
 * properties they share, each as a plain value with an optional formula, and moves them to and
 * from the report's XML form. On reading, parseElement sends each tag inside a property group
 * through EnumOrdinalMaps to ParseCommonValue, ParseBorderValue or ParseHyperlinkValue, which
 * match the tag name to a nested enum constant. Formula tags become FormulaField children, which
 * StoreFormulaField later files by property token. On writing, the Write*Properties methods emit
 * only values that differ from the static default maps, plus any formula that is set, and they
 * leave out a group with nothing in it. The same numeric property tokens link the Apply* methods,
 * the BindFormula calls, StoreFormulaField and the default maps, so a property must use one token
 * in all of them.
 */
using cytanor.lib.io;
using cytanor.lib.list;
using cytanor.report.list;
using cytanor.report.parser;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report
{
	/// <summary>
	/// Serializable. Caches, listener lists and list stacks are marked NonSerialized, and the
	/// constructor taking SerializationInfo is the deserialisation entry point.
	/// </summary>
	[System.Serializable]
	public abstract class Element : ReportComponent, GeneralProperties, Cloneable.__Interface
	{
		/// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// A Java-style enum with ordinals 0 to 2. Like the other nested enums here, valueOf finds
		/// a constant by its exact, case-sensitive name and throws IllegalArgumentException when
		/// none matches. The parsers in this class catch that exception and fall back to
		/// DefaultAttribute.
		/// </summary>
		[System.Serializable]
		public sealed class ElementOption : Enum
		{
			internal static ElementOption DefaultAttributeInstance;

			internal static ElementOption TextInterpretationInstance;

			internal static ElementOption BaseUrlInstance;

			/// <summary>
			/// Filled in ordinal order by the static constructor. values hands out a copy, so
			/// callers cannot reorder or overwrite this array.
			/// </summary>
			private static ElementOption[] allValues;

			public static ElementOption valueOf(string name)
			{
				return (ElementOption)Enum.valueOf(global::ikvm.@internal.ClassLiteral<ElementOption>.Value, name);
			}

			/// <summary>
			/// Private, so the constants built in the static constructor are the only instances.
			/// The second argument becomes the ordinal.
			/// </summary>
			private ElementOption(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			public static ElementOption[] values()
			{
				return (ElementOption[])allValues.Clone();
			}

			/// <summary>
			/// The strings given here are the names valueOf matches, and the numbers are the
			/// ordinals, which must equal each constant's position in allValues.
			/// </summary>
			static ElementOption()
			{
				DefaultAttributeInstance = new ElementOption("DefaultAttribute", 0);
				TextInterpretationInstance = new ElementOption("TextInterpretation", 1);
				BaseUrlInstance = new ElementOption("BaseUrl", 2);
				allValues = new ElementOption[3] { DefaultAttributeInstance, TextInterpretationInstance, BaseUrlInstance };
			}

			public static ElementOption DefaultAttribute
			{
				get
				{
					return DefaultAttributeInstance;
				}
			}

			public static ElementOption TextInterpretation
			{
				get
				{
					return TextInterpretationInstance;
				}
			}

			public static ElementOption BaseUrl
			{
				get
				{
					return BaseUrlInstance;
				}
			}
		}

		/// <summary>
		/// Names the tags of the hyperlink group. DefaultAttribute is the fallback for an unknown
		/// tag name, and only Url has a nonzero slot in HyperlinkPropertyMap.
		/// </summary>
		[System.Serializable]
		public sealed class HyperlinkProperty : Enum
		{
			internal static HyperlinkProperty DefaultAttributeInstance;

			internal static HyperlinkProperty UrlInstance;

			private static HyperlinkProperty[] allValues;

			public static HyperlinkProperty valueOf(string name)
			{
				return (HyperlinkProperty)Enum.valueOf(global::ikvm.@internal.ClassLiteral<HyperlinkProperty>.Value, name);
			}

			public static HyperlinkProperty[] values()
			{
				return (HyperlinkProperty[])allValues.Clone();
			}

			private HyperlinkProperty(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			/// <summary>
			/// The ordinals index HyperlinkPropertyMap, so a constant added here needs a slot
			/// filled there before the parser reacts to it.
			/// </summary>
			static HyperlinkProperty()
			{
				DefaultAttributeInstance = new HyperlinkProperty("DefaultAttribute", 0);
				UrlInstance = new HyperlinkProperty("Url", 1);
				allValues = new HyperlinkProperty[2] { DefaultAttributeInstance, UrlInstance };
			}

			public static HyperlinkProperty DefaultAttribute
			{
				get
				{
					return DefaultAttributeInstance;
				}
			}

			public static HyperlinkProperty Url
			{
				get
				{
					return UrlInstance;
				}
			}
		}

		/// <summary>
		/// Names element kinds by the strings used in the "type" attribute of an Element tag. Its
		/// ordinals, 0 to 16, are not the numeric type codes declared further down. For example,
		/// Paragraph has ordinal 3 but type code 58.
		/// </summary>
		[System.Serializable]
		public sealed class ElementType : Enum
		{
			internal static ElementType DefaultElementTypeInstance;

			internal static ElementType LineInstance;

			internal static ElementType BoxInstance;

			internal static ElementType ParagraphInstance;

			internal static ElementType TextPartInstance;

			internal static ElementType TextInstance;

			internal static ElementType FieldPartInstance;

			internal static ElementType FieldElementInstance;

			internal static ElementType PictureInstance;

			internal static ElementType BlobFieldInstance;

			internal static ElementType SubreportInstance;

			internal static ElementType DiagramInstance;

			internal static ElementType CrosstabInstance;

			internal static ElementType JavaBeanInstance;

			internal static ElementType SignatureFormInstance;

			internal static ElementType FormFieldElementInstance;

			internal static ElementType InteractiveSortingInstance;

			private static ElementType[] allValues;

			public static ElementType valueOf(string name)
			{
				return (ElementType)Enum.valueOf(global::ikvm.@internal.ClassLiteral<ElementType>.Value, name);
			}

			public static ElementType[] values()
			{
				return (ElementType[])allValues.Clone();
			}

			private ElementType(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			/// <summary>
			/// Of these, only Paragraph gets a nonzero slot in ParagraphTypeMap, so it is the only
			/// type parseElement acts on.
			/// </summary>
			static ElementType()
			{
				DefaultElementTypeInstance = new ElementType("defaultElementType", 0);
				LineInstance = new ElementType("Line", 1);
				BoxInstance = new ElementType("Box", 2);
				ParagraphInstance = new ElementType("Paragraph", 3);
				TextPartInstance = new ElementType("TextPart", 4);
				TextInstance = new ElementType("Text", 5);
				FieldPartInstance = new ElementType("FieldPart", 6);
				FieldElementInstance = new ElementType("FieldElement", 7);
				PictureInstance = new ElementType("Picture", 8);
				BlobFieldInstance = new ElementType("BlobField", 9);
				SubreportInstance = new ElementType("Subreport", 10);
				DiagramInstance = new ElementType("Diagram", 11);
				CrosstabInstance = new ElementType("Crosstab", 12);
				JavaBeanInstance = new ElementType("JavaBean", 13);
				SignatureFormInstance = new ElementType("SignatureForm", 14);
				FormFieldElementInstance = new ElementType("FormFieldElement", 15);
				InteractiveSortingInstance = new ElementType("InteractiveSorting", 16);
				allValues = new ElementType[17]
				{
					DefaultElementTypeInstance, LineInstance, BoxInstance, ParagraphInstance, TextPartInstance, TextInstance, FieldPartInstance, FieldElementInstance, PictureInstance, BlobFieldInstance,
					SubreportInstance, DiagramInstance, CrosstabInstance, JavaBeanInstance, SignatureFormInstance, FormFieldElementInstance, InteractiveSortingInstance
				};
			}

			public static ElementType DefaultElementType
			{
				get
				{
					return DefaultElementTypeInstance;
				}
			}

			public static ElementType Line
			{
				get
				{
					return LineInstance;
				}
			}

			public static ElementType Box
			{
				get
				{
					return BoxInstance;
				}
			}

			public static ElementType Paragraph
			{
				get
				{
					return ParagraphInstance;
				}
			}

			public static ElementType TextPart
			{
				get
				{
					return TextPartInstance;
				}
			}

			public static ElementType Text
			{
				get
				{
					return TextInstance;
				}
			}

			public static ElementType FieldPart
			{
				get
				{
					return FieldPartInstance;
				}
			}

			public static ElementType FieldElement
			{
				get
				{
					return FieldElementInstance;
				}
			}

			public static ElementType Picture
			{
				get
				{
					return PictureInstance;
				}
			}

			public static ElementType BlobField
			{
				get
				{
					return BlobFieldInstance;
				}
			}

			public static ElementType Subreport
			{
				get
				{
					return SubreportInstance;
				}
			}

			public static ElementType Diagram
			{
				get
				{
					return DiagramInstance;
				}
			}

			public static ElementType Crosstab
			{
				get
				{
					return CrosstabInstance;
				}
			}

			public static ElementType JavaBean
			{
				get
				{
					return JavaBeanInstance;
				}
			}

			public static ElementType SignatureForm
			{
				get
				{
					return SignatureFormInstance;
				}
			}

			public static ElementType FormFieldElement
			{
				get
				{
					return FormFieldElementInstance;
				}
			}

			public static ElementType InteractiveSorting
			{
				get
				{
					return InteractiveSortingInstance;
				}
			}
		}

		/// <summary>
		/// Maps each enum's ordinal to a small case number, so the switches keep their numbering
		/// even if constants are reordered. A slot left at 0 matches no case, so those constants
		/// are ignored by the switches that use the map.
		/// </summary>
		internal static class EnumOrdinalMaps
		{
			/// <summary>
			/// Indexed by ElementType ordinal. Each map is sized from values(), so it covers every
			/// constant, and any slot not filled below stays 0.
			/// </summary>
			internal static int[] ParagraphTypeMap;

			internal static int[] XmlTagMap;

			internal static int[] StringPropertyMap;

			internal static int[] BorderPropertyMap;

			internal static int[] HyperlinkPropertyMap;

			/// <summary>
			/// The case numbers given here are the ones the switches in ParseCommonValue,
			/// ParseBorderValue, ParseHyperlinkValue and parseElement test for. When a constant is
			/// added, its slot must be filled here, or it is silently skipped.
			/// </summary>
			static EnumOrdinalMaps()
			{
				HyperlinkPropertyMap = new int[HyperlinkProperty.values().Length];
				HyperlinkPropertyMap[HyperlinkProperty.UrlInstance.ordinal()] = 1;
				BorderPropertyMap = new int[BorderProperty.values().Length];
				BorderPropertyMap[BorderProperty.LeftBorderInstance.ordinal()] = 1;
				BorderPropertyMap[BorderProperty.RightBorderInstance.ordinal()] = 2;
				BorderPropertyMap[BorderProperty.TopBorderInstance.ordinal()] = 3;
				BorderPropertyMap[BorderProperty.BottomBorderInstance.ordinal()] = 4;
				BorderPropertyMap[BorderProperty.TightHorizontalInstance.ordinal()] = 5;
				BorderPropertyMap[BorderProperty.DropShadowInstance.ordinal()] = 6;
				BorderPropertyMap[BorderProperty.BorderColorInstance.ordinal()] = 7;
				BorderPropertyMap[BorderProperty.BackgroundColorInstance.ordinal()] = 8;
				BorderPropertyMap[BorderProperty.DefaultAttributeInstance.ordinal()] = 9;
				StringPropertyMap = new int[PropertyName.values().Length];
				StringPropertyMap[PropertyName.SuppressInstance.ordinal()] = 1;
				StringPropertyMap[PropertyName.SuppressIfDuplicatedInstance.ordinal()] = 2;
				StringPropertyMap[PropertyName.CanGrowInstance.ordinal()] = 3;
				StringPropertyMap[PropertyName.CanGrowCountInstance.ordinal()] = 4;
				StringPropertyMap[PropertyName.CloseBorderOnPageBreakInstance.ordinal()] = 5;
				StringPropertyMap[PropertyName.KeepTogetherInstance.ordinal()] = 6;
				StringPropertyMap[PropertyName.HorizontalAlignInstance.ordinal()] = 7;
				StringPropertyMap[PropertyName.VerticalAlignInstance.ordinal()] = 8;
				StringPropertyMap[PropertyName.QuickInfoTextInstance.ordinal()] = 9;
				StringPropertyMap[PropertyName.TextRotationInstance.ordinal()] = 10;
				StringPropertyMap[PropertyName.FontColorInstance.ordinal()] = 11;
				StringPropertyMap[PropertyName.DefaultAttributeInstance.ordinal()] = 12;
				XmlTagMap = new int[XMLTag.values().Length];
				// These tag numbers are the cases in parseElement. Slot 1 creates a formula, slot
				// 2 a paragraph, and slots 3 to 5 pick the common, border or hyperlink value
				// parser. Slots 6 and 7 have no case there.
				XmlTagMap[XMLTag.PropertyFormula.ordinal()] = 1;
				XmlTagMap[XMLTag.Element.ordinal()] = 2;
				XmlTagMap[XMLTag.CommonProperties.ordinal()] = 3;
				XmlTagMap[XMLTag.BorderProperties.ordinal()] = 4;
				XmlTagMap[XMLTag.HyperlinkProperties.ordinal()] = 5;
				XmlTagMap[XMLTag.eul.ordinal()] = 6;
				XmlTagMap[XMLTag.LineProperties.ordinal()] = 7;
				ParagraphTypeMap = new int[ElementType.values().Length];
				ParagraphTypeMap[ElementType.ParagraphInstance.ordinal()] = 1;
			}
		}

		/// <summary>
		/// Names the tags of the border group. WriteBorderProperties writes the same names through
		/// name(), so reading and writing agree. BorderColor carries the ForeColor field.
		/// </summary>
		[System.Serializable]
		public sealed class BorderProperty : Enum
		{
			internal static BorderProperty DefaultAttributeInstance;

			internal static BorderProperty LeftBorderInstance;

			internal static BorderProperty RightBorderInstance;

			internal static BorderProperty TopBorderInstance;

			internal static BorderProperty BottomBorderInstance;

			internal static BorderProperty TightHorizontalInstance;

			internal static BorderProperty DropShadowInstance;

			internal static BorderProperty BorderColorInstance;

			internal static BorderProperty BackgroundColorInstance;

			private static BorderProperty[] allValues;

			public static BorderProperty valueOf(string name)
			{
				return (BorderProperty)Enum.valueOf(global::ikvm.@internal.ClassLiteral<BorderProperty>.Value, name);
			}

			public static BorderProperty[] values()
			{
				return (BorderProperty[])allValues.Clone();
			}

			private BorderProperty(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			/// <summary>
			/// Example: the tag "TopBorder" resolves to ordinal 3, its BorderPropertyMap slot is
			/// also 3, and ParseBorderValue then sets TopLineStyle.
			/// </summary>
			static BorderProperty()
			{
				DefaultAttributeInstance = new BorderProperty("DefaultAttribute", 0);
				LeftBorderInstance = new BorderProperty("LeftBorder", 1);
				RightBorderInstance = new BorderProperty("RightBorder", 2);
				TopBorderInstance = new BorderProperty("TopBorder", 3);
				BottomBorderInstance = new BorderProperty("BottomBorder", 4);
				TightHorizontalInstance = new BorderProperty("TightHorizontal", 5);
				DropShadowInstance = new BorderProperty("DropShadow", 6);
				BorderColorInstance = new BorderProperty("BorderColor", 7);
				BackgroundColorInstance = new BorderProperty("BackgroundColor", 8);
				allValues = new BorderProperty[9] { DefaultAttributeInstance, LeftBorderInstance, RightBorderInstance, TopBorderInstance, BottomBorderInstance, TightHorizontalInstance, DropShadowInstance, BorderColorInstance, BackgroundColorInstance };
			}

			public static BorderProperty DefaultAttribute
			{
				get
				{
					return DefaultAttributeInstance;
				}
			}

			public static BorderProperty LeftBorder
			{
				get
				{
					return LeftBorderInstance;
				}
			}

			public static BorderProperty RightBorder
			{
				get
				{
					return RightBorderInstance;
				}
			}

			public static BorderProperty TopBorder
			{
				get
				{
					return TopBorderInstance;
				}
			}

			public static BorderProperty BottomBorder
			{
				get
				{
					return BottomBorderInstance;
				}
			}

			public static BorderProperty TightHorizontal
			{
				get
				{
					return TightHorizontalInstance;
				}
			}

			public static BorderProperty DropShadow
			{
				get
				{
					return DropShadowInstance;
				}
			}

			public static BorderProperty BorderColor
			{
				get
				{
					return BorderColorInstance;
				}
			}

			public static BorderProperty BackgroundColor
			{
				get
				{
					return BackgroundColorInstance;
				}
			}
		}

		/// <summary>
		/// Names the tags of the common group. WriteCommonProperties writes these names through
		/// name(), so renaming a constant changes both the file format and what older files can be
		/// read into.
		/// </summary>
		[System.Serializable]
		public sealed class PropertyName : Enum
		{
			internal static PropertyName DefaultAttributeInstance;

			internal static PropertyName SuppressInstance;

			internal static PropertyName SuppressIfDuplicatedInstance;

			internal static PropertyName CanGrowInstance;

			internal static PropertyName CanGrowCountInstance;

			internal static PropertyName CloseBorderOnPageBreakInstance;

			internal static PropertyName KeepTogetherInstance;

			internal static PropertyName HorizontalAlignInstance;

			internal static PropertyName VerticalAlignInstance;

			internal static PropertyName QuickInfoTextInstance;

			internal static PropertyName TextRotationInstance;

			internal static PropertyName FontColorInstance;

			private static PropertyName[] allValues;

			public static PropertyName valueOf(string name)
			{
				return (PropertyName)Enum.valueOf(global::ikvm.@internal.ClassLiteral<PropertyName>.Value, name);
			}

			public static PropertyName[] values()
			{
				return (PropertyName[])allValues.Clone();
			}

			private PropertyName(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			/// <summary>
			/// Example: "HorizontalAlign" has ordinal 7 and StringPropertyMap slot 7, and
			/// ParseCommonValue handles that case by checking the value is 0 to 4 before it calls
			/// setHorAlign.
			/// </summary>
			static PropertyName()
			{
				DefaultAttributeInstance = new PropertyName("DefaultAttribute", 0);
				SuppressInstance = new PropertyName("Suppress", 1);
				SuppressIfDuplicatedInstance = new PropertyName("SuppressIfDuplicated", 2);
				CanGrowInstance = new PropertyName("CanGrow", 3);
				CanGrowCountInstance = new PropertyName("CanGrowCount", 4);
				CloseBorderOnPageBreakInstance = new PropertyName("CloseBorderOnPageBreak", 5);
				KeepTogetherInstance = new PropertyName("KeepTogether", 6);
				HorizontalAlignInstance = new PropertyName("HorizontalAlign", 7);
				VerticalAlignInstance = new PropertyName("VerticalAlign", 8);
				QuickInfoTextInstance = new PropertyName("QuickInfoText", 9);
				TextRotationInstance = new PropertyName("TextRotation", 10);
				FontColorInstance = new PropertyName("FontColor", 11);
				allValues = new PropertyName[12]
				{
					DefaultAttributeInstance, SuppressInstance, SuppressIfDuplicatedInstance, CanGrowInstance, CanGrowCountInstance, CloseBorderOnPageBreakInstance, KeepTogetherInstance, HorizontalAlignInstance, VerticalAlignInstance, QuickInfoTextInstance,
					TextRotationInstance, FontColorInstance
				};
			}

			public static PropertyName DefaultAttribute
			{
				get
				{
					return DefaultAttributeInstance;
				}
			}

			public static PropertyName Suppress
			{
				get
				{
					return SuppressInstance;
				}
			}

			public static PropertyName SuppressIfDuplicated
			{
				get
				{
					return SuppressIfDuplicatedInstance;
				}
			}

			public static PropertyName CanGrow
			{
				get
				{
					return CanGrowInstance;
				}
			}

			public static PropertyName CanGrowCount
			{
				get
				{
					return CanGrowCountInstance;
				}
			}

			public static PropertyName CloseBorderOnPageBreak
			{
				get
				{
					return CloseBorderOnPageBreakInstance;
				}
			}

			public static PropertyName KeepTogether
			{
				get
				{
					return KeepTogetherInstance;
				}
			}

			public static PropertyName HorizontalAlign
			{
				get
				{
					return HorizontalAlignInstance;
				}
			}

			public static PropertyName VerticalAlign
			{
				get
				{
					return VerticalAlignInstance;
				}
			}

			public static PropertyName QuickInfoText
			{
				get
				{
					return QuickInfoTextInstance;
				}
			}

			public static PropertyName TextRotation
			{
				get
				{
					return TextRotationInstance;
				}
			}

			public static PropertyName FontColor
			{
				get
				{
					return FontColorInstance;
				}
			}
		}

		/// <summary>
		/// Numeric type codes, stored in the inherited type field by the constructor.
		/// getTypeAsString and RegisterTypeNames map them to names, and parseElement tests 58, 59
		/// and 60 directly.
		/// </summary>
		public const int TEXT = 35;

		public const int FIELD = 36;

		public const int LINE = 37;

		public const int BOX = 38;

		public const int CHART = 42;

		public const int PICTURE = 46;

		public const int SUBREPORT = 39;

		public const int DATABASE_PICTURE = 48;

		public const int CROSSTAB = 49;

		public const int CROSSTABSECTION = 69;

		public const int PARAGRAPH = 58;

		public const int TEXTPART = 59;

		public const int FIELDPART = 60;

		public const int JAVABEAN = 68;

		public const int SIGNATURE = 70;

		public const int FORMFIELD = 71;

		public const int INTERACTIVE_SORTING = 72;

		internal int CachedIndex;

		/// <summary>
		/// The field this element displays. Change it through setField so the field's list of
		/// reference holders stays correct. setReferences and changeAllAliases also act on it.
		/// </summary>
		internal Field BoundField;

		/// <summary>
		/// NonSerialized, so it is null after an element is deserialised. The same holds for every
		/// field below that carries this attribute.
		/// </summary>
		[System.NonSerialized]
		internal object LayoutState;

		[System.NonSerialized]
		internal object RenderState;

		internal bool InCrossTab;

		internal Element OwnerElement;

		internal bool PendingUpdate;

		internal Section ParentSection;

		/// <summary>
		/// Created by addListener on first use. RemoveAllListeners and removeListener return at
		/// once while it is null.
		/// </summary>
		[System.NonSerialized]
		internal ArrayList RemoveListeners;

		[System.NonSerialized]
		internal LayoutState FormatState;

		[System.NonSerialized]
		internal bool NeedsRefresh;

		/// <summary>
		/// From here on, most properties come in pairs: a plain value, and a FormulaField that,
		/// when set, is written next to it and is routed back by StoreFormulaField under one token,
		/// here 1002.
		/// </summary>
		internal FormulaField SuppressIfDuplicatedFormula;

		internal bool SuppressIfDuplicated;

		internal FormulaField HorAlignFormula;

		/// <summary>
		/// setHorAlign keeps this in the range 0 to 4, but ApplyElementProperty assigns any parsed
		/// number.
		/// </summary>
		internal int HorAlign;

		internal FormulaField CanGrowFormula;

		internal bool CanGrow;

		/// <summary>
		/// setCanGrowCount and ParseCommonValue keep this non-negative. ApplyElementProperty stores
		/// any parsed number.
		/// </summary>
		internal int CanGrowCount;

		/// <summary>
		/// Keyed by the same property tokens as the Apply* methods. The static constructor fills
		/// it, and it is internal so it can be passed as the defaults argument of the writers.
		/// </summary>
		internal static TypedValueMap DefaultProperties;

		internal FormulaField CloseBorderOnPageBreakFormula;

		internal bool CloseBorderOnPageBreak;

		internal FormulaField ToolTipsTextFormula;

		internal string ToolTipsText;

		internal int SortIndex;

		internal int SortOrder;

		/// <summary>
		/// Bound under token 1097, while the plain URL uses token 1098 in ApplyHyperlinkProperty
		/// and HyperlinkDefaults.
		/// </summary>
		internal FormulaField HyperlinkUrlFormula;

		/// <summary>
		/// Starts as "", the value HyperlinkDefaults holds, so a new element writes no Url tag.
		/// </summary>
		internal string HyperlinkUrl;

		/// <summary>
		/// WriteHyperlinkProperties compares against this map directly instead of taking a defaults
		/// argument like the other writers.
		/// </summary>
		private static TypedValueMap HyperlinkDefaults;

		/// <summary>
		/// Filled by StoreFormulaField from token 1061.
		/// </summary>
		internal FormulaField DataFormula;

		internal int ColumnIndex;

		/// <summary>
		/// Filled by StoreFormulaField from token 1010. It is written inside the hyperlink block,
		/// labelled "manual format".
		/// </summary>
		internal FormulaField ManualFormatFormula;

		internal static TypedValueMap ExtendedDefaults;

		internal bool IsLocked;

		internal int MinWidth;

		internal int MinHeight;

		internal string Label;

		internal int Weight;

		internal int Priority;

		internal string Prefix;

		/// <summary>
		/// The four line styles lie in 0 to 4 when they come through their setters or
		/// ParseBorderStyle. ApplyBorderProperty stores any int it parses.
		/// </summary>
		internal int LeftLineStyle;

		internal FormulaField LeftLineStyleFormula;

		internal int RightLineStyle;

		internal FormulaField RightLineStyleFormula;

		internal int TopLineStyle;

		internal FormulaField TopLineStyleFormula;

		internal int BottomLineStyle;

		internal FormulaField BottomLineStyleFormula;

		internal bool DropShadow;

		internal bool TightHorizontal;

		internal bool IsSpecial;

		/// <summary>
		/// The border colour. It is read from and written to the BorderColor tag and uses token
		/// 1074.
		/// </summary>
		internal int ForeColor;

		internal FormulaField ForeColorFormula;

		internal int IndentWidth;

		internal FormulaField TightHorizontalFormula;

		internal FormulaField DropShadowFormula;

		[System.NonSerialized]
		internal IntStack ListStack;

		[System.NonSerialized]
		internal IntStack BulletValueStack;

		/// <summary>
		/// The round trip through int and byte leaves the value unchanged: true gives 1, which
		/// gives true again. Like the other boolean setters here, it does no check and raises no
		/// change event.
		/// </summary>
		public virtual void setCanGrow(bool canGrow)
		{
			int flag = (canGrow ? 1 : 0);
			CanGrow = (byte)flag != 0;
		}

		public virtual void setCloseBorderOnPageBreak(bool newValue)
		{
			int flag = (newValue ? 1 : 0);
			CloseBorderOnPageBreak = (byte)flag != 0;
		}

		/// <summary>
		/// Borders are closed on page breaks by default, and ListStack and BulletValueStack start
		/// null, to be built on first access. CachedIndex starts at -2.
		/// </summary>
		internal Element(int type, ReportRendererBase renderer, Section parentSection)
			: base(type, renderer)
		{
			OwnerElement = null;
			CloseBorderOnPageBreak = true;
			// Empty rather than null, matching the "" default in HyperlinkDefaults.
			HyperlinkUrl = "";
			DataFormula = null;
			ManualFormatFormula = null;
			Priority = -1;
			Prefix = "";
			LeftLineStyleFormula = null;
			RightLineStyleFormula = null;
			TopLineStyleFormula = null;
			BottomLineStyleFormula = null;
			ForeColorFormula = null;
			IndentWidth = 20;
			TightHorizontalFormula = null;
			DropShadowFormula = null;
			ListStack = null;
			BulletValueStack = null;
			CachedIndex = -2;
			ParentSection = parentSection;
		}

		/// <summary>
		/// Gives 0 when the text is not a number or lies outside 0 to 4, so a bad border value in a
		/// file never throws. For example "7" gives 0 and "3" gives 3.
		/// </summary>
		internal virtual int ParseBorderStyle(string str)
		{
			int style = 0;
			try
			{
				style = Integer.parseInt(str);
				if (style < 0 || style > 4)
				{
					return 0;
				}
				return style;
			}
			catch (NumberFormatException)
			{
			}
			// Reached only when parseInt threw, so style is still 0. For example "abc" gives 0.
			return style;
		}

		internal virtual void WriteHorAlign(StringBuilder sb, int i, TypedValueMap defaults)
		{
			// The horizontal alignment is written only when it differs from the default under
			// token 1003. Subclasses can override this method to change how alignment is written.
			if (!defaults.MatchesInt(1003, HorAlign))
			{
				XmlHelper.AppendProperty(sb, i, PropertyName.HorizontalAlignInstance.name(), XmlHelper.IntToString(HorAlign));
			}
		}

		/// <summary>
		/// Empty hook. WriteStringProperties collects into sb whatever an override appends at
		/// indent level i.
		/// </summary>
		internal virtual void AppendStringProperties(StringBuilder sb, int i)
		{
		}

		/// <summary>
		/// isCloseBorderOnPageBreak reads through this method, so an override changes the public
		/// answer without touching the field.
		/// </summary>
		protected internal virtual bool ShouldCloseBorderOnPageBreak()
		{
			return CloseBorderOnPageBreak;
		}

		/// <summary>
		/// Each formula getter hands the stored formula and the plain value to
		/// PropertyConstants.setPropertyDefault, and getPropertyFormulas collects the results.
		/// </summary>
		public virtual FormulaField getBottomLineStyleFormula()
		{
			return PropertyConstants.setPropertyDefault(BottomLineStyleFormula, BottomLineStyle);
		}

		public virtual FormulaField getCanGrowFormula()
		{
			return PropertyConstants.setPropertyDefault(CanGrowFormula, CanGrow);
		}

		public virtual FormulaField getCloseBorderOnPageBreakFormula()
		{
			return PropertyConstants.setPropertyDefault(CloseBorderOnPageBreakFormula, CloseBorderOnPageBreak);
		}

		public virtual FormulaField getDropShadowFormula()
		{
			return PropertyConstants.setPropertyDefault(DropShadowFormula, DropShadow);
		}

		public virtual FormulaField getForeColorFormula()
		{
			return PropertyConstants.setPropertyDefault(ForeColorFormula, ForeColor);
		}

		public virtual FormulaField getHorAlignFormula()
		{
			return PropertyConstants.setPropertyDefault(HorAlignFormula, HorAlign);
		}

		public virtual FormulaField getHyperlinkUrlFormula()
		{
			return PropertyConstants.setPropertyDefault(HyperlinkUrlFormula, HyperlinkUrl);
		}

		public virtual FormulaField getLeftLineStyleFormula()
		{
			return PropertyConstants.setPropertyDefault(LeftLineStyleFormula, LeftLineStyle);
		}

		public virtual FormulaField getRightLineStyleFormula()
		{
			return PropertyConstants.setPropertyDefault(RightLineStyleFormula, RightLineStyle);
		}

		public virtual FormulaField getSuppressIfDuplicatedFormula()
		{
			return PropertyConstants.setPropertyDefault(SuppressIfDuplicatedFormula, SuppressIfDuplicated);
		}

		public virtual FormulaField getTightHorizontalFormula()
		{
			return PropertyConstants.setPropertyDefault(TightHorizontalFormula, TightHorizontal);
		}

		public virtual FormulaField getToolTipsTextFormula()
		{
			return PropertyConstants.setPropertyDefault(ToolTipsTextFormula, ToolTipsText);
		}

		public virtual FormulaField getTopLineStyleFormula()
		{
			return PropertyConstants.setPropertyDefault(TopLineStyleFormula, TopLineStyle);
		}

		public virtual string getTypeAsString()
		{
			// Type codes 69, 70 and 71 fall through to "unknown", while 72 gets its enum name.
			// Code 42 comes out as "Diagram".
			switch (type)
			{
			default:
				if (type != 72)
				{
					return "unknown";
				}
				return ElementType.InteractiveSortingInstance.name();
			case 42:
				return "Diagram";
			case 35:
				return "Text";
			case 36:
				return "FieldElement";
			case 37:
				return "Line";
			case 38:
				return "Box";
			case 46:
				return "Picture";
			case 39:
				return "Subreport";
			case 48:
				return "BlobField";
			case 49:
				return "Crosstab";
			case 58:
				return "Paragraph";
			case 59:
				return "TextPart";
			case 60:
				return "FieldPart";
			case 68:
				return "JavaBean";
			// The crosstab row, column and cell codes 51, 52 and 50 have no constant in this
			// class, but they are named here and in RegisterTypeNames.
			case 51:
				return "CrosstabRow";
			case 52:
				return "CrosstabColumn";
			case 50:
				return "CrosstabCell";
			}
		}

		/// <summary>
		/// Empty here. copy writes the element only through this method, so the XML it produces
		/// comes from a subclass's override.
		/// </summary>
		internal virtual void WriteElementXml(PrintWriter pw, int i)
		{
		}

		private void ParseCommonValue(string name, string value)
		{
			PropertyName property = PropertyName.DefaultAttributeInstance;
			try
			{
				property = PropertyName.valueOf(name);
			}
			catch (IllegalArgumentException)
			{
			}
			// Unknown names fall back to DefaultAttribute, whose map slot is 12, so an
			// unrecognised tag in the group is ignored instead of throwing. Names are matched
			// case-sensitively against the enum constant names.
			switch (EnumOrdinalMaps.StringPropertyMap[property.ordinal()])
			{
			case 1:
				// Boolean.valueOf gives true only for "true" in any letter case. Any other text,
				// such as "yes" or "1", sets false.
				setSuppress(Boolean.valueOf(value).booleanValue());
				break;
			case 2:
				setSuppressIfDuplicated(Boolean.valueOf(value).booleanValue());
				break;
			case 3:
				// FieldElement writes the field directly, passing over its own setter, which may
				// be overridden.
				if (this is FieldElement)
				{
					CanGrow = Boolean.valueOf(value).booleanValue();
				}
				else
				{
					setCanGrow(Boolean.valueOf(value).booleanValue());
				}
				break;
			case 4:
			{
				// A non-numeric count throws NumberFormatException out of the parser. A negative
				// count is dropped here instead of reaching setCanGrowCount, which would throw.
				int count = Integer.parseInt(value);
				if (count >= 0)
				{
					if (this is FieldElement)
					{
						CanGrowCount = count;
					}
					else
					{
						setCanGrowCount(count);
					}
				}
				break;
			}
			case 5:
				setCloseBorderOnPageBreak(Boolean.valueOf(value).booleanValue());
				break;
			case 6:
				setKeepTogether(Boolean.valueOf(value).booleanValue());
				break;
			case 7:
			{
				int align = Integer.parseInt(value);
				// Alignments outside 0 to 4 are dropped here, because setHorAlign throws on them.
				switch (align)
				{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
					setHorAlign(align);
					break;
				}
				break;
			}
			case 8:
				// Vertical alignment applies only to picture elements. For any other element the
				// value is not parsed at all, so bad text cannot throw.
				if (this is AbstractPictureElement picture)
				{
					int align = Integer.parseInt(value);
					switch (align)
					{
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
						picture.setVerAlign(align);
						break;
					}
				}
				break;
			case 9:
				// The text is stored as read. An empty value clears an earlier tooltip here,
				// unlike token 1008 in ApplyElementProperty.
				setToolTipsText(value);
				break;
			case 10:
				// For an element that is not Text, the rotation is skipped without parsing.
				if (this is Text text)
				{
					int rotation = Integer.parseInt(value);
					// Only right-angle rotations are taken from a file. Any other number is
					// dropped.
					if (rotation == 0 || rotation == 90 || rotation == 180 || rotation == 270)
					{
						text.setTextRotation(rotation);
					}
				}
				break;
			case 11:
				if (this is Paragraph)
				{
					// The colour is parsed only so that a malformed number throws. The value
					// itself is not stored.
					Integer.parseInt(value);
				}
				break;
			case 12:
				break;
			}
		}

		private void ParseBorderValue(string name, string value)
		{
			// A null name or value ends the call silently. parseElement already returns before
			// calling when the value is null.
			if (name == null || value == null)
			{
				return;
			}
			BorderProperty property = BorderProperty.DefaultAttributeInstance;
			try
			{
				property = BorderProperty.valueOf(name);
			}
			catch (IllegalArgumentException)
			{
			}
			// Unknown border names map to slot 9, which does nothing, so an unrecognised tag is
			// ignored rather than throwing.
			switch (EnumOrdinalMaps.BorderPropertyMap[property.ordinal()])
			{
			case 1:
				// The four line styles are assigned directly, not through their setters, so
				// reading raises no property change event, and an out-of-range value becomes 0
				// instead of throwing. Example: "4" stays 4, and "5" becomes 0.
				LeftLineStyle = ParseBorderStyle(value);
				break;
			case 2:
				RightLineStyle = ParseBorderStyle(value);
				break;
			case 3:
				TopLineStyle = ParseBorderStyle(value);
				break;
			case 4:
				BottomLineStyle = ParseBorderStyle(value);
				break;
			case 5:
				setTightHorizontal(Boolean.valueOf(value).booleanValue());
				break;
			case 6:
				// Lines never take a drop shadow from a file. A warning is logged and the value is
				// dropped.
				if (!(this is Line))
				{
					setDropShadow(Boolean.valueOf(value).booleanValue());
				}
				else
				{
					BaseUtils.warning("Encountered a line with a drop shadow while reading the report. Drop shadows are not supported for lines and will be ignored.");
				}
				break;
			case 7:
				// Colours are parsed as decimal ints, so a malformed value throws
				// NumberFormatException.
				setForeColor(Integer.parseInt(value));
				break;
			case 8:
				setBackColor(Integer.parseInt(value));
				break;
			case 9:
				break;
			}
		}

		/// <summary>
		/// Zero is allowed. Negative counts throw.
		/// </summary>
		public virtual void setCanGrowCount(int newValue)
		{
			if (newValue < 0)
			{
				throw ExceptionFactory.NegativeParameterException("newValue", newValue, null);
			}
			CanGrowCount = newValue;
		}

		public virtual void setDropShadow(bool newValue)
		{
			int flag = (newValue ? 1 : 0);
			DropShadow = (byte)flag != 0;
		}

		/// <summary>
		/// Accepts any int and raises no change event, unlike the line-style setters.
		/// </summary>
		public virtual void setForeColor(int newValue)
		{
			ForeColor = newValue;
		}

		/// <summary>
		/// Only values 0 to 4 are accepted. Anything else throws.
		/// </summary>
		public virtual void setHorAlign(int value)
		{
			switch (value)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
				HorAlign = value;
				break;
			default:
				throw ExceptionFactory.InvalidPropertyException("value", value, null);
			}
		}

		public virtual void setSuppressIfDuplicated(bool newValue)
		{
			int flag = (newValue ? 1 : 0);
			SuppressIfDuplicated = (byte)flag != 0;
		}

		public virtual void setTightHorizontal(bool newValue)
		{
			int flag = (newValue ? 1 : 0);
			TightHorizontal = (byte)flag != 0;
		}

		/// <summary>
		/// Null and empty text are stored as given. WriteCommonProperties skips both.
		/// </summary>
		public virtual void setToolTipsText(string newValue)
		{
			ToolTipsText = newValue;
		}

		private void ParseHyperlinkValue(string name, string value)
		{
			if (name == null || value == null)
			{
				return;
			}
			HyperlinkProperty property = HyperlinkProperty.DefaultAttributeInstance;
			try
			{
				property = HyperlinkProperty.valueOf(name);
			}
			catch (IllegalArgumentException)
			{
			}
			// Any name other than "Url" resolves to DefaultAttribute, whose map slot is 0, so only
			// the URL is taken from the hyperlink group.
			if (EnumOrdinalMaps.HyperlinkPropertyMap[property.ordinal()] == 1)
			{
				HyperlinkUrl = value;
			}
		}

		/// <summary>
		/// Leaves ParentSection null. indexOf and setIndex then dereference a null section, and
		/// getParent gives null.
		/// </summary>
		protected internal Element(int type, ReportRendererBase renderer)
			: this(type, renderer, null)
		{
		}

		/// <summary>
		/// Runs only the base deserialisation, not the assignments in the main constructor.
		/// NonSerialized fields such as RemoveListeners and the two list stacks start null and are
		/// built lazily.
		/// </summary>
		protected Element(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Returns the element serialised as UTF-8 XML bytes, not an Element. Group fields get
		/// their array positions in PlacementIndex first, which the XML written below can then
		/// refer to.
		/// </summary>
		public virtual object copy()
		{
			if (Renderer.groupFields != null)
			{
				GroupField[] groupFields = Renderer.groupFields;
				for (int i = 0; i < groupFields.Length; i++)
				{
					GroupField groupField = groupFields[i];
					groupField.PlacementIndex = i;
				}
			}
			// The XML goes to an in-memory byte array through a UTF-8 stream writer. Nothing here
			// touches a file.
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			UTF8StreamWriter out2 = new UTF8StreamWriter(byteArrayOutputStream);
			PrintWriter printWriter = new PrintWriter(out2);
			WriteElementXml(printWriter, 0);
			// The writer must be flushed, or buffered text is lost from the byte array.
			printWriter.flush();
			return byteArrayOutputStream.toByteArray();
		}

		internal override bool EvaluateKeepTogether(ReportRendererBase renderer)
		{
			// Elements in sections of type 25 or 26 are never kept together, whatever their
			// formula says.
			if (ParentSection != null && (ParentSection.type == 25 || ParentSection.type == 26))
			{
				return false;
			}
			// In every other case, FormulaEvaluator.EvaluateBool makes the decision, given the
			// keep-together formula, the plain KeepTogether flag and the bound field.
			return FormulaEvaluator.EvaluateBool(KeepTogetherFormula, KeepTogether, BoundField);
		}

		public override string paramString()
		{
			// Example: a Text element at x 10, y 20 with width 100 and height 30 gives "Element
			// type: Text @(10,20):100x30".
			return new StringBuilder().append("Element type: ").append(getTypeAsString()).append(" @(")
				.append(XPosition)
				.append(',')
				.append(YPosition)
				.append("):")
				.append(width)
				.append('x')
				.append(Height)
				.toString();
		}

		public virtual Field getField()
		{
			return BoundField;
		}

		/// <summary>
		/// Moves the reference registration from the old field to the new one, so the old field no
		/// longer lists this element as a holder. A null value just unbinds.
		/// </summary>
		public virtual void setField(Field newField)
		{
			if (BoundField != null)
			{
				BoundField.removeReferenceHolder(this);
			}
			// Setting the field that is already bound works: it is removed as a holder and then
			// added again, so it is not listed twice.
			BoundField = newField;
			if (BoundField != null)
			{
				BoundField.addReferenceHolder(this);
			}
		}

		/// <summary>
		/// The section given to the constructor, typed as object. It is null when the two-argument
		/// constructor built the element.
		/// </summary>
		public virtual object getParent()
		{
			return ParentSection;
		}

		public virtual Engine getEngine()
		{
			return Renderer.getEngine();
		}

		public override int indexOf()
		{
			// Throws if ParentSection is null, which happens for elements built with the
			// two-argument constructor.
			return ParentSection.GetElementList().indexOf(this);
		}

		/// <summary>
		/// The parent section does the reordering. Like indexOf, this needs a non-null
		/// ParentSection.
		/// </summary>
		public virtual void setIndex(int zPos)
		{
			ParentSection.MoveElementTo(this, zPos);
		}

		internal virtual string BuildPositionProperties()
		{
			// Builds the four attributes in the order x_position, y_position, width, height.
			// XmlHelper.FormatAttribute formats each one.
			return new StringBuilder().append(XmlHelper.FormatAttribute("x_position", XmlHelper.IntToString(XPosition))).append(XmlHelper.FormatAttribute("y_position", XmlHelper.IntToString(YPosition))).append(XmlHelper.FormatAttribute("width", XmlHelper.IntToString(width)))
				.append(XmlHelper.FormatAttribute("height", XmlHelper.IntToString(Height)))
				.toString();
		}

		internal virtual void WriteStringProperties(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			// The wrapper tags use the caller's indent, and the content written by the hook goes
			// one level deeper. The other writers below follow the same pattern.
			i++;
			StringBuilder sb = new StringBuilder();
			AppendStringProperties(sb, i);
			// The wrapper tags are written only when a subclass added something, so an element
			// with no string properties writes no empty block.
			if (sb.length() > 0)
			{
				pw.print(new StringBuilder().append(indent).append("<").append("StringProperties").append(">\n")
					.toString());
				pw.print(sb.toString());
				pw.print(new StringBuilder().append(indent).append("<").append("/").append("StringProperties")
					.append(">\n")
					.toString());
			}
		}

		/// <summary>
		/// The token numbers here and in the Apply* methods are the same ones BindFormula and
		/// StoreFormulaField use for the matching formulas. For example, 1076 is the drop shadow.
		/// </summary>
		internal virtual void ApplyCommonProperty(int i, string str)
		{
			// Tokens 1007 and 1076 have the same effect here as in ApplyElementProperty and
			// ApplyBorderProperty. The back colour alone goes through its setter, setBackColor.
			switch (i)
			{
			case 1007:
				CloseBorderOnPageBreak = Boolean.valueOf(str).booleanValue();
				break;
			case 1073:
				setBackColor(Integer.parseInt(str));
				break;
			case 1076:
				DropShadow = Boolean.valueOf(str).booleanValue();
				break;
			case 1103:
				// One token sets both the sort index and the sort order to the same value.
				SortIndex = (SortOrder = Integer.parseInt(str));
				break;
			}
		}

		internal virtual void ApplyHyperlinkProperty(int i, string str)
		{
			switch (i)
			{
			// 1098 is the token for the plain URL value. The URL formula uses 1097 instead.
			case 1098:
				HyperlinkUrl = str;
				break;
			}
		}

		internal virtual void ApplyElementProperty(int i, string str)
		{
			// Fields are assigned directly, past the setters, so HorAlign and CanGrowCount are
			// stored without the range checks that setHorAlign and setCanGrowCount make.
			switch (i)
			{
			case 1001:
				Suppress = Boolean.valueOf(str).booleanValue();
				break;
			case 1003:
				HorAlign = Integer.parseInt(str);
				break;
			case 1006:
				KeepTogether = Boolean.valueOf(str).booleanValue();
				break;
			case 1007:
				CloseBorderOnPageBreak = Boolean.valueOf(str).booleanValue();
				break;
			case 1004:
				CanGrow = Boolean.valueOf(str).booleanValue();
				break;
			case 1005:
				CanGrowCount = Integer.parseInt(str);
				break;
			case 1009:
				// Only elements that implement TextProperties take a rotation here, and the others
				// ignore 1009. ParseCommonValue tests for Text instead.
				if (this is TextProperties textProperties)
				{
					textProperties.setTextRotation(Integer.parseInt(str));
				}
				break;
			case 1002:
				SuppressIfDuplicated = Boolean.valueOf(str).booleanValue();
				break;
			// An empty tooltip never overwrites one that is already set.
			case 1008:
				if (str != null && str.Length > 0)
				{
					ToolTipsText = str;
				}
				break;
			}
		}

		/// <summary>
		/// Unlike ParseBorderStyle, these values are neither range-checked nor protected against
		/// malformed numbers.
		/// </summary>
		internal virtual void ApplyBorderProperty(int i, string str)
		{
			switch (i)
			{
			case 1069:
				LeftLineStyle = Integer.parseInt(str);
				break;
			case 1070:
				RightLineStyle = Integer.parseInt(str);
				break;
			case 1072:
				BottomLineStyle = Integer.parseInt(str);
				break;
			case 1071:
				TopLineStyle = Integer.parseInt(str);
				break;
			case 1075:
				TightHorizontal = Boolean.valueOf(str).booleanValue();
				break;
			case 1076:
				DropShadow = Boolean.valueOf(str).booleanValue();
				break;
			case 1074:
				// Token 1074 is the border colour, stored in ForeColor and written as the
				// BorderColor tag.
				ForeColor = Integer.parseInt(str);
				break;
			case 1073:
				setBackColor(Integer.parseInt(str));
				break;
			}
		}

		/// <summary>
		/// Empty hook for text-style tokens. This base class handles none of them.
		/// </summary>
		internal virtual void ApplyTextStyleProperty(int i, string str)
		{
		}

		public virtual int getForeColor()
		{
			return ForeColor;
		}

		public virtual void setForeColorFormula(FormulaField newFormula)
		{
			// The old formula is reset and detached before the new one is bound, so it no longer
			// refers to this element.
			FormulaField.ResetAndDetach(ForeColorFormula);
			// The token and name passed to BindFormula pair with case 1074 in StoreFormulaField
			// and with the "border color" label in WriteBorderProperties.
			ForeColorFormula = BindFormula(newFormula, 1074, "border color");
		}

		public virtual int getBottomLineStyle()
		{
			return BottomLineStyle;
		}

		/// <summary>
		/// Line styles run from 0 to 4, the same range that ParseBorderStyle accepts. A listener is
		/// told of the old and new values even when they are equal.
		/// </summary>
		public virtual void setBottomLineStyle(int newValue)
		{
			if (newValue < 0 || newValue > 4)
			{
				throw ExceptionFactory.InvalidPropertyException("newValue", newValue, null);
			}
			int oldValue = BottomLineStyle;
			BottomLineStyle = newValue;
			PropertyChangeHelper.firePropertyChange("bottom border", oldValue, BottomLineStyle);
		}

		public virtual void setBottomLineStyleFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(BottomLineStyleFormula);
			BottomLineStyleFormula = BindFormula(newFormula, 1072, "bottom border");
		}

		public virtual int getTopLineStyle()
		{
			return TopLineStyle;
		}

		/// <summary>
		/// Same range check and change event as setBottomLineStyle, under the name "top border".
		/// </summary>
		public virtual void setTopLineStyle(int newValue)
		{
			if (newValue < 0 || newValue > 4)
			{
				throw ExceptionFactory.InvalidPropertyException("newValue", newValue, null);
			}
			int oldValue = TopLineStyle;
			TopLineStyle = newValue;
			PropertyChangeHelper.firePropertyChange("top border", oldValue, TopLineStyle);
		}

		public virtual void setTopLineStyleFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(TopLineStyleFormula);
			TopLineStyleFormula = BindFormula(newFormula, 1071, "top border");
		}

		/// <summary>
		/// Same range check and change event as setBottomLineStyle, under the name "left border".
		/// </summary>
		public virtual void setLeftLineStyle(int newValue)
		{
			if (newValue < 0 || newValue > 4)
			{
				throw ExceptionFactory.InvalidPropertyException("newValue", newValue, null);
			}
			int oldValue = LeftLineStyle;
			LeftLineStyle = newValue;
			PropertyChangeHelper.firePropertyChange("left border", oldValue, LeftLineStyle);
		}

		public virtual int getLeftLineStyle()
		{
			return LeftLineStyle;
		}

		public virtual void setLeftLineStyleFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(LeftLineStyleFormula);
			LeftLineStyleFormula = BindFormula(newFormula, 1069, "left border");
		}

		/// <summary>
		/// Same range check and change event as setBottomLineStyle, under the name "right border".
		/// </summary>
		public virtual void setRightLineStyle(int newValue)
		{
			if (newValue < 0 || newValue > 4)
			{
				throw ExceptionFactory.InvalidPropertyException("newValue", newValue, null);
			}
			int oldValue = RightLineStyle;
			RightLineStyle = newValue;
			PropertyChangeHelper.firePropertyChange("right border", oldValue, RightLineStyle);
		}

		public virtual int getRightLineStyle()
		{
			return RightLineStyle;
		}

		public virtual void setRightLineStyleFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(RightLineStyleFormula);
			RightLineStyleFormula = BindFormula(newFormula, 1070, "right border");
		}

		public virtual void setTightHorizontalFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(TightHorizontalFormula);
			// This property name must match the label that WriteBorderProperties uses for this
			// formula.
			TightHorizontalFormula = BindFormula(newFormula, 1075, "eng horizontal");
		}

		public virtual bool isTightHorizontal()
		{
			return TightHorizontal;
		}

		public virtual void setHyperlinkUrlFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(HyperlinkUrlFormula);
			// Bound under 1097, the token StoreFormulaField uses for HyperlinkUrlFormula, and
			// labelled "target", as WriteHyperlinkProperties writes it.
			HyperlinkUrlFormula = BindFormula(newFormula, 1097, "target");
		}

		/// <summary>
		/// No check is made, so null is stored as given.
		/// </summary>
		public virtual void setHyperlinkUrl(string url)
		{
			HyperlinkUrl = url;
		}

		public virtual string getHyperlinkUrl()
		{
			return HyperlinkUrl;
		}

		public virtual bool isSuppressIfDuplicated()
		{
			return SuppressIfDuplicated;
		}

		public virtual void setSuppressIfDuplicatedFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(SuppressIfDuplicatedFormula);
			SuppressIfDuplicatedFormula = BindFormula(newFormula, 1002, "suppress if duplicated");
		}

		/// <summary>
		/// Not virtual, so subclasses cannot change what it reports, though they can still assign
		/// the field.
		/// </summary>
		public int getCanGrowCount()
		{
			return CanGrowCount;
		}

		public virtual void setHorAlignFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(HorAlignFormula);
			HorAlignFormula = BindFormula(newFormula, 1003, "horizontal align");
		}

		public virtual int getHorAlign()
		{
			return HorAlign;
		}

		public virtual bool isCanGrow()
		{
			return CanGrow;
		}

		public virtual void setCanGrowFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(CanGrowFormula);
			CanGrowFormula = BindFormula(newFormula, 1004, "can grow");
		}

		/// <summary>
		/// Reads through ShouldCloseBorderOnPageBreak rather than the field.
		/// </summary>
		public virtual bool isCloseBorderOnPageBreak()
		{
			return ShouldCloseBorderOnPageBreak();
		}

		public virtual void setCloseBorderOnPageBreakFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(CloseBorderOnPageBreakFormula);
			CloseBorderOnPageBreakFormula = BindFormula(newFormula, 1007, "close border on page break");
		}

		public virtual bool isDropShadow()
		{
			return DropShadow;
		}

		public virtual void setDropShadowFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(DropShadowFormula);
			DropShadowFormula = BindFormula(newFormula, 1076, "drop shadow");
		}

		public virtual string getToolTipsText()
		{
			return ToolTipsText;
		}

		public virtual void setToolTipsTextFormula(FormulaField newFormula)
		{
			FormulaField.ResetAndDetach(ToolTipsTextFormula);
			ToolTipsTextFormula = BindFormula(newFormula, 1008, "quick info text");
		}

		/// <summary>
		/// Each listener is told of the removal, and then the list is emptied. A listener that
		/// removes itself during the loop would shift the indexes.
		/// </summary>
		internal virtual void RemoveAllListeners()
		{
			if (RemoveListeners == null)
			{
				return;
			}
			for (int i = 0; i < RemoveListeners.size(); i++)
			{
				((RenderDataCache.ElementRemoveListener)RemoveListeners.get(i)).remove(this);
			}
			RemoveListeners.clear();
		}

		public virtual void addListener(RenderDataCache.ElementRemoveListener erl)
		{
			// The list is created only when a first listener arrives. The same listener can be
			// added twice, and it is then told of the removal twice.
			if (RemoveListeners == null)
			{
				RemoveListeners = new ArrayList();
			}
			RemoveListeners.add(erl);
		}

		public virtual void removeListener(RenderDataCache.ElementRemoveListener erl)
		{
			if (RemoveListeners == null)
			{
				return;
			}
			// java.util.ArrayList.remove(Object) drops only the first match, so a listener added
			// twice stays registered once.
			RemoveListeners.remove(erl);
		}

		/// <summary>
		/// This is a shallow clone, so formulas, the bound field, the parent section and the
		/// listener list are shared with the original. Gives null if cloning is refused.
		/// </summary>
		internal virtual Element CloneElement()
		{
			try
			{
				return (Element)base.clone();
			}
			catch (CloneNotSupportedException)
			{
			}
			return null;
		}

		/// <summary>
		/// The numbers must stay in step with the type constants and getTypeAsString. The type
		/// codes 70, 71 and 72 are not registered here.
		/// </summary>
		internal static void RegisterTypeNames(StringIntMap sim)
		{
			sim.put("Text", 35);
			sim.put("FieldElement", 36);
			sim.put("Line", 37);
			sim.put("Box", 38);
			sim.put("Diagram", 42);
			sim.put("Picture", 46);
			sim.put("Subreport", 39);
			sim.put("BlobField", 48);
			sim.put("Crosstab", 49);
			sim.put("CrosstabRow", 51);
			sim.put("CrosstabColumn", 52);
			sim.put("CrosstabCell", 50);
			sim.put("Paragraph", 58);
			sim.put("TextPart", 59);
			sim.put("FieldPart", 60);
			sim.put("JavaBean", 68);
		}

		internal override void changeAllAliases(string oldAlias, string newAlias, Datasource dc)
		{
			// The alias change reaches the bound field first and then the inherited formulas and
			// state in the base class.
			if (BoundField != null)
			{
				BoundField.changeAllAliases(oldAlias, newAlias, dc);
			}
			base.changeAllAliases(oldAlias, newAlias, dc);
		}

		/// <summary>
		/// Each formula read from a file is routed by its property token to its field. Unknown
		/// tokens go to the base class.
		/// </summary>
		internal override void StoreFormulaField(FormulaField ff)
		{
			// Each case must use the token that the matching set*Formula method passes to
			// BindFormula, for example 1075 for tight horizontal. Otherwise a formula read back
			// lands in the wrong field.
			switch (ff.propertyToken)
			{
			case 1002:
				SuppressIfDuplicatedFormula = ff;
				break;
			case 1003:
				HorAlignFormula = ff;
				break;
			case 1004:
				CanGrowFormula = ff;
				break;
			case 1007:
				CloseBorderOnPageBreakFormula = ff;
				break;
			case 1008:
				ToolTipsTextFormula = ff;
				break;
			case 1097:
				HyperlinkUrlFormula = ff;
				break;
			case 1010:
				ManualFormatFormula = ff;
				break;
			case 1061:
				DataFormula = ff;
				break;
			case 1069:
				LeftLineStyleFormula = ff;
				break;
			case 1070:
				RightLineStyleFormula = ff;
				break;
			case 1071:
				TopLineStyleFormula = ff;
				break;
			case 1072:
				BottomLineStyleFormula = ff;
				break;
			case 1074:
				ForeColorFormula = ff;
				break;
			case 1075:
				TightHorizontalFormula = ff;
				break;
			case 1076:
				DropShadowFormula = ff;
				break;
			default:
				base.StoreFormulaField(ff);
				break;
			}
		}

		public override void setReferences()
		{
			// After loading, the element registers again as a holder of its bound field and
			// records that field with the renderer's field list.
			base.setReferences();
			if (BoundField != null)
			{
				BoundField.addReferenceHolder(this);
				Renderer.getFields().RaiseRefreshEvent(BoundField, 2);
			}
		}

		/// <summary>
		/// Every getter used here gives a default formula when none is set, so the list holds one
		/// entry per property rather than null.
		/// </summary>
		public override List getPropertyFormulas()
		{
			// The base formulas come first, then these thirteen in a fixed order, so a caller that
			// reads the list by position depends on this order.
			List propertyFormulas = base.getPropertyFormulas();
			propertyFormulas.add(getSuppressIfDuplicatedFormula());
			propertyFormulas.add(getHorAlignFormula());
			propertyFormulas.add(getCanGrowFormula());
			propertyFormulas.add(getCloseBorderOnPageBreakFormula());
			propertyFormulas.add(getToolTipsTextFormula());
			propertyFormulas.add(getHyperlinkUrlFormula());
			propertyFormulas.add(getLeftLineStyleFormula());
			propertyFormulas.add(getRightLineStyleFormula());
			propertyFormulas.add(getTopLineStyleFormula());
			propertyFormulas.add(getBottomLineStyleFormula());
			propertyFormulas.add(getForeColorFormula());
			propertyFormulas.add(getTightHorizontalFormula());
			propertyFormulas.add(getDropShadowFormula());
			return propertyFormulas;
		}

		public virtual bool isInCrossTab()
		{
			return InCrossTab;
		}

		public void setListStack(IntStack listStack)
		{
			// Passing null makes the next getListStack call build a new empty stack.
			// setBulletValueStack behaves the same way.
			ListStack = listStack;
		}

		public void setBulletValueStack(IntStack bulletValueStack)
		{
			BulletValueStack = bulletValueStack;
		}

		/// <summary>
		/// Both stacks are created on first use, because they are not serialised and are null after
		/// deserialisation.
		/// </summary>
		public IntStack getBulletValueStack()
		{
			if (BulletValueStack == null)
			{
				BulletValueStack = new IntStack();
			}
			return BulletValueStack;
		}

		public IntStack getListStack()
		{
			if (ListStack == null)
			{
				ListStack = new IntStack();
			}
			return ListStack;
		}

		public override NodeParser parseElement(XMLTag group, string tag, global::org.xml.sax.Attributes atts, Map parserMap)
		{
			// The tag name is resolved first. A tag that is neither a formula nor an element has
			// map slot 0 or 3 to 7 and goes on to the group handling below.
			XMLTag tagValue = XMLTag.getValueOf(tag);
			switch (EnumOrdinalMaps.XmlTagMap[tagValue.ordinal()])
			{
			case 1:
				try
				{
					// The formula is first bound with the placeholder text "0" and token 3. Its
					// text is then cleared, its value type is set to -1, and it takes the token
					// from the "propertyType" attribute when that is present.
					FormulaField.InitializeFormulaFieldStatics();
					FormulaField formulaField = new FormulaField(Renderer);
					formulaField.setFormulaType(3);
					formulaField.SetFormulaText("0");
					BindFormula(formulaField, 3, "");
					switch (type)
					{
					// Paragraphs, text parts and field parts also record themselves as the
					// formula's property element.
					case 58:
					case 59:
					case 60:
						formulaField.propertyElement = this;
						break;
					}
					formulaField.SetFormulaText("");
					formulaField.valueType = -1;
					string value = atts.getValue("propertyType");
					if (value != null)
					{
						formulaField.propertyToken = PropertyConstants.toToken(value);
					}
					return formulaField;
				}
				catch (System.Exception e)
				{
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					return null;
				}
			// An Element tag produces a new child parser only through Text.addParagraph. Otherwise
			// the tag is treated like any other tag below.
			case 2:
			{
				string typeName = atts.getValue("type");
				if (typeName != null)
				{
					ElementType elementType = ElementType.DefaultElementTypeInstance;
					try
					{
						elementType = ElementType.valueOf(typeName);
					}
					catch (IllegalArgumentException)
					{
					}
					// Only a Text element can start a Paragraph child. For any other element, or
					// any other type, parsing goes on below.
					if (EnumOrdinalMaps.ParagraphTypeMap[elementType.ordinal()] == 1 && this is Text text)
					{
						return text.addParagraph();
					}
				}
				break;
			}
			}
			// Simple property tags carry their data in a "value" attribute. A tag without one is
			// ignored.
			if (group != null)
			{
				string value = atts.getValue("value");
				if (value == null)
				{
					return null;
				}
				// Example: inside a BorderProperties group, the tag "LeftBorder" with value="2"
				// selects slot 4, and ParseBorderValue sets LeftLineStyle to 2. Groups with slot
				// 0, 6 or 7 are ignored.
				switch (EnumOrdinalMaps.XmlTagMap[group.ordinal()])
				{
				case 3:
					ParseCommonValue(tag, value);
					break;
				case 4:
					ParseBorderValue(tag, value);
					break;
				case 5:
					ParseHyperlinkValue(tag, value);
					break;
				}
			}
			return null;
		}

		/// <summary>
		/// Character data between tags is ignored, because element values arrive in attributes.
		/// </summary>
		public override void parseText(string textData, Map parserMap)
		{
		}

		/// <summary>
		/// Empty hook for string properties given as name and value. This base class stores none.
		/// </summary>
		internal virtual void ApplyStringProperty(string str1, string str2)
		{
		}

		/// <summary>
		/// A property is written only when it differs from the default in the map, so files stay
		/// small and reading them back restores the defaults. The whole block is left out when it
		/// has nothing to write.
		/// </summary>
		internal virtual void WriteCommonProperties(PrintWriter pw, int i, TypedValueMap defaults)
		{
			string indent = BaseUtils.getIndent(i);
			i++;
			StringBuilder sb = new StringBuilder();
			// Plain values are written first and formulas after them. The VerticalAlign,
			// TextRotation and FontColor tags, which ParseCommonValue can read, are not written
			// here.
			if (!defaults.MatchesBool(1001, Suppress))
			{
				XmlHelper.AppendProperty(sb, i, PropertyName.SuppressInstance.name(), XmlHelper.BoolToString(Suppress));
			}
			WriteHorAlign(sb, i, defaults);
			if (!defaults.MatchesBool(1006, KeepTogether))
			{
				XmlHelper.AppendProperty(sb, i, PropertyName.KeepTogetherInstance.name(), XmlHelper.BoolToString(KeepTogether));
			}
			if (!defaults.MatchesBool(1007, CloseBorderOnPageBreak))
			{
				XmlHelper.AppendProperty(sb, i, PropertyName.CloseBorderOnPageBreakInstance.name(), XmlHelper.BoolToString(CloseBorderOnPageBreak));
			}
			if (!defaults.MatchesBool(1004, CanGrow))
			{
				XmlHelper.AppendProperty(sb, i, PropertyName.CanGrowInstance.name(), XmlHelper.BoolToString(CanGrow));
			}
			// CanGrowCount is written only while CanGrow is true, so the count of a non-growing
			// element is lost on a save and reload.
			if (CanGrow && !defaults.MatchesInt(1005, CanGrowCount))
			{
				XmlHelper.AppendProperty(sb, i, PropertyName.CanGrowCountInstance.name(), XmlHelper.IntToString(CanGrowCount));
			}
			// A tooltip is written whenever it is not empty, because there is no default entry for
			// it.
			if (ToolTipsText != null && ToolTipsText.Length > 0)
			{
				XmlHelper.AppendProperty(sb, i, PropertyName.QuickInfoTextInstance.name(), ToolTipsText);
			}
			if (!defaults.MatchesBool(1002, SuppressIfDuplicated))
			{
				XmlHelper.AppendProperty(sb, i, PropertyName.SuppressIfDuplicatedInstance.name(), XmlHelper.BoolToString(SuppressIfDuplicated));
			}
			// These labels match the names the set*Formula methods pass to BindFormula, such as
			// "can grow" and "quick info text". "suppress" and "keep together" belong to formulas
			// held by the base class.
			if (SuppressFormula != null)
			{
				SuppressFormula.WriteXml(sb, i, "suppress");
			}
			if (SuppressIfDuplicatedFormula != null)
			{
				SuppressIfDuplicatedFormula.WriteXml(sb, i, "suppress if duplicated");
			}
			if (HorAlignFormula != null)
			{
				HorAlignFormula.WriteXml(sb, i, "horizontal align");
			}
			if (CanGrowFormula != null)
			{
				CanGrowFormula.WriteXml(sb, i, "can grow");
			}
			if (KeepTogetherFormula != null)
			{
				KeepTogetherFormula.WriteXml(sb, i, "keep together");
			}
			if (ToolTipsTextFormula != null)
			{
				ToolTipsTextFormula.WriteXml(sb, i, "quick info text");
			}
			if (CloseBorderOnPageBreakFormula != null)
			{
				CloseBorderOnPageBreakFormula.WriteXml(sb, i, "close border on page break");
			}
			if (sb.length() > 0)
			{
				pw.print(new StringBuilder().append(indent).append("<").append("CommonProperties").append(">\n")
					.toString());
				pw.print(sb.toString());
				pw.print(new StringBuilder().append(indent).append("<").append("/").append("CommonProperties")
					.append(">\n")
					.toString());
			}
		}

		internal virtual void WriteBorderProperties(PrintWriter pw, int i, TypedValueMap defaults)
		{
			string indent = BaseUtils.getIndent(i);
			i++;
			StringBuilder sb = new StringBuilder();
			// Tags are written in the order left, right, bottom, top. The parser matches them by
			// name, so this order does not affect reading back.
			if (!defaults.MatchesInt(1069, LeftLineStyle))
			{
				XmlHelper.AppendProperty(sb, i, BorderProperty.LeftBorderInstance.name(), XmlHelper.IntToString(LeftLineStyle));
			}
			if (!defaults.MatchesInt(1070, RightLineStyle))
			{
				XmlHelper.AppendProperty(sb, i, BorderProperty.RightBorderInstance.name(), XmlHelper.IntToString(RightLineStyle));
			}
			if (!defaults.MatchesInt(1072, BottomLineStyle))
			{
				XmlHelper.AppendProperty(sb, i, BorderProperty.BottomBorderInstance.name(), XmlHelper.IntToString(BottomLineStyle));
			}
			if (!defaults.MatchesInt(1071, TopLineStyle))
			{
				XmlHelper.AppendProperty(sb, i, BorderProperty.TopBorderInstance.name(), XmlHelper.IntToString(TopLineStyle));
			}
			if (!defaults.MatchesBool(1075, TightHorizontal))
			{
				XmlHelper.AppendProperty(sb, i, BorderProperty.TightHorizontalInstance.name(), XmlHelper.BoolToString(TightHorizontal));
			}
			if (!defaults.MatchesBool(1076, DropShadow))
			{
				XmlHelper.AppendProperty(sb, i, BorderProperty.DropShadowInstance.name(), XmlHelper.BoolToString(DropShadow));
			}
			if (!defaults.MatchesInt(1074, ForeColor))
			{
				// ForeColor goes out under the BorderColor tag, which ParseBorderValue reads back
				// through setForeColor.
				XmlHelper.AppendProperty(sb, i, BorderProperty.BorderColorInstance.name(), XmlHelper.IntToString(ForeColor));
			}
			if (!defaults.MatchesInt(1073, getBackColor()))
			{
				XmlHelper.AppendProperty(sb, i, BorderProperty.BackgroundColorInstance.name(), XmlHelper.IntToString(getBackColor()));
			}
			// The labels match the BindFormula names in the line-style, colour, tight horizontal
			// and drop shadow setters. "background color" belongs to the base class's back colour
			// formula.
			if (LeftLineStyleFormula != null)
			{
				LeftLineStyleFormula.WriteXml(sb, i, "left border");
			}
			if (RightLineStyleFormula != null)
			{
				RightLineStyleFormula.WriteXml(sb, i, "right border");
			}
			if (TopLineStyleFormula != null)
			{
				TopLineStyleFormula.WriteXml(sb, i, "top border");
			}
			if (BottomLineStyleFormula != null)
			{
				BottomLineStyleFormula.WriteXml(sb, i, "bottom border");
			}
			if (BackColorFormula != null)
			{
				BackColorFormula.WriteXml(sb, i, "background color");
			}
			if (ForeColorFormula != null)
			{
				ForeColorFormula.WriteXml(sb, i, "border color");
			}
			if (TightHorizontalFormula != null)
			{
				TightHorizontalFormula.WriteXml(sb, i, "eng horizontal");
			}
			if (DropShadowFormula != null)
			{
				DropShadowFormula.WriteXml(sb, i, "drop shadow");
			}
			if (sb.length() > 0)
			{
				pw.print(new StringBuilder().append(indent).append("<").append("BorderProperties").append(">\n")
					.toString());
				pw.print(sb.toString());
				pw.print(new StringBuilder().append(indent).append("<").append("/").append("BorderProperties")
					.append(">\n")
					.toString());
			}
		}

		internal virtual void WriteHyperlinkProperties(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			i++;
			StringBuilder sb = new StringBuilder();
			// The URL is written only when it is not empty, because its default in the map is "".
			if (!HyperlinkDefaults.MatchesString(1098, HyperlinkUrl))
			{
				XmlHelper.AppendProperty(sb, i, HyperlinkProperty.UrlInstance.name(), HyperlinkUrl);
			}
			if (HyperlinkUrlFormula != null)
			{
				HyperlinkUrlFormula.WriteXml(sb, i, "target");
			}
			// The manual format formula is kept in this block even though it is not a hyperlink
			// property. StoreFormulaField files it back by token 1010.
			if (ManualFormatFormula != null)
			{
				ManualFormatFormula.WriteXml(sb, i, "manual format");
			}
			if (sb.length() > 0)
			{
				pw.print(new StringBuilder().append(indent).append("<").append("HyperlinkProperties").append(">\n")
					.toString());
				pw.print(sb.toString());
				pw.print(new StringBuilder().append(indent).append("<").append("/").append("HyperlinkProperties")
					.append(">\n")
					.toString());
			}
		}

		/// <summary>
		/// These defaults decide what WriteCommonProperties and WriteBorderProperties leave out.
		/// KeepTogether defaults to false, CloseBorderOnPageBreak to true and the back colour to
		/// -1, matching what the constructor sets.
		/// </summary>
		static Element()
		{
			DefaultProperties = new TypedValueMap();
			DefaultProperties.put(1006, Boolean.FALSE);
			DefaultProperties.put(1007, Boolean.TRUE);
			DefaultProperties.put(1073, new Integer(-1));
			HyperlinkDefaults = new TypedValueMap();
			HyperlinkDefaults.put(1098, "");
			ExtendedDefaults = new TypedValueMap();
			ExtendedDefaults.put(121212, new Double(1.0));
			ExtendedDefaults.put(121213, new Integer(int.MinValue));
		}
	}
}
