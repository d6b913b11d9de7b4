using java.io;

namespace cytanor.viewer.archive
{
	/// <summary>
	/// Saving and opening .jra archives: WriteArchive writes a report's pages, group tree and fonts in a zip
	/// (ArchiveRenderData); WriteJarArchive writes the same archive as the entry "data.jra" of an outer zip (the
	/// ".jar" form, which bundled a viewer with the data); ReadArchive opens either form.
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
		public static string GetVersion()
		{
			return "19.2";
		}

		/// <summary>Writes the report of the source as a .jra archive.</summary>
		public static void WriteArchive(OutputStream os, RenderData rd)
		{
			ArchiveRenderData.WriteArchive(os, new ArchiveRenderData(rd));
		}

		/// <summary>Writes the archive as the "data.jra" entry of an outer zip.</summary>
		public static void WriteJarArchive(OutputStream os, RenderData rd)
		{
			java.util.zip.ZipOutputStream zip = new java.util.zip.ZipOutputStream(os);
			zip.putNextEntry(new java.util.zip.ZipEntry("data.jra"));
			ByteArrayOutputStream archive = new ByteArrayOutputStream();
			WriteArchive(archive, rd);
			archive.writeTo(zip);
			zip.closeEntry();
			zip.finish();
		}

		/// <summary>Opens an archive written by WriteArchive or WriteJarArchive.</summary>
		public static RenderData ReadArchive(InputStream @is)
		{
			return ArchiveRenderData.ReadArchive(@is);
		}
	}
}
