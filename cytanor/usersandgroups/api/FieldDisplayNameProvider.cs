/*
 * Looks up the localized display name of a field by prefixing its key with "field." and asking the
 * given message bundle for that key in the locale bound to the current thread.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.classloader;
using cytanor.http.servlet;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api
{
	[SourceFile("SourceFile")]
	public class FieldDisplayNameProvider : global::java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			138,
			162,
			124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getDisplayNameFor(I18nMessages messages, string fieldKey)
		{
			// For fieldKey "email" the looked-up key is "field.email"; with C# concatenation a
			// null fieldKey yields just "field.".
			string key = "field." + fieldKey;
			// An empty argument array is passed, so no values are supplied for formatting the
			// message.
			return messages.getMsg(ClientLocale.getThreadLocale(), key, new object[0]);
		}

		[LineNumberTable(10)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FieldDisplayNameProvider()
		{
		}
	}
}
