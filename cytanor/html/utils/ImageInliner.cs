/*
 * Walks a document's element tree and replaces image references in SRC, list-style-image and
 * background-image attributes with base64 data URIs. inlineImages starts a depth-first crawl from
 * the first root element. replaceImages resolves each reference against the document base, gets
 * encoded data from encodeFromTarget and writes the rewritten attribute set back to the document.
 * encodeFromTarget either downloads a resolvable URL or re-encodes an image held in ImageCache,
 * and keeps results in a per-instance cache. setEmbeddedOnly takes effect only if it is called
 * before inlineImages.
 */
using System;
using java.io;
using java.net;
using java.util;
using java.awt.image;
using javax.imageio;
using javax.swing.text;
using cytanor.html.css;
using cytanor.html.image;
using cytanor.html.parser.converter;

namespace cytanor.html.utils
{
	public class ImageInliner : java.lang.Object
	{
		/// <summary>
		/// Per-instance map from image key to finished data URI, so that later lookups for the same
		/// key skip the fetch.
		/// </summary>
		private Map cache;

		/// <summary>
		/// Maps a lower-case file extension to a MIME type, used when no content type comes from a
		/// connection.
		/// </summary>
		private static Map MIME_TYPES;

		/// <summary>
		/// Attribute keys checked on every element, in this order.
		/// </summary>
		private static List IMAGE_ATTRIBUTES;

		/// <summary>
		/// When true, references that resolve to a URL are left unchanged, so only ImageCache
		/// references are inlined.
		/// </summary>
		private bool embeddedOnly;

		public ImageInliner()
		{
			cache = new HashMap();
		}

		public virtual void inlineImages(SolrivikHtmlDocument doc)
		{
			// Only the first root element and its descendants are visited.
			this.crawl(((AbstractDocument)doc).getRootElements()[0]);
		}

		private void crawl(Element elem)
		{
			if (elem == null)
			{
				return;
			}
			// Each element is rewritten before its children are visited.
			this.replaceImages(elem);
			for (int i = 0; i < elem.getElementCount(); i++)
			{
				this.crawl(elem.getElement(i));
			}
		}

		private void replaceImages(Element elem)
		{
			AttributeSet attributes = elem.getAttributes();
			Iterator iterator = IMAGE_ATTRIBUTES.iterator();
			while (iterator.hasNext())
			{
				object current = iterator.next();
				if (attributes.isDefined(current))
				{
					string url = null;
					object attribute = attributes.getAttribute(current);
					// A UriValue marked none is skipped entirely; other value types fall back to
					// their string form.
					if (attribute is UriValue)
					{
						if (((UriValue)attribute).isNone())
						{
							continue;
						}
						url = ((UriValue)attribute).getUrl();
					}
					else if (attribute is UrlValue)
					{
						url = ((UrlValue)attribute).getUrl();
					}
					else
					{
						url = ((attribute == null) ? "" : java.lang.Object.instancehelper_toString(attribute));
					}
					URL location = this.getLocation(elem, url);
					string text = null;
					// In embedded-only mode a resolvable URL skips this attribute with no change
					// to the element.
					if (location != null && embeddedOnly)
					{
						continue;
					}
					// If the reference neither resolves nor names a cached image, text stays null,
					// yet the attribute is still removed and replaced below.
					if (location != null || ImageCache.isCacheReference(url))
					{
						text = this.encodeFromTarget(location, url);
					}
					SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet(attributes);
					simpleAttributeSet.removeAttribute(current);
					// The CSS value is rebuilt (for example "url(data:image/png;base64,AAA)", or
					// "none" when encoding failed), then the converted value is copied back under
					// the temporary key so both keys agree.
					if (current == TemporaryStyle.Attribute.LIST_STYLE_IMAGE)
					{
						AttributeValue.addCssAtrributes(simpleAttributeSet, CSS.Attribute.LIST_STYLE_IMAGE, (text != null) ? ("url(" + text + ")") : "none", true);
						simpleAttributeSet.addAttribute(TemporaryStyle.Attribute.LIST_STYLE_IMAGE, simpleAttributeSet.getAttribute(CSS.Attribute.LIST_STYLE_IMAGE));
					}
					if (current == TemporaryStyle.Attribute.BACKGROUND_IMAGE)
					{
						AttributeValue.addCssAtrributes(simpleAttributeSet, CSS.Attribute.BACKGROUND_IMAGE, (text != null) ? ("url(" + text + ")") : "none", true);
						simpleAttributeSet.addAttribute(TemporaryStyle.Attribute.BACKGROUND_IMAGE, simpleAttributeSet.getAttribute(CSS.Attribute.BACKGROUND_IMAGE));
					}
					if (current == HTML.Attribute.SRC)
					{
						if (text == null)
						{
							// When SRC cannot be inlined, the original reference becomes the alt
							// text, unless alt is already set.
							if (!simpleAttributeSet.isDefined(HTML.Attribute.ALT))
							{
								AttributeValue attributeValue = AttributeValue.convertValue((SolrivikHtmlDocument)elem.getDocument(), HTML.Tag.IMG, HTML.Attribute.ALT, url);
								if (attributeValue != null)
								{
									simpleAttributeSet.addAttribute(HTML.Attribute.ALT, attributeValue);
								}
							}
						}
						else
						{
							SrcDataValue srcDataValue = new SrcDataValue();
							srcDataValue.setRawData(text);
							srcDataValue.setCSSattribute(current is TemporaryStyle.Attribute);
							simpleAttributeSet.addAttribute(current, srcDataValue);
						}
					}
					((SolrivikHtmlDocument)elem.getDocument()).setElementAttributes(elem, simpleAttributeSet, true);
				}
			}
		}

		private URL getLocation(Element elem, string @ref)
		{
			if (@ref == null)
			{
				return null;
			}
			URL @base = ((SolrivikHtmlDocument)elem.getDocument()).getBase();
			try
			{
				return (@base != null) ? new URL(@base, @ref) : new URL(@ref);
			}
			catch (MalformedURLException)
			{
				return null;
			}
		}

		private string encodeFromTarget(URL target, string urlString)
		{
			// The lookup key is the resolved URL when there is one, otherwise the raw reference
			// string.
			if (cache.containsKey((target != null) ? ((object)target) : ((object)urlString)))
			{
				return (string)cache.get((target != null) ? ((object)target) : ((object)urlString));
			}
			byte[] data = null;
			string extension = "png";
			string contentType = null;
			try
			{
				if (target != null)
				{
					URLConnection connection = ImageFetcher.openConnection(target, -1);
					contentType = connection.getContentType();
					data = getDataFromURL(connection);
					string path = target.getPath();
					// The extension is taken after the last dot of the path, lower-cased; for
					// example, /img/Logo.PNG gives "png".
					if (java.lang.String.instancehelper_indexOf(path, 46) >= 0)
					{
						extension = java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_substring(path, java.lang.String.instancehelper_lastIndexOf(path, 46) + 1));
					}
				}
				else
				{
					java.awt.Image cachedImage = ImageCache.getStaticInstance().getCachedImage(urlString, null);
					if (cachedImage is RenderedImage)
					{
						ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
						try
						{
							// Images without alpha are written as JPEG; images with alpha stay PNG
							// so transparency is kept.
							if (!((RenderedImage)cachedImage).getColorModel().hasAlpha())
							{
								extension = "jpg";
							}
							if (ImageIO.write((RenderedImage)cachedImage, java.lang.String.instancehelper_toUpperCase(extension), byteArrayOutputStream))
							{
								data = byteArrayOutputStream.toByteArray();
							}
						}
						catch (IOException ex)
						{
							if (Logger.doesLog(1))
							{
								Logger.error(ex);
							}
						}
					}
				}
				// A failed fetch or encode gives null, which replaceImages treats as not inlined.
				if (data == null)
				{
					return null;
				}
				string encoded = Base64.encodeBytes(data, 0, data.Length, 0);
				// The content type comes from the connection first, then from the extension map,
				// then falls back to image/jpeg.
				if (contentType == null)
				{
					contentType = (string)MIME_TYPES.get(java.lang.String.instancehelper_toLowerCase(extension));
				}
				if (contentType == null)
				{
					contentType = (string)MIME_TYPES.get("jpg");
				}
				encoded = "data:" + contentType + ";base64," + encoded;
				cache.put(target, encoded);
				return encoded;
			}
			catch (Exception ex)
			{
				if (Logger.doesLog(1))
				{
					Logger.error(ex);
				}
			}
			return null;
		}

		private byte[] getDataFromURL(URLConnection connection)
		{
			ByteArrayOutputStream byteArrayOutputStream = null;
			InputStream inputStream = null;
			try
			{
				inputStream = ImageFetcher.openStream(connection);
				byteArrayOutputStream = new ByteArrayOutputStream();
				byte[] buffer = new byte[4096];
				int count;
				// Copies 4096-byte chunks until read returns zero or end of stream.
				while ((count = inputStream.read(buffer)) > 0)
				{
					byteArrayOutputStream.write(buffer, 0, count);
				}
				return byteArrayOutputStream.toByteArray();
			}
			catch (Exception ex)
			{
				// Read errors are only logged as warnings. The method then returns null, and both
				// streams are closed in the finally block.
				if (Logger.doesLog(2))
				{
					Logger.warning(java.lang.Throwable.instancehelper_getMessage(ex));
				}
			}
			finally
			{
				if (byteArrayOutputStream != null)
				{
					try
					{
						byteArrayOutputStream.close();
					}
					catch (IOException)
					{
					}
				}
				if (inputStream != null)
				{
					try
					{
						inputStream.close();
					}
					catch (IOException)
					{
					}
				}
			}
			return null;
		}

		public virtual void setEmbeddedOnly(bool embeddedOnly)
		{
			this.embeddedOnly = embeddedOnly;
		}

		/// <summary>
		/// Fills the shared MIME table and the ordered list of image attribute keys once for all
		/// instances.
		/// </summary>
		static ImageInliner()
		{
			ImageInliner.MIME_TYPES = new HashMap();
			ImageInliner.IMAGE_ATTRIBUTES = new ArrayList();
			ImageInliner.MIME_TYPES.put("gif", "image/gif");
			ImageInliner.MIME_TYPES.put("jpeg", "image/jpeg");
			ImageInliner.MIME_TYPES.put("jpg", "image/jpeg");
			ImageInliner.MIME_TYPES.put("jpe", "image/jpeg");
			ImageInliner.MIME_TYPES.put("png", "image/png");
			ImageInliner.MIME_TYPES.put("tif", "image/tiff");
			ImageInliner.MIME_TYPES.put("tiff", "image/tiff");
			ImageInliner.MIME_TYPES.put("tif", "image/tiff");
			ImageInliner.MIME_TYPES.put("bmp", "image/bmp");
			ImageInliner.MIME_TYPES.put("ico", "image/x-icon");
			ImageInliner.IMAGE_ATTRIBUTES.add(HTML.Attribute.SRC);
			ImageInliner.IMAGE_ATTRIBUTES.add(TemporaryStyle.Attribute.LIST_STYLE_IMAGE);
			ImageInliner.IMAGE_ATTRIBUTES.add(TemporaryStyle.Attribute.BACKGROUND_IMAGE);
		}
	}
}
