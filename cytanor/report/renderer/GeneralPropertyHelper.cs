/*
 * Resolves general element properties (suppression, alignment, growth, tooltips and hyperlinks)
 * through FormulaValueResolver.a. It also prepares hyperlink text for output. GetHyperlink
 * resolves the URL, rewrites file: URLs in NormalizeFileUrl, then passes the result to EncodeUrl.
 * EncodeUrl returns a string unchanged if all its characters are below 256 and URLDecoder accepts
 * it. Any other string has the part after its first colon, plus one more character, passed to
 * EncodingFunctions.encodeUrlPath.
 */
using System;
using System.Text;
using java.net;
using cytanor.lib.util;

namespace cytanor.report.renderer
{

    public class GeneralPropertyHelper : FormulaValueResolver
    {

        public static bool IsSuppressed(GeneralProperties generalProperties)
        {
            return FormulaValueResolver.a(generalProperties.getSuppressFormula(), generalProperties.isSuppress(), ((Element)generalProperties).getField());
        }


        public static int GetHorAlign(GeneralProperties generalProperties)
        {
            return FormulaValueResolver.a(generalProperties.getHorAlignFormula(), generalProperties.getHorAlign(), ((Element)generalProperties).getField());
        }


        public static bool CanGrow(GeneralProperties generalProperties)
        {
            // Text whose resolved rotation is nonzero can never grow, and the can-grow formula is
            // not evaluated for it.
            if (generalProperties is TextProperties && TextPropertiesHelper.ResolveTextRotation((TextProperties)generalProperties) != 0)
            {
                return false;
            }
            return a(generalProperties.getCanGrowFormula(), generalProperties.isCanGrow(), ((Element)generalProperties).getField());
        }


        public static string GetToolTipsText(GeneralProperties generalProperties)
        {
            string str = FormulaValueResolver.a(generalProperties.getToolTipsTextFormula(), generalProperties.getToolTipsText(), ((Element)generalProperties).getField());
            // A tooltip made only of whitespace becomes null, the same as no tooltip.
            if (str != null && str.Trim().Length == 0)
            {
                return null;
            }
            return str;
        }


        public static string GetHyperlink(Element element)
        {
            string str = FormulaValueResolver.a(element.getHyperlinkUrlFormula(), element.getHyperlinkUrl(), element.getField());
            // A null or empty URL returns null before any normalization or encoding.
            if (str == null || str.Length == 0)
            {
                return null;
            }
            return EncodeUrl(NormalizeFileUrl(str));
        }


        public static bool IsSuppressIfDuplicated(GeneralProperties generalProperties)
        {
            return a(generalProperties.getSuppressIfDuplicatedFormula(), generalProperties.isSuppressIfDuplicated(), ((Element)generalProperties).getField());
        }


        public static string EncodeUrl(string str)
        {
            try
            {
                bool hasWideChar = false;
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i] >= 256)
                    {
                        hasWideChar = true;
                        break;
                    }
                }
                if (!hasWideChar)
                {
                    // The decoded result is discarded; the call only checks that the string
                    // decodes. If it throws, for example on a malformed % escape, the catch logs
                    // in debug mode and the path encoding below runs.
                    URLDecoder.decode(str, "ISO-8859-1");
                    return str;
                }
            }
            catch (java.lang.Exception e)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(str);
                    BaseUtils.debug(e);
                }
            }
            int indexOf = str.IndexOf(':') + 2;
            return str.Substring(0, indexOf) + EncodingFunctions.encodeUrlPath(str.Substring(indexOf));
        }


        private static string NormalizeFileUrl(string str)
        {
            if (!str.StartsWith("file:", StringComparison.Ordinal))
            {
                return str;
            }
            int i = 0;
            bool colonFound = false;
            char c = (char)0;
            // Scanning starts at index 5, just after "file:". Leading spaces are skipped, then the
            // slashes are counted in i.
            int i2 = 5;
            int length = str.Length;
            while (i2 < length)
            {
                c = str[i2];
                if (c != ' ')
                    break;
                i2++;
            }
            if (i2 >= length)
            {
                BaseUtils.info("URL for the file is not defined");
                return str;
            }
            while (i2 < length)
            {
                c = str[i2];
                if (c != '/')
                    break;
                i++;
                i2++;
            }
            if (i2 >= length)
            {
                BaseUtils.info("URL for file is not defined");
                return str;
            }
            int i3 = i2;
            StringBuilder sb = new StringBuilder();
            switch (i)
            {
                case 1:
                case 2:
                    break;
                case 3:
                    if (c == '\\')
                    {
                        if (i2 < length - 1 && str[i2 + 1] == '\\')
                        {
                            i3--;
                            i2 += 2;
                        }
                        else
                        {
                            BaseUtils.info("Cannot resolve URL");
                            return str;
                        }
                    }
                    break;
                default:
                    BaseUtils.info("Cannot resolve URL: " + str);
                    return str;
            }
            sb.Append(str.Substring(0, i3));
            while (i2 < length)
            {
                char charAt = str[i2];
                if (charAt == '\\')
                {
                    charAt = '/';
                }
                else
                {
                    if (charAt == ':')
                    {
                        if (colonFound)
                        {
                            BaseUtils.info("Cannot resolve URL: " + str);
                            return str;
                        }
                        colonFound = true;
                    }
                }
                sb.Append(charAt);
                i2++;
            }
            return sb.ToString();
        }
    }
}
