using System;
using cytanor.logging;
using cytanor.lib.core;
using cytanor.lib.io;
using java.io;
using java.net;
using java.nio.charset;
using java.nio.file;
using java.nio.file.attribute;
using java.util;

namespace cytanor.lib.util
{
    /// <summary>
    /// IO function support
    /// </summary>
	public class IOFunctions : java.lang.Object
	{
		private static readonly byte[] prefixZip;
		private static readonly byte[] prefixError;

		/// <summary>
		/// The first bytes of a zip stream.
		/// </summary>
		public static byte[] PREFIX_ZIP
		{
			get { return prefixZip; }
		}

		/// <summary>
		/// The bytes of the error prefix.
		/// </summary>
		public static byte[] PREFIX_ERROR
		{
			get { return prefixError; }
		}

		/// <summary>
		/// @j2sIgnore </summary>
		/// <returns> the file </returns>
		/// <exception cref="IllegalArgumentException"> if the {@code URL} could not be understood as an existing file on the local
		///                                 filesystem. </exception>
		public static File getFile(URL fileURL)
		{
		  string protocol = fileURL.getProtocol();
		  if (!("file" == protocol))
		  {
			throw new java.lang.IllegalArgumentException("Protocol is not file: " + fileURL);
		  }
		  string filePath = fileURL.getPath();
		  string unescapedFilePath = EncodingFunctions.decodeUrlPath(filePath);
		  string host = fileURL.getHost();
		  if (host != null && host.Length > 0)
		  {
			unescapedFilePath = "//" + host + unescapedFilePath;
		  }
		  return new File(unescapedFilePath);
		}

		/// <summary>
		/// @j2sIgnore
		/// Deletes the directory with all files and subdirectories. Several runs are made if files could be removed but not all. </summary>
		/// <param name="dir"> the directory to remove </param>
		/// <returns> Returns true if delete was successful </returns>
		public static bool deleteDir(File dir)
		{

		  int[] removalCount = new int[1];
		  int runs = 0;
		  while (runs < 10)
		  {
			removalCount[0] = 0;
			if (deleteDir(dir, removalCount))
			{
				break;
			}

			// Another run only makes sense when the previous one removed something. Runs stop as
			// soon as one removes nothing, and there are at most ten runs.
			if (removalCount[0] == 0) // only last try if nothing is deleted
			{
				break;
			}

			runs++;
		  }
		  // The final delete of dir itself decides the result, whatever happened in the runs
		  // above.
		  return dir.delete();
		}

		/// <summary>
		/// @j2sIgnore </summary>
		/// <param name="directory"> the file </param>
		/// <param name="removalCount">  the number of removed files</param>
		/// <returns> Returns true if delete was successful </returns>
		private static bool deleteDir(File directory, int[] removalCount)
		{
		  bool ret = true;
		  File[] files = directory.listFiles();
		  if (files != null)
		  {
			foreach (File file in files)
			{
			  if (file.isDirectory())
			  {
				// Children are removed before the directory itself is deleted. A failure anywhere
				// below makes the whole result false, but the walk still continues.
				ret &= deleteDir(file, removalCount);
			  }

			  // remove file or directory
			  if (file.delete())
			  {
				removalCount[0]++;
			  }
			  else
			  {
				ret = false;
			  }
			}
		  }

		  return ret;
		}

		/// <summary>
		/// Read the content of the stream, every byte is one character. </summary>
		public static string readAsciiString(InputStream @in)
		{
			return readString(@in, StandardCharsets.ISO_8859_1);
		}

		/// <summary>
		/// @j2sIgnore
		/// </summary>
		public static URL getURLFromString(string enteredURL)
		{
		  if (enteredURL == null)
		  {
			return null;
		  }

		  // handle file:/ or file://
		  if (enteredURL.ToLower().StartsWith("file:", StringComparison.Ordinal))
		  {
			try
			{
			  return getFileURL(enteredURL);
			}
			catch (System.Exception)
			{
			  // just try a normal file URL
			}
		  }

		  URL url = null;
		  try
		  {
			url = new URL(enteredURL);
		  }
		  catch (System.Exception)
		  {
		  }

		  if (url != null)
		  {
			try
			{
			  // toURI rejects unescaped characters such as spaces, which is why the next step
			  // re-encodes the whole text through the URI constructor.
			  return url.toURI().toURL(); // normalize URL
			}
			catch (System.Exception)
			{
			}
			try
			{
			  return (new URI(null, enteredURL, null)).toURL();
			}
			catch (System.Exception)
			{
			}
		  }
		  else //  maybe spaces in enteredURL
		  {
			try
			{
			  // Text that is not a URL at all is treated as a local file path.
			  return (new File(enteredURL)).toURI().toURL();
			}
			catch (System.Exception)
			{
			}
		  }
		  return url;
		}

		/// <summary>
		/// @j2sIgnore </summary>
		/// <param name="input"> the inputStream </param>
		/// <param name="output"> the output </param>
		/// <returns> Returns the size of copied data </returns>
		/// <exception cref="IOException"> if an I/O error occurs </exception>
		public static long copyData(InputStream input, OutputStream output)
		{
		  byte[] buffer = new byte[4096];
		  long total = 0L;
		  int len;
		  // The loop ends on a read of 0 or -1 bytes.
		  while ((len = input.read(buffer)) > 0)
		  {
			output.write(buffer, 0, len);
			total += len;
		  }
		  return total;
		}

		/// <summary>
		/// Copy the given file to the dst.
		/// </summary>
		/// <param name="src"> the source </param>
		/// <param name="dst"> the target </param>
		/// <exception cref="IOException"> the copy file failed </exception>
		public static void copy(File src, File dst)
		{
		  copy(src.toPath(), dst.toPath());
		}

		/// <summary>
		/// Copy the given file to the dst.
		/// </summary>
		/// <param name="file"> the source </param>
		/// <param name="targetFile"> the target </param>
		/// <exception cref="IOException"> the copy file failed </exception>
		public static void copy(Path file, Path targetFile)
		{
		  Files.copy(file, targetFile, new CopyOption[] { StandardCopyOption.REPLACE_EXISTING });
		}

		/// <summary>
		/// @j2sIgnore </summary>
		/// <param name="srcDir"> dir </param>
		/// <param name="dstDir"> target lib </param>
		/// <exception cref="IOException"> if copy fails </exception>
		public static void copyDirectory(File srcDir, File dstDir)
		{

		  if (srcDir.isDirectory())
		  {
			// mkdir creates only the last level, so the parent of dstDir has to exist already.
			if (!dstDir.exists())
			{
			  dstDir.mkdir();
			}

			string[] children = srcDir.list();
			foreach (string element in children)
			{
			  copyDirectory(new File(srcDir, element), new File(dstDir, element));
			}
		  }
		  else
		  {
			copy(srcDir, dstDir);

		  }
		  return;
		}

		/// <summary>
		/// @j2sIgnore
		/// </summary>
		public static Iterator fileIterator(File basedir, FileFilter filter, bool collectdir)
		{
		  ArrayList collect = new ArrayList();
		  fileIterator(collect, basedir, filter, collectdir);
		  return collect.iterator();
		}

		public static Iterator fileIterator(File basedir, string[] suffices, bool collectdir)
		{
		  return fileIterator(basedir, new SuffixFilter(suffices, ""), collectdir);
		}

		/// <summary>
		/// Deletes the given directory with all its content. </summary>
		/// <param name="directoryPath"> the directory to remove </param>
		/// <exception cref="IOException"> if a file could not be deleted </exception>
		public static void deleteDir(Path directoryPath)
		{

		  IOException[] thrown = new IOException[1];
		  int[] removalCount = new int[1];
		  int runs = 0;
		  try
		  {
			while (runs < 10)
			{
			  if (Files.notExists(directoryPath, new LinkOption[] { LinkOption.NOFOLLOW_LINKS }))
			  {
				break;
			  }
			  Files.walkFileTree(directoryPath, new DeleteVisitor(removalCount, thrown));
			  // The walk is repeated only while it both removes entries and hits errors. A clean
			  // walk or one that removes nothing ends the loop. At most ten runs are made.
			  if (removalCount[0] == 0)
			  {
				break;
			  }
			  if (thrown[0] == null)
			  {
				break;
			  }
			  // Both counters are reset so the next run's results are judged on their own.
			  removalCount[0] = 0;
			  thrown[0] = null;
			  runs++;
			}
		  }
		  catch (NoSuchFileException e)
		  {
			// ignore no such file
			LogManager.getApplicationLogger().debug(e);
		  }
		  // Only the first error of the last run is rethrown. Errors from earlier runs that a
		  // later run recovered from are discarded.
		  if (thrown[0] != null)
		  {
			throw thrown[0];
		  }
		}

		/// <summary>
		/// Deletes every visited file and directory and collects the first error.
		/// </summary>
		private sealed class DeleteVisitor : SimpleFileVisitor
		{
			private readonly int[] removalCount;
			private readonly IOException[] thrown;

			internal DeleteVisitor(int[] removalCount, IOException[] thrown)
			{
				this.removalCount = removalCount;
				this.thrown = thrown;
			}

			public override FileVisitResult postVisitDirectory(object p, IOException ioe)
			{
			  return this.deleteFile((Path) p);
			}

			public override FileVisitResult visitFile(object p, BasicFileAttributes bfa)
			{
			  return this.deleteFile((Path) p);
			}

			private FileVisitResult deleteFile(Path p)
			{
			  try
			  {
				// Files are deleted in visitFile and directories in postVisitDirectory, after
				// their contents, so a directory is only removed once it has been emptied.
				Files.delete(p);
				removalCount[0]++;
			  }
			  catch (NoSuchFileException)
			  {
			  }
			  catch (IOException e)
			  {
				if (thrown[0] == null)
				{
					thrown[0] = e;
				}
			  }
			  return FileVisitResult.CONTINUE;
			}
		}

		/// <summary>
		/// Read the content a given file </summary>
		/// <param name="file"> the file to read </param>
		/// <returns> the file content </returns>
		/// <exception cref="IOException"> if an I/O error occurs reading from the file or a file cannot be opened </exception>
		public static byte[] readBytes(File file)
		{
		  if (file == null)
		  {
			throw new java.lang.IllegalArgumentException("file is null");
		  }
		  FileInputStream @in = new FileInputStream(file);
		  try
		  {
			return readBytes(@in);
		  }
		  finally
		  {
			close(@in);
		  }
		}

		/// <summary>
		/// Read the content from the given file with the given {@code Charset} </summary>
		/// <param name="file"> the file to read </param>
		/// <param name="charset"> the charset </param>
		/// <returns> the file content </returns>
		/// <exception cref="IOException"> if an I/O error occurs reading from the file or a file cannot be opened </exception>
		public static string readString(File file, Charset charset)
		{
			return java.lang.String.newhelper(readBytes(file), charset);
		}

		/// <summary>
		/// Load a list from a given file
		/// </summary>
		/// <param name="file"> the source file </param>
		/// <returns> a string array with all lines in the file </returns>
		public static string[] loadList(File file)
		{
		  ArrayList lines = new ArrayList();
		  if (file.isFile())
		  {
			FileReader reader = null;
			BufferedReader br = null;
			try
			{
			  reader = new FileReader(file);
			  br = new BufferedReader(reader);
			  // Lines are trimmed and blank lines are skipped. A missing file or a read error
			  // yields the lines collected so far, or an empty array.
			  string line = br.readLine();
			  while (line != null)
			  {
				string trimmed = line.Trim();
				if (trimmed.Length > 0)
				{
					lines.add(trimmed);
				}
				line = br.readLine();
			  }
			}
			catch (FileNotFoundException)
			{
			  // do nothing
			}
			catch (IOException e)
			{
			  string msg = LibBase.getInstance().msg("solrivik.lib.iofailure", new object[] { e.getMessage(), StringFunctions.traceToString(e) });
			  LibBase.getInstance().getLogHandler().debug(msg);
			}
			finally
			{
			  // The BufferedReader is closed before the FileReader it wraps.
			  close(br);
			  close(reader);
			}
		  }
		  string[] outStr = new string[lines.size()];
		  lines.toArray(outStr);
		  return outStr;
		}

		/// <summary>
		/// Save lines them in form of a file </summary>
		/// <param name="file"> the destination file </param>
		/// <param name="lines"> the string that are written </param>
		public static void saveList(File file, string[] lines)
		{
		  FileOutputStream fos = null;
		  PrintStream ps = null;
		  try
		  {
			fos = new FileOutputStream(file);
			ps = new PrintStream(fos);
			foreach (string line in lines)
			{
			  ps.println(line);
			}
		  }
		  catch (FileNotFoundException e)
		  {
			string msg = LibBase.getInstance().msg("solrivik.lib.iofailure", new object[] { e.getMessage(), StringFunctions.traceToString(e) });
			LibBase.getInstance().getLogHandler().debug(msg);
		  }
		  finally
		  {
			// The PrintStream is closed before the stream it wraps, so buffered output is flushed
			// first.
			close(ps);
			close(fos);
		  }
		}

		/// <summary>
		/// @j2sIgnore </summary>
		/// <param name="in"> the stream </param>
		/// <returns> byte array or {@code null} if the stream is {@code null} </returns>
		/// <exception cref="IOException"> if an I/O error occurs reading from the stream </exception>
		public static byte[] readBytes(InputStream @in)
		{
			if (@in == null)
			{
				return null;
			}

			// The stream's available() value is only an initial capacity hint, and the buffer
			// grows as copyData writes into it.
			FastByteArrayOutputStream buffer = new FastByteArrayOutputStream(@in.available());

			copyData(@in, buffer);

			return buffer.toByteArray();
		}

		/// <summary>
		/// Serialize the given error. If it or one of its causes can't be serialized the causes are cut off
		/// or a plain Exception with the same message and stack trace is serialized. </summary>
		/// <param name="th"> the error </param>
		/// <returns> the serialized data </returns>
		public static byte[] serialize(Exception th)
		{
		  try
		  {
			return serializeImpl(th);
		  }
		  catch (IOException)
		  {
			// Each failed attempt drops the deepest cause and retries, so a chain of n causes is
			// tried at most n + 1 times before the fallback.
			if (removeLastCause(th))
			{
				return serialize(th);
			}
			try
			{
				// the original error can't be serialized, so use a plain Exception
				java.lang.Exception exception = new java.lang.Exception(java.lang.Throwable.instancehelper_toString(th));
				java.lang.Throwable.instancehelper_setStackTrace(exception, java.lang.Throwable.instancehelper_getStackTrace(th));
				return serializeImpl(exception);
			}
			catch (Exception ex2)
			{
				java.lang.RuntimeException exc = new java.lang.RuntimeException();
				java.lang.Throwable.instancehelper_initCause(exc, ex2);
				throw exc;
			}
		  }
		}

		/// <summary>
		/// Closes silently a input stream </summary>
		/// <param name="stream"> the stream to close </param>
		public static void close(InputStream stream)
		{
			if (stream != null)
			{
				try
				{
					stream.close();
				}
				catch (IOException e)
				{
					string msg = LibBase.getInstance().msg("solrivik.lib.closefailed", new object[] { e.getMessage(), StringFunctions.traceToString(e) });
					LibBase.getInstance().getLogHandler().debug(msg);
				}
			}
		}

		/// <summary>
		/// Closes silently an output stream </summary>
		/// <param name="stream"> the stream </param>
		public static void close(OutputStream stream)
		{
			if (stream != null)
			{
				try
				{
					stream.close();
				}
				catch (IOException e)
				{
					string msg = LibBase.getInstance().msg("solrivik.lib.closefailed", new object[] { e.getMessage(), StringFunctions.traceToString(e) });
					LibBase.getInstance().getLogHandler().debug(msg);
				}
			}
		}

		/// <summary>
		/// Closes silently a {@code Reader} </summary>
		/// <param name="reader"> the reader </param>
		public static void close(Reader reader)
		{
			if (reader != null)
			{
				try
				{
					reader.close();
				}
				catch (IOException e)
				{
					string msg = LibBase.getInstance().msg("solrivik.lib.closefailed", new object[] { e.getMessage(), StringFunctions.traceToString(e) });
					LibBase.getInstance().getLogHandler().debug(msg);
				}
			}
		}

		/// <summary>
		/// Closes silently a {@code Writer} </summary>
		/// <param name="writer"> the writer </param>
		public static void close(Writer writer)
		{
			if (writer != null)
			{
				try
				{
					writer.close();
				}
				catch (IOException e)
				{
					string msg = LibBase.getInstance().msg("solrivik.lib.closefailed", new object[] { e.getMessage(), StringFunctions.traceToString(e) });
					LibBase.getInstance().getLogHandler().debug(msg);
				}
			}
		}

		/// <summary>
		/// @j2sIgnore </summary>
		/// <param name="basedir"> dir </param>
		/// <param name="suffices"> array with suffix filters </param>
		/// <returns> an iterator of all {@code FileItem}s in the folder </returns>
		public static Iterator fileIterator(File basedir, string[] suffices)
		{
		  return fileIterator(basedir, new SuffixFilter(suffices, ""), false);
		}

		/// <summary>
		/// @j2sIgnore
		/// recursive collection of all files
		/// </summary>
		private static void fileIterator(List collect, File dir, FileFilter filter, bool collectdir)
		{
		  File[] files;
		  if (filter != null)
		  {
			files = dir.listFiles(filter);
		  }
		  else
		  {
			files = dir.listFiles();
		  }
		  if (files != null)
		  {
			foreach (File file in files)
			{
			  if (file.isDirectory())
			  {
				if (collectdir)
				{
					collect.add(file);
				}

				// Subdirectories are descended into only if they pass the filter. With collectdir,
				// a directory is added before its contents.
				fileIterator(collect, file, filter, collectdir);
			  }
			  else
			  {
				collect.add(file);
			  }
			}
		  }
		}

		/// <summary>
		/// Start a recursive run for the given file instance to collect all {@code FileItems}. </summary>
		/// <param name="basedir"> the base directory to scan </param>
		/// <param name="filter"> the file filter </param>
		/// <returns> an iterator with all {@code FileItems} </returns>
		public static Iterator fileIterator(File basedir, FileFilter filter)
		{
		  return fileIterator(basedir, filter, false);
		}

		/// <summary>
		/// @j2sIgnore
		/// </summary>
		private static byte[] serializeImpl(Exception th)
		{
		  FastByteArrayOutputStream outputStream = new FastByteArrayOutputStream();
		  ObjectOutputStream objectOutputStream = new ObjectOutputStream(outputStream);
		  objectOutputStream.writeObject(th);
		  objectOutputStream.close();
		  return outputStream.toByteArray();
		}

		/// <summary>
		/// Cuts off the last cause in the cause chain of the given error.
		/// </summary>
		/// <param name="t"> the error </param>
		/// <returns> true if a cause was removed </returns>
		private static bool removeLastCause(Exception t)
		{

		  try
		  {
			java.lang.reflect.Field cause = ikvm.@internal.ClassLiteral<java.lang.Throwable>.Value.getDeclaredField("cause");
			cause.setAccessible(true);
			while (true)
			{
				// This walks the cause chain down to the element whose own cause is null, then
				// cuts it off its parent.
				Exception potentialCause = java.lang.Throwable.instancehelper_getCause(t);
				if (potentialCause != null)
				{
					if (java.lang.Throwable.instancehelper_getCause(potentialCause) == null)
					{
						// Setting a Throwable's cause field to the Throwable itself is the JDK
						// marker for "no cause set", so getCause on t then returns null.
						cause.set(t, t);
						return true;
					}
					t = potentialCause;
				}
				else
				{
					return false;
				}
			}
		  }
		  catch (Exception)
		  {
			return false;
		  }
		}

		/// <summary>
		/// Parse an IPv4 or IPv6 address into its number parts. </summary>
		/// <param name="str"> the address </param>
		/// <returns> the parts of the address, IPv4 addresses are in the last 4 entries </returns>
		/// <exception cref="java.lang.Exception"> if the address is invalid </exception>
		private static int[] decodeAdress(string str)
		{
		  int[] result = new int[10];
		  try
		  {
			// Anything after the last '%' (an IPv6 zone or scope id) plays no part in the
			// comparison, so it is cut off first.
			int percentIndex = str.LastIndexOf('%');
			if (percentIndex != -1)
			{
			  str = str.Substring(0, percentIndex);
			}
			int slashIndex = str.IndexOf('/');
			if (slashIndex != -1)
			{
			  string suffix = str.Substring(slashIndex + 1);
			  int prefixLength = -1;
			  try
			  {
				prefixLength = java.lang.Integer.parseInt(suffix);
			  }
			  catch (java.lang.NumberFormatException)
			  {
			  }
			  if (prefixLength >= 0 && prefixLength <= 128)
			  {
				str = str.Substring(0, slashIndex);
			  }
			  else
			  {
				str = str.Substring(slashIndex + 1);
			  }
			}

			if (str.IndexOf('.') != -1 && str.IndexOf(':') == -1)
			{
			  StringTokenizer tokenizer = new StringTokenizer(str, ".");
			  int index = 6;
			  while (tokenizer.hasMoreElements())
			  {
				result[index] = java.lang.Integer.parseInt(tokenizer.nextToken());
				index++;
			  }
			}
			else if (str.IndexOf(':') != -1)
			{
			  // After normalizing there are no empty groups left, so each token lands in its own
			  // slot in order. For example "::1" becomes "0:0:0:0:0:0:0:1".
			  str = normalizeIPv6(str);
			  StringTokenizer tokenizer = new StringTokenizer(str, ":");
			  int index = 0;
			  while (tokenizer.hasMoreElements())
			  {
				string token = tokenizer.nextToken();
				if (token.IndexOf('.') != -1)
				{
				  StringTokenizer ipv4Tokenizer = new StringTokenizer(token, ".");
				  while (ipv4Tokenizer.hasMoreElements())
				  {
					result[index] = java.lang.Integer.parseInt(ipv4Tokenizer.nextToken());
					index++;
				  }
				}
				else
				{
				  // IPv6 groups are hexadecimal, while embedded IPv4 parts are decimal.
				  result[index] = java.lang.Integer.parseInt(token, 16);
				  index++;
				}
			  }
			}
			else
			{
			  throw new java.lang.Exception("Address \"" + str + "\" is neither an Internet Protocol version 4 (IPv4) address nor an Internet Protocol version 6 (IPv6) address.");
			}
			return result;
		  }
		  catch (java.lang.NumberFormatException)
		  {
			throw new java.lang.Exception("Address \"" + str + "\" is invalid");
		  }
		  catch (IndexOutOfRangeException)
		  {
			throw new java.lang.Exception("Address \"" + str + "\" is invalid");
		  }
		}

		/// <summary>
		/// Get a {@code URL} of the given {@code File}. In contrast to {@code File.toURI().toURL()} the protocol is on {@code file:///C:} form. </summary>
		/// <param name="file"> the file </param>
		/// <returns> the {@code URL} </returns>
		/// <exception cref="MalformedURLException"> if no {@code URL} protocol could be given for that file </exception>
		public static URL getFileURL(File file)
		{
		  if (file.isAbsolute())
		  {
			return file.toURI().toURL();
		  }

		  string absolutePath = file.getPath().Replace('\\', '/');
		  // A relative path is turned into a URL without being resolved against the working
		  // directory. The URI constructor percent-escapes characters such as spaces in the path.
		  if (!absolutePath.StartsWith("/", StringComparison.Ordinal)) // URI falsh handled this, but toPath then not and toUrl fail then
		  {
			try
			{
			  var uri = new URI(null, null, absolutePath, null);
				return new URL("file", "", uri.getRawPath());
			}
			catch (URISyntaxException)
			{
			  // ignore
			}
		  }
		  return file.toURI().toURL();
		}

		/// <summary>
		/// Converts a given file name from a none URL form to a URL form </summary>
		/// <param name="fileName"> source file name </param>
		/// <returns> URL from the given file name or <code>null</code> </returns>
		/// <exception cref="MalformedURLException"> if no {@code URL} protocol could be given for the file's fileName </exception>
		public static URL getFileURL(string fileName)
		{
		  if (fileName.StartsWith("file:", StringComparison.Ordinal))
		  {
			try
			{
			  return new URL(fileName).toURI().toURL();
			}
			catch (Exception)
			{
			}
			// If the "file:" text could not be parsed as a URL, the scheme is stripped and the
			// rest is treated as a path.
			fileName = fileName.Substring(5);
		  }
		  return getFileURL(new File(fileName));
		}

		/// <summary>
		/// Though the IPv6 resolution provided in JDK >= 17 is backwards compatible with RFC 5952 and RFC 4291, the Strings produced by the IPv64Adress.toString() methods are not. 
		/// We will consider this a bug and normalize the String representation of an IPv6 literal so that it conforms with RFC 5952 and RFC 4291.
		/// </summary>
		/// <param name="addressString"> the IPv6 literal </param>
		/// <returns> normalized String representation of an IPv6 literal. </returns>
		public static string normalizeIPv6(string addressString)
		{
		  // Java's split drops trailing empty strings but keeps leading ones. So "::1" gives ["",
		  // "", "1"]. Index 0 is written as a single "0", and the empty part at index 1 is
		  // expanded into the missing groups.
		  string[] parts = java.lang.String.instancehelper_split(addressString, ":");
		  System.Text.StringBuilder normalizedAddress = new System.Text.StringBuilder();
		  for (int i = 0;i < parts.Length;i++)
		  {
			if (parts[i].Length == 0 && i > 0)
			{
			  // This is the number of zero groups needed to reach eight. For "::1", parts.Length
			  // is 3, so 8 - 2 = 6. With index 0 already emitted as "0", the result is
			  // "0:0:0:0:0:0:0:1".
			  int nullTokenCount = 8 - (parts.Length - 1);
			  string lastToken = parts[parts.Length - 1];
			  if (nullTokenCount > 0 && lastToken != null && lastToken.IndexOf('.') != -1) // IPv4 mapped Addresses have no null Token. E.g. ::ffff:16.84.167.248
			  {
				nullTokenCount--;
			  }
			  for (int c = 0;c < nullTokenCount;c++)
			  {
				if (normalizedAddress.Length > 0)
				{
					normalizedAddress.Append(":");
				}

				normalizedAddress.Append("0");
			  }
			}
			else
			{
			  if (normalizedAddress.Length > 0)
			  {
					normalizedAddress.Append(":");
			  }
			  if (parts[i].Length == 0)
			  {
					normalizedAddress.Append("0");
			  }
			  else
			  {
					normalizedAddress.Append(parts[i]);
			  }
			}
		  }
		  return normalizedAddress.ToString();
		}

		/// <summary>
		/// Check the prefix of the data in a <code>BufferedInputStream</code>.
		/// </summary>
		/// <param name="bis"> the data source </param>
		/// <param name="prefix"> the data prefix to test </param>
		/// <returns> true if the stream starts with the given prefix </returns>
		/// <exception cref="IOException"> if read operations fails </exception>
		public static bool startsWith(FastBufferedInputStream bis, byte[] prefix)
		{
		  // The mark limit equals the prefix length, so reset returns to the first byte after the
		  // read. If the stream holds fewer bytes than the prefix, the unfilled slots stay zero
		  // and take part in the comparison.
		  bis.mark(prefix.Length);
		  byte[] data = new byte[prefix.Length];
		  bis.read(data, 0, prefix.Length);
		  bis.reset();
		  return Arrays.equals(data, prefix);
		}

		/// <summary>
		/// Constructs a new <code>IOFunctions</code>.
		/// </summary>
		private IOFunctions()
		{
		}

		static IOFunctions()
		{
			prefixZip = new byte[] {80, 75};
			prefixError = new byte[] {69, 82, 82, 79, 82};
		}

		/// <summary>
		/// Test a stream if it is compressed with Zip files.
		/// The stream is marked and reset, so after this the stream point to the first byte again.
		/// </summary>
		/// <param name="bis"> the stream that should be analyzed </param>
		/// <returns> true if it should be a zip stream </returns>
		/// <exception cref="IOException"> if reading fails </exception>
		public static bool isZipFile(FastBufferedInputStream bis)
		{
			return startsWith(bis, prefixZip);
		}

		/// <summary>
		/// Test a reader if its data starts like a Zip file.
		/// The reader is marked and reset, so after this the reader point to the first character again.
		/// </summary>
		/// <param name="in"> the reader that should be analyzed </param>
		/// <returns> true if it should be a zip stream </returns>
		/// <exception cref="IOException"> if reading fails </exception>
		public static bool isZipFile(BufferedReader @in)
		{
			if (@in == null)
			{
				return false;
			}
			// Two characters are peeked and then reset, so the reader is left at its start.
			@in.mark(2);
			char[] data = new char[2];
			@in.read(data, 0, data.Length);
			@in.reset();
			return Arrays.equals(data, new char[] {'P', 'K'});
		}

		//
		// @j2sIgnore
		//
		public static bool isDirectory(URL url)
		{
		  if ("file" == url.getProtocol())
		  {
			File file = getFile(url);
			return file.isDirectory();
		  }
		  return false;
		}

		/// <summary>
		/// Get the file content as a byte buffer, download it if it is an external file.
		/// </summary>
		/// <param name="fileURL"> the file </param>
		/// <returns> the file as byte array </returns>
		/// <exception cref="IOException"> if an I/O error occurred while download the file </exception>
		public static byte[] getFileBuffer(URL fileURL)
		{
			URLConnection uRLConnection = fileURL.openConnection();
			if (fileURL.getUserInfo() != null)
			{
				string heading = "Basic " + Base64.getEncoder().encodeToString(System.Text.Encoding.UTF8.GetBytes(fileURL.getUserInfo()));
				uRLConnection.setRequestProperty("Authorization", heading);
			}

			InputStream inputStream = uRLConnection.getInputStream();
			byte[] content = readBytes(inputStream);
			// This close is skipped if readBytes throws.
			inputStream.close();
			return content;
		}

		/// <summary>
		/// @j2sIgnore </summary>
		/// <returns> the file name </returns>
		/// <exception cref="IllegalArgumentException"> if the {@code URL} could not be understood as an existing file on the local
		///                                 filesystem. </exception>
		public static string getFileName(URL fileURL)
		{
			return getFile(fileURL).getPath();
		}

		public static File replaceTempFileWithDirectory(File tempFile)
		{
		  // The temp file's name is reused: the file must be deletable and its path free for
		  // mkdir, or an IOException is thrown.
		  if (!tempFile.delete())
		  {
			throw new IOException("Could not delete temp file: " + tempFile.getAbsolutePath());
		  }
		  if (!tempFile.mkdir())
		  {
			throw new IOException("Could not create temp directory: " + tempFile.getAbsolutePath());
		  }
		  tempFile.deleteOnExit();
		  return tempFile;
		}

		public static InputStream getAsciiStream(string data)
		{
		  byte[] bytes = new byte[data.Length];
		  for (int i = 0; i < bytes.Length; i++)
		  {
			// The cast keeps only the low 8 bits of each char, so text is treated as one byte per
			// character (ISO-8859-1 style). Characters above 255 lose their upper bits.
			bytes[i] = (byte) data[i];
		  }
		  return new FastByteArrayInputStream(bytes);
		}

		/// <summary>
		/// Read the content of the file, every byte is one character. </summary>
		public static string readAsciiString(File file)
		{
			return readString(file, StandardCharsets.ISO_8859_1);
		}

		public static string readString(InputStream @in, Charset charset)
		{
			return java.lang.String.newhelper(readBytes(@in), charset);
		}

		/// <summary>
		/// Returns -1, 0 or 1 by comparing the decoded slots from left to right. An IPv4 address
		/// has zeros in slots 0 to 5, so it sorts before any IPv6 address that has a non-zero value
		/// there. The method throws on null or empty input and on addresses that cannot be decoded.
		/// </summary>
		public static int compareIPAdress(string address1, string address2)
		{
		  if (address1 == null || address2 == null || address1.Length == 0 || address2.Length == 0)
		  {
			throw new java.lang.Exception("comparing address \"" + address1 + "\" with \"" + address2 + "\" is not possible");
		  }
		  int[] a1 = decodeAdress(address1);
		  int[] a2 = decodeAdress(address2);
		  for (int i = 0;i < a2.Length;i++)
		  {
			if (a1[i] < a2[i])
			{
				return -1;
			}

			if (a1[i] > a2[i])
			{
				return 1;
			}
		  }
		  return 0;
		}

		/// <summary>
		/// @j2sIgnore </summary>
		/// <param name="srcDir"> dir </param>
		/// <param name="targetDir"> target </param>
		/// <exception cref="IOException"> if copy fails </exception>
		public static void copyDirectory(Path srcDir, Path targetDir)
		{
		  if (Files.isDirectory(srcDir, new LinkOption[0]))
		  {
			Files.createDirectories(targetDir, new FileAttribute[0]);
		  }
		  Files.walkFileTree(srcDir, new CopyVisitor(targetDir, srcDir));
		}

		/// <summary>
		/// Similar to <seealso cref="URL.openStream()"/> but follows redirects, for example from http to https.
		/// </summary>
		/// <param name="url"> The URL of the resource that should be loaded</param>
		/// <param name="timeout"> Sets a specified timeout value, in milliseconds, to be used for establishing a connection to a resource as well as reading after connecting </param>
		/// <returns> InputStream of the resource url
		/// </returns>
		/// <exception cref="IOException"> if an I/O exception occurs or the resource was not found </exception>
		public static InputStream openStreamSupportingRedirect(URL url, int timeout)
		{

		  HttpURLConnection urlConnection = (HttpURLConnection) url.openConnection();
		  // Redirection on the web is necessary (e.g. from Http to https)
		  // Java does not redirect automatically: https://docs.oracle.com/javase/8/docs/api/java/net/HttpURLConnection.html#getInstanceFollowRedirects--
		  int redirectCount = 0;
		  do
		  {
			urlConnection.setConnectTimeout(timeout);
			urlConnection.setReadTimeout(timeout);
			// Built-in following handles redirects within the same protocol. The loop above
			// handles the rest, such as from http to https.
			urlConnection.setInstanceFollowRedirects(true);
			urlConnection.connect();
			int statusCode = urlConnection.getResponseCode();

			// This follows 3xx responses except 304, up to five times, each time opening a new
			// connection to the Location header. After the fifth redirect the last response is
			// returned as it is. Exactly 300 is not followed.
			if (statusCode > 300 && statusCode < 400 && statusCode != HttpURLConnection.HTTP_NOT_MODIFIED && redirectCount < 5)
			{
				string newUrl = urlConnection.getHeaderField("Location");
				urlConnection = (HttpURLConnection) (new URL(newUrl)).openConnection();
				redirectCount++;
				continue;
			}
			break;
		  } while (true);
		  return urlConnection.getInputStream();
		}

		/// <summary>
		/// Copies every visited directory and file into the target directory.
		/// </summary>
		private sealed class CopyVisitor : java.lang.Object, FileVisitor
		{
			private readonly Path targetDir;
			private readonly Path sourceDir;

			internal CopyVisitor(Path targetDir, Path sourceDir)
			{
				this.targetDir = targetDir;
				this.sourceDir = sourceDir;
			}

			public FileVisitResult preVisitDirectory(object obj, BasicFileAttributes bfa)
			{
				Path dir = (Path) obj;
				CopyOption[] options = new CopyOption[0];
				// Each source path is mapped to the same relative position under targetDir.
				Path newdir = targetDir.resolve(sourceDir.relativize(dir));
				try
				{
				  // Copying a directory creates only an empty directory. A target that already
				  // exists, such as the root created in copyDirectory, is reused.
				  Files.copy(dir, newdir, options);
				}
				catch (FileAlreadyExistsException)
				{
				  // ignore
				}
				return FileVisitResult.CONTINUE;
			}

			public FileVisitResult visitFile(object obj, BasicFileAttributes bfa)
			{
				Path file = (Path) obj;
				// Existing target files are overwritten. Any unreadable entry aborts the whole
				// copy through visitFileFailed.
				Files.copy(file, targetDir.resolve(sourceDir.relativize(file)), new CopyOption[] { StandardCopyOption.REPLACE_EXISTING });
				return FileVisitResult.CONTINUE;
			}

			public FileVisitResult visitFileFailed(object obj, IOException ioe)
			{
				throw ioe;
			}

			public FileVisitResult postVisitDirectory(object obj, IOException ioe)
			{
				return FileVisitResult.CONTINUE;
			}
		}
	}
}
