/*
 * Groups the helper types the report engine keeps beside its main class. FieldType is a fixed set
 * of nine field kinds, looked up by exact name through a map. EnumSwitchMaps turns XMLTag and
 * FieldType ordinals into case numbers that start at 1. EngineCache holds one engine's datasource,
 * field, configuration and attached flag behind static get/set pairs. EngineErrorHandler rebuilds
 * engine state after the object is read back from a stream. SubtreeParser consumes XML content
 * without building anything and records any text it meets as an error.
 */
using System;
namespace cytanor.report
{
	public partial class Engine : global::java.lang.Object, global::cytanor.report.ReportGenerator, global::cytanor.report.parser.NodeParser, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Enum of nine field kinds with ordinals 0 to 8 in declaration order. It is created once,
		/// by the static constructor below. The ordinal of each constant is used as an index into
		/// EnumSwitchMaps.FieldKindOrdinals, so adding or reordering constants changes those
		/// indexes.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/solrivik/report/Engine$b;>;")]
		internal sealed class FieldType : global::java.lang.Enum
		{
			/// <summary>
			/// Maps each constant's exact, case-sensitive name to the constant. It is filled only
			/// in the static constructor. Looking up a name that is not present gives null rather
			/// than an exception.
			/// </summary>
			[global::IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/report/Engine$b;>;")]
			private static global::java.util.HashMap byName;
			/// <summary>
			/// Holds the constants in ordinal order. It is never handed out directly: values()
			/// returns a copy, so a caller cannot reorder or overwrite the shared array.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			private static global::cytanor.report.Engine.FieldType[] allValues;
			/// <summary>
			/// Each public constant is assigned once in the static constructor. The ordinal given
			/// there must equal the constant's position in allValues.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Engine.FieldType FormulaField;
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Engine.FieldType RecordSelection;
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Engine.FieldType GroupSelection;
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Engine.FieldType PromptVarField;
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Engine.FieldType SqlExprField;
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Engine.FieldType SummaryField;
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Engine.FieldType SortField;
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Engine.FieldType GroupNameField;
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
			public static global::cytanor.report.Engine.FieldType UserFunction;
			/// <summary>
			/// The body is empty. Calling it still makes the runtime run the static constructor
			/// first if it has not run yet, so afterwards all constants, allValues and byName are
			/// populated.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName]
            public static void InitializeEnum()
            {}
			/// <summary>
			/// The order of steps matters. The constants are built first, then allValues, then
			/// byName, because the array and the map read the constant fields. Building them
			/// earlier would store nulls in the array and the map.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 155, 0, 162, 63, 114, 159, 54, 139, 118, 118, 118, 118, 118, 118, 118, 118, 118 })]
			static FieldType()
			{
				// Ordinals are passed explicitly and run 0 to 8. For example, SortField is given
				// 6, so SortField.ordinal() is 6 and it indexes slot 6 of any ordinal-sized table.
				global::cytanor.report.Engine.FieldType.FormulaField = new global::cytanor.report.Engine.FieldType("FormulaField", 0);
				global::cytanor.report.Engine.FieldType.RecordSelection = new global::cytanor.report.Engine.FieldType("RecordSelection", 1);
				global::cytanor.report.Engine.FieldType.GroupSelection = new global::cytanor.report.Engine.FieldType("GroupSelection", 2);
				global::cytanor.report.Engine.FieldType.PromptVarField = new global::cytanor.report.Engine.FieldType("PromptVarField", 3);
				global::cytanor.report.Engine.FieldType.SqlExprField = new global::cytanor.report.Engine.FieldType("SqlExprField", 4);
				global::cytanor.report.Engine.FieldType.SummaryField = new global::cytanor.report.Engine.FieldType("SummaryField", 5);
				global::cytanor.report.Engine.FieldType.SortField = new global::cytanor.report.Engine.FieldType("SortField", 6);
				global::cytanor.report.Engine.FieldType.GroupNameField = new global::cytanor.report.Engine.FieldType("GroupNameField", 7);
				global::cytanor.report.Engine.FieldType.UserFunction = new global::cytanor.report.Engine.FieldType("UserFunction", 8);
				// The array order must match the ordinals given above, so that
				// allValues[i].ordinal() == i for every i from 0 to 8.
				global::cytanor.report.Engine.FieldType.allValues = new global::cytanor.report.Engine.FieldType[]
				{
					global::cytanor.report.Engine.FieldType.FormulaField,
					global::cytanor.report.Engine.FieldType.RecordSelection,
					global::cytanor.report.Engine.FieldType.GroupSelection,
					global::cytanor.report.Engine.FieldType.PromptVarField,
					global::cytanor.report.Engine.FieldType.SqlExprField,
					global::cytanor.report.Engine.FieldType.SummaryField,
					global::cytanor.report.Engine.FieldType.SortField,
					global::cytanor.report.Engine.FieldType.GroupNameField,
					global::cytanor.report.Engine.FieldType.UserFunction
				};
				// The keys are the same strings given to the constructors as names. A constant's
				// name() therefore maps back to that constant, and FindByName("GroupNameField")
				// returns GroupNameField.
				global::cytanor.report.Engine.FieldType.byName = new global::java.util.HashMap();
				global::cytanor.report.Engine.FieldType.byName.put("FormulaField", global::cytanor.report.Engine.FieldType.FormulaField);
				global::cytanor.report.Engine.FieldType.byName.put("RecordSelection", global::cytanor.report.Engine.FieldType.RecordSelection);
				global::cytanor.report.Engine.FieldType.byName.put("GroupSelection", global::cytanor.report.Engine.FieldType.GroupSelection);
				global::cytanor.report.Engine.FieldType.byName.put("PromptVarField", global::cytanor.report.Engine.FieldType.PromptVarField);
				global::cytanor.report.Engine.FieldType.byName.put("SqlExprField", global::cytanor.report.Engine.FieldType.SqlExprField);
				global::cytanor.report.Engine.FieldType.byName.put("SummaryField", global::cytanor.report.Engine.FieldType.SummaryField);
				global::cytanor.report.Engine.FieldType.byName.put("SortField", global::cytanor.report.Engine.FieldType.SortField);
				global::cytanor.report.Engine.FieldType.byName.put("GroupNameField", global::cytanor.report.Engine.FieldType.GroupNameField);
				global::cytanor.report.Engine.FieldType.byName.put("UserFunction", global::cytanor.report.Engine.FieldType.UserFunction);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(4666)]
			public static global::cytanor.report.Engine.FieldType[] values()
			{
				// Returns a new nine-element array on every call, a shallow copy of allValues.
				// EnumSwitchMaps uses its Length to size FieldKindOrdinals.
				return (global::cytanor.report.Engine.FieldType[])global::cytanor.report.Engine.FieldType.allValues.Clone();
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(4666)]
			internal static global::cytanor.report.Engine.FieldType FindByName(string str)
			{
				return global::cytanor.report.Engine.FieldType.LookupByName(str);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(4666)]
			[global::IKVM.Attributes.Signature("()V")]
			private FieldType(string str, int i) : base(str, i)
			{
				global::System.GC.KeepAlive(this);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(4681)]
			private static global::cytanor.report.Engine.FieldType LookupByName(string str)
			{
				// HashMap.get compares names exactly. "SortField" resolves to a constant, but
				// "sortfield" or " SortField" returns null, and the cast of null succeeds.
				return (global::cytanor.report.Engine.FieldType) global::cytanor.report.Engine.FieldType.byName.@get(str);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(4666)]
			public static global::cytanor.report.Engine.FieldType valueOf(string name)
			{
				// Resolves through java.lang.Enum.valueOf with this type's class literal. Unlike
				// FindByName, an unknown name throws IllegalArgumentException and a null name
				// throws NullPointerException.
				return (global::cytanor.report.Engine.FieldType) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.report.Engine.FieldType>.Value, name);
			}
		}
		
		internal partial class EnumSwitchMaps : global::java.lang.Object
		{
			/// <summary>
			/// Builds two tables indexed by enum ordinal. Each slot holds a case number starting at
			/// 1, and a slot that is never assigned keeps 0, so a switch reading the table branches
			/// on these numbers rather than on raw ordinals. For example, XMLTag.Join gets case 6
			/// at index Join.ordinal(), and FieldType.SortField (ordinal 6) gets
			/// FieldKindOrdinals[6] = 7.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 154, 222, 162, 255, 161, 169, 159, 178 })]
			static EnumSwitchMaps()
			{
				// Sized to the full number of XMLTag constants, so every tag's ordinal is a valid
				// index. Tags not listed below keep the value 0.
				global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals = new int[global::cytanor.report.parser.XMLTag.values().Length];
				try
				{
					// Each tag gets its own try block. A NoSuchFieldError for one constant then
					// leaves only that slot at 0, and the remaining assignments still run.
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.Report.ordinal()] = 1;
				}
				catch (global::System.Exception ex)
				{
					// Only a NoSuchFieldError is swallowed. MapException returns null for any
					// other exception type, and that exception is rethrown unchanged.
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.Datasource.ordinal()] = 2;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.DataSourceConfiguration.ordinal()] = 3;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.property.ordinal()] = 4;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.TableSource.ordinal()] = 5;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.Join.ordinal()] = 6;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.Database.ordinal()] = 7;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.ReportProperties.ordinal()] = 8;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.AreaPair.ordinal()] = 9;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					// The tag ets gets case 10, like any other listed tag.
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.ets.ordinal()] = 10;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.TagOrdinals[global::cytanor.report.parser.XMLTag.Field.ordinal()] = 11;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				// Sized from FieldType.values().Length, which is 9. Reading FieldType here makes
				// its static constructor run first, so the constants are non-null when their
				// ordinals are taken.
				global::cytanor.report.Engine.EnumSwitchMaps.FieldKindOrdinals = new int[global::cytanor.report.Engine.FieldType.values().Length];
				try
				{
					// FormulaField has ordinal 0 and gets case 1. In this table every case number
					// equals ordinal + 1 because the listing follows declaration order, but a
					// switch depends only on what the table holds.
					global::cytanor.report.Engine.EnumSwitchMaps.FieldKindOrdinals[global::cytanor.report.Engine.FieldType.FormulaField.ordinal()] = 1;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.FieldKindOrdinals[global::cytanor.report.Engine.FieldType.RecordSelection.ordinal()] = 2;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.FieldKindOrdinals[global::cytanor.report.Engine.FieldType.GroupSelection.ordinal()] = 3;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.FieldKindOrdinals[global::cytanor.report.Engine.FieldType.PromptVarField.ordinal()] = 4;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.FieldKindOrdinals[global::cytanor.report.Engine.FieldType.SqlExprField.ordinal()] = 5;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.FieldKindOrdinals[global::cytanor.report.Engine.FieldType.SummaryField.ordinal()] = 6;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.FieldKindOrdinals[global::cytanor.report.Engine.FieldType.SortField.ordinal()] = 7;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					global::cytanor.report.Engine.EnumSwitchMaps.FieldKindOrdinals[global::cytanor.report.Engine.FieldType.GroupNameField.ordinal()] = 8;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				try
				{
					// UserFunction has ordinal 8 and gets case 9, the last slot of the nine-slot
					// table.
					global::cytanor.report.Engine.EnumSwitchMaps.FieldKindOrdinals[global::cytanor.report.Engine.FieldType.UserFunction.ordinal()] = 9;
				}
				catch (global::System.Exception ex)
				{
					if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.NoSuchFieldError>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
			}
		}
		
		/// <summary>
		/// Adds no members to CallerID. Creating one only runs the base constructor.
		/// </summary>
		private sealed class CallerIdProvider : global::ikvm.@internal.CallerID
		{
			internal CallerIdProvider() : base()
			{
			}
		}
		
		/// <summary>
		/// Per-engine holder for a datasource, a report field, a datasource configuration and an
		/// attached flag. All access goes through static accessors that take the cache as an
		/// explicit argument. Each setter returns the value it stored, so a set can appear inside a
		/// larger expression.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class EngineCache : global::java.lang.Object
		{
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::cytanor.report.Engine Owner;
			private global::cytanor.report.Datasource dataSource;
			private global::cytanor.report.Field reportField;
			private global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfig;
			/// <summary>
			/// Starts as false and changes only through SetAttached.
			/// </summary>
			private bool isAttached;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 94, 130, 112 })]
			private EngineCache(global::cytanor.report.Engine e) : base()
			{
				// Only the owner is recorded. dataSource is set to null explicitly, and
				// reportField, dataSourceConfig and isAttached start at their defaults, null and
				// false, until the setters are called.
				this.Owner = e;
				this.dataSource = null;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(194)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic)]
			internal EngineCache(global::cytanor.report.Engine e1, global::cytanor.report.Engine.EngineErrorHandler e2) : this(e1)
			{
			}
			[global::IKVM.Attributes.LineNumberTable(194)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static global::cytanor.report.config.datasource.DataSourceConfiguration GetDataSourceConfig(global::cytanor.report.Engine.EngineCache cache)
			{
				// Returns null until SetDataSourceConfig has been called on this cache.
				return cache.dataSourceConfig;
			}
			[global::IKVM.Attributes.LineNumberTable(194)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static global::cytanor.report.Datasource SetDataSource(global::cytanor.report.Engine.EngineCache cache, global::cytanor.report.Datasource dataSource)
			{
				// No checks are made. Passing null clears the stored datasource, and the argument
				// is returned as it was given.
				cache.dataSource = dataSource;
				return dataSource;
			}
			[global::IKVM.Attributes.LineNumberTable(194)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static global::cytanor.report.Field SetReportField(global::cytanor.report.Engine.EngineCache cache, global::cytanor.report.Field field)
			{
				// Replaces any earlier field without checks and returns the same field object.
				cache.reportField = field;
				return field;
			}
			[global::IKVM.Attributes.LineNumberTable(194)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static global::cytanor.report.config.datasource.DataSourceConfiguration SetDataSourceConfig(global::cytanor.report.Engine.EngineCache cache, global::cytanor.report.config.datasource.DataSourceConfiguration config)
			{
				// Stores the configuration that GetDataSourceConfig returns later. A null argument
				// clears it.
				cache.dataSourceConfig = config;
				return config;
			}
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 94, 129, 67 })]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static bool SetAttached(global::cytanor.report.Engine.EngineCache cache, bool attached)
			{
				// Returns the flag it was given, so a call can update the cache and feed a
				// condition in one expression.
				cache.isAttached = attached;
				return attached;
			}
			[global::IKVM.Attributes.LineNumberTable(194)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static global::cytanor.report.Datasource GetDataSource(global::cytanor.report.Engine.EngineCache cache)
			{
				// Returns the last datasource stored by SetDataSource, or null if none was stored.
				return cache.dataSource;
			}
			[global::IKVM.Attributes.LineNumberTable(194)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static global::cytanor.report.Field GetReportField(global::cytanor.report.Engine.EngineCache cache)
			{
				// Returns the last field stored by SetReportField, or null if none was stored.
				return cache.reportField;
			}
			[global::IKVM.Attributes.LineNumberTable(194)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static bool IsAttached(global::cytanor.report.Engine.EngineCache cache)
			{
				// False until SetAttached(cache, true) is called.
				return cache.isAttached;
			}
		}
		
		/// <summary>
		/// Validation callback tied to the engine's readObject. Java's ObjectInputStream calls
		/// validateObject on a registered validation once the whole object graph has been read. At
		/// that point the engine's fields, including ReportModel, hold their restored values.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.InnerClass(null, default(global::IKVM.Attributes.Modifiers))]
		[global::IKVM.Attributes.EnclosingMethod(null, "readObject", "(Ljava.io.ObjectInputStream;)V")]
		internal class EngineErrorHandler : global::java.lang.Object, global::java.io.ObjectInputValidation
		{
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::cytanor.report.Engine Owner;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(584)]
			internal EngineErrorHandler(global::cytanor.report.Engine e) : base()
			{
				this.Owner = e;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 158, 251, 162, 127, 1, 109, 222, 3, 98, 135 })]
			[global::IKVM.Attributes.Throws(new string[] { "java.io.InvalidObjectException" })]
			public virtual void validateObject()
			{
				try
				{
					// Rebuilding only happens when a report model exists and is the main report
					// (subreport id 0). In every other case the restored state is left exactly as it was read.
					if (this.Owner.ReportModel != null && this.Owner.ReportModel.subreportId == 0)
					{
						// The index is reset to 0 before InitializeReferences runs, so that call
						// sees the starting index rather than whatever value was deserialized.
						this.Owner.SetCurrentIndex(0);
						this.Owner.InitializeReferences();
					}
				}
				catch (global::cytanor.report.ReportException ex)
				{
					// NoRemapping hands back the caught exception typed as ReportException,
					// without converting it to another exception type.
					global::cytanor.report.ReportException error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::cytanor.report.ReportException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.NoRemapping);
					global::cytanor.report.BaseUtils.error(error);
				}
			}
		}
		
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class SubtreeParser : global::java.lang.Object, global::cytanor.report.parser.NodeParser
		{
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::cytanor.report.Engine Owner;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(5081)]
			internal SubtreeParser(global::cytanor.report.Engine e1, global::cytanor.report.Engine.EngineErrorHandler e2) : this(e1)
			{
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(5081)]
			private SubtreeParser(global::cytanor.report.Engine e) : base()
			{
				this.Owner = e;
			}
			[global::IKVM.Attributes.LineNumberTable(5090)]
			public virtual bool isDOMParser()
			{
				// Returns false on every call. The element and text callbacks of this class are
				// the ones that do anything.
				return false;
			}
			[global::IKVM.Attributes.Signature("(Lorg/w3c/dom/Node;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
			[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
			[global::IKVM.Attributes.LineNumberTable(5102)]
			public virtual void parseDOM(global::org.w3c.dom.Node node, global::java.util.Map parserMap)
			{
			}
			[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
			[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
			[global::IKVM.Attributes.LineNumberTable(5112)]
			public virtual global::cytanor.report.parser.NodeParser parseElement(global::cytanor.report.parser.XMLTag group, string tag, global::org.xml.sax.Attributes atts, global::java.util.Map parserMap)
			{
				// Returns null for every child element, whatever its tag, group or attributes, and
				// changes no state.
				return null;
			}
			[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
			[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
			[global::IKVM.Attributes.LineNumberTable(5123)]
			public virtual void parseEndElement(global::cytanor.report.parser.XMLTag group, string tag, global::java.util.Map parserMap)
			{
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 154, 139, 98, 159, 7, 105 })]
			[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
			public virtual void parseText(string text, global::java.util.Map parserMap)
			{
				// Each text chunk adds one ReportException with code fsl, carrying the text as its
				// single argument, to the owner's Errors list, and then logs the same text as a
				// warning. Three text chunks inside the subtree therefore give three error
				// entries.
				this.Owner.Errors.add(global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.fsl, new object[]{ text}));
				global::cytanor.report.BaseUtils.warning(text);
			}
		}
	}
}
