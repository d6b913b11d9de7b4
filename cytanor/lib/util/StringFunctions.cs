/*
 * Static text helpers: HTML encoding and decoding, XML escaping, wildcard matching, Roman and
 * alphabetic numbering, readable error messages, per-thread Collator caching and property
 * listings. The static constructor fills HTML_ENTITIES once, and decodeHTML reads that table to
 * resolve named references. COLLATORS gives each thread its own locale-to-Collator map, which both
 * getCollator overloads use. The class holds no instance state, and its private constructor keeps
 * it from being created.
 */
using java.lang;
using java.util;
using java.io;
using java.nio.charset;
using java.text;
using cytanor.http.servlet;

namespace cytanor.lib.util {

public class StringFunctions
{
    /// <summary>
    /// Each thread gets its own HashMap from Locale to Collator, created on first use in
    /// getCollator(Locale), so threads never share a map or a cached Collator.
    /// </summary>
    private static readonly java.lang.ThreadLocal COLLATORS = new java.lang.ThreadLocal();

    private const string SPACE33 = "                                 ";

    /// <summary>
    /// Padding width for listProperties: names shorter than this are padded with spaces up to this
    /// column.
    /// </summary>
    private static readonly int SPACE33_LENGTH = java.lang.String.instancehelper_length(SPACE33);

    /// @deprecated
    [System.Obsolete] public static readonly java.nio.charset.Charset UTF8 = java.nio.charset.StandardCharsets.UTF_8;

    /// <summary>
    /// Maps an entity name, without '&amp;' and ';', to its Integer code. It is filled only by the
    /// static constructor and read by decodeHTML.
    /// </summary>
    private static readonly HashMap HTML_ENTITIES = new HashMap(0);

    /// <summary>
    /// Order matters: entry i is registered with code 160 + i, so "nbsp" gets 160 and the last
    /// entry, "yuml", gets 255.
    /// </summary>
    private static readonly string[] LATIN1_ENTITIES = {
        "nbsp", "iexcl", "cent", "pound", "curren", "yen", "brvbar", "sect", "uml", "copy", "ordf", "laquo", "not", "shy", "reg", "macr",
        "deg", "plusmn", "sup2", "sup3", "acute", "micro", "para", "middot", "cedil", "sup1", "ordm", "raquo", "frac14", "frac12", "frac34", "iquest",
        "Agrave", "Aacute", "Acirc", "Atilde", "Auml", "Aring", "AElig", "Ccedil", "Egrave", "Eacute", "Ecirc", "Euml", "Igrave", "Iacute", "Icirc", "Iuml",
        "ETH", "Ntilde", "Ograve", "Oacute", "Ocirc", "Otilde", "Ouml", "times", "Oslash", "Ugrave", "Uacute", "Ucirc", "Uuml", "Yacute", "THORN", "szlig",
        "agrave", "aacute", "acirc", "atilde", "auml", "aring", "aelig", "ccedil", "egrave", "eacute", "ecirc", "euml", "igrave", "iacute", "icirc", "iuml",
        "eth", "ntilde", "ograve", "oacute", "ocirc", "otilde", "ouml", "divide", "oslash", "ugrave", "uacute", "ucirc", "uuml", "yacute", "thorn", "yuml"
    };

    /// <summary>
    /// Each constant's value is its numeric worth, and numberToRomanNumerals writes the constant's
    /// name as the numeral text.
    /// </summary>
    private enum RomanNumeral
    {
        I = 1, IV = 4, V = 5, IX = 9, X = 10, XL = 40, L = 50, XC = 90, C = 100, CD = 400, D = 500, CM = 900, M = 1000
    }

    /// <summary>
    /// Ascending by value; numberToRomanNumerals walks it from the end so the largest numeral is
    /// tried first.
    /// </summary>
    private static readonly RomanNumeral[] ROMAN_NUMERALS = {
        RomanNumeral.I, RomanNumeral.IV, RomanNumeral.V, RomanNumeral.IX, RomanNumeral.X, RomanNumeral.XL, RomanNumeral.L,
        RomanNumeral.XC, RomanNumeral.C, RomanNumeral.CD, RomanNumeral.D, RomanNumeral.CM, RomanNumeral.M
    };

static StringFunctions()
{
  addEntity("quot", 34); addEntity("amp", 38); addEntity("lt", 60); addEntity("gt", 62);
  // The Latin-1 names fill codes 160 to 255 by position in the array.
  for (int index = 0; index < LATIN1_ENTITIES.Length; ++index)
    addEntity(LATIN1_ENTITIES[index], 160 + index);
  addEntity("Alpha", 913); addEntity("alpha", 945); addEntity("Beta", 914); addEntity("beta", 946);
  addEntity("Gamma", 915); addEntity("gamma", 947); addEntity("Delta", 916); addEntity("delta", 948);
  addEntity("Epsilon", 917); addEntity("epsilon", 949); addEntity("Zeta", 918); addEntity("zeta", 950);
  addEntity("Eta", 919); addEntity("eta", 951); addEntity("Theta", 920); addEntity("theta", 952);
  addEntity("Iota", 921); addEntity("iota", 953); addEntity("Kappa", 922); addEntity("kappa", 954);
  addEntity("Lambda", 923); addEntity("lambda", 955); addEntity("Mu", 924); addEntity("mu", 956);
  addEntity("Nu", 925); addEntity("nu", 957); addEntity("Xi", 926); addEntity("xi", 958);
  addEntity("Omicron", 927); addEntity("omicron", 959); addEntity("Pi", 928); addEntity("pi", 960);
  addEntity("Rho", 929); addEntity("rho", 961); addEntity("Sigma", 931); addEntity("sigmaf", 962);
  addEntity("sigma", 963); addEntity("Tau", 932); addEntity("tau", 964); addEntity("Upsilon", 933);
  addEntity("upsilon", 965); addEntity("Phi", 934); addEntity("phi", 966); addEntity("Chi", 935);
  addEntity("chi", 967); addEntity("Psi", 936); addEntity("psi", 968); addEntity("Omega", 937);
  addEntity("omega", 969); addEntity("thetasym", 977); addEntity("upsih", 978); addEntity("piv", 982);
  addEntity("forall", 8704); addEntity("part", 8706); addEntity("exist", 8707); addEntity("empty", 8709);
  addEntity("nabla", 8711); addEntity("isin", 8712); addEntity("notin", 8713); addEntity("ni", 8715);
  addEntity("prod", 8719); addEntity("sum", 8721); addEntity("minus", 8722); addEntity("lowast", 8727);
  addEntity("radic", 8730); addEntity("prop", 8733); addEntity("infin", 8734); addEntity("ang", 8736);
  addEntity("and", 8869); addEntity("or", 8870); addEntity("cap", 8745); addEntity("cup", 8746);
  addEntity("int", 8747); addEntity("there4", 8756); addEntity("sim", 8764); addEntity("cong", 8773);
  addEntity("asymp", 8776); addEntity("ne", 8800); addEntity("equiv", 8801); addEntity("le", 8804);
  addEntity("ge", 8805); addEntity("sub", 8834); addEntity("sup", 8835); addEntity("nsub", 8836);
  addEntity("sube", 8838); addEntity("supe", 8839); addEntity("oplus", 8853); addEntity("otimes", 8855);
  addEntity("perp", 8869); addEntity("sdot", 8901); addEntity("loz", 9674); addEntity("lceil", 8968);
  addEntity("rceil", 8969); addEntity("lfloor", 8970); addEntity("rfloor", 8971); addEntity("lang", 9001);
  addEntity("rang", 9002); addEntity("larr", 8592); addEntity("uarr", 8593); addEntity("rarr", 8594);
  addEntity("darr", 8595); addEntity("harr", 8596); addEntity("crarr", 8629); addEntity("lArr", 8656);
  addEntity("uArr", 8657); addEntity("rArr", 8658); addEntity("dArr", 8659); addEntity("hArr", 8660);
  addEntity("bull", 8226); addEntity("hellip", 8230); addEntity("prime", 8242); addEntity("oline", 8254);
  addEntity("frasl", 8260); addEntity("weierp", 8472); addEntity("image", 8465); addEntity("real", 8476);
  addEntity("trade", 8482); addEntity("euro", 8364); addEntity("alefsym", 8501); addEntity("spades", 9824);
  addEntity("clubs", 9827); addEntity("hearts", 9829); addEntity("diams", 9830); addEntity("ensp", 8194);
  addEntity("emsp", 8195); addEntity("thinsp", 8201); addEntity("zwnj", 8204); addEntity("zwj", 8205);
  addEntity("lrm", 8206); addEntity("rlm", 8207); addEntity("ndash", 8211); addEntity("mdash", 8212);
  addEntity("lsquo", 8216); addEntity("rsquo", 8217); addEntity("sbquo", 8218); addEntity("ldquo", 8220);
  addEntity("rdquo", 8221); addEntity("bdquo", 8222); addEntity("dagger", 8224); addEntity("Dagger", 8225);
  addEntity("permil", 8240); addEntity("lsaquo", 8249); addEntity("rsaquo", 8250);
}

/// <summary>
/// put replaces any earlier code for the same name, so the last registration of a name wins.
/// </summary>
private static void addEntity(string name, int code)
{
  HTML_ENTITIES.put(name, java.lang.Integer.valueOf(code));
}

/// <summary>
/// Whitespace-only text counts as empty: "   " trims to "" and returns true.
/// </summary>
public static bool isEmpty(string str)
{
  return str == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(str));
}

/// <summary>
/// Always escapes '"', '&amp;', '&lt;' and '&gt;'. When encodeWhitespaces is set, '\n' becomes
/// "&lt;BR&gt;" and repeated spaces become "&amp;nbsp;". Unchanged text is returned as the same
/// instance, and null gives null. Example: "a  b" becomes "a &amp;nbsp;b".
/// </summary>
public static string encodeHTML(string text, bool encodeWhitespaces)
{
  if (text == null)
    return null;
  int length = java.lang.String.instancehelper_length(text);
  StringBuilder stringBuilder = null;
  // Start of the plain text that has not yet been copied into the builder.
  int beginIndex = 0;
  int current = 0;
  for (int index = 0; index < length; ++index)
  {
    // The previous character, or 0 right after a space was turned into "&nbsp;".
    int previous = current;
    current = java.lang.String.instancehelper_charAt(text, index);
    bool encode;
    switch (current)
    {
      case '\n':
        encode = encodeWhitespaces;
        break;
      case ' ':
        // Only the second and later spaces of a run become "&nbsp;". A browser still shows the
        // first as a normal space, and the line breaks can still wrap.
        encode = encodeWhitespaces && previous == ' ';
        break;
      case '"':
      case '&':
      case '<':
      case '>':
        encode = true;
        break;
      default:
        encode = false;
        break;
    }
    if (encode)
    {
      // The builder is made only on the first character that needs escaping, so text with nothing
      // to escape costs no copy.
      if (stringBuilder == null)
        stringBuilder = new StringBuilder(length);
      // Flushes the plain run before the escaped character. The escaped character itself is
      // skipped by moving beginIndex past it.
      stringBuilder.append(java.lang.String.instancehelper_substring(text, beginIndex, index));
      beginIndex = index + 1;
      switch (current)
      {
        case '\n':
          stringBuilder.append("<BR>");
          break;
        case ' ':
          stringBuilder.append("&nbsp;");
          // Resetting current makes a third space compare against 0 and stay a plain space. So
          // runs alternate " &nbsp; &nbsp;" instead of turning every space after the first into
          // "&nbsp;".
          current = 0;
          break;
        case '"':
          stringBuilder.append("&quot;");
          break;
        case '&':
          stringBuilder.append("&amp;");
          break;
        case '<':
          stringBuilder.append("&lt;");
          break;
        case '>':
          stringBuilder.append("&gt;");
          break;
      }
    }
  }
  if (stringBuilder == null)
    return text;
  // Copies the trailing plain run after the last escaped character.
  stringBuilder.append(java.lang.String.instancehelper_substring(text, beginIndex, length));
  return stringBuilder.toString();
}

public static string encodeHTML(string text)
{
  // Encodes with whitespace conversion, so newlines and space runs are rewritten too.
  return StringFunctions.encodeHTML(text, true);
}

public static Collator getCollator()
{
  // Uses the locale from ClientLocale.getThreadLocale and the same per-thread cache as
  // getCollator(Locale).
  return StringFunctions.getCollator(ClientLocale.getThreadLocale());
}

/// <summary>
/// Replaces "&amp;#65;", "&amp;#x41;" and named references such as "&amp;lt;" with their
/// characters. str must be non-null. References that fail to parse are kept as written.
/// </summary>
public static string decodeHTML(string str)
{
  StringBuilder stringBuilder = null;
  int beginIndex = 0;
  int length = java.lang.String.instancehelper_length(str);
  for (int index = 0; index < length; ++index)
  {
    if (java.lang.String.instancehelper_charAt(str, index) == '&')
    {
      // The search for ';' runs past the '&', so "&amp" with no ';' before the end of the text is
      // left as literal text.
      int end = java.lang.String.instancehelper_indexOf(str, ';', index);
      // indexOf gives -1 when there is no ';'. When one is found, end is at least index + 1, so
      // the test only tells found from not found.
      if (end > 0)
      {
        if (stringBuilder == null)
          stringBuilder = new StringBuilder();
        stringBuilder.append(java.lang.String.instancehelper_substring(str, beginIndex, index));
        beginIndex = end + 1;
        // Any failure keeps the original text: an unknown name gives a null lookup whose intValue
        // throws, and "&#;" or "&#X41;" (capital X) throws in parseInt.
        try
        {
          int code;
          if (java.lang.String.instancehelper_charAt(str, index + 1) == '#')
          {
            if (java.lang.String.instancehelper_charAt(str, index + 2) != 'x')
              code = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(str, index + 2, end));
            else
              code = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(str, index + 3, end), 16);
          }
          else
            code = ((java.lang.Integer) HTML_ENTITIES.get(java.lang.String.instancehelper_substring(str, index + 1, end))).intValue();
          // The code is cast to a single char, so only its low 16 bits are written.
          stringBuilder.append((char) code);
        }
        catch (System.Exception)
        {
          stringBuilder.append(java.lang.String.instancehelper_substring(str, index, end + 1));
        }
        // The loop's ++index then resumes just after the ';'.
        index = end;
      }
    }
  }
  if (stringBuilder != null)
  {
    stringBuilder.append(java.lang.String.instancehelper_substring(str, beginIndex, length));
    return stringBuilder.toString();
  }
  return str;
}

/// <summary>
/// A RuntimeException or Error with a short or missing message gets its top stack frame appended.
/// Other throwables that are not HasErrorCode get a prefix built from the class name, so an
/// IOException with message "disk full" becomes "IO: disk full".
/// </summary>
public static string getUserFriendlyErrorMessage(System.Exception th)
{
  string message = java.lang.Throwable.instancehelper_getMessage(th);
  try
  {
    if (th is java.lang.RuntimeException || th is java.lang.Error)
    {
      // Messages under 20 characters are treated as too vague to stand alone.
      if (message == null || java.lang.String.instancehelper_length(message) < 20)
      {
        if (message == null)
          message = java.lang.Object.instancehelper_getClass(th).getSimpleName();
        java.lang.StackTraceElement[] stackTrace = java.lang.Throwable.instancehelper_getStackTrace(th);
        if (stackTrace.Length > 0)
        {
          java.lang.StackTraceElement stackTraceElement = stackTrace[0];
          if (stackTraceElement != null)
          {
            message = new StringBuilder().append(message).append(" - at ").append(stackTraceElement.getClassName()).append(".").append(stackTraceElement.getMethodName()).append(":").append(stackTraceElement.getLineNumber()).toString();
          }
        }
      }
    }
    // Error subclasses pass this test too, so an Error can get both the stack-frame suffix and the
    // class-name prefix.
    if (!(th is java.lang.RuntimeException) && !(th is cytanor.error.HasErrorCode))
    {
      // Splits only where a lowercase letter meets an uppercase one: "FileNotFoundException" gives
      // File, Not, Found, Exception, while "IOException" stays one word.
      string[] words = java.lang.String.instancehelper_split(java.lang.Object.instancehelper_getClass(th).getSimpleName(), "(?<=[a-z])(?=[A-Z])");
      StringBuilder buf = new StringBuilder();
      foreach (string word in words)
      {
        if (!java.lang.String.instancehelper_equals("Exception", word) && !java.lang.String.instancehelper_equals("Error", word))
        {
          string part = word;
          // A word ending in "Exception" loses that suffix, so "IOException" becomes "IO".
          if (java.lang.String.instancehelper_endsWith(part, "Exception"))
            part = java.lang.String.instancehelper_substring(part, 0, java.lang.String.instancehelper_length(part) - java.lang.String.instancehelper_length("Exception"));
          buf.append(part).append(' ');
        }
      }
      // If every word was dropped, for example for a class named just "Exception", no prefix is
      // added.
      if (buf.length() != 0)
        message = new StringBuilder().append(java.lang.String.instancehelper_trim(buf.toString())).append(": ").append(message).toString();
    }
  }
  catch (System.Exception ex)
  {
    // A failure while formatting is printed and the message built so far is kept.
    java.lang.Throwable.instancehelper_printStackTrace(ex);
  }
  // Falls back to the throwable's toString when nothing usable was built.
  if (message == null || java.lang.String.instancehelper_isEmpty(message))
    message = java.lang.Throwable.instancehelper_toString(th);
  return message;
}

/// <summary>
/// Returns one cached Collator per locale per thread. Callers on the same thread share that
/// instance, so changing its settings, such as strength, affects later callers on that thread.
/// </summary>
public static Collator getCollator(Locale locale)
{
  HashMap hashMap = (HashMap) COLLATORS.get();
  if (hashMap == null)
  {
    hashMap = new HashMap();
    COLLATORS.set(hashMap);
  }
  Collator instance = (Collator) hashMap.get(locale);
  if (instance == null)
  {
    instance = Collator.getInstance(locale);
    hashMap.put(locale, instance);
  }
  return instance;
}

/// <summary>
/// Private so the class cannot be instantiated.
/// </summary>
private StringFunctions() { }

public static string traceToString(System.Exception throwable)
{
  java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
  // PrintStream and String.newhelper both use the platform default charset here, so the bytes
  // decode back to the printed text.
  java.lang.Throwable.instancehelper_printStackTrace(throwable, new java.io.PrintStream(byteArrayOutputStream));
  return java.lang.String.newhelper(byteArrayOutputStream.toByteArray());
}

[System.Obsolete]
public static string getHTMLEncoded(string toConvert)
{
  // Escapes only '"', '&', '<' and '>', leaving newlines and spaces unchanged.
  return StringFunctions.encodeHTML(toConvert, false);
}

/// <summary>
/// Everything outside printable ASCII (32 to 126), plus '&lt;', '&gt;', '&amp;' and '"', becomes a
/// decimal character reference. Example: "é" becomes "&amp;#233;" and "\t" becomes "&amp;#9;". s
/// must be non-null, and unchanged input is returned as the same instance.
/// </summary>
public static string encodeXML(string s)
{
  StringBuilder stringBuilder = null;
  for (int index = 0; index < java.lang.String.instancehelper_length(s); ++index)
  {
    int ch = java.lang.String.instancehelper_codePointAt(s, index);
    // Control characters and everything outside printable ASCII become decimal character
    // references. A character outside the BMP is written as one reference to its full code
    // point.
    if (ch < 32 || ch == '<' || ch == '>' || ch == '&' || ch == '"' || ch > 126)
    {
      if (stringBuilder == null)
        stringBuilder = new StringBuilder().append(java.lang.String.instancehelper_substring(s, 0, index));
      stringBuilder.append("&#").append(ch).append(";");
      // For a surrogate pair the low half is skipped, since the reference already covers the whole
      // code point.
      if (java.lang.Character.charCount(ch) == 2)
        ++index;
    }
    else if (stringBuilder != null)
    {
      // ch is at most 126 here, so the cast to char loses nothing.
      stringBuilder.append((char) ch);
    }
  }
  return stringBuilder != null ? stringBuilder.toString() : s;
}

/// <summary>
/// Case-sensitive wildcard match of text fi against pattern pa: '*' matches any run of characters
/// and '?' matches exactly one. An empty pattern never matches. After a '*', the scan finds the
/// next occurrence of the following literal and tries to match the rest of the run from there. On a
/// mismatch it restarts one character past that occurrence.
/// </summary>
public static java.lang.Boolean likeCaseSensitive(string fi, string pa)
{
  if (java.lang.String.instancehelper_length(pa) == 0)
    return java.lang.Boolean.FALSE;
  char[] text = java.lang.String.instancehelper_toCharArray(fi);
  char[] pattern = java.lang.String.instancehelper_toCharArray(pa);
  int patternIndex = 0;
  int textIndex = 0;
  bool wildcard = false;
  while (pattern.Length > patternIndex && text.Length > textIndex)
  {
    // Without a preceding '*', a literal must match the text at the current position, and '?'
    // consumes one character.
    char ch = pattern[patternIndex++];
    if (ch == '*')
    {
      wildcard = true;
      continue;
    }
    if (ch == '?')
    {
      textIndex++;
      continue;
    }
    if (wildcard)
    {
      // Tracing "*ab" against "aab": the 'a' is found at 0, then 'b' fails against text[1], so the
      // scan restarts from index 1. There it finds 'a' at 1 and 'b' at 2, and the result is true.
      while (textIndex < text.Length && text[textIndex] != ch)
        textIndex++;
      if (textIndex >= text.Length)
        return java.lang.Boolean.FALSE;
      textIndex++;
      // The restart point is the literal just found and the text one past it, so a retry looks for
      // that literal's next occurrence.
      int restartPattern = patternIndex - 1;
      int restartText = textIndex;
      bool retry = false;
      while (pattern.Length > patternIndex && text.Length > textIndex)
      {
        char next = pattern[patternIndex++];
        if (text[textIndex] != next)
        {
          if (next == '*')
          {
            // Steps back so the outer loop reads this '*' and starts a new wildcard run.
            patternIndex--;
            break;
          }
          if (next == '?')
          {
            patternIndex--;
            // Tries the rest of the pattern from this '?' against the rest of the text by
            // recursion. On failure, it falls through to the restart.
            if (StringFunctions.likeCaseSensitive(java.lang.String.instancehelper_substring(fi, textIndex), java.lang.String.instancehelper_substring(pa, patternIndex)).booleanValue())
              return java.lang.Boolean.TRUE;
          }
          patternIndex = restartPattern;
          textIndex = restartText;
          retry = true;
          break;
        }
        textIndex++;
      }
      if (retry)
        continue;
      // The pattern ended but text remains, so this occurrence cannot be the last one. Example:
      // "*a" against "aba" fails at index 0 and succeeds at index 2.
      if (pattern.Length == patternIndex && text.Length > textIndex)
      {
        patternIndex = restartPattern;
        textIndex = restartText;
        continue;
      }
      wildcard = false;
    }
    else
    {
      if (text[textIndex] != ch)
        return java.lang.Boolean.FALSE;
      textIndex++;
    }
  }
  // The text ran out, so any pattern left over must be only '*' characters. "a?" against "a" is
  // false.
  while (pattern.Length > patternIndex)
  {
    if (pattern[patternIndex++] != '*')
      return java.lang.Boolean.FALSE;
  }
  // Leftover text is accepted only when the pattern ended inside a wildcard, as with "ab*" against
  // "abc".
  return text.Length > textIndex && !wildcard ? java.lang.Boolean.FALSE : java.lang.Boolean.TRUE;
}

/// <summary>
/// Greedy conversion from the largest numeral down: 1994 gives M, CM, XC, IV = "MCMXCIV". Zero and
/// negative inputs give "0". There is no upper limit, so large values repeat "M".
/// </summary>
public static string numberToRomanNumerals(long n)
{
  if (n <= 0L)
    return java.lang.String.valueOf(0);
  StringBuilder stringBuilder = new StringBuilder();
  RomanNumeral[] numerals = ROMAN_NUMERALS;
  for (int index = numerals.Length - 1; index >= 0; --index)
  {
    for (; n >= (long) numerals[index]; n -= (long) numerals[index])
      stringBuilder.append(numerals[index].ToString());
  }
  return stringBuilder.toString();
}

/// <summary>
/// Bijective base-26 lettering: 1 gives "a", 26 gives "z" and 27 gives "aa". Zero or negative input
/// gives "". For 28, num becomes 27, remainder 1 gives 'b' and num becomes 1, then remainder 0
/// gives 'a', so the result is "ab".
/// </summary>
public static string numberToAlphabetic(int num)
{
  StringBuilder stringBuilder = new StringBuilder();
  while (num > 0)
  {
    // Pre-decrementing makes digits run 0 to 25 for 'a' to 'z', since there is no zero digit.
    int remainder = --num % 26;
    char letter = (char) (remainder + 97);
    stringBuilder.insert(0, letter);
    num = (num - remainder) / 26;
  }
  return stringBuilder.toString();
}

/// <summary>
/// Builds a text block with a "Listing" header, one "name ::= value" line per property and an "End
/// of listing" footer without a trailing newline. propertyNames and getProperty both include
/// defaults from the Properties object.
/// </summary>
public static string listProperties(
  Properties props,
  string what)
{
  StringBuilder stringBuilder = new StringBuilder();
  stringBuilder.append("Listing ").append(what).append('\n');
  ArrayList buf = new ArrayList();
  Enumeration enumeration = props.propertyNames();
  while (enumeration.hasMoreElements())
  {
    string propertyName = (string) enumeration.nextElement();
    // Only these two exact names are left out, and the match is case-sensitive.
    if (!java.lang.String.instancehelper_equals(propertyName, "password") && !java.lang.String.instancehelper_equals(propertyName, "licensekey"))
    {
      string property = props.getProperty(propertyName);
      // Names shorter than the padding width are padded with spaces to that column. Longer names
      // get no padding, because the substring is empty.
      buf.add(new StringBuilder().append(propertyName).append(java.lang.String.instancehelper_substring(SPACE33, java.lang.Math.min(java.lang.String.instancehelper_length(propertyName), SPACE33_LENGTH))).append("::= ").append(property).toString());
    }
  }
  string[] array = new string[buf.size()];
  buf.toArray(array);
  // Each line begins with its property name, so this orders the entries by name, ignoring case.
  Arrays.sort(array, java.lang.String.CASE_INSENSITIVE_ORDER);
  foreach (string str in array)
    stringBuilder.append(str).append('\n');
  stringBuilder.append("End of listing ").append(what);
  return stringBuilder.toString();
}
}
}
