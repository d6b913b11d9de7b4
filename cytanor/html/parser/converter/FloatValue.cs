/*
 * Represents the CSS float property as a byte code with four possible values. parseCssValue
 * lowercases the input, returns INHERIT for "inherit", builds a new instance for left, right, none
 * or center, and returns null for any other word. parseHtmlValue uses the same parser with
 * important set to false. The byte constructor stores the code and derives the keyword text from
 * it. Equality compares the code and the important flag.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using MethodImpl = System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
using System;
using java.io;
using cytanor.html.css;
using cytanor.html.utils;
namespace cytanor.html.parser.converter
{
	public class FloatValue : HtmlAttribute
	{
		/// <summary>
		/// CENTER is accepted as a keyword along with the standard CSS float values.
		/// </summary>
		public const byte NONE = 0;
		public const byte CENTER = 1;
		public const byte RIGHT = 2;
		public const byte LEFT = 3;
		/// <summary>
		/// A default-constructed instance has 0 here, which is NONE.
		/// </summary>
		private byte value;
		internal static FloatValue PARSER_;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void staticInit()
		{
		}
		[LineNumberTable(59)]
		public virtual byte getFloat()
		{
			return (byte)(sbyte)this.value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 98, 105 })]
		public FloatValue()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 124, 161, 67, 105, 110, 167, 110, 101, 110, 101, 110, 101, 110, 133, 131, 103, 104, 104, 104 })]
		protected internal override AttributeValue parseCssValue(String valueStr, bool important)
		{
			int flag = important ? 1 : 0;
			// Lowercasing first makes the comparisons below case-insensitive, and the lowercase
			// form is also the text that gets stored.
			valueStr = java.lang.String.instancehelper_toLowerCase(valueStr);
			if (java.lang.String.instancehelper_equals("inherit", valueStr))
				return AttributeValue.INHERIT;
			int num;
			if (java.lang.String.instancehelper_equals("left", valueStr))
			{
				num = LEFT;
			}
			else
			{
				if (java.lang.String.instancehelper_equals("right", valueStr))
				{
					num = RIGHT;
				}
				else
				{
					if (java.lang.String.instancehelper_equals("none", valueStr))
					{
						num = NONE;
					}
					else
					{
						if (java.lang.String.instancehelper_equals("center", valueStr))
							num = CENTER;
						else
							return null;
					}
				}
			}
			// Each successful parse creates a new object. For example, "LEFT" produces code 3 with
			// the text "left" and the given important flag.
			FloatValue floatValue = new FloatValue();
			floatValue.value = (byte)num;
			floatValue.setString(valueStr);
			floatValue.setImportant(flag != 0);
			return floatValue;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 131, 65, 68, 105, 104, 125, 110, 110, 110, 142 })]
		public FloatValue(byte floating)
		{
			int i = (int)(sbyte)floating;
			this.value = (byte)i;
			// Any code outside 1–3, including NONE, gets the text "none". The stored code is kept
			// as given, so new FloatValue(7) returns 7 from getFloat.
			switch ((int)(sbyte)this.value)
			{
				case 1:
					this.setString("center");
					break;
				case 2:
					this.setString("right");
					break;
				case 3:
					this.setString("left");
					break;
				default:
					this.setString("none");
					break;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(67)]
		internal override AttributeValue parseHtmlValue(SolrivikHtmlDocument doc, String valueStr)
		{
			// HTML attribute values use the same keywords and are never marked important.
			return this.parseCssValue(valueStr, false);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 117, 162, 108, 131, 104, 111, 131 })]
		public override bool equals(Object obj)
		{
			if (obj == null || !(obj is FloatValue))
				return false;
			FloatValue floatValue = (FloatValue)obj;
			if (this.isImportant() != floatValue.isImportant())
				return false;
			return (sbyte)this.value == (sbyte)floatValue.value;
		}
		[LineNumberTable(32)]
		static FloatValue()
		{
			HtmlAttribute.staticInit();
			// The default instance holds code 0 (NONE) and has no string set.
			FloatValue.PARSER_ = new FloatValue();
		}
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static FloatValue PARSER
		{
			[HideFromJava]
			get
			{
				return FloatValue.PARSER_;
			}
		}
	}
}
