using java.lang;
using java.util;

namespace cytanor.font
{
	/// <summary>
	/// One font family as the font reader found it: its name, the style of the face it came from,
	/// the class ("SERIF", "SANSSERIF", "MONOSPACED") and rank the fallback search sorts by, and
	/// the Unicode blocks its character map covers. Families of the same name but other styles are
	/// chained through getNext/setNext by FontFamilyCache.
	/// </summary>
	public class FontFamily : java.lang.Object
	{
		private string name;

		private readonly string localName;

		private string faceName;

		private int style;

		private bool embedded;

		private string familyClass;

		private int fontRank;

		private bool type1;

		private bool problematic;

		private List unicodeCharBlocks;

		private FontFamily next;

		private bool symbolic;

		private string fontPath;

		/// <param name="localName">the family name in the default language, or null</param>
		/// <param name="name">the family name used for lookups</param>
		public FontFamily(string localName, string name)
		{
			this.localName = localName;
			this.name = name;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual int getStyle()
		{
			return style;
		}

		public virtual void setStyle(int style)
		{
			this.style = style;
		}

		public virtual bool isPlain()
		{
			return style == 0;
		}

		public virtual void setFaceName(string faceName)
		{
			this.faceName = faceName;
		}

		/// <summary>
		/// A styled face that FontFamilyCache lists on its own is named by its face name (for
		/// example "Arial Bold") instead of the family name.
		/// </summary>
		public virtual void switchToFaceName()
		{
			if (faceName != null)
			{
				name = faceName;
			}
		}

		public virtual bool isEmbedded()
		{
			return embedded;
		}

		public virtual void setEmbedded(bool embedded)
		{
			this.embedded = embedded;
		}

		public virtual string getFontType()
		{
			return familyClass;
		}

		public virtual void setFamilyClass(string familyClass)
		{
			this.familyClass = familyClass;
		}

		public virtual int getFontRank()
		{
			return fontRank;
		}

		public virtual void setFontRank(int fontRank)
		{
			this.fontRank = fontRank;
		}

		public virtual bool isType1()
		{
			return type1;
		}

		public virtual void setType1(bool type1)
		{
			this.type1 = type1;
		}

		public virtual bool getIsProblematic()
		{
			return problematic;
		}

		public virtual void setProblematic(bool problematic)
		{
			this.problematic = problematic;
		}

		public virtual List getUnicodeCharBlocks()
		{
			return unicodeCharBlocks;
		}

		public virtual void setUnicodeCharBlocks(List blocks)
		{
			unicodeCharBlocks = blocks;
		}

		/// <summary>
		/// Set by FontFactory for faces whose cmap is a symbol map (TrueTypeFontReader.IsSymbolFont):
		/// such families are never offered as fallback for text.
		/// </summary>
		public virtual void setSymbolicFlag()
		{
			symbolic = true;
		}

		public virtual bool isSymbolicFont()
		{
			return symbolic;
		}

		/// <summary>The file the family was loaded from, so the cached family can reopen it.</summary>
		public virtual void setFontPath(string fontPath)
		{
			this.fontPath = fontPath;
		}

		/// <summary>Whether the font names the family in the default language too (shown by toString).</summary>
		public virtual bool hasLocalizedName()
		{
			return localName != null && !String.instancehelper_equals(localName, name);
		}

		/// <summary>The family name in the default language, or null.</summary>
		public virtual string getLocalizedName()
		{
			return localName;
		}

		public virtual FontFamily getNext()
		{
			return next;
		}

		public virtual void setNext(FontFamily next)
		{
			this.next = next;
		}

		/// <summary>
		/// Puts a styled variant into the chain behind this family: it replaces a chained variant of
		/// the same style, or is appended at the end.
		/// </summary>
		public virtual void addOrReplace(FontFamily variant)
		{
			FontFamily previous = this;
			FontFamily current = next;
			while (current != null)
			{
				if (current.style == variant.style)
				{
					variant.next = current.next;
					previous.next = variant;
					return;
				}
				previous = current;
				current = current.next;
			}
			variant.next = null;
			previous.next = variant;
		}

		/// <summary>Families are the same family when their names match, whatever the style.</summary>
		public override bool equals(object obj)
		{
			FontFamily other = obj as FontFamily;
			return other != null && String.instancehelper_equals(name, other.name);
		}

		public override int hashCode()
		{
			return name == null ? 0 : String.instancehelper_hashCode(name);
		}

		/// <summary>The name in the default language where the font has one, else the family name.</summary>
		public override string toString()
		{
			return hasLocalizedName() ? localName : name;
		}
	}
}
