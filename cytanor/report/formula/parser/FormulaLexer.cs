/*
 * Splits formula source text into a list of typed tokens in a single left-to-right pass over its
 * characters. Word characters build up a pending word while a shared keyword trie is walked in
 * step, so when a delimiter ends the word its type is already known: a keyword code, or 0 for a
 * plain word. Delimiters then become one-character tokens, two-character comparison operators or
 * statement separators. Quoted strings, hash directives, brace names and line comments go to
 * reader helpers that return the index where scanning resumes. The static constructor fills the
 * shared name table and trie once, and GetTokenName maps codes back to readable names.
 */
using System;

using java.lang;
using java.util;

namespace cytanor.report.formula.parser
{
    public class FormulaLexer : FormulaTokenizer
    {
        /// <summary>
        /// Maps boxed token codes to display names; filled once by the static constructor and read
        /// by GetTokenName.
        /// </summary>
        private static Hashtable tokenNames;
        /// <summary>
        /// Root of the keyword trie that Tokenize walks one character at a time; it is static, so
        /// every lexer instance shares it.
        /// </summary>
        private static TrieNode keywordRoot;

        internal static TrieNode GetKeywordRoot()
        {
            return keywordRoot;
        }

        /// <summary>
        /// Registered codes return their stored name; unregistered codes below 255 are shown as the
        /// character itself, so 40 gives "(", and any higher code gives "Token-" plus the number,
        /// so 2000 gives "Token-2000".
        /// </summary>
        public override string GetTokenName(int i)
        {
            string text;
            if ((text = (string)tokenNames.@get(Integer.valueOf(i))) == null)
            {
                if (i < 255)
                {
                    return "" + (char)i;
                }
                return "Token-" + i;
            }
            return text;
        }

        public override List Tokenize(string str)
        {
            // Tracks the trie position for the current word; it becomes null once the word has
            // left every keyword path.
            TrieNode node = GetKeywordRoot();
            SetFormulaText(str);
            char[] array = str.ToCharArray();
            List list = GetTokens();
            // tokenType is the keyword code matched so far (0 for none), wordStart is the index of
            // the pending word's first character, and outsideWord is true between words.
            int tokenType = 0;
            int wordStart = 0;
            bool outsideWord = true;
            for (int i = 0; i < array.Length; i++)
            {
                char c = array[i];
                switch (c)
                {
                // A dot is accepted only as part of a number and never ends a word.
                case '.':
                {
                    int pos = wordStart;
                    if (pos == i)
                    {
                        // A dot that starts a word followed by a digit, as in ".5", stays in the
                        // word, which the digit then opens.
                        if (array.Length > pos + 1 && array[pos + 1] >= '0' && array[pos + 1] <= '9')
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // A dot after a word made only of digits or '-', as in "12.5" or "-3.0",
                        // is a decimal point; any other character before it makes the dot an
                        // error.
                        while (pos < i)
                        {
                            char digit = array[pos];
                            if ((digit != '-' && digit < '0') || digit > '9')
                            {
                                break;
                            }
                            pos++;
                        }
                        if (pos >= i)
                        {
                            continue;
                        }
                    }
                    // Reached for cases such as "a.b" or a dot not followed by a digit.
                    throw UnexpectedCharacterError(i);
                }
                case '}':
                    throw UnexpectedCharacterError(i);
                // Inside a numeric word, a sign right after e or E is an exponent sign: in "1e-5"
                // the '-' stays in the word instead of becoming a minus token.
                case '-':
                case '+':
                    if (!outsideWord)
                    {
                        char first = array[wordStart];
                        char previous = array[i - 1];
                        if (((first >= '0' && first <= '9') || first == '.') && (previous == 'e' || previous == 'E'))
                        {
                            continue;
                        }
                        if (first == '$' && wordStart + 1 == i)
                        {
                            continue;
                        }
                    }
                    break;
                // These characters end any pending word and are then handled by the second switch
                // below.
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                case '"':
                case '#':
                case '$':
                case '%':
                case '&':
                case '\'':
                case '(':
                case ')':
                case '*':
                case ',':
                case '/':
                case ':':
                case '<':
                case '=':
                case '>':
                case '\\':
                case '^':
                case '{':
                    break;
                default:
                {
                    // Any character below '0' not caught by the cases above cannot appear in a
                    // formula.
                    if (c < '0')
                    {
                        throw UnexpectedCharacterError(i);
                    }
                    // The first character of a word restarts at the trie root; once the path has
                    // failed, later characters of that word skip the lookup and keep the type at
                    // 0.
                    if (outsideWord)
                    {
                        node = GetKeywordRoot();
                    }
                    else if (node == null)
                    {
                        tokenType = 0;
                        continue;
                    }
                    // Setting bit 0x20 folds ASCII uppercase letters to lowercase and leaves
                    // digits unchanged, so "If" and "IF" look up the same trie characters.
                    int lower = c | 0x20;
                    // The Child links are scanned for the node holding this character, and its
                    // Sibling becomes the starting point for the next character.
                    while (node != null && node.Character != lower)
                    {
                        node = node.Child;
                    }
                    if (node != null)
                    {
                        // The word takes the Value of the last matched node, so a longer keyword
                        // such as ELSEIF ends with its own code even though ELSE is its prefix.
                        tokenType = node.Value;
                        node = node.Sibling;
                    }
                    else
                    {
                        // A character with no trie match drops the word to a plain one: in "ELSEX"
                        // the code is 402 after "ELSE" but 0 after the 'X'.
                        tokenType = 0;
                    }
                    outsideWord = false;
                    continue;
                }
                }

                if (!outsideWord)
                {
                    // A three-letter word "rem" in any case, standing first or right after a 59 or
                    // 58 separator, opens a comment, so a variable called rem elsewhere is still
                    // an ordinary word.
                    if (i - wordStart == 3 && (list.size() == 0 || ((Token)list.@get(list.size() - 1)).getType() == 59 || ((Token)list.@get(list.size() - 1)).getType() == 58) && (array[wordStart] | ' ') == 'r' && (array[wordStart + 1] | ' ') == 'e' && (array[wordStart + 2] | ' ') == 'm')
                    {
                        // The comment reader starts at the delimiter that ended "rem", and the
                        // delimiter is not handled separately.
                        i = ReadLineComment(array, i);
                        outsideWord = true;
                        wordStart = i + 1;
                        continue;
                    }
                    // Emits the finished word over [wordStart, i) with its keyword code, or 0 for
                    // a plain word.
                    this.AddClassifiedToken(tokenType, wordStart, i);
                    tokenType = 0;
                }
                switch (c)
                {
                case '\t':
                case '\r':
                    break;
                case '\n':
                    // A newline becomes a type 59 token with text ";", which the rem check and the
                    // parser see as a statement break.
                    this.AddToken(59, i, i + 1, ";");
                    NewLine(i);
                    break;
                case ' ':
                    // A space, underscore and line break form a line continuation: the scan skips
                    // to the newline and emits no 59 token, so "a + _\nb" stays one statement.
                    if (i + 2 < array.Length && array[i + 1] == '_' && array[i + 2] == '\n')
                    {
                        i += 2;
                        NewLine(i);
                    }
                    else if (i + 3 < array.Length && array[i + 1] == '_' && array[i + 2] == '\r' && array[i + 3] == '\n')
                    {
                        i += 3;
                        NewLine(i);
                    }
                    break;
                case '"':
                    // Each reader returns the last index it consumed; wordStart and the loop's
                    // increment then resume just after it.
                    i = ReadQuotedString(array, i);
                    break;
                case '#':
                    i = ReadHashDirective(array, i);
                    break;
                case '\'':
                    i = ReadLineComment(array, i);
                    break;
                case '<':
                    // Two-character operators get their own codes (709 for "<>", 710 for "<=", 711
                    // for ">="), and i++ skips their second character.
                    if (i + 1 < array.Length && array[i + 1] == '>')
                    {
                        this.AddClassifiedToken(709, i, i + 2);
                        i++;
                    }
                    else if (i + 1 < array.Length && array[i + 1] == '=')
                    {
                        this.AddClassifiedToken(710, i, i + 2);
                        i++;
                    }
                    else
                    {
                        this.AddClassifiedToken(c, i, i + 1);
                    }
                    break;
                case '>':
                    if (i + 1 < array.Length && array[i + 1] == '=')
                    {
                        this.AddClassifiedToken(711, i, i + 2);
                        i++;
                    }
                    else
                    {
                        this.AddClassifiedToken(c, i, i + 1);
                    }
                    break;
                case ':':
                    // A colon separates statements on one line; it has the same ";" text as a
                    // newline but its own type 58.
                    this.AddToken(58, i, i + 1, ";");
                    break;
                case '{':
                    i = this.ReadBraceName(array, i);
                    break;
                default:
                    // Remaining delimiters become one-character tokens whose type is the character
                    // code, which GetTokenName turns back into the character.
                    this.AddClassifiedToken(c, i, i + 1);
                    break;
                }
                outsideWord = true;
                wordStart = i + 1;
            }
            // A word that runs to the end of the text has no delimiter to close it, so it is
            // flushed here.
            if (!outsideWord)
            {
                this.AddSymbolToken(tokenType, wordStart, array.Length);
            }
            // A final end token is added after all text tokens.
            AddEndToken();
            return list;
        }

        public FormulaLexer(bool lenient) : base(lenient)
        {
        }

        static FormulaLexer()
        {
            // 0x151 is only the table's starting capacity.
            tokenNames = new Hashtable(0x151);
            keywordRoot = new TrieNode();
            // Names for the literal categories, plus 1000 for the end of input.
            tokenNames.put(Integer.valueOf(301), "<identifier>");
            tokenNames.put(Integer.valueOf(263), "<String>");
            tokenNames.put(Integer.valueOf(261), "<Number>");
            tokenNames.put(Integer.valueOf(264), "<Datetime>");
            tokenNames.put(Integer.valueOf(300), "<Reference>");
            tokenNames.put(Integer.valueOf(1000), "EOF");
            // The four Boolean words share code 260, so the lexer does not tell them apart.
            AddKeywordToTrie("YES", 260, keywordRoot, tokenNames);
            AddKeywordToTrie("NO", 260, keywordRoot, tokenNames);
            AddKeywordToTrie("TRUE", 260, keywordRoot, tokenNames);
            AddKeywordToTrie("FALSE", 260, keywordRoot, tokenNames);
            // This comes after the four calls so that "<Boolean>" is the name stored for 260.
            tokenNames.put(Integer.valueOf(260), "<Boolean>");
            AddKeywordToTrie("IF", 400, keywordRoot, tokenNames);
            AddKeywordToTrie("THEN", 401, keywordRoot, tokenNames);
            AddKeywordToTrie("ELSE", 402, keywordRoot, tokenNames);
            AddKeywordToTrie("ELSEIF", 403, keywordRoot, tokenNames);
            AddKeywordToTrie("END", 404, keywordRoot, tokenNames);
            AddKeywordToTrie("SELECT", 410, keywordRoot, tokenNames);
            AddKeywordToTrie("CASE", 411, keywordRoot, tokenNames);
            AddKeywordToTrie("DEFAULT", 412, keywordRoot, tokenNames);
            AddKeywordToTrie("FOR", 420, keywordRoot, tokenNames);
            AddKeywordToTrie("STEP", 421, keywordRoot, tokenNames);
            AddKeywordToTrie("DO", 422, keywordRoot, tokenNames);
            AddKeywordToTrie("EXIT", 423, keywordRoot, tokenNames);
            AddKeywordToTrie("NEXT", 424, keywordRoot, tokenNames);
            AddKeywordToTrie("WHILE", 430, keywordRoot, tokenNames);
            AddKeywordToTrie("UNTIL", 431, keywordRoot, tokenNames);
            AddKeywordToTrie("LOOP", 432, keywordRoot, tokenNames);
            AddKeywordToTrie("WEND", 433, keywordRoot, tokenNames);
            AddKeywordToTrie("TO", 500, keywordRoot, tokenNames);
            AddKeywordToTrie("_TO", 501, keywordRoot, tokenNames);
            AddKeywordToTrie("TO_", 502, keywordRoot, tokenNames);
            AddKeywordToTrie("_TO_", 503, keywordRoot, tokenNames);
            AddKeywordToTrie("UPTO", 504, keywordRoot, tokenNames);
            AddKeywordToTrie("UPTO_", 505, keywordRoot, tokenNames);
            AddKeywordToTrie("UPFROM", 506, keywordRoot, tokenNames);
            AddKeywordToTrie("UPFROM_", 507, keywordRoot, tokenNames);
            AddKeywordToTrie("SHARED", 600, keywordRoot, tokenNames);
            AddKeywordToTrie("GLOBAL", 601, keywordRoot, tokenNames);
            AddKeywordToTrie("LOCAL", 602, keywordRoot, tokenNames);
            AddKeywordToTrie("DIM", 603, keywordRoot, tokenNames);
            AddKeywordToTrie("REDIM", 720, keywordRoot, tokenNames);
            AddKeywordToTrie("PRESERVE", 721, keywordRoot, tokenNames);
            AddKeywordToTrie("STRING", 610, keywordRoot, tokenNames);
            AddKeywordToTrie("NUMBER", 611, keywordRoot, tokenNames);
            // NUMBER and DOUBLE both map to 611.
            AddKeywordToTrie("DOUBLE", 611, keywordRoot, tokenNames);
            AddKeywordToTrie("CURRENCY", 612, keywordRoot, tokenNames);
            AddKeywordToTrie("DATE", 613, keywordRoot, tokenNames);
            AddKeywordToTrie("TIME", 614, keywordRoot, tokenNames);
            AddKeywordToTrie("DATETIME", 615, keywordRoot, tokenNames);
            AddKeywordToTrie("BOOLEAN", 616, keywordRoot, tokenNames);
            AddKeywordToTrie("RANGE", 620, keywordRoot, tokenNames);
            AddKeywordToTrie("AS", 604, keywordRoot, tokenNames);
            AddKeywordToTrie("STARTSWITH", 700, keywordRoot, tokenNames);
            AddKeywordToTrie("LIKE", 701, keywordRoot, tokenNames);
            AddKeywordToTrie("NOT", 702, keywordRoot, tokenNames);
            AddKeywordToTrie("OR", 704, keywordRoot, tokenNames);
            AddKeywordToTrie("AND", 703, keywordRoot, tokenNames);
            AddKeywordToTrie("XOR", 705, keywordRoot, tokenNames);
            AddKeywordToTrie("EQV", 706, keywordRoot, tokenNames);
            AddKeywordToTrie("IMP", 707, keywordRoot, tokenNames);
            AddKeywordToTrie("ASSIGN", 708, keywordRoot, tokenNames);
            AddKeywordToTrie("MOD", 712, keywordRoot, tokenNames);
            AddKeywordToTrie("IS", 713, keywordRoot, tokenNames);
            AddKeywordToTrie("IN", 714, keywordRoot, tokenNames);
            AddKeywordToTrie("LET", 715, keywordRoot, tokenNames);
            AddKeywordToTrie("OPTION", 730, keywordRoot, tokenNames);
            AddKeywordToTrie("FUNCTION", 350, keywordRoot, tokenNames);
            AddKeywordToTrie("OPTIONAL", 351, keywordRoot, tokenNames);
            AddKeywordToTrie("RECURSION", 352, keywordRoot, tokenNames);
        }
    }
}
