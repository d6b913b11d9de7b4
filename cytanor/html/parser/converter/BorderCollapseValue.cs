/*
 * Parses the CSS border-collapse keyword into a value that records COLLAPSE or SEPARATE. The
 * static constructor runs the base class's static setup and then creates the shared PARSER
 * instance. Calling parseCssValue on that instance returns a new BorderCollapseValue for each
 * input string and leaves the parser itself unchanged. Two values are equal when both their
 * importance flag and their keyword type match.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.html.css;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using javax.swing.text;

namespace cytanor.html.parser.converter
{
	public class BorderCollapseValue : SingleAttributeValue
	{
		/// <summary>
		/// Nothing in this class sets the type of this shared instance, so getCollapseType on it
		/// returns SEPARATE.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static BorderCollapseValue PARSER;

		public const int COLLAPSE = 1;

		public const int SEPARATE = 0;

		/// <summary>
		/// Holds COLLAPSE or SEPARATE. Because the field defaults to 0, any instance that
		/// parseCssValue did not build reports SEPARATE.
		/// </summary>
		private int type;

		[LineNumberTable(19)]
		static BorderCollapseValue()
		{
			SingleAttributeValue.staticInit();
			BorderCollapseValue.PARSER = new BorderCollapseValue();
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void staticInit()
		{
		}

		[LineNumberTable(17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BorderCollapseValue()
		{
		}

		[LineNumberTable(31)]
		public virtual int getCollapseType() => type;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 103, 109, 104, 110, 135, 110, 104, 131, 110, 104, 131
		})]
		protected internal override AttributeValue parseCssValue(string valueStr, bool important)
		{
			BorderCollapseValue result = new BorderCollapseValue();
			// Matching ignores case and surrounding whitespace, so " Collapse " becomes "collapse"
			// before it is compared.
			string text = global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_toLowerCase(valueStr));
			// The stored string is the raw input, not the trimmed lower-case text.
			result.setString(valueStr);
			if (global::java.lang.String.instancehelper_equals("inherit", text))
			{
				// Inherit returns the shared AttributeValue.INHERIT rather than a new instance, so the
				// result built above is dropped.
				return AttributeValue.INHERIT;
			}
			if (global::java.lang.String.instancehelper_equals(text, "collapse"))
			{
				result.type = COLLAPSE;
				return result;
			}
			if (global::java.lang.String.instancehelper_equals(text, "separate"))
			{
				result.type = SEPARATE;
				return result;
			}
			// Any keyword other than inherit, collapse or separate gives null, which marks the
			// input as unparsed.
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 98, 108, 131, 104, 111, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (obj == null || !(obj is BorderCollapseValue))
			{
				return false;
			}
			BorderCollapseValue borderCollapseValue = (BorderCollapseValue)obj;
			// The importance flag takes part in equality, so an important collapse is not equal to
			// a plain collapse.
			if (isImportant() != borderCollapseValue.isImportant())
			{
				return false;
			}
			return type == borderCollapseValue.type;
		}

		/// <summary>
		/// Exposes the inherited four-argument, attribute-set form of parseCssValue by calling it
		/// through the SingleAttributeValue type. baseParseCssValue below calls the base
		/// implementation directly instead.
		/// </summary>
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		[NameSig("<accessstub>0|parseCssValue", "(Ljavax.swing.text.MutableAttributeSet;Lcytanor.html.css.CSS$Attribute;Ljava.lang.String;Z)Z")]
		protected internal bool parseCssValue(MutableAttributeSet attrs, CSS.Attribute attr, string value, bool important)
			=> ((SingleAttributeValue)this).parseCssValue(attrs, attr, value, important);

		[HideFromJava]
		protected internal bool baseParseCssValue(MutableAttributeSet attrs, CSS.Attribute attr, string value, bool important)
			=> base.parseCssValue(attrs, attr, value, important);
	}
}
