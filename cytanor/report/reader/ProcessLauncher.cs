/*
 * Starts an external program from a single path string, with no arguments, and keeps its standard
 * error as a separate stream.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using java.lang;


#pragma warning disable 1591

namespace cytanor.report.reader
{
	[SourceFile("SourceFile")]
	public class ProcessLauncher : java.lang.Object, ProcessLauncher2
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(8)]
		public ProcessLauncher()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 159, 139, 162, 113, 105 })]
		public virtual Process StartProcess(string str)
		{
			ProcessBuilder processBuilder = new ProcessBuilder(new string[1] { str });
			// Keeping standard error apart lets ReportConverter read error text separately from
			// the reply on standard output.
			processBuilder.redirectErrorStream(false);
			return processBuilder.start();
		}
	}
}
