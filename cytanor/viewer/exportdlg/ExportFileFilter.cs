/*
 * A file chooser filter that accepts directories and files whose lower-cased extension is in a
 * set. The set is built in the constructor from one given extension plus related ones chosen by
 * its prefix. The description shown in the chooser combines the caption with a list of the
 * extensions. It is cached in fullDescription, and each change to the extensions or the caption
 * clears that cache so it is rebuilt on the next getDescription call.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using javax.swing.filechooser;

namespace cytanor.viewer.exportdlg
{
	[SourceFile("SourceFile")]
	public class ExportFileFilter : javax.swing.filechooser.FileFilter
	{
		/// <summary>
		/// Used as a set: keys are lower-cased extensions, the value is the filter itself, and only
		/// the presence of a key matters.
		/// </summary>
		private Hashtable extensions;

		private string description;

		private string fullDescription;

		/// <summary>
		/// Set to true in the constructor and not changed anywhere in this class, so the
		/// description always lists the extensions.
		/// </summary>
		private bool useExtensionsInDescription;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 233, 48, 104, 104, 104, 232, 78,
			103, 104, 110, 113, 110, 108, 108, 110, 116, 110,
			110, 104, 172, 100, 138
		})]
		public ExportFileFilter(string extension, string descriptionText)
		{
			extensions = null;
			description = null;
			fullDescription = null;
			useExtensionsInDescription = true;
			// Related extensions are added by prefix: "csv" yields the keys csv, txt, tab and asc.
			// An "html" argument also matches the "htm" prefix, and the duplicate key simply
			// overwrites.
			if (extension != null)
			{
				AddExtension(extension);
				if (String.instancehelper_startsWith(extension, "htm"))
				{
					AddExtension("html");
				}
				else if (String.instancehelper_startsWith(extension, "csv"))
				{
					AddExtension("txt");
					AddExtension("tab");
					AddExtension("asc");
				}
				else if (String.instancehelper_startsWith(extension, "bmp") || String.instancehelper_startsWith(extension, "gif") || String.instancehelper_startsWith(extension, "jpg") || String.instancehelper_startsWith(extension, "png"))
				{
					AddExtension("zip");
				}
			}
			if (descriptionText != null)
			{
				setDescription(descriptionText);
			}
		}

		[LineNumberTable(189)]
		private bool IsExtensionListInDescription()
		{
			return useExtensionsInDescription;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 112, 98, 105, 141, 116, 104
		})]
		private void AddExtension(string extension)
		{
			if (extensions == null)
			{
				// Created lazily; extensions stays null if the constructor received no extension.
				extensions = new Hashtable(5);
			}
			// Lower-casing here and in GetExtension makes matching case-insensitive.
			extensions.put(String.instancehelper_toLowerCase(extension), this);
			fullDescription = null;
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 66, 100, 104, 106, 112, 178
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetExtension(File f)
		{
			if (f != null)
			{
				string name = f.getName();
				// 46 is the character code of '.'. Requiring num > 0 gives ".profile" no
				// extension, and requiring a character after the dot rejects "name.". "Report.CSV"
				// yields "csv".
				int num = String.instancehelper_lastIndexOf(name, 46);
				if (num > 0 && num < String.instancehelper_length(name) - 1)
				{
					return String.instancehelper_toLowerCase(String.instancehelper_substring(name, num + 1));
				}
			}
			return null;
		}

		[LineNumberTable(new byte[] { 159, 100, 162, 104, 104 })]
		private void setDescription(string description)
		{
			this.description = description;
			fullDescription = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 130, 100, 105, 131, 105, 120, 163
		})]
		public override bool accept(File f)
		{
			if (f != null)
			{
				// Directories are always accepted so the user can navigate into them.
				if (f.isDirectory())
				{
					return true;
				}
				string text = GetExtension(f);
				if (text != null && extensions.get(GetExtension(f)) != null)
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 98, 108, 116, 159, 22, 109, 103, 127,
			27, 105, 191, 29, 127, 11, 99, 173
		})]
		public override string getDescription()
		{
			if (fullDescription == null)
			{
				if (description != null && !IsExtensionListInDescription())
				{
					fullDescription = description;
				}
				else
				{
					// With the caption "CSV files" and the keys csv and txt, this yields "CSV
					// files (.csv, .txt)". Without a caption it yields "(.csv, .txt)". The listed
					// order follows the Hashtable enumeration, not the order in which extensions
					// were added.
					fullDescription = ((description == null) ? "(" : new StringBuilder().append(description).append(" (").toString());
					Enumeration enumeration = extensions.keys();
					StringBuilder stringBuilder;
					if (enumeration != null)
					{
						stringBuilder = new StringBuilder();
						fullDescription = stringBuilder.append(fullDescription).append(".").append((string)enumeration.nextElement()).toString();
						while (enumeration.hasMoreElements())
						{
							stringBuilder = new StringBuilder();
							fullDescription = stringBuilder.append(fullDescription).append(", .").append((string)enumeration.nextElement()).toString();
						}
					}
					stringBuilder = new StringBuilder();
					fullDescription = stringBuilder.append(fullDescription).append(")").toString();
				}
			}
			return fullDescription;
		}
	}
}
