/*
 * Renders report elements as SVG markup by appending bytes to the inherited auxStream buffer, with
 * shapes, text, images and clip groups all emitted through SVGUtils. Horizontal positions are
 * shifted by GetRowIndex() and vertical ones by GetColumnIndex() before writing. Several steps
 * depend on byte offsets in that buffer. sectionStart lets a section be discarded or given a
 * background inserted underneath it, render states save and restore the buffer length, and failed
 * charts or pictures truncate back to where they began. Deferred values are written into already
 * stored pages by WritePendingItems, and clip ids come from a counter shared with the parent
 * renderer.
 */
namespace cytanor.report
{
	[global::System.Serializable]
	internal class SvgReportRenderer : global::cytanor.report.ReportRendererBase, global::cytanor.report.renderer.crosstab.ICrossTabLayoutBuilder
	{
		/// <summary>
		/// Created by CreateElementWriter and used by RenderClippedElement, so CreateElementWriter
		/// must run before any field or label is written.
		/// </summary>
		[global::System.NonSerialized]
		private global::cytanor.report.RichTextLayouter textLayouter;
		/// <summary>
		/// Byte offset in auxStream where the current section's output begins. BeginSection and
		/// OnSectionStarted set it, OnSectionClosed truncates back to it, and ArrangeSection
		/// inserts a background rectangle at it.
		/// </summary>
		[global::System.NonSerialized]
		private int sectionStart;
		/// <summary>
		/// Source of clip-path ids. Only the renderer that NextClipPathId resolves to (the parent
		/// if there is one) is advanced. WriteOutputFile resets it to 0 for the main report.
		/// </summary>
		private int clipPathCounter;
		/// <summary>
		/// Bullet shapes queued while text is laid out, drawn and cleared by FlushBullets. It stays
		/// null until the first bullet is queued.
		/// </summary>
		private global::java.util.ArrayList pendingBullets;
		/// <summary>
		/// Fill colour read by fillRect. RenderSubreport sets it immediately before calling
		/// fillRect.
		/// </summary>
		private int subreportBackColor;
		
		protected internal override void DrawLineElement(int i1, int i2, int i3, int i4, global::cytanor.report.AbstractLineElement ale, bool b)
		{
			global::cytanor.shared.utils.MemoryStream ct = auxStream;
			int cu = i1 + GetRowIndex();
			int cv = i3 + GetRowIndex();
			// Only Box elements are drawn; any other line element produces no output.
			if (ale is global::cytanor.report.Box)
			{
				global::cytanor.report.Box cw = (global::cytanor.report.Box)ale;
				int cx = cw.getLineWidth();
				// Half the stroke width is used to inset the rectangle so the stroke, centred on
				// the path, stays inside the box. With width 20, a box from x=100 to x=1100 gives
				// x=110 and width 1100-110-10=980.
				int cy = cx / 2;
				int cz = cu + cy;
				int da = i2 + cy;
				int db = cv - cz - cy;
				int dc = i4 - da - cy;
				int dd = global::cytanor.report.renderer.BorderFormulas.GetForeColor(cw);
				int de = global::cytanor.report.renderer.BorderFormulas.GetBackColor(cw);
				// Shadow colour is the fore colour at alpha 128. A fore colour of -1 is passed
				// through unchanged.
				int df = dd;
				if (dd != -1)
				{
					global::java.awt.Color dg = global::cytanor.lib.util.ColorUtils.toJavaColor(dd);
					df = global::cytanor.lib.util.ColorUtils.toCcColor(new global::java.awt.Color(dg.getRed(), dg.getGreen(), dg.getBlue(), 128));
				}
				// Halved corner ellipse sizes are used as corner radii.
				int dh = cw.getCornerEllipseWidth() / 2;
				int di = cw.getCornerEllipseHeight() / 2;
				int dj = cw.getLineStyle();
				if (dj == 0)
					dd = -1;
				if (cw.isDropShadow())
				{
					// The shadow covers the full outer size of the box, including the stroke. It
					// is written before the box so the box paints over it, and the clip's closing
					// bytes dn follow the shadow.
					int dk = db + cx;
					int dl = dc + cx;
					string dm = NextClipPathId();
					byte[] dn = global::cytanor.report.svg.SVGUtils.writeShadowClip(ct, dm, cu, i2, dk, dl, cw.getCornerEllipseWidth(), cw.getCornerEllipseHeight());
					global::cytanor.report.svg.SVGUtils.writeDropShadow(ct, cu, i2, dk, dl, df, dh, di);
					ct.write(dn);
				}
				if (dj == 2)
				{
					// Double style: an unfilled outer rectangle is drawn with style 1, then a
					// filled inner rectangle is inset by twice the line width on each side. With
					// width 20 the inset is 40, the inner size shrinks by 80, and the radii shrink
					// by 40, clamped at 0.
					int @do = cx * 2;
					global::cytanor.report.svg.SVGUtils.writeRect(ct, cz, da, db, dc, cx, 1, dd, -1, di, dh);
					int dp = db - 2 * @do;
					int dq = dc - 2 * @do;
					int dr = dh - @do;
					if (dr < 0)
						dr = 0;
					int ds = di - @do;
					if (ds < 0)
						ds = 0;
					int dt = cz + @do;
					int du = da + @do;
					global::cytanor.report.svg.SVGUtils.writeRect(ct, dt, du, dp, dq, cx, 1, dd, de, ds, dr);
				}
				else
				{
					global::cytanor.report.svg.SVGUtils.writeRect(ct, cz, da, db, dc, cx, dj, dd, de, di, dh);
				}
			}
		}
		
		protected internal override void DrawLine(int i1, int i2, int i3, int i4, global::cytanor.report.Line l, bool b)
		{
			// ct is 1 for a vertical line (same x at both ends).
			int ct = i1 == i3 ? 1 : 0;
			int cu = l.getLineStyle();
			int cv = l.getLineWidth();
			if (cv < 1)
				cv = 1;
			// Integer division happens before the conversion to float: a width of 15 gives 7, and
			// style 2 triples that to 21. The line is moved by this amount across its direction,
			// so x changes for vertical lines and y for horizontal ones.
			float cw = cv / 2;
			if (cu == 2)
				cw = cw * 3f;
			if (ct != 0)
			{
				i1 = (int)(i1 + cw);
				i3 = (int)(i3 + cw);
			}
			else
			{
				i2 = (int)(i2 + cw);
				i4 = (int)(i4 + cw);
			}
			int cx = i1 + GetRowIndex();
			int cy = i3 + GetRowIndex();
			int cz = l.getForeColor();
			global::cytanor.shared.utils.MemoryStream da = auxStream;
			global::cytanor.report.svg.SVGUtils.writeLine(da, cx, i2, cy, i4, cu, cv, cz);
		}
		
		protected internal override int WriteField(global::cytanor.report.FieldElement fe, int i)
		{
			// Fields and labels share the same clipped text path and return the height it reports.
			return this.RenderClippedElement(fe, i);
		}
		
		protected internal override int WriteLabel(global::cytanor.report.Text t, int i)
		{
			return this.RenderClippedElement(t, i);
		}
		
		protected internal override int MeasureElement(global::cytanor.report.renderer.@base.PictureElementState ct, int i)
		{
			// Loads the picture's own image, stores its decoder on the state, and renders it
			// through RenderPicture.
			global::cytanor.report.Picture cu = (global::cytanor.report.Picture)ct.GetElement();
			global::java.awt.Image cv = global::cytanor.report.PictureImageHelper.LoadPictureImage(cu);
			ct.SetDecoder(global::cytanor.report.PictureImageHelper.GetPictureDecoder(cu));
			return this.RenderPicture(ct, cv);
		}
		
		protected internal override void PaintBean(global::cytanor.report.JavaBean jb)
		{
			global::cytanor.shared.utils.MemoryStream ct = auxStream;
			// Opens a clip group sized to the bean. The returned closing bytes are written after
			// painting, and are skipped if painting throws.
			byte[][] cu = BeginClip(ct, jb, jb.getHeight());
			global::java.awt.geom.AffineTransform cv = null;
			// For subreports, bean drawing is scaled by 15 (the factor this class uses between
			// image pixels and element sizes) and shifted back by the current offsets. The main
			// report passes no transform.
			if (!IsMainReport())
			{
				double cw = -GetLeftOffset();
				double cx = -GetTopOffset();
				double cy = 15;
				double cz = 15;
				cv = new global::java.awt.geom.AffineTransform(cy, 0.0, 0.0, cz, cw, cx);
			}
			global::cytanor.report.GraphicsSVG da;
			if (jb.getBeanClassName().EndsWith("JMathComponent", global::System.StringComparison.Ordinal))
			{
				// Beans whose class name ends in JMathComponent get JMathGraphics, whose create()
				// returns the same object so nested drawing stays in one stream.
				da = new JMathGraphics(this, auxStream, cv);
			}
			else
			{
				da = new global::cytanor.report.GraphicsSVG(auxStream, cv);
			}
			try
			{
				jb.PaintBean(da);
			}
			finally
			{
				// Disposed in finally, so this also happens when painting throws.
				da.dispose();
			}
			global::cytanor.report.svg.SVGUtils.writeBytes(ct, cu);
		}
		
		protected internal override int ArrangeContent(global::cytanor.report.renderer.@base.PictureElementState ct, int i)
		{
			global::cytanor.report.AbstractPictureElement cu = (global::cytanor.report.AbstractPictureElement)ct.GetElement();
			object cv = null;
			// A ReportException while reading the field leaves the value null, which then normally
			// yields no decoder.
			try
			{
				cv = this.GetDataSource().GetFieldValue(false, cu.getField());
			}
			catch (global::cytanor.report.ReportException)
			{
			}
			global::cytanor.report.encode.IPictureData cy = global::cytanor.report.encode.DecoderFactory.getDecoder(cv);
			// With no decoder nothing is written and the height is 0.
			if (cy == null)
				return 0;
			global::java.awt.Image cz = cy.getImage(cu.getWidth() / 15, cu.getHeight() / 15);
			ct.SetDecoder(cy);
			// If decoding yields no image, an error image with the localized message is drawn in
			// its place and the error is logged.
			if (cz == null)
			{
				string da = global::cytanor.report.i18n.Msg.getMsg("UnknownBlobData", new object[0]);
				cz = global::cytanor.report.encode.DecoderFactory.getErrorImage(da, cu.getWidth() / 15, cu.getHeight() / 15);
				global::cytanor.report.BaseUtils.error(da);
			}
			return this.RenderPicture(ct, cz);
		}
		
		protected internal virtual global::java.awt.Graphics2D CreateGraphics(global::java.awt.geom.AffineTransform at)
		{
			return new global::cytanor.report.GraphicsSVG(auxStream, at);
		}
		
		internal virtual int RenderClippedElement(global::cytanor.report.Element e, int i)
		{
			global::cytanor.shared.utils.MemoryStream ct = auxStream;
			int cu = e.getX();
			int cv = e.getY();
			int cw = e.getWidth();
			// Lays out the text first to learn its height. If that height is 0 or less, nothing is
			// written and 0 is returned.
			int cx = textLayouter.LayoutElement(e, i, true);
			if (cx > 0)
			{
				// The value returned to callers comes from AdjustForBorder, not from the layout
				// height.
				int cy = AdjustForBorder(cu, cv, cw, cx, (global::cytanor.report.BorderProperties)e, ct);
				byte[][] cz = BeginClip(ct, e, cx);
				this.SetCurrentElement(e);
				// Steps must stay in this order: frame, text, bullets queued by DrawBullet during
				// the text, then the clip's closing bytes. This keeps everything inside the clip
				// group.
				base.WriteElement(0, 0, cw, cx, e, ct);
				textLayouter.WriteTextElement(e);
				FlushBullets();
				global::cytanor.report.svg.SVGUtils.writeBytes(ct, cz);
				return cy;
			}
			else
			{
				return 0;
			}
		}
		
		/// <summary>A pending value (the page count): the marker is the place its section was laid out at.</summary>
		protected internal override object GetElementValue(global::cytanor.report.Element e, global::cytanor.report.FormulaEvalException ex)
		{
			// Returning null writes nothing now. WritePendingItems later restores this row and
			// column index before writing the element.
			ex.SetMarker(new global::java.awt.Point(GetRowIndex(), GetColumnIndex()));
			return null;
		}
		
		/// <summary>A pending field element (FormulaEvalException.write), written now that its value is known.</summary>
		protected internal override void WriteElement(int x, int y, int width, int height, global::cytanor.report.Element e, global::cytanor.shared.utils.MemoryStream ms)
		{
			// Only the element and the height are used. Output goes to auxStream through the
			// clipped text path.
			this.RenderClippedElement(e, height);
		}
		
		protected internal override int GetRowIndex()
		{
			return base.GetRowIndex();
		}
		
		protected internal override int GetColumnIndex()
		{
			return base.GetColumnIndex();
		}
		
		internal SvgReportRenderer(global::cytanor.report.Engine e)
		{
			pendingBullets = null;
			SetEngine(e);
		}
		
		/// <summary>
		/// Used by CloneRenderer.
		/// </summary>
		private SvgReportRenderer(global::cytanor.report.SvgReportRenderer ct)
			: base(ct)
		{
			pendingBullets = null;
		}
		
		internal override void DrawBorder(int i1, int i2, int i3, int i4, global::cytanor.report.BorderProperties bp)
		{
			int ct = i1 + GetRowIndex();
			int cu = i2 + GetColumnIndex();
			// Grows the border by 15 on every side. With zero indices, an element at 100,200 sized
			// 300x400 gets a border at 85,185 sized 330x430.
			ct += -15;
			cu += -15;
			i3 += 30;
			i4 += 30;
			string cv = NextClipPathId();
			string cw = cv;
			int cx = global::cytanor.report.renderer.BorderFormulas.GetLineWidth(bp);
			global::cytanor.shared.utils.MemoryStream cy = auxStream;
			global::cytanor.report.svg.SVGUtils.writeBorderAndShadow(cy, bp, ct, cu, i3, i4, cx, cw);
		}
		
		private void DrawBullet(global::cytanor.report.layout.BulletChunk ct, int i1, int i2)
		{
			// Styles 5 to 9 are written as text: FormatValue turns the value into text for that
			// style and ". " is appended. All other styles are queued as shapes for FlushBullets.
			switch (ct.GetOffset2())
			{
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				{
					global::cytanor.font.layout.FontLayout cu = ct.GetFont();
					string cv = global::cytanor.report.layout.ListChunk.FormatValue(ct.getValue(), ct.GetOffset2());
					string cw = "" + cv + ". ";
					// The rotation comes from the root element, so bullets turn with their text.
					int cx = global::cytanor.report.TextPropertiesCodec.ResolveTextRotation((global::cytanor.report.TextProperties)this.GetRootElement());
					if (cu != null)
					{
						global::cytanor.report.svg.SVGUtils.writeRotateString(auxStream, cw, i1, i2, cx, cu);
					}
					else
					{
						if (global::cytanor.report.BaseUtils.isDebug())
						{
							global::cytanor.report.BaseUtils.debug("There should be a font context.");
						}
						// Without a font context, a fixed SANSSERIF font specification is used.
						global::cytanor.report.svg.SVGUtils.writeRotateString(auxStream, cw, i1, i2, cx, "SANSSERIF", 0, 180, 0);
					}
					break;
				}
				
				default:
				{
					this.QueueBullet(ct, i1, i2, ct.GetOffset2());
					break;
				}
				
			}
		}
		
		private void QueueBullet(global::cytanor.report.layout.BulletChunk ct, int i1, int i2, int i3)
		{
			// The list is created only when the first bullet is queued.
			if (this.pendingBullets == null)
			{
				this.pendingBullets = new global::java.util.ArrayList();
			}
			// i3, the bullet style, is stored as the order that FlushBullets switches on.
			this.pendingBullets.add(new global::cytanor.report.layout.PlacedElement(ct, i1, i2, i3));
		}
		
		private void SkipElement(global::cytanor.report.layout.LayoutElement ct)
		{
		}
		
		private void DrawBulletElement(global::cytanor.report.layout.LayoutElement ct, int i1, int i2)
		{
			global::cytanor.report.layout.BulletChunk cu = (global::cytanor.report.layout.BulletChunk)ct;
			this.DrawBullet(cu, i1, i2);
		}
		
		private void DrawTextRun(global::cytanor.report.layout.LayoutElement ct, int i1, int i2, int i3, global::cytanor.shared.utils.MemoryStream ms)
		{
			int cu = i1 + GetRowIndex();
			int cv = i2 + GetColumnIndex();
			int cw = global::cytanor.report.TextPropertiesCodec.ResolveTextRotation((global::cytanor.report.TextProperties)this.GetRootElement());
			// At 180 degrees the text is anchored at the run's far end (x plus its width), so the
			// rotated string covers the same span.
			if (cw == 180)
			{
				cu = i1 + GetRowIndex() + ct.getWidth();
			}
			global::cytanor.report.layout.TextRun cx = (global::cytanor.report.layout.TextRun)ct;
			global::cytanor.font.layout.FontLayout cy = cx.GetFont();
			string cz = cx.getText();
			global::cytanor.report.svg.SVGUtils.writeRotateString(ms, cz, cu, cv, cw, cy);
		}
		
		private void DrawImageElement(global::cytanor.report.layout.LayoutElement ct, int i1, int i2, global::cytanor.shared.utils.MemoryStream ms)
		{
			global::cytanor.report.layout.ImageElement cu = (global::cytanor.report.layout.ImageElement)ct;
			global::java.awt.Image cv = cu.getImage();
			// Image sizes are multiplied by 15 to get element units.
			int cw = cu.getHeight() * 15;
			int cx = cu.getWidth() * 15;
			byte[] cy;
			try
			{
				cy = global::cytanor.graphics.encode.PNGEncoder.getPNGImageData(cv, cx, cw, null);
			}
			catch (global::System.Exception da)
			{
				if (global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(da);
				}
				// If encoding fails, writeImage still runs with null data.
				cy = null;
			}
			global::cytanor.report.svg.SVGUtils.writeImage(ms, cy, null, i1 + GetRowIndex(), i2 + GetColumnIndex(), cx, cw);
		}
		
		private int RenderPicture(global::cytanor.report.renderer.@base.PictureElementState ct, global::java.awt.Image i)
		{
			global::cytanor.report.AbstractPictureElement cu = (global::cytanor.report.AbstractPictureElement)ct.GetElement();
			global::cytanor.shared.utils.MemoryStream cv = auxStream;
			// Buffer length before any output; the outer catch truncates back to it to discard a
			// partly written picture.
			int cw = cv.size();
			global::java.awt.Image cx = global::cytanor.report.PictureImageHelper.CropPicture(i, cu);
			global::java.awt.Rectangle cy = new global::java.awt.Rectangle(cu.getX(), cu.getY(), cu.getWidth(), cu.getHeight());
			global::java.awt.Rectangle cz = global::cytanor.report.PictureImageHelper.CalculateImageBounds(ct, cx, cy);
			// Clamps the image origin to at least the element's origin and its size to at most the
			// element's size. With element x=100 w=500 and computed x=80 w=600, the result is
			// x=100 w=500.
			cz.setBounds(global::System.Math.Max(cz.x, cy.x), global::System.Math.Max(cz.y, cy.y), global::System.Math.Min(cz.width, cy.width), global::System.Math.Min(cz.height, cy.height));
			global::java.awt.Image da = this.ClipImage(cx, cy, cz);
			cz.x += this.GetRowIndex();
			cz.y += this.GetColumnIndex();
			int db = (int)cy.getX();
			int dc = (int)cy.getY();
			int dd = (int)cy.getWidth();
			int de = (int)cy.getHeight();
			int df = db + this.GetRowIndex();
			int dg = dc + this.GetColumnIndex();
			if (dd < 0)
			{
				dd = 0;
			}
			if (de < 0)
			{
				de = 0;
			}
			cy.setBounds(df, dg, dd, de);
			// The border frame uses the same 15-unit outset as DrawBorder, applied after cy has
			// already been set to the unexpanded bounds.
			df += -15;
			dg += -15;
			dd += 30;
			de += 30;
			try
			{
				string dh = this.NextClipPathId();
				int di = global::cytanor.report.renderer.BorderFormulas.GetLineWidth(cu);
				global::cytanor.report.svg.SVGUtils.writeBorderAndShadow(cv, cu, df, dg, dd, de, di, dh);
				// Resampling needs an image and an element of at least 15x15.
				if (da != null && cy.width >= 15 && cy.height >= 15)
				{
					// Fitting runs only when the scaling option is neither 0 nor 6.
					int dj = cu.getScalingOption() != 0 ? 0 : 1;
					int dk = cu.getScalingOption() == 6 ? 1 : 0;
					if (dj == 0 && dk == 0)
					{
						// Target pixel size is the element size divided by the rendering factor
						// and by 15. A width of 1500 with factor 1.0 gives 100 pixels.
						int dl = (int)global::java.lang.Math.round(cy.getWidth() / ct.getWidthRenderingFactor() / 15.0);
						int dm = (int)global::java.lang.Math.round(cy.getHeight() / ct.getHeightRenderingFactor() / 15.0);
						int dn = global::cytanor.report.renderer.GeneralPropertyFormulas.GetHorizontalAlign(cu);
						int @do = global::cytanor.report.PictureImageHelper.GetVerticalAlign(cu);
						da = global::cytanor.report.PictureImageHelper.FitImageToViewport(da, dl, dm, dn, @do);
					}
				}
				if (cy.getWidth() > 0.0 && cy.getHeight() > 0.0 && da != null)
				{
					global::java.awt.Panel dp = new global::java.awt.Panel();
					int dq = (int)cz.getWidth();
					int dr = (int)cz.getHeight();
					string ds = cu.getHyperlinkUrl();
					try
					{
						byte[] dt = global::cytanor.graphics.encode.PNGEncoder.getPNGImageData(da);
						// A null encoding is replaced by an "Encoding Error" image sized like the
						// image bounds but placed at the element bounds.
						if (dt != null)
						{
							global::cytanor.report.svg.SVGUtils.writeImage(cv, dt, ds, cz);
						}
						else
						{
							string du = "Encoding Error";
							global::java.awt.Image dv = global::cytanor.report.encode.DecoderFactory.getErrorImage(du, dq, dr);
							byte[] dw = global::cytanor.graphics.encode.PNGEncoder.getPNGImageData(dv, dq, dr, dp);
							global::cytanor.report.svg.SVGUtils.writeImage(cv, dw, ds, cy);
						}
					}
					catch (global::System.Exception ea)
					{
						if (global::cytanor.report.BaseUtils.isDebug())
						{
							global::cytanor.report.BaseUtils.debug(ea);
						}
						// On an exception, an image with null data is written at the element's
						// unshifted x and y.
						global::cytanor.report.svg.SVGUtils.writeImage(cv, null, ds, cu.getX(), cu.getY(), dq, dr);
					}
				}
			}
			catch (global::System.Exception eb)
			{
				// Any failure is reported to the engine and the picture's partial output is
				// removed.
				this.getEngine().setErrorMsg(global::java.lang.Throwable.instancehelper_getMessage(eb));
				global::cytanor.report.BaseUtils.printStackTrace(eb);
				cv.setLength(cw);
			}
			// Returns the element's bottom in section coordinates, because the column index added
			// earlier cancels out. With y=300, height 600 and top offset 0, the result is 900.
			return (int)(cy.getY() + cy.getHeight()) - this.GetColumnIndex() - this.GetTopOffset();
		}
		
		private byte[][] BeginClip(global::cytanor.shared.utils.MemoryStream ms, global::cytanor.report.Element e, int i)
		{
			int ct = e.getX() + this.GetRowIndex();
			int cu = e.getY() + this.GetColumnIndex();
			int cv = e.getWidth();
			string cw = e.getHyperlinkUrl();
			string cx = this.NextClipPathId();
			// Writes the clip-path opening at the shifted element position, using the element
			// width, the given height and any hyperlink. The returned bytes close the group and
			// must be written after the contents.
			return global::cytanor.report.svg.SVGUtils.writeClip(ms, cx, cw, ct, cu, cv, i);
		}
		
		private void StartTransform(global::java.awt.geom.AffineTransform at)
		{
			global::cytanor.shared.utils.MemoryStream ct = this.auxStream;
			// Paired with EndTransform: OnPageCompleted opens a transform for the main report and
			// SetPrinting closes it.
			global::cytanor.report.svg.SVGUtils.writeStartTransform(ct, at);
		}
		
		private void fillRect(int x, int y, int width, int height)
		{
			global::cytanor.shared.utils.MemoryStream ct = auxStream;
			int cu = subreportBackColor;
			int cv = -1;
			x += GetRowIndex();
			y += GetColumnIndex();
			// The rectangle has no stroke (-1) and is filled with subreportBackColor, so that
			// field must be set first.
			global::cytanor.report.svg.SVGUtils.writeRect(ct, x, y, width, height, cv, cu);
		}
		
		private void WritePendingItems()
		{
			global::java.util.ArrayList ct = this.GetPendingItems();
			if (ct == null || ct.isEmpty())
			{
				return;
			}
			// Output is suppressed while deferred elements are replayed into stored pages.
			SetSuppressOutput(true);
			// Groups deferred items by page number; items with no element are skipped. Hashtable
			// enumeration order is unspecified, so pages are rewritten in no fixed order.
			global::java.util.Hashtable cu = new global::java.util.Hashtable();
			for (int cw = 0; cw < ct.size(); cw++)
			{
				global::cytanor.report.FormulaEvalException cx = (global::cytanor.report.FormulaEvalException)ct.get(cw);
				if (cx.getElement() == null)
					continue;
				global::java.lang.Integer cy = new global::java.lang.Integer(cx.getPage());
				global::java.util.ArrayList cz = (global::java.util.ArrayList)cu.get(cy);
				if (cz == null)
				{
					cz = new global::java.util.ArrayList();
					cu.put(cy, cz);
				}
				cz.add(cx);
			}
			// Passed unchanged to each deferred item's write.
			int cv = this.printWidth - this.printHeight;
			global::java.util.Enumeration db = cu.keys();
			while (db.hasMoreElements())
			{
				global::java.lang.Integer dc = (global::java.lang.Integer)db.nextElement();
				// Only pages already produced (numbers below the next page number) are rewritten.
				// Items for later pages are left out of this pass.
				if (GetNextPageNumber() <= dc.intValue())
					continue;
				else
				{
					global::java.util.ArrayList dd = (global::java.util.ArrayList)cu.get(dc);
					byte[] de = this.GetPageData(dc.intValue());
					this.auxStream = new global::cytanor.shared.utils.MemoryStream();
					// The page is rebuilt without its last 13 bytes, the deferred elements are
					// written in their place, and those 13 bytes are appended back unchanged. This
					// puts the new output before the page's tail.
					this.auxStream.write(de, 0, de.Length - 13);
					for (int df = 0; df < dd.size(); df++)
					{
						global::cytanor.report.FormulaEvalException dg = (global::cytanor.report.FormulaEvalException)dd.get(df);
						// The element is written where its section was laid out.
						SetRowIndex(((global::java.awt.Point)dg.GetMarker()).x);
						SetColumnIndex(((global::java.awt.Point)dg.GetMarker()).y);
						dg.write(cv);
					}
					this.auxStream.write(de, de.Length - 13, 13);
					this.StorePageData(dc.intValue(), auxStream);
				}
			}
			SetSuppressOutput(false);
		}
		
		private string NextClipPathId()
		{
			// Ids come from the direct parent's counter when there is one, so subreports and their
			// parent do not reuse ids. With the counter at 4 this returns "clippath_ID_4" and
			// leaves 5.
			global::cytanor.report.SvgReportRenderer cv = this.GetParentRenderer() != null ? (global::cytanor.report.SvgReportRenderer)this.GetParentRenderer() : this;
			int cu = cv.clipPathCounter;
			cv.clipPathCounter = cu + 1;
			return "clippath_ID_" + cu;
		}
		
		private void FlushBullets()
		{
			if (this.pendingBullets != null)
			{
				global::java.util.Iterator ct = this.pendingBullets.iterator();
				while (ct.hasNext())
				{
					global::cytanor.report.layout.PlacedElement cu = (global::cytanor.report.layout.PlacedElement)ct.next();
					// Each shape is placed one ascent above the recorded y, plus the current row
					// and column indices.
					int cv = cu.getX();
					int cw = cu.getY();
					global::cytanor.report.layout.BulletChunk cx = cu.GetBlock();
					int cy = cu.GetOrder();
					switch (cy)
					{
						// Order 1 is a 75x75 square with no stroke and fill 0. Order 2 and every
						// other order are 90x90 ovals that differ only in which of the two colour
						// arguments is -1.
						case 1:
						{
							global::cytanor.report.svg.SVGUtils.writeRect(this.auxStream, cv + GetRowIndex(), cw - cx.GetAscent() + GetColumnIndex(), 75, 75, -1, 0);
							break;
						}
						
						case 2:
						{
							global::cytanor.report.svg.SVGUtils.writeOval(auxStream, cv + GetRowIndex(), cw - cx.GetAscent() + GetColumnIndex(), 90, 90, 0, -1);
							break;
						}
						
						default:
						{
							global::cytanor.report.svg.SVGUtils.writeOval(auxStream, cv + GetRowIndex(), cw - cx.GetAscent() + GetColumnIndex(), 90, 90, -1, 0);
							break;
						}
						
					}
				}
				// Cleared after drawing so the next element starts with no bullets.
				pendingBullets = null;
			}
		}
		
		private void EndTransform()
		{
			global::cytanor.shared.utils.MemoryStream ct = auxStream;
			global::cytanor.report.svg.SVGUtils.writeEndTransform(ct);
		}
		
		private void DrawElementBorder(global::cytanor.report.Element e)
		{
			// Uses XPosition and YPosition rather than getX and getY.
			this.DrawBorder(e.XPosition, e.YPosition, e.getWidth(), e.getHeight(), (global::cytanor.report.BorderProperties)e);
		}
		
		protected internal override global::java.awt.Graphics2D CreateGraphics()
		{
			return new global::cytanor.report.GraphicsSVG(auxStream);
		}
		
		protected internal sealed override void CreateElementWriter()
		{
			// Must run before any field or label is written, since RenderClippedElement uses the
			// layouter.
			this.textLayouter = global::cytanor.report.RichTextLayouter.CreateDefault(this);
		}
		
		protected internal override global::cytanor.report.renderer.@base.LineRenderState CreatePageStyle()
		{
			// The state only records a buffer length (QueryCount) for ApplyGroupState to roll back
			// to.
			return new global::cytanor.report.renderer.@base.SerializableState();
		}
		
		protected internal override void ApplyRenderState(global::cytanor.report.renderer.@base.LineRenderState ct)
		{
			global::cytanor.report.renderer.@base.SerializableState cu = (global::cytanor.report.renderer.@base.SerializableState)ct;
			cu.QueryCount = this.auxStream.size();
		}
		
		protected internal override void ApplyGroupState(global::cytanor.report.renderer.@base.LineRenderState ct)
		{
			global::cytanor.report.renderer.@base.SerializableState cu = (global::cytanor.report.renderer.@base.SerializableState)ct;
			// Rollback can only shrink the buffer. If the saved length is past the current end,
			// those bytes are gone and an exception is thrown.
			if (cu.QueryCount > this.auxStream.size())
			{
				string cv = "restore impossible, data lost";
				throw new global::java.lang.RuntimeException(cv);
			}
			this.auxStream.setLength(cu.QueryCount);
		}
		
		protected internal override bool CanRestore()
		{
			return true;
		}
		
		protected internal override void BeginSection(global::cytanor.report.renderer.@base.SectionRenderer ct, int i)
		{
			base.BeginSection(ct, i);
			// Recorded after the base call, so output from base.BeginSection falls before the
			// section start.
			sectionStart = this.auxStream.size();
		}
		
		protected internal override void OnSectionClosed(global::cytanor.report.renderer.@base.SectionRenderer ct, bool b, global::cytanor.report.GroupNode2 cu)
		{
			// Discards everything written since the section started, whatever b and cu are.
			if (sectionStart < auxStream.size())
				auxStream.setLength(sectionStart);
		}
		
		protected internal override void OnSectionStarted(global::cytanor.report.Section s)
		{
			base.OnSectionStarted(s);
			this.sectionStart = this.auxStream.size();
		}
		
		protected internal override global::cytanor.report.ReportRendererBase CloneRenderer()
		{
			return new global::cytanor.report.SvgReportRenderer(this);
		}
		
		protected internal override void WriteOutputFile()
		{
			WritePendingItems();
			// After pending items are written, the main report's id counter is reset so the next
			// output starts at clippath_ID_0.
			if (IsMainReport())
			{
				this.clipPathCounter = 0;
			}
		}
		
		protected internal override void OnPageCompleted()
		{
			global::cytanor.shared.utils.MemoryStream ct = this.auxStream;
			global::cytanor.shared.utils.MemoryStream cu = this.contentStream;
			bool cw = IsMainReport();
			int cx = this.getReportProperties().getPaperWidth();
			int cy = this.getReportProperties().getPaperHeight();
			// For the main report, writePage is followed by a translation by the left and top
			// margins. SetPrinting closes it with EndTransform.
			global::cytanor.report.svg.SVGUtils.writePage(ct, cu, cw, cx, cy, this.printWidth);
			if (cw)
			{
				double cz = this.getReportProperties().getMarginLeft();
				double da = this.getReportProperties().getMarginTop();
				this.StartTransform(global::java.awt.geom.AffineTransform.getTranslateInstance(cz, da));
			}
		}
		
		protected internal override void SetPrinting(bool b)
		{
			// Closes the margin transform and writes the page footer before the page stream is
			// handed on.
			if (IsMainReport())
			{
				EndTransform();
				global::cytanor.report.svg.SVGUtils.writePageFooter(auxStream);
			}
			this.WritePageStream(auxStream, GetColumnIndex());
		}
		
		protected internal override void ArrangeSection(global::cytanor.report.renderer.@base.SectionRenderer ct, int i1, int i2)
		{
			global::cytanor.report.Section cu = ct.GetSection();
			int cv = ct.GetBackColor();
			// A background colour other than -1 is written into a temporary stream and inserted at
			// sectionStart, so it comes before the section's content and is painted underneath it.
			// It uses the section's x and y with i1 and i2 as its size, without row or column
			// offsets.
			if (cv != -1)
			{
				int cw = -1;
				global::cytanor.shared.utils.MemoryStream cx = this.auxStream;
				this.auxStream = new global::cytanor.shared.utils.MemoryStream();
				int cy = cu.getX();
				int cz = cu.getY();
				global::cytanor.report.svg.SVGUtils.writeRect(auxStream, cy, cz, i1, i2, cw, cv);
				cx.insertBytes(sectionStart, auxStream);
				this.auxStream = cx;
			}
		}
		
		protected internal override void FinishSection(global::cytanor.report.renderer.@base.SectionRenderer ct, int i)
		{
		}
		
		protected internal override int MeasureChart(global::cytanor.report.Chart2 c)
		{
			global::cytanor.shared.utils.MemoryStream ct = this.auxStream;
			// Length is taken before the border is drawn, so a failed chart also removes its
			// border.
			int cu = ct.size();
			int cv = GetLeftOffset();
			int cw = GetTopOffset();
			// Offsets are zeroed only while the chart draws, then restored even when it fails.
			SetLeftOffset(0);
			SetTopOffset(0);
			this.DrawElementBorder(c);
			try
			{
				c.RenderChart(CreateGraphics());
			}
			catch (global::System.Exception cy)
			{
				getEngine().setErrorMsg(global::java.lang.Throwable.instancehelper_getMessage(cy));
				global::cytanor.report.BaseUtils.printStackTrace(cy);
				ct.setLength(cu);
			}
			SetLeftOffset(cv);
			SetTopOffset(cw);
			// Returns the chart's bottom edge.
			return c.getY() + c.getHeight();
		}
		
		protected internal override void RenderSubreport(global::cytanor.report.ReportRendererBase ct, global::cytanor.report.Subreport s, int i, bool b, byte[] barr)
		{
			global::cytanor.shared.utils.MemoryStream cu = auxStream;
			int cv = s.getX();
			int cw = s.getY();
			int cx = s.getWidth();
			DrawBorder(cv, cw, cx, i, s);
			this.subreportBackColor = global::cytanor.report.renderer.BorderFormulas.GetBackColor(s);
			// Border and background are drawn for every subreport, whether or not it is on demand.
			this.fillRect(cv, cw, cx, i);
			if (!s.OnDemand)
			{
				int cy = s.XPosition + this.GetRowIndex();
				int cz = s.YPosition + this.GetColumnIndex();
				// The subreport's rendered bytes barr are wrapped in a group placed at the
				// subreport position. If barr is null, the group is written empty.
				byte[] da = global::cytanor.report.svg.SVGUtils.beginGrouping(cu, cy, cz);
				if (barr != null)
				{
					cu.write(barr);
				}
				else
				{
					if (global::cytanor.report.BaseUtils.isDebug())
					{
						global::cytanor.report.BaseUtils.debug("Subreport data is null");
					}
				}
				cu.write(da);
			}
			else
			{
				// On-demand subreports are written as a text label with height i.
				global::cytanor.report.Text db = this.CreateSubreportText(s);
				WriteLabel(db, i);
			}
		}
		
		protected internal sealed override void ArrangeLayout(global::cytanor.report.layout.LayoutElement ct, int i1, int i2, int i3)
		{
			global::cytanor.shared.utils.MemoryStream cu = auxStream;
			// Dispatches on the layout kind: 1 is a text run, 2 writes nothing, 3 is a bullet, 6
			// is an image, and any other kind is ignored.
			switch (ct.GetOffset())
			{
				case 2:
				{
					SkipElement(ct);
					break;
				}
				
				case 1:
				{
					DrawTextRun(ct, i1, i2, i3, cu);
					break;
				}
				
				case 3:
				{
					DrawBulletElement(ct, i1, i2);
					break;
				}
				
				case 6:
				{
					DrawImageElement(ct, i1, i2, cu);
					break;
				}
				
			}
		}
		
		public override bool IsDetailSuppressed()
		{
			return true;
		}
		
		protected internal override bool CanMergeRows()
		{
			return true;
		}
		
		protected internal override int ComputeHeight(global::cytanor.report.renderer.@base.CrossTabRenderer ct, int i)
		{
			// A new crosstab renderer is created per call. This renderer is passed both as the
			// output renderer and as the layout builder, and the callback supplies the metrics.
			global::cytanor.report.renderer.crosstab.CrossTabRenderer cu = new global::cytanor.report.renderer.crosstab.CrossTabRenderer();
			CrosstabCallback cv = new CrosstabCallback(this);
			return cu.RenderCrossTab(ct, i, this, this, cv);
		}
		
		public virtual global::cytanor.report.renderer.crosstab.CrossTabTableBuilder CreateLayout(global::cytanor.report.CrossTab ct, global::cytanor.report.renderer.crosstab.CrossTabLayout2 cu, global::cytanor.report.renderer.crosstab.ICrossTabMetrics cv)
		{
			// The grid renderer draws cells through a CrossTabSvgRenderer bound to this renderer.
			// The metrics argument is not used.
			return new global::cytanor.report.renderer.crosstab.CrossTabGridRenderer(ct, cu, new global::cytanor.report.CrossTabSvgRenderer(this));
		}
		
		/// <summary>
		/// Supplies metrics to the crosstab renderer: both total checks return false, and spans
		/// come from MetricCalculator.
		/// </summary>
		internal class CrosstabCallback : global::cytanor.report.renderer.crosstab.ICrossTabMetrics
		{
			internal global::cytanor.report.SvgReportRenderer owner;
			
			internal CrosstabCallback(global::cytanor.report.SvgReportRenderer ct)
			{
				this.owner = ct;
			}
			
			public virtual bool HasRowTotals()
			{
				return false;
			}
			
			public virtual bool HasColumnTotals()
			{
				return false;
			}
			
			public virtual int ComputeSpan(int i, bool b)
			{
				return global::cytanor.report.MetricCalculator.ComputeMetric(i, b);
			}
		}
		
		internal class JMathGraphics : global::cytanor.report.GraphicsSVG
		{
			internal global::cytanor.report.SvgReportRenderer owner;
			
			internal JMathGraphics(global::cytanor.report.SvgReportRenderer ct, global::cytanor.shared.utils.MemoryStream ms, global::java.awt.geom.AffineTransform at)
				: base(ms, at)
			{
				this.owner = ct;
			}
			
			/// <summary>
			/// Returns itself instead of a copy, so nested drawing writes to the same stream with
			/// the same transform.
			/// </summary>
			public override global::java.awt.Graphics create()
			{
				return this;
			}
		}
	}
}
