/*
 * Defines seven log severities as a Java-style enum. Each constant has a display name padded or
 * cut to exactly six characters, which toString returns so that level text lines up in output.
 * Each also has a numeric value from getValue that is separate from its ordinal. The static
 * constructor builds the constants in ordinal order and fills allValues; values returns a copy of
 * that array, and valueOf looks a constant up by its name. The lowercase fields hold the
 * instances, while the uppercase properties and the nested __Enum expose the same constants to
 * .NET callers with matching ordinals.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cli = System.Runtime;

namespace cytanor.logging
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/solrivik/logging/LogLevel;>;")]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Enum | Modifiers.Final)]
	[Serializable]
	public sealed class LogLevel
		: global::java.lang.Enum
	{
		[global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.logging.LogLevel status;

		[global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.logging.LogLevel fatal;

		[global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.logging.LogLevel error;

		[global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.logging.LogLevel warn;

		[global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.logging.LogLevel info;

		[global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.logging.LogLevel debug;

		[global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.logging.LogLevel trace;

		/// <summary>
		/// Always exactly six characters long, built once in the constructor.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
		private string paddedName;

		/// <summary>
		/// Set from the constructor's value argument, not the ordinal. These numbers repeat: STATUS
		/// and FATAL are both 0, and DEBUG and TRACE are both 4. A comparison on getValue therefore
		/// treats each pair as equal, while ordinal() tells them apart.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
		private int level;

		/// <summary>
		/// The master list in ordinal order. It is never handed out directly.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static global::cytanor.logging.LogLevel[] allValues;

		[Serializable]
		[IKVM.Attributes.HideFromJava]
		public enum __Enum {
			STATUS = 0,
			FATAL = 1,
			ERROR = 2,
			WARN = 3,
			INFO = 4,
			DEBUG = 5,
			TRACE = 6,
		}

		/// <summary>
		/// str and i are the constant name and ordinal handed to java.lang.Enum. name is the
		/// display text and value becomes level.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 98, 139, 127, 35, 105 })]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;I)V")]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private LogLevel(string str, int i, string name, int value)
			: base(str, i)
		{
			// Pads with spaces taken from a six-space string. For example, "WARN" takes two spaces
			// and becomes "WARN  ", while "STATUS" takes an empty substring and stays unchanged.
			if (global::java.lang.String.instancehelper_length(name) <= 6)
			{
				paddedName = new global::java.lang.StringBuilder().append(name).append(global::java.lang.String.instancehelper_substring("      ", 0, 6 - global::java.lang.String.instancehelper_length(name))).toString();
			}
			else
			{
				// Longer names are cut to their first six characters. None of the current
				// constants is longer than six.
				paddedName = global::java.lang.String.instancehelper_substring(name, 0, 6);
			}
			level = value;
			global::System.GC.KeepAlive(this);
		}
		[global::IKVM.Attributes.LineNumberTable(7)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::cytanor.logging.LogLevel[] values()
		{
			// Returns a copy, so a caller that changes the array cannot reorder or replace the
			// shared constants.
			return (global::cytanor.logging.LogLevel[])allValues.Clone();
		}

		[global::IKVM.Attributes.LineNumberTable(7)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::cytanor.logging.LogLevel valueOf(string name)
		{
			// Matches the constant name given as the first constructor argument, which is
			// case-sensitive. An unknown name makes the Java enum lookup throw an
			// IllegalArgumentException.
			return (global::cytanor.logging.LogLevel)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::cytanor.logging.LogLevel>.Value, name);
		}
		[global::IKVM.Attributes.LineNumberTable(37)]
		public override string toString()
		{
			// Gives the padded display name rather than the plain constant name, so name() and
			// toString() can differ, as with "WARN" and "WARN  ".
			return paddedName;
		}
		[global::IKVM.Attributes.LineNumberTable(45)]
		public int getValue()
		{
			// Not unique across constants; see level.
			return level;
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 98, 119, 119, 119, 119, 119, 119, 247, 56 })]
		static LogLevel()
		{
			// The ordinals here must match both the allValues indices below and the numbers in
			// __Enum.
			status = new global::cytanor.logging.LogLevel("STATUS", 0, "STATUS", 0);
			fatal = new global::cytanor.logging.LogLevel("FATAL", 1, "FATAL", 0);
			error = new global::cytanor.logging.LogLevel("ERROR", 2, "ERROR", 1);
			warn = new global::cytanor.logging.LogLevel("WARN", 3, "WARN", 2);
			info = new global::cytanor.logging.LogLevel("INFO", 4, "INFO", 3);
			debug = new global::cytanor.logging.LogLevel("DEBUG", 5, "DEBUG", 4);
			trace = new global::cytanor.logging.LogLevel("TRACE", 6, "TRACE", 4);
			// Filled in the same order as the ordinals, so allValues[k] has ordinal k.
			allValues = new global::cytanor.logging.LogLevel[7];
			allValues[0] = status;
			allValues[1] = fatal;
			allValues[2] = error;
			allValues[3] = warn;
			allValues[4] = info;
			allValues[5] = debug;
			allValues[6] = trace;
		}
		/// <summary>
		/// Each uppercase property returns the lowercase field of the same constant, giving .NET
		/// callers the same instance.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Final)]
		public static global::cytanor.logging.LogLevel STATUS
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return global::cytanor.logging.LogLevel.status;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Final)]
		public static global::cytanor.logging.LogLevel FATAL
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return global::cytanor.logging.LogLevel.fatal;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Final)]
		public static global::cytanor.logging.LogLevel ERROR
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return global::cytanor.logging.LogLevel.error;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Final)]
		public static global::cytanor.logging.LogLevel WARN
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return global::cytanor.logging.LogLevel.warn;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Final)]
		public static global::cytanor.logging.LogLevel INFO
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return global::cytanor.logging.LogLevel.info;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Final)]
		public static global::cytanor.logging.LogLevel DEBUG
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return global::cytanor.logging.LogLevel.debug;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Final)]
		public static global::cytanor.logging.LogLevel TRACE
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return global::cytanor.logging.LogLevel.trace;
			}
		}
	}
}
