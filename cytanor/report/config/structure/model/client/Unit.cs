/*
 * Defines the length units of the report model, each with a display key and its size in twips.
 * Every conversion goes through twips: getTwips(double) multiplies and rounds to a whole twip, and
 * convertTwipsToUnit divides without rounding. To convert between two units, callers go to twips
 * first and then back out.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.runtime;
using java.lang;
using java.util;

namespace cytanor.report.config.structure.model.client
{
	[SourceFile("SourceFile")]
	[Signature("Ljava/lang/Enum<Lcom/solrivik/report/config/structure/model/client/Unit;>;")]
	[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Public | Modifiers.Enum)]
	[Serializable]
	public sealed class Unit : java.lang.Enum
	{
		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		internal static Unit InchUnit;

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		internal static Unit PointUnit;

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		internal static Unit CmUnit;

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		internal static Unit MmUnit;

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		internal static Unit TwipsUnit;

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		internal static Unit PixelUnit;

		private string key;

		/// <summary>
		/// Twips in one of this unit. None of the defined constants uses zero, so
		/// convertTwipsToUnit never divides by zero.
		/// </summary>
		private double twipsPerUnit;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static Unit[] allValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		public static Unit INCH
		{
			[HideFromJava]
			get
			{
				return InchUnit;
			}
		}

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		public static Unit POINT
		{
			[HideFromJava]
			get
			{
				return PointUnit;
			}
		}

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		public static Unit CM
		{
			[HideFromJava]
			get
			{
				return CmUnit;
			}
		}

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		public static Unit MM
		{
			[HideFromJava]
			get
			{
				return MmUnit;
			}
		}

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		public static Unit TWIPS
		{
			[HideFromJava]
			get
			{
				return TwipsUnit;
			}
		}

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Public | Modifiers.Enum)]
		public static Unit PIXEL
		{
			[HideFromJava]
			get
			{
				return PixelUnit;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;DZ)V")]
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 107, 104, 107
		})]
		private Unit(string str, int i, string key, double twipsPerUnit, bool metric) : base(str, i)
		{
			this.key = key;
			this.twipsPerUnit = twipsPerUnit;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public static Unit[] values()
		{
			// Returns a copy, so callers cannot change the shared array.
			return (Unit[])allValues.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public static Unit valueOf(string name)
		{
			// Matches the constant name such as "CM", not the key "unit.cm"; an unknown name
			// throws.
			return (Unit)java.lang.Enum.valueOf(ClassLiteral<Unit>.Value, name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(50)]
		public int getTwips(double units)
		{
			// Rounds to the nearest twip, e.g. 2.5 CM gives 2.5 × 566.929… = 1417.32, then 1417; a
			// result beyond the int range saturates in intValue.
			return java.lang.Double.valueOf(java.lang.Math.round(units * twipsPerUnit)).intValue();
		}

		[LineNumberTable(58)]
		public double getTwips()
		{
			return twipsPerUnit;
		}

		[LineNumberTable(67)]
		public double convertTwipsToUnit(int twips)
		{
			// Gives the exact inverse without rounding, e.g. 1417 twips in CM is 1417 / 566.929… ≈
			// 2.4994.
			return twips / twipsPerUnit;
		}

		[LineNumberTable(75)]
		public override string toString()
		{
			// Returns the key rather than the constant name, so the text shown to users cannot be
			// fed back into valueOf.
			return key;
		}

		[LineNumberTable(83)]
		public string getKey()
		{
			return key;
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 162, 127, 1, 127, 1, 127, 1, 127,
			1, 124, byte.MaxValue, 1, 56
		})]
		static Unit()
		{
			// The factors all come from 1440 twips per inch: 20 per point (72 points per inch),
			// 1440/2.54 per cm, a tenth of that per mm, and 15 per pixel (96 pixels per inch). The
			// ordinals must follow the order of allValues.
			InchUnit = new Unit("INCH", 0, "unit.inch", 1440.0, false);
			PointUnit = new Unit("POINT", 1, "unit.points", 20.0, false);
			CmUnit = new Unit("CM", 2, "unit.cm", 566.9291338582677, true);
			MmUnit = new Unit("MM", 3, "unit.mm", 56.69291338582677, true);
			TwipsUnit = new Unit("TWIPS", 4, "unit.twips", 1.0, false);
			PixelUnit = new Unit("PIXEL", 5, "unit.pixel", 15.0, false);
			allValues = new Unit[]
			{
				InchUnit,
				PointUnit,
				CmUnit,
				MmUnit,
				TwipsUnit,
				PixelUnit
			};
		}
	}
}
