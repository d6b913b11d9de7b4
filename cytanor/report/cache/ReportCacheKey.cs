/*
 * Immutable, serializable cache key made of a report name, a parameter string, an export format
 * and a vgen number. The constructor turns null strings into "", so the getters never return null
 * and equals can compare fields directly. hashCode mixes only report and parameter, and equals
 * also compares format. vgen takes part in neither, so keys that differ only in vgen are equal and
 * land in the same bucket.
 */
using cytanor.report;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security;

namespace cytanor.report.cache
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public sealed class ReportCacheKey : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string report;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string parameter;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string format;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private long vgen;

		[LineNumberTable(87)]
		public string getReport()
		{
			return this.report;
		}

		[LineNumberTable(new byte[] { 159, 127, 162, 100, 131, 111, 105, 104, 116, 116, 116, 227, 70 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (o == null)
			{
				return false;
			}
			// Comparing hash codes first is a quick reject: the hash is built only from report and
			// parameter, so unequal hashes mean those fields differ. instancehelper_hashCode(o)
			// calls o's own hashCode, and only a ReportCacheKey passes the type check that
			// follows.
			if (this.hashCode() == java.lang.Object.instancehelper_hashCode(o) && o is ReportCacheKey)
			{
				ReportCacheKey reportCacheKey = (ReportCacheKey)o;
				if (java.lang.String.instancehelper_equals(this.report, reportCacheKey.report) && java.lang.String.instancehelper_equals(this.parameter, reportCacheKey.parameter) && java.lang.String.instancehelper_equals(this.format, reportCacheKey.format))
				{
					return true;
				}
				return false;
			}
			else
			{
				return false;
			}
		}

		[LineNumberTable(115)]
		public string getFormat()
		{
			return this.format;
		}

		[LineNumberTable(52)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Sum of the two string hashes in wrapping int arithmetic; for report "a" and
			// parameter "b" it is 97 + 98 = 195. Empty strings hash to 0, so report "" with
			// parameter "x" hashes the same as report "x" with parameter "", and only equals tells
			// them apart.
			return java.lang.String.instancehelper_hashCode(this.report) + java.lang.String.instancehelper_hashCode(this.parameter);
		}

		[LineNumberTable(97)]
		public string getParameter()
		{
			return this.parameter;
		}

		[LineNumberTable(106)]
		public long getVGen()
		{
			return this.vgen;
		}

		[LineNumberTable(new byte[] { 159, 111, 98, 105, 127, 8, 127, 8, 127, 8, 127, 8 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Multi-line text with one labelled line per field, vgen included, although vgen plays
			// no part in equality.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(100);
			stringBuilder.append(new java.lang.StringBuilder().append("ReportCacheKey:\n report: ").append(this.report).toString());
			stringBuilder.append(new java.lang.StringBuilder().append("\n format: ").append(this.format).toString());
			stringBuilder.append(new java.lang.StringBuilder().append("\n parameter: ").append(this.parameter).toString());
			stringBuilder.append(new java.lang.StringBuilder().append("\n vgen: ").append(this.vgen).toString());
			return stringBuilder.toString();
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(ReportCacheKey key)
		{
			// Wraps the key in IKVM's java.io.Serializable value so it can be passed where the
			// Java interface type is expected.
			java.io.Serializable result = default(java.io.Serializable);
			result.__ref__ = key;
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Both directions of .NET serialization go through IKVM's Java serialization helpers,
			// so the stored form follows the Java field layout.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected ReportCacheKey(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 134, 66, 105, 100, 168, 104, 146, 146, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReportCacheKey(string report, string parameter, string format, long vgen)
		{
			// Null report, parameter and format all become "", which keeps hashCode and equals
			// free of null checks.
			if (report == null)
			{
				report = "";
			}
			this.report = report;
			this.parameter = ((parameter != null) ? parameter : "");
			this.format = ((format != null) ? format : "");
			this.vgen = vgen;
		}
	}
}
