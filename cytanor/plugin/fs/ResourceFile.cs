/*
 * Abstracts a file or directory node: it creates named children, lists its entries, opens its
 * contents as a stream, reports size, modification time, paths and a URL, and can open itself as
 * an ArchiveFile. The static createNormalizeChildPath builds a normalized child path from plain
 * strings and needs no instance; __Methods forwards to it.
 */
using System;

namespace cytanor.plugin.fs
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public partial interface ResourceFile
	{
		global::cytanor.plugin.fs.ResourceFile createChild([global::IKVM.Attributes.DynamicAnnotation(new global::System.Object[] {
			(byte)64,
			"Ljavax/annotation/Nonnull;"})] string str);

		string getName();

		global::cytanor.plugin.fs.ResourceFile[] listFiles();

		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.FileNotFoundException" })]
		[global::IKVM.Attributes.DynamicAnnotation(new global::System.Object[] {
			(byte)64,
			"Ljavax/annotation/Nonnull;"})]
		global::java.io.InputStream getInputStream();

		long lastModified();

		long length();

		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.net.MalformedURLException" })]
		[global::IKVM.Attributes.DynamicAnnotation(new global::System.Object[] {
			(byte)64,
			"Ljavax/annotation/Nonnull;"})]
		global::java.net.URL getURL();

		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.util.zip.ZipException", "java.io.IOException" })]
		global::cytanor.plugin.fs.ArchiveFile createArchiveFile();

		string getAbsolutePath();

		string getPath();

		bool isDirectory();

		bool exists();

		/// <summary>
		/// Joins a parent path and a child name with '/' and normalizes the result: backslashes
		/// become '/', empty and "." segments are dropped, ".." removes the segment before it and
		/// never climbs above the parent's root. A leading or trailing '/' is kept.
		/// </summary>
		public static string createNormalizeChildPath(string parent, string child)
		{
			// A '/' is added only when the parent is non-empty and lacks one, e.g. ("a/b",
			// "../c/./d/") gives "a/b/../c/./d/", which the loop reduces to "a/c/d/". A null
			// parent throws at parent.Length.
			string path = (parent.Length == 0 || parent.EndsWith("/", global::System.StringComparison.Ordinal)) ? parent + child : parent + "/" + child;
			// Backslashes are converted only after joining, so a parent ending in '\' still gets a
			// '/' added; the empty segment this leaves is dropped in the loop.
			path = path.Replace('\\', '/');
			global::System.Collections.Generic.List<string> segments = new global::System.Collections.Generic.List<string>();
			foreach (string segment in path.Split('/'))
			{
				if (segment.Length == 0 || segment == ".")
				{
					continue;
				}
				if (segment == "..")
				{
					// A ".." with nothing left to remove is ignored, e.g. "/x/../../y" becomes
					// "/y".
					if (segments.Count > 0)
					{
						segments.RemoveAt(segments.Count - 1);
					}
					continue;
				}
				segments.Add(segment);
			}
			string result = string.Join("/", segments);
			if (path.StartsWith("/", global::System.StringComparison.Ordinal))
			{
				result = "/" + result;
			}
			// The length check stops a path that reduces to nothing, such as "a/../", from turning
			// into "/". A bare "/" already ends in '/' after the prefix step and gets no second
			// one.
			if (path.EndsWith("/", global::System.StringComparison.Ordinal) && result.Length > 0 && !result.EndsWith("/", global::System.StringComparison.Ordinal))
			{
				result += "/";
			}
			return result;
		}
		[global::IKVM.Attributes.HideFromJava]
		public static class __Methods
		{
			public static string createNormalizeChildPath(string a, string b) =>
					global::cytanor.plugin.fs.ResourceFile.createNormalizeChildPath(a, b);
		}
	}
}
