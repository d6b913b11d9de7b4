/*
 * Holds one shared current ReaderService in a static field that callers can replace, read, or
 * rebuild from a file. All three methods lock the same class-level monitor, so GetReport waits
 * while LoadReport is building a service, and the last call to finish decides which service is
 * current.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using global::java.io;
using global::cytanor.report.reader;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	public class ReportSession : global::java.lang.Object
	{
		/// <summary>
		/// Starts null, so GetReport returns null until SetReport or LoadReport has run.
		/// </summary>
		private static ReaderService currentReport;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		[LineNumberTable(new byte[] { 159, 132, 65, 77, 103 })]
		public static void SetReport(ReaderService service)
		{
			object obj = ClassLiteral<ReportSession>.Value;
			global::System.Threading.Monitor.Enter(obj);
			try
			{
				ReportSession.currentReport = service;
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		[LineNumberTable(new byte[] { 159, 130, 97, 77 })]
		public static ReaderService GetReport()
		{
			object obj = ClassLiteral<ReportSession>.Value;
			global::System.Threading.Monitor.Enter(obj);
			try
			{
				return ReportSession.currentReport;
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Synchronized)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 97, 77, 118 })]
		public static ReaderService LoadReport(File f)
		{
			object obj = ClassLiteral<ReportSession>.Value;
			global::System.Threading.Monitor.Enter(obj);
			try
			{
				ReportConverter.InitializeClass();
				// If construction throws, the field keeps its previous value, and the finally
				// block still releases the lock.
				ReportSession.currentReport = new ReportConverter(f, new ProcessLauncher());
				return ReportSession.currentReport;
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		internal ReportSession()
		{
		}
	}
}
