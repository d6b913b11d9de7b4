/*
 * Splits a character stream into CSV records with a fixed column count. readLine gathers one
 * record and keeps line breaks that fall inside double, single or bracket quotes. createParts
 * splits the record at the delimiter, strips the quotes and trims unquoted values. ReadAllRecords
 * repeats this until input ends and keeps the rows read before any IOException.
 */
using java.io;
using cytanor.report;
using StringBuilder = java.lang.StringBuilder;

namespace cytanor.report.database.csvdata
{
	internal class CsvRecordReader
	{
		private readonly BufferedReader @in;

		private readonly char delimiter;

		private readonly int columnCount;

		/// <summary>
		/// Set after a CR ends a line, so that an LF directly after it is skipped even at the start
		/// of the next call. This makes CRLF count as one break.
		/// </summary>
		private bool carriageEscape;

		internal CsvRecordReader(BufferedReader br, char ch, int i)
		{
			@in = br;
			delimiter = ch;
			columnCount = i;
		}

		internal java.util.List ReadAllRecords()
		{
			java.util.ArrayList lst = new java.util.ArrayList();
			try
			{
				StringBuilder sb;
				while ((sb = readLine()) != null)
				{
					object[] parts = createParts(sb);
					lst.add(parts);
				}
			}
			catch (IOException e)
			{
				BaseUtils.printStackTrace(e);
			}
			return lst;
		}

		private object[] createParts(StringBuilder sb)
		{
			int quoteChar = 0;
			int partIndex = 0;
			// The array always has columnCount slots: extra fields are dropped by the early
			// return, and missing ones stay null.
			object[] parts = new object[columnCount];
			StringBuilder value = new StringBuilder();
			bool quoted = false;
			int length = sb.length();
			for (int i = 0; i < length; i++)
			{
				int ch = sb.charAt(i);
				if (quoteChar != 0)
				{
					if (quoteChar == ch)
					{
						if (((i + 1) < sb.length()) && (sb.charAt(i + 1) == ch))
						{
							value.append((char)ch);
							i++;
						}
						else
						{
							quoteChar = 0;
						}
					}
					else
					{
						value.append((char)ch);
					}
				}
				else if ((ch == 34) || (ch == 39))
				{
					quoteChar = ch;
					quoted = true;
				}
				else if (ch == 91)
				{
					quoteChar = 93;
					quoted = true;
				}
				else if (ch == delimiter)
				{
					string part = value.toString();
					value.setLength(0);
					// Any quoting in a field keeps the whole field untrimmed: with delimiter ','
					// the text a, "b ",c gives "a", " b ", "c".
					if (!(quoted))
					{
						part = java.lang.String.instancehelper_trim(part);
					}
					quoted = false;
					parts[partIndex++] = part;
					if (partIndex == parts.Length)
					{
						return parts;
					}
				}
				else
				{
					value.append((char)ch);
				}
			}
			string last = value.toString();
			if (!(quoted))
			{
				last = java.lang.String.instancehelper_trim(last);
			}
			parts[partIndex++] = last;
			return parts;
		}

		private StringBuilder readLine()
		{
			StringBuilder sb = new StringBuilder();
			int pairChar = 0;
			for (;;)
			{
				int t = @in.read();
				if (t < 0)
				{
					// An empty line before the end still returns an empty builder, which becomes
					// one empty cell.
					return sb.length() != 0 ? sb : null;
				}
				int ch = (char)t;
				if ((ch == 10) && (carriageEscape))
				{
					carriageEscape = false;
					continue;
				}
				if ((ch == 10) || (ch == 13))
				{
					if (pairChar == 0)
					{
						if (ch == 13)
						{
							carriageEscape = true;
						}
						return sb;
					}
					sb.append((char)ch);
				}
				else if ((ch == 34) || (ch == 39))
				{
					if (pairChar == 0)
					{
						pairChar = ch;
					}
					else if (pairChar == ch)
					{
						pairChar = 0;
					}
					sb.append((char)ch);
				}
				else if ((ch == 91) || (ch == 93))
				{
					if ((pairChar == 0) && (ch == 91))
					{
						pairChar = 93;
					}
					else if ((pairChar == 93) && (ch == 93))
					{
						// A doubled ']' stays inside the bracket quote.
						@in.mark(1);
						// If the next character is a second ']', it is consumed and both are kept.
						// Otherwise the peeked character is pushed back and the bracket quote
						// ends.
						if (@in.read() == 93)
						{
							sb.append((char)ch);
						}
						else
						{
							@in.reset();
							pairChar = 0;
						}
					}
					sb.append((char)ch);
				}
				else
				{
					sb.append((char)ch);
				}
				carriageEscape = false;
			}
		}
	}
}
