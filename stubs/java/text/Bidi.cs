// Stand-in for java.text.Bidi: a compact Unicode bidirectional resolution (strong types, numbers, neutrals) into levels and runs.
namespace java.text
{
    public sealed partial class Bidi : java.lang.Object
    {
        public const int DIRECTION_LEFT_TO_RIGHT = 0, DIRECTION_RIGHT_TO_LEFT = 1, DIRECTION_DEFAULT_LEFT_TO_RIGHT = -2, DIRECTION_DEFAULT_RIGHT_TO_LEFT = -1;
        private readonly string text;
        private readonly byte[] levels;
        private readonly int baseLevel;
        private readonly global::System.Collections.Generic.List<(int start, int limit, int level)> runs = new global::System.Collections.Generic.List<(int, int, int)>();

        private enum T { L, R, EN, AN, WS, ON }
        /// <summary>
        /// Classification uses a few fixed code-point ranges plus char category checks, not the
        /// full Unicode bidi property data that Java uses, so characters outside these ranges may
        /// be classed differently than in Java.
        /// </summary>
        private static T type(char c)
        {
            if ((c >= 0x0590 && c <= 0x05FF) || (c >= 0x07C0 && c <= 0x085F) || (c >= 0xFB1D && c <= 0xFB4F) || c == 0x200F) return T.R;
            if ((c >= 0x0600 && c <= 0x07BF) || (c >= 0x0860 && c <= 0x08FF) || (c >= 0xFB50 && c <= 0xFDFF) || (c >= 0xFE70 && c <= 0xFEFF))
                return (c >= 0x0660 && c <= 0x0669) || (c >= 0x06F0 && c <= 0x06F9) ? T.AN : T.R;
            if (c >= '0' && c <= '9') return T.EN;
            if (char.IsWhiteSpace(c)) return T.WS;
            if (char.IsLetter(c) || c == 0x200E || char.GetUnicodeCategory(c) == global::System.Globalization.UnicodeCategory.SpacingCombiningMark) return T.L;
            if (char.IsDigit(c)) return T.EN;
            return T.ON;
        }
        private static bool isR(char c) { var t = type(c); return t == T.R || t == T.AN; }

        public Bidi(string paragraph, int flags) : this(paragraph == null ? null : paragraph.ToCharArray(), 0, null, 0, paragraph?.Length ?? 0, flags) { }
        /// <summary>
        /// Only the characters are read, with a default left-to-right base; Java also honours the
        /// iterator's RUN_DIRECTION, BIDI_EMBEDDING and NUMERIC_SHAPING attributes, which are
        /// ignored here.
        /// </summary>
        public Bidi(AttributedCharacterIterator paragraph) : this(read(paragraph), DIRECTION_DEFAULT_LEFT_TO_RIGHT) { }
        private static string read(AttributedCharacterIterator it)
        {
            var sb = new global::System.Text.StringBuilder();
            for (char c = it.first(); c != CharacterIterator.__Fields.DONE; c = it.next()) sb.Append(c);
            return sb.ToString();
        }
        /// <summary>
        /// The embeddings array and embStart are ignored and explicit embedding or override
        /// characters get no special handling, unlike Java, which applies them; levels here never
        /// go above the base level plus 2.
        /// </summary>
        public Bidi(char[] text, int textStart, byte[] embeddings, int embStart, int paragraphLength, int flags)
        {
            if (text == null) throw new java.lang.IllegalArgumentException("text is null");
            this.text = new string(text, textStart, paragraphLength);
            int n = paragraphLength;
            if (flags == DIRECTION_LEFT_TO_RIGHT) baseLevel = 0;
            else if (flags == DIRECTION_RIGHT_TO_LEFT) baseLevel = 1;
            else
            {
                baseLevel = flags == DIRECTION_DEFAULT_RIGHT_TO_LEFT ? 1 : 0;
                foreach (char c in this.text) { var t = type(c); if (t == T.L) { baseLevel = 0; break; } if (t == T.R) { baseLevel = 1; break; } }
            }
            var types = new T[n];
            for (int i = 0; i < n; i++) types[i] = type(this.text[i]);
            levels = new byte[n];
            // Numbers after R (with only neutrals between) behave as R-context numbers; neutrals take the direction of surrounding strong types.
            for (int i = 0; i < n; i++)
            {
                T t = types[i];
                if (t == T.L) levels[i] = (byte)(baseLevel % 2 == 0 ? baseLevel : baseLevel + 1);
                else if (t == T.R) levels[i] = (byte)(baseLevel % 2 == 1 ? baseLevel : baseLevel + 1);
                else if (t == T.EN || t == T.AN)
                {
                    T prev = strongBefore(types, i);
                    bool rctx = t == T.AN || prev == T.R || (prev == T.WS && baseLevel == 1);
                    levels[i] = (byte)(rctx ? (baseLevel % 2 == 1 ? baseLevel + 1 : baseLevel + 2) : (baseLevel % 2 == 0 ? baseLevel : baseLevel + 1));
                }
            }
            for (int i = 0; i < n; i++)
            {
                if (types[i] != T.WS && types[i] != T.ON) continue;
                int j = i; while (j < n && (types[j] == T.WS || types[j] == T.ON)) j++;
                T before = i > 0 ? dirOf(types[i - 1], levels[i - 1]) : (baseLevel == 1 ? T.R : T.L);
                T after = j < n ? dirOf(types[j], levels[j]) : (baseLevel == 1 ? T.R : T.L);
                byte lv = before == after ? (byte)(before == T.R ? (baseLevel % 2 == 1 ? baseLevel : baseLevel + 1) : (baseLevel % 2 == 0 ? baseLevel : baseLevel + 1)) : (byte)baseLevel;
                for (int k = i; k < j; k++) levels[k] = lv;
                if (j == n) for (int k = i; k < j; k++) if (types[k] == T.WS) levels[k] = (byte)baseLevel;
                i = j - 1;
            }
            for (int i = 0; i < n;)
            {
                int j = i + 1; while (j < n && levels[j] == levels[i]) j++;
                runs.Add((i, j, levels[i])); i = j;
            }
            if (n == 0) runs.Add((0, 0, baseLevel));
        }
        private Bidi(string text, byte[] levels, int baseLevel)
        {
            this.text = text; this.levels = levels; this.baseLevel = baseLevel;
            for (int i = 0; i < levels.Length;)
            {
                int j = i + 1; while (j < levels.Length && levels[j] == levels[i]) j++;
                runs.Add((i, j, levels[i])); i = j;
            }
            if (levels.Length == 0) runs.Add((0, 0, baseLevel));
        }
        private static T strongBefore(T[] types, int i)
        {
            for (int k = i - 1; k >= 0; k--) if (types[k] == T.L || types[k] == T.R) return types[k];
            return T.WS;
        }
        private static T dirOf(T t, byte level) => t == T.L ? T.L : t == T.R || t == T.AN ? T.R : t == T.EN ? (level % 2 == 1 ? T.R : T.L) : (level % 2 == 1 ? T.R : T.L);

        public Bidi createLineBidi(int lineStart, int lineLimit)
        {
            if (lineStart < 0 || lineLimit > text.Length || lineStart > lineLimit) throw new java.lang.IllegalArgumentException("Range is invalid");
            byte[] l = new byte[lineLimit - lineStart];
            global::System.Array.Copy(levels, lineStart, l, 0, l.Length);
            for (int i = l.Length - 1; i >= 0 && char.IsWhiteSpace(text[lineStart + i]); i--) l[i] = (byte)baseLevel;
            return new Bidi(text.Substring(lineStart, lineLimit - lineStart), l, baseLevel);
        }
        public bool isMixed() => runs.Count > 1;
        public bool isLeftToRight() => runs.Count == 1 && runs[0].level % 2 == 0 && baseLevel == 0;
        public bool isRightToLeft() => runs.Count == 1 && runs[0].level % 2 == 1 && baseLevel == 1;
        public int getLength() => text.Length;
        public bool baseIsLeftToRight() => baseLevel == 0;
        public int getBaseLevel() => baseLevel;
        public int getLevelAt(int offset) => offset < 0 || offset >= levels.Length ? baseLevel : levels[offset];
        public int getRunCount() => runs.Count;
        public int getRunLevel(int run) => runs[run].level;
        public int getRunStart(int run) => runs[run].start;
        public int getRunLimit(int run) => runs[run].limit;
        public static bool requiresBidi(char[] text, int start, int limit)
        {
            for (int i = start; i < limit; i++) if (isR(text[i])) return true;
            return false;
        }
        public static void reorderVisually(byte[] levels, int levelStart, object[] objects, int objectStart, int count)
        {
            if (count <= 1) return;
            byte[] lv = new byte[count]; global::System.Array.Copy(levels, levelStart, lv, 0, count);
            object[] obj = new object[count]; global::System.Array.Copy(objects, objectStart, obj, 0, count);
            int max = 0, minOdd = int.MaxValue;
            foreach (byte b in lv) { if (b > max) max = b; if (b % 2 == 1 && b < minOdd) minOdd = b; }
            for (int level = max; level >= minOdd && level > 0; level--)
                for (int i = 0; i < count;)
                {
                    if (lv[i] < level) { i++; continue; }
                    int j = i; while (j < count && lv[j] >= level) j++;
                    global::System.Array.Reverse(obj, i, j - i); global::System.Array.Reverse(lv, i, j - i);
                    i = j;
                }
            global::System.Array.Copy(obj, 0, objects, objectStart, count);
        }
        public override string toString() => GetType().FullName + "[baseLevel=" + baseLevel + ", length=" + text.Length + ", runs=" + runs.Count + "]";
    }
}
