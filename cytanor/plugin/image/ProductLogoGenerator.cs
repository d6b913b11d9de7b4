/*
 * Builds PNG logo bytes at a requested height: either the logo image alone inside a transparent
 * border, or the image followed by the title drawn as text. getLogo turns a supplied or configured
 * location into a URL (web address, persistence entry or file) and passes it to
 * generateProductLogo. generateProductLogo fills a null URL or title from the application
 * description, lets an optional provider supply the image, and renders with Java2D. Results go
 * into three static byte caches keyed by height, which are cleared when the last seen title, URL
 * or icon flag changes.
 */
namespace cytanor.plugin.image {
	using System;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using IKVM.Runtime;

	[SourceFile("SourceFile")]
	public class ProductLogoGenerator : java.lang.Object {

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(275)]
		private static java.awt.image.BufferedImage createImage(int width, int height) {
			// Type 2 is the ARGB image type, so every pixel that is not drawn stays transparent,
			// including the border.
			return new java.awt.image.BufferedImage(width, height, 2);
		}

		/// <summary>
		/// Every canvas in generateProductLogo gets these hints right after getGraphics and before
		/// anything is drawn, so scaled images and text are antialiased.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 72, 162, 113, 113, 113, 115})]
		private static void applyRenderingHints(java.awt.Graphics2D gd) {
			gd.setRenderingHint(java.awt.RenderingHints.KEY_TEXT_ANTIALIASING, java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
			gd.setRenderingHint(java.awt.RenderingHints.KEY_RENDERING, java.awt.RenderingHints.VALUE_RENDER_QUALITY);
			gd.setRenderingHint(java.awt.RenderingHints.KEY_ANTIALIASING, java.awt.RenderingHints.VALUE_ANTIALIAS_ON);
			gd.setRenderingHint(java.awt.RenderingHints.KEY_INTERPOLATION, java.awt.RenderingHints.VALUE_INTERPOLATION_BILINEAR);
		}

		/// <summary>
		/// Returns PNG bytes, or null when anything throws, because the catch at the end logs a
		/// warning instead of rethrowing. The URL is read with ImageIO, so a URL that is null after
		/// the fallback fails into that null return.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 111, 161, 76, 104, 116, 106, 100, 138, 100, 138, 105, 138, 104, 103, 117, 107, 135, 122, 107, 107, 140, 117, 107, 107, 204, 100, 106, 168, 136, 100, 116, 101, 175, 107, 126, 168, 101, 101, 140, 105, 101, 146, 126, 143, 105, 149, 107, 111, 136, 148, 104, 112, 106, 100, 180, 170, 113, 119, 136, 108, 111, 136, 106, 107, 119, 106, 108, 108, 146, 127, 21, 118, 151, 106, 127, 45, 108, 107, 107, 134, 105, 101, 146, 126, 143, 137, 127, 4, 107, 111, 136, 148, 106, 159, 26, 119, 146, 104, 112, 106, 100, 173, 127, 2, 99, 141})]
		public static byte[] generateProductLogo(java.net.URL logoURL, string title, int targetHeight, bool icononly, bool inverseTextColor, bool vendorLogo, bool cacheLogo) {
			try {
				ServerPluginManager me = ServerPluginManager.getInstance();
				ApplicationDescription ap = (ApplicationDescription) me.getSingleInstance(ikvm.@internal.ClassLiteral<ApplicationDescription>.Value);
				RemoteGuiInformation ri = ap.getRemoteGuiInformation();
				if (logoURL == null) {
					logoURL = ri.getLogoURL();
				}
				if (title == null) {
					title = ri.getTitle();
				}
				if (cytanor.lib.util.StringFunctions.isEmpty(title)) {
					title = ap.getApplicationName();
				}
				// The vendor cache replaces this default when vendorLogo is set. The icon path
				// uses iconLogoCache instead.
				java.util.HashMap cache = titleLogoCache;
				// A new title clears only the title cache, while a new URL or icon flag also
				// clears the icon cache. The vendor cache is never cleared here.
				if (cacheLogo) {
					if (cachedTitle == null || !java.lang.String.instancehelper_equals(cachedTitle, title)) {
						titleLogoCache.clear();
						cachedTitle = title;
					}
					if (cachedLogoURL == null || !java.lang.String.instancehelper_equals(cachedLogoURL, logoURL.toString())) {
						titleLogoCache.clear();
						iconLogoCache.clear();
						cachedLogoURL = logoURL.toString();
					}
					if (cachedIconOnly == null || cachedIconOnly.booleanValue() != icononly) {
						titleLogoCache.clear();
						iconLogoCache.clear();
						cachedIconOnly = java.lang.Boolean.valueOf(icononly);
					}
				}
				// The vendor title is set after the cache checks, so it never becomes cachedTitle.
				if (vendorLogo) {
					title = ap.getApplicationName();
					cache = vendorLogoCache;
				}
				// The image fills three quarters of the height. For example, 40 gives 30, leaving
				// a 5-pixel border above and below.
				int innerheight = targetHeight * 3 / 4;
				java.awt.image.BufferedImage providerImage = null;
				ProductLogoProvider provider = (ProductLogoProvider) me.getOptionalInstance(ikvm.@internal.ClassLiteral<ProductLogoProvider>.Value);
				if (provider != null) {
					providerImage = provider.provideLogo(title, innerheight, icononly, inverseTextColor);
				}
				java.awt.Font font;
				// A logo from the provider is used as the whole result in place of the
				// icon-plus-text layout, and goes through the icon path without the icon cache.
				if (icononly || providerImage != null) {
					// The icon cache key is targetHeight alone, and provider images are never read
					// from it or stored in it.
					byte[] data2 = !cacheLogo || providerImage != null ? null : (byte[]) iconLogoCache.get(java.lang.Integer.valueOf(targetHeight));
					if (data2 == null) {
						java.awt.Image image2;
						int iw;
						if (providerImage != null) {
							image2 = providerImage;
							iw = providerImage.getWidth();
						} else {
							java.awt.image.BufferedImage originIcon = javax.imageio.ImageIO.read(logoURL);
							if (originIcon == null) {
								throw new java.io.FileNotFoundException(logoURL.toString());
							}
							// Keeps the aspect ratio. For example, a 100x50 source at innerheight
							// 30 gives iw = round(2 * 30) = 60, and with a border of 5 the canvas
							// is 70 wide.
							iw = (int) java.lang.Math.round(originIcon.getWidth() / (double) originIcon.getHeight() * innerheight);
							image2 = originIcon.getScaledInstance(iw, innerheight, java.awt.Image.SCALE_SMOOTH);
						}
						int border = (targetHeight - innerheight) / 2;
						int rw = ByteCodeHelper.d2i(global::System.Math.Ceiling((double) (iw + border * 2)));
						java.awt.image.BufferedImage res = createImage(rw, targetHeight);
						java.awt.Graphics2D gd = (java.awt.Graphics2D) res.getGraphics();
						applyRenderingHints(gd);
						gd.drawImage(image2, border, border, iw, innerheight, null);
						java.io.ByteArrayOutputStream stream = new java.io.ByteArrayOutputStream();
						javax.imageio.ImageIO.write(res, "PNG", stream);
						data2 = stream.toByteArray();
						if (cacheLogo && providerImage == null) {
							iconLogoCache.put(java.lang.Integer.valueOf(targetHeight), data2);
						}
					}
					return data2;
				}
				// The sign encodes the text colour in the key. For example, height 40 with inverse
				// text is key -40, and without it is key 40.
				java.lang.Integer theightc = java.lang.Integer.valueOf(targetHeight * (!inverseTextColor ? 1 : -1));
				byte[] data = !cacheLogo ? null : (byte[]) cache.get(theightc);
				if (data == null) {
					// The canvas is only used to measure text. The text may use up to 95% of the
					// width left after one height's worth is set aside for the icon.
					java.awt.image.BufferedImage imia = createImage(targetHeight * 7, targetHeight);
					java.awt.Graphics2D gd2 = (java.awt.Graphics2D) imia.getGraphics();
					applyRenderingHints(gd2);
					font = gd2.getFont();
					java.awt.Font boldfont = font.deriveFont(3);
					java.awt.font.TextLayout layout = new java.awt.font.TextLayout(title, boldfont, gd2.getFontRenderContext());
					double tw = imia.getWidth();
					double th = imia.getHeight();
					float fh = java.lang.Math.min(imia.getHeight(), innerheight);
					// tw and th start at the full canvas size, so the loop runs at least once. For
					// example, with height 40 the font shrinks from 29 downward until the text is
					// under 228 wide and under 32 high.
					while (tw >= (imia.getWidth() - targetHeight) * 0.95 || th >= imia.getHeight() * 0.8) {
						fh -= 1.0F;
						boldfont = boldfont.deriveFont(fh);
						layout = new java.awt.font.TextLayout(title, boldfont, gd2.getFontRenderContext());
						java.awt.geom.Rectangle2D bounds = layout.getBounds();
						// The box from the ascent, descent and twice the leading is joined with
						// the glyph bounds, so the measured size covers both the line box and any
						// overhanging glyphs.
						float baseline = -layout.getAscent() - layout.getLeading() * 2.0F;
						float height = layout.getAscent() + layout.getDescent() + 2.0F * layout.getLeading();
						java.awt.geom.Rectangle2D r2d = new java.awt.geom.Rectangle2D.Float(0.0F, baseline, layout.getAdvance(), height);
						java.awt.geom.Rectangle2D bounds2 = r2d.createUnion(bounds);
						tw = (double) bounds2.getWidth();
						th = (double) bounds2.getHeight();
					}
					java.awt.image.BufferedImage logo = javax.imageio.ImageIO.read(logoURL);
					if (logo == null) {
						throw new java.io.FileNotFoundException(logoURL.toString());
					}
					int iw2 = (int) java.lang.Math.round(logo.getWidth() / (double) logo.getHeight() * innerheight);
					java.awt.Image image = logo.getScaledInstance(iw2, innerheight, java.awt.Image.SCALE_SMOOTH);
					int border2 = (targetHeight - innerheight) / 2;
					// The width adds back the 5% margin the loop reserved, plus the icon and both
					// borders. For example, tw 190, iw2 60 and border2 5 give ceil(200 + 60 + 10)
					// = 270.
					int rw2 = ByteCodeHelper.d2i(global::System.Math.Ceiling(tw / 0.95 + iw2 + border2 * 2));
					java.awt.image.BufferedImage res2 = createImage(rw2, targetHeight);
					java.awt.Graphics2D gd3 = (java.awt.Graphics2D) res2.getGraphics();
					applyRenderingHints(gd3);
					gd3.drawImage(image, border2, border2, iw2, innerheight, null);
					gd3.setFont(boldfont);
					// Puts the measured text block in the middle of the height. The baseline sits
					// half the text height below the centre, raised by the descent and twice the
					// leading.
					int ty = ByteCodeHelper.d2i(res2.getHeight(null) / 2 + th / 2.0 - (double) layout.getDescent() - (double) (layout.getLeading() * 2.0F));
					// White text is the default, and black is used when inverseTextColor is set.
					gd3.setColor(inverseTextColor ? global::java.awt.Color.BLACK : global::java.awt.Color.WHITE);
					// The text starts one border after the icon, so the gap between icon and text
					// equals the outer border.
					gd3.drawString(title, iw2 + border2 * 2, ty);
					java.io.ByteArrayOutputStream stream2 = new java.io.ByteArrayOutputStream();
					javax.imageio.ImageIO.write(res2, "PNG", stream2);
					data = stream2.toByteArray();
					if (cacheLogo) {
						cache.put(theightc, data);
					}
				}
				return data;
			} catch (global::System.Exception ex) {
				cytanor.logging.LogManager.getApplicationLogger().warn(ex);
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(36)]
		public ProductLogoGenerator() {
		}

		/// <summary>
		/// Resolves the logo location and then renders it. Returns null without rendering only when
		/// no URL is found and fallbackToGenerated is false. With vendorLogo, resolution is skipped
		/// and the URL stays null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 127, 129, 83, 100, 103, 100, 101, 114, 100, 119, 195, 141, 106, 127, 8, 197, 112, 106, 111, 106, 138, 99, 111, 255, 9, 69, 3, 163, 133, 112, 111, 222, 3, 99, 205, 104, 163})]
		public static byte[] getLogo(string providedLogoURL, string title, int targetHeight, bool icononly, bool inverseTextColor, bool vendorLogo, bool fallbackToGenerated, bool cacheLogo) {
			java.net.URL logoURL = null;
			if (!vendorLogo) {
				string logourl = providedLogoURL;
				if (logourl == null) {
					logourl = (string) logoURLConfig.get();
					// When no URL is passed in, the configured text flag can force icon-only
					// output. A caller that passes its own URL keeps its own flag.
					if (!icononly && !((java.lang.Boolean) logoWithTextConfig.get()).booleanValue()) {
						icononly = true;
					}
				}
				if (!cytanor.lib.util.StringFunctions.isEmpty(logourl)) {
					java.net.URL remoteLogo = cytanor.lib.util.IOFunctions.getURLFromString(logourl);
					// An http or https address is accepted first, but the path checks below can
					// still replace it with a local match.
					if (java.lang.String.instancehelper_equals("http", remoteLogo.getProtocol()) || java.lang.String.instancehelper_equals("https", remoteLogo.getProtocol())) {
						logoURL = remoteLogo;
					}
					try {
						// Relative paths are looked up in persistence, and absolute paths must
						// exist on disk.
						java.nio.file.Path path = java.nio.file.Paths.get(logourl, new string[0]);
						if (!path.isAbsolute()) {
							cytanor.persistence.PersistenceEntry persistenceLogo = cytanor.persistence.Persistence.getInstance().resolve(logourl);
							if (persistenceLogo.exists()) {
								logoURL = persistenceLogo.toURL();
							}
						} else if (path.toFile().exists()) {
							logoURL = path.toUri().toURL();
						}
					} catch (global::System.Exception ex) {
						// Only throwables that do not map to java.lang.Exception are rethrown.
						// Invalid paths and similar exceptions are ignored, so the file check can
						// still run.
						if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None) == null) {
							throw;
						}
					}
					// As a last attempt, an existing regular file at the string is turned into a
					// file URL. An IOException is logged at debug level only.
					if (logoURL == null) {
						try {
							java.nio.file.Path filePath = java.nio.file.Paths.get(logourl, new string[0]);
							if (filePath.toFile().isFile()) {
								logoURL = cytanor.lib.util.IOFunctions.getFileURL(logourl);
							}
						} catch (java.io.IOException ex) {
							cytanor.logging.LogManager.getApplicationLogger().debug(ex);
						}
					}
				}
				if (logoURL == null && !fallbackToGenerated) {
					return null;
				}
			}
			// A null URL reaches the generator, which then uses the remote GUI logo URL.
			return generateProductLogo(logoURL, title, targetHeight, icononly, inverseTextColor, vendorLogo, cacheLogo);
		}

		/// <summary>
		/// Both config values are read on every getLogo call without a supplied URL, not cached
		/// here.
		/// </summary>
		[ModifiersAttribute(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		[SignatureAttribute("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		private static cytanor.config.ConfigValue logoURLConfig;

		[ModifiersAttribute(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		[SignatureAttribute("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
		private static cytanor.config.ConfigValue logoWithTextConfig;

		/// <summary>
		/// The three caches map a height key to finished PNG bytes, and all callers share them.
		/// </summary>
		[SignatureAttribute("Ljava/util/HashMap<Ljava/lang/Integer;[B>;")]
		private static java.util.HashMap titleLogoCache;

		[SignatureAttribute("Ljava/util/HashMap<Ljava/lang/Integer;[B>;")]
		private static java.util.HashMap vendorLogoCache;

		[SignatureAttribute("Ljava/util/HashMap<Ljava/lang/Integer;[B>;")]
		private static java.util.HashMap iconLogoCache;

		/// <summary>
		/// These record the title, URL and icon flag from the last caching call. A difference from
		/// them decides which caches generateProductLogo clears.
		/// </summary>
		private static string cachedTitle;
		private static string cachedLogoURL;
		private static java.lang.Boolean cachedIconOnly;

		[LineNumberTable(new byte[] {159, 133, 130, 117, 149, 107, 107, 107, 103, 103})]
		static ProductLogoGenerator() {
			logoURLConfig = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.IMPRINT_LOGO_URL);
			logoWithTextConfig = new cytanor.config.ConfigValue(cytanor.config.ConfigKey.IMPRINT_LOGO_WITH_TEXT);
			titleLogoCache = new java.util.HashMap();
			vendorLogoCache = new java.util.HashMap();
			iconLogoCache = new java.util.HashMap();
			// Starting as null makes the first caching call take each clear branch and record its
			// values.
			cachedTitle = null;
			cachedLogoURL = null;
			cachedIconOnly = null;
		}
	}
}
