/*
 * Connects a debugger to formula evaluation. It has callbacks for the start and the end of an
 * evaluation and for calls and exceptions, each with its Evaluable, SourceSpan and runtime
 * context. It also decides whether optimization is allowed.
 */
using System;

using cytanor.report.formula.ast;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.util;

namespace cytanor.report.formula.debug
{
	[SourceFile("SourceFile")]
	public interface IFormulaDebugger
	{
		public static readonly object RETURN_NULL;

		object handleCall(Evaluable e, SourceSpan span, int i, IFormulaRuntimeContext context);

		[Throws(new string[] { "cytanor.report.ReportException" })]
		void handleException(Evaluable e, SourceSpan span, int i, IFormulaRuntimeContext context, System.Exception t);

		void startEval(IFormulaData ifd, IFormulaRuntimeContext context);

		object onDone(object obj, IFormulaData ifd, IFormulaRuntimeContext context);

		bool isOptimizeAllowed(IFormulaData ifd);

		[Modifiers(Modifiers.Public)]
		[LineNumberTable(54)]
		bool isInitLocalVariablesAllowed()
		{
			return true;
		}

		[HideFromJava]
		public static class __Fields
		{
			public static readonly object RETURN_NULL;
			static __Fields() => RETURN_NULL = IFormulaDebugger.RETURN_NULL;
		}
	}
}
