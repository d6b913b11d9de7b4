/*
 * A Java-style enumeration of four phases, each holding an offset and a scale that ComputeOffset
 * combines as the offset plus the truncated product of its argument and the scale. For arguments
 * from 0 to 1 the data fetching phase maps onto 0 to 30 and the rendering phase onto 30 to 100.
 * The no-engine phase always gives 100 and the no-cache-entry phase always gives 0. The static
 * constructor fixes the ordinals and the values array, and properties expose the constants to .NET
 * callers.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;

namespace cytanor.report.renderer.@base
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/solrivik/report/renderer/base/RenderPhase;>;")]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Enum)]
	public sealed class RenderPhase : global::java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.report.renderer.@base.RenderPhase DataFetchingStage;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.report.renderer.@base.RenderPhase RenderingStage;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.report.renderer.@base.RenderPhase NoEngineStage;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static global::cytanor.report.renderer.@base.RenderPhase NoCacheEntryStage;

		/// <summary>
		/// Value returned for an argument of 0.
		/// </summary>
		private int offset;

		/// <summary>
		/// Multiplier applied to the argument before truncation; 0 makes the result constant.
		/// </summary>
		private int scale;

		/// <summary>
		/// The constants in declaration order; values() hands out clones, so callers cannot alter
		/// this array.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static global::cytanor.report.renderer.@base.RenderPhase[] allValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void TouchStatics()
		{
		}

		/// <summary>
		/// Uses Java float-to-int conversion, which truncates toward zero: for the rendering phase
		/// 0.5 gives 30 + 35 = 65, and 0.999 gives 30 + 69 = 99.
		/// </summary>
		[LineNumberTable(28)]
		public int ComputeOffset(float f)
		{
			return offset + ByteCodeHelper.f2i(f * scale);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(II)V")]
		[LineNumberTable(new byte[]
		{
			159, 138, 98, 107, 104, 105
		})]
		private RenderPhase(string name, int ordinal, int offset, int scale) : base(name, ordinal)
		{
			this.offset = offset;
			this.scale = scale;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(6)]
		public static global::cytanor.report.renderer.@base.RenderPhase[] values() => (global::cytanor.report.renderer.@base.RenderPhase[])global::cytanor.report.renderer.@base.RenderPhase.allValues.Clone();

		/// <summary>
		/// Matches the names given in the static constructor, such as RENDERING, not the C# field
		/// or property names; an unknown name raises IllegalArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(6)]
		public static global::cytanor.report.renderer.@base.RenderPhase valueOf(string name) => (global::cytanor.report.renderer.@base.RenderPhase)global::java.lang.Enum.valueOf(ClassLiteral<global::cytanor.report.renderer.@base.RenderPhase>.Value, name);

		[LineNumberTable(new byte[]
		{
			159, 141, 162, 63, 46
		})]
		static RenderPhase()
		{
			// Creation order sets the ordinals 0 to 3, which must agree with the __Enum values and
			// the allValues array.
			DataFetchingStage = new global::cytanor.report.renderer.@base.RenderPhase("DATA_FETCHING", 0, 0, 30);
			RenderingStage = new global::cytanor.report.renderer.@base.RenderPhase("RENDERING", 1, 30, 70);
			NoEngineStage = new global::cytanor.report.renderer.@base.RenderPhase("NO_ENGINE", 2, 100, 0);
			NoCacheEntryStage = new global::cytanor.report.renderer.@base.RenderPhase("NO_CACHE_ENTRY", 3, 0, 0);
			global::cytanor.report.renderer.@base.RenderPhase.allValues = new global::cytanor.report.renderer.@base.RenderPhase[]
			{
				global::cytanor.report.renderer.@base.RenderPhase.DataFetchingStage,
				global::cytanor.report.renderer.@base.RenderPhase.RenderingStage,
				global::cytanor.report.renderer.@base.RenderPhase.NoEngineStage,
				global::cytanor.report.renderer.@base.RenderPhase.NoCacheEntryStage
			};
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::cytanor.report.renderer.@base.RenderPhase DataFetching
		{
			[HideFromJava]
			get => global::cytanor.report.renderer.@base.RenderPhase.DataFetchingStage;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::cytanor.report.renderer.@base.RenderPhase Rendering
		{
			[HideFromJava]
			get => global::cytanor.report.renderer.@base.RenderPhase.RenderingStage;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::cytanor.report.renderer.@base.RenderPhase NoEngine
		{
			[HideFromJava]
			get => global::cytanor.report.renderer.@base.RenderPhase.NoEngineStage;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static global::cytanor.report.renderer.@base.RenderPhase NoCacheEntry
		{
			[HideFromJava]
			get => global::cytanor.report.renderer.@base.RenderPhase.NoCacheEntryStage;
		}

		/// <summary>
		/// Mirrors the constants' ordinals as a plain .NET enum.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			DataFetchingOrdinal = 0,
			RenderingOrdinal = 1,
			NoEngineOrdinal = 2,
			NoCacheEntryOrdinal = 3
		}
	}
}
