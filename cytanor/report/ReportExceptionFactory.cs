/*
 * Converts arbitrary exceptions into ReportException values that carry a message and a numeric
 * error code. The main createReportExceptionWithCause tests the throwable against a fixed series
 * of cases: access denial, an existing ReportException, out of memory, interruption, SQL errors,
 * anything exposing an error code, and a message holding a bracketed number. If none apply, it
 * falls back to the given ErrorCode and parameters. Except where an existing ReportException is
 * returned as is, the original throwable becomes the cause of the result. The single-argument
 * overload supplies ReportErrorCode.fkp, and only that code enables the SQL and bracket-parsing
 * cases.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using cytanor.error;
using cytanor.permissions;
using cytanor.report.i18n;
using cytanor.shared.utils;
using IKVM.Attributes;
using ikvm.runtime;
using java.lang;
using java.sql;
using java.util;
using java.util.regex;
using javax.annotation;
using javax.annotation.meta;
using Object = java.lang.Object;
using String = java.lang.String;

namespace cytanor.report;

[SourceFile("SourceFile")]
public class ReportExceptionFactory : Object
{
	/// <summary>
	/// Compiled once in the static constructor. It matches a number of one to seven digits inside
	/// square brackets and captures the digits as group 1.
	/// </summary>
	private static Pattern ErrorCodePattern;

	[SpecialName]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void InitializeFactory()
	{
	}

	[LineNumberTable(new byte[] { 159, 97, 66, 103, 104 })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
	public static ReportException createReportExceptionWithCause(System.Exception th)
	{
		// Passes the class name and message as message parameters. Using fkp here also enables the
		// SQL and bracketed-code branches of the overload it calls.
		ReportErrorCode msgID = ReportErrorCode.fkp;
		string message = Throwable.instancehelper_getMessage(th);
		return createReportExceptionWithCause(th, msgID, Object.instancehelper_getClass(th).getName(), message);
	}

	[LineNumberTable(new byte[]
	{
		159, 132, 98, 105, 136, 137
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
	public static ReportException createReportException(ErrorCode messageID, params object[] parameters)
	{
		// The message text is the ErrorCode's message filled with the parameters, and the code's
		// number becomes the exception's error code.
		string msg = messageID.getMsg(parameters);
		int errorCodeNumber = messageID.getErrorCodeNumber();
		return new ReportException(msg, errorCodeNumber);
	}

	[LineNumberTable(new byte[]
	{
		159, 120, 130, 105, 120, 105, 131, 108, 109, 137,
		136, 206, 104, 111, 105, 113, 110, 123, 103, 137,
		176, 232, 69, 105, 131, 105, 143, 105, 157, 119,
		105, 106, 111, 138, 106, 101, 106, 112, 159, 3,
		195, 159, 13, 105, 159, 4, 111, 109, 106, 101,
		122, 187
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
	public static ReportException createReportExceptionWithCause(System.Exception th, ErrorCode messageID, params object[] msgParameters)
	{
		// The checks run in this order and the first match wins, so a throwable fitting several
		// cases is handled by the earliest one.
		if (th is AccessDeniedException)
		{
			ReportException reportException = new ReportException(Throwable.instancehelper_getMessage(th), ((AccessDeniedException)th).getErrorCode());
			Throwable.instancehelper_initCause(reportException, th);
			return reportException;
		}
		if (th is ReportException)
		{
			int errorCode = ((ReportException)th).getErrorCode();
			// An existing ReportException with code -601 is passed back as is, never wrapped.
			if (errorCode == -601)
			{
				return (ReportException)th;
			}
			ReportException reportException = new ReportException(Throwable.instancehelper_getMessage(th), errorCode);
			// The two stack traces are compared from the outermost frame inward to count the
			// frames they share.
			StackTraceElement[] causeTrace = Throwable.instancehelper_getStackTrace(th);
			if (causeTrace != null && causeTrace.Length > 0)
			{
				StackTraceElement[] ownTrace = Throwable.instancehelper_getStackTrace(reportException);
				if (ownTrace != null && ownTrace.Length > 0)
				{
					int causeIndex = causeTrace.Length - 1;
					int ownIndex = ownTrace.Length - 1;
					while (causeIndex >= 0 && ownIndex >= 0 && causeTrace[causeIndex].equals(ownTrace[ownIndex]))
					{
						causeIndex--;
						ownIndex--;
					}
					// Trace: with a new trace of 8 frames and 6 shared, ownIndex ends at 1, which
					// is at most 2, so th is returned. With 20 frames and 12 shared, ownIndex is 7
					// and 20 - 7 = 13 > 10, so th is returned as well. Other cases fall through
					// and wrap th as the cause.
					if (ownIndex <= 2 || ownTrace.Length - ownIndex > 10)
					{
						return (ReportException)th;
					}
				}
			}
			Throwable.instancehelper_initCause(reportException, th);
			return reportException;
		}
		if (th is OutOfMemoryError)
		{
			// The location is not known here, so the memory report uses "unknown".
			return createReportExceptionWithCauseOutOfMemoryError("unknown", th);
		}
		if (th is InterruptedException)
		{
			return (ReportException)Throwable.instancehelper_initCause(createReportException(ReportErrorCode.fkw), th);
		}
		// Only with the default fkp code. Every exception reached through getNextException is
		// walked, and its message is added on a new line unless it is null or equal to the text
		// gathered so far. The SQL state and vendor code go in as further parameters.
		if (th is SQLException && messageID == ReportErrorCode.fkp)
		{
			SQLException sqlException = (SQLException)th;
			string sqlState = sqlException.getSQLState();
			string vendorCode = String.valueOf(sqlException.getErrorCode());
			string message = Throwable.instancehelper_getMessage(sqlException);
			while (true)
			{
				sqlException = sqlException.getNextException();
				if (sqlException == null)
				{
					break;
				}
				string nextMessage = Throwable.instancehelper_getMessage(sqlException);
				if (nextMessage != null && !Objects.equals(message, nextMessage))
				{
					message = new StringBuilder().append(message).append('\n').append(nextMessage).toString();
				}
			}
			return (ReportException)Throwable.instancehelper_initCause(createReportException(ReportErrorCode.fln, message, sqlState, vendorCode), th);
		}
		if (th is HasErrorCode)
		{
			return (ReportException)Throwable.instancehelper_initCause(new ReportException(Throwable.instancehelper_getMessage(th), ((HasErrorCode)th).getErrorCode()), th);
		}
		// A null th skips to the fallback, which builds the exception from messageID and
		// msgParameters.
		string? detail = ((th != null) ? Throwable.instancehelper_getMessage(th) : null);
		if (detail != null && messageID == ReportErrorCode.fkp)
		{
			// For example, the message "[1234] Table missing" gives code 1234 and the text "Table
			// missing", which is everything after the first ] with whitespace trimmed. If no
			// ErrorCode is found, the code falls through to the generic message.
			ErrorCode parsedCode = FindErrorCode(detail);
			if (parsedCode != null)
			{
				string text = String.instancehelper_trim(String.instancehelper_substring(detail, String.instancehelper_indexOf(detail, 93) + 1));
				return (ReportException)Throwable.instancehelper_initCause(new ReportException(text, parsedCode.getErrorCodeNumber()), th);
			}
		}
		return (ReportException)Throwable.instancehelper_initCause(createReportException(messageID, msgParameters), th);
	}

	[LineNumberTable(new byte[]
	{
		159, 126, 98, 103, 103, 127, 9
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
	public static ReportException createReportExceptionWithCauseOutOfMemoryError(string loc, System.Exception th)
	{
		// Requests a garbage collection before reading total and free memory. Both values are
		// passed as text, together with loc, to the flw message.
		Runtime runtime = Runtime.getRuntime();
		runtime.gc();
		object[] parameters = new object[]
		{
			String.valueOf(runtime.totalMemory()),
			String.valueOf(runtime.freeMemory()),
			loc
		};
		return (ReportException)Throwable.instancehelper_initCause(createReportException(ReportErrorCode.flw, parameters), th);
	}

	[LineNumberTable(new byte[]
	{
		159, 95, 162, 125, 105, 110, 138
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static ErrorCode FindErrorCode(string str)
	{
		// find() searches the whole string, so the bracketed number need not come first. Seven
		// digits always fit in an int, so parseInt cannot overflow. Without a match the method
		// returns null.
		Pattern pattern = ErrorCodePattern;
		Matcher matcher = pattern.matcher((CharSequence)str);
		if (matcher.find())
		{
			int code = Integer.parseInt(matcher.group(1));
			return ErrorCode.valueOf(code);
		}
		return null;
	}

	[LineNumberTable(20)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public ReportExceptionFactory()
	{
	}

	[LineNumberTable(22)]
	static ReportExceptionFactory()
	{
		ErrorCodePattern = Pattern.compile("(?s)\\[(\\d{1,7})\\].*");
	}
}
