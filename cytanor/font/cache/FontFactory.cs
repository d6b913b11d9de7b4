/*
 * Returns java.awt.Font objects for a name, style and size, cached in a static concurrent map
 * while a lock on that map is held. When the normalized name has a file alias, the font is created
 * from that file, then sized and styled. A failed load is recorded with the missingFont sentinel,
 * so the file is not read again for that key. Without an alias, or after a failure, a logical AWT
 * font built from the name is cached under a second key of a different form.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.logging;
namespace cytanor.font.cache
{
	[SourceFile("SourceFile")]
	public class FontFactory : java.lang.Object
	{
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/awt/Font;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.util.Map fonts;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.awt.Font missingFont;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void RunClassInit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 66, 105, 102, 99, 104, 109, 103, 127,
			14, 115, 108, 103, 132, 105, 106, 100, 106, 105,
			255, 20, 70, 133, 125, 255, 20, 57, 99, 109,
			159, 4, 133, 125, 255, 5, 61, 135, 125, 148,
			240, 69, 100, 105, 107, 107, 106, 115, 100, 106,
			175, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.awt.Font getFont(string name, int style, int size)
		{
			string normalizedName = FontNameNormalizer.NormalizeFontName(name, style);
			// Normalization uses the caller's full style, while the keys and deriveFont use only
			// bits 0..1.
			style &= 3;
			java.awt.Font font = null;
			string fontFile = FontAliasTable.GetAlias(normalizedName);
			lock (fonts)
			{
				if (fontFile != null)
				{
					// For example, normalized name 'arial1', size 12 and alias file f.ttf give the
					// key 'arial1~12~f.ttf'.
					string key = new java.lang.StringBuilder().append(normalizedName).append('~').append(size).append('~').append(fontFile).toString();
					font = (java.awt.Font)fonts.get(key);
					// Loading is skipped both when a font is already cached and when the key is
					// marked with missingFont.
					if (font != missingFont && font == null)
					{
						java.io.FileInputStream input = null;
						try
						{
							input = new java.io.FileInputStream(fontFile);
							// Format 0 is Font.TRUETYPE_FONT.
							font = java.awt.Font.createFont(0, input);
							if (font != null)
							{
								// The size is applied first as a float and then the style; each
								// deriveFont call returns a new Font.
								font = font.deriveFont((float)size);
								font = font.deriveFont(style);
								fonts.put(key, font);
							}
						}
						catch (java.awt.FontFormatException formatError)
						{
							LogManager.getApplicationLogger().warn(formatError);
							fonts.put(key, missingFont);
						}
						catch (java.io.IOException ioError)
						{
							LogManager.getApplicationLogger().warn(ioError);
							fonts.put(key, missingFont);
						}
						finally
						{
							if (input != null)
							{
								try
								{
									input.close();
								}
								catch (Exception closeError)
								{
									if (ByteCodeHelper.MapException<java.lang.Exception>(closeError, ByteCodeHelper.MapFlags.None) == null)
									{
										throw;
									}
								}
							}
						}
					}
				}

				if (font == null || font == missingFont)
				{
					// The fallback key appends style and size as raw chars; for example, bold at
					// size 12 appends the chars with codes 1 and 12 to the name.
					java.lang.StringBuffer keyBuffer = new java.lang.StringBuffer(name);
					keyBuffer.append((char)style);
					keyBuffer.append((char)size);
					string fallbackKey = keyBuffer.toString();
					font = (java.awt.Font)fonts.get(fallbackKey);
					if (font == null)
					{
						font = new java.awt.Font(name, style, size);
						fonts.put(fallbackKey, font);
					}
				}
			}

			return font;
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 130, 176
		})]
		static FontFactory()
		{
			fonts = new java.util.concurrent.ConcurrentHashMap(128);
			// Sentinel that marks alias files which failed to load; it is compared by reference,
			// never by equals.
			missingFont = new java.awt.Font("NULL", java.awt.Font.PLAIN, 0);
		}
	}
}
