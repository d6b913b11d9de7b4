/*
 * Holds a document type declaration as three mutable parts and converts between that state and
 * DOCTYPE text. The parts are a Type (quirks, HTML or XHTML), a float version and a Variant
 * (Transitional, Strict or Frameset). parseDocType reads the W3C public identifier out of a
 * declaration and fills the fields through the setters. getTypeString builds a normalized
 * declaration back from the same fields, adding a DTD path for HTML 4.x and XHTML, and it rewrites
 * version in place as it does so. The nested TypeSwitchMap table turns a Type into the case number
 * that getTypeString's switch uses.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.text;

namespace cytanor.html.parser
{
	[SourceFile("DocType.java")]
	public class DocType : java.lang.Object
	{
		/// <summary>
		/// Builds the declaration text from type, version and variant. Quirks gives null, and HTML
		/// from 5.0 up gives the short HTML5 form. It also writes back a normalized version, so
		/// getVersion afterwards reports it: HTML at or below 2.0 becomes 2, HTML 4.x becomes 4.01,
		/// XHTML at or below 1.0 becomes 1, and XHTML above 1.0 becomes 1.1.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 108, 98, 99, 159, 11, 131, 110, 135, 110,
			140, 127, 2, 108, 127, 4, 223, 10, 110, 108,
			159, 22, 110, 108, 167, 108, 127, 20, 127, 22,
			157, 109, 100, 147, 109
		})]
		public virtual string getTypeString()
		{
			// text holds the DTD path. It stays null for HTML above 2 and below 4 and for any type
			// value that matches no case, and then no second quoted string is written.
			string text = null;
			switch (DocType.TypeSwitchMap.ordinals[this.type.ordinal()])
			{
			case 1:
				return null;
			case 2:
				if (version >= 5.0)
				{
					return "<!DOCTYPE html>";
				}
				if (version <= 2.0)
				{
					version = 2f;
				}
				if (version >= 4.0 && version < 5f)
				{
					version = 4.01f;
					// Transitional maps to the loose DTD file name, while Strict and Frameset use
					// their lowercased names; for example, Strict gives a path ending in
					// strict.dtd.
					text = "http://www.w3.org/TR/html4/" + ((variant == DocType.Variant.transitionalVariant) ? "loose" : variant.name().ToLowerInvariant()) + ".dtd";
				}
				break;
			case 3:
				if (version <= 1.0)
				{
					version = 1f;
					text = "http://www.w3.org/TR/xhtml1/DTD/xhtml1-" + variant.name().ToLowerInvariant() + ".dtd";
				}
				// Checked after the previous block, which can only set version to 1, so exactly
				// one XHTML path is chosen.
				if (version > 1.0)
				{
					version = 1.1f;
					text = "http://www.w3.org/TR/xhtml11/DTD/xhtml11.dtd";
				}
				break;
			}
			StringBuilder stringBuilder = new StringBuilder("<!DOCTYPE html PUBLIC \"-//W3C//DTD ");
			// type.name() gives the literal HTML or XHTML. VERSION_FORMAT prints at least one and
			// at most two decimals, so 4.01f prints as 4.01 and 2f as 2.0.
			stringBuilder.append(type.name()).append(" ").append(DocType.VERSION_FORMAT.format((double)version));
			// Only HTML from 4.0 and XHTML 1.0 carry a variant word; HTML 3.2 and XHTML 1.1 do
			// not. Trace for HTML 4.01 Strict: the prefix, then HTML 4.01 Strict//EN, then the
			// strict DTD path in its own quotes, then the closing quote and bracket.
			if (version >= 4f && type == DocType.Type.htmlType || (version == 1f && type == DocType.Type.xhtmlType))
			{
				stringBuilder.append(" ").append(variant.name());
			}
			stringBuilder.append("//EN");
			if (text != null)
			{
				stringBuilder.append("\" \"").append(text);
			}
			stringBuilder.append("\">");
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 130, 105, 108, 108, 108
		})]
		public DocType() : base()
		{
			// Defaults match what parseDocType applies to null input: quirks, 3.2, Transitional.
			type = DocType.Type.quirksType;
			version = 3.2f;
			variant = DocType.Variant.transitionalVariant;
		}

		[LineNumberTable(new byte[]
		{
			159, 91, 130, 105
		})]
		public virtual void setVersion(float version)
		{
			this.version = version;
		}

		[LineNumberTable(new byte[]
		{
			159, 95, 130, 104
		})]
		public virtual void setType(DocType.Type type)
		{
			this.type = type;
		}

		[LineNumberTable(new byte[]
		{
			159, 87, 130, 104
		})]
		public virtual void setVariant(DocType.Variant variant)
		{
			this.variant = variant;
		}

		[LineNumberTable((ushort)182)]
		public virtual DocType.Type getType()
		{
			return type;
		}

		[LineNumberTable((ushort)198)]
		public virtual float getVersion()
		{
			return version;
		}

		/// <summary>
		/// Sets the fields from a declaration string. With a W3C public identifier it takes the
		/// text between the marker and the next double slash: the first word picks the type, the
		/// second the version, and any remainder the variant. Without the marker, the string is
		/// only checked for the word html. Some malformed inputs leave fields untouched, so a
		/// reused instance can keep values from an earlier call.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 125, 98, 100, 108, 108, 108, 130, 109, 104,
			102, 110, 104, 111, 106, 104, 106, 110, 110, 110,
			142, 108, 130, 110, 106, 101, 168, 223, 9, 227,
			61, 99, 108, 130, 110, 105, 159, 16, 110, 142,
			110, 142, 236, 70, 131, 127, 6, 108, 108, 140,
			120, 172
		})]
		public virtual void parseDocType(string docType)
		{
			if (docType == null)
			{
				type = DocType.Type.quirksType;
				version = 3.2f;
				variant = DocType.Variant.transitionalVariant;
				return;
			}
			int num = docType.IndexOf("-//W3C//DTD ", StringComparison.Ordinal);
			// The marker must sit after index 0, so a string that starts with it goes to the else
			// branch. If no later double slash, or no space in the captured text, is found,
			// nothing is changed.
			if (num > 0)
			{
				// 12 is the length of the marker, so num now points at the first character after
				// it.
				num += 12;
				int num2 = docType.IndexOf("//", num, StringComparison.Ordinal);
				if (num2 > 0)
				{
					// For HTML 4.01//EN following the marker, text becomes HTML 4.01.
					string text = docType.Substring(num, num2 - num).Trim();
					num = text.IndexOf(' ');
					if (num > 0)
					{
						string text2 = text.Substring(0, num);
						// The comparison is case-sensitive, matching the upper-case names Type
						// uses. Any other word sets quirks and returns with version and variant
						// left as they were.
						if (text2.Equals("HTML"))
						{
							setType(DocType.Type.htmlType);
						}
						else
						{
							if (!text2.Equals("XHTML"))
							{
								setType(DocType.Type.quirksType);
								return;
							}
							setType(DocType.Type.xhtmlType);
						}
						text = text.Substring(num).Trim();
						num = text.IndexOf(' ');
						// Without a further space the version runs to the end of the text, as in
						// HTML 4.01.
						if (num < 0)
						{
							num = text.Length;
						}
						try
						{
							setVersion(Float.parseFloat(text.Substring(0, num)));
						}
						catch (System.Exception)
						{
							// A version that is not a number sets quirks but keeps the prior
							// version and variant.
							setType(DocType.Type.quirksType);
							return;
						}
						text = text.Substring(num).Trim();
						if (text.Length == 0)
						{
							// With no variant word, versions from 2 up to below 4 (such as 3.2)
							// default to Transitional; all others, including 4.01, default to
							// Strict.
							if (version >= 2f && version < 4f)
							{
								setVariant(DocType.Variant.transitionalVariant);
							}
							else
							{
								setVariant(DocType.Variant.strictVariant);
							}
						}
						else
						{
							if (string.Equals(text, "Frameset", StringComparison.OrdinalIgnoreCase))
							{
								setVariant(DocType.Variant.framesetVariant);
								return;
							}
							if (string.Equals(text, "Strict", StringComparison.OrdinalIgnoreCase))
							{
								setVariant(DocType.Variant.strictVariant);
								return;
							}
							// Any word other than Frameset or Strict, compared ignoring case,
							// counts as Transitional.
							setVariant(DocType.Variant.transitionalVariant);
							return;
						}
					}
				}
			}
			else
			{
				// Matches html in any case; for example, HTML gives HTML 4.01 Transitional. A
				// string without html leaves all fields unchanged.
				if (docType.ToLower().Contains("html"))
				{
					type = DocType.Type.htmlType;
					version = 4.01f;
					variant = DocType.Variant.transitionalVariant;
				}
				// Only the bare word html, after trimming, raises the version to 5, so
				// getTypeString then emits the short HTML5 form.
				if (docType.ToLower().Trim().Equals("html"))
				{
					version = 5f;
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 130, 105, 104, 105, 104
		})]
		public DocType(DocType.Type type, float version, DocType.Variant variant) : base()
		{
			this.type = type;
			this.version = version;
			this.variant = variant;
		}

		[LineNumberTable((ushort)214)]
		public virtual DocType.Variant getVariant()
		{
			return variant;
		}

		[LineNumberTable((ushort)231)]
		public virtual bool isHTML4OrHigher()
		{
			// Every XHTML version counts, HTML counts only from 4.0, and quirks never does.
			return type == DocType.Type.xhtmlType || (type == DocType.Type.htmlType && version >= 4f);
		}

		[LineNumberTable((ushort)240)]
		public virtual bool isLooseType()
		{
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 162, 108, 113
		})]
		static DocType()
		{
			// US symbols keep the decimal separator a dot whatever the default locale, so the
			// version text in the public identifier stays the same.
			DecimalFormatSymbols decimalFormatSymbols = new DecimalFormatSymbols(java.util.Locale.US);
			DocType.VERSION_FORMAT = new DecimalFormat("0.0#", decimalFormatSymbols);
		}

		[SpecialName]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[ModifiersAttribute(Modifiers.Super | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		internal class TypeSwitchMap : java.lang.Object
		{
			/// <summary>
			/// Gives case numbers 1, 2 and 3 to quirks, HTML and XHTML by ordinal; entries left at
			/// 0 match no case in getTypeString's switch.
			/// </summary>
			[LineNumberTable((ushort)138)]
			static TypeSwitchMap()
			{
				int[] array = new int[DocType.Type.values().Length];
				try
				{
					array[DocType.Type.quirksType.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					array[DocType.Type.htmlType.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					array[DocType.Type.xhtmlType.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				DocType.TypeSwitchMap.ordinals = array;
			}

			[ModifiersAttribute(Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
			internal static int[] ordinals;
		}

		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
		[SourceFile("DocType.java")]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/html/parser/DocType$Variant;>;")]
		[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class Variant : java.lang.Enum
		{
			[LineNumberTable((ushort)15)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			private Variant(string str, int i) : base(str, i)
			{
				GC.KeepAlive(this);
			}

			[HideFromJava]
			[Serializable]
			public enum __Enum
			{
				Transitional,
				Strict,
				Frameset
			}

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static DocType.Variant Transitional
			{
				[HideFromJava]
				get
				{
					return DocType.Variant.transitionalVariant;
				}
			}

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static DocType.Variant Strict
			{
				[HideFromJava]
				get
				{
					return DocType.Variant.strictVariant;
				}
			}

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static DocType.Variant Frameset
			{
				[HideFromJava]
				get
				{
					return DocType.Variant.framesetVariant;
				}
			}

			[LineNumberTable((ushort)15)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static DocType.Variant[] values()
			{
				// Returns a copy, so callers cannot reorder or replace the shared array of
				// constants.
				return (DocType.Variant[])DocType.Variant.allVariants.Clone();
			}

			[LineNumberTable((ushort)15)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static DocType.Variant valueOf(string name)
			{
				// Looks up by the exact constructed name: Transitional, Strict or Frameset.
				return (DocType.Variant)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<DocType.Variant>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				159, 138, 66, 63, 18
			})]
			static Variant()
			{
				// Ordinals 0 to 2 follow declaration order, and allVariants keeps the same order
				// for values().
				DocType.Variant.transitionalVariant = new DocType.Variant("Transitional", 0);
				DocType.Variant.strictVariant = new DocType.Variant("Strict", 1);
				DocType.Variant.framesetVariant = new DocType.Variant("Frameset", 2);
				DocType.Variant.allVariants = new DocType.Variant[]
				{
					DocType.Variant.transitionalVariant,
					DocType.Variant.strictVariant,
					DocType.Variant.framesetVariant
				};
			}

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static DocType.Variant transitionalVariant;

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static DocType.Variant strictVariant;

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static DocType.Variant framesetVariant;

			[ModifiersAttribute(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
			private static DocType.Variant[] allVariants;
		}

		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
		[SourceFile("DocType.java")]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/html/parser/DocType$Type;>;")]
		[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class Type : java.lang.Enum
		{
			[LineNumberTable((ushort)20)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			private Type(string str, int i) : base(str, i)
			{
				GC.KeepAlive(this);
			}

			[HideFromJava]
			[Serializable]
			public enum __Enum
			{
				quirks,
				HTML,
				XHTML
			}

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static DocType.Type quirks
			{
				[HideFromJava]
				get
				{
					return DocType.Type.quirksType;
				}
			}

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static DocType.Type HTML
			{
				[HideFromJava]
				get
				{
					return DocType.Type.htmlType;
				}
			}

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static DocType.Type XHTML
			{
				[HideFromJava]
				get
				{
					return DocType.Type.xhtmlType;
				}
			}

			[LineNumberTable((ushort)20)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static DocType.Type[] values()
			{
				return (DocType.Type[])DocType.Type.allTypes.Clone();
			}

			[LineNumberTable((ushort)20)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static DocType.Type valueOf(string name)
			{
				return (DocType.Type)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<DocType.Type>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				159, 137, 130, 145, 145, 241, 58
			})]
			static Type()
			{
				// getTypeString writes these names via name(), so HTML and XHTML must stay upper
				// case to match parseDocType's comparisons.
				DocType.Type.quirksType = new DocType.Type("quirks", 0);
				DocType.Type.htmlType = new DocType.Type("HTML", 1);
				DocType.Type.xhtmlType = new DocType.Type("XHTML", 2);
				DocType.Type.allTypes = new DocType.Type[]
				{
					DocType.Type.quirksType,
					DocType.Type.htmlType,
					DocType.Type.xhtmlType
				};
			}

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static DocType.Type quirksType;

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static DocType.Type htmlType;

			[ModifiersAttribute(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static DocType.Type xhtmlType;

			[ModifiersAttribute(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
			private static DocType.Type[] allTypes;
		}

		private const string HTML5 = "<!DOCTYPE html>";

		private const string PREFIX = "<!DOCTYPE html PUBLIC \"-//W3C//DTD ";

		private const string SUFFIX = "\">";

		[ModifiersAttribute(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
		private static NumberFormat VERSION_FORMAT;

		private DocType.Type type;

		/// <summary>
		/// getTypeString can overwrite this with a normalized value; 4.01 is set and compared as
		/// 4.01f.
		/// </summary>
		private float version;

		private DocType.Variant variant;
	}
}
