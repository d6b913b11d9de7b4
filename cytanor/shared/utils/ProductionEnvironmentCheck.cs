/*
 * Decides once, during type initialization, whether the process runs in production, and hands back
 * that cached answer through inProduction.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.shared.utils
{
	[SourceFile("com/solrivik/shared/utils/ProductionEnvironmentCheck.java")]
	public class ProductionEnvironmentCheck : global::java.lang.Object
	{
		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProductionEnvironmentCheck()
		{
		}

		[LineNumberTable(25)]
		public static bool inProduction()
		{
			return ProductionEnvironmentCheck.productionEnvironment;
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			66,
			114,
			120
		})]
		static ProductionEnvironmentCheck()
		{
			// The relative path resolves against the process working directory, so the result
			// depends on where the process is started.
			global::java.nio.file.Path path = global::java.nio.file.Paths.get("../SolrivikServerCore", new string[0]);
			// Production is assumed whenever a SolrivikServerCore sibling directory is absent,
			// including when it exists as a plain file.
			ProductionEnvironmentCheck.productionEnvironment = !global::java.nio.file.Files.isDirectory(path, new global::java.nio.file.LinkOption[0]);
		}

		/// <summary>
		/// Fixed for the life of the process; creating or removing the directory later does not
		/// change it.
		/// </summary>
		private static bool productionEnvironment;
	}
}
