/*
 * Static helpers that get or set the method provider on the formula evaluator belonging to an
 * Engine. They also create a default provider through FormulaEngine2. The provider decides which
 * methods and fields formulas on that engine can call.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report;
using cytanor.report.formula;
using cytanor.report.formula.javafunctions;

namespace cytanor.report.formula.javafunctions
{
	[SourceFile("SourceFile")]
	public class JavaFunctions : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(10)]
		public JavaFunctions()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			111
		})]
		public static void setMethodProvider(Engine e, MethodProvider provider)
		{
			// Replaces the provider only for this engine's evaluator.
			ReportBase.GetFormulaEvaluatorFor(e).SetMethodProvider(provider);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(27)]
		public static MethodProvider getMethodProvider(Engine e)
		{
			return ReportBase.GetFormulaEvaluatorFor(e).GetMethodProvider();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(35)]
		public static MethodProvider createDefaultMethodProvider()
		{
			return FormulaEngine2.CreateDefaultMethodProvider();
		}
	}
}
