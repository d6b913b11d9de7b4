// Stand-in for the java.lang.String helpers that hand on to java.util (regex, Formatter, Locale).
namespace java.lang
{
    public sealed partial class String
    {
        public static bool instancehelper_matches(string s, string regex) => java.util.regex.Pattern.matches(regex, s);
        public static string instancehelper_replaceAll(string s, string regex, string replacement) => java.util.regex.Pattern.compile(regex).matcher(s).replaceAll(replacement);
        public static string instancehelper_replaceFirst(string s, string regex, string replacement) => java.util.regex.Pattern.compile(regex).matcher(s).replaceFirst(replacement);
        public static string[] instancehelper_split(string s, string regex) => instancehelper_split(s, regex, 0);
        public static string[] instancehelper_split(string s, string regex, int limit) => java.util.regex.Pattern.compile(regex).split(s, limit);
        public static string instancehelper_toLowerCase(string s, java.util.Locale locale) => s.ToLower(locale.toCultureInfo());
        public static string instancehelper_toUpperCase(string s, java.util.Locale locale) => s.ToUpper(locale.toCultureInfo());
        public static string format(string format, params object[] args) => new java.util.Formatter().format(format, args).toString();
        public static string format(java.util.Locale l, string format, params object[] args) => new java.util.Formatter(l).format(format, args).toString();
    }
}
