// Stand-in for java.text.Collator, RuleBasedCollator and CollationKey over System.Globalization.CompareInfo; Normalizer over string.Normalize.
using CI = global::System.Globalization.CultureInfo;
using CO = global::System.Globalization.CompareOptions;

namespace java.text
{
    public abstract partial class Collator : java.lang.Object, java.util.Comparator, java.lang.Cloneable.__Interface
    {
        public const int PRIMARY = 0, SECONDARY = 1, TERTIARY = 2, IDENTICAL = 3;
        public const int NO_DECOMPOSITION = 0, CANONICAL_DECOMPOSITION = 1, FULL_DECOMPOSITION = 2;
        private int strength = TERTIARY, decomposition = NO_DECOMPOSITION;
        private protected global::System.Globalization.CompareInfo compareInfo = CI.InvariantCulture.CompareInfo;

        protected Collator() { }
        public static Collator getInstance() => getInstance(java.util.Locale.getDefault());
        /// <summary>
        /// Ordering comes from the .NET culture's CompareInfo rather than Java's collation rules,
        /// so results can differ from Java for the same locale, and getRules returns an empty
        /// string.
        /// </summary>
        public static Collator getInstance(java.util.Locale l) => new RuleBasedCollator(JText.culture(l).CompareInfo);
        public static java.util.Locale[] getAvailableLocales() => NumberFormat.getAvailableLocales();

        public virtual int getStrength() => strength;
        public virtual void setStrength(int s) { if (s < PRIMARY || s > IDENTICAL) throw new java.lang.IllegalArgumentException("Incorrect comparison level."); strength = s; }
        public virtual int getDecomposition() => decomposition;
        /// <summary>
        /// Any value is stored and it never affects comparison, unlike Java, which throws
        /// IllegalArgumentException for a value other than the three decomposition modes.
        /// </summary>
        public virtual void setDecomposition(int d) => decomposition = d;

        private protected CO options() => strength switch
        {
            PRIMARY => CO.IgnoreCase | CO.IgnoreNonSpace | CO.IgnoreKanaType | CO.IgnoreWidth,
            SECONDARY => CO.IgnoreCase | CO.IgnoreKanaType | CO.IgnoreWidth,
            _ => CO.None
        };
        public virtual int compare(string source, string target)
        {
            int r = compareInfo.Compare(source, target, options());
            if (r == 0 && strength == IDENTICAL) r = string.CompareOrdinal(source.Normalize(global::System.Text.NormalizationForm.FormD), target.Normalize(global::System.Text.NormalizationForm.FormD));
            return global::System.Math.Sign(r);
        }
        public virtual int compare(object o1, object o2) => compare((string)o1, (string)o2);
        public virtual bool equals(string source, string target) => compare(source, target) == 0;
        public virtual CollationKey getCollationKey(string source) => source == null ? null : new CollationKey(source, compareInfo.GetSortKey(source, options()).KeyData);
        public override object clone() => MemberwiseClone();
        public override bool equals(object o) => o is Collator c && c.GetType() == GetType() && c.strength == strength && c.decomposition == decomposition && c.compareInfo.Name == compareInfo.Name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(compareInfo.Name) ^ strength;
    }

    public partial class RuleBasedCollator : Collator
    {
        private readonly string rules;
        internal RuleBasedCollator(global::System.Globalization.CompareInfo ci) { compareInfo = ci; rules = ""; }
        /// <summary>
        /// The rules string is only stored, never parsed, so no ParseException is thrown and
        /// ordering follows the default locale, unlike Java, which builds its ordering from the
        /// rules.
        /// </summary>
        public RuleBasedCollator(string rules)
        {
            if (rules == null) throw new java.lang.NullPointerException();
            this.rules = rules;
            compareInfo = JText.culture(java.util.Locale.getDefault()).CompareInfo;
        }
        public virtual string getRules() => rules;
        public override bool equals(object o) => base.equals(o) && ((RuleBasedCollator)o).rules == rules;
        public override int hashCode() => base.hashCode() ^ java.lang.String.instancehelper_hashCode(rules);
    }

    public sealed partial class CollationKey : java.lang.Object, java.lang.Comparable
    {
        private readonly string source;
        private readonly byte[] key;
        internal CollationKey(string source, byte[] key) { this.source = source; this.key = key; }
        public string getSourceString() => source;
        public byte[] toByteArray() => (byte[])key.Clone();
        public int compareTo(object o)
        {
            var other = ((CollationKey)o).key;
            int n = global::System.Math.Min(key.Length, other.Length);
            for (int i = 0; i < n; i++) if (key[i] != other[i]) return key[i] < other[i] ? -1 : 1;
            return key.Length.CompareTo(other.Length);
        }
        int global::System.IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is CollationKey k && compareTo(k) == 0;
        public override int hashCode() { int h = 0; foreach (byte b in key) h = h * 31 + b; return h; }
    }

    public sealed partial class Normalizer : java.lang.Object
    {
        private Normalizer() { }
        public sealed partial class Form : java.lang.Enum
        {
            internal readonly global::System.Text.NormalizationForm __form;
            private Form(string name, int ordinal, global::System.Text.NormalizationForm f) : base(name, ordinal) { __form = f; }
            public static readonly Form NFD = new Form("NFD", 0, global::System.Text.NormalizationForm.FormD);
            public static readonly Form NFC = new Form("NFC", 1, global::System.Text.NormalizationForm.FormC);
            public static readonly Form NFKD = new Form("NFKD", 2, global::System.Text.NormalizationForm.FormKD);
            public static readonly Form NFKC = new Form("NFKC", 3, global::System.Text.NormalizationForm.FormKC);
            public static Form[] values() => new[] { NFD, NFC, NFKD, NFKC };
            public static Form valueOf(string name) => global::System.Array.Find(values(), f => f.name() == name) ?? throw new java.lang.IllegalArgumentException("No enum constant java.text.Normalizer.Form." + name);
            public enum __Enum { NFD, NFC, NFKD, NFKC }
        }
        public static string normalize(java.lang.CharSequence src, Form form) => src.toString().Normalize(form.__form);
        public static bool isNormalized(java.lang.CharSequence src, Form form) => src.toString().IsNormalized(form.__form);
    }
}
