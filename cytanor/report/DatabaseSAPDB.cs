/*
 * A database dialect whose constructor calls setUseParenthesiseForJoin(false, false) on the shared
 * configuration and whose generated aliases are limited to 32 characters. The static constructor
 * makes the Database base class load before this subclass is used.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class DatabaseSAPDB : Database
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 139, 130, 169, 112 })]
		public DatabaseSAPDB()
		{
			getConfiguration().setUseParenthesiseForJoin(false, false);
		}

		[LineNumberTable(29)]
		public override int getMaxAliasNameLength()
		{
			return 32;
		}

		[HideFromJava]
		static DatabaseSAPDB() => global::cytanor.report.Database.EnsureLoaded();

		[HideFromJava]
		protected DatabaseSAPDB(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
