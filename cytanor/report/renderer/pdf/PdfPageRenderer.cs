/*
 * Turns laid-out report content into PDF page content: each page gets a base canvas, and nested
 * canvases stack on top of it for sections, text boxes, signature appearances and form XObjects.
 * Layout code calls the painter methods in begin/end pairs: DrawBorder with BeginTable, DrawText
 * with BeginRow, DrawFormattedText with BeginCell, and DrawSignedCell with EndCell. The offsets
 * stack carries the origin in effect for whatever is drawn next. SavedState swaps the current
 * page, canvas and base canvas out and back when drawing goes into an appearance stream instead of
 * the page.
 */
using cytanor.font.layout;
using cytanor.report;
using cytanor.report.certificate;
using cytanor.report.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf.interactive;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.model.report;
using cytanor.report.renderer.pdf.model.structure;
using cytanor.shared.bidi;
using java.awt.geom;
using java.util;
using Object = java.lang.Object;

namespace cytanor.report.renderer.pdf
{
	public class PdfPageRenderer : Object, IDocumentRenderer, IDocumentPainter, IGraphicsSurface
	{
		private PdfDocumentWriter documentWriter;

		private PdfContext context;

		/// <summary>
		/// Canvas that drawing goes to now; it is either baseCanvas or a nested canvas created for
		/// a text section, signature appearance or XObject.
		/// </summary>
		private PdfCanvas canvas;

		/// <summary>
		/// Page-level canvas that nested canvases merge back into; BeginRow merges into it and
		/// EndCell switches back to it.
		/// </summary>
		private PdfCanvas baseCanvas;

		private OutlineRoot outline;

		/// <summary>
		/// True when a new section offset is absolute to the page; false inside a DrawText section,
		/// where DrawBorder adds the enclosing offset.
		/// </summary>
		private bool rootLevel;

		/// <summary>
		/// Rotation in radians, set from degrees by DrawFormattedText; text and its rules are
		/// turned by its negative.
		/// </summary>
		private double rotation;

		/// <summary>
		/// Text direction code; DrawFormattedText turns 0 into 4, and only 4 draws a whole run with
		/// one text matrix.
		/// </summary>
		private int textDirection;

		private PdfSignatureObject signature;

		private global::cytanor.report.renderer.pdf.interactive.SignatureField signatureField;

		/// <summary>
		/// Single slot holding the state DrawSignedCell replaces, so each DrawSignedCell must be
		/// closed by EndCell before another starts.
		/// </summary>
		private PdfPageRenderer.SavedState savedState;

		/// <summary>
		/// Stack of IPositioned origins in twips; the top entry is applied to the canvas as its
		/// offset and read by CreateCanvas and DrawBorder.
		/// </summary>
		private Stack offsets;

		private PageObject currentPage;

		/// <summary>
		/// Bottom edge of the last section in page units, used as the target height for bookmarks.
		/// </summary>
		private int sectionBottom;

		private StructureWriter structureWriter;

		/// <summary>
		/// Last section background passed to DrawBorder, with -1 meaning none; RenderImage hands it
		/// to the image encoder.
		/// </summary>
		private int backgroundColor;

		public PdfPageRenderer(PdfDocumentWriter writer, PdfContext pdfContext)
		{
			// Field values are set again here before SetRootLevel, so the renderer starts at root
			// level with no rotation and direction 0.
			this.rootLevel = true;
			this.rotation = 0.0;
			this.textDirection = 0;
			this.offsets = new Stack();
			this.documentWriter = writer;
			this.context = pdfContext;
			SetRootLevel(true);
		}

		/// <summary>
		/// Starts a page: pushes a (0,0) origin, registers a new page in the page tree, creates the
		/// base canvas at that origin and selects layer 2 as the default drawing layer. It must run
		/// before any drawing, because endPage clears the offsets and nulls the canvas.
		/// </summary>
		public virtual PageObject BeginPage()
		{
			this.offsets.add(new PagePoint(0, 0));
			ImageObject pageTree = this.documentWriter.GetPageTree();
			this.currentPage = this.context.GetResources().CreatePage(pageTree);
			pageTree.AddKid(this.currentPage);
			this.baseCanvas = CreateCanvas();
			this.canvas = this.baseCanvas;
			this.canvas.SelectLayer(2);
			PdfContentWriter mediaBox = this.context.GetResources().CreateBooleanObject(true);
			this.currentPage.SetMediaBox(mediaBox);
			if (this.structureWriter != null)
			{
				this.structureWriter.SetPage(this.currentPage);
			}
			// A fresh page has no section yet, so bookmarks before the first DrawBorder point at y
			// 0.
			this.sectionBottom = 0;
			return this.currentPage;
		}

		public virtual PdfSignatureObject GetSignature()
		{
			return this.signature;
		}

		/// <summary>
		/// Adds an invisible, zero-sized signature field once per document, only when renderer flag
		/// four is set, no signature exists yet and the metadata has a certificate. The widget is
		/// drawn only when flag one is also set.
		/// </summary>
		public virtual void EnsureSignatureField()
		{
			if (this.context.GetRenderer().IsFlagFourSet() && this.signature == null && this.documentWriter.GetMetaData().GetCertificate() != null)
			{
				CreateSignatureField(0.0, 0.0, 0.0, 0.0, null);
				if (this.context.GetRenderer().GetFlagOne())
				{
					DrawWidget(this.signatureField);
				}
			}
		}

		internal virtual void SetStructureWriter(StructureWriter structure)
		{
			this.structureWriter = structure;
		}

		/// <summary>
		/// Writes all canvas layers under the page media box, flushes them and drops the canvas and
		/// offsets; BeginPage must be called before drawing again.
		/// </summary>
		public virtual void endPage()
		{
			this.canvas.WriteLayers(GetCurrentPage().GetMediaBox());
			this.canvas.FlushElements();
			this.canvas = null;
			this.offsets.clear();
		}

		public virtual PageObject GetCurrentPage()
		{
			return this.currentPage;
		}

		/// <summary>
		/// Static accessors let SavedState read and replace the private page, canvas and base
		/// canvas when it captures and restores them.
		/// </summary>
		internal static PdfCanvas GetPageStream(PdfPageRenderer renderer)
		{
			return renderer.canvas;
		}

		internal static PdfCanvas SetPageStream(PdfPageRenderer renderer, PdfCanvas newCanvas)
		{
			renderer.canvas = newCanvas;
			return newCanvas;
		}

		internal static PageObject SetCurrentPage(PdfPageRenderer renderer, PageObject page)
		{
			renderer.currentPage = page;
			return page;
		}

		internal static PdfCanvas GetBaseStream(PdfPageRenderer renderer)
		{
			return renderer.baseCanvas;
		}

		internal static PdfCanvas SetBaseStream(PdfPageRenderer renderer, PdfCanvas newCanvas)
		{
			renderer.baseCanvas = newCanvas;
			return newCanvas;
		}

		/// <summary>
		/// Extra angle added to glyph rotation in DrawRotatedText: direction 1 gives π/2, direction
		/// 2 gives 3π/2, direction 3 gives π, and any other direction gives 0.
		/// </summary>
		private double GetRotationOffset()
		{
			switch (this.textDirection)
			{
			case 1:
				return 1.5707963267948966;
			case 2:
				return 4.71238898038469;
			case 3:
				return 3.141592653589793;
			default:
				return 0.0;
			}
		}

		/// <summary>
		/// Builds a canvas for the current page at the origin on top of the offsets stack, using
		/// the page bounds origin and height, so the stack must not be empty.
		/// </summary>
		private PdfCanvas CreateCanvas()
		{
			IPositioned a = (IPositioned)this.offsets.peek();
			return new PdfCanvas(this.currentPage, 3, a.getX(), a.getY(), this.documentWriter.GetPageBounds().GetOriginX(), this.documentWriter.GetPageBounds().GetOriginY(), this.documentWriter.GetPageBounds().getHeight());
		}

		private void ApplyOffset()
		{
			IPositioned a = (IPositioned)this.offsets.peek();
			this.canvas.SetOffset(a.getX(), a.getY());
		}

		/// <summary>
		/// Removes the innermost origin and reapplies the one below it to the current canvas.
		/// </summary>
		private void PopOffset()
		{
			this.offsets.pop();
			ApplyOffset();
		}

		public virtual PdfContentWriter GetContentWriter()
		{
			return this.canvas.CurrentLayer();
		}

		/// <summary>
		/// Creates the signature object from the certificate's processor and the save date, then
		/// builds a signature field laid out at the given point coordinates. The field is added
		/// both to the form and to the current page's annotations.
		/// </summary>
		private void CreateSignatureField(double d1, double d2, double d3, double d4, BoxStyle boxStyle)
		{
			CertificateInfo certificateInfo = this.documentWriter.GetMetaData().GetCertificate();
			this.signature = new PdfSignatureObject(this.context, GetCurrentPage(), certificateInfo.getSignatureProcessor(null), this.documentWriter.GetMetaData().GetSaveDate());
			FieldGroup acroForm = this.documentWriter.GetAcroForm();
			WidgetAppearance appearance = new WidgetAppearance(this.context, d1, d2, d3, d4, null, null, 0);
			this.signatureField = new global::cytanor.report.renderer.pdf.interactive.SignatureField(this.context, this.signature, appearance, acroForm, GetCurrentPage());
			this.signatureField.Layout(d1, d2, d3, d4, boxStyle, null);
			acroForm.AddChild(this.signatureField);
			GetCurrentPage().AddAnnotation(this.signatureField);
		}

		/// <summary>
		/// Draws the box on layer 1 when the flag is set and on layer 2 otherwise, then always
		/// returns to layer 2.
		/// </summary>
		public virtual void DrawCellText(int i1, int i2, int i3, int i4, BoxStyle boxStyle, string str1, string str2, bool b)
		{
			int i = (b) ? 1 : 0;
			this.canvas.SelectLayer((i != 0) ? 1 : 2);
			this.canvas.DrawBox(i1, i2, i3, i4, boxStyle, str1, str2, false);
			this.canvas.SelectLayer(2);
		}

		/// <summary>
		/// Draws one text run between comment markers. An embedded font with Hindi characters is
		/// filled as glyph outlines instead of text. Otherwise the primary font flag uses render
		/// mode 2 with a 0.12 stroke, and the secondary flag adds a shear. Right-to-left text is
		/// reordered first. After the text, style bits 4 and 8 each add a rule along the rotated
		/// baseline.
		/// </summary>
		private void DrawTextRun(int i1, int i2, TextRun run)
		{
			PdfContentWriter writer = this.GetContentWriter();
			FontMetrics font = run.GetMetrics();
			string text = run.getText();
			PdfFontResource fontResource = this.context.GetWriterState().GetFontResource(font.getName(), font.getStyle(), font.GetSize(), text, this.currentPage);
			writer.WriteComment(new java.lang.StringBuilder().append("text ebold=").append(fontResource.GetPrimaryFlag()).append(" eita=").append(fontResource.GetSecondaryFlag()).append(" [[").toString());
			// Outline drawing skips the BeginText/EndText block, the render modes and the style
			// rules below.
			if (fontResource.isEmbedded() && BidiString.hasHindiCharacters(text))
			{
				DrawTextOutline(i1, i2, run);
			}
			else
			{
				writer.BeginText();
				writer.SetFont(fontResource.getKey(), run.GetMetrics().GetSize());
				this.canvas.SetColor(run.getColor());
				if (fontResource.GetPrimaryFlag())
				{
					writer.SetLineWidth(0.12);
					writer.SetTextRenderMode(2);
					writer.SetStrokeColor(run.getColor());
				}
				else
				{
					writer.SetTextRenderMode(0);
				}
				// Direction 4 places the whole string with one rotated matrix, and any other
				// direction positions each glyph separately.
				int num = (this.textDirection == 4) ? 1 : 0;
				if (BidiString.hasRightToLeftChars(text))
				{
					text = BidiString.getOrderedString(text, null, (num != 0));
				}
				if (num != 0)
				{
					double num2 = global::System.Math.Sin(-this.rotation);
					double num3 = global::System.Math.Cos(-this.rotation);
					// Matrix rows (cos, -sin) and (sin, cos) of -rotation rotate the text about
					// the converted start point; with rotation 0 this is the identity plus the
					// translation.
					AffineTransform affineTransform = new AffineTransform(num3, -num2, num2, num3, this.canvas.ConvertX(i1), this.canvas.ConvertY(i2));
					if (fontResource.GetSecondaryFlag())
					{
						affineTransform.concatenate(PdfSyntax.ShearTransformData);
					}
					writer.SetTextMatrix(affineTransform);
					writer.ShowText(text, fontResource);
				}
				else
				{
					this.DrawRotatedText(i1, i2, run);
				}
				// Returns to fill mode so later text is not stroked as well.
				if (fontResource.GetPrimaryFlag())
				{
					writer.SetTextRenderMode(0);
				}
				writer.EndText();
				int ao = run.GetFont().GetStyle();
				// 12 is bits 4 and 8 together, so rules are drawn only when at least one of them
				// is set.
				if ((ao & 12) != 0)
				{
					double num4 = global::System.Math.Cos(-this.rotation);
					double num5 = global::System.Math.Sin(-this.rotation);
					int width = run.getWidth();
					int az = font.GetSize();
					if ((ao & 4) != 0)
					{
						// The rule is moved by its offset turned through the rotation. With
						// rotation 0 the cosine is 1 and the sine is 0, so only the y position
						// changes; a 280 size in direction 4 gives num6 = 20 and moves it by 20.
						int num6 = (int)(az / 14f);
						int num7 = (int)(az / ((!run.GetFont().isBold()) ? 12.525581f : 9.65334f));
						BoxStyle d2 = new BoxStyle(1, 1, 1, 1, num7, run.getColor(), 0, 0, 0, 0, 0);
						int num8 = (num != 0) ? (-num6) : 0;
						this.canvas.DrawRule(i1 + (int)(num5 * num8), i2 - (int)(num4 * num8), (int)(num4 * width), (int)(num5 * width), d2);
					}
					if ((ao & 8) != 0)
					{
						BoxStyle d3 = new BoxStyle(1, 1, 1, 1, (int)(az / 20.078432f), run.getColor(), 0, 0, 0, 0, 0);
						// Direction 4 raises this rule by a third of the ascent, while other
						// directions use half of ascent plus descent.
						int num9 = (num != 0) ? (font.getAscent() / 3) : (font.getAscent() + font.getDescent()) / 2;
						this.canvas.DrawRule(i1 + (int)(num5 * num9), i2 - (int)(num4 * num9), (int)(num4 * width), (int)(num5 * width), d3);
					}
				}
				writer.WriteComment("]] text");
			}
		}

		/// <summary>
		/// The bullet kind sets its shape: 2 is a stroked 90×90 ellipse, 1 a filled 75×75 square, 0
		/// a filled 90×90 ellipse, and any other kind is drawn as the formatted list value followed
		/// by a period. Shapes are placed with their top at the baseline minus the ascent.
		/// </summary>
		private void DrawBullet(int i1, int i2, BulletChunk bullet)
		{
			switch (bullet.GetOffset2())
			{
			case 2:
			{
				int num3 = i2 - bullet.GetAscent();
				this.canvas.StrokeEllipse(i1, num3, 90, 90, 0, 1.0);
				break;
			}
			case 1:
			{
				int num2 = i2 - bullet.GetAscent();
				this.canvas.FillRect(i1, num2, 75, 75, 0);
				break;
			}
			case 0:
			{
				int num = i2 - bullet.GetAscent();
				this.canvas.FillEllipse(i1, num, 90, 90, 0);
				break;
			}
			default:
			{
				TextRun text = new TextRun(new java.lang.StringBuilder().append(ListChunk.FormatValue(bullet.getValue(), bullet.GetOffset2())).append(".").toString(), bullet.GetFont());
				DrawTextRun(i1, i2, text);
				break;
			}
			}
		}

		/// <summary>
		/// Images with zero or negative width or height are skipped. The unit-square image is
		/// scaled to its size in points and moved down by its height, so its top edge sits at the
		/// given y.
		/// </summary>
		private void DrawImageChunk(int i1, int i2, ImageElement chunk)
		{
			if (chunk.getWidth() > 0 && chunk.getHeight() > 0)
			{
				PdfImage.RunStaticInit();
				PdfImage image = new PdfImage(this.context, chunk.getImage());
				this.GetCurrentPage().AddXObject(image);
				PdfContentWriter writer = this.GetContentWriter();
				writer.WriteComment("drawChunk ImageChunk  [[ ");
				writer.SaveGraphicsState();
				float num = PdfCanvas.PixelsToPoints(chunk.getWidth());
				float num2 = PdfCanvas.PixelsToPoints(chunk.getHeight());
				writer.SetTransformMatrix(num, 0.0, 0.0, num2, this.canvas.ConvertX(i1), this.canvas.ConvertY(i2) - num2);
				writer.DrawXObject(image.getKey());
				writer.RestoreGraphicsState();
				writer.WriteComment("]] drawChunk ImageChunk");
			}
		}

		/// <summary>
		/// Picks the drawing routine from the element's kind: 1 is text, 6 an image and 3 a bullet.
		/// Kind 2 and any other kind draw nothing except the comment; the last argument is not
		/// used.
		/// </summary>
		public virtual void DrawLayoutElement(LayoutElement element, int i1, int i2, int i3)
		{
			this.canvas.CurrentLayer().WriteComment(new java.lang.StringBuilder().append("PDFPaintedLayout.drawChunk() ").append(element).toString());
			switch (element.GetOffset())
			{
			case 1:
				DrawTextRun(i1, i2, (TextRun)element);
				break;
			case 6:
				DrawImageChunk(i1, i2, (ImageElement)element);
				break;
			case 2:
				break;
			case 3:
				DrawBullet(i1, i2, (BulletChunk)element);
				break;
			}
		}

		/// <summary>
		/// A field without kids is drawn as a single widget; a field with kids draws each kid as a
		/// widget inside one structure annotation group.
		/// </summary>
		private void DrawFormField(PdfFormField field)
		{
			java.util.List list = field.GetKids();
			if (list == null)
			{
				DrawWidget(field);
				return;
			}
			if (this.structureWriter != null)
			{
				this.structureWriter.BeginAnnotationField(field);
			}
			for (int i = 0; i < list.size(); i++)
			{
				PdfFormField d2 = (PdfFormField)list.get(i);
				DrawWidget(d2);
			}
			if (this.structureWriter != null)
			{
				this.structureWriter.EndAnnotationField(field);
			}
		}

		/// <summary>
		/// Paints each appearance XObject into its own canvas and then walks its children depth
		/// first, so every nested appearance is drawn after its parent.
		/// </summary>
		private void PaintAppearances(PdfFormField field, java.util.List l)
		{
			for (int i = 0; i < l.size(); i++)
			{
				FormXObject s = (FormXObject)l.get(i);
				if (s.GetChildren().isEmpty())
				{
					BeginXObject(s);
					s.Paint(this, field);
					EndXObject(s);
				}
				else
				{
					BeginXObject(s);
					s.Paint(this, field);
					EndXObject(s);
					PaintAppearances(field, s.GetChildren());
				}
			}
		}

		private void PushOffset(IPositioned positioned)
		{
			this.offsets.push(positioned);
			ApplyOffset();
		}

		/// <summary>
		/// Saves the page, canvas and base canvas into the form, then points all three at the form
		/// so painting goes into its stream with zero offsets and the form's height. EndXObject
		/// restores the saved state.
		/// </summary>
		private void BeginXObject(FormXObject form)
		{
			PdfPageRenderer.SavedState state = new PdfPageRenderer.SavedState(this);
			PdfPageRenderer.SavedState.Capture(state);
			form.SetOwner(state);
			this.currentPage = form;
			this.baseCanvas = (this.canvas = new PdfCanvas(this.currentPage, 3, 0, 0, 0, 0, form.GetHeightTwips()));
			form.GetResources();
		}

		/// <summary>
		/// Fills the text's AWT glyph outlines instead of showing text. The transform moves to the
		/// converted point, scales by 0.75 with y flipped to match PDF's upward y axis, and turns
		/// by -rotation.
		/// </summary>
		private void DrawTextOutline(int i1, int i2, TextRun run)
		{
			PdfContentWriter writer = GetContentWriter();
			java.awt.Font font = run.GetMetrics().GetFont();
			java.awt.font.FontRenderContext fontRenderContext = new java.awt.font.FontRenderContext(null, true, true);
			AffineTransform translateInstance = AffineTransform.getTranslateInstance(this.canvas.ConvertX(i1), this.canvas.ConvertY(i2));
			translateInstance.scale(0.75, -0.75);
			translateInstance.rotate(-this.rotation);
			java.awt.Shape outline = new java.awt.font.TextLayout(run.getText(), font, fontRenderContext).getOutline(translateInstance);
			bool flag = writer.AppendShape(outline);
			writer.FillPath(flag);
		}

		/// <summary>
		/// Draws a field's appearances and then its on-state text as a text run. The text starts at
		/// the left of the field bounds and half the bounds height below its y, lowered further by
		/// half of the ascent divided by 20. A ReportException while drawing that text is printed
		/// and does not stop the annotation from being closed.
		/// </summary>
		private void DrawWidget(PdfFormField field)
		{
			Annotation appearance = field.GetAppearance();
			if (appearance != null)
			{
				if (this.structureWriter != null)
				{
					this.structureWriter.DispatchAnnotation(field);
				}
				AppearanceStates states = appearance.GetAppearance();
				if (states != null)
				{
					java.util.List list = states.GetStates();
					if (list != null)
					{
						PaintAppearances(field, list);
						Rectangle2D rectangle2D = appearance.GetBounds();
						if (rectangle2D != null)
						{
							string str = appearance.GetAppearance().GetOnState();
							FontLayout font = ((WidgetAppearance)appearance).GetFontLayout();
							double num = font.GetMetrics().getAscent() / 20;
							int num2 = this.canvas.ToUnitsX(rectangle2D.getX());
							int num3 = this.canvas.ToUnitsY(rectangle2D.getY() - rectangle2D.getHeight() / 2.0 - num / 2.0);
							try
							{
								int num4 = 0;
								TextRun textRun = new TextRun(str, font);
								if (this.structureWriter != null)
								{
									this.structureWriter.WriteElementContent(textRun, this.canvas.CurrentLayer().GetStream());
								}
								DrawLayoutElement(textRun, num2, num3, num4);
								if (this.structureWriter != null)
								{
									this.structureWriter.FinishMarkedElement(this.canvas.CurrentLayer().GetStream());
								}
							}
							catch (ReportException ex)
							{
								BaseUtils.printStackTrace(ex);
							}
						}
					}
				}
				if (this.structureWriter != null)
				{
					this.structureWriter.EndAnnotation(field);
				}
			}
		}

		/// <summary>
		/// Copies the form's current layer into its media box and then restores the page, canvas
		/// and base canvas saved by BeginXObject.
		/// </summary>
		private void EndXObject(FormXObject form)
		{
			form.SetMediaBox(this.canvas.CurrentLayer());
			PdfPageRenderer.SavedState state = form.GetOwner();
			PdfPageRenderer.SavedState.Restore(state);
		}

		/// <summary>
		/// Draws each character with its own text matrix. The pen moves by the char width along
		/// -rotation, and each glyph is turned by the extra direction angle. With rotation 0 and
		/// direction 1, v3 = 0 and v4 = 1, so each glyph is turned a quarter turn and shifted by
		/// the descent and by minus the line height. When the font wraps an inner font, the shift
		/// also includes half the difference between the two char widths.
		/// </summary>
		private void DrawRotatedText(int i1, int i2, TextRun run)
		{
			FontMetrics font = run.GetMetrics();
			int num = font.getAscent();
			int num2 = font.getDescent();
			int num3 = num + num2 + font.getLeading();
			double num4 = this.GetRotationOffset();
			double v = global::System.Math.Cos(-this.rotation);
			double v2 = global::System.Math.Sin(-this.rotation);
			double v3 = global::System.Math.Cos(-this.rotation + num4);
			double v4 = global::System.Math.Sin(-this.rotation + num4);
			PdfContentWriter writer = this.GetContentWriter();
			string text = run.getText();
			int length = text.Length;
			PdfFontResource fontResource = this.context.GetWriterState().GetFontResource(font.getName(), font.getStyle(), font.GetSize(), run.getText(), this.currentPage);
			FontMetrics innerFont = (!(font is FontModeWrapper)) ? null : ((FontModeWrapper)font).GetInnerFont();
			AffineTransform affineTransform = new AffineTransform();
			for (int i3 = 0; i3 < length; i3++)
			{
				int num5 = text[i3];
				int num6 = font.GetCharWidth(num5);
				int start;
				int j;
				switch (this.textDirection)
				{
				case 1:
					start = num2;
					j = -num3;
					if (innerFont != null)
					{
						j += (num6 - innerFont.GetCharWidth(num5)) / 2;
					}
					break;
				case 2:
					start = num;
					j = 0;
					if (innerFont != null)
					{
						j -= (num6 - innerFont.GetCharWidth(num5)) / 2;
					}
					break;
				case 3:
					start = num6;
					j = -num2;
					if (innerFont != null)
					{
						j += (num6 - innerFont.GetCharWidth(num5)) / 2;
					}
					break;
				default:
					start = 0;
					j = 0;
					break;
				}
				// The per-direction shift is rotated by -rotation before it is added to the pen
				// position.
				int num7 = (int)(i1 + v * start - v2 * j);
				int num8 = (int)(i2 + v2 * start + v * j);
				affineTransform.setTransform(v3, -v4, v4, v3, this.canvas.ConvertX(num7), this.canvas.ConvertY(num8));
				if (fontResource.GetSecondaryFlag())
				{
					affineTransform.concatenate(PdfSyntax.ShearTransformData);
				}
				writer.SetTextMatrix(affineTransform);
				writer.ShowText(global::java.lang.Character.toString((char)num5), fontResource);
				i1 = (int)(i1 + v * num6);
				i2 = (int)(i2 + v2 * num6);
			}
		}

		protected internal virtual void SetRootLevel(bool b)
		{
			this.rootLevel = b;
		}

		public virtual void SetTabStops(int i, int[] iarr)
		{
		}

		/// <summary>
		/// Optionally fills the section background on layer 0 and then pushes the section origin.
		/// Inside a nested section the enclosing origin is added: a top of (100,200) with i1 = 10,
		/// i2 = 20 and i4 = 300 pushes (110,220) and sets sectionBottom to 520. BeginTable pops
		/// this origin.
		/// </summary>
		public virtual void DrawBorder(int i1, int i2, int i3, int i4, int i5, bool b)
		{
			this.backgroundColor = i5;
			if (i5 != -1)
			{
				this.canvas.SelectLayer(0);
				PdfContentWriter writer = this.GetContentWriter();
				writer.WriteComment("section bg [[");
				writer.SaveGraphicsState();
				writer.SetFillColor(i5);
				writer.AppendRectangle(this.canvas.ConvertX(i1), this.canvas.ConvertY(i2), (double)PdfCanvas.TwipsToPoints(i3), (double)(-PdfCanvas.TwipsToPoints(i4)));
				writer.ClosePath();
				writer.FillPath(false);
				writer.RestoreGraphicsState();
				writer.WriteComment("]] section bg");
				this.canvas.SelectLayer(2);
			}
			int num = 0;
			int num2 = 0;
			if (!this.rootLevel)
			{
				num = ((IPositioned)this.offsets.peek()).getX();
				num2 = ((IPositioned)this.offsets.peek()).getY();
			}
			PushOffset(new PagePoint(num + i1, num2 + i2));
			if (this.structureWriter != null)
			{
				this.structureWriter.BeginLayoutBlock();
			}
			this.sectionBottom = i2 + num2 + i4;
		}

		/// <summary>
		/// Closes the section opened by DrawBorder by popping its origin and closing its structure
		/// element.
		/// </summary>
		public virtual void BeginTable()
		{
			PopOffset();
			if (this.structureWriter != null)
			{
				this.structureWriter.Close();
			}
		}

		public virtual void EndTable()
		{
		}

		/// <summary>
		/// Opens a clipped text section: it pushes an origin relative to the current one, draws the
		/// box at 0,0, saves the graphics state, clips it, and then switches to a new canvas at
		/// that origin with root level off. BeginRow ends the section.
		/// </summary>
		public virtual void DrawText(int i1, int i2, int i3, int i4, BoxStyle boxStyle, string str)
		{
			int x = ((IPositioned)this.offsets.peek()).getX();
			int y = ((IPositioned)this.offsets.peek()).getY();
			PushOffset(new PagePoint(x + i1, y + i2));
			this.canvas.DrawBox(0, 0, i3, i4, boxStyle, null, str, true);
			PdfContentWriter writer = GetContentWriter();
			writer.SaveGraphicsState();
			this.canvas.ClipRect(0, 0, i3, i4);
			this.canvas = CreateCanvas();
			SetRootLevel(false);
			this.canvas.SelectLayer(2);
			if (this.structureWriter != null)
			{
				this.structureWriter.BeginSectionBlock();
			}
		}

		/// <summary>
		/// Ends a DrawText section by restoring graphics state on the nested canvas and merging its
		/// layers into the base canvas. It then switches back to the base canvas and pops the
		/// section origin.
		/// </summary>
		public virtual void BeginRow()
		{
			GetContentWriter().RestoreGraphicsState();
			SetRootLevel(true);
			this.baseCanvas.SelectLayer(2);
			this.canvas.MergeLayers(this.baseCanvas);
			this.canvas = this.baseCanvas;
			PopOffset();
			if (this.structureWriter != null)
			{
				this.structureWriter.Close();
			}
		}

		/// <summary>
		/// Creates the outline root on first use and points the new bookmark at the current page,
		/// at the converted bottom of the last section.
		/// </summary>
		public virtual void AddBookmark(int i, string str1, string str2)
		{
			if (this.outline == null)
			{
				this.outline = new OutlineRoot(this.context, this.documentWriter.GetObjectWriter());
			}
			int i2 = (int)this.canvas.ConvertY(this.sectionBottom);
			this.outline.AddNode(i, str1, GetCurrentPage(), i2);
		}

		public virtual void EndRow()
		{
		}

		/// <summary>
		/// Starts a rotated text box: degrees become radians, so 90 becomes about 1.5708, and
		/// direction 0 becomes 4. It draws the box, saves the graphics state and clips to the box.
		/// BeginCell ends the marked element and restores that state.
		/// </summary>
		public virtual void DrawFormattedText(int i1, int i2, int i3, int i4, bool b1, BoxStyle boxStyle, int i5, int i6, string str1, string str2, bool b2)
		{
			this.canvas.CurrentLayer().WriteComment(new java.lang.StringBuilder().append("PDFPaintedLayout.startTextBox() ").append(str1).toString());
			this.rotation = (double)(i5 * 3.141592653589793 / 180.0);
			this.textDirection = ((i6 != 0) ? i6 : 4);
			this.canvas.DrawBox(i1, i2, i3, i4, boxStyle, str1, str2, true);
			GetContentWriter().SaveGraphicsState();
			this.canvas.ClipRect(i1, i2, i3, i4);
			if (this.structureWriter != null)
			{
				this.structureWriter.BeginArtifact(this.canvas.CurrentLayer().GetStream());
			}
		}

		public virtual void BeginCell()
		{
			if (this.structureWriter != null)
			{
				this.structureWriter.EndMarkedElement(this.canvas.CurrentLayer().GetStream());
			}
			this.canvas.CurrentLayer().WriteComment("PDFPaintedLayout.endTextBox() ");
			GetContentWriter().RestoreGraphicsState();
		}

		public virtual void DrawCell(int i1, int i2, int i3, int i4, BoxStyle boxStyle)
		{
			this.canvas.DrawRule(i1, i2, i3, i4, boxStyle);
		}

		/// <summary>
		/// Images named by str1 are cached in the context: the first call encodes the AWT image and
		/// stores it, and later calls with the same name reuse it even when no image is passed.
		/// Without a name or an image, only the box is drawn. The method always returns null.
		/// </summary>
		public virtual byte[] RenderImage(java.awt.Image i, byte[] barr, string str1, java.awt.Rectangle r1, java.awt.Rectangle r2, BoxStyle boxStyle, string str2, string str3, string str4)
		{
			PdfImage image = (str1 != null) ? ((PdfImage)this.context.GetNamedObjects().get(str1)) : null;
			if (image == null && i != null)
			{
				ImageEncoder encoder = new ImageEncoder("JPG");
				image = encoder.CreateImageModel(this.context, i, barr, i.getWidth(null), i.getHeight(null), this.backgroundColor);
				if (str1 != null)
				{
					this.context.GetNamedObjects().put(str1, image);
				}
			}
			this.canvas.DrawBox(r1.x, r1.y, r1.width, r1.height, boxStyle, str3, str4, true);
			if (image != null)
			{
				this.GetCurrentPage().AddXObject(image);
				if (this.structureWriter != null)
				{
					this.structureWriter.WriteStructureText(this.canvas.CurrentLayer().GetStream(), image, str3, str4);
				}
				this.canvas.DrawImage(image, r2);
				if (this.structureWriter != null)
				{
					this.structureWriter.ClosePriorMarkedElement(this.canvas.CurrentLayer().GetStream());
					this.structureWriter.ReleasePending();
				}
			}
			return null;
		}

		/// <summary>
		/// Draws the box frame first and then returns a Graphics2D limited to the same rectangle.
		/// </summary>
		public virtual java.awt.Graphics2D CreateGraphics(int i1, int i2, int i3, int i4, BoxStyle boxStyle, string str1, string str2)
		{
			this.canvas.DrawBox(i1, i2, i3, i4, boxStyle, str1, str2, true);
			return this.canvas.CreateGraphics(i1, i2, i3, i4);
		}

		/// <summary>
		/// The graphics must be the GraphicsPdf made by CreateGraphics, because its output is
		/// rolled back.
		/// </summary>
		public virtual void DrawError(java.awt.Graphics2D gd, java.lang.Exception e)
		{
			((GraphicsPdf)gd).rollback();
			GetContentWriter().WriteComment("Graphics2D roll-back");
		}

		/// <summary>
		/// Creates a signature field over the cell, using its bottom edge converted to points as y.
		/// It saves the page state and redirects drawing into the field's second-state appearance
		/// with a (0,0) origin, and EndCell undoes this.
		/// </summary>
		public virtual void DrawSignedCell(int i1, int i2, int i3, int i4, BoxStyle boxStyle, CertificateInfo ci)
		{
			CreateSignatureField(this.canvas.ConvertX(i1), this.canvas.ConvertY(i2 + i4), (double)PdfCanvas.TwipsToPoints(i3), (double)PdfCanvas.TwipsToPoints(i4), boxStyle);
			this.savedState = new PdfPageRenderer.SavedState(this);
			PdfPageRenderer.SavedState.Capture(this.savedState);
			this.currentPage = this.signatureField.GetStateTwoAppearance();
			this.canvas = new PdfCanvas(this.currentPage, 3, 0, 0, 0, 0, i4);
			PushOffset(new PagePoint(0, 0));
			this.canvas.DrawBox(0, 0, i3, i4, boxStyle, null, null, false);
		}

		/// <summary>
		/// Gives the appearance canvas to the signature field, draws the field on the base canvas,
		/// and pops the origin pushed by DrawSignedCell. The page, canvas and base canvas saved
		/// before the cell are restored last.
		/// </summary>
		public virtual void EndCell()
		{
			this.signatureField.SetSignatureHandler(this.canvas);
			this.canvas = this.baseCanvas;
			DrawFormField(this.signatureField);
			PopOffset();
			PdfPageRenderer.SavedState.Restore(this.savedState);
		}

		/// <summary>
		/// Creates a form field at the converted position and size. A terminal field first gets its
		/// box and a clip 60 units narrower than the cell, and the graphics state is saved before
		/// the field is drawn and restored after it.
		/// </summary>
		public virtual void DrawList(int i1, int i2, int i3, int i4, BoxStyle boxStyle, int i5, string[] strarr, FontLayout fontLayout, string str)
		{
			double x = (double)this.canvas.ConvertX(i1);
			double y = (double)this.canvas.ConvertY(i2);
			double num = (double)PdfCanvas.TwipsToPoints(i3);
			double num2 = (double)PdfCanvas.TwipsToPoints(i4);
			PdfFormField field = this.context.GetResources().CreateField(x, y, num, num2, boxStyle, i5, strarr, fontLayout, GetCurrentPage(), this.documentWriter.GetAcroForm(), str);
			if (field.IsTerminal())
			{
				DrawCellText(i1, i2, i3, i4, boxStyle, null, null, false);
				this.canvas.CurrentLayer().SaveGraphicsState();
				this.canvas.ClipRect(i1, i2, i3 - 60, i4);
			}
			DrawFormField(field);
			if (field.IsTerminal())
			{
				this.canvas.CurrentLayer().RestoreGraphicsState();
			}
		}

		public virtual void DrawFieldBox(int i1, int i2, int i3, int i4, BoxStyle boxStyle, string str1, string str2, bool b1, bool b2)
		{
		}

		public virtual PdfCanvas GetCurrentStream()
		{
			return this.canvas;
		}

		/// <summary>
		/// Holds a snapshot of a renderer's page, canvas and base canvas. Capture reads them and
		/// Restore writes the same three back, so any change made between the two calls is undone.
		/// </summary>
		public class SavedState : Object
		{
			internal PdfPageRenderer owner;

			private PageObject page;

			private PdfCanvas canvas;

			private PdfCanvas baseCanvas;

			private void CaptureState()
			{
				this.page = this.owner.GetCurrentPage();
				this.canvas = PdfPageRenderer.GetPageStream(this.owner);
				this.baseCanvas = PdfPageRenderer.GetBaseStream(this.owner);
			}

			private void RestoreState()
			{
				PdfPageRenderer.SetCurrentPage(this.owner, this.page);
				PdfPageRenderer.SetPageStream(this.owner, this.canvas);
				PdfPageRenderer.SetBaseStream(this.owner, this.baseCanvas);
			}

			public SavedState(PdfPageRenderer renderer)
			{
				this.owner = renderer;
			}

			internal static void Capture(PdfPageRenderer.SavedState state)
			{
				state.CaptureState();
			}

			internal static void Restore(PdfPageRenderer.SavedState state)
			{
				state.RestoreState();
			}
		}
	}
}
