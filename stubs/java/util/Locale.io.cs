// Stand-in for java.util.Locale: the minimum the io group's java.text needs until the util group's Locale lands.
namespace java.util
{
    public sealed partial class Locale : java.lang.Object
    {
        private readonly string language, country, variant;
        public Locale(string language) : this(language, "", "") { }
        public Locale(string language, string country) : this(language, country, "") { }
        public Locale(string language, string country, string variant) { this.language = (language ?? "").ToLowerInvariant(); this.country = (country ?? "").ToUpperInvariant(); this.variant = variant ?? ""; }
        public static readonly Locale ENGLISH = new Locale("en"), US = new Locale("en", "US"), UK = new Locale("en", "GB"), GERMAN = new Locale("de"), GERMANY = new Locale("de", "DE"), FRENCH = new Locale("fr"), FRANCE = new Locale("fr", "FR"), ROOT = new Locale("");
        private static Locale defaultLocale;
        public static Locale getDefault() => defaultLocale ??= new Locale(java.lang.System.getProperty("user.language", "en"), java.lang.System.getProperty("user.country", ""));
        public static void setDefault(Locale l) => defaultLocale = l;
        public string getLanguage() => language;
        public string getCountry() => country;
        public string getVariant() => variant;
        public override string toString() => country.Length == 0 ? language : language + "_" + country + (variant.Length > 0 ? "_" + variant : "");
    }
}
