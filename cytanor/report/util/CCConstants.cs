/*
 * Holds the report engine's shared numeric codes and measures: twip conversions, object-kind
 * identifiers, initialization states, bullet and line-pattern sizes, value type codes and function
 * codes. Every constant is declared twice with equal values, once on the CCConstants interface and
 * once in the nested __Fields class, and can be read through either. A change to a literal must be
 * made in both places to keep them equal. FunctionType wraps the four FUNC_ codes as Java-style
 * enum instances whose GetCode returns the matching FUNC_ value, and its __Enum mirrors their
 * ordinals.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;



namespace cytanor.report.util;

/// <summary>
/// Declares no methods, only constants and nested types, so referencing the interface serves only
/// to reach these values.
/// </summary>
[SourceFile("SourceFile")]
public interface CCConstants
{
    /// <summary>
    /// Repeats each interface constant with the same literal value, except BULLET_COLOR, which
    /// reads the interface's own field and so refers to the same Color object rather than a
    /// separate one.
    /// </summary>
    [HideFromJava]
    public static class __Fields
    {
        public const int TWIPS_PER_PIXEL = 15;

        public const int TWIPS_PER_POINT = 20;

        public const int SHADOW_SHIFT_TWIPS = 75;

        public const int BORDER_DISTANCE = 15;

        public const int CACHE_MIN_PAGE_SIZE = 100000;

        /// <summary>
        /// The two RDC_ codes are 0 and 2, and no RDC_ constant takes 1.
        /// </summary>
        public const int RDC_GET_CONNECTION_DATA = 0;

        public const int RDC_GET_CONNECTION = 2;

        /// <summary>
        /// From here to RD_INTERACTIVE_SORTING the codes run without a gap from 1 to 72, with the
        /// printer, font, chart definition and FL_ entries placed among the RD_ ones.
        /// </summary>
        public const int RD_REPORT_DEFINITION = 1;

        public const int DEFAULT_PRINTER = 2;

        public const int UN_PRINTER = 3;

        public const int SPECIFIC_PRINTER = 4;

        public const int FONT_MANAGER = 5;

        public const int TYPE_FACE = 6;

        public const int LOGICAL_FONT = 7;

        public const int RD_PAGE_MANAGER = 8;

        public const int RD_FIELD_MANAGER = 9;

        public const int RD_SPECIAL_VARIABLE_FIELD_DEFINITION = 10;

        public const int RD_SUMMARY_FIELD_DEFINITION = 11;

        public const int RD_GROUP_NAME_FIELD_DEFINITION = 12;

        public const int RD_FORMULA_FIELD_DEFINITION = 13;

        public const int RD_DATABASE_FIELD_DEFINITION = 14;

        public const int RD_SORT_FIELD = 15;

        public const int RD_PROMPT_VARIABLE_FIELD_DEFINITION = 16;

        public const int RD_SQL_EXPRESSION_FIELD_DEFINITION = 17;

        public const int RD_VERTICAL_RULER = 18;

        public const int RD_HORIZONTAL_GUIDE_LINE = 19;

        public const int RD_GUIDE_LINE_CONNECTION = 20;

        public const int RD_HORIZONTAL_RULER = 21;

        public const int RD_VERTICAL_GUIDE_LINE = 22;

        public const int RD_AREA = 23;

        public const int RD_PAGE_AREA_PAIR = 24;

        public const int RD_PAGE_HEADER = 25;

        public const int RD_PAGE_FOOTER = 26;

        public const int RD_REPORT_AREA_PAIR = 27;

        public const int RD_REPORT_HEADER = 28;

        public const int RD_REPORT_FOOTER = 29;

        public const int RD_GROUP_AREA_PAIR = 30;

        public const int RD_GROUP_HEADER = 31;

        public const int RD_GROUP_FOOTER = 32;

        public const int RD_DETAIL_AREA_PAIR = 33;

        public const int RD_DETAIL = 34;

        public const int RD_TEXT_OBJECT = 35;

        public const int RD_FIELD_OBJECT = 36;

        public const int RD_LINE_OBJECT = 37;

        public const int RD_BOX_OBJECT = 38;

        public const int RD_SUBREPORT_OBJECT = 39;

        public const int RD_SUBREPORT_PROMPT_LINK = 40;

        public const int RD_PROMPT_VARIABLE_LINK_ITEM = 41;

        public const int RD_CHART_OBJECT = 42;

        public const int CHART_DEFINITION_GROUP = 43;

        public const int CHART_DEFINITION_REPORT = 44;

        public const int RD_CROSS_TAB_CHART_DEFINITION = 45;

        public const int RD_OLE_OBJECT = 46;

        public const int RD_OLE_ITEM = 47;

        public const int RD_BLOB_FIELD_OBJECT = 48;

        public const int RD_CROSS_TAB_OBJECT = 49;

        public const int RD_CROSS_TAB_CELL = 50;

        public const int RD_CROSS_TAB_ROW = 51;

        public const int RD_CROSS_TAB_COLUMN = 52;

        public const int RD_FIELD_OBJECT_IN_CROSS_TAB = 53;

        public const int RD_TEXT_OBJECT_IN_CROSS_TAB = 54;

        public const int RD_CONTAINER_REFERENCE = 55;

        public const int RD_OBJECT_FORMAT = 56;

        public const int RD_ADORNMENT_TYPE = 57;

        public const int RD_PARAGRAPH = 58;

        public const int RD_TEXT_ELEMENT = 59;

        public const int RD_FIELD_ELEMENT = 60;

        public const int RD_FONT_COLOR = 61;

        public const int RD_FIELD_FORMAT = 62;

        public const int RD_VALUE_RANGE_LIST = 63;

        public const int RD_VALUE_RANGE = 64;

        public const int RD_FORMULA_INTERFACE = 65;

        public const int FL_FORMULA_VARIABLE_MANAGER = 66;

        public const int FL_FORMULA_VARIABLE = 67;

        public const int RD_JAVA_BEAN_OBJECT = 68;

        public const int RD_CROSS_TAB_SECTION = 69;

        public const int RD_SIGNATURE = 70;

        public const int RD_FORMFIELD = 71;

        public const int RD_INTERACTIVE_SORTING = 72;

        /// <summary>
        /// The three states are numbered in order: not initialized 0, initializing 1, initialized
        /// 2.
        /// </summary>
        public const int RC_STATUS_NOT_INITIALIZED = 0;

        public const int RC_STATUS_INITIALIZING = 1;

        public const int RC_STATUS_INITIALIZED = 2;

        public const int BULLET_CIRCLE_DIAMETER = 90;

        public const int BULLET_SQUARE_WIDTH = 75;

        public static readonly java.awt.Color BULLET_COLOR = CCConstants.BULLET_COLOR;

        public const int DASHED_LINE_LENGTH = 5;

        public const int DASHED_INTERVAL_LENGTH = 5;

        public const int DOTTED_LINE_LENGTH = 1;

        public const int DOTTED_INTERVAL_LENGTH = 1;

        public const string PROPERTY_CHECKER = "PropertyChecker";

        /// <summary>
        /// Type codes skip 12 and 13, and TYPE_CURSOR and TYPE_UNKNOWN are negative, outside the
        /// positive range of the other type codes.
        /// </summary>
        public const int TYPE_NUMBER = 6;

        public const int TYPE_CURRENCY = 7;

        public const int TYPE_BOOLEAN = 8;

        public const int TYPE_DATE = 9;

        public const int TYPE_TIME = 10;

        public const int TYPE_STRING = 11;

        public const int TYPE_BINARY = 14;

        public const int TYPE_DATETIME = 15;

        public const int TYPE_CURSOR = -10;

        public const int TYPE_UNKNOWN = -1;

        public const int COLOR_NOT_SET = -1;

        /// <summary>
        /// These four values are the codes carried by the FunctionType instances, and they must
        /// stay equal to the literals in its static constructor.
        /// </summary>
        public const int FUNC_PASSWORD = 8;

        public const int FUNC_SPROC = 5;

        public const int FUNC_PROMPT = 6;

        public const int FUNC_DATASOURCE = 14;

        public const int NEW_EVALUATE_TIME_VERSION = 9;
    }

    /// <summary>
    /// A twip is one twentieth of a point, so at 15 twips per pixel a 100-pixel width is 1500
    /// twips, and at TWIPS_PER_POINT that is 75 points.
    /// </summary>
    public const int TWIPS_PER_PIXEL = 15;

    public const int TWIPS_PER_POINT = 20;

    /// <summary>
    /// 75 twips is 5 pixels at TWIPS_PER_PIXEL, or 3.75 points at TWIPS_PER_POINT.
    /// </summary>
    public const int SHADOW_SHIFT_TWIPS = 75;

    /// <summary>
    /// 15 twips, exactly one pixel at TWIPS_PER_PIXEL.
    /// </summary>
    public const int BORDER_DISTANCE = 15;

    public const int CACHE_MIN_PAGE_SIZE = 100000;

    public const int RDC_GET_CONNECTION_DATA = 0;

    public const int RDC_GET_CONNECTION = 2;

    /// <summary>
    /// Codes overlap across families. TYPE_FACE and TYPE_NUMBER are both 6, and DEFAULT_PRINTER,
    /// RDC_GET_CONNECTION and RC_STATUS_INITIALIZED are all 2, so a bare int cannot show which
    /// family it came from.
    /// </summary>
    public const int RD_REPORT_DEFINITION = 1;

    public const int DEFAULT_PRINTER = 2;

    public const int UN_PRINTER = 3;

    public const int SPECIFIC_PRINTER = 4;

    public const int FONT_MANAGER = 5;

    public const int TYPE_FACE = 6;

    public const int LOGICAL_FONT = 7;

    public const int RD_PAGE_MANAGER = 8;

    public const int RD_FIELD_MANAGER = 9;

    public const int RD_SPECIAL_VARIABLE_FIELD_DEFINITION = 10;

    public const int RD_SUMMARY_FIELD_DEFINITION = 11;

    public const int RD_GROUP_NAME_FIELD_DEFINITION = 12;

    public const int RD_FORMULA_FIELD_DEFINITION = 13;

    public const int RD_DATABASE_FIELD_DEFINITION = 14;

    public const int RD_SORT_FIELD = 15;

    public const int RD_PROMPT_VARIABLE_FIELD_DEFINITION = 16;

    public const int RD_SQL_EXPRESSION_FIELD_DEFINITION = 17;

    public const int RD_VERTICAL_RULER = 18;

    public const int RD_HORIZONTAL_GUIDE_LINE = 19;

    public const int RD_GUIDE_LINE_CONNECTION = 20;

    public const int RD_HORIZONTAL_RULER = 21;

    public const int RD_VERTICAL_GUIDE_LINE = 22;

    public const int RD_AREA = 23;

    public const int RD_PAGE_AREA_PAIR = 24;

    public const int RD_PAGE_HEADER = 25;

    public const int RD_PAGE_FOOTER = 26;

    public const int RD_REPORT_AREA_PAIR = 27;

    public const int RD_REPORT_HEADER = 28;

    public const int RD_REPORT_FOOTER = 29;

    public const int RD_GROUP_AREA_PAIR = 30;

    public const int RD_GROUP_HEADER = 31;

    public const int RD_GROUP_FOOTER = 32;

    public const int RD_DETAIL_AREA_PAIR = 33;

    public const int RD_DETAIL = 34;

    public const int RD_TEXT_OBJECT = 35;

    public const int RD_FIELD_OBJECT = 36;

    public const int RD_LINE_OBJECT = 37;

    public const int RD_BOX_OBJECT = 38;

    public const int RD_SUBREPORT_OBJECT = 39;

    public const int RD_SUBREPORT_PROMPT_LINK = 40;

    public const int RD_PROMPT_VARIABLE_LINK_ITEM = 41;

    public const int RD_CHART_OBJECT = 42;

    public const int CHART_DEFINITION_GROUP = 43;

    public const int CHART_DEFINITION_REPORT = 44;

    public const int RD_CROSS_TAB_CHART_DEFINITION = 45;

    public const int RD_OLE_OBJECT = 46;

    public const int RD_OLE_ITEM = 47;

    public const int RD_BLOB_FIELD_OBJECT = 48;

    public const int RD_CROSS_TAB_OBJECT = 49;

    public const int RD_CROSS_TAB_CELL = 50;

    public const int RD_CROSS_TAB_ROW = 51;

    public const int RD_CROSS_TAB_COLUMN = 52;

    public const int RD_FIELD_OBJECT_IN_CROSS_TAB = 53;

    public const int RD_TEXT_OBJECT_IN_CROSS_TAB = 54;

    public const int RD_CONTAINER_REFERENCE = 55;

    public const int RD_OBJECT_FORMAT = 56;

    public const int RD_ADORNMENT_TYPE = 57;

    public const int RD_PARAGRAPH = 58;

    public const int RD_TEXT_ELEMENT = 59;

    public const int RD_FIELD_ELEMENT = 60;

    public const int RD_FONT_COLOR = 61;

    public const int RD_FIELD_FORMAT = 62;

    public const int RD_VALUE_RANGE_LIST = 63;

    public const int RD_VALUE_RANGE = 64;

    public const int RD_FORMULA_INTERFACE = 65;

    public const int FL_FORMULA_VARIABLE_MANAGER = 66;

    public const int FL_FORMULA_VARIABLE = 67;

    public const int RD_JAVA_BEAN_OBJECT = 68;

    public const int RD_CROSS_TAB_SECTION = 69;

    public const int RD_SIGNATURE = 70;

    public const int RD_FORMFIELD = 71;

    public const int RD_INTERACTIVE_SORTING = 72;

    public const int RC_STATUS_NOT_INITIALIZED = 0;

    public const int RC_STATUS_INITIALIZING = 1;

    public const int RC_STATUS_INITIALIZED = 2;

    public const int BULLET_CIRCLE_DIAMETER = 90;

    public const int BULLET_SQUARE_WIDTH = 75;

    /// <summary>
    /// This is static readonly rather than const because a Color object is not a compile-time
    /// constant. It is created when the interface's static fields initialize, and
    /// __Fields.BULLET_COLOR reads it from here.
    /// </summary>
    public static readonly java.awt.Color BULLET_COLOR = java.awt.Color.BLACK;

    /// <summary>
    /// Dashed lines pair 5 units drawn with 5 skipped, a 10-unit period, while the dotted pair
    /// below uses 1 and 1, a 2-unit period.
    /// </summary>
    public const int DASHED_LINE_LENGTH = 5;

    public const int DASHED_INTERVAL_LENGTH = 5;

    public const int DOTTED_LINE_LENGTH = 1;

    public const int DOTTED_INTERVAL_LENGTH = 1;

    public const string PROPERTY_CHECKER = "PropertyChecker";

    public const int TYPE_NUMBER = 6;

    public const int TYPE_CURRENCY = 7;

    public const int TYPE_BOOLEAN = 8;

    public const int TYPE_DATE = 9;

    public const int TYPE_TIME = 10;

    public const int TYPE_STRING = 11;

    public const int TYPE_BINARY = 14;

    public const int TYPE_DATETIME = 15;

    public const int TYPE_CURSOR = -10;

    /// <summary>
    /// TYPE_UNKNOWN and COLOR_NOT_SET share -1, so the value alone does not tell whether a type or
    /// a color is the thing not set.
    /// </summary>
    public const int TYPE_UNKNOWN = -1;

    public const int COLOR_NOT_SET = -1;

    /// <summary>
    /// The FUNC_ values are not in ascending order by name, so code should match them by value and
    /// not by position.
    /// </summary>
    public const int FUNC_PASSWORD = 8;

    public const int FUNC_SPROC = 5;

    public const int FUNC_PROMPT = 6;

    public const int FUNC_DATASOURCE = 14;

    public const int NEW_EVALUATE_TIME_VERSION = 9;

    /// <summary>
    /// A Java-style enum over the four FUNC_ codes. Each instance carries a name and an ordinal,
    /// passed explicitly to java.lang.Enum, plus a code. The static constructor creates all four
    /// once, and the properties below return those same instances.
    /// </summary>
    [Serializable]
    [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
    [Signature("Ljava/lang/Enum<Lcom/solrivik/report/util/CCConstants$a;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
    public sealed class FunctionType : java.lang.Enum
    {
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionType PromptItem;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionType SprocItem;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionType PasswordItem;

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionType DataSourceItem;

        /// <summary>
        /// Holds the FUNC_ value for this instance and is set only in the constructor.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int code;

        /// <summary>
        /// Holds the instances in ordinal order. values hands out copies, so callers cannot reorder
        /// or replace entries in this array.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static FunctionType[] allValues;

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitStatics()
        {
        }

        /// <summary>
        /// Returns the stored code, for example 14 for DataSource, equal to FUNC_DATASOURCE, or 6
        /// for Prompt, equal to FUNC_PROMPT.
        /// </summary>
        [LineNumberTable(264)]
        public int GetCode()
        {
            return code;
        }

        /// <summary>
        /// Each call returns a fresh clone, so changing the returned array leaves later calls and
        /// the shared array unaffected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(246)]
        public static FunctionType[] values()
        {
            return (FunctionType[])allValues.Clone();
        }

        /// <summary>
        /// The first argument becomes the enum name and the second its ordinal, both kept by
        /// java.lang.Enum. The third is the FUNC_ code returned by GetCode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 79, 162, 107, 104 })]
        [Signature("(I)V")]
        private FunctionType(string str, int i1, int i2)
            : base(str, i1)
        {
            code = i2;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Matches against the names given in the static constructor, which are lowercase:
        /// valueOf("sproc") returns Sproc, while valueOf("Sproc") finds no match.
        /// java.lang.Enum.valueOf throws IllegalArgumentException for an unknown name and
        /// NullPointerException for null.
        /// </summary>
        [LineNumberTable(246)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FunctionType valueOf(string name)
        {
            return (FunctionType)java.lang.Enum.valueOf(ClassLiteral<FunctionType>.Value, name);
        }

        /// <summary>
        /// Ordinals are literals here, not positions. They must stay 0 to 3 in step with __Enum and
        /// the array order, or ordinal, values and __Enum will disagree.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 81, 162, 63, 39 })]
        static FunctionType()
        {
            PromptItem = new FunctionType("prompt", 0, 6);
            SprocItem = new FunctionType("sproc", 1, 5);
            // Password gets ordinal 2 but code 8, so ordinal and code must not be used in place of
            // each other.
            PasswordItem = new FunctionType("password", 2, 8);
            DataSourceItem = new FunctionType("datasource", 3, 14);
            // The array follows ordinals 0 to 3, so values()[i] has ordinal i. For example,
            // values()[3] is DataSource.
            allValues = new FunctionType[4]
            {
                PromptItem,
                SprocItem,
                PasswordItem,
                DataSourceItem
            };
        }

        /// <summary>
        /// Each property returns the internal static field itself, so an instance from a property
        /// and one from values or valueOf compare equal by reference.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionType Prompt
        {
            [HideFromJava]
            get
            {
                return PromptItem;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionType Sproc
        {
            [HideFromJava]
            get
            {
                return SprocItem;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionType Password
        {
            [HideFromJava]
            get
            {
                return PasswordItem;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionType DataSource
        {
            [HideFromJava]
            get
            {
                return DataSourceItem;
            }
        }

        /// <summary>
        /// The numbers equal the ordinals given in the static constructor, not the FUNC_ codes.
        /// Password is 2 here, while its GetCode returns 8.
        /// </summary>
        [Serializable]
        [HideFromJava]
        public enum __Enum
        {
            Prompt = 0,
            Sproc = 1,
            Password = 2,
            DataSource = 3
        }
    }
}
