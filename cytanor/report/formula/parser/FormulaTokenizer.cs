/*
 * Base machinery shared by formula lexers: subclasses implement Tokenize and GetTokenName, and
 * they call these helpers while scanning. Every helper appends to one token list and stamps each
 * token with the formula text, the current row and a column measured from the last line start
 * recorded by NewLine. The readers for quoted strings, brace names, hash directives and comments
 * each scan from a start index, add a token and return the index where they stopped. When input
 * ends too early, lenient mode keeps a token that runs to the end, and strict mode throws.
 * Keywords go into a case-folded trie and a table from value to text.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.i18n;

namespace cytanor.report.formula.parser
{
	[SourceFile("SourceFile")]
	public abstract class FormulaTokenizer : java.lang.Object
	{
		[Signature("Ljava/util/List<Lcom/solrivik/report/formula/parser/Token;>;")]
		private java.util.List tokens;

		private int row;

		private int lineStart;

		private string formulaText;

		/// <summary>
		/// When true, unterminated strings, names, directives and block comments become tokens that
		/// reach the end of input instead of errors, and comments are kept as type-2000 tokens.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool lenient;

		[Throws(new string[] { "cytanor.report.formula.parser.FormulaParserException" })]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Lcom/solrivik/report/formula/parser/Token;>;")]
		public abstract java.util.List Tokenize(string str);

		public abstract string GetTokenName(int i);

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(66)]
		public static FormulaTokenizer Create(int i)
		{
			return CreateTokenizer(i, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 74, 66, 101, 127, 11 })]
		protected internal void AddToken(int i1, int i2, int i3, string str)
		{
			// The column is not clamped here, unlike in AddClassifiedToken; a quoted string that
			// spans a line break calls NewLine before this, so its start can lie before lineStart
			// and give a negative column.
			int j = i3 - i2;
			tokens.add(new Token(i1, i2, j, formulaText, row, GetColumn(i2), str));
		}

		[LineNumberTable(new byte[] { 159, 100, 66, 111, 106 })]
		protected internal void NewLine(int i)
		{
			row++;
			lineStart = i + 1;
		}

		[LineNumberTable(178)]
		protected internal virtual int GetColumn(int i)
		{
			return i - lineStart;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 95, 162, 100, 110, 112, 138, 168, 229, 77, 105, 127, 10 })]
		protected internal void AddClassifiedToken(int i1, int i2, int i3)
		{
			int j;
			// Type 0 means the type is chosen from the first character: a digit '0'-'9' or '.'
			// gives 261, and anything else gives 301.
			if (i1 == 0)
			{
				j = java.lang.String.instancehelper_charAt(formulaText, i2);
				if (j >= 48 && j <= 57 || j == '.')
				{
					i1 = 261;
				}
				else
				{
					i1 = 301;
				}
			}
			int k = i3 - i2;
			int l = GetColumn(i2);
			// The column is clamped to 0 because the start can lie before lineStart; for example,
			// a block comment that starts at 3 with a break at 4 (lineStart 5) would otherwise get
			// -2.
			tokens.add(new Token(i1, i2, k, formulaText, row, (l >= 0) ? l : 0));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 121, 97, 67, 155, 138, 138 })]
		public static FormulaTokenizer CreateTokenizer(int i, bool b)
		{
			bool flag = b;
			int num = i;
			// Syntax 1001 builds FormulaLexer2 and syntax 1002 builds FormulaLexer; any other
			// value is rejected with its number in the message.
			if (i != 1001)
			{
				if (num != 1002)
				{
					throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("Syntax:").append(i).toString());
				}
				return new FormulaLexer(flag);
			}
			return new FormulaLexer2(flag);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 97, 67, 233, 47, 140, 200, 232, 76, 104 })]
		public FormulaTokenizer(bool b)
		{
			bool flag = b;
			tokens = new java.util.ArrayList();
			row = 0;
			lineStart = 0;
			lenient = flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;ILcom/solrivik/report/formula/parser/f$a;Ljava/util/Hashtable<Ljava/lang/Integer;Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 117, 162, 143, 104, 105, 142, 99, 99, 99,
			109, 107, 110, 99, 104, 133, 100, 104, 106, 100,
			139, 137, 99, 100, 133, 99, 104, 227, 43, 236,
			88, 104
		})]
		protected internal static void AddKeywordToTrie(string str, int i, TrieNode j, java.util.Hashtable h)
		{
			h.put(new java.lang.Integer(i), str);
			char[] k = java.lang.String.instancehelper_toCharArray(str);
			// An empty root takes the keyword's first character, so the first step of the loop
			// matches it.
			if (j.Character == '\0')
			{
				j.Character = (char)(k[0] | 0x20);
			}
			// l trails m and is the node a new character hangs from; n chooses whether that link
			// is Child (1) or Sibling (0).
			TrieNode l = null;
			TrieNode m = j;
			int n = 1;
			// Child links alternative characters at the same position, and Sibling leads to the
			// next position. For example, insert "and" and then "as": 'a' matches the root and
			// moves to its Sibling 'n'; 's' differs from 'n', walks the Child chain of 'n' to its
			// end, and a new 's' node becomes that Child.
			for (int i2 = 0; i2 < k.Length; i2++)
			{
				// Setting bit 0x20 folds ASCII upper-case letters to lower-case, so matching
				// ignores case.
				int num = k[i2] | 0x20;
				while (m != null && m.Character != num)
				{
					l = m;
					m = m.Child;
					n = 1;
				}
				if (m == null)
				{
					TrieNode s = new TrieNode();
					s.Character = (char)num;
					if (n != 0)
					{
						l.Child = s;
					}
					else
					{
						l.Sibling = s;
					}
					n = 0;
					l = s;
					m = null;
				}
				else
				{
					l = m;
					m = m.Sibling;
					n = 0;
				}
			}
			// The node of the keyword's last character carries its value; the keyword must be
			// non-empty because k[0] is read above.
			l.Value = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 85, 98, 100, 110, 112, 138, 168, 133, 105, 127, 10 })]
		protected internal void AddSymbolToken(int i1, int i2, int i3)
		{
			int j;
			if (i1 == 0)
			{
				j = java.lang.String.instancehelper_charAt(formulaText, i2);
				if (j >= 48 && j <= 57 || j == '.')
				{
					i1 = 261;
				}
				else
				{
					i1 = 301;
				}
			}
			int k = i3 - i2;
			int l = GetColumn(i2);
			tokens.add(new Token(i1, i2, k, formulaText, row, (l >= 0) ? l : 0));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 80, 98, 99, 111, 127, 0, 127, 20, 99,
			150, 110
		})]
		protected internal void AddEndToken()
		{
			Token j;
			Token k;
			if (tokens.size() > 0)
			{
				j = (Token)tokens.get(tokens.size() - 1);
				// The zero-length end token sits right after the last token, on that token's row
				// at its column plus its length; an empty list puts it at 0,0.
				k = new Token(1000, j.GetIndex() + j.getLength(), 0, formulaText, j.getRow(), j.GetRowColumn() + j.getLength());
			}
			else
			{
				k = new Token(1000, 0, 0, formulaText, 0, 0);
			}
			tokens.add(k);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.parser.FormulaParserException" })]
		[LineNumberTable(new byte[]
		{
			159, 70, 66, 101, 135, 109, 101, 133, 144, 135,
			118, 163, 102, 136, 233, 49, 234, 81, 105, 117,
			132, 107, 127, 1
		})]
		protected internal int ReadQuotedString(char[] charr, int i)
		{
			// The character at i opens and also closes the string, and a doubled quote inside
			// stands for one quote: 'it''s' yields it's. The method returns the index of the
			// closing quote.
			int num = charr[i];
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			for (int j = i + 1; j < charr.Length; j++)
			{
				int k = charr[j];
				if (num == k)
				{
					if (j + 1 < charr.Length && charr[j + 1] == num)
					{
						j++;
					}
					else
					{
						AddToken(263, i, j + 1, stringBuilder.toString());
						return j;
					}
				}
				if (k == 10)
				{
					NewLine(j);
				}
				stringBuilder.append((char)k);
			}
			if (lenient)
			{
				AddToken(263, i, charr.Length, stringBuilder.toString());
				return charr.Length;
			}
			// In strict mode, a type-1 token over the rest of the input is added only to carry the
			// position; it is then removed and passed to the exception, so the token list is left
			// unchanged. The other readers fail the same way.
			AddClassifiedToken(1, i, charr.Length);
			Token token = (Token)tokens.remove(tokens.size() - 1);
			throw FormulaParserException.create(ReportErrorCode.fhw, false, token, new object[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.parser.FormulaParserException" })]
		[LineNumberTable(new byte[]
		{
			159, 60, 130, 109, 101, 149, 104, 131, 117, 113,
			227, 55, 234, 76, 105, 109, 112, 132, 107, 127,
			1
		})]
		protected internal int ReadBraceName(char[] charr, int i)
		{
			for (int num = i + 1; num < charr.Length; num++)
			{
				int k = charr[num];
				if (k == 10)
				{
					NewLine(i);
				}
				else if (k == 125)
				{
					// The name is the trimmed text between the braces, and the returned index is
					// that of '}'.
					string name = java.lang.String.instancehelper_trim(new string(charr, i + 1, num - i - 1));
					AddToken(300, i, num + 1, name);
					return num;
				}
			}
			string a;
			if (lenient)
			{
				a = java.lang.String.instancehelper_trim(new string(charr));
				AddToken(300, i, charr.Length, a);
				return charr.Length;
			}
			AddClassifiedToken(1, i, charr.Length);
			Token j = (Token)tokens.remove(tokens.size() - 1);
			throw FormulaParserException.create(ReportErrorCode.fhx, false, j, new object[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.parser.FormulaParserException" })]
		[LineNumberTable(new byte[]
		{
			159, 51, 98, 109, 101, 181, 131, 117, 113, 227,
			55, 234, 76, 105, 109, 112, 132, 107, 127, 1
		})]
		protected internal int ReadHashDirective(char[] charr, int i)
		{
			for (int num = i + 1; num < charr.Length; num++)
			{
				if (charr[num] == 35)
				{
					string directive = java.lang.String.instancehelper_trim(new string(charr, i + 1, num - i - 1));
					AddToken(264, i, num + 1, directive);
					return num;
				}
			}
			string a;
			if (lenient)
			{
				a = java.lang.String.instancehelper_trim(new string(charr));
				AddToken(264, i, charr.Length, a);
				return charr.Length;
			}
			AddClassifiedToken(1, i, charr.Length);
			Token j = (Token)tokens.remove(tokens.size() - 1);
			throw FormulaParserException.create(ReportErrorCode.fhy, false, j, new object[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 43, 130, 99, 102, 101, 181, 105, 142, 229,
			56, 232, 75, 105, 144
		})]
		protected internal int ReadLineComment(char[] charr, int i)
		{
			int num = i;
			for (; i < charr.Length; i++)
			{
				int k = charr[i];
				if (k == 10 || k == 13)
				{
					if (lenient)
					{
						AddClassifiedToken(2000, num, i);
					}
					// Returns the index just before the CR or LF, so the break itself is not
					// consumed; this reader never fails, even at end of input.
					return i - 1;
				}
			}
			if (lenient)
			{
				AddClassifiedToken(2000, num, i);
			}
			return i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.formula.parser.FormulaParserException" })]
		[LineNumberTable(new byte[]
		{
			159, 35, 66, 99, 99, 102, 101, 149, 100, 105,
			144, 195, 168, 231, 49, 235, 81, 105, 111, 132,
			107, 127, 0
		})]
		protected internal int ReadBlockComment(char[] charr, int i)
		{
			int num = i;
			bool flag = false;
			for (; i < charr.Length; i++)
			{
				int i2 = charr[i];
				if (i2 == 10)
				{
					NewLine(i);
				}
				else if (i2 == 47 && flag)
				{
					if (lenient)
					{
						AddClassifiedToken(2000, num, i + 1);
					}
					return i;
				}
				flag = (i2 == 42);
			}
			if (lenient)
			{
				AddClassifiedToken(2000, num, charr.Length);
				return charr.Length;
			}
			AddClassifiedToken(0, num, charr.Length);
			Token j = (Token)tokens.remove(tokens.size() - 1);
			throw FormulaParserException.create(ReportErrorCode.fhv, false, j, new object[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 26, 66, 108, 127, 0 })]
		protected internal virtual FormulaParserException UnexpectedCharacterError(int i)
		{
			// Builds and removes a one-character token only for its position; the exception is
			// returned rather than thrown.
			AddClassifiedToken(1, i, i + 1);
			Token j = (Token)tokens.remove(tokens.size() - 1);
			return FormulaParserException.create(ReportErrorCode.fhz, false, j, new object[0]);
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/report/formula/parser/Token;>;")]
		[LineNumberTable(474)]
		public virtual java.util.List GetTokens()
		{
			return tokens;
		}

		[LineNumberTable(new byte[] { 159, 22, 130, 104 })]
		protected internal virtual void SetFormulaText(string str)
		{
			formulaText = str;
		}

		[HideFromJava]
		[NameSig("a", "(Ljava.lang.String;ILcytanor.report.formula.parser.f$a;Ljava.util.Hashtable;)V")]
		protected internal static void AddKeywordToTrie(string j, int k, object l, java.util.Hashtable m)
		{
			AddKeywordToTrie(j, k, (TrieNode)l, m);
		}

		/// <summary>
		/// Character is the folded character, Sibling the next position, Child an alternative at
		/// the same position, and Value the keyword value on a keyword's last node.
		/// </summary>
		public class TrieNode : java.lang.Object
		{
			internal int Value;

			internal char Character;

			internal TrieNode Sibling;

			internal TrieNode Child;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(488)]
			internal TrieNode()
			{
			}
		}
	}
}
