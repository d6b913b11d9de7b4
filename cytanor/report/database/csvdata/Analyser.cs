/*
 * Picks the delimiter and column count of CSV bytes, then splits the bytes into rows and gets
 * typed columns and headers from ColumnTypeDetector. Each constructor sets delim and dataStart
 * before calling Analyse, which needs both. dataStart is one more than the delimiter count on the
 * first line and is used as the column count. Each CreateReader call makes a new reader that
 * starts at the beginning of the byte array.
 */
using java.io;
using java.util;
using cytanor.report;

namespace cytanor.report.database.csvdata
{
	public class Analyser
	{
		private readonly byte[] data;

		private readonly Locale locale;

		/// <summary>
		/// Starts as the requested encoding. If that encoding is unsupported, it is replaced by the
		/// name of the platform default, so later readers use the default directly.
		/// </summary>
		private string charset;

		private char delim;

		private int dataStart;

		private List rows;

		private int[] columnTypes;

		private string[] headers;

		public Analyser(byte[] data, Locale locale, string encoding)
		{
			this.data = data;
			this.locale = locale;
			charset = encoding;
			FindDelim();
			Analyse();
		}

		public Analyser(byte[] data, Locale locale, string encoding, char delimiter, string[] datePattern)
		{
			this.data = data;
			this.locale = locale;
			charset = encoding;
			delim = delimiter;
			try
			{
				// The count of the given delimiter on the first line sets the column count; if
				// reading fails, one column is assumed.
				string fl = CreateReader(data).readLine();
				CsvDelimiterCounter counter = new CsvDelimiterCounter(fl);
				dataStart = counter.GetCount(delimiter) + 1;
			}
			catch (IOException e)
			{
				dataStart = 1;
				BaseUtils.printStackTrace(e);
			}
			Analyse();
		}

		private BufferedReader CreateReader(byte[] data)
		{
			ByteArrayInputStream msi = new ByteArrayInputStream(data);
			InputStreamReader isr;
			try
			{
				isr = new InputStreamReader(msi, charset);
			}
			catch (UnsupportedEncodingException)
			{
				isr = new InputStreamReader(msi);
				charset = isr.getEncoding();
			}
			return new BufferedReader(isr);
		}

		private void FindDelim()
		{
			BufferedReader br = CreateReader(data);
			try
			{
				string fl = br.readLine();
				CsvDelimiterCounter counter = new CsvDelimiterCounter(fl);
				CsvDelimiterCounter lineCounter = counter;
				int delimiter = 0;
				int count = 0;
				// On the first pass lineCounter is the first-line counter itself, so every
				// delimiter present matches. Later passes keep only the candidates whose count is
				// the same on each new line. The loop stops once at most one candidate is left or
				// input ends, and delimiter keeps the last candidate that matched, which may be
				// from an earlier pass.
				for (;;)
				{
					int matches = 0;
					CsvDelimiters[] vls = CsvDelimiters.values();
					foreach (CsvDelimiters d in vls)
					{
						int num = d.getDelimiter();
						int c = counter.GetCount((char)num);
						if ((c == 0) || (lineCounter.GetCount((char)num) != c))
						{
							counter.ResetCount((char)num);
						}
						else
						{
							matches++;
							delimiter = num;
							count = c;
						}
					}
					if (matches <= 1)
					{
						break;
					}
					fl = br.readLine();
					if (fl == null)
					{
						break;
					}
					lineCounter = new CsvDelimiterCounter(fl);
				}
				if (delimiter != 0)
				{
					delim = (char)delimiter;
					dataStart = count + 1;
					return;
				}
			}
			catch (IOException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			// Falls back to a tab and one column when no candidate matched or reading failed.
			delim = '\t';
			dataStart = 1;
		}

		private void Analyse()
		{
			rows = new CsvRecordReader(CreateReader(data), delim, dataStart).ReadAllRecords();
			ColumnTypeDetector ca = new ColumnTypeDetector(rows, dataStart, locale);
			ca.Analyse();
			columnTypes = ca.getColumnTypes();
			headers = ca.getHeaders();
		}

		public virtual char getDelimiter()
		{
			return delim;
		}

		public virtual List getRows()
		{
			return rows;
		}

		public virtual int[] getColumnTypes()
		{
			return columnTypes;
		}

		public virtual string[] getHeaders()
		{
			return headers;
		}
	}
}
