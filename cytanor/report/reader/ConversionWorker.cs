/*
 * Runnable that carries out one request to an external reader process over its standard input and
 * output. It writes a single request line naming the file and reads the reply into a growing
 * buffer until a three-byte trailer arrives. If the trimmed reply starts with the expected prefix,
 * it is Base64-decoded. GetResult, GetError and IsDone are meant to be polled from another thread;
 * the volatile done flag is set last, after result or error.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using java.io;
using java.lang;


#pragma warning disable 1591

namespace cytanor.report.reader
{
	[SourceFile("SourceFile")]
	internal class ConversionWorker : java.lang.Object, Runnable
	{
		/// <summary>
		/// Two bytes that the trimmed reply must start with to be Base64-decoded; set by the static
		/// initializer.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static byte[] resultPrefix;

		private File file;

		private byte[] result;

		private ReportException error;

		/// <summary>
		/// Volatile and set in the finally block, so a polling thread sees completion after a
		/// reply, end of stream or an IOException.
		/// </summary>
		private volatile bool done;

		private bool cancelled;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private OutputStream outputStream;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private InputStream inputStream;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 66, 233, 48, 141, 136, 111, 232, 76,
			104, 104, 104
		})]
		internal ConversionWorker(File file, OutputStream os, InputStream @is)
		{
			result = new byte[0];
			error = null;
			done = false;
			System.Threading.Thread.MemoryBarrier();
			cancelled = false;
			this.file = file;
			outputStream = os;
			inputStream = @is;
		}

		[LineNumberTable(101)]
		internal virtual byte[] GetResult()
		{
			return result;
		}

		[LineNumberTable(109)]
		internal virtual ReportException GetError()
		{
			return error;
		}

		[LineNumberTable(117)]
		internal virtual bool IsDone()
		{
			return done;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 109, 114, 236, 70, 127, 12, 135,
			103, 156, 139, 109, 169, 127, 28, 107, 109, 191,
			4, 110, 110, 163, 242, 69, 111, 40, 111, 231,
			60, 99, 146, 111, 36, 99, 131
		})]
		public virtual void run()
		{
			PrintStream output = new PrintStream(outputStream);
			BufferedInputStream input = new BufferedInputStream(inputStream);
			byte[] array = new byte[1024];
			try
			{
				// One tab-separated request line, flushed so the process receives it before the
				// read loop blocks on its output.
				output.println(new StringBuilder().append("GET\t-c\t").append(file.toString()).toString());
				output.flush();
				cytanor.shared.utils.MemoryStream memoryStream = new cytanor.shared.utils.MemoryStream();
				while (!cancelled)
				{
					int num = input.read(array);
					if (num == -1)
					{
						break;
					}
					memoryStream.write(array, 0, num);
					// Refreshed after every read, so if the stream ends before a trailer,
					// GetResult returns the accumulated bytes undecoded.
					result = memoryStream.getBuffer();
					int length = memoryStream.getLength();
					// Trailer bytes 4, 13, 10 end the reply, and only replies longer than 5 bytes
					// are checked. For example, 9 buffered bytes ending in the trailer are cut to
					// 6 before the prefix test.
					if (length > 5 && result[length - 3] == 4 && result[length - 2] == 13 && result[length - 1] == 10)
					{
						memoryStream.setLength(length - 3);
						result = memoryStream.toByteArray();
						// A reply without the prefix is returned as the raw trimmed bytes rather
						// than decoded.
						if (result[0] != resultPrefix[0] || result[1] != resultPrefix[1])
						{
							break;
						}
						string arg = java.lang.String.newhelper(result);
						// The whole trimmed reply, prefix bytes included, is passed to
						// Base64.decode.
						result = cytanor.report.util.Base64.decode(arg);
						break;
					}
				}
			}
			catch (IOException ex)
			{
				// The IOException is kept for the caller to rethrow through GetError rather than
				// escaping the thread.
				error = ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
			finally
			{
				done = true;
				System.Threading.Thread.MemoryBarrier();
			}
		}

		[LineNumberTable(24)]
		static ConversionWorker()
		{
			resultPrefix = new byte[2] { 85, 69 };
		}
	}
}
