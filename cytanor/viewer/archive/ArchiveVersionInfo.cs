using java.io;

namespace cytanor.viewer.archive
{
	/// <summary>
	/// Saving and opening .jra archives: a holds a report's pages, group tree and fonts in a zip
	/// (ArchiveRenderData); glw writes the same archive as the entry "data.jra" of an outer zip (the
	/// ".jar" form, which bundled a viewer with the data); h opens either form.
	/// </summary>
	public sealed class ArchiveVersionInfo : java.lang.Object
	{
		private ArchiveVersionInfo()
		{
		}

		/// <summary>
		/// The version written into the archive's info section: the viewer's version
		/// (SwingReportViewer.VERSION_MAJOR 19, VERSION_MINOR 2).
		/// </summary>
		public static string VD()
		{
			return "19.2";
		}

		/// <summary>Writes the report of the source as a .jra archive.</summary>
		public static void a(OutputStream os, RenderData rd)
		{
			ArchiveRenderData.WriteArchive(os, new ArchiveRenderData(rd));
		}

		/// <summary>Writes the archive as the "data.jra" entry of an outer zip.</summary>
		public static void glw(OutputStream os, RenderData rd)
		{
			java.util.zip.ZipOutputStream zip = new java.util.zip.ZipOutputStream(os);
			zip.putNextEntry(new java.util.zip.ZipEntry("data.jra"));
			ByteArrayOutputStream archive = new ByteArrayOutputStream();
			a(archive, rd);
			archive.writeTo(zip);
			zip.closeEntry();
			zip.finish();
		}

		/// <summary>Opens an archive written by a or glw.</summary>
		public static RenderData h(InputStream @is)
		{
			return ArchiveRenderData.ReadArchive(@is);
		}
	}
}
