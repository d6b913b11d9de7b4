/*
 * Evaluates general element properties from formulas and stored values, and turns hyperlink text
 * into a usable URL. GetHyperlinkUrl first runs ResolveFileUrl, which rewrites backslash file:
 * paths into slash form. It then runs NormalizeUrl, which leaves a string alone unless it has
 * characters above 0xFF or fails to decode, and otherwise percent-encodes what follows the scheme.
 * Every getter casts its argument to Element.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace cytanor.report.renderer
{
	[SourceFile("SourceFile")]
	public class GeneralPropertyFormulas : FormulaEvaluator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 117, 
			66, 108, 
			105, 105, 
			227, 61, 
			231, 70, 
			109, 255, 
			2, 72, 
			227, 58, 
			99, 104, 
			103, 200, 
			109
		})]
		public static string NormalizeUrl(string str)
		{
			try
			{
				// A string comes back unchanged only when every char is below 0x100 and it decodes
				// as ISO-8859-1; either failure leads to the encoding step after the try block.
				bool needsEncoding = false;
				for (int n = 0; n < global::java.lang.String.instancehelper_length(str); n++)
				{
					int l = global::java.lang.String.instancehelper_charAt(str, n);
					if (l >= 0x100)
					{
						needsEncoding = true;
						break;
					}
				}
			
				if (!needsEncoding)
				{
					// The decoded result is discarded, because the call only serves to throw on
					// malformed escapes such as a % without two hex digits.
					global::java.net.URLDecoder.decode(str, "ISO-8859-1");
					return str;
				}
			}
			catch (global::System.Exception o)
			{
				global::java.lang.Exception k = ByteCodeHelper.MapException<global::java.lang.Exception>(o,
					ByteCodeHelper.MapFlags.None);
				// Exceptions that map to a Java exception are swallowed and logged in debug mode;
				// all others are rethrown.
				if (k is null)
					throw;

				global::java.lang.Exception l = k;
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(str);
					BaseUtils.debug(l);
				}
			}
			
			// 58 is ':', and the prefix kept runs to two characters past the first colon. With the
			// colon at index 4, the first six characters stay and the rest goes to encodeUrlPath.
			// Without a colon, indexOf gives -1, so only the first character is kept.
			int m = global::java.lang.String.instancehelper_indexOf(str, 58) + 2;
			return new global::java.lang.StringBuilder()
				.append(global::java.lang.String.instancehelper_substring(str, 0, m))
				.append(cytanor.lib.util.EncodingFunctions.encodeUrlPath(global::java.lang.String.instancehelper_substring(str,
					m)))
				.toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 66, 110, 131, 99, 99, 99, 99, 105, 102, 110, 3, 231, 69, 102, 107, 163, 102, 110, 5, 231, 72,
			102, 107, 163, 100, 104, 183, 102, 117, 103, 135, 107, 227, 71, 163, 127, 1, 163, 114, 105, 106, 103, 135,
			103, 100, 127, 1, 131, 195, 235, 50, 234, 80
		})]
		private static string ResolveFileUrl(string str)
		{
			// Only file: URLs are rewritten, and any that cannot be parsed are returned unchanged
			// with an info message.
			if (!global::java.lang.String.instancehelper_startsWith(str, "file:"))
				return str;
			int h = 0;
			int i = 0;
			int j = 0;
			int k = 5;
			int l = global::java.lang.String.instancehelper_length(str);
			for (; k < l; k++)
			{
				char p;
				j = p = global::java.lang.String.instancehelper_charAt(str, k);
				if (p != 32)
					break;
			}
		
			if (k >= l)
			{
				BaseUtils.info("URL for the file is not defined");
				return str;
			}

			// Counts leading slashes (47) into h, and m marks where the copied prefix ends.
			for (; k < l; k++)
			{
				char q;
				j = q = global::java.lang.String.instancehelper_charAt(str, k);
				if (q != 47)
					break;
				h++;
			}

			if (k >= l)
			{
				BaseUtils.info("URL for file is not defined");
				return str;
			}

			int m = k;
			global::java.lang.StringBuilder n = new global::java.lang.StringBuilder();
			switch (h)
			{
				case 3:
				{
					if (j == 92)
					{
						if (k < l - 1 &&
						    global::java.lang.String.instancehelper_charAt(str, k + 1) == 92)
						{
							m--;
							k += 2;
						}
						else
						{
							BaseUtils.info("Cannot resolve URL");
							return str;
						}
					}

					break;
				}
				case 1 :
				case 2 :
					break;
				default:
					BaseUtils.info(new global::java.lang.StringBuilder().append("Cannot resolve URL: ").append(str).toString());
					return str;
			}

			n.append(global::java.lang.String.instancehelper_substring(str, 0, m));
			for (; k < l; k++)
			{
				int o = global::java.lang.String.instancehelper_charAt(str, k);
				if (o == 92)
				{
					o = 47;
				}
				else if (o == 58)
				{
					if (i != 0)
					{
						BaseUtils.info(new global::java.lang.StringBuilder().append("Cannot resolve URL: ").append(str).toString());
						return str;
					}

					i = 1;
				}

				n.append((char)o);
			}

			return n.toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 111, 
			130, 153, 
			108, 131
		})]
		public static string GetHyperlinkUrl(Element e)
		{
			string str = FormulaEvaluator.EvaluateString(e.getHyperlinkUrlFormula(), e.getHyperlinkUrl(), e.getField());
			// Null or empty text yields null. File paths are rewritten before normalizing, so the
			// encoding step sees forward slashes.
			return str == null || global::java.lang.String.instancehelper_isEmpty(str) ? null : NormalizeUrl(ResolveFileUrl(str));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(89)]
		public static bool IsSuppressIfDuplicated(GeneralProperties gp)
		{
			return FormulaEvaluator.EvaluateBool(gp.getSuppressIfDuplicatedFormula(), gp.isSuppressIfDuplicated(), ((Element)gp).getField());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(40)]
		public static bool IsSuppressed(GeneralProperties gp)
		{
			return FormulaEvaluator.EvaluateBool(gp.getSuppressFormula(), gp.isSuppress(), ((Element)gp).getField());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(51)]
		public static int GetHorizontalAlign(GeneralProperties gp)
		{
			return FormulaEvaluator.EvaluateInt(gp.getHorAlignFormula(), gp.getHorAlign(), ((Element)gp).getField());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 
			66, 105, 
			142, 163
		})]
		public static bool CanGrow(GeneralProperties gp)
		{
			// A text element with a nonzero resolved rotation never grows, and its can-grow
			// formula is then not evaluated.
			if (gp is TextProperties && TextPropertiesCodec.ResolveTextRotation((TextProperties)gp) != 0)
				return false;
			return FormulaEvaluator.EvaluateBool(gp.getCanGrowFormula(), gp.isCanGrow(), ((Element)gp).getField());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 
			162, 158, 
			113, 131
		})]
		public static string GetToolTipText(GeneralProperties gp)
		{
			string str = FormulaEvaluator.EvaluateString(gp.getToolTipsTextFormula(), gp.getToolTipsText(), ((Element)gp).getField());
			// Text that is empty after Java's trim, which strips chars up to U+0020, becomes null.
			if (str != null && global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(
				    str)) == 0)
				str = null;
			return str;
		}
		
		internal GeneralPropertyFormulas()
		{
		}
	}
}
