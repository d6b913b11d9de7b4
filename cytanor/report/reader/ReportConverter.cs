/*
 * Runs one external reader process and converts files through it, one request at a time. start
 * launches the process through the injected launcher and starts a daemon thread that collects its
 * standard error. LoadFileBytes requires a prior start; it runs a ConversionWorker on the process
 * pipes and polls in 500 ms steps until the worker finishes or the 30000 ms budget runs out. On
 * timeout it restarts the process before throwing. start, LoadFileBytes and IsReady synchronize on
 * the instance, so conversions do not overlap.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using IKVM.Runtime;

using cytanor.lib.io;
using cytanor.thread;

using java.io;
using java.lang;


#pragma warning disable 1591

namespace cytanor.report.reader
{
	[SourceFile("SourceFile")]
	public class ReportConverter : java.lang.Object, ReaderService
	{
		/// <summary>
		/// Polling budget in milliseconds, read and written through volatile helpers; set to 30000
		/// by the static initializer.
		/// </summary>
		private static long conversionTimeout;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private File readerFile;

		private Process process;

		private StreamConsumer errorConsumer;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ProcessLauncher2 processLauncher;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 110, 66, 137, 191, 0, 3, 98, 177, 125,
			127, 3, 109, 108
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		public virtual void start()
		{
			if (process != null)
			{
				try
				{
					// exitValue throws while the process still runs, which blocks a second start;
					// an exited process is simply replaced.
					process.exitValue();
				}
				catch (IllegalThreadStateException)
				{
					throw new IllegalStateException("Report Reader already running!");
				}
			}
			process = processLauncher.StartProcess(readerFile.toString());
			// LoadFileBytes reads this consumer's collected text to detect reader errors, so it
			// must exist before any conversion.
			errorConsumer = new StreamConsumer(process.getErrorStream(), 0, "ReportReaderStreamConsumer");
			errorConsumer.setDaemon(true);
			errorConsumer.start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 106, 130, 105, 130, 108, 104, 104, 100, 136
		})]
		public virtual void stop()
		{
			if (process != null)
			{
				process.destroy();
				// Clearing the reference makes LoadFileBytes refuse to run until start is called
				// again.
				process = null;
				StreamConsumer val = errorConsumer;
				if (val != null)
				{
					ThreadUtils.stopThread(val);
				}
			}
		}

		/// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
		public static void InitializeClass()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 130, 105, 104, 104
		})]
		public ReportConverter(File file, ProcessLauncher2 processFactory)
		{
			readerFile = file;
			processLauncher = processFactory;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(new byte[]
		{
			159, 127, 66, 105, 145, 191, 4, 109, 103, 131,
			231, 88, 108, 245, 40, 142, 121, 103, 191, 21,
			105, 175, 127, 16, 131, 125, 227, 69, 167, 108,
			242, 58, 99, 204, 108, 228, 39, 240, 88, 108,
			39, 108, 131, 140, 135, 219, 227, 61, 99, 103,
			142, 127, 9, 105, 141
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public virtual byte[] LoadFileBytes(File file)
		{
			if (process == null)
			{
				throw new IllegalStateException("[ReportReader] Must call start first!");
			}
			ConversionWorker conversionThread = new ConversionWorker(file, process.getOutputStream(), process.getInputStream());
			Thread thread = new Thread(conversionThread, "Report Conversion");
			thread.start();
			int waited = 0;
			try
			{
				// waited grows by 500 per pass whatever time actually passed, so 30000 allows at
				// most 60 passes.
				while (waited < ByteCodeHelper.VolatileRead(ref conversionTimeout))
				{
					string streamContents = errorConsumer.getStreamContents();
					if (streamContents.Length > 1 && streamContents.EndsWith("\u0004", StringComparison.Ordinal))
					{
						thread.interrupt();
						throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fse, new object[] { file.getPath(), streamContents.Substring(0, streamContents.Length - 1) });
					}
					try
					{
						if (!conversionThread.IsDone())
						{
							thread.join(500L);
						}
						else if (streamContents.EndsWith("\u0004", StringComparison.Ordinal) || conversionThread.GetError() != null)
						{
							break;
						}
						else
						{
							// Waiting on this object releases the monitor held by this
							// synchronized method during the pause.
							java.lang.Object.instancehelper_wait(this, 500L);
						}
					}
					catch (InterruptedException ex)
					{
						BaseUtils.printStackTrace(ex);
					}
					waited += 500;
				}
			}
			finally
			{
				// Cleared on every exit so the next conversion does not see this call's error text
				// or marker.
				errorConsumer.clearStreamContents();
			}
			if (!conversionThread.IsDone())
			{
				// The worker is still blocked on the old process, so the process is replaced to
				// leave the converter usable for the next call.
				stop();
				try
				{
					start();
				}
				catch (IOException ex)
				{
					thread.interrupt();
					throw ReportExceptionFactory.createReportExceptionWithCause(ex);
				}
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fse, new object[] { file.getPath(), "Unknown" });
			}
			if (conversionThread.GetError() != null)
			{
				// A read failure from the worker surfaces as its ReportException.
				throw conversionThread.GetError();
			}
			return conversionThread.GetResult();
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[LineNumberTable(119)]
		public virtual bool IsReady()
		{
			// Ready only while a process exists and its error consumer thread is still running.
			if (process != null && errorConsumer != null && errorConsumer.isRunning())
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(34)]
		static ReportConverter()
		{
			long val = 30000L;
			ByteCodeHelper.VolatileWrite(ref conversionTimeout, val);
		}
	}
}
