/*
 * Renders an HTML byte buffer as a picture that can span several pages. EnsureEditor lazily parses
 * the buffer into a document and builds a JEditorPane whose views use painters from a shared
 * PainterFactory2. Each draw lays the document out at the blob's width, scales and places it with
 * the base-class helpers, then prints one clipped slice starting at pageOffset. Afterwards it
 * moves pageOffset to the top of the first view cut off at the bottom of the slice, or sets
 * finished once the slice reaches the end. getHeight reuses the width that getWidth measured, so
 * getWidth should be called first.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.config.structure.model.client;

namespace cytanor.report.encode.html
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class HTMLDecoder : Decoder2
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 66, 204, 255, 41, 69, 232, 60, 98, 124, 105, 255, 25, 69, 227, 61, 131, 142 })]
		private void ParseDocument()
		{
			// A fresh document is built on each call, and any earlier parse is discarded.
			this.document = new cytanor.html.SolrivikHtmlDocument();
			try
			{
				try
				{
					// ISO-8859-1 maps every byte to a character, so this first pass cannot fail on
					// decoding.
					this.document.parse(new java.io.InputStreamReader(new java.io.ByteArrayInputStream(getBuffer()), java.nio.charset.StandardCharsets.ISO_8859_1), 0);
				}
				catch (javax.swing.text.ChangedCharSetException e)
				{
					// The charset directive is ignored on the second pass, so the reparse does not
					// throw ChangedCharSetException again.
					this.document.getDocumentProperties().put("IgnoreCharsetDirective", java.lang.Boolean.TRUE);
					// The encoding named by the document's charset directive is taken from the
					// exception, and the buffer is read again with it.
					string encoding = cytanor.html.SolrivikHtmlDocument.getEncoding(e);
					this.document.parse(new java.io.InputStreamReader(new java.io.ByteArrayInputStream(getBuffer()), encoding), 0);
				}
			}
			catch (java.lang.Exception ex)
			{
				// Any parse failure, including one on the second pass, comes out unchecked as a
				// RuntimeException.
				throw new java.lang.RuntimeException(ex);
			}
		}

		[LineNumberTable(new byte[] { 159, 123, 98, 105, 103, 136, 105, 130, 108, 248, 78, 232, 83, 108, 109, 114, 109, 119 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnsureEditor()
		{
			// A null document means first use or deserialization. The pane is cleared so it is
			// rebuilt around the newly parsed document.
			if (this.document == null)
			{
				this.ParseDocument();
				this.editorPane = null;
			}
			// A null pane also follows reset, which keeps the parsed document and rebuilds only
			// the pane and its factories.
			if (this.editorPane == null)
			{
				this.painterFactory = new PainterFactory2();
				// htmlFactory must be set before the editor kit is installed, because
				// PrintEditorKit.getViewFactory reads it through GetHtmlFactory.
				this.htmlFactory = new FractionRootViewFactory(this, this.painterFactory, new cytanor.html.SolrivikHtmlFactory.DefaultFontFactory());
				PrintEditorKit editorKit = new PrintEditorKit(this);
				this.editorPane = new javax.swing.JEditorPane();
				this.editorPane.setEditorKit(editorKit);
				this.editorPane.setDocument(this.document);
				// A transparent, borderless pane adds no background or inset to the printed
				// output.
				this.editorPane.setOpaque(false);
				this.editorPane.setBorder(new javax.swing.border.EmptyBorder(0, 0, 0, 0));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 66, 233, 50, 232, 79 })]
		public HTMLDecoder()
		{
			this.pageOffset = 0;
		}

		[LineNumberTable(130)]
		public override bool isFinished()
		{
			return this.finished;
		}

		[LineNumberTable(new byte[] { 159, 108, 66, 104, 104, 104 })]
		public override void reset()
		{
			this.pageOffset = 0;
			this.finished = false;
			this.editorPane = null;
		}

		[LineNumberTable(new byte[] { 
			159, 106, 130, 135, 215, 152, 142, 110, 142, 127, 3, 127, 10, 110, 153, 125, 
			109, 148, 120, 121, 249, 73, 110, 159, 38, 123, 191, 19, 108, 142, 178, 206, 
			180, 145, 170, 233, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.awt.Point draw(java.awt.Graphics2D g, PictureProperties blob, int maxWidth, int maxHeight)
		{
			this.EnsureEditor();
			// The blob width is in twips; layout runs in pixels at that width.
			int viewWidth = ByteCodeHelper.d2i(Unit.PixelUnit.convertTwipsToUnit(blob.getWidth()));
			javax.swing.text.View rootView = this.editorPane.getUI().getRootView(this.editorPane);
			// A height of 1 lets the vertical preferred span give the full wrapped content height
			// at this width.
			rootView.setSize(viewWidth, 1f);
			int prefHeight = ByteCodeHelper.f2i(rootView.getPreferredSpan(1));
			int prefWidth = ByteCodeHelper.f2i(rootView.getPreferredSpan(0));
			java.awt.geom.Point2D.Double scaling = base.getScaling(blob, Unit.PixelUnit.getTwips(prefWidth), Unit.PixelUnit.getTwips(prefHeight));
			// Only content below pageOffset still needs room. For example, prefHeight 1000,
			// pageOffset 400 and scaling.y 0.5 leave 300 pixels, which are converted to twips and
			// rounded up.
			int scaledHeight = ByteCodeHelper.d2i(global::System.Math.Ceiling((double)Unit.PixelUnit.getTwips((double)(prefHeight - this.pageOffset) * scaling.y)));
			int usedHeight = base.getUsedHeight(blob, scaledHeight, maxHeight);
			int drawHeight = ByteCodeHelper.d2i(global::System.Math.Ceiling((double)Unit.PixelUnit.convertTwipsToUnit(usedHeight)));
			int scaledWidth = ByteCodeHelper.d2i(Unit.PixelUnit.getTwips(prefWidth) * scaling.x);
			int usedWidth = base.getUsedWidth(blob, scaledWidth, maxWidth);
			int drawWidth = ByteCodeHelper.d2i(Unit.PixelUnit.convertTwipsToUnit(usedWidth));
			// Placement uses the smaller of the allowed and needed heights, so a short final slice
			// is positioned by its real height.
			java.awt.Point drawPosition = base.getDrawPosition(blob, scaledWidth, global::System.Math.Min(usedHeight, scaledHeight), maxWidth, maxHeight);
			int x = ByteCodeHelper.d2i(Unit.PixelUnit.convertTwipsToUnit(drawPosition.x));
			int y = ByteCodeHelper.d2i(Unit.PixelUnit.convertTwipsToUnit(drawPosition.y));
			this.editorPane.setSize(prefWidth, prefHeight);
			// The child graphics is shifted up by the scaled pageOffset, so content already drawn
			// lies above the visible area. With pageOffset 400 and scaling.y 0.5, the shift is 200
			// pixels, and the height grows by the same amount.
			java.awt.Graphics2D graphics2D = (java.awt.Graphics2D)g.create(x, y + ByteCodeHelper.d2i(this.pageOffset * -scaling.y), drawWidth - x, ByteCodeHelper.d2i(this.pageOffset * scaling.y + drawHeight));
			graphics2D.transform(java.awt.geom.AffineTransform.getScaleInstance(scaling.x, scaling.y));
			// The clip is in unscaled view pixels. It starts at pageOffset and covers
			// drawHeight/scaling.y; for example, 300/0.5 is 600, giving rows 400 to 1000.
			graphics2D.setClip(0, this.pageOffset, ByteCodeHelper.d2i((double)(drawWidth - x) / scaling.x), ByteCodeHelper.d2i((double)drawHeight / scaling.y));
			// Clearing minY before printing means only views cut off in this pass decide the next
			// offset.
			this.painterFactory.reset();
			this.editorPane.print(graphics2D);
			// The next slice starts at the top of the highest view that crossed the bottom of the
			// clip.
			this.pageOffset = this.painterFactory.GetMinY();
			// MaxValue means no view was cut. The document is finished if the clip reaches its
			// full height; otherwise the next slice continues from the clip bottom.
			if (this.pageOffset == int.MaxValue)
			{
				int clipBottom = ByteCodeHelper.d2i(graphics2D.getClipBounds().getMaxY());
				if (clipBottom >= ByteCodeHelper.f2i(rootView.getPreferredSpan(1)))
				{
					this.finished = true;
				}
				else
				{
					this.pageOffset = clipBottom;
				}
			}
			// The width and height used are returned in twips, not in pixels.
			return new java.awt.Point(usedWidth, usedHeight);
		}

		[LineNumberTable(new byte[] { 159, 88, 98, 103, 120, 114, 148 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getHeight()
		{
			this.EnsureEditor();
			javax.swing.text.View rootView = this.editorPane.getUI().getRootView(this.editorPane);
			// preferredWidth is 0 until getWidth has run, so calling getHeight first lays the
			// document out at width 0.
			rootView.setSize(this.preferredWidth, 1f);
			return Unit.PixelUnit.getTwips((double)rootView.getPreferredSpan(1));
		}

		[LineNumberTable(new byte[] { 159, 85, 130, 103, 120, 113, 174 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getWidth()
		{
			this.EnsureEditor();
			javax.swing.text.View rootView = this.editorPane.getUI().getRootView(this.editorPane);
			// The view is sized to 1x1 before the horizontal preferred span is read, and that span
			// is cached for getHeight.
			rootView.setSize(1f, 1f);
			this.preferredWidth = rootView.getPreferredSpan(0);
			return Unit.PixelUnit.getTwips(this.preferredWidth);
		}

		[LineNumberTable(244)]
		public override bool isMultiPage()
		{
			// Callers can keep calling draw for further slices until isFinished is true.
			return true;
		}

		[LineNumberTable(32)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static cytanor.html.SolrivikHtmlFactory GetHtmlFactory(HTMLDecoder htmld)
		{
			// Static accessor through which PrintEditorKit reaches the factory built in
			// EnsureEditor.
			return htmld.htmlFactory;
		}

		/// <summary>
		/// Top of the next slice, in unscaled view pixels.
		/// </summary>
		[NonSerialized]
		private int pageOffset = 0;

		/// <summary>
		/// Null forces EnsureEditor to rebuild the pane, its painter factory and its view factory.
		/// </summary>
		[NonSerialized]
		private javax.swing.JEditorPane editorPane;

		[NonSerialized]
		private PainterFactory2 painterFactory;

		[NonSerialized]
		private bool finished = false;

		[NonSerialized]
		private cytanor.html.SolrivikHtmlFactory htmlFactory;

		[NonSerialized]
		private cytanor.html.SolrivikHtmlDocument document;

		[NonSerialized]
		private float preferredWidth;

		[Serializable]
		[EnclosingMethod(null, "EnsureEditor", "()V")]
		[InnerClass(null, 0)]
		internal class PrintEditorKit : cytanor.html.SolrivikHtmlEditorKit
		{
			[LineNumberTable(new byte[] { 159, 116, 162, 200, 136, 113 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override cytanor.html.SolrivikHtmlDocument createDefaultDocument()
			{
				cytanor.html.SolrivikHtmlDocument solrivikHtmlDocument = (cytanor.html.SolrivikHtmlDocument)base.createDefaultDocument();
				// A negative priority makes Swing load the document synchronously, so the content
				// is complete before layout.
				solrivikHtmlDocument.setAsynchronousLoadPriority(-1);
				solrivikHtmlDocument.setDocumentProperty(cytanor.html.SolrivikHtmlDocument.PROPERTY_MEDIA, "print");
				return solrivikHtmlDocument;
			}

			[LineNumberTable(99)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PrintEditorKit(HTMLDecoder htmld)
			{
				this.decoder = htmld;
			}

			[LineNumberTable(102)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override javax.swing.text.ViewFactory getViewFactory()
			{
				// Gives the pane the FractionRootViewFactory that belongs to the owning decoder.
				return HTMLDecoder.GetHtmlFactory(this.decoder);
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal HTMLDecoder decoder;
		}

		[EnclosingMethod(null, "EnsureEditor", "()V")]
		[InnerClass(null, 0)]
		internal class FractionRootViewFactory : cytanor.html.SolrivikHtmlFactory
		{
			[LineNumberTable(new byte[] { 159, 120, 162, 105, 137, 141 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override javax.swing.text.View create(javax.swing.text.Element elem)
			{
				// Views are built by the base factory. Only HtmlRootView instances are changed,
				// and all other views pass through untouched.
				javax.swing.text.View view = base.create(elem);
				if (view is cytanor.html.views.HtmlRootView)
				{
					((cytanor.html.views.HtmlRootView)view).setFraction(true);
				}
				return view;
			}

			[LineNumberTable(85)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FractionRootViewFactory(HTMLDecoder htmld, cytanor.html.PainterFactory pf, cytanor.html.SolrivikHtmlFontFactory ihff)
				: base(pf, ihff)
			{
				this.decoder = htmld;
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal HTMLDecoder decoder;
		}
	}
}
