/*
 * A Database subclass whose only behaviour of its own is a maximum alias name length of 256.
 * Serialization construction is passed to the base class, and the static constructor runs
 * Database.EnsureLoaded before the class is first used.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class DatabaseSmallSQL : Database
	{
		[LineNumberTable(10)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseSmallSQL()
		{
		}

		[LineNumberTable(17)]
		public override int getMaxAliasNameLength()
		{
			// This is a fixed constant that overrides the base class value. It is not read from
			// any connection.
			return 256;
		}

		[HideFromJava]
		protected DatabaseSmallSQL(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[HideFromJava]
		static DatabaseSmallSQL()
		{
			Database.EnsureLoaded();
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}
	}
}
