/*
 * Paints a box's CSS background: a fill color plus an optional image that is sized, positioned and
 * tiled over the box area. Construction reads the element's background style values and, when an
 * image URI is set, starts loading it through a shared image cache with an ImageHandler as
 * observer. Each paintBackground call fills the color, then clips to the box and draws image tiles
 * anchored at an origin recorded from the reference view, so fragments of one element share a tile
 * grid. As image data arrives, the handler schedules repaints of the last painted rectangle and
 * reports finished or failed loads to the render context.
 */
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.image;
using cytanor.html.parser.converter;
using IKVM.Runtime;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;
using java.net;
using javax.swing.text;
using Object = java.lang.Object;

namespace cytanor.html.views
{
	public class BackgroundPainter : Object, IBackgroundPainter
	{
		/// <summary>
		/// Per-element image state: the style URI, repeat mode and position are filled by init, and
		/// the loaded image and its observer by loadImage.
		/// </summary>
		private class ImageData : Object
		{
			internal AnimationObserver imageObserver;

			internal RemoteImage image;

			internal UriValue backgroundImage;

			internal int repeat;

			internal BackgroundPosition bgPosition;
		}

		/// <summary>
		/// Receives AWT image-loading callbacks for the background image and tells the cache
		/// whether animation is enabled.
		/// </summary>
		private class ImageHandler : Object, ImageObserver, AnimationObserver
		{
			private readonly bool animate;

			private readonly BackgroundPainter painter;

			public bool imageUpdate(Image img, int flags, int x, int y, int newWidth, int newHeight)
			{
				// Returning false tells AWT to stop sending updates, because a painter whose view
				// is gone or detached no longer needs them.
				if (painter.view == null || painter.view.getParent() == null)
				{
					return false;
				}
				// 192 is ImageObserver ERROR|ABORT: the load is reported as done and the image
				// dropped, so paintBackground skips drawing it.
				if ((flags & 192) != 0)
				{
					painter.getReferenceView().getRenderContext().notifyImageLoadDone(painter.fetcher);
					painter.imageData.image = null;
					return false;
				}
				// 48 is FRAMEBITS|ALLBITS, so a ready frame repaints quickly; 8 (SOMEBITS) marks
				// only partial data and waits longer before repainting.
				if ((flags & 48) != 0)
				{
					painter.getReferenceView().getRenderContext().notifyImageLoadDone(painter.fetcher);
					painter.repaint(10L);
				}
				else if ((flags & 8) != 0)
				{
					painter.repaint(100L);
				}
				// Updates keep coming until ALLBITS is set, so an animated image that sends only
				// FRAMEBITS keeps its observer registered.
				return (flags & 32) == 0;
			}

			public bool doAnimate()
			{
				return animate;
			}

			public ImageHandler(BackgroundPainter painter, bool doAnimate)
			{
				this.painter = painter;
				animate = doAnimate;
			}
		}

		/// <summary>
		/// Reference view: its element and start offset decide which fragment sets the tiling
		/// origin; it is set by the constructor, by setReferenceView or by the first paint.
		/// </summary>
		private BoxView view;

		private readonly Element elem;

		private ColorValue backgroundValue;

		private BackgroundSize backgroundSize;

		private bool initDone = false;

		/// <summary>
		/// Origin of the reference fragment's last paint; int.MinValue in both fields means no
		/// origin has been recorded yet.
		/// </summary>
		private int refX = int.MinValue;

		private int refY = int.MinValue;

		private ImageData imageData = null;

		/// <summary>
		/// Bounds of the most recent image paint, which repaint uses to invalidate only that area.
		/// </summary>
		private Rectangle lastPaint = new Rectangle();

		/// <summary>
		/// Cache handle of the image, reported to the render context when loading starts and ends.
		/// </summary>
		private RemoteImage fetcher;

		private RenderContext renderContext;

		public virtual void paintBackground(Graphics g, int x, int y, int width, int height, BoxView currentView)
		{
			BoxView view = this.view;
			if (view == null)
			{
				this.view = currentView;
			}
			// Until an origin is recorded, whichever view paints first becomes the reference view.
			if (refX == int.MinValue && refY == int.MinValue)
			{
				this.view = currentView;
			}
			view = this.view;
			// Only the fragment that matches the reference view's element and start offset updates
			// the origin, so every other fragment tiles from the same anchor.
			if (view != null && view.getElement() == currentView.getElement() && this.view.getStartOffset() == currentView.getStartOffset())
			{
				refX = x;
				refY = y;
			}
			ColorValue colorValue = backgroundValue;
			if (colorValue != null && !colorValue.isTransparent())
			{
				Color value = colorValue.getValue();
				g.setColor(value);
				g.fillRect(x, y, width, height);
			}
			Shape clip = g.getClip();
			bool clipChanged = false;
			if (imageData != null && imageData.image != null)
			{
				lastPaint.setBounds(new Rectangle(x, y, width, height));
				if (imageData.image != null && imageData.image.getWidth() > 0 && imageData.image.getHeight() > 0)
				{
					Rectangle rectangle = new Rectangle(x, y, width, height);
					Rectangle clipBounds = g.getClipBounds();
					if (clipBounds != null)
					{
						rectangle = rectangle.intersection(clipBounds);
					}
					// Nothing is drawn when the box lies wholly outside the current clip.
					if (rectangle.height <= 0 || rectangle.getHeight() <= 0.0 || rectangle.width <= 0)
					{
						return;
					}
					g.setClip(rectangle);
					clipChanged = true;
					Dimension imageSize = getImageSize(width, height);
					int num = imageSize.width;
					int num2 = imageSize.height;
					if (num == 0 || num2 == 0)
					{
						g.setClip(clip);
						return;
					}
					int val = refX;
					int val2 = refY;
					BackgroundPosition bgPosition = imageData.bgPosition;
					if (bgPosition != null)
					{
						// Percent positions move the origin by a share of the free space: 50% of a
						// 300-wide box holding a 100-wide tile adds 100.
						val = ByteCodeHelper.f2i(val + bgPosition.getPercentX().calculateValue(width - num, getReferenceView()));
						val2 = ByteCodeHelper.f2i(val2 + bgPosition.getPercentY().calculateValue(height - num2, getReferenceView()));
					}
					int num3 = Math.min(x + width, rectangle.x + rectangle.width);
					int num4 = Math.min(y + height, rectangle.y + rectangle.height);
					int num5;
					if (num == -1)
					{
						num5 = 0;
					}
					else
					{
						// Non-negative modulo that aligns the first tile to the origin's grid:
						// with x 10, origin 25 and tile width 20, (-15 % 20 + 20) % 20 is 5, so
						// tiling starts at 5.
						num5 = ((x - val) % num + num) % num;
					}
					int val3 = x - num5;
					// Moves the start to the last tile edge at or before the clip's left side,
					// skipping tiles wholly left of the clip: with clip x 50 in the example, num8
					// is 45, num10 is 2 and the start becomes 45.
					int num8 = rectangle.x - val3;
					int num10;
					if (num == -1)
					{
						num10 = -num8;
					}
					else
					{
						num10 = num8 / num;
					}
					val3 += num10 * num;
					int num13;
					if (num2 == -1)
					{
						num13 = 0;
					}
					else
					{
						// The same alignment is done vertically against the origin's y value and
						// the clip's top edge.
						num13 = ((y - val2) % num2 + num2) % num2;
					}
					int val4 = y - num13;
					int num16 = rectangle.y - val4;
					int num18;
					if (num2 == -1)
					{
						num18 = -num16;
					}
					else
					{
						num18 = num16 / num2;
					}
					val4 += num18 * num2;
					// Case 0 tiles both axes from the clip-aligned starts; cases 1 and 2 repeat
					// along one axis only, beginning at the positioned origin; case 3 draws a
					// single image at the origin; any other value draws nothing.
					switch (imageData.repeat)
					{
					case 0:
						for (int i = val3; i < num3; i += num)
						{
							for (int j = val4; j < num4; j += num2)
							{
								g.drawImage(imageData.image.getContent(), i, j, num, num2, imageData.imageObserver);
							}
						}
						break;
					case 1:
						for (int i = val; i < num3; i += num)
						{
							g.drawImage(imageData.image.getContent(), i, val2, num, num2, imageData.imageObserver);
						}
						break;
					case 2:
						for (int j = val2; j < num4; j += num2)
						{
							g.drawImage(imageData.image.getContent(), val, j, num, num2, imageData.imageObserver);
						}
						break;
					case 3:
						g.drawImage(imageData.image.getContent(), val, val2, num, num2, imageData.imageObserver);
						break;
					}
				}
			}
			if (clipChanged)
			{
				g.setClip(clip);
			}
		}

		private void repaint(long delay)
		{
			// Asks the container to repaint the last painted background area within the given
			// delay in milliseconds; nothing happens before the first image paint.
			if (view != null)
			{
				java.awt.Container container = view.getContainer();
				if (container != null && !lastPaint.isEmpty())
				{
					container.repaint(delay, lastPaint.x, lastPaint.y, lastPaint.width, lastPaint.height);
				}
			}
		}

		private void init(bool useMargins)
		{
			// Color and size are always read; the repeat type and position are read only when an
			// image URI is present.
			backgroundSize = (BackgroundSize)StyleResolver.getAttributeValue(elem, AttributeFinder.BACKGROUND_SIZE);
			backgroundValue = (ColorValue)StyleResolver.getAttributeValue(elem, AttributeFinder.BACKGROUND_COLOR);
			UriValue uriValue = (UriValue)StyleResolver.getAttributeValue(elem, AttributeFinder.BACKGROUND_IMAGE);
			if (uriValue != null && !uriValue.isNone())
			{
				imageData = new ImageData();
				imageData.backgroundImage = uriValue;
				BackgroundRepeat backgroundRepeat = (BackgroundRepeat)StyleResolver.getAttributeValue(elem, AttributeFinder.BACKGROUND_REPEAT);
				if (backgroundRepeat != null)
				{
					imageData.repeat = backgroundRepeat.getRepeatType();
				}
				imageData.bgPosition = (BackgroundPosition)StyleResolver.getAttributeValue(elem, AttributeFinder.BACKGROUND_POSITION);
				View parent = ((view == null) ? null : view.getParent());
				// If the root view's painter already holds the same image URI, loading is skipped
				// and imageData.image stays null, so this painter paints only its color.
				if (parent is HtmlRootView)
				{
					IBoxPainter box = ((HtmlRootView)parent).getBox();
					if (box is BackgroundPainter)
					{
						BackgroundPainter backgroundPainter = (BackgroundPainter)box;
						if (backgroundPainter.imageData != null && uriValue.Equals(backgroundPainter.imageData.backgroundImage))
						{
							return;
						}
					}
				}
				loadImage();
			}
		}

		private void loadImage()
		{
			if (imageData == null)
			{
				imageData = new ImageData();
			}
			if (imageData.backgroundImage != null)
			{
				SolrivikHtmlDocument solrivikHtmlDocument = (SolrivikHtmlDocument)elem.getDocument();
				URL url = solrivikHtmlDocument.getBase();
				try
				{
					// Without a document base, relative URLs resolve against the ./bin/ directory;
					// a base URL carried by the URI value overrides both.
					if (url == null)
					{
						url = new File("./bin/").toURI().toURL();
					}
					if (imageData.backgroundImage.getBaseURL() != null)
					{
						url = imageData.backgroundImage.getBaseURL();
					}
					URL url2 = new URL(url, imageData.backgroundImage.getUrl());
					// The handler's animate flag comes from comparing the document's media
					// property with "print".
					imageData.imageObserver = new ImageHandler(this, ((AbstractDocument)solrivikHtmlDocument).getProperty(SolrivikHtmlDocument.PROPERTY_MEDIA) != (object)"print");
					fetcher = ImageCache.getStaticInstance().getImage(url2.toString(), url, solrivikHtmlDocument.getTimeoutProvider(), false, imageData.imageObserver);
					// The context given at construction is preferred; otherwise the reference view
					// must already be set at this point.
					RenderContext renderContext = ((this.renderContext == null) ? view.getRenderContext() : this.renderContext);
					imageData.image = fetcher;
					// A status of at most 1 is reported to the render context as a load in
					// progress, and ImageHandler later reports it done.
					if (fetcher != null && fetcher.getStatus() <= 1)
					{
						renderContext.notifyImageLoad(fetcher);
					}
					if (imageData.image != null)
					{
						imageData.image.getHeight();
					}
				}
				catch (MalformedURLException)
				{
				}
			}
		}

		public virtual BoxView getReferenceView()
		{
			return view;
		}

		/// <summary>
		/// Returns one tile's drawn size in pixels; contain and cover scale uniformly, so a 100x50
		/// image in a 300x300 box becomes 300x150 for contain (factor 3) and 600x300 for cover
		/// (factor 6).
		/// </summary>
		private Dimension getImageSize(int viewWidth, int viewHeight)
		{
			int width = imageData.image.getWidth();
			int height = imageData.image.getHeight();
			if (backgroundSize == null || backgroundSize.isAuto())
			{
				return new Dimension(width, height);
			}
			if (backgroundSize.isContain())
			{
				double num = Math.min((double)viewWidth / (double)width, (double)viewHeight / (double)height);
				return new Dimension((int)Math.round(width * num), (int)Math.round(height * num));
			}
			if (backgroundSize.isCover())
			{
				double num2 = Math.max((double)viewWidth / (double)width, (double)viewHeight / (double)height);
				return new Dimension((int)Math.round(width * num2), (int)Math.round(height * num2));
			}
			LengthUnit percentX = backgroundSize.getPercentX();
			LengthUnit percentY = backgroundSize.getPercentY();
			float num3;
			float num4;
			// An auto width keeps the aspect ratio from the computed height: a 100-high target for
			// a 100x50 image gives a width of 200.
			if (backgroundSize.getPercentX().isAuto())
			{
				num3 = percentY.calculateValue(viewHeight, getReferenceView());
				num4 = num3 / height * width;
			}
			else if (backgroundSize.getPercentY().isAuto())
			{
				num4 = percentX.calculateValue(viewWidth, getReferenceView());
				num3 = num4 / width * height;
			}
			else
			{
				num4 = percentX.calculateValue(viewWidth, getReferenceView());
				num3 = percentY.calculateValue(viewHeight, getReferenceView());
			}
			return new Dimension(Math.round(num4), Math.round(num3));
		}

		/// <summary>
		/// An image counts as opaque as soon as a URI is set, whether or not it has loaded.
		/// </summary>
		public virtual bool isBackgroundOpaque()
		{
			if (backgroundValue != null && !backgroundValue.isTransparent())
			{
				return true;
			}
			if (imageData != null && imageData.backgroundImage != null && !imageData.backgroundImage.isNone())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Used when no view exists yet: the render context is passed in directly, and the
		/// reference view is left to setReferenceView or the first paint.
		/// </summary>
		public BackgroundPainter(Element elem, RenderContext renderContext)
		{
			this.elem = elem;
			this.renderContext = renderContext;
			init(useMargins: true);
		}

		public BackgroundPainter(Element elem, BoxView startReference)
		{
			view = startReference;
			this.elem = elem;
			// The render context is taken from the start view, so a null view leaves loadImage
			// depending on a view set later.
			renderContext = ((startReference == null) ? null : startReference.getRenderContext());
			init(useMargins: false);
		}

		protected internal virtual string getImageSrc()
		{
			// Returns the element's HTML background attribute as text, or null when the attribute
			// is not defined.
			if (elem.getAttributes().isDefined(HTML.Attribute.BACKGROUND))
			{
				return elem.getAttributes().getAttribute(HTML.Attribute.BACKGROUND).ToString();
			}
			return null;
		}

		public virtual bool isInitDone()
		{
			return initDone;
		}

		public virtual void setInitDone()
		{
			initDone = true;
		}

		public virtual ColorValue getBackgroundValue()
		{
			return backgroundValue;
		}

		public virtual void setBackgroundValue(ColorValue backgroundValue)
		{
			this.backgroundValue = backgroundValue;
		}

		public virtual void setReferenceView(BoxView view)
		{
			this.view = view;
		}

		public virtual Element getElement()
		{
			return elem;
		}

		public virtual Rectangle getLastPaint()
		{
			return lastPaint;
		}

		public virtual void setLastPaint(Rectangle lastPaint)
		{
			this.lastPaint = lastPaint;
		}

		public virtual bool isRelevant()
		{
			// A painter is relevant only when it paints a visible color or has an image URI.
			return isBackgroundOpaque();
		}

		public virtual void reset()
		{
		}
	}
}
