/*
 * Saves a report engine as a zip package or as an unpacked directory, always building the content
 * first in a per-engine scratch folder under the system temp directory. GetTempDir caches that
 * folder in a static table keyed by the engine's identity hash, so every writer method called for
 * the same engine adds files to the same tree. The export entry points write content.xml,
 * meta.xml, metaproperties.xml, the mimetype file and the manifest, then zip or copy the tree.
 * Their finally blocks drop the cache entry and delete the folder, so the next call for that
 * engine starts with a fresh folder.
 */
using IKVM.Attributes;

namespace cytanor.report.parser
{
	public class ReportPackageWriter : java.lang.Object, IOpenDocumentFilters
	{
		/// <summary>
		/// Sorts a file named "mimetype" ahead of its siblings; any other pair compares equal, and
		/// Arrays.sort on objects is stable, so those keep the order listFiles gave them.
		/// </summary>
		internal sealed class MimetypeFirstComparer : java.lang.Object, java.util.Comparator
		{
			internal MimetypeFirstComparer()
			{
			}

			/// <summary>
			/// Returns -1 when f1 is the mimetype file, 1 when only f2 is, and 0 otherwise; if both
			/// are named mimetype, f1's check wins and -1 is returned.
			/// </summary>
			public int CompareFiles(java.io.File f1, java.io.File f2)
			{
				if (java.lang.String.instancehelper_equals("mimetype", f1.getName()))
				{
					return -1;
				}
				if (java.lang.String.instancehelper_equals("mimetype", f2.getName()))
				{
					return 1;
				}
				return 0;
			}

			public int compare(object obj1, object obj2)
			{
				return CompareFiles((java.io.File)obj1, (java.io.File)obj2);
			}

			/// <summary>
			/// This method and the ones below forward to the Comparator interface's default
			/// implementations.
			/// </summary>
			public java.util.Comparator thenComparing(java.util.Comparator other)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, other);
			}

			public java.util.Comparator reversed()
			{
				return java.util.Comparator.__DefaultMethods.reversed(this);
			}

			public java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			public java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}

			bool java.util.Comparator.equals(object obj)
			{
				return equals(obj);
			}
		}

		/// <summary>
		/// Maps the Integer identity hash of an engine to its scratch directory; entries are added
		/// by GetTempDir and removed only in the finally blocks of WritePackage, ExportToDirectory
		/// and CreateSubArchive.
		/// </summary>
		private static java.util.Hashtable tempDirectories;

		static ReportPackageWriter()
		{
			tempDirectories = new java.util.Hashtable();
		}

		internal ReportPackageWriter()
		{
		}

		public static void InitializeStatics()
		{
		}

		[Throws(new string[] { "cytanor.report.ReportException", "java.io.IOException" })]
		public static void SaveToFile(Engine e, java.io.File f)
		{
			// Stays true unless WritePackage returns normally, so that any exception makes the
			// finally block remove the partly written file.
			bool failed = true;
			java.io.FileOutputStream stream = new java.io.FileOutputStream(f);
			try
			{
				WritePackage(e, stream, f.toURI().toURL());
				failed = false;
			}
			finally
			{
				// The stream is closed before the delete so the file handle is released first.
				stream.close();
				if (failed && f.exists())
				{
					f.delete();
				}
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException", "java.io.IOException" })]
		public static void WritePackage(Engine e, java.io.OutputStream os, java.net.URL url)
		{
			java.io.File tempDir = null;
			try
			{
				// Creates or reuses the scratch folder; pictures, translations or options written
				// earlier for this engine are already in it and end up in the package.
				tempDir = GetTempDir(e);
				MarkupData(e);
				WriteMimetype(e, "application/crystalclear.report");
				// The manifest lists what is on disk at this moment, so every file it should name
				// must be written before this call; the thumbnail written next is not listed.
				WriteManifest(e);
				WriteThumbnail(e, e.getSummaryInfo().getThumbnailData());
				// The ZipOutputStream is closed at the end of CompressFolder, which also closes
				// os.
				CompressFolder(tempDir, os);
				// Reached only after the archive has been written without an exception.
				e.relocateFile(url);
			}
			catch (java.io.IOException ex)
			{
				BaseUtils.printStackTrace(ex);
				throw;
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
				throw;
			}
			finally
			{
				// Clearing the cache entry and deleting the folder happens on success and failure
				// alike.
				tempDirectories.remove(java.lang.Integer.valueOf(java.lang.System.identityHashCode(e)));
				cytanor.lib.util.IOFunctions.deleteDir(tempDir);
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException", "java.io.IOException" })]
		public static void ExportToDirectory(Engine e, java.io.File f)
		{
			java.io.File tempDir = null;
			try
			{
				tempDir = GetTempDir(e);
				MarkupData(e);
				WriteMimetype(e, "application/crystalclear.report");
				WriteManifest(e);
				WriteThumbnail(e, e.getSummaryInfo().getThumbnailData());
				// An existing target is pruned first: Paths records the folder names that exist in
				// the scratch tree, and DeleteCruft removes matching files and any folder not in
				// that set before the copy.
				if (f.exists())
				{
					java.util.Set directories = Paths("", tempDir, new java.util.HashSet());
					DeleteCruft(f, "", directories);
				}
				cytanor.lib.util.IOFunctions.copyDirectory(tempDir, f);
			}
			catch (java.io.IOException ex)
			{
				BaseUtils.printStackTrace(ex);
				throw;
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
				throw;
			}
			finally
			{
				tempDirectories.remove(java.lang.Integer.valueOf(java.lang.System.identityHashCode(e)));
				cytanor.lib.util.IOFunctions.deleteDir(tempDir);
			}
		}

		[Throws(new string[] { "java.io.IOException" })]
		public static void WriteTranslation(Engine e, string str, byte[] barr)
		{
			// Stores the bytes as Resources/translation<str>.properties; for str "_de" the file is
			// translation_de.properties. mkdir simply returns false when Resources already exists.
			java.io.File resources = new java.io.File(GetTempDir(e), "Resources");
			resources.mkdir();
			java.io.File translation = new java.io.File(resources, "translation" + str + ".properties");
			java.io.FileOutputStream stream = new java.io.FileOutputStream(translation);
			stream.write(barr);
			stream.close();
		}

		[Throws(new string[] { "java.io.IOException" })]
		public static void WriteOptions(Engine e, byte[] barr)
		{
			java.io.File resources = new java.io.File(GetTempDir(e), "Resources");
			resources.mkdir();
			java.io.File options = new java.io.File(resources, "options.xml");
			java.io.FileOutputStream stream = new java.io.FileOutputStream(options);
			stream.write(barr);
			stream.close();
		}

		[Throws(new string[] { "java.io.IOException", "cytanor.report.ReportException" })]
		public static void WriteSubPicture(Engine e, int i, string str, java.io.InputStream @is)
		{
			// Sub-report pictures go into the parent engine's scratch folder under
			// Sub_<i>/Pictures, so they are packaged with the parent.
			java.io.File subDir = new java.io.File(GetTempDir(e.getParent()), "Sub_" + i);
			subDir.mkdir();
			java.io.File pictures = new java.io.File(subDir, "Pictures");
			pictures.mkdir();
			java.io.File picture = new java.io.File(pictures, str);
			// CopyStream closes both the input stream and the new file stream.
			CopyStream(@is, new java.io.FileOutputStream(picture));
		}

		[Throws(new string[] { "java.io.IOException" })]
		public static void WritePicture(Engine e, string str, java.io.InputStream @is)
		{
			java.io.File pictures = new java.io.File(GetTempDir(e), "Pictures");
			pictures.mkdir();
			java.io.File picture = new java.io.File(pictures, str);
			CopyStream(@is, new java.io.FileOutputStream(picture));
		}

		[Throws(new string[] { "java.io.IOException", "cytanor.report.ReportException" })]
		public static bool HasSubPicture(Engine e, int i, string str)
		{
			// Checks the same Sub_<i>/Pictures path WriteSubPicture uses; calling GetTempDir here
			// creates the parent's scratch folder if none is cached yet.
			java.io.File subDir = new java.io.File(GetTempDir(e.getParent()), "Sub_" + i);
			java.io.File pictures = new java.io.File(subDir, "Pictures");
			java.io.File picture = new java.io.File(pictures, str);
			return picture.exists();
		}

		[Throws(new string[] { "java.io.IOException" })]
		public static bool HasPicture(Engine e, string str)
		{
			java.io.File pictures = new java.io.File(GetTempDir(e), "Pictures");
			java.io.File picture = new java.io.File(pictures, str);
			return picture.exists();
		}

		[Throws(new string[] { "cytanor.report.ReportException", "java.io.IOException" })]
		public static void CreateSubArchive(Engine e, int i)
		{
			// The archive path is tmpdir/sub_<identity hash of e>; deleteOnExit removes it when
			// the JVM exits.
			java.io.File archive = GetEngineTempFile(e);
			archive.deleteOnExit();
			Engine parent = e.getParent();
			java.io.File tempDir = null;
			try
			{
				tempDir = GetTempDir(parent);
				WriteSubContent(e, i);
				// The whole parent scratch folder is zipped, not only Sub_<i>, so anything already
				// written there for the parent is in the archive too.
				CompressFolder(tempDir, new java.io.FileOutputStream(archive));
			}
			catch (java.io.IOException ex)
			{
				BaseUtils.printStackTrace(ex);
				throw;
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
				throw;
			}
			finally
			{
				// Clears the parent's cache entry and folder, so files written for the parent
				// before this call are gone afterwards.
				tempDirectories.remove(java.lang.Integer.valueOf(java.lang.System.identityHashCode(parent)));
				cytanor.lib.util.IOFunctions.deleteDir(tempDir);
			}
		}

		/// <summary>
		/// Only builds the path tmpdir/sub_&lt;i&gt;; nothing is created on disk.
		/// </summary>
		public static java.io.File GetSubDirectory(int i)
		{
			string property = java.lang.System.getProperty("java.io.tmpdir");
			return new java.io.File(new java.io.File(property), "sub_" + i);
		}

		private static string BuildManifestFile(string fileType, string name)
		{
			return "<file-entry media-type=\"" + fileType + "\" full-path=\"" + name + "\"/>";
		}

		[Throws(new string[] { "java.io.IOException" })]
		private static void WriteMimetype(Engine e, string str)
		{
			java.io.File mimetype = new java.io.File(GetTempDir(e), "mimetype");
			java.io.PrintWriter writer = BufferedStream(mimetype);
			writer.print(str);
			writer.close();
		}

		[Throws(new string[] { "java.io.IOException" })]
		public static void WriteThumbnail(Engine e, byte[] barr)
		{
			// A null thumbnail writes nothing and creates no Thumbnails folder.
			if (barr != null)
			{
				java.io.File thumbnails = new java.io.File(GetTempDir(e), "Thumbnails");
				thumbnails.mkdir();
				java.io.File thumbnail = new java.io.File(thumbnails, "thumbnail.png");
				java.io.FileOutputStream stream = new java.io.FileOutputStream(thumbnail);
				stream.write(barr);
				stream.close();
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		internal static void WriteMetaXml(SummaryInfo si, java.io.PrintWriter pw)
		{
			javax.xml.parsers.DocumentBuilder builder;
			try
			{
				// If no parser can be configured, the error is printed and the method returns
				// without writing to or closing pw.
				builder = cytanor.classloader.LoaderUtils.newDocumentBuilderFactory().newDocumentBuilder();
			}
			catch (javax.xml.parsers.ParserConfigurationException ex)
			{
				BaseUtils.printStackTrace(ex);
				return;
			}
			org.w3c.dom.Document document = builder.newDocument();
			org.w3c.dom.Element meta = document.createElement("Meta");
			document.appendChild(meta);
			meta.setAttribute("xmlns", "http://www.reportsuite.example:meta:1.0");
			string author = si.getAuthor();
			if (author != null)
			{
				meta.appendChild(CreateBasicXmlNode(document, "Author", author));
			}
			string keywords = si.getKeywords();
			if (keywords != null)
			{
				// StringTokenizer skips empty tokens, so "a, b,,c " yields the Keyword elements a,
				// b and c.
				java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(keywords, ",");
				while (tokenizer.hasMoreTokens())
				{
					meta.appendChild(CreateBasicXmlNode(document, "Keyword", java.lang.String.instancehelper_trim(tokenizer.nextToken())));
				}
			}
			string comments = si.getComments();
			if (comments != null)
			{
				meta.appendChild(CreateBasicXmlNode(document, "Comments", comments));
			}
			string reportTitle = si.getReportTitle();
			if (reportTitle != null)
			{
				meta.appendChild(CreateBasicXmlNode(document, "Title", reportTitle));
			}
			string subject = si.getSubject();
			if (subject != null)
			{
				meta.appendChild(CreateBasicXmlNode(document, "Subject", subject));
			}
			string template = si.getTemplate();
			if (template != null)
			{
				meta.appendChild(CreateBasicXmlNode(document, "Template", template));
			}
			// Formats with a 12-hour clock and an AM/PM marker in US locale, for example
			// 2010-03-05 02:07:09 PM.
			java.text.DateFormat dateFormat = new java.text.SimpleDateFormat("yyyy-MM-dd hh:mm:ss a", java.util.Locale.US);
			java.util.Date created = si.getCreated();
			if (created != null)
			{
				string text = dateFormat.format(created);
				meta.appendChild(CreateBasicXmlNode(document, "Created", text));
			}
			java.util.Date date = new java.util.Date();
			// The save time is also written back to the SummaryInfo, so every call updates its
			// LastSaved value.
			si.setLastSaved(date);
			string lastSaved = dateFormat.format(date);
			meta.appendChild(CreateBasicXmlNode(document, "LastSaved", lastSaved));
			javax.xml.transform.TransformerFactory factory = javax.xml.transform.TransformerFactory.newInstance();
			try
			{
				javax.xml.transform.Transformer transformer = factory.newTransformer();
				java.io.ByteArrayOutputStream buffer = new java.io.ByteArrayOutputStream();
				// Serialises into a UTF-8 buffer, which is then decoded and passed to pw as a
				// string.
				cytanor.lib.io.UTF8StreamWriter writer = new cytanor.lib.io.UTF8StreamWriter(buffer);
				javax.xml.transform.dom.DOMSource source = new javax.xml.transform.dom.DOMSource(document);
				javax.xml.transform.stream.StreamResult result = new javax.xml.transform.stream.StreamResult(writer);
				transformer.transform(source, result);
				string xml = buffer.toString("UTF8");
				pw.write(xml);
			}
			catch (javax.xml.transform.TransformerConfigurationException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			catch (javax.xml.transform.TransformerException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			catch (java.io.UnsupportedEncodingException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			pw.flush();
			// pw is closed here, so callers must not write to it after this call.
			pw.close();
		}

		[Throws(new string[] { "java.io.IOException" })]
		private static void CompressFolder(java.io.File f, java.io.OutputStream os)
		{
			java.util.zip.ZipOutputStream zip = new java.util.zip.ZipOutputStream(os);
			java.io.File[] files = f.listFiles();
			// Puts the mimetype file first among the top-level files so it becomes the first zip
			// entry.
			java.util.Arrays.sort(files, new MimetypeFirstComparer());
			for (int i = 0; i < files.Length; i++)
			{
				CompressRecursive(files[i], zip, "");
			}
			zip.close();
		}

		/// <summary>
		/// Appends manifest lines depth-first, with str being the folder path accumulated so far,
		/// for example "Sub_1/".
		/// </summary>
		private static void CollectManifestEntries(java.io.File f, string str, java.util.ArrayList entries)
		{
			string directoryType = "";
			if (f.isDirectory())
			{
				string path = str + f.getName() + "/";
				// Folders get an entry with an empty media type and a path ending in "/".
				entries.add(BuildManifestFile(directoryType, path));
				java.io.File[] files = f.listFiles();
				for (int i = 0; i < files.Length; i++)
				{
					CollectManifestEntries(files[i], path, entries);
				}
			}
			else
			{
				string name = f.getName();
				if (name == "mimetype")
				{
					// The mimetype file is not listed under its own name; instead a root "/" entry
					// with the package media type is inserted at the front of the list.
					entries.add(0, BuildManifestFile("application/crystalclear.report", "/"));
					return;
				}
				string fileType;
				if (name.EndsWith(".xml", System.StringComparison.Ordinal))
				{
					fileType = "text/xml";
				}
				else
				{
					// The extension is taken after the last dot and is case-sensitive: "logo.PNG"
					// gives image/PNG, and a name with no dot, such as "data", gives image/data.
					string extension = name.Substring(name.LastIndexOf('.') + 1);
					if (extension == "jpg" || extension == "jpe")
					{
						extension = "jpeg";
					}
					fileType = "image/" + extension;
				}
				entries.add(BuildManifestFile(fileType, str + name));
			}
		}

		/// <summary>
		/// Recurses through the target directory; str is the relative name of the current folder,
		/// built the same way Paths builds the names it collected, so the two can be compared.
		/// </summary>
		private static void DeleteCruft(java.io.File f, string str, java.util.Set directories)
		{
			// Only entries accepted by PackageFilter are considered; everything else in the target
			// is left alone.
			java.io.File[] files = f.listFiles(IOpenDocumentFilters.PackageFilter);
			if (files != null)
			{
				for (int i = 0; i < files.Length; i++)
				{
					java.io.File file = files[i];
					if (file.isDirectory())
					{
						string path = str.Length != 0 ? "/" + file.getName() : file.getName();
						if (!directories.contains(path))
						{
							cytanor.lib.util.IOFunctions.deleteDir(file);
						}
						else
						{
							DeleteCruft(file, path, directories);
						}
					}
					else
					{
						// Matching files are always deleted, since copyDirectory writes the
						// current ones afterwards.
						file.delete();
					}
				}
			}
		}

		[Throws(new string[] { "java.io.IOException" })]
		private static void CompressRecursive(java.io.File f, java.util.zip.ZipOutputStream zos, string str)
		{
			// Folders get no zip entry of their own; only files are added, under their relative
			// path, so an empty folder does not appear in the archive.
			if (f.isDirectory())
			{
				java.io.File[] files = f.listFiles();
				string name = f.getName();
				string path = str + name + "/";
				for (int i = 0; i < files.Length; i++)
				{
					CompressRecursive(files[i], zos, path);
				}
				return;
			}
			byte[] buffer = new byte[2048];
			string fileName = f.getName();
			java.io.FileInputStream input = new java.io.FileInputStream(f);
			java.util.zip.ZipEntry entry = new java.util.zip.ZipEntry(str + fileName);
			// ZipOutputStream requires size, compressed size and CRC to be set before putNextEntry
			// for an entry with method 0 (STORED), which is how the mimetype entry is kept
			// uncompressed.
			if (java.lang.String.instancehelper_equals("mimetype", entry.getName()))
			{
				entry.setMethod(0);
				entry.setCompressedSize(f.length());
				entry.setSize(f.length());
				java.util.zip.CRC32 crc = new java.util.zip.CRC32();
				crc.update(java.lang.String.instancehelper_getBytes("application/crystalclear.report"));
				entry.setCrc(crc.getValue());
			}
			zos.putNextEntry(entry);
			int count;
			// read returns -1 at end of stream, which ends the loop.
			while ((count = input.read(buffer)) > 0)
			{
				zos.write(buffer, 0, count);
			}
			zos.closeEntry();
			input.close();
		}

		[Throws(new string[] { "java.io.IOException" })]
		public static void CopyStream(java.io.InputStream @is, java.io.OutputStream os)
		{
			byte[] buffer = new byte[2048];
			int count;
			// Copies until read returns -1, then closes both streams, so callers must not reuse
			// them.
			while ((count = @is.read(buffer)) >= 0)
			{
				os.write(buffer, 0, count);
			}
			@is.close();
			os.close();
		}

		private static void SaveLvl(java.io.PrintWriter pw, string str, int i)
		{
			// Indents with two spaces per level; level 2 prints four spaces before str.
			for (int j = 0; j < i; j++)
			{
				pw.print("  ");
			}
			pw.print(str);
		}

		/// <summary>
		/// Collects folder names depth-first into directories and returns that same set: a
		/// top-level folder is added by its bare name, a nested one as "/" plus its name, so
		/// Pictures and Sub_1/Pictures give {"Pictures", "Sub_1", "/Pictures"}.
		/// </summary>
		private static java.util.Set Paths(string str, java.io.File f, java.util.Set directories)
		{
			java.io.File[] files = f.listFiles();
			if (files != null)
			{
				for (int i = 0; i < files.Length; i++)
				{
					java.io.File file = files[i];
					if (file.isDirectory())
					{
						string path = str.Length != 0 ? "/" + file.getName() : file.getName();
						directories.add(path);
						Paths(path, file, directories);
					}
				}
			}
			return directories;
		}

		private static org.w3c.dom.Element CreateBasicXmlNode(org.w3c.dom.Document d, string str1, string str2)
		{
			org.w3c.dom.Element element = d.createElement(str1);
			element.setTextContent(str2);
			return element;
		}

		/// <summary>
		/// Throws NullPointerException on null; otherwise maps the object's identity hash to a path
		/// through GetSubDirectory.
		/// </summary>
		public static java.io.File GetEngineTempFile(object obj)
		{
			if (obj == null)
			{
				throw new java.lang.NullPointerException();
			}
			return GetSubDirectory(java.lang.System.identityHashCode(obj));
		}

		[Throws(new string[] { "java.io.IOException", "cytanor.report.ReportException" })]
		private static void SubFormatsMetapropertiesData(Engine e, int i)
		{
			java.io.File subDir = new java.io.File(GetTempDir(e.getParent()), "Sub_" + i);
			subDir.mkdir();
			java.io.File file = new java.io.File(subDir, "metaproperties.xml");
			java.io.FileOutputStream stream = new java.io.FileOutputStream(file);
			// storeToXML writes the filtered properties with the given text as the comment in the
			// XML.
			Filter(e.getMetaProperties()).storeToXML(stream, "Meta properties which are accessible via Engine.getMetaProperties()");
			stream.close();
		}

		private static void SaveLvlR(java.io.PrintWriter pw, string str, int i)
		{
			SaveLvl(pw, str, i);
			pw.println();
		}

		[Throws(new string[] { "cytanor.report.ReportException", "java.io.IOException" })]
		public static void WriteSubContent(Engine e, int i)
		{
			// Creates Sub_<i>/content.xml in the parent's scratch folder; the engine's own report
			// XML is then written into it.
			java.io.PrintWriter writer = writeContent(e.getParent(), i);
			XmlHelper.WriteReport(writer, e);
			WriteSubMeta(e, i);
			SubFormatsMetapropertiesData(e, i);
		}

		[Throws(new string[] { "java.io.IOException", "cytanor.report.ReportException" })]
		private static void WriteSubMeta(Engine e, int i)
		{
			java.io.File subDir = new java.io.File(GetTempDir(e.getParent()), "Sub_" + i);
			subDir.mkdir();
			java.io.File file = new java.io.File(subDir, "meta.xml");
			java.io.PrintWriter writer = BufferedStream(file);
			WriteMetaXml(e.getSummaryInfo(), writer);
		}

		[Throws(new string[] { "java.io.IOException" })]
		private static java.io.PrintWriter writeContent(Engine e, int i)
		{
			java.io.File subDir = new java.io.File(GetTempDir(e), "Sub_" + i);
			subDir.mkdir();
			java.io.File file = new java.io.File(subDir, "content.xml");
			return BufferedStream(file);
		}

		[Throws(new string[] { "java.io.IOException" })]
		private static java.io.PrintWriter BufferedStream(java.io.File f)
		{
			// Output is buffered and UTF-8 encoded; nothing is guaranteed on disk until the
			// returned writer is flushed or closed.
			java.io.BufferedOutputStream @out = new java.io.BufferedOutputStream(new java.io.FileOutputStream(f));
			return new java.io.PrintWriter(new cytanor.lib.io.UTF8StreamWriter(@out));
		}

		/// <summary>
		/// Copies only entries whose key and value are both strings; a GenericBreakPointProvider
		/// value is stored as JSON under the fixed key BreakPointData, so with several such entries
		/// the last one iterated wins, and all other values are dropped.
		/// </summary>
		private static java.util.Properties Filter(java.util.Properties properties)
		{
			java.util.Properties result = new java.util.Properties();
			java.util.Iterator iterator = properties.entrySet().iterator();
			while (iterator.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
				object key = entry.getKey();
				object value = entry.getValue();
				if (key is string && value is string)
				{
					result.put(key, value);
				}
				if (key is string && value is cytanor.report.formula.debug.GenericBreakPointProvider)
				{
					result.put("BreakPointData", ((cytanor.report.formula.debug.GenericBreakPointProvider)value).toJson());
				}
			}
			return result;
		}

		[Throws(new string[] { "java.io.IOException" })]
		private static void MetapropertiesData(Engine e)
		{
			java.io.FileOutputStream stream = new java.io.FileOutputStream(new java.io.File(GetTempDir(e), "metaproperties.xml"));
			Filter(e.getMetaProperties()).storeToXML(stream, "Meta properties which are accessible via Engine.getMetaProperties()");
			stream.close();
		}

		[Throws(new string[] { "java.io.IOException" })]
		private static void WriteManifest(Engine e)
		{
			java.io.File tempDir = GetTempDir(e);
			java.util.ArrayList entries = new java.util.ArrayList();
			// The listing is taken before META-INF is created, so on a fresh scratch folder the
			// manifest does not list itself.
			java.io.File[] files = tempDir.listFiles();
			for (int i = 0; i < files.Length; i++)
			{
				CollectManifestEntries(files[i], "", entries);
			}
			java.io.File metaInf = new java.io.File(tempDir, "META-INF");
			metaInf.mkdir();
			java.io.File manifest = new java.io.File(metaInf, "manifest.xml");
			java.io.PrintWriter writer = BufferedStream(manifest);
			// The XML declaration and opening tag are printed at level 0, the post-increment moves
			// the entries to level 1, and the pre-decrement puts the closing tag back at level 0
			// with no trailing newline.
			int level = 0;
			SaveLvlR(writer, "<?xml version=\"1.0\" encoding=\"utf-8\"?>", level);
			SaveLvlR(writer, "<manifest xmlns=\"http://www.reportsuite.example:manifest:1.0\">", level++);
			java.util.Iterator iterator = entries.iterator();
			while (iterator.hasNext())
			{
				string entry = (string)iterator.next();
				SaveLvlR(writer, entry, level);
			}
			SaveLvl(writer, "</manifest>", --level);
			writer.flush();
			writer.close();
		}

		[Throws(new string[] { "cytanor.report.ReportException", "java.io.IOException" })]
		private static void MarkupData(Engine e)
		{
			// Writes content.xml, then meta.xml, then metaproperties.xml, all in the engine's
			// scratch folder.
			java.io.PrintWriter writer = CreateContentWriter(e);
			XmlHelper.WriteReport(writer, e);
			GenerateMetaFile(e);
			MetapropertiesData(e);
		}

		[Throws(new string[] { "java.io.IOException", "cytanor.report.ReportException" })]
		private static void GenerateMetaFile(Engine e)
		{
			java.io.File file = new java.io.File(GetTempDir(e), "meta.xml");
			java.io.PrintWriter writer = BufferedStream(file);
			WriteMetaXml(e.getSummaryInfo(), writer);
		}

		[Throws(new string[] { "java.io.IOException" })]
		private static java.io.PrintWriter CreateContentWriter(Engine e)
		{
			java.io.File file = new java.io.File(GetTempDir(e), "content.xml");
			return BufferedStream(file);
		}

		[Throws(new string[] { "java.io.IOException" })]
		private static java.io.File GetTempDir(Engine e)
		{
			// Identity hashes are not unique, so two live engines with the same hash would share
			// one cache entry and folder.
			java.lang.Integer key = java.lang.Integer.valueOf(java.lang.System.identityHashCode(e));
			java.io.File dir = (java.io.File)tempDirectories.get(key);
			if (dir == null)
			{
				string property = java.lang.System.getProperty("java.io.tmpdir");
				dir = new java.io.File(new java.io.File(property), "rep_" + key);
				int num = 1;
				// Avoids reusing a folder left on disk: if rep_12345 exists the next name tried is
				// rep_12345_1, then rep_12345_2, and so on until a free name is found.
				while (dir.exists())
				{
					java.io.File tmp = new java.io.File(property);
					dir = new java.io.File(tmp, "rep_" + key + "_" + num++);
				}
				dir.mkdir();
				// Cached so that later calls for the same engine return this folder until an
				// export method removes the entry.
				tempDirectories.put(key, dir);
			}
			return dir;
		}

		/// <summary>
		/// Wraps str in angle brackets; "Meta" becomes "&lt;Meta&gt;".
		/// </summary>
		public static string WrapTag(string str)
		{
			return "<" + str + ">";
		}
	}
}
