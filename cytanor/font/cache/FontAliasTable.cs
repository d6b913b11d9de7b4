/*
 * Holds a process-wide map from alias name to font file path. FontFactory.getFont reads it through
 * GetAlias, and FontLoader.LoadFonts empties it through refresh before it scans font directories.
 * Entries are added one at a time by AddAlias or copied from one name to another by CopyAlias. The
 * map is a plain HashMap, and this class takes no lock around it.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
namespace cytanor.font.cache
{
	[SourceFile("SourceFile")]
	public class FontAliasTable : java.lang.Object
	{
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private static java.util.HashMap aliases;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void RunClassInit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 130, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AddAlias([DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string name, [DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string fontFile)
		{
			// A second AddAlias for the same name replaces the earlier file path.
			aliases.put(name, fontFile);
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 162, 114, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CopyAlias(string source, string target)
		{
			// If source has no entry, get returns null and target is mapped to null, so
			// GetAlias(target) then returns null just as it does for an unknown name.
			string fontFile = (string)aliases.get(source);
			aliases.put(target, fontFile);
		}

		[LineNumberTable(33)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetAlias(string name)
		{
			return (string)aliases.get(name);
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 98, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void refresh()
		{
			// Drops every alias by swapping in a new map; LoadFonts calls this before fonts are
			// registered again.
			aliases = new java.util.HashMap();
		}

		[LineNumberTable(15)]
		static FontAliasTable()
		{
			aliases = new java.util.HashMap();
		}
	}
}
