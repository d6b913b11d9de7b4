/*
 * Supplies the PostgreSQL flavour of the report SQL dialect by overriding the base Database hooks.
 * Each hook returns a SQL fragment built by plain string concatenation of the caller's
 * expressions, with no quoting or escaping added. The constructor sets the alias token once, and
 * the other members keep no state of their own. Integer and double conversion are refused with a
 * ReportException.
 */
using System;
using System.Runtime.Serialization;

using cytanor.report;

namespace cytanor.report
{
	[Serializable]
	[IKVM.Attributes.SourceFile(@"SourceFile")]
	public class DatabasePostgreSql : Database
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ResetDialect()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 130, 233, 69, 116 })]
		public DatabasePostgreSql()
		{
			// Registers "AS" as the alias keyword in the shared configuration inherited from
			// Database, passing false as its second argument.
			base.getConfiguration().setAliasToken("AS", false);
		}
		
		[IKVM.Attributes.LineNumberTable(34)]
		public override int getMaxAliasNameLength()
		{
			// Alias names for this dialect may be up to 200 characters.
			return 200;
		}
		
		[IKVM.Attributes.LineNumberTable(39)]
		public override string getAddOp()
		{
			// PostgreSQL joins strings with the || operator rather than +.
			return "||";
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 66, 113, 159, 5 })]
		public override string sqlConcat(object leftOperant, object rightOperant)
		{
			// The || form is used only when at least one operand is a .NET string, so "a" and 5
			// give a||5. Two non-string operands go to the base implementation.
			if (leftOperant is string || rightOperant is string)
			{
				return new java.lang.StringBuilder().append(leftOperant).append("||").append(rightOperant).toString();
			}
			return base.sqlConcat(leftOperant, rightOperant);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(55)]
		public override string convertToDate(string year, string month, string day)
		{
			// Year, month and day are joined with '/' by || expressions and parsed with to_date.
			// For example, year 2020, month 1, day 2 gives: to_date(2020||'/'||1||'/'||2,'YYYY/MM/DD').
			return new java.lang.StringBuilder().append("to_date(").append(year).append("||'/'||").append(month).append("||'/'||").append(day).append(",'YYYY/MM/DD') ").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(63)]
		public override string convertToTime(string hour, string minute, string sec)
		{
			// Hour, minute and second are joined with ':' in the same way and cast to time.
			return new java.lang.StringBuilder().append("cast(").append(hour).append("||':'||").append(minute).append("||':'||").append(sec).append(" as time) ").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(71)]
		public override string convertToTimeStamp(string year, string month, string day, string hour, string minute, string sec)
		{
			// Date and time parts are joined with || and '/' and parsed with a mask that uses '/'
			// in the time as well. For example, 2020, 1, 2, 3, 4, 5 gives
			// to_timestamp(2020||'/'||1||'/'||2|| ' ' || 3||'/'||4||'/'||5,'YYYY/mm/dd
			// HH24/MI/SS').
			return new java.lang.StringBuilder().append("to_timestamp(").append(year).append("||'/'||").append(month).append("||'/'||").append(day).append("|| ' ' || ").append(hour).append("||'/'||").append(minute).append("||'/'||").append(sec).append(",'YYYY/mm/dd HH24/MI/SS')").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute("cytanor.report.ReportException")]
		[IKVM.Attributes.LineNumberTable(77)]
		public override string convertToString(string parameter)
		{
			// The parameter is wrapped in a PostgreSQL convert(... using iso_8859_1_to_utf_8)
			// expression.
			return new java.lang.StringBuilder().append("convert(").append(parameter).append(" using iso_8859_1_to_utf_8)").toString();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute("cytanor.report.ReportException")]
		[IKVM.Attributes.LineNumberTable(82)]
		public override string convertToInt(string parameter)
		{
			// Every call fails with error number 150, so callers must handle ReportException for
			// integer casts on this dialect.
			string error_description = "Not Executable on Database.";
			int error_Number = 150;
			throw new ReportException(error_description, error_Number);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute("cytanor.report.ReportException")]
		[IKVM.Attributes.LineNumberTable(87)]
		public override string convertToDouble(string parameter)
		{
			// Every call fails with the same error 150 as convertToInt.
			string error_description = "Not Executable on Database.";
			int error_Number = 150;
			throw new ReportException(error_description, error_Number);
		}
		
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 161, 67 })]
		public override string convertToBoolean(bool value)
		{
			// Emits the SQL boolean literals true and false.
			return value ? "true" : "false";
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 161, 67 })]
		public override string convertToBoolean(string fieldReference, bool invert)
		{
			// When invert is set, the reference is wrapped in NOT (...), so "flag" becomes NOT
			// (flag). Otherwise it is returned unchanged.
			return !invert ? fieldReference : new java.lang.StringBuilder().append("NOT (").append(fieldReference).append(")").toString();
		}
		
		[IKVM.Attributes.HideFromJava]
		static DatabasePostgreSql()
		{
			// Runs Database.EnsureLoaded before this subclass is first used.
			Database.EnsureLoaded();
		}
		
		/// <summary>
		/// Deserialisation constructor. All state is restored by the base class.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected DatabasePostgreSql(SerializationInfo info, StreamingContext context)
		: 
			base(info, context)
		{
		}
	}
}
