/*
 * Validates and parses locale strings in underscore or hyphen form, such as en_US or de-CH. One
 * shared pattern splits a string into language, region and variant groups. checkLocaleString and
 * checkLocale test the parts against the platform's ISO language and country lists and return a
 * readable message, or null when valid. valueOf builds a Locale from the same groups and falls
 * back to the default locale. The pattern and lists are built once in the static constructor and
 * only read afterwards.
 */
namespace cytanor.lib.util
{
    using System;
    using global::System.Runtime.CompilerServices;
    
    
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class LocaleUtils : global::java.lang.Object
    {
        /// <summary>
        /// Group 1 is an optional lowercase two- or three-letter language; group 2 is a two- or
        /// three-letter region or a three-digit code, preceded by a hyphen or underscore after
        /// earlier text, or starting the string; group 3 is an optional variant after another
        /// separator.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        private static global::java.util.regex.Pattern LOCALE_PATTERN;

        /// <summary>
        /// Both lists are fixed-size views over the platform's ISO code arrays; contains does a
        /// linear, case-sensitive scan.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Ljava/lang/String;>;")]
        private static global::java.util.List COUNTRIES;

        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Ljava/lang/String;>;")]
        private static global::java.util.List LANGUAGES;
        
        /// <summary>
        /// Check if a locale string is a valid Java locale string and return the error if not.
        /// 
        /// </summary>
        /// <param name="locale">
        /// The locale string to check.
        /// </param>
        /// <returns>
        /// An error message or null if valid.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string checkLocaleString([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nullable;"})] string locale)
        {
            // Null counts as valid here, whereas a string that fails the pattern gets an error
            // message.
            if (locale == null)
            {
                return null;
            }
            global::java.util.regex.Matcher matcher = LOCALE_PATTERN.matcher(global::java.lang.CharSequence.Cast(locale));
            if (matcher.matches())
            {
                string language = null;
                string country = null;
                // groupCount reports the groups defined in the pattern, always three here, so
                // these checks pass; an optional group that did not take part yields null from
                // group, which the null tests below catch.
                int groupCount = matcher.groupCount();
                if (groupCount > 0)
                {
                    language = matcher.group(1);
                }
                if (groupCount > 1)
                {
                    country = matcher.group(2);
                }
                // Reached when only a region matched, e.g. "US" alone: the language group accepts
                // only lowercase, so US lands in group 2 and group 1 stays null.
                if (language == null)
                {
                    return new global::java.lang.StringBuilder().append("The locale '").append(locale).append("' seems to require a language code prefix.").toString();
                }
                if (!LANGUAGES.contains(language))
                {
                    return new global::java.lang.StringBuilder().append("The language '").append(language).append("' is unknown in locale '").append(locale).append("'").toString();
                }
                // Example: en_XX matches with language en and country XX; en is in the language
                // list but XX is not an ISO country, so the country message is returned. The
                // variant group is never checked.
                if (country != null && !COUNTRIES.contains(country))
                {
                    return new global::java.lang.StringBuilder().append("The country '").append(country).append("' is unknown in locale '").append(locale).append("'").toString();
                }
                return null;
            }
            // Any string the whole pattern cannot cover, such as "english" with more than three
            // letters and no separator, ends here.
            return new global::java.lang.StringBuilder().append("The locale '").append(locale).append("' is not in ISO-639 form.").toString();
        }
        
        /// <summary>
        /// Check if a Java locale has a known language and country and return the error if not.
        /// 
        /// </summary>
        /// <param name="locale">
        /// The locale to check
        /// </param>
        /// <returns>
        /// An error message or null if valid.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string checkLocale([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nullable;"})] global::java.util.Locale locale)
        {
            if (locale == null)
            {
                return null;
            }
            string language = locale.getLanguage();
            string country = locale.getCountry();
            if (language == null)
            {
                return new global::java.lang.StringBuilder().append("The locale '").append(locale).append("' seems to require a language code prefix.").toString();
            }
            if (!LANGUAGES.contains(language))
            {
                return new global::java.lang.StringBuilder().append("The language '").append(language).append("' is unknown in locale '").append(locale).append("'").toString();
            }
            // Locale reports an absent country as an empty string, so only a non-empty country is
            // looked up in the list.
            if (!string.IsNullOrEmpty(country) && !COUNTRIES.contains(country))
            {
                return new global::java.lang.StringBuilder().append("The country '").append(country).append("' is unknown in locale '").append(locale).append("'").toString();
            }
            return null;
        }
        
        // <summary>
        // Convert string to locale object
        // @param locale
        // @return valid locale object, default locale if locale is invalid
        // </summary>
        [global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nonnull;"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static global::java.util.Locale valueOf([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {
            (byte)64, 
            "Ljavax/annotation/Nullable;"})] string locale)
        {
            // Never returns null: null input, a non-matching string, or parts the builder rejects
            // all yield Locale.getDefault().
            if (locale == null)
            {
                return global::java.util.Locale.getDefault();
            }
            global::java.util.regex.Matcher matcher = LOCALE_PATTERN.matcher(global::java.lang.CharSequence.Cast(locale));
            if (matcher.matches())
            {
                int groupCount = matcher.groupCount();
                // Locale.Builder validates each part as it is set and throws
                // IllformedLocaleException on a bad one, which the empty catch turns into the
                // default locale.
                global::java.util.Locale.Builder builder = new global::java.util.Locale.Builder();
                try
                {
                if (groupCount > 0)
                {
                    string language = matcher.group(1);
                    if (language != null)
                    {
                        builder.setLanguage(language);
                    }
                }
                if (groupCount > 1)
                {
                    string region = matcher.group(2);
                    if (region != null)
                    {
                        builder.setRegion(region);
                    }
                }
                if (groupCount > 2)
                {
                    string variant = matcher.group(3);
                    if (variant != null)
                    {
                        // A five-character variant starting with '#', the form Locale.toString
                        // uses for scripts, sets the script: "#Latn" gives script Latn; any other
                        // variant, e.g. POSIX in de_DE_POSIX, goes to setVariant.
                        if (variant.StartsWith("#", StringComparison.Ordinal) && variant.Length == 5)
                        {
                            builder.setScript(variant.Substring(1));
                        }
                        else
                        {
                            builder.setVariant(variant);
                        }
                    }
                }
                return builder.build();
                }
                catch (global::java.util.IllformedLocaleException)
                {
                }
            }
            return global::java.util.Locale.getDefault();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LocaleUtils()
        {
        }
        
        static LocaleUtils()
        {
            LOCALE_PATTERN = global::java.util.regex.Pattern.compile("([a-z]{2,3})?(?:(?:(?<=.+?)(?:-|_)|^)([A-Za-z]{2,3}|[0-9]{3})(?:(?:-|_)([^-_]+?))?)?");
            COUNTRIES = global::java.util.Arrays.asList(global::java.util.Locale.getISOCountries());
            LANGUAGES = global::java.util.Arrays.asList(global::java.util.Locale.getISOLanguages());
        }
    }
}
