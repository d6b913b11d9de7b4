/*
 * Reads Java system properties so that a denial by the security manager counts as absence rather
 * than an error. getSystemProperty gives the value or null, while isSystemPropertyVisible only
 * reports whether the read was allowed.
 */
using System;
namespace cytanor.lib.util
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class SecurityUtils : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(10)]
		public SecurityUtils()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			138,
			162,
			125,
			98
		})]
		public static string getSystemProperty(string key)
		{
			try
			{
				// An unset property also gives null, so callers cannot tell a denied read from a
				// missing key.
				return global::java.lang.System.getProperty(key);
			}
			catch (global::java.lang.SecurityException)
			{
				return null;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			134,
			66,
			104,
			120,
			98
		})]
		public static bool isSystemPropertyVisible(string key)
		{
			try
			{
				// The value is discarded, so an unset but readable property still counts as
				// visible.
				global::java.lang.System.getProperty(key);
				return true;
			}
			catch (global::java.lang.SecurityException)
			{
				return false;
			}
		}
	}
}
