/*
 * Tailors the generic Database SQL dialect to a backend that uses AS for aliases,
 * Cstr/Cdbl/Cvdate-style conversions and alias names of up to 256 characters. The convertTo
 * methods return expression text built by plain concatenation, so their arguments end up in the
 * SQL verbatim.
 */
using System;

using System.Runtime.CompilerServices;

using System.Runtime.Serialization;

using IKVM.Attributes;

using java.lang;


namespace cytanor.report
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class DatabaseAccess : Database
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ClearStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 139, 162, 105, 
			116
		})]
		public DatabaseAccess()
		{
			// Every instance starts with AS as its alias keyword; the second argument is passed as
			// false.
			getConfiguration().setAliasToken("AS", false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 105, 
			223, 21, 131
		})]
		protected internal override bool needQuote(string identifier)
		{
			// Reads the first character, so the identifier needs at least one. A name such as
			// "1total" is always quoted; any other name follows the base rule.
			char first = java.lang.String.instancehelper_charAt(identifier, 0);
			if (first >= '0' && first <= '9')
			{
				return true;
			}
			return base.needQuote(identifier);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 98, 105, 
			101
		})]
		protected internal override string[] parseSourceName(string sqlSource)
		{
			// Keeps the base split of the source name but nulls its second entry, whatever the
			// source text held there.
			string[] array = base.parseSourceName(sqlSource);
			array[1] = null;
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 161, 67, 
			106, 101, 173, 101
		})]
		protected internal override string getSqlIdentifier(Datasource ds, string identifier, bool escapeEverything)
		{
			// Only the text after the last dot goes through the base conversion; the prefix is
			// copied unchanged. Example: for "db.sales" the dot is at 2 and num becomes 3, so
			// "db." stays and only "sales" may be quoted. A name without a dot goes to the base
			// whole.
			int num = java.lang.String.instancehelper_lastIndexOf(identifier, '.');
			if (num < 0)
			{
				return base.getSqlIdentifier(ds, identifier, escapeEverything);
			}
			num++;
			return new StringBuilder().append(java.lang.String.instancehelper_substring(identifier, 0, num)).append(base.getSqlIdentifier(ds, java.lang.String.instancehelper_substring(identifier, num), escapeEverything)).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(86)]
		public override string convertToString(string parameter)
		{
			return new StringBuilder().append("Cstr(").append(parameter).append(")")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(93)]
		public override string convertToInt(string parameter)
		{
			return new StringBuilder().append("int( ").append(parameter).append(")")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(101)]
		public override string convertToDouble(string parameter)
		{
			return new StringBuilder().append("Cdbl( ").append(parameter).append(")")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(109)]
		public override string convertToDate(string year, string month, string day)
		{
			// Year y, month m and day d give Cvdate(Cstr(y)+'/'+Cstr(m)+'/'+Cstr(d)).
			return new StringBuilder().append("Cvdate(Cstr(").append(year).append(")+'/'+Cstr(")
				.append(month)
				.append(")+'/'+Cstr(")
				.append(day)
				.append("))")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(116)]
		public override string convertToTime(string hour, string minute, string sec)
		{
			// Same shape as convertToDate, with colons as separators, giving an h:m:s string.
			return new StringBuilder().append("Cvdate(Cstr(").append(hour).append(")+':'+Cstr(")
				.append(minute)
				.append(")+':'+Cstr(")
				.append(sec)
				.append("))")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(124)]
		public override string convertToTime(string time)
		{
			// This overload has no equivalent here, so every call fails with ReportException code
			// 150.
			throw new ReportException("Not Executable on Database.", 150);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(132)]
		public override string convertToTimeStamp(string year, string month, string day, string hour, string minute, string sec)
		{
			// Joins the date and time patterns with a single space between the day and the hour.
			return new StringBuilder().append("Cvdate(Cstr(").append(year).append(")+'/'+Cstr(")
				.append(month)
				.append(")+'/'+Cstr(")
				.append(day)
				.append(")+ ' ' + Cstr(")
				.append(hour)
				.append(")+':'+Cstr(")
				.append(minute)
				.append(")+':'+Cstr(")
				.append(sec)
				.append("))")
				.toString();
		}

		[LineNumberTable(139)]
		public override int getMaxAliasNameLength()
		{
			return 256;
		}

		[HideFromJava]
		static DatabaseAccess()
		{
			Database.EnsureLoaded();
		}

		[HideFromJava]
		protected DatabaseAccess(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
