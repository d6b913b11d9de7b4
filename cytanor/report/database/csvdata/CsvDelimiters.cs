/*
 * Lists the five delimiters the CSV code knows, in the Java enum style: each constant carries a
 * name, an ordinal from 0 to 4 and its delimiter character. The static properties expose the
 * constants, and values and valueOf give the usual enum lookup.
 */
using System;

namespace cytanor.report.database.csvdata
{
	[Serializable]
	public sealed class CsvDelimiters : java.lang.Enum
	{
		internal static CsvDelimiters TabDelimiter;
		internal static CsvDelimiters SpaceDelimiter;
		internal static CsvDelimiters CommaDelimiter;
		internal static CsvDelimiters SemicolonDelimiter;
		internal static CsvDelimiters PipeDelimiter;
		private char delimiter;
		private static CsvDelimiters[] allDelimiters;

		public static CsvDelimiters tab
		{
			get { return CsvDelimiters.TabDelimiter; }
		}

		public static CsvDelimiters space
		{
			get { return CsvDelimiters.SpaceDelimiter; }
		}

		public static CsvDelimiters comma
		{
			get { return CsvDelimiters.CommaDelimiter; }
		}

		public static CsvDelimiters semicolon
		{
			get { return CsvDelimiters.SemicolonDelimiter; }
		}

		public static CsvDelimiters pipe
		{
			get { return CsvDelimiters.PipeDelimiter; }
		}

		public char getDelimiter()
		{
			return this.delimiter;
		}

		public static CsvDelimiters[] values()
		{
			// Returns a copy, so callers cannot reorder or replace entries in the shared array.
			return (CsvDelimiters[]) CsvDelimiters.allDelimiters.Clone();
		}

		private CsvDelimiters(string str, int i, char delimiter)
			: base(str, i)
		{
			this.delimiter = delimiter;
		}

		public static CsvDelimiters valueOf(string name)
		{
			// Looks up by the constant names "tab", "space", "comma", "semicolon" and "pipe"; an
			// unknown name throws IllegalArgumentException, as java.lang.Enum.valueOf does.
			return (CsvDelimiters) (object) java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CsvDelimiters>.Value, name);
		}

		/// <summary>
		/// The constants must exist before the array is filled, so this order matters.
		/// </summary>
		static CsvDelimiters()
		{
			CsvDelimiters.TabDelimiter = new CsvDelimiters("tab", 0, '\t');
			CsvDelimiters.SpaceDelimiter = new CsvDelimiters("space", 1, ' ');
			CsvDelimiters.CommaDelimiter = new CsvDelimiters("comma", 2, ',');
			CsvDelimiters.SemicolonDelimiter = new CsvDelimiters("semicolon", 3, ';');
			CsvDelimiters.PipeDelimiter = new CsvDelimiters("pipe", 4, '|');
			CsvDelimiters.allDelimiters = new CsvDelimiters[5]
			{
				CsvDelimiters.TabDelimiter,
				CsvDelimiters.SpaceDelimiter,
				CsvDelimiters.CommaDelimiter,
				CsvDelimiters.SemicolonDelimiter,
				CsvDelimiters.PipeDelimiter
			};
		}
	}
}
