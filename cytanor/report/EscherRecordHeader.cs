/*
 * Builds 8-byte record headers and writes them to a MemoryStream. A header holds a record type id,
 * an instance, a version and a payload length. The nested enum lists the known record kinds, each
 * with its id, a default instance and a version. The internal constructors copy those values, and
 * one of them replaces the default instance. WriteHeader packs instance and version into one short
 * value and then writes it, the type id and the length, in that order.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.shared.utils;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	public class EscherRecordHeader : global::java.lang.Object
	{
		[Modifiers(Modifiers.Private)]
		private int type;

		[Modifiers(Modifiers.Private)]
		private int instance;

		[Modifiers(Modifiers.Private)]
		private int version;

		/// <summary>
		/// Payload length supplied by the caller; it is written as given and not checked against
		/// any data.
		/// </summary>
		[Modifiers(Modifiers.Private)]
		private int length;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 98, 124
		})]
		internal EscherRecordHeader(EscherRecordHeader.EscherRecordType paramA, int paramInt) : this(paramA.GetRecordId(), paramA.GetInstance(), paramA.GetVersion(), paramInt)
		{
		}

		/// <summary>
		/// Same as the two-argument form, except that paramInt1 replaces the enum's default
		/// instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 162, 119
		})]
		internal EscherRecordHeader(EscherRecordHeader.EscherRecordType paramA, int paramInt1, int paramInt2) : this(paramA.GetRecordId(), paramInt1, paramA.GetVersion(), paramInt2)
		{
		}

		/// <summary>
		/// The version occupies the low four bits and the instance sits above them. All enum
		/// versions are between 0 and 15, so the two never overlap. Example: instance 3 with
		/// version 15 gives 3 &lt;&lt; 4 | 15 = 63. With an enum default of -1 kept, -1 &lt;&lt; 4
		/// | 3 gives -13, which sets every bit above the low four.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 113, 130, 113, 104, 109, 109
		})]
		internal virtual int WriteHeader(MemoryStream memoryStream)
		{
			var paramInt = instance << 4 | version;
			memoryStream.writeInversShort(paramInt);
			memoryStream.writeInversShort(type);
			memoryStream.writeInverseInt(length);
			// The constant 8 is the header size, two 2-byte shorts plus a 4-byte int, and does not
			// depend on length.
			return 8;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 116, 98, 105, 104, 104,
			104, 105
		})]
		private EscherRecordHeader(int paramInt1, int paramInt2, int paramInt3, int paramInt4)
		{
			// Field order here matches the order in which the public constructors pass enum
			// values.
			type = paramInt1;
			instance = paramInt2;
			version = paramInt3;
			length = paramInt4;
		}

		/// <summary>
		/// Each constant fixes a record id, a default instance and a version. Ordinals 0 to 14
		/// follow the declaration order, which allValues repeats.
		/// </summary>
		[Serializable]
		[InnerClass(null, Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/EscherRecordHeader$EscherRecordType;>;")]
		[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		internal sealed class EscherRecordType : global::java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType DggContainer;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType Dgg;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType BstoreContainer;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType BSEntry;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType BlipPng;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType Opt;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType SplitMenuColors;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType DgContainer;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType Dg;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType SpGrContainer;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType SpContainer;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType SpGr;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType Sp;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType ClientAnchor;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static EscherRecordHeader.EscherRecordType ClientData;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private int recordId;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private int instance;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private int version;

			/// <summary>
			/// Master array in ordinal order; values() returns a clone so callers cannot change it.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static EscherRecordHeader.EscherRecordType[] allValues;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void Initialize()
			{
			}

			/// <summary>
			/// name and ordinal go to the Java enum base; the three ints become recordId, instance
			/// and version, in that order.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(III)V")]
			[LineNumberTable(new byte[]
			{
				159, 130, 98, 107, 104, 105,
				105
			})]
			private EscherRecordType(string name, int ordinal, int paramInt1, int paramInt2, int paramInt3) : base(name, ordinal)
			{
				recordId = paramInt1;
				instance = paramInt2;
				version = paramInt3;
				global::System.GC.KeepAlive(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(21)]
			public static EscherRecordHeader.EscherRecordType[] values()
			{
				return (EscherRecordHeader.EscherRecordType[])allValues.Clone();
			}

			/// <summary>
			/// Looks up constants by the name passed to the constructor, not by the field name: Opt
			/// is found as "OPT", BlipPng as "BLIP_PNG" and SplitMenuColors as "SPLITMENUCOLORS".
			/// An unknown name throws IllegalArgumentException.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(21)]
			public static EscherRecordHeader.EscherRecordType valueOf(string name)
			{
				return (EscherRecordHeader.EscherRecordType)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<EscherRecordHeader.EscherRecordType>.Value, name);
			}

			[LineNumberTable(59)]
			internal int GetRecordId()
			{
				return recordId;
			}

			[LineNumberTable(67)]
			internal int GetInstance()
			{
				return instance;
			}

			[LineNumberTable(75)]
			internal int GetVersion()
			{
				return version;
			}

			/// <summary>
			/// Constants are created in ordinal order and then collected into allValues in that
			/// same order.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				159, 137, 130, 121, 120, 121,
				120, 127, 13, 120, 152, 121,
				120, 122, 122, 121, 121, 121,
				249, 48
			})]
			static EscherRecordType()
			{
				DggContainer = new EscherRecordHeader.EscherRecordType("DggContainer", 0, 61440, 0, 15);
				Dgg = new EscherRecordHeader.EscherRecordType("Dgg", 1, 61446, 0, 0);
				// An instance of -1 passes through unchanged with the two-argument constructor;
				// the three-argument constructor replaces it.
				BstoreContainer = new EscherRecordHeader.EscherRecordType("BstoreContainer", 2, 61441, -1, 15);
				BSEntry = new EscherRecordHeader.EscherRecordType("BSEntry", 3, 61447, -1, 2);
				// The only computed entry: its id adds the PNG format's code to 61464, and its
				// instance is that format's size. Reading XlsImageWriter.ImageFormat here ties
				// this enum's initialization to that type.
				BlipPng = new EscherRecordHeader.EscherRecordType("BLIP_PNG", 4, 61464 + XlsImageWriter.ImageFormat.Png.GetCode(), XlsImageWriter.ImageFormat.Png.GetSize(), 0);
				Opt = new EscherRecordHeader.EscherRecordType("OPT", 5, 61451, -1, 3);
				SplitMenuColors = new EscherRecordHeader.EscherRecordType("SPLITMENUCOLORS", 6, 61726, -1, 0);
				DgContainer = new EscherRecordHeader.EscherRecordType("DgContainer", 7, 61442, 0, 15);
				Dg = new EscherRecordHeader.EscherRecordType("Dg", 8, 61448, -1, 0);
				SpGrContainer = new EscherRecordHeader.EscherRecordType("SpGrContainer", 9, 61443, 0, 15);
				SpContainer = new EscherRecordHeader.EscherRecordType("SpContainer", 10, 61444, 0, 15);
				SpGr = new EscherRecordHeader.EscherRecordType("SpGr", 11, 61449, 0, 1);
				Sp = new EscherRecordHeader.EscherRecordType("Sp", 12, 61450, -1, 2);
				ClientAnchor = new EscherRecordHeader.EscherRecordType("ClientAnchor", 13, 61456, 0, 0);
				ClientData = new EscherRecordHeader.EscherRecordType("ClientData", 14, 61457, 0, 0);
				allValues = new EscherRecordHeader.EscherRecordType[]
				{
					EscherRecordHeader.EscherRecordType.DggContainer,
					EscherRecordHeader.EscherRecordType.Dgg,
					EscherRecordHeader.EscherRecordType.BstoreContainer,
					EscherRecordHeader.EscherRecordType.BSEntry,
					EscherRecordHeader.EscherRecordType.BlipPng,
					EscherRecordHeader.EscherRecordType.Opt,
					EscherRecordHeader.EscherRecordType.SplitMenuColors,
					EscherRecordHeader.EscherRecordType.DgContainer,
					EscherRecordHeader.EscherRecordType.Dg,
					EscherRecordHeader.EscherRecordType.SpGrContainer,
					EscherRecordHeader.EscherRecordType.SpContainer,
					EscherRecordHeader.EscherRecordType.SpGr,
					EscherRecordHeader.EscherRecordType.Sp,
					EscherRecordHeader.EscherRecordType.ClientAnchor,
					EscherRecordHeader.EscherRecordType.ClientData
				};
			}
		}
	}
}
