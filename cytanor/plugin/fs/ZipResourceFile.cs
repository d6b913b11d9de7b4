/*
 * Exposes one path inside an open zip archive as a ResourceFile and answers directory, existence,
 * listing, naming and stream queries by reading the shared ZipFile. A path is resolved to a
 * ZipEntry once, in findEntry. An exact entry wins; a path that only prefixes other entries
 * becomes a synthetic directory entry ending in '/'; anything else becomes a synthetic entry not
 * present in the archive. createChild and the directory children built by listFiles resolve their
 * paths the same way. Equality and hashing use only the entry path.
 */
using System;

namespace cytanor.plugin.fs
{
	public class ZipResourceFile : global::java.lang.Object, global::cytanor.plugin.fs.ResourceFile
	{
		/// <summary>
		/// Shared by reference with every child this object creates; nothing in this class closes
		/// it.
		/// </summary>
		private global::java.util.zip.ZipFile zipFile;

		/// <summary>
		/// Either a real entry read from the archive or a synthetic one built by findEntry, so its
		/// size and time may be unknown.
		/// </summary>
		private global::java.util.zip.ZipEntry entry;

		/// <summary>
		/// Resolves pathname against the archive before delegating. The stored entry may therefore
		/// be a synthetic directory entry rather than pathname as given.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 134, 130, 113
		})]
		public ZipResourceFile(global::java.util.zip.ZipFile zipFile, string pathname)
			: this(zipFile, findEntry(zipFile, pathname))
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 132, 130, 105,
			104, 104
		})]
		public ZipResourceFile(global::java.util.zip.ZipFile zipFile, global::java.util.zip.ZipEntry entry)
		{
			this.zipFile = zipFile;
			this.entry = entry;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 129, 162, 99,
			110, 153, 104, 105,
			109, 104, 106, 131,
			106, 138, 99
		})]
		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		private static global::java.util.zip.ZipEntry findEntry(global::java.util.zip.ZipFile zf, string str)
		{
			// text is str with a trailing '/' added when missing, and str is kept for the
			// exact-name test. For example, with only lib/a.jar in the archive, findEntry(zf,
			// "lib") finds no entry named lib, sees that lib/a.jar starts with lib/, and returns a
			// new directory entry lib/.
			string text = str;
			if (!global::java.lang.String.instancehelper_endsWith(text, "/"))
			{
				text = new global::java.lang.StringBuilder().append(text).append('/').ToString();
			}
			global::java.util.Enumeration enumeration = zf.entries();
			while (enumeration.hasMoreElements())
			{
				global::java.util.zip.ZipEntry zipEntry = (global::java.util.zip.ZipEntry)enumeration.nextElement();
				string name = zipEntry.getName();
				// Entries are checked in archive order, and the first exact or prefix hit wins.
				if (global::java.lang.String.instancehelper_equals(name, str))
				{
					return zipEntry;
				}
				if (global::java.lang.String.instancehelper_startsWith(name, text))
				{
					return new global::java.util.zip.ZipEntry(text);
				}
			}
			// Nothing matched, so the entry is built from the name as given and is not part of the
			// archive. For any name other than the root, exists later reports false for it.
			return new global::java.util.zip.ZipEntry(str);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(172)]
		public virtual string getAbsolutePath()
		{
			// Joins the archive's file name and the entry name with '/'. For example, archive.zip
			// and lib/a.jar give archive.zip/lib/a.jar.
			return new global::java.lang.StringBuilder().append(this.zipFile.getName()).append('/').append(this.entry.getName()).ToString();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(219)]
		public virtual string getPath()
		{
			return this.entry.getName();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(137)]
		public virtual bool isDirectory()
		{
			// ZipEntry treats a name ending in '/' as a directory, which is why findEntry builds
			// its directory entries with a trailing slash.
			return this.entry.isDirectory();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 116, 66, 147
		})]
		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual global::cytanor.plugin.fs.ResourceFile createChild(string child)
		{
			// The combined path is resolved afresh through findEntry, so the child's entry may be
			// synthetic.
			string str = global::cytanor.plugin.fs.ResourceFile.createNormalizeChildPath(this.entry.getName(), child);
			return new global::cytanor.plugin.fs.ZipResourceFile(this.zipFile, str);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 114, 130, 109,
			106, 149, 109, 133,
			174, 204
		})]
		public virtual string getName()
		{
			// Drops any trailing '/' before taking the last path segment. For lib/sub/, the last
			// slash is at 7 and the previous one at 3, giving sub. lib/ gives lib, and lib/a.jar
			// gives a.jar. A name with no slash is returned whole, and / alone gives an empty
			// string.
			string name = this.entry.getName();
			int num = global::java.lang.String.instancehelper_lastIndexOf(name, 47);
			if (global::java.lang.String.instancehelper_length(name) > 1 && num == global::java.lang.String.instancehelper_length(name) - 1)
			{
				int num2 = global::java.lang.String.instancehelper_lastIndexOf(name, 47, num - 1);
				if (num2 >= 0)
				{
					return global::java.lang.String.instancehelper_substring(name, num2 + 1, num);
				}
				return global::java.lang.String.instancehelper_substring(name, 0, num);
			}
			else
			{
				return global::java.lang.String.instancehelper_substring(name, num + 1);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 106, 98, 109,
			99, 110, 153, 110,
			131, 109, 105, 109,
			105, 107, 131, 107,
			131, 99
		})]
		public virtual bool exists()
		{
			// text is the entry name as it is, and str is the same name with a trailing '/' for
			// the prefix test.
			string text = this.entry.getName();
			string str = text;
			if (!global::java.lang.String.instancehelper_endsWith(str, "/"))
			{
				str = new global::java.lang.StringBuilder().append(str).append('/').ToString();
			}
			// The root counts as existing without scanning the archive.
			if (global::java.lang.String.instancehelper_equals(str, "/"))
			{
				return true;
			}
			global::java.util.Enumeration enumeration = this.zipFile.entries();
			while (enumeration.hasMoreElements())
			{
				global::java.util.zip.ZipEntry zipEntry = (global::java.util.zip.ZipEntry)enumeration.nextElement();
				string name = zipEntry.getName();
				// The path exists if some entry has exactly this name or lies beneath it as a
				// directory.
				if (global::java.lang.String.instancehelper_equals(name, text))
				{
					return true;
				}
				if (global::java.lang.String.instancehelper_startsWith(name, str))
				{
					return true;
				}
			}
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 97, 66, 105,
			131, 104, 110, 135,
			104, 135, 109, 108,
			110, 106, 117, 111,
			102, 151, 191, 0,
			102
		})]
		public virtual global::cytanor.plugin.fs.ResourceFile[] listFiles()
		{
			// A non-directory yields null, not an empty array.
			if (!this.isDirectory())
			{
				return null;
			}
			string path = this.getPath();
			// The root maps to an empty prefix, so every entry in the archive falls under it.
			if (global::java.lang.String.instancehelper_equals(path, "/"))
			{
				path = "";
			}
			int num = global::java.lang.String.instancehelper_length(path);
			global::java.util.HashSet hashSet = new global::java.util.HashSet();
			global::java.util.Enumeration enumeration = this.zipFile.entries();
			while (enumeration.hasMoreElements())
			{
				global::java.util.zip.ZipEntry zipEntry = (global::java.util.zip.ZipEntry)enumeration.nextElement();
				string name = zipEntry.getName();
				// Keeps only entries that start with the prefix and are strictly longer than it,
				// which excludes the directory's own entry.
				if (global::java.lang.String.instancehelper_length(name) > num && global::java.lang.String.instancehelper_startsWith(name, path))
				{
					// Looks for a '/' from num+1 onward. With no slash, the entry is a direct
					// child file and is added with its real entry. Otherwise the name is cut after
					// that slash to its first-level directory; for example, under lib/,
					// lib/sub/x.class becomes lib/sub/, which is then resolved through findEntry.
					int num2 = global::java.lang.String.instancehelper_indexOf(name, 47, num + 1);
					if (num2 < 0)
					{
						hashSet.add(new global::cytanor.plugin.fs.ZipResourceFile(this.zipFile, zipEntry));
					}
					else
					{
						hashSet.add(new global::cytanor.plugin.fs.ZipResourceFile(this.zipFile, global::java.lang.String.instancehelper_substring(name, 0, num2 + 1)));
					}
				}
			}
			// The HashSet collapses repeats because equality is by path, so a directory with many
			// entries below it appears once. The array order follows the set and is not sorted.
			return (global::cytanor.plugin.fs.ResourceFile[])hashSet.toArray(new global::cytanor.plugin.fs.ResourceFile[hashSet.size()]);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(211)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.util.zip.ZipException",
			"java.io.IOException"
		})]
		public virtual global::cytanor.plugin.fs.ArchiveFile createArchiveFile()
		{
			// Hands the shared ZipFile and this entry, which may be synthetic, to ZipArchiveFile.
			return new global::cytanor.plugin.fs.ZipArchiveFile(this.zipFile, this.entry);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(227)]
		public virtual long lastModified()
		{
			// ZipEntry.getTime returns -1 when no time is set, as is the case for the synthetic
			// entries built by findEntry.
			return this.entry.getTime();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(235)]
		public override string toString()
		{
			return this.getAbsolutePath();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(243)]
		public override int hashCode()
		{
			// Hashes only the entry path, which keeps it consistent with equals.
			return global::java.lang.String.instancehelper_hashCode(this.getPath());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 80, 162, 100,
			131, 111, 131
		})]
		public override bool equals(object obj)
		{
			global::cytanor.plugin.fs.ZipResourceFile zipResourceFile = this;
			if (obj == null)
			{
				return false;
			}
			// Requires exactly the same runtime class, so an instance never equals a subclass
			// instance. The archive is not compared, so the same path in two different archives
			// counts as equal.
			if (global::System.Object.ReferenceEquals(zipResourceFile.GetType(), obj.GetType()))
			{
				return global::java.lang.String.instancehelper_equals(this.getPath(), ((global::cytanor.plugin.fs.ZipResourceFile)obj).getPath());
			}
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(266)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.net.MalformedURLException"
		})]
		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual global::java.net.URL getURL()
		{
			// Builds a jar URL whose spec is the result of IOFunctions.getFileURL for the archive
			// name, followed by !/ and then the entry name.
			return new global::java.net.URL("jar", null, new global::java.lang.StringBuilder().append(global::cytanor.lib.util.IOFunctions.getFileURL(this.zipFile.getName())).append("!/").append(this.entry.getName()).ToString());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 73, 66, 127,
			9, 98, 109, 105
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.FileNotFoundException"
		})]
		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public virtual global::java.io.InputStream getInputStream()
		{
			try
			{
				return this.zipFile.getInputStream(this.entry);
			}
			catch (global::java.io.IOException ex)
			{
				// Any IOException is rethrown as a FileNotFoundException with the same message and
				// the original as its cause, matching the one checked exception this method
				// declares.
				global::java.io.FileNotFoundException notFound = new global::java.io.FileNotFoundException(ex.getMessage());
				notFound.initCause(ex);
				throw notFound;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(289)]
		public virtual long length()
		{
			// ZipEntry.getSize returns -1 when the size is unknown, as it is for the synthetic
			// entries findEntry creates.
			return this.entry.getSize();
		}
	}
}
