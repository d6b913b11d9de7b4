/*
 * Scores candidate delimiters for a line of text by counting tab, space, comma, semicolon and pipe
 * characters outside quoted or bracketed fields. The constructor does all the counting once.
 * GetCount then reads a score by delimiter character, and ResetCount knocks a delimiter out.
 * Characters other than those five throw IllegalArgumentException in both methods.
 */
namespace cytanor.report.database.csvdata
{
	internal class CsvDelimiterCounter : java.lang.Object
	{
		internal int tabScore;
		internal int spaceScore;
		internal int commaScore;
		internal int semicolonScore;
		internal int pipeScore;

		internal CsvDelimiterCounter(string str)
		{
			// Nonzero while inside a quoted or bracketed run: it holds the character that ends the
			// run, and every character up to it is skipped, including delimiters. An unclosed run
			// hides the rest of the line.
			int closingChar = 0;
			// A quote or bracket opens a run only at the start of the line or right after one of
			// the five delimiters. Example: "a,'b,c',d" gives commaScore 2, because the comma
			// between the quotes is skipped.
			int atFieldStart = 1;
			int length = java.lang.String.instancehelper_length(str);
			for (int index = 0; index < length; ++index)
			{
				int ch = java.lang.String.instancehelper_charAt(str, index);
				if (closingChar != 0)
				{
					if (closingChar == ch)
						closingChar = 0;
				}
				else
				{
					switch (ch)
					{
						case 9:
							++this.tabScore;
							atFieldStart = 1;
							break;
						case 32:
							++this.spaceScore;
							atFieldStart = 1;
							break;
						case 34:
						case 39:
							if (atFieldStart == 0)
								break;
							closingChar = ch;
							// After the run closes this stays 0, so a quote straight after a
							// closing quote opens nothing.
							atFieldStart = 0;
							break;
						case 44:
							++this.commaScore;
							atFieldStart = 1;
							break;
						case 59:
							++this.semicolonScore;
							atFieldStart = 1;
							break;
						case 91:
							if (atFieldStart == 0)
								break;
							// An opening square bracket is closed by the matching closing bracket,
							// not by itself.
							closingChar = 93;
							atFieldStart = 0;
							break;
						case 124:
							++this.pipeScore;
							atFieldStart = 1;
							break;
						default:
							atFieldStart = 0;
							break;
					}
				}
			}
		}

		internal virtual int GetCount(char ch)
		{
			switch ((int) ch)
			{
				case 9:
					return this.tabScore;
				case 32:
					return this.spaceScore;
				case 44:
					return this.commaScore;
				case 59:
					return this.semicolonScore;
				case 124:
					return this.pipeScore;
				default:
					string str = "Illegal delimiter.";
					throw new java.lang.IllegalArgumentException(str);
			}
		}

		/// <summary>
		/// Sets -1, which is below any score the scan can produce, zero included.
		/// </summary>
		internal virtual void ResetCount(char ch)
		{
			switch ((int) ch)
			{
				case 9:
					this.tabScore = -1;
					break;
				case 32:
					this.spaceScore = -1;
					break;
				case 44:
					this.commaScore = -1;
					break;
				case 59:
					this.semicolonScore = -1;
					break;
				case 124:
					this.pipeScore = -1;
					break;
				default:
					string str = "Illegal delimiter.";
					throw new java.lang.IllegalArgumentException(str);
			}
		}
	}
}
