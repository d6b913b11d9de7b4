/*
 * Exports rendered report data as a background progress task and writes the exported bytes to one
 * or more files. run picks a path from export_fmt: plain formats stream every chunk into one file,
 * image formats do the same after a ZIP check, and htm or svg formats parse named records spread
 * across chunks. The record parser pulls chunks through a shared byte buffer and advances progress
 * once per chunk fetched. All work uses one lazily made copy of the render data, which cancel
 * stops, and every written path is collected for getFileNames.
 */
using System;
using System.Text;
using cytanor.viewer.i18n;
using java.io;
using java.util;

namespace cytanor.viewer
{
	public class ExportProgress : Progress
	{
		/// <summary>
		/// Made on first use by GetRenderData; run and cancel both work on this copy, not on
		/// renderData.
		/// </summary>
		private RenderData renderCopy;
		private readonly RenderData renderData;
		private Properties exportProperties;
		/// <summary>
		/// Unread bytes are buffer from bufferOffset up to bufferLength; only the record parser and
		/// EnsureAvailable use these three fields.
		/// </summary>
		private byte[] buffer;
		private int bufferOffset;
		private int bufferLength;
		/// <summary>
		/// Paths of every file opened for writing, in order; recreated at each run, so it is null
		/// before run starts.
		/// </summary>
		private ArrayList fileNames;

		internal ExportProgress(java.awt.Component parent, ViewerContext viewerContext, RenderData data, Properties exportProps) : base(parent, viewerContext, 2)
		{
			setStatusMessage(null, false);
			renderData = data;
			exportProperties = exportProps;
		}

		private RenderData GetRenderData()
		{
			// Locked so a cancel racing with run gets the same copy instead of making a second
			// one.
			lock (this)
			{
				if (renderCopy == null)
				{
					renderCopy = renderData.getCopy();
				}
				return renderCopy;
			}
		}

		public ExportProgress(ReportView parent, RenderData data, Properties exportProps) : base(parent, 2)
		{
			setIndeterminate(true);
			setStatusMessage(null, false);
			renderData = data;
			exportProperties = exportProps;
		}

		public sealed override string getName()
		{
			return "Export Progress";
		}

		public override void run()
		{
			fileNames = new ArrayList();
			try
			{
				RenderData rp = GetRenderData();
				string text = exportProperties.getProperty("export_fmt");
				int num = rp.getExportChunkCount(exportProperties);
				setIndeterminate(false);
				// A count of zero means unknown: the total becomes int.MaxValue and writing ends
				// on the first null chunk instead.
				if (num == 0)
				{
					num = int.MaxValue;
				}
				setTotalProgress(num);
				string text2 = exportProperties.getProperty("file");
				File file;
				if (text.StartsWith("htm", StringComparison.Ordinal))
				{
					file = ExportMultipleFiles(text, text2);
				}
				else if (text.StartsWith("svg", StringComparison.Ordinal))
				{
					file = ExportMultipleFiles(text, text2);
				}
				else if (text == "jpg" || text == "gif" || text == "png" || text == "bmp")
				{
					file = ExportImages(text2, num);
				}
				else
				{
					file = new File(text2);
					fileNames.add(file.getPath());
					FileOutputStream fileOutputStream = new FileOutputStream(file);
					for (int i = 1; i <= num; i++)
					{
						byte[] nextExportChunk = rp.getNextExportChunk();
						if (nextExportChunk == null)
						{
							break;
						}
						fileOutputStream.write(nextExportChunk);
						setProgress(i);
					}
					fileOutputStream.close();
				}
				setStatusMessage(Messages.getMsg("export.finished"), false);
				setStatus(STATUS_COMPLETED);
				// Only the exact value "true" opens the result; file is null when the record
				// stream ended before its first record.
				if (exportProperties.getProperty("exportInApplication", "false") == "true" && file != null)
				{
					OpenInApplication(file);
				}
			}
			catch (Exception e)
			{
				ViewerUtils.printStackTrace(e);
				// If cancel already set the canceled status, the failure is reported as a cancel
				// and the status is left as is.
				if (getStatus() == STATUS_CANCELED)
				{
					ViewerUtils.log("Export: Export canceled by user");
					setStatusMessage(Messages.getMsg("export.canceled"), false);
				}
				else
				{
					showError(e);
					setStatusMessage(Messages.getMsg("export.failed"), true);
					setStatus(STATUS_ERROR);
				}
			}
			finally
			{
				ClearPropertyChangeListeners();
			}
		}

		/// <summary>
		/// Reads records until a name length of -1, or until the buffer is drained and progress has
		/// reached the total. Each record is an int32 name length (at most 512), the UTF-8 name, an
		/// int32 data length and the data. The first record becomes the main file; later ones go
		/// into a folder beside it named after the main file without its extension.
		/// </summary>
		private File ExportMultipleFiles(string str1, string str2)
		{
			bufferOffset = 0;
			File file = null;
			string text = "";
			int num = 0;
			int num2 = 0;
			while (true)
			{
				if (bufferLength <= bufferOffset && getTotalProgress() <= getProgress())
				{
					break;
				}
				EnsureAvailable(4, true);
				int num3 = ReadInt32(buffer, bufferOffset);
				if (num3 == -1)
				{
					break;
				}
				if (num3 > 512)
				{
					throw new ViewerException(0, Messages.getMsg("error.export.data_wrong"), str1, null, null, null, 0, Encoding.Default.GetString(buffer, 0, bufferLength));
				}
				bufferOffset += 4;
				EnsureAvailable(num3, true);
				string text2 = Encoding.UTF8.GetString(buffer, bufferOffset, num3);
				FileOutputStream outputStream;
				if (num2 == 0)
				{
					string text3 = exportProperties.getProperty("layout");
					if (text3 == null)
					{
						// Without a layout property the record takes the target's extension and
						// folder: target out/report.html and record index.htm give out/index.html.
						if (str2.Substring(str2.LastIndexOf('.')) != text2.Substring(text2.LastIndexOf('.')))
						{
							text2 = text2.Substring(0, text2.LastIndexOf('.')) + str2.Substring(str2.LastIndexOf('.'));
						}
						string baseDir = str2.Substring(0, str2.LastIndexOf('/') + 1);
						str2 = baseDir + text2;
						CheckInside(baseDir, str2);
					}
					file = new File(str2);
					file.getParentFile().mkdirs();
					fileNames.add(file.getPath());
					outputStream = new FileOutputStream(file);
					// That main name without extension names the folder for later records, so
					// index.html puts them in out/index/.
					text = text2.Substring(0, text2.LastIndexOf('.'));
					num2 = 1;
				}
				else
				{
					string baseDir = str2.Substring(0, str2.LastIndexOf('/') + 1);
					java.lang.StringBuffer pathBuilder = new java.lang.StringBuffer(baseDir);
					pathBuilder.append(text);
					string folder = pathBuilder.toString();
					CheckInside(baseDir, folder);
					if (num == 0)
					{
						PrepareDirectory(folder);
						num = 1;
					}
					pathBuilder.append('/');
					pathBuilder.append(text2);
					string text4 = pathBuilder.toString();
					CheckInside(folder, text4);
					fileNames.add(text4);
					outputStream = new FileOutputStream(text4);
				}
				bufferOffset += num3;
				EnsureAvailable(4, true);
				int num4 = ReadInt32(buffer, bufferOffset);
				bufferOffset += 4;
				// Copies data across chunk boundaries, asking for at least one more byte whenever
				// the buffer runs dry.
				while (num4 > 0)
				{
					EnsureAvailable(1, true);
					int num5 = Math.Min(bufferLength - bufferOffset, num4);
					outputStream.write(buffer, bufferOffset, num5);
					bufferOffset += num5;
					num4 -= num5;
				}
				outputStream.close();
			}
			return file;
		}

		/// <summary>
		/// When fewer than i bytes are unread, fetches one more chunk and counts it as one progress
		/// step; a null chunk throws when flag is set, otherwise returns false. Leftover bytes move
		/// to the buffer start, into a new array only if the free space cannot hold the chunk, and
		/// the chunk is appended. Example: 3 leftover bytes in a 100-byte buffer plus a 60-byte
		/// chunk reuse the buffer, giving bufferLength 63.
		/// </summary>
		private bool EnsureAvailable(int i, bool flag)
		{
			int num = flag ? 1 : 0;
			int num2 = bufferLength - bufferOffset;
			if (num2 < i)
			{
				byte[] nextExportChunk = GetRenderData().getNextExportChunk();
				setProgress(getProgress() + 1);
				if (nextExportChunk == null)
				{
					if (num == 1)
					{
						throw new ViewerException(Messages.getMsg("error.export.unexpected_end"));
					}
					return false;
				}
				if (buffer == null)
				{
					buffer = nextExportChunk;
					bufferOffset = 0;
					bufferLength = nextExportChunk.Length;
				}
				else
				{
					if (buffer.Length - num2 < nextExportChunk.Length)
					{
						byte[] array = new byte[num2 + nextExportChunk.Length];
						Array.Copy(buffer, bufferOffset, array, 0, num2);
						buffer = array;
					}
					else
					{
						Array.Copy(buffer, bufferOffset, buffer, 0, num2);
					}
					bufferOffset = 0;
					bufferLength = num2;
					Array.Copy(nextExportChunk, 0, buffer, bufferLength, nextExportChunk.Length);
					bufferLength += nextExportChunk.Length;
				}
			}
			return true;
		}

		private File ExportImages(string filename, int chunkCount)
		{
			RenderData rp = GetRenderData();
			byte[] array = rp.getNextExportChunk();
			// A first chunk starting with the ZIP signature gets .zip appended unless already
			// present; a taken name tries "(1)", "(2)" and so on, e.g. pics(1).zip for filename
			// pics.
			if (array.Length > 2 && array[0] == 80 && array[1] == 75 && !filename.EndsWith(".zip", StringComparison.Ordinal))
			{
				string text = filename + ".zip";
				if (new File(text).exists())
				{
					int num = 1;
					while (true)
					{
						int num2 = num++;
						text = filename + "(" + num2 + ").zip";
						if (!new File(text).exists())
						{
							break;
						}
					}
				}
				filename = text;
			}
			File file = new File(filename);
			fileNames.add(file.getPath());
			FileOutputStream fileOutputStream = new FileOutputStream(file);
			// Later chunks are fetched only while i is below chunkCount, so none is requested past
			// the count.
			for (int i = 1; i <= chunkCount; i++)
			{
				if (array == null)
				{
					break;
				}
				fileOutputStream.write(array);
				setProgress(i);
				if (i < chunkCount)
				{
					array = rp.getNextExportChunk();
					continue;
				}
				break;
			}
			fileOutputStream.close();
			return file;
		}

		private void OpenInApplication(File file)
		{
			try
			{
				// The older method runs only when the desktop call reports false; any failure is
				// shown, not thrown, so the export stays completed.
				if (!ViewerUtils.useDesktopMethod("open", file))
				{
					ViewerUtils.showDocumentOldMethod(file);
				}
			}
			catch (Exception e)
			{
				showError(new ViewerException(Messages.getMsg("export.inApplicationFailed"), e));
			}
		}

		/// <summary>
		/// Compares canonical paths, so ".." and links are resolved first; path must equal baseDir
		/// or lie below it, and the appended separator keeps a sibling like out2 from matching out.
		/// An empty string stands for the current directory.
		/// </summary>
		private static void CheckInside(string baseDir, string path)
		{
			string basePath = new File(baseDir.Length == 0 ? "." : baseDir).getCanonicalPath();
			string targetPath = new File(path.Length == 0 ? "." : path).getCanonicalPath();
			string prefix = basePath.EndsWith(File.separator, StringComparison.Ordinal) ? basePath : basePath + File.separator;
			if (targetPath != basePath && !targetPath.StartsWith(prefix, StringComparison.Ordinal))
			{
				throw new ViewerException(Messages.getMsg("error.export.data_wrong"));
			}
		}

		/// <summary>
		/// An existing non-directory at the path is deleted and replaced by a directory; a failed
		/// delete throws.
		/// </summary>
		private void PrepareDirectory(string path)
		{
			File file = new File(path);
			if (!file.exists())
			{
				file.mkdirs();
			}
			else if (!file.isDirectory())
			{
				if (!file.delete())
				{
					string text = "\n" + Messages.getMsg("error.export.cannot_delete") + " " + path;
					throw new java.lang.RuntimeException(text);
				}
				file.mkdirs();
			}
		}

		private void setStatusMessage(string message, bool isError)
		{
			int num = isError ? 1 : 0;
			ReportView reportView = getReportView();
			if (reportView != null)
			{
				reportView.getReportViewer().getViewerContext().showStatusMessage(reportView, message, num != 0);
			}
		}

		public override void cancel()
		{
			GetRenderData().stop();
			setStatus(STATUS_CANCELED);
		}

		/// <summary>
		/// Little-endian: the low three bytes add as unsigned values and the top byte is
		/// sign-extended, so FF FF FF FF gives -1, the record terminator.
		/// </summary>
		private int ReadInt32(byte[] barr, int i)
		{
			return barr[i + 0] + (barr[i + 1] << 8) + (barr[i + 2] << 16) + ((sbyte)barr[i + 3] << 24);
		}

		public virtual ArrayList getFileNames()
		{
			return fileNames;
		}
	}
}
