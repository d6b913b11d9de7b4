// Stand-in for java.util.Locale, handing names and display texts on to System.Globalization.
using Sys = global::System;
using SG = global::System.Globalization;
using System.Linq;

namespace java.util
{
    public sealed partial class Locale : java.lang.Object, java.lang.Cloneable.__Interface, java.io.Serializable.__Interface
    {
        readonly string language, country, variant;
        static Locale defaultLocale;

        public static readonly Locale ENGLISH = new Locale("en", "");
        public static readonly Locale FRENCH = new Locale("fr", "");
        public static readonly Locale GERMAN = new Locale("de", "");
        public static readonly Locale ITALIAN = new Locale("it", "");
        public static readonly Locale JAPANESE = new Locale("ja", "");
        public static readonly Locale KOREAN = new Locale("ko", "");
        public static readonly Locale CHINESE = new Locale("zh", "");
        public static readonly Locale SIMPLIFIED_CHINESE = new Locale("zh", "CN");
        public static readonly Locale TRADITIONAL_CHINESE = new Locale("zh", "TW");
        public static readonly Locale FRANCE = new Locale("fr", "FR");
        public static readonly Locale GERMANY = new Locale("de", "DE");
        public static readonly Locale ITALY = new Locale("it", "IT");
        public static readonly Locale JAPAN = new Locale("ja", "JP");
        public static readonly Locale KOREA = new Locale("ko", "KR");
        public static readonly Locale CHINA = SIMPLIFIED_CHINESE;
        public static readonly Locale PRC = SIMPLIFIED_CHINESE;
        public static readonly Locale TAIWAN = TRADITIONAL_CHINESE;
        public static readonly Locale UK = new Locale("en", "GB");
        public static readonly Locale US = new Locale("en", "US");
        public static readonly Locale CANADA = new Locale("en", "CA");
        public static readonly Locale CANADA_FRENCH = new Locale("fr", "CA");
        public static readonly Locale ROOT = new Locale("", "");

        public Locale(string language) : this(language, "", "") { }
        public Locale(string language, string country) : this(language, country, "") { }
        public Locale(string language, string country, string variant)
        {
            if (language == null || country == null || variant == null) throw new java.lang.NullPointerException();
            this.language = Convert(language.ToLowerInvariant());
            this.country = country.ToUpperInvariant();
            this.variant = variant;
        }
        static string Convert(string lang) => lang switch { "he" => "iw", "yi" => "ji", "id" => "in", _ => lang };

        public static Locale getDefault()
        {
            if (defaultLocale == null)
            {
                var c = SG.CultureInfo.CurrentCulture;
                defaultLocale = string.IsNullOrEmpty(c.Name) ? US : forLanguageTag(c.Name);
            }
            return defaultLocale;
        }
        /// <summary>
        /// The category is ignored here, so both getDefault overloads and both setDefault overloads
        /// share one default, whereas Java keeps separate DISPLAY and FORMAT defaults and
        /// setDefault(Category, Locale) leaves the main default alone.
        /// </summary>
        public static Locale getDefault(Category category) => getDefault();
        public static void setDefault(Locale l) => defaultLocale = l ?? throw new java.lang.NullPointerException();
        public static void setDefault(Category category, Locale l) => setDefault(l);

        public string getLanguage() => language;
        public string getCountry() => country;
        public string getVariant() => variant;
        /// <summary>
        /// Scripts are never stored in this stub: getScript always gives an empty string,
        /// forLanguageTag skips a four-letter subtag before the country and Builder.setScript
        /// ignores its argument, unlike Java, which keeps the script.
        /// </summary>
        public string getScript() => "";
        public override string toString()
        {
            if (country.Length == 0 && variant.Length == 0) return language;
            return language + "_" + country + (variant.Length > 0 ? "_" + variant : "");
        }
        public string toLanguageTag()
        {
            string l = language switch { "iw" => "he", "ji" => "yi", "in" => "id", "" => "und", _ => language };
            return l + (country.Length > 0 ? "-" + country : "") + (variant.Length > 0 ? "-" + variant : "");
        }
        public static Locale forLanguageTag(string tag)
        {
            string[] p = tag.Replace('_', '-').Split('-');
            string lang = p[0] == "und" ? "" : p[0];
            string country = "", variant = "";
            for (int i = 1; i < p.Length; i++)
            {
                if (p[i].Length == 4 && country.Length == 0) continue; // script
                // Everything after the country is joined into the variant here, extensions
                // included: "de-DE-u-co-phonebk" gives country "DE" and variant "u-co-phonebk",
                // whereas Java keeps extensions apart and leaves the variant empty.
                if (country.Length == 0 && (p[i].Length == 2 || (p[i].Length == 3 && char.IsDigit(p[i][0])))) country = p[i];
                else { variant = string.Join("-", p.Skip(i)); break; }
            }
            return new Locale(lang, country, variant);
        }

        // The .NET culture for this locale (the invariant culture where .NET has none).
        public SG.CultureInfo toCultureInfo()
        {
            string tag = toLanguageTag().Replace("und", "");
            if (tag.Length == 0) return SG.CultureInfo.InvariantCulture;
            try { return SG.CultureInfo.GetCultureInfo(tag); }
            catch (SG.CultureNotFoundException)
            {
                try { return SG.CultureInfo.GetCultureInfo(language); } catch (SG.CultureNotFoundException) { return SG.CultureInfo.InvariantCulture; }
            }
        }

        public string getDisplayLanguage() => getDisplayLanguage(getDefault());
        /// <summary>
        /// The name comes back as the native name when inLocale has the same language and as the
        /// English name otherwise, whereas Java localizes it into the language of inLocale.
        /// </summary>
        public string getDisplayLanguage(Locale inLocale)
        {
            if (language.Length == 0) return "";
            try { var c = SG.CultureInfo.GetCultureInfo(new Locale(language).toLanguageTag()); return inLocale.language == language ? c.NativeName : c.EnglishName; }
            catch (SG.CultureNotFoundException) { return language; }
        }
        public string getDisplayCountry() => getDisplayCountry(getDefault());
        public string getDisplayCountry(Locale inLocale)
        {
            if (country.Length == 0) return "";
            try { var r = new SG.RegionInfo(country); return inLocale.language == language ? r.NativeName : r.EnglishName; }
            catch (Sys.ArgumentException) { return country; }
        }
        public string getDisplayVariant() => variant;
        public string getDisplayName() => getDisplayName(getDefault());
        /// <summary>
        /// The variant is left out of the result here, unlike Java's getDisplayName, which also
        /// lists script and variant inside the parentheses.
        /// </summary>
        public string getDisplayName(Locale inLocale)
        {
            string l = getDisplayLanguage(inLocale), c = getDisplayCountry(inLocale);
            if (l.Length == 0) return c;
            return c.Length == 0 ? l : l + " (" + c + ")";
        }
        public string getISO3Language() { try { return toCultureInfo().ThreeLetterISOLanguageName; } catch { return language; } }
        public string getISO3Country() { try { return country.Length == 0 ? "" : new SG.RegionInfo(country).ThreeLetterISORegionName; } catch { return country; } }

        public static Locale[] getAvailableLocales() =>
            SG.CultureInfo.GetCultures(SG.CultureTypes.AllCultures).Where(c => c.Name.Length > 0).Select(c => forLanguageTag(c.Name)).Distinct().ToArray();
        public static string[] getISOLanguages() =>
            SG.CultureInfo.GetCultures(SG.CultureTypes.NeutralCultures).Select(c => c.TwoLetterISOLanguageName).Where(n => n.Length == 2).Distinct().OrderBy(n => n, Sys.StringComparer.Ordinal).ToArray();
        public static string[] getISOCountries() =>
            SG.CultureInfo.GetCultures(SG.CultureTypes.SpecificCultures).Select(c => { try { return new SG.RegionInfo(c.Name).TwoLetterISORegionName; } catch { return ""; } })
                .Where(n => n.Length == 2 && char.IsLetter(n[0])).Distinct().OrderBy(n => n, Sys.StringComparer.Ordinal).ToArray();

        public override bool equals(object o) => o is Locale l && l.language == language && l.country == country && l.variant == variant;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(toString());
        public override object clone() => this;

        public sealed partial class Category : java.lang.Enum
        {
            public static readonly Category DISPLAY = new Category("DISPLAY", 0);
            public static readonly Category FORMAT = new Category("FORMAT", 1);
            Category(string name, int ordinal) : base(name, ordinal) { }
            public static Category[] values() => new[] { DISPLAY, FORMAT };
        }

        public sealed partial class Builder : java.lang.Object
        {
            string language = "", region = "", variant = "";
            public Builder() { }
            // A subtag that is not well-formed BCP 47 throws, as the language, region and variant setters do.
            static string Check(string v, string pattern, string what)
            {
                v ??= "";
                if (v.Length > 0 && !global::System.Text.RegularExpressions.Regex.IsMatch(v, pattern)) throw new IllformedLocaleException("Ill-formed " + what + ": " + v);
                return v;
            }
            public Builder setLanguage(string l) { language = Check(l, "^[A-Za-z]{2,8}$", "language"); return this; }
            public Builder setRegion(string r) { region = Check(r, "^([A-Za-z]{2}|[0-9]{3})$", "region"); return this; }
            public Builder setVariant(string v) { variant = Check(v, "^([0-9A-Za-z]{5,8}|[0-9][0-9A-Za-z]{3})([-_]([0-9A-Za-z]{5,8}|[0-9][0-9A-Za-z]{3}))*$", "variant"); return this; }
            public Builder setScript(string s) => this;
            public Builder setLocale(Locale l) { language = l.language; region = l.country; variant = l.variant; return this; }
            public Builder setLanguageTag(string tag) => setLocale(forLanguageTag(tag));
            public Builder clear() { language = region = variant = ""; return this; }
            public Locale build() => new Locale(language, region, variant);
        }
    }
}
