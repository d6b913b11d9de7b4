/*
 * Holds what is needed to build a TrueTypeFont2 for one face in a font reader: the reader, font
 * index, style, table names and family. It creates the TrueTypeFace once and reuses it. It keeps a
 * cached font, which is replaced when a resource is passed. ContainsName matches a name against
 * the alias list.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using ikvm.@internal;

using java.awt.font;

using java.lang;

namespace cytanor.font.truetype
{
	[SourceFile("SourceFile")]
	public class TrueTypeFontSource : java.lang.Object
	{
		private string[] tableNames;
		private TrueTypeFontReader reader;
		private int fontIndex;
		private FontFamily fontFamily;
		private int style;
		private TrueTypeFace face;
		private bool embedded;
		private string[] aliases;
		private TrueTypeFont2 font;
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			111,
			105,
			159,
			1,
			118,
			112,
			110,
			140,
			146
		})]
		public virtual TrueTypeFont2 CreateFont(IFontResource resource)
		{
			// A cached font is reused only when resource is null; any non-null resource builds a
			// new font, which then replaces the cache.
			if (this.font == null || resource != null)
			{
				if (this.face == null)
				{
					// Needs at least one table name, since the first entry is passed to the face.
					this.face = new TrueTypeFace(this.reader, this.fontIndex, this.GetTableNames()[0]);
				}
				this.font = new TrueTypeFont2(this.reader, this.face, this.fontIndex, this.style, resource, this.GetTableNames());
				// Embedding is copied from the family's flag, not from this object's embedded
				// field.
				if (this.GetFontFamily().isEmbedded())
				{
					this.font.MarkEmbedded();
				}
			}
			return this.font;
		}
		[LineNumberTable(73)]
		internal virtual bool IsEmbedded()
		{
			return this.embedded;
		}
		[LineNumberTable(97)]
		internal virtual string[] GetTableNames()
		{
			return this.tableNames;
		}
		[LineNumberTable(105)]
		internal virtual FontFamily GetFontFamily()
		{
			return this.fontFamily;
		}
		[LineNumberTable(113)]
		internal virtual int getStyle()
		{
			return this.style;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			122,
			130,
			108,
			109,
			113,
			3,
			231,
			70
		})]
		internal virtual bool ContainsName(string str)
		{
			// Uses exact, case-sensitive string equality; a null name or a null alias list yields
			// false.
			if (this.aliases != null && str != null)
			{
				int i = 0;
				while (i < this.aliases.Length)
				{
					if (global::java.lang.String.instancehelper_equals(str, this.aliases[i]))
					{
						return true;
					}
					i++;
				}
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			105,
			104,
			104,
			104,
			105,
			105,
			105
		})]
		internal TrueTypeFontSource(FontFamily family, int fontStyle, string[] names, TrueTypeFontReader fontReader, int index, string[] aliasNames)
		{
			this.fontFamily = family;
			this.style = fontStyle;
			this.tableNames = names;
			this.reader = fontReader;
			this.fontIndex = index;
			this.aliases = aliasNames;
		}
		[LineNumberTable(new byte[]
		{
			159,
			126,
			97,
			67,
			104
		})]
		internal virtual void SetEmbedded(bool embedded)
		{
			this.embedded = embedded;
		}
	}
}
