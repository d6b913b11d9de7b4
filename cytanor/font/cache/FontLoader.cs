/*
 * Scans the configured font directories and registers each matching font file with the truetype
 * FontFactory, after clearing the alias table and initialising that factory. GetFontPaths splits
 * the configured comma-separated setting into distinct directory strings, each ending in '/'.
 * LoadFonts then lists each directory in turn, skipping any that is missing, inaccessible or
 * cannot be listed. It passes every matching file a running index and logs the counts of fonts and
 * alias names at the end. A thread interrupt ends the scan early, and the count logs are then not
 * written.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.util;
namespace cytanor.font.cache
{
	[SourceFile("SourceFile")]
	public class FontLoader : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 99, 132, 102, 102, 135, 135, 159,
			4, 105, 191, 13, 106, 106, 127, 45, 166, 131,
			218, 255, 9, 61, 99, 127, 53, 166, 101, 127,
			45, 166, 110, 109, 127, 39, 125, 190, 126, 110,
			165, 109, 105, 140, 227, 48, 255, 5, 86, 227,
			61, 99, 127, 3, 137, 134, 127, 2, 127, 2
		})]
		public static void LoadFonts()
		{
			int fontCount = 0;
			long aliasCount = 0L;
			// Runs first so that aliases from an earlier load are dropped instead of being kept
			// alongside the new ones.
			FontAliasTable.refresh();
			cytanor.font.truetype.FontFactory.init();
			java.util.ArrayList fontPaths = GetFontPaths();
			cytanor.logging.Logger logger = cytanor.logging.LogManager.getConfigLogger();
			java.util.Iterator iterator = fontPaths.iterator();
			while (iterator.hasNext())
			{
				string fontPath = (string)iterator.next();
				try
				{
					if (logger.isDebug())
					{
						logger.debug(new java.lang.StringBuilder().append("Load ttf fonts from font path: '").append(fontPath).append("'").toString());
					}

					java.io.File directory = new java.io.File(fontPath);
					// A missing directory is logged and skipped, and the remaining paths still
					// load.
					if (!directory.isDirectory())
					{
						logger.error(new java.lang.StringBuilder().append("No such directory: '").append(fontPath).append("'").toString());
						continue;
					}

					string[] fileNames;
					try
					{
						fileNames = directory.list();
					}
					catch (java.lang.SecurityException securityError)
					{
						logger.error(new java.lang.StringBuilder().append("Font path '").append(fontPath).append("' can't be accessed: ").append(java.lang.Throwable.instancehelper_getMessage(securityError)).toString());
						continue;
					}

					// File.list returns null on an I/O error instead of throwing.
					if (fileNames == null)
					{
						logger.error(new java.lang.StringBuilder().append("I/O Error by reading font path '").append(fontPath).append("'").toString());
						continue;
					}

					int index = 0;
					while (index < fileNames.Length)
					{
						string lowerName = java.lang.String.instancehelper_toLowerCase(fileNames[index]);
						// Matching uses the lower-cased name, so '.TTF' also matches; '.otf' files
						// are accepted only when Type 1 support is enabled.
						if (java.lang.String.instancehelper_endsWith(lowerName, ".ttf") || java.lang.String.instancehelper_endsWith(lowerName, ".ttc") || java.lang.String.instancehelper_endsWith(lowerName, ".tte") || (cytanor.font.type1.Type1Settings.Enabled && java.lang.String.instancehelper_endsWith(lowerName, ".otf")))
						{
							// A separator is appended when the path ends with neither a space
							// followed by a backslash nor '/'; paths from GetFontPaths already end
							// with '/', so they pass unchanged.
							if (!java.lang.String.instancehelper_endsWith(fontPath, " \\") && !java.lang.String.instancehelper_endsWith(fontPath, "/"))
							{
								fontPath = new java.lang.StringBuilder().append(fontPath).append(java.io.File.separator).toString();
							}

							string fontFile = new java.lang.StringBuilder().append(fontPath).append(fileNames[index]).toString();
							// fontCount counts only matching files and serves as each file's
							// index; aliasCount sums what RegisterFonts returns.
							aliasCount += cytanor.font.truetype.FontFactory.RegisterFonts(fontFile, fontCount, true);
							fontCount++;
						}

						// Checked after every directory entry, whether or not it matched;
						// returning here skips the summary logs.
						if (java.lang.Thread.currentThread().isInterrupted())
						{
							if (logger.isDebug())
							{
								logger.debug("Font loading interrupted");
							}

							return;
						}

						index++;
					}
				}
				catch (Exception error)
				{
					// A Java exception for one path is logged and the loop moves on to the next
					// path; an exception that does not map to a Java one is rethrown.
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(error, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}

					logger.error(new java.lang.StringBuilder().append("Exception while loading fonts from font path: ").append(fontPath).toString());
					logger.error(mapped);
				}
			}

			logger.info(new java.lang.StringBuilder().append("Count of installed fonts : ").append(fontCount).toString());
			logger.debug(new java.lang.StringBuilder().append("Count of alias font names registered: ").append(aliasCount).toString());
		}

		[Signature("()Ljava/util/ArrayList<Ljava/lang/String;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 118, 98, 103, 108, 105, 112, 163, 140, 142,
			108, 105, 106, 106, 131, 111, 190, 127, 1, 108,
			134, 99, 106, 102
		})]
		private static java.util.ArrayList GetFontPaths()
		{
			java.util.ArrayList paths = new java.util.ArrayList();
			string configuredPath = FontMapper.GetLocator().getFontPath();
			// An empty setting yields an empty list, so LoadFonts registers nothing.
			if (StringFunctions.isEmpty(configuredPath))
			{
				cytanor.logging.LogManager.getConfigLogger().info("Font path for embedded fonts is empty");
				return paths;
			}

			// Backslashes become '/', and every kept entry is given a trailing '/'.
			string normalizedPath = java.lang.String.instancehelper_replace(configuredPath, '\\', '/');
			// For example, 'C:\Fonts, c:/fonts/ , ,/opt/f' gives 'C:/Fonts/' and '/opt/f/': the
			// second entry equals the first when case is ignored, and the blank token is dropped
			// by the length check.
			java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(normalizedPath, ",", false);
			while (tokenizer.hasMoreElements())
			{
				string token = tokenizer.nextToken();
				string path = java.lang.String.instancehelper_trim(token);
				if (java.lang.String.instancehelper_length(path) == 0)
				{
					continue;
				}

				if (!java.lang.String.instancehelper_endsWith(path, "/"))
				{
					path = new java.lang.StringBuilder().append(path).append("/").toString();
				}

				bool alreadyListed = false;
				// A linear scan for duplicates; the first spelling wins and the order of first
				// appearance is kept.
				java.util.Iterator iterator = paths.iterator();
				while (iterator.hasNext())
				{
					string existing = (string)iterator.next();
					if (java.lang.String.instancehelper_equalsIgnoreCase(existing, path))
					{
						alreadyListed = true;
						break;
					}
				}

				if (!alreadyListed)
				{
					paths.add(path);
				}
			}

			return paths;
		}
	}
}
