/*
 * A Database subclass with no behavior of its own; it only makes sure Database is loaded first and
 * passes serialization through the base serialization constructor.
 */
using System;
using java.lang;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class DatabaseOdbc : Database
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		[LineNumberTable(9)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseOdbc()
		{
		}

		[HideFromJava]
		static DatabaseOdbc() => Database.EnsureLoaded();

		[HideFromJava]
		protected DatabaseOdbc(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
