/*
 * Defines a Java-style enumeration of seven layout modes. Each mode is a single shared instance
 * that the static constructor creates once, with a lowercase name and an ordinal from 0 to 6. The
 * nested __Enum repeats those ordinals as a plain .NET enum, and the static properties return the
 * shared instances, so modes can be compared by reference. values hands out a copy of the internal
 * array in ordinal order, and valueOf finds a mode by its lowercase name.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;

#pragma warning disable 109

namespace cytanor.report.renderer.doc
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/solrivik/report/renderer/doc/LayoutMode;>;")]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Super | Modifiers.Enum)]
	public sealed class LayoutMode : global::java.lang.Enum
	{
		/// <summary>
		/// Each member's number equals the ordinal passed for the same mode in the static
		/// constructor, so both numberings must be changed together.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			StaticLayout = 0,
			OneLine = 1,
			LineBreak = 2,
			MultiCells = 3,
			MergeCells = 4,
			SingleCell = 5,
			None = 6
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LayoutMode StaticLayoutValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LayoutMode OneLineValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LayoutMode LineBreakValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LayoutMode MultiCellsValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LayoutMode MergeCellsValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LayoutMode SingleCellValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static LayoutMode NoneValue;

		/// <summary>
		/// Holds the modes in ordinal order. The static constructor fills it last, after every
		/// instance exists, and values only ever exposes copies of it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static LayoutMode[] allValues;

		/// <summary>
		/// These properties only return fields filled by the static constructor. That constructor
		/// runs before any static member is first used, so the properties never see null.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LayoutMode StaticLayout
		{
			[HideFromJava]
			get
			{
				return LayoutMode.StaticLayoutValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LayoutMode OneLine
		{
			[HideFromJava]
			get
			{
				return LayoutMode.OneLineValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LayoutMode LineBreak
		{
			[HideFromJava]
			get
			{
				return LayoutMode.LineBreakValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LayoutMode MultiCells
		{
			[HideFromJava]
			get
			{
				return LayoutMode.MultiCellsValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LayoutMode MergeCells
		{
			[HideFromJava]
			get
			{
				return LayoutMode.MergeCellsValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LayoutMode SingleCell
		{
			[HideFromJava]
			get
			{
				return LayoutMode.SingleCellValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static LayoutMode None
		{
			[HideFromJava]
			get
			{
				return LayoutMode.NoneValue;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ResetModes()
		{
		}

		/// <summary>
		/// The constructor is private, so the seven instances made in the static constructor are
		/// the only ones. Their name and ordinal are passed to the java.lang.Enum base.
		/// </summary>
		[Signature("()V")]
		[LineNumberTable(10)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private LayoutMode(string str, int i)
			: base(str, i)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns a fresh clone on each call, so callers can change the returned array without
		/// affecting allValues or later calls.
		/// </summary>
		[LineNumberTable(10)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LayoutMode[] values()
		{
			return (LayoutMode[])LayoutMode.allValues.Clone();
		}

		/// <summary>
		/// Matches against the names given to the constructor, which are all lowercase.
		/// valueOf("oneline") finds OneLine, but "OneLine" does not match, and any unknown name
		/// makes the base lookup throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(10)]
		public static LayoutMode valueOf(string name)
		{
			return (LayoutMode)global::java.lang.Enum.valueOf(ClassLiteral<LayoutMode>.Value, name);
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 66, 241, 69, 241, 69, 241, 69, 241,
			70, 241, 70, 241, 69, 241, 26
		})]
		static LayoutMode()
		{
			// The ordinal arguments 0 to 6 must stay in step with __Enum and with the positions in
			// allValues, because values returns the modes in array order.
			StaticLayoutValue = new LayoutMode("staticlayout", 0);
			OneLineValue = new LayoutMode("oneline", 1);
			LineBreakValue = new LayoutMode("linebreak", 2);
			MultiCellsValue = new LayoutMode("multicells", 3);
			MergeCellsValue = new LayoutMode("mergecells", 4);
			SingleCellValue = new LayoutMode("singlecell", 5);
			NoneValue = new LayoutMode("none", 6);
			// Built only after all seven instances exist, so the array holds no null entries.
			LayoutMode.allValues = new LayoutMode[]
			{
				LayoutMode.StaticLayoutValue,
				LayoutMode.OneLineValue,
				LayoutMode.LineBreakValue,
				LayoutMode.MultiCellsValue,
				LayoutMode.MergeCellsValue,
				LayoutMode.SingleCellValue,
				LayoutMode.NoneValue
			};
		}
	}
}
