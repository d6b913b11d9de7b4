/*
 * Database subclass whose own work is quoting SQL identifiers with the quote string from the
 * configuration. It either wraps the whole name in quotes or quotes each dot-separated part
 * separately.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.runtime;
using java.lang;
using java.sql;
using String = java.lang.String;

namespace cytanor.report;

[Serializable]
[SourceFile("SourceFile")]
public class DatabaseVersant : Database
{
	[SpecialName]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void InitializeDriver()
	{
	}

	[LineNumberTable(14)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public DatabaseVersant()
	{
	}

	[LineNumberTable(new byte[]
	{
		159, 136, 65, 67, 163, 109, 121, 163, 100, 191,
		1, 104, 107, 132, 109, 106, 105, 115, 170, 118,
		110, 103, 131, 173, 113, 138, 103, 105
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal override string getSqlIdentifier(Datasource ds, string identifier, bool escapeEverything)
	{
		int escapeAll = (escapeEverything ? 1 : 0);
		string quote = getConfiguration().getIdentifierQuoteString();
		// A missing, empty or single-space quote string means no quoting, so the name comes back
		// unchanged.
		if (quote == null || String.instancehelper_length(quote) == 0 || String.instancehelper_equals(quote, " "))
		{
			return identifier;
		}
		// With escapeEverything set, dots are not treated as separators; for example, a.b becomes
		// "a.b" with a double-quote quote string.
		if (escapeAll != 0)
		{
			return new StringBuilder().append(quote).append(identifier).append(quote).toString();
		}
		// Otherwise each dot-separated part is quoted on its own, so a.b becomes "a"."b".
		int length = String.instancehelper_length(identifier);
		StringBuilder stringBuilder = new StringBuilder(length * 2);
		int start = 0;
		int dot;
		do
		{
			dot = String.instancehelper_indexOf(identifier, 46, start);
			stringBuilder.append(quote);
			if (dot != -1)
			{
				stringBuilder.append(String.instancehelper_substring(identifier, start, dot));
				stringBuilder.append(quote);
				// Two dots in a row are copied as .. and the search resumes after both. For
				// example, a..b gives "a".."b".
				if (length > dot + 1 && String.instancehelper_charAt(identifier, dot + 1) == '.')
				{
					stringBuilder.append("..");
					start = dot + 2;
					// In a do-while, continue jumps to the loop test and skips the start = dot + 1
					// below, which would otherwise stop on the second dot.
					continue;
				}
				stringBuilder.append('.');
			}
			else
			{
				// The part after the last dot, or the whole name when there is no dot, is closed
				// with a quote and ends the loop.
				stringBuilder.append(String.instancehelper_substring(identifier, start));
				stringBuilder.append(quote);
			}
			start = dot + 1;
		}
		while (dot != -1);
		return stringBuilder.toString();
	}

	[HideFromJava]
	static DatabaseVersant()
	{
		Database.EnsureLoaded();
	}

	[HideFromJava]
	protected DatabaseVersant(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
