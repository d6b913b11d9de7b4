/*
 * A Database subclass that differs from the base only in capping alias names at 32 characters
 * through getMaxAliasNameLength.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class DatabaseOpenEdge : Database
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseOpenEdge()
		{
		}

		/// <summary>
		/// Returns the fixed value 32, whatever the connection or datasource.
		/// </summary>
		[LineNumberTable(14)]
		public override int getMaxAliasNameLength()
		{
			return 32;
		}

		[HideFromJava]
		static DatabaseOpenEdge() => Database.EnsureLoaded();

		[HideFromJava]
		protected DatabaseOpenEdge(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
