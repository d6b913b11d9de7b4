/*
 * Database subclass with no behaviour of its own: everything comes from Database, the static
 * constructor makes sure Database is loaded first, and the protected constructor lets instances be
 * rebuilt from SerializationInfo.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.runtime;

namespace cytanor.report;

[Serializable]
[SourceFile("SourceFile")]
public class DatabaseCloudscape : Database
{
	[SpecialName]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void InitializeProvider()
	{
	}

	[LineNumberTable(13)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public DatabaseCloudscape()
	{
		GC.KeepAlive(this);
	}

	[LineNumberTable(new byte[] { 159, 135, 98, 105 })]
	[Throws(new string[] { "java.lang.Throwable" })]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void finalize()
	{
		base.finalize();
	}

	[HideFromJava]
	static DatabaseCloudscape()
	{
		// Runs once before the type is first used, so Database is initialized before any instance
		// exists.
		Database.EnsureLoaded();
	}

	[HideFromJava]
	protected DatabaseCloudscape(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
