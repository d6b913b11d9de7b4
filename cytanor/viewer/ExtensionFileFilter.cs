/*
 * Filters files by name suffix for both Swing file choosers and plain java.io listings, and
 * derives file names from the same suffix list. Suffixes are lowercased once when the filter is
 * built, and every check lowercases the candidate name, so matching ignores case. AppendExtension
 * shapes names to write and FindExistingFile finds names to open, and both try the suffixes in the
 * order given.
 */
using System;

namespace cytanor.viewer
{
	
	public class ExtensionFileFilter:javax.swing.filechooser.FileFilter, java.io.FileFilter
	{
		private System.String[] extensions;
		private System.String description;
		
		public ExtensionFileFilter(System.String[] strarr, System.String str)
		{
			description = str;
			// The array must not be null, and AppendExtension also needs at least one entry in it.
			extensions = new System.String[strarr.Length];
			for (int i = 0; i < strarr.Length; i++)
			{
				extensions[i] = java.lang.String.instancehelper_toLowerCase(strarr[i]);
			}
		}
		
		public ExtensionFileFilter(System.String extension, System.String str):this(new System.String[]{extension}, str)
		{
		}
		
		public virtual java.io.File AppendExtension(java.io.File file)
		{
			System.String str = file.getAbsolutePath();
			System.String str1 = java.lang.String.instancehelper_toLowerCase(str);
			for (int i = 0; i < extensions.Length; i++)
			{
				if (java.lang.String.instancehelper_endsWith(str1, extensions[i]))
				{
					return file;
				}
			}
			// When no suffix matches, only the first one is appended: with {"jra"} or {".jra"},
			// "/tmp/out" becomes "/tmp/out.jra".
			System.String str2 = extensions[0];
			if (!java.lang.String.instancehelper_startsWith(str2, "."))
			{
				str = new java.lang.StringBuilder().append(str).append(".").ToString();
			}
			return new java.io.File(new java.lang.StringBuilder().append(str).append(str2).ToString());
		}
		
		public virtual java.io.File FindExistingFile(java.io.File file)
		{
			if (file.exists())
			{
				return file;
			}
			System.String str = file.getAbsolutePath();
			for (int i = 0; i < extensions.Length; i++)
			{
				System.String str1 = str;
				if (!java.lang.String.instancehelper_startsWith(extensions[i], "."))
				{
					str1 = new java.lang.StringBuilder().append(str1).append(".").ToString();
				}
				System.String str2 = new java.lang.StringBuilder().append(str1).append(extensions[i]).ToString();
				java.io.File file1 = new java.io.File(str2);
				if (file1.exists())
				{
					return file1;
				}
			}
			return file;
		}
		
		public override bool accept(java.io.File file)
		{
			if (file == null)
			{
				return false;
			}
			// Directories and paths that are not existing regular files pass, so folders stay
			// listed for navigation.
			if (!file.isFile())
			{
				return true;
			}
			System.String str = java.lang.String.instancehelper_toLowerCase(file.getName());
			for (int i = 0; i < extensions.Length; i++)
			{
				// This is a plain endsWith test with no dot required, so suffix "jra" also matches
				// the name "myjra".
				if (java.lang.String.instancehelper_endsWith(str, extensions[i]))
				{
					return true;
				}
			}
			return false;
		}
		
		public override System.String getDescription()
		{
			return description;
		}
	}
}
