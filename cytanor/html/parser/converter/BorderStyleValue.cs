/*
 * Turns CSS border-style keywords into integer style codes held in shared, cached instances. The
 * static initializer creates one instance per keyword and stores it in a hashtable keyed by the
 * lowercase keyword. parseCssValue answers "inherit" in any letter case with the shared INHERIT
 * value, and for any other input returns the stored instance for the lowercased text. Two values
 * are equal when their style codes and important flags match; the keyword text is not compared.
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
	public class BorderStyleValue : SingleAttributeValue
	{
		/// <summary>
		/// Codes returned by getStyle. LNF_DEFAULT is registered under the keyword "lnfdefault"
		/// along with the standard CSS keywords.
		/// </summary>
		public const int NONE = 0;
		public const int INSET = 1;
		public const int GROOVE = 2;
		public const int OUTSET = 3;
		public const int RIDGE = 4;
		public const int DOTTED = 5;
		public const int DASHED = 6;
		public const int SOLID = 7;
		public const int DOUBLE = 8;
		public const int HIDDEN = 9;
		public const int LNF_DEFAULT = 10;
		private int style;
		/// <summary>
		/// Holds one instance per lowercase keyword. The static initializer fills it, and the code
		/// shown only reads it after that.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/solrivik/html/parser/converter/BorderStyle" +
			"Value;>;")]
		private static Hashtable MAP_;
		/// <summary>
		/// Set to the cached "none" instance. parseCssValue reads no state from the instance it
		/// runs on, so it can parse through this object.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static BorderStyleValue PARSER;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void staticInit()
		{
		}
		[LineNumberTable(109)]
		public virtual int getStyle()
		{
			return this.style;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 122, 98, 105, 104, 106 })]
		public BorderStyleValue(String strValue, int intValue)
		{
			this.style = intValue;
			this.setString(strValue);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 120, 98, 105 })]
		private BorderStyleValue()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 118, 130, 103, 104, 104, 110 })]
		private static void factory(String strValue, int intValue)
		{
			BorderStyleValue borderStyleValue = new BorderStyleValue();
			borderStyleValue.style = intValue;
			borderStyleValue.setString(strValue);
			BorderStyleValue.MAP_.put(strValue, borderStyleValue);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 113, 66, 110, 135 })]
		protected internal override AttributeValue parseCssValue(String valueStr, bool important)
		{
			// "inherit" has no entry in MAP_, so it is checked before the lookup.
			if (java.lang.String.instancehelper_equalsIgnoreCase("inherit", valueStr))
				return AttributeValue.INHERIT;
			// Lowercasing makes the lookup case-insensitive. For example, "DASHED" becomes
			// "dashed" and returns the cached instance with code 6. An unknown keyword returns
			// null. The shared instance itself is returned.
			return (AttributeValue)BorderStyleValue.MAP_.get((Object)((object)valueStr == null ? (String)null : java.lang.String.instancehelper_toLowerCase(valueStr)));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 111, 162, 108, 131, 104, 111, 131 })]
		public override bool equals(Object obj)
		{
			if (obj == null || !(obj is BorderStyleValue))
				return false;
			BorderStyleValue borderStyleValue = (BorderStyleValue)obj;
			// Two "solid" values that differ only in importance are not equal.
			if (this.isImportant() != borderStyleValue.isImportant())
				return false;
			return this.style == borderStyleValue.style;
		}
		[LineNumberTable(new byte[] { 159, 128, 135, 171, 108, 109, 108, 108, 108, 108, 108, 108, 108, 108, 108, 173 })]
		static BorderStyleValue()
		{
			// Calling the empty staticInit makes the base type's static initializer run before any
			// entries are built.
			SingleAttributeValue.staticInit();
			BorderStyleValue.MAP_ = new Hashtable();
			BorderStyleValue.factory("none", NONE);
			BorderStyleValue.factory("hidden", HIDDEN);
			BorderStyleValue.factory("dotted", DOTTED);
			BorderStyleValue.factory("dashed", DASHED);
			BorderStyleValue.factory("solid", SOLID);
			BorderStyleValue.factory("double", DOUBLE);
			BorderStyleValue.factory("groove", GROOVE);
			BorderStyleValue.factory("ridge", RIDGE);
			BorderStyleValue.factory("inset", INSET);
			BorderStyleValue.factory("outset", OUTSET);
			BorderStyleValue.factory("lnfdefault", LNF_DEFAULT);
			// Reads from MAP_ only after it is filled; if this ran earlier, PARSER would be null.
			BorderStyleValue.PARSER = (BorderStyleValue)BorderStyleValue.MAP_.get("none");
		}
	}
}
