/*
 * Keeps one log identifier per thread. Each thread holds at most one Data object in threadData.
 * setID installs it directly, while getID and ignoreNextReset create one on first use from the
 * shared counter, as "#" plus a zero-padded number. reset removes the holder so that the thread's
 * next getID draws a fresh number, unless ignoreNextReset ran first; then that one reset only
 * clears the flag and keeps the identifier. createData is the one place that formats identifiers
 * to six characters and stores them for the calling thread.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cli = System.Runtime;

namespace cytanor.logging
{
	[SourceFile("SourceFile")]
	public class LogID
		: global::java.lang.Object
	{
		/// <summary>
		/// Holds an identifier that never changes once built, plus a flag that lets exactly one
		/// later reset leave the holder in place.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class Data
			: global::java.lang.Object
		{
			[global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Final)]
			private string id;

			/// <summary>
			/// Only a boolean, so calling ignoreNextReset twice before a reset still spares just
			/// one reset.
			/// </summary>
			private bool skipNextReset;

			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 98, 105, 100, 145, 104 })]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public Data(string id)
			{
				// Rejects a null identifier with a NullPointerException, so every stored Data has
				// a real id and getID never returns null.
				if (id is null)
				{
					string str = "LogID is null";
					global::java.lang.Throwable.__suppressFillInStackTrace__();
					throw new global::java.lang.NullPointerException(str);
				}
				this.id = id;
			}
			[global::IKVM.Attributes.LineNumberTable(97)]
			[global::IKVM.Attributes.Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			internal static string getId(global::cytanor.logging.LogID.Data lidd)
			{
				return lidd.id;
			}

			[global::IKVM.Attributes.LineNumberTable(97)]
			[global::IKVM.Attributes.Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			internal static bool isSkipNextReset(global::cytanor.logging.LogID.Data lidd)
			{
				return lidd.skipNextReset;
			}

			/// <summary>
			/// Returns the value it assigned, so callers can use the assignment as an expression.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 97, 67 })]
			[global::IKVM.Attributes.Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			internal static bool setSkipNextReset(global::cytanor.logging.LogID.Data lidd, bool b)
			{
				lidd.skipNextReset = b;
				return b;
			}
		}

		/// <summary>
		/// The field is ThreadStatic, so each thread sees its own slot. It is also static, so every
		/// instance shares those slots; threadData is the only instance this class creates.
		/// </summary>
		private sealed class DataThreadLocal : global::ikvm.@internal.IntrinsicThreadLocal
		{
			[ThreadStatic]
			private static object field;

			public sealed override object get() => field;

			public sealed override void set(object d) => field = d;

			internal DataThreadLocal()
			{
			}
		}

		[global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/lang/ThreadLocal<Lcom/solrivik/logging/LogID$Data;>;")]
		private static global::java.lang.ThreadLocal threadData;

		/// <summary>
		/// Shared by all threads and bumped before use, so the first automatic identifier is
		/// "#00001".
		/// </summary>
		[NonSerialized]
		private static int counter;

		/// <summary>
		/// Padding source for createData. It needs at most five zeros, because the number always
		/// adds at least one character after the prefix.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static char[] zeros;

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 126, 98, 115 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void setID([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string id)
		{
			global::cytanor.logging.LogID.threadData!.set(new global::cytanor.logging.LogID.Data(id));
			return;
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 66, 113, 100, 105, 105, 130, 142 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void reset()
		{
			global::cytanor.logging.LogID.Data data = (global::cytanor.logging.LogID.Data)global::cytanor.logging.LogID.threadData!.get();
			if (data != null)
			{
				// A pending skip is used up here and the holder is kept. Only the next reset, if
				// the flag is still clear, removes it.
				if (global::cytanor.logging.LogID.Data.isSkipNextReset(data))
				{
					global::cytanor.logging.LogID.Data.setSkipNextReset(data, false);
					return;
				}
				global::cytanor.logging.LogID.threadData.set(null);
			}
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 130, 113, 100, 159, 1 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string getID()
		{
			global::cytanor.logging.LogID.Data data = (global::cytanor.logging.LogID.Data)global::cytanor.logging.LogID.threadData!.get();
			if (data == null)
			{
				// Creating the holder also stores it for this thread, so later calls return the
				// same identifier until reset.
				return (global::cytanor.logging.LogID.Data.getId(LogID.createData("#", counter = counter + 1)));
			}
			return (global::cytanor.logging.LogID.Data.getId(data));
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 98, 103, 105, 105, 106, 101, 151, 150, 104, 104, 108 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::cytanor.logging.LogID.Data createData(string str, int i)
		{
			global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder();
			builder.append(str);
			builder.append(i);
			// Pads or trims the digits so the prefix plus number totals six characters. For
			// example, "#" and 7 give "#7", so missing is 4 and four zeros are inserted after the
			// prefix, giving "#00007". A negative number such as -5 gives "#000-5".
			int missing = 6 - (builder.length());
			if (missing >= 0)
			{
				builder.insert(global::java.lang.String.instancehelper_length(str), global::cytanor.logging.LogID.zeros, 0, missing);
			}
			else
			{
				// Drops the leading digits and keeps the lowest ones. For example, "#1234567" has
				// missing = -2, which deletes characters 1 to 2 and gives "#34567".
				builder.delete(global::java.lang.String.instancehelper_length(str), global::java.lang.String.instancehelper_length(str) - missing);
			}
			string id = builder.toString();
			global::cytanor.logging.LogID.Data data = new global::cytanor.logging.LogID.Data(id);
			global::cytanor.logging.LogID.threadData.set(data);
			return data;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(9)]
		public LogID() : base()
		{
		}
		/// <summary>
		/// Formats the prefix and count the same way as automatic identifiers, but leaves counter
		/// unchanged.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 162, 105 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void setID(string prefix, int count)
		{
			LogID.createData(prefix, count);
			return;
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 130, 113, 100, 153, 137 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ignoreNextReset()
		{
			global::cytanor.logging.LogID.Data data = (global::cytanor.logging.LogID.Data)global::cytanor.logging.LogID.threadData!.get();
			if (data == null)
			{
				// Creates an identifier first, so the flag always has a holder to live on.
				data = LogID.createData("#", counter = counter + 1);
			}
			global::cytanor.logging.LogID.Data.setSkipNextReset(data, true);
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 162, 203 })]
		static LogID()
		{
			global::cytanor.logging.LogID.threadData = new global::cytanor.logging.LogID.DataThreadLocal();
			global::cytanor.logging.LogID.zeros = new char[] { '0', '0', '0', '0', '0', '0' };
		}
	}
}
