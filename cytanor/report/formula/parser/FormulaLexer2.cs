/*
 * Splits formula text into tokens in one left-to-right pass, emits them through the base
 * tokenizer's Add* methods and returns the base's accumulated list. Each character is either a
 * delimiter or a word character. A delimiter ends any pending word and may start an operator,
 * string, comment or braced name. Word characters are matched against a shared, case-folded
 * keyword trie as they are read. A word whose characters end on a trie node takes that node's
 * value as its token type, and any other word gets type 0. The static constructor builds the trie
 * and the type-to-name table before any instance tokenizes, and GetTokenName reads that table
 * back.
 */
namespace cytanor.report.formula.parser {
    public class FormulaLexer2 : FormulaTokenizer {
        /// <summary>
        /// Maps boxed token type numbers to display names, as read back by GetTokenName.
        /// </summary>
        private static java.util.Hashtable tokenNames;

        /// <summary>
        /// Root of the keyword trie shared by every instance; Tokenize walks it without modifying
        /// it.
        /// </summary>
        private static TrieNode keywordRoot;

        protected internal static TrieNode GetKeywordRoot() => keywordRoot;

        /// <summary>
        /// Looks the type up in the name table. Unnamed types below 255 are treated as
        /// single-character tokens and rendered as that character, so 40 gives "(", while a larger
        /// unnamed type such as 709 gives "Token-709".
        /// </summary>
        public override string GetTokenName(int i) {
            string name = (string) tokenNames.get(new java.lang.Integer(i));
            if (name == null) {
                if (i < 255) {
                    return "" + (char) i;
                }
                return "Token-" + i;
            }
            return name;
        }

        /// <summary>
        /// tokenStart marks where the pending word began, and afterDelimiter is 1 while no word is
        /// pending. tokenType and node carry the keyword match so far. Characters are tested by
        /// code, with '0'..'9' as 48..57.
        /// </summary>
        public override java.util.List Tokenize(string str) {
            TrieNode node = GetKeywordRoot();
            SetFormulaText(str);
            char[] chars = java.lang.String.instancehelper_toCharArray(str);
            int tokenType = 0;
            int tokenStart = 0;
            int afterDelimiter = 1;
            var pos = 0;
            while (true) {
                if (pos >= chars.Length) {
                    break;
                }
                int ch = chars[pos];
                int scan;
                int next;
                int digit;
                int first;
                int previous;
                switch (ch) {
                    // A '.' is legal only at the start of a number such as ".5" (next character a
                    // digit) or after a word made only of digits and '-', as in "12.5". Otherwise
                    // it throws, for example on "a.b" or the second dot of "1.2.3". Accepting it
                    // leaves afterDelimiter and tokenStart unchanged, so the dot stays inside the
                    // word.
                    case 46:
                        scan = tokenStart;
                        if (scan == pos) {
                            if (chars.Length > scan + 1) {
                                next = chars[scan + 1];
                                if (next >= 48 && next <= 57) {
                                    break;
                                }
                            }
                        } else {
                            // Stops at the first character that is neither '-' nor a digit;
                            // reaching pos means the whole word so far qualifies.
                            while (true) {
                                if (scan >= pos) {
                                    break;
                                }
                                digit = chars[scan];
                                if (digit != 45 && digit < 48) {
                                    break;
                                }
                                if (digit > 57) {
                                    break;
                                }
                                scan++;
                            }
                            if (scan >= pos) {
                                break;
                            }
                        }

                        throw UnexpectedCharacterError(pos);
                    case 43:
                    case 45:
                    case 9:
                    case 10:
                    case 13:
                    case 32:
                    case 34:
                    case 35:
                    case 36:
                    case 37:
                    case 38:
                    case 39:
                    case 40:
                    case 41:
                    case 42:
                    case 44:
                    case 47:
                    case 58:
                    case 59:
                    case 60:
                    case 61:
                    case 62:
                    case 91:
                    case 92:
                    case 93:
                    case 94:
                    case 123:
                        // A '+' or '-' inside a word does not end it in two cases. One is an
                        // exponent sign after 'e' or 'E' in a word starting with a digit or '.',
                        // as in "1e-5". The other is a sign directly after a lone leading '$'.
                        if ((ch == 43 || ch == 45) && afterDelimiter == 0) {
                            first = chars[tokenStart];
                            previous = chars[pos - 1];
                            if ((first >= 48 && first <= 57 || first == 46) && (previous == 101 || previous == 69)) {
                                break;
                            }
                            if (first == 36 && tokenStart + 1 == pos) {
                                break;
                            }
                        }

                        // The pending word is flushed with its keyword type before the delimiter
                        // is handled, so tokens stay in source order.
                        if (afterDelimiter == 0) {
                            AddClassifiedToken(tokenType, tokenStart, pos);
                            tokenType = 0;
                        }

                        switch (ch) {
                            // Whitespace only ends a word and emits nothing.
                            case 9:
                            case 13:
                            case 32: {
                                    break;
                                }

                            case 10: {
                                    // NewLine receives the position of each line feed, while '\r'
                                    // counts as plain whitespace.
                                    NewLine(pos);
                                    break;
                                }

                            case 34:
                            case 39: {
                                    // The Read* helpers take over the scan and return a position.
                                    // The loop then sets tokenStart to pos + 1 and increments pos,
                                    // so that position must be the last character they consumed.
                                    pos = ReadQuotedString(chars, pos);
                                    break;
                                }

                            case 35: {
                                    pos = ReadHashDirective(chars, pos);
                                    break;
                                }

                            case 47: {
                                    if (pos + 1 < chars.Length) {
                                        if (chars[pos + 1] == '*') {
                                            pos = ReadBlockComment(chars, pos);
                                            break;
                                        } else if (chars[pos + 1] == '/') {
                                            pos = ReadLineComment(chars, pos);
                                            break;
                                        }
                                    }

                                    AddClassifiedToken(ch, pos, pos + 1);
                                    break;
                                }

                            case 58: {
                                    if (pos + 1 < chars.Length && chars[pos + 1] == '=') {
                                        // ":=" yields 708, the same type as the ASSIGN keyword.
                                        // This pos++ plus the loop's increment skips both
                                        // characters.
                                        AddClassifiedToken(708, pos, pos + 2);
                                        pos++;
                                        break;
                                    }

                                    AddClassifiedToken(ch, pos, pos + 1);
                                    break;
                                }

                            case 60: {
                                    // Two-character forms are checked before the single '<': "<>"
                                    // gives 709 and "<=" gives 710.
                                    if (pos + 1 < chars.Length && chars[pos + 1] == '>') {
                                        AddClassifiedToken(709, pos, pos + 2);
                                        pos++;
                                        break;
                                    } else if (pos + 1 < chars.Length && chars[pos + 1] == '=') {
                                        AddClassifiedToken(710, pos, pos + 2);
                                        pos++;
                                        break;
                                    }

                                    AddClassifiedToken(ch, pos, pos + 1);
                                    break;
                                }

                            case 62: {
                                    if (pos + 1 < chars.Length && chars[pos + 1] == '=') {
                                        AddClassifiedToken(711, pos, pos + 2);
                                        pos++;
                                        break;
                                    }

                                    AddClassifiedToken(ch, pos, pos + 1);
                                    break;
                                }

                            case 123: {
                                    pos = ReadBraceName(chars, pos);
                                    break;
                                }

                            default: {
                                    // Remaining delimiters become single-character tokens whose
                                    // type is the character code itself, which matches how
                                    // GetTokenName renders small unnamed types.
                                    AddClassifiedToken(ch, pos, pos + 1);
                                    break;
                                }
                        }

                        // Any delimiter resets the word state, so the next word character restarts
                        // at the trie root.
                        afterDelimiter = 1;
                        tokenStart = pos + 1;
                        break;
                    case 125:
                        // A '}' is never accepted by the main loop on its own.
                        throw UnexpectedCharacterError(pos);
                    default:
                        // Any other code below '0', such as '!', is rejected. Everything from '0'
                        // up is a word character, including letters, '_' and non-ASCII characters.
                        if (ch < 48) {
                            throw UnexpectedCharacterError(pos);
                        }

                        // A new word restarts trie matching. Once a word has left the trie, its
                        // remaining characters just keep its type at 0.
                        if (afterDelimiter != 0) {
                            node = GetKeywordRoot();
                        } else if (node == null) {
                            tokenType = 0;
                            afterDelimiter = 0;
                            break;
                        }

                        // OR-ing with 32 folds 'A'..'Z' onto 'a'..'z', so keywords match in any
                        // case; for example 'I' (73) becomes 105, 'i'.
                        int lower = (ushort) (ch | 32);
                        // The Child chain lists the alternatives for the current character
                        // position. It is walked until a node with this character is found or the
                        // chain ends.
                        while (true) {
                            if (node == null || node.Character == lower) {
                                break;
                            }

                            node = node.Child;
                        }

                        // On a match the word's type becomes that node's Value, and Sibling leads
                        // to the next position. So "ELSE" ends with 402, and continuing to
                        // "ELSEIF" ends with 403. A word that runs past every keyword, like
                        // "FORX", falls to type 0.
                        if (node != null) {
                            tokenType = node.Value;
                            node = node.Sibling;
                        } else {
                            tokenType = 0;
                        }

                        afterDelimiter = 0;
                        break;
                }

                pos++;
            }
            // A word still pending at the end of the text is flushed through AddSymbolToken rather
            // than AddClassifiedToken. The end marker is appended before the list is returned.
            if (afterDelimiter == 0) {
                AddSymbolToken(tokenType, tokenStart, chars.Length);
            }

            AddEndToken();
            return GetTokens();
        }

        /// <summary>
        /// Only forwards the lenient flag to the base tokenizer; all keyword data is static.
        /// </summary>
        public FormulaLexer2(bool lenient) : base(lenient)
        {
        }

        static FormulaLexer2() {
            // Runs once before first use, so every instance shares one trie and one table; 337 is
            // only the table's initial capacity.
            tokenNames = new java.util.Hashtable(337);
            keywordRoot = new TrieNode();
            // Fixed names for the literal and reference token types and for the end token 1000.
            tokenNames.put(java.lang.Integer.valueOf(301), "<identifier>");
            tokenNames.put(java.lang.Integer.valueOf(263), "<String>");
            tokenNames.put(java.lang.Integer.valueOf(261), "<Number>");
            tokenNames.put(java.lang.Integer.valueOf(264), "<Datetime>");
            tokenNames.put(java.lang.Integer.valueOf(300), "<Reference>");
            tokenNames.put(java.lang.Integer.valueOf(1000), "EOF");
            // Each AddKeywordToTrie call inserts a keyword under its type number. The four boolean
            // words share 260, and the put that follows sets that type's name to "<Boolean>"
            // whatever the calls stored.
            AddKeywordToTrie("YES", 260, keywordRoot, tokenNames);
            AddKeywordToTrie("NO", 260, keywordRoot, tokenNames);
            AddKeywordToTrie("TRUE", 260, keywordRoot, tokenNames);
            AddKeywordToTrie("FALSE", 260, keywordRoot, tokenNames);
            tokenNames.put(java.lang.Integer.valueOf(260), "<Boolean>");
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
            AddKeywordToTrie("REDIM", 720, keywordRoot, tokenNames);
            AddKeywordToTrie("PRESERVE", 721, keywordRoot, tokenNames);
            AddKeywordToTrie("STRINGVAR", 610, keywordRoot, tokenNames);
            AddKeywordToTrie("NUMBERVAR", 611, keywordRoot, tokenNames);
            AddKeywordToTrie("CURRENCYVAR", 612, keywordRoot, tokenNames);
            AddKeywordToTrie("DATEVAR", 613, keywordRoot, tokenNames);
            AddKeywordToTrie("TIMEVAR", 614, keywordRoot, tokenNames);
            AddKeywordToTrie("DATETIMEVAR", 615, keywordRoot, tokenNames);
            AddKeywordToTrie("BOOLEANVAR", 616, keywordRoot, tokenNames);
            AddKeywordToTrie("RANGE", 620, keywordRoot, tokenNames);
            AddKeywordToTrie("ARRAY", 621, keywordRoot, tokenNames);
            AddKeywordToTrie("STARTSWITH", 700, keywordRoot, tokenNames);
            AddKeywordToTrie("LIKE", 701, keywordRoot, tokenNames);
            AddKeywordToTrie("NOT", 702, keywordRoot, tokenNames);
            AddKeywordToTrie("OR", 704, keywordRoot, tokenNames);
            AddKeywordToTrie("AND", 703, keywordRoot, tokenNames);
            AddKeywordToTrie("XOR", 705, keywordRoot, tokenNames);
            AddKeywordToTrie("EQV", 706, keywordRoot, tokenNames);
            AddKeywordToTrie("IMP", 707, keywordRoot, tokenNames);
            // ASSIGN shares 708 with the ":=" operator, so both produce the same token type.
            AddKeywordToTrie("ASSIGN", 708, keywordRoot, tokenNames);
            AddKeywordToTrie("MOD", 712, keywordRoot, tokenNames);
            AddKeywordToTrie("IS", 713, keywordRoot, tokenNames);
            AddKeywordToTrie("IN", 714, keywordRoot, tokenNames);
            AddKeywordToTrie("OPTION", 730, keywordRoot, tokenNames);
            AddKeywordToTrie("FUNCTION", 350, keywordRoot, tokenNames);
            AddKeywordToTrie("OPTIONAL", 351, keywordRoot, tokenNames);
            AddKeywordToTrie("RECURSION", 352, keywordRoot, tokenNames);
        }
    }
}
