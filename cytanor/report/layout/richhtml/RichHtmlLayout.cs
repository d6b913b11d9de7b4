/*
 * Lays out and paints an HTML field of a report, one page slice at a time. RenderField parses the
 * field's HTML into a document and builds a view tree whose fonts are measured through the report
 * renderer. It then sizes the tree and returns the height this pass can use; if the field is
 * pending, it instead resumes from the offset and root view saved in its ViewState. Render must
 * follow RenderField: it paints the slice that starts at startOffset, emits hyperlink regions and,
 * when content remains and the field can grow, saves the next start offset in a pending ViewState.
 * Report coordinates are 15 times the view coordinates throughout.
 */
using System;
using cytanor.font.layout;
using cytanor.html;
using cytanor.html.css;
using cytanor.html.parser;
using cytanor.html.parser.converter;
using cytanor.html.views;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.report;
using cytanor.report.layout;
using cytanor.report.renderer;
using cytanor.report.renderer.@base;
using cytanor.thread;
using java.awt;
using java.io;
using java.net;
using java.util;
using javax.swing;
using javax.swing.text;

namespace cytanor.report.layout.richhtml
{
	public class RichHtmlLayout : java.lang.Object, IRichHtmlRenderer
	{
		/// <summary>
		/// Text container handed to the render context, so that font metrics come from the report
		/// renderer's layout at the font size times 15, rounded (10.5 becomes 158), rather than
		/// from Swing.
		/// </summary>
		internal class LayoutEditorPane : JEditorPane
		{
			internal ReportRendererBase reportContext;

			internal RichHtmlLayout owner;

			internal LayoutEditorPane(RichHtmlLayout owner, ReportRendererBase reportContext)
			{
				this.owner = owner;
				this.reportContext = reportContext;
			}

			public override java.awt.FontMetrics getFontMetrics(java.awt.Font font)
			{
				LayoutFontMetrics metrics;
				try
				{
					cytanor.font.layout.FontMetrics layout = reportContext.CreateLayout(font.getName(), font.getStyle(), java.lang.Math.round(font.getSize2D() * 15f), " ");
					metrics = new LayoutFontMetrics(layout, font);
				}
				catch (ReportException ex)
				{
					cytanor.error.ErrorCode.throwAny(ex);
					return null;
				}
				return metrics;
			}
		}

		/// <summary>
		/// Captures the RenderSession current at construction, so getFont can install it on a
		/// thread where no session, or a different one, is active.
		/// </summary>
		internal class ReportFontFactory : java.lang.Object, SolrivikHtmlFontFactory
		{
			private RenderSession renderSession;

			internal ReportRendererBase reportContext;

			internal RichHtmlLayout owner;

			internal ReportFontFactory(RichHtmlLayout owner, ReportRendererBase reportContext)
			{
				this.owner = owner;
				this.reportContext = reportContext;
				renderSession = RenderSession.getCurrent();
			}

			public virtual java.awt.Font getFont(string name, int style, float size2D, string text)
			{
				// The session is swapped in only when needed, and the finally block restores it
				// only in that same case.
				bool switchSession = !SessionLocator.exists() || renderSession != RenderSession.getCurrent();
				if (switchSession)
				{
					renderSession.setThreadLocal();
				}
				try
				{
					// A null text is measured as a single space; the layout is asked for at 15
					// times the requested size.
					cytanor.font.layout.FontMetrics layout = reportContext.CreateLayout(name, style, java.lang.Math.round(size2D * 15f), text != null ? text : " ").GetTarget();
					// A fallback layout supplies its own AWT font, which is returned as is.
					if (layout is FallbackLayout)
					{
						return ((FallbackLayout)layout).getFont();
					}
					HashMap hashMap = new HashMap();
					((Map)hashMap).put(java.awt.font.TextAttribute.FAMILY, layout.getName());
					// Style bit 1 maps to bold weight 2.0 and bit 2 to italic posture 0.2; SIZE
					// keeps the unscaled size2D.
					if ((style & 1) != 0)
					{
						((Map)hashMap).put(java.awt.font.TextAttribute.WEIGHT, new java.lang.Float(2f));
					}
					if ((style & 2) != 0)
					{
						((Map)hashMap).put(java.awt.font.TextAttribute.POSTURE, new java.lang.Float(0.2f));
					}
					((Map)hashMap).put(java.awt.font.TextAttribute.SIZE, new java.lang.Float(size2D));
					return new ReportFont(this, hashMap, layout);
				}
				catch (ReportException ex)
				{
					// The checked ReportException is wrapped because getFont's callers expect no
					// checked exception.
					throw new java.lang.RuntimeException(ex);
				}
				finally
				{
					if (switchSession)
					{
						renderSession.resetThreadLocal();
					}
				}
			}

			public virtual java.awt.Font getFont(string name, int style, int size, string text)
			{
				return getFont(name, style, (float)size, text);
			}

			/// <summary>
			/// Tells the factory that getFont needs the text, since the layout above is created for
			/// that text.
			/// </summary>
			public virtual bool requiresText()
			{
				return true;
			}

			/// <summary>
			/// AWT font whose measurements delegate to the report layout and are divided by 15; a
			/// layout width of 1500 yields 100.
			/// </summary>
			internal class ReportFont : java.awt.Font
			{
				internal cytanor.font.layout.FontMetrics layoutFont;

				internal ReportFontFactory owner;

				internal ReportFont(ReportFontFactory owner, Map attributes, cytanor.font.layout.FontMetrics layoutFont)
					: base(attributes)
				{
					this.owner = owner;
					this.layoutFont = layoutFont;
				}

				public override java.awt.geom.Rectangle2D getStringBounds(char[] chars, int beginIndex, int limit, java.awt.font.FontRenderContext frc)
				{
					// limit is an exclusive end index, so beginIndex 2 and limit 5 measure three
					// chars.
					string text = new string(chars, beginIndex, limit - beginIndex);
					float width = layoutFont.stringWidth(text) / 15f;
					float height = (layoutFont.getAscent() + layoutFont.getDescent() + layoutFont.getLeading()) / 15f;
					return new java.awt.geom.Rectangle2D.Float(0f, 0f, width, height);
				}

				public override bool canDisplay(char c)
				{
					return layoutFont.canDisplay(c);
				}

				/// <summary>
				/// Returns the index of the first char the layout cannot show, or -1 when it can
				/// show every char, including an empty string.
				/// </summary>
				public override int canDisplayUpTo(string str)
				{
					int length = str.Length;
					for (int index = 0; index < length; index++)
					{
						if (!layoutFont.canDisplay(str[index]))
						{
							return index;
						}
					}
					return -1;
				}

				/// <summary>
				/// Tightens Font.equals with an exact class and size2D match; hashCode adds one to
				/// the base hash, which keeps equal objects at equal hashes.
				/// </summary>
				public override bool equals(object obj)
				{
					return base.equals(obj) && obj.GetType() == GetType() && ((java.awt.Font)obj).getSize2D() == getSize2D();
				}

				public override int hashCode()
				{
					return base.hashCode() + 1;
				}
			}
		}

		/// <summary>
		/// Stays -1 until RenderField has run, and Render refuses to run while it does.
		/// </summary>
		private int computedHeight;

		private HtmlBoxView rootView;

		/// <summary>
		/// Offset in report units into the full layout where the current slice begins; zero on a
		/// fresh layout.
		/// </summary>
		private int startOffset;

		/// <summary>
		/// Full laid-out height in report units after the field-height and grow-count clamps.
		/// </summary>
		private int totalHeight;

		/// <summary>
		/// Shared by all instances and built once by GetBaseStyles.
		/// </summary>
		private static Styles baseStyles;

		private SolrivikHtmlDocument document;

		/// <summary>
		/// Base for resolving relative hyperlinks in AddHyperlink.
		/// </summary>
		private string baseUrl;

		public RichHtmlLayout()
		{
			computedHeight = -1;
		}

		public virtual int GetRenderedHeight()
		{
			return totalHeight;
		}

		public virtual SolrivikHtmlDocument GetDocument()
		{
			return document;
		}

		public virtual int RenderField(FieldElement fe, string html, int height, ReportRendererBase renderer)
		{
			// A pending field with saved view state resumes from where the last Render stopped
			// instead of parsing again.
			if (RichTextLayouter.IsPending(fe) && RichTextLayouter.GetLayoutState(fe) is ViewState)
			{
				baseUrl = TextInterpretationHelper.GetBaseUrlValue(fe);
				ViewState state = (ViewState)RichTextLayouter.GetLayoutState(fe);
				startOffset = state.GetStartOffset();
				rootView = state.GetOwnerView();
				totalHeight = state.GetEndOffset();
			}
			else
			{
				// Fresh layout: parse, build the view tree, then size it.
				document = LoadDocument(fe, html);
				javax.swing.text.Element defaultRootElement = document.getDefaultRootElement();
				ViewFactory viewFactory = CreateViewFactory(renderer);
				HtmlRootView view = (HtmlRootView)viewFactory.create(defaultRootElement);
				view.setFraction(true);
				view.setPublishExceptions(true);
				view.getRenderContext().setLocale(renderer.getReportProperties().getReportLocale());
				rootView = CreateRootView(viewFactory, view, defaultRootElement, fe.getWidth());
				view.getRenderContext().setFraction(renderer.CanStretch());
				view.getRenderContext().setTextContainer(new LayoutEditorPane(this, renderer));
				view.setParent(rootView);
				startOffset = 0;
				int width = fe.getWidth() / 15;
				int textRotation = fe.getTextRotation();
				bool canGrow = fe.isCanGrow();
				// Rotated text lays out along the field's height, and growth is turned off.
				if (textRotation == 90 || textRotation == 270)
				{
					width = fe.getHeight() / 15;
					canGrow = false;
				}
				// The view's height is at least 1, so a zero or tiny available height still lays
				// out.
				view.setSize(width, java.lang.Math.max(1, height / 15));
				int firstLineBaseLine = ((cytanor.html.views.BoxView)view).getFirstLineBaseLine();
				int preferredHeight = (int)view.getPreferredSpan(1);
				// getPreferredSpan(1) is the vertical span, scaled back to report units.
				totalHeight = preferredHeight * 15;
				// The result is never below the field height, and it is exactly the field height
				// when the field cannot grow.
				if (totalHeight < fe.getHeight() || !canGrow)
				{
					totalHeight = fe.getHeight();
				}
				// Caps growth at the grow count in lines: with a font height of 14 and a count of
				// 3, the line height is 12*15 = 180 and the cap is 180*3 + 30 = 570.
				if (fe.getCanGrowCount() > 0 && canGrow)
				{
					java.awt.FontMetrics fontMetrics = renderer.GetFontMetrics(fe);
					double lineHeight = (fontMetrics.getHeight() - 2) * 15;
					int maxHeight = (int)(lineHeight * fe.getCanGrowCount() + 30.0);
					if (totalHeight > maxHeight)
					{
						totalHeight = maxHeight;
					}
				}
				// Available height is raised to at least the first line's baseline, so the first
				// line always fits.
				height = java.lang.Math.max(height, firstLineBaseLine * 15);
			}
			// The result is the lesser of the remaining content and the available height: total
			// 3000, start 1200 and height 1000 give 1000.
			computedHeight = java.lang.Math.min(totalHeight - startOffset, height);
			return computedHeight;
		}

		internal virtual PainterFactory CreatePainterFactory()
		{
			return new ClipBoundsPainterFactory();
		}

		/// <summary>
		/// Parses a BODY margin of zero once; a parse error is logged and the partly filled styles
		/// are still returned.
		/// </summary>
		private Styles GetBaseStyles()
		{
			if (baseStyles != null)
			{
				return baseStyles;
			}
			baseStyles = new Styles("CC_BASE");
			CssParser cssParser = new CssParser(new cytanor.html.parser.PushReader(new java.io.StringReader("BODY {margin:0px;};")), baseStyles, null, null, true, true, false);
			try
			{
				cssParser.parse();
			}
			catch (IOException exception)
			{
				BaseUtils.error(exception);
			}
			return baseStyles;
		}

		internal virtual ViewFactory CreateViewFactory(ReportRendererBase renderer)
		{
			// Pairs the clip-bound painter factory with the report font factory and turns on image
			// autoscaling.
			SolrivikHtmlFactory factory = new SolrivikHtmlFactory(CreatePainterFactory(), CreateFontFactory(renderer));
			factory.setAutoScaleImages(true);
			return factory;
		}

		internal virtual SolrivikHtmlFontFactory CreateFontFactory(ReportRendererBase renderer)
		{
			return new ReportFontFactory(this, renderer);
		}

		/// <summary>
		/// Null HTML is parsed as empty. On a parse failure the error is logged when error logging
		/// is on, and a fresh, empty document built the same way is returned, so callers always get
		/// a document.
		/// </summary>
		public virtual SolrivikHtmlDocument LoadDocument(FieldElement fe, string html)
		{
			baseUrl = TextInterpretationHelper.GetBaseUrlValue(fe);
			SolrivikHtmlDocument solrivikHtmlDocument = CreateDocument(baseUrl, fe);
			solrivikHtmlDocument.setDocumentProperty(SolrivikHtmlDocument.PROPERTY_CONFIGURATION, SolrivikHtmlConfiguration.getBrowserConfig());
			solrivikHtmlDocument.setDocumentProperty(SolrivikHtmlDocument.PROPERTY_BREAK_MODE, SolrivikHtmlDocument.BREAK_MODE_WORDBREAK);
			try
			{
				solrivikHtmlDocument.parse(new FastStringReader((html != null) ? html : ""), 0);
			}
			catch (Exception e)
			{
				if (BaseUtils.isError())
				{
					BaseUtils.error(e);
				}
				solrivikHtmlDocument = CreateDocument(baseUrl, fe);
			}
			return solrivikHtmlDocument;
		}

		/// <summary>
		/// Depth-first walk: children are processed before the view's own element.
		/// </summary>
		private void AddHyperlinks(ILayoutRenderer renderer, Graphics2D graphics, View view)
		{
			for (int index = 0; index < view.getViewCount(); index++)
			{
				View child = view.getView(index);
				AddHyperlinks(renderer, graphics, child);
			}
			javax.swing.text.Element element = view.getElement();
			AddHyperlink(view, renderer, graphics, element);
		}

		internal virtual SolrivikHtmlDocument CreateDocument(string url, AbstractFontElement fontElement)
		{
			SolrivikHtmlDocument solrivikHtmlDocument = new SolrivikHtmlDocument();
			solrivikHtmlDocument.setAsynchronousLoadPriority(-1);
			solrivikHtmlDocument.setPreservesUnknownTags(false);
			solrivikHtmlDocument.setTokenThreshold(100000);
			solrivikHtmlDocument.putProperty("IgnoreCharsetDirective", java.lang.Boolean.TRUE);
			SimpleAttributeSet defaultFont = new SimpleAttributeSet();
			// The default font comes from the field's font element, so unstyled HTML matches the
			// field's formatting.
			int fontSize = FontFormulas.GetFontSizePoints(fontElement);
			((MutableAttributeSet)defaultFont).addAttribute(CSS.Attribute.FONT_SIZE, new FontSize(fontSize));
			CSS.setFontFamily(defaultFont, FontFormulas.GetFontName(fontElement));
			int fontStyle = FontFormulas.GetFontStyleFlags(fontElement);
			CSS.setFontWeight(defaultFont, (fontStyle & 1) != 0);
			CSS.setFontStyle(defaultFont, (fontStyle & 2) != 0);
			// Style bit 4 adds decoration 1 and bit 8 adds 4, so both together give 5.
			int decoration = 0;
			if ((fontStyle & 4) != 0)
			{
				decoration++;
			}
			if ((fontStyle & 8) != 0)
			{
				decoration += 4;
			}
			if (decoration != 0)
			{
				CSS.setTextDecoration(defaultFont, decoration);
			}
			int color = FontFormulas.GetFontColor(fontElement);
			// The color is rebuilt from its red, green and blue parts only, which yields an opaque
			// color.
			CSS.setTextColor(defaultFont, new java.awt.Color(ColorUtils.getRed(color), ColorUtils.getGreen(color), ColorUtils.getBlue(color)));
			solrivikHtmlDocument.putProperty(SolrivikHtmlDocument.PROPERTY_DEFAULT_FONT, defaultFont);
			solrivikHtmlDocument.putProperty(SolrivikHtmlDocument.PROPERTY_PERSISTENT_STYLES, GetBaseStyles());
			solrivikHtmlDocument.putProperty(SolrivikHtmlDocument.PROPERTY_MEDIA, "print");
			// A base URL is stored only when it is not blank; a malformed one is logged and left
			// out.
			if (url != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(url)) > 0)
			{
				try
				{
					solrivikHtmlDocument.putProperty("stream", new URL(url));
				}
				catch (MalformedURLException exception)
				{
					BaseUtils.error(exception);
				}
			}
			try
			{
				// Removes the document's first character; a failure is only printed.
				solrivikHtmlDocument.remove(0, 1);
			}
			catch (BadLocationException exception)
			{
				BaseUtils.printStackTrace(exception);
			}
			return solrivikHtmlDocument;
		}

		/// <summary>
		/// Recurses to the root first, so ancestor anchors are handled before the element's own;
		/// every anchor with an HREF yields a link over this view's offset range.
		/// </summary>
		private void AddHyperlink(View view, ILayoutRenderer renderer, Graphics2D graphics, javax.swing.text.Element element)
		{
			if (element.getParentElement() != null)
			{
				AddHyperlink(view, renderer, graphics, element.getParentElement());
			}
			AttributeSet attributes = element.getAttributes();
			if (attributes.getAttribute(StyleConstants.NameAttribute) == HTML.Tag.A && attributes.getAttribute(HTML.Attribute.HREF) != null)
			{
				string hyperlinkString = attributes.getAttribute(HTML.Attribute.HREF).ToString();
				// A "blocked:" prefix, matched in any case, is stripped from the target.
				if (hyperlinkString != null && java.lang.String.instancehelper_startsWith(java.lang.String.instancehelper_toLowerCase(hyperlinkString), "blocked:"))
				{
					hyperlinkString = java.lang.String.instancehelper_substring(hyperlinkString, java.lang.String.instancehelper_length("blocked:"));
				}
				// The title is used as the hint, falling back to the link target.
				string hint = (string)attributes.getAttribute(HTML.Attribute.TITLE);
				if (hint == null)
				{
					hint = hyperlinkString;
				}
				int linkStart = view.getStartOffset();
				int linkEnd = view.getEndOffset();
				try
				{
					// A huge allocation keeps modelToView from clipping the caret shapes.
					java.awt.Rectangle maximumSpan = new java.awt.Rectangle(100000000, 100000000);
					HtmlRootView htmlRootView = rootView.GetRootView();
					Shape shape = htmlRootView.modelToView(linkStart, maximumSpan, javax.swing.text.Position.Bias.Forward);
					Shape shape2 = htmlRootView.modelToView(linkEnd, maximumSpan, javax.swing.text.Position.Bias.Forward);
					// The link area is the union of the caret shapes at the start and end offsets.
					java.awt.geom.Rectangle2D bounds = shape.getBounds().createUnion(shape2.getBounds2D());
					java.awt.Rectangle bounds2 = ((Shape)bounds).getBounds();
					string url;
					// With no base URL the target must be absolute; otherwise it is resolved
					// against the base. Bad URLs are logged at debug level, and the link is
					// skipped.
					if (baseUrl == null || java.lang.String.instancehelper_length(baseUrl) == 0)
					{
						url = new URL(hyperlinkString).toURI().toString();
					}
					else
					{
						url = new URL(new URL(baseUrl), hyperlinkString).toURI().toString();
					}
					// y is shifted by the slice offset so the link lines up with the translated
					// painting in Render.
					renderer.DrawText(bounds2.x, bounds2.y - startOffset / 15, bounds2.width, bounds2.height, url, hint);
				}
				catch (BadLocationException exception)
				{
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning("Could not set hyperlink clip:");
						BaseUtils.warning(exception);
					}
				}
				catch (MalformedURLException exception2)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug("Could not set hyperlink clip:");
						BaseUtils.debug(exception2.getMessage());
					}
				}
				catch (URISyntaxException exception3)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug("Could not set hyperlink clip:");
						BaseUtils.debug(exception3.getMessage());
					}
				}
			}
		}

		internal virtual HtmlBoxView CreateRootView(ViewFactory viewFactory, HtmlRootView htmlRootView, javax.swing.text.Element element, int width)
		{
			return new HtmlBoxView(viewFactory, htmlRootView, element, width);
		}

		public virtual void Render(Element e, ILayoutRenderer renderer)
		{
			if (computedHeight == -1)
			{
				throw new java.lang.IllegalStateException("must call computeHeight before calling this method!");
			}
			// The graphics are requested for exactly the height RenderField returned.
			Graphics2D graphics = renderer.GetGraphics(e, computedHeight);
			int width = e.getWidth() / 15;
			int textRotation = ((TextProperties)e).getTextRotation();
			int height = computedHeight / 15;
			// Rotated text takes its width from the field height and gets an effectively unbounded
			// height.
			if (textRotation == 90 || textRotation == 270)
			{
				width = e.getHeight() / 15;
				height = 1073741823;
			}
			// Translating up by the slice offset draws the slice at the top; the clip and paint
			// area are then given in the untranslated view coordinates.
			graphics.translate(0, -startOffset / 15);
			graphics.setClip(0, startOffset / 15, width, height);
			rootView.paint(graphics, new java.awt.Rectangle(0, startOffset / 15, width, height));
			AddHyperlinks(renderer, graphics, rootView.GetRootView());
			// The view's minimum painted y, in report units, is the candidate start for the next
			// slice.
			int paintedY = rootView.GetMinPaintY() * 15;
			graphics.dispose();
			// The candidate is kept only if it lies strictly inside this slice and the slice does
			// not reach the end. With start 0, height 1000 and total 3000, 900 is kept, while 0
			// becomes 1000.
			if (paintedY <= startOffset || paintedY > startOffset + computedHeight || startOffset + computedHeight >= totalHeight)
			{
				paintedY = startOffset + computedHeight;
			}
			// Once everything is painted, or the field cannot grow, the field is no longer
			// pending.
			if (paintedY >= totalHeight || !e.isCanGrow())
			{
				RichTextLayouter.SetPending(e, false);
				return;
			}
			RichTextLayouter.SetPending(e, true);
			LayoutState layoutState = RichTextLayouter.GetLayoutState(e);
			ViewState viewState;
			if (layoutState is ViewState)
			{
				viewState = (ViewState)layoutState;
			}
			else
			{
				viewState = new ViewState();
				RichTextLayouter.SetLayoutState(e, viewState);
			}
			// The next RenderField reads these three values to resume.
			viewState.SetStartOffset(paintedY);
			viewState.SetOwnerView(rootView);
			viewState.SetEndOffset(totalHeight);
		}

		static RichHtmlLayout()
		{
			JEditorPane.registerEditorKitForContentType("text/html", "cytanor.html.SolrivikHtmlEditorKit");
			// Reading the field forces AttributeValue's type initialization.
			_ = AttributeValue.INHERIT;
			LengthUnit.setSystemDPI(96f);
		}
	}
}
