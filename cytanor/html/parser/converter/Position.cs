/*
 * Turns the four CSS position keywords into byte codes held in shared instances. The static
 * initializer fills a hashtable with one instance per keyword and sets PARSER to the "static"
 * entry. parseCssValue lowercases the input and returns the stored instance, or null for an
 * unknown word. Two values are equal when their codes and important flags match.
 */
using IKVM.Attributes;
using IKVM.Runtime;
#pragma warning disable CS1717 // Assignment made to same variable
using MethodImpl = System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
using System;
using java.io;
using cytanor.html.css;
using cytanor.html.utils;
using java.util;

namespace cytanor.html.parser.converter
{
	/// <summary>
	/// Maps CSS position keywords to shared instances; parsing never builds a new object, so every
	/// parsed value of one keyword is the same cached instance (an important one is stored as a copy).
	/// </summary>
	public class Position : SingleAttributeValue
	{
		public const byte STATIC = 0;
		public const byte RELATIVE = 1;
		public const byte ABSOLUTE = 2;
		public const byte FIXED = 3;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/solrivik/html/parser/converter/Position;" +
			">;")]
		private static Hashtable MAP_;
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static Position PARSER;
		private byte value;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void staticInit()
		{
		}
		[LineNumberTable(74)]
		public virtual byte getPosition()
		{
			return (byte)(sbyte)this.value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 127, 161, 68, 103, 104, 104, 110 })]
		private static void factory(String strValue, byte intValue)
		{
			// Narrowing to sbyte and widening back leaves the codes 0–3 unchanged.
			var i = (int)(sbyte)intValue;
			var position = new Position();
			position.setString(strValue);
			position.value = (byte)i;
			// If two calls use the same keyword, the later instance replaces the earlier one.
			Position.MAP_.put(strValue, position);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 120, 130, 108, 131, 104, 111, 131 })]
		public override bool equals(Object obj)
		{
			if (obj == null || !(obj is Position))
				return false;
			Position position = (Position)obj;
			if (this.isImportant() != position.isImportant())
				return false;
			return (sbyte)this.value == (sbyte)position.value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(82)]
		protected internal override AttributeValue parseCssValue(String valueStr, bool important)
		{
			// For example, "Absolute" is looked up as "absolute" and yields code 2. There is no
			// "inherit" entry, so "inherit" returns null here, and the important argument is not
			// read.
			return (AttributeValue)Position.MAP_.get(java.lang.String.instancehelper_toLowerCase(valueStr));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(16)]
		public Position()
		{
		}
		[LineNumberTable(new byte[] { 159, 131, 103, 139, 108, 108, 108, 172 })]
		static Position()
		{
			// Makes the base type's static initializer run before the entries are built.
			SingleAttributeValue.staticInit();
			Position.MAP_ = new Hashtable();
			Position.factory("static", 0);
			Position.factory("relative", 1);
			Position.factory("absolute", 2);
			Position.factory("fixed", 3);
			// Runs after the map is filled, so PARSER is the cached "static" instance with code 0.
			Position.PARSER = (Position)Position.MAP_.get("static");
		}
	}
}
