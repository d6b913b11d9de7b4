/*
 * Mirrors the graphics state of a GraphicsPdf context into a PDF content stream, writing operators
 * only when a tracked value differs from what was last written. The Mark*Changed methods only set
 * dirty flags; the actual comparison happens lazily in Apply, which rebuilds the transform and
 * clip by restoring and re-saving the PDF graphics state, then hands off to ApplyPaint and the
 * stroke branch according to the bits of contextType. Fields such as transform, clip,
 * currentPaint, opacity and the line settings cache the last emitted state and are reset to
 * defaults whenever that saved state is replaced.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.graphics;
using cytanor.shared.utils;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.util;

namespace cytanor.report.renderer.pdf
{
	[SourceFile("SourceFile")]
	internal class PdfGraphicsStateWriter : java.lang.Object
	{
		/// <summary>
		/// Context shared by every PDF object built here (functions, shadings, patterns, images).
		/// </summary>
		private cytanor.report.renderer.pdf.model.PdfContext pdfContext;

		private cytanor.report.renderer.pdf.model.PageObject page;

		private cytanor.report.renderer.pdf.model.PdfContentWriter contentWriter;

		/// <summary>
		/// Transform last emitted with ConcatMatrix; Apply compares it against the context to
		/// decide whether the state must be rebuilt.
		/// </summary>
		private AffineTransform transform;

		/// <summary>
		/// Clip last emitted, or null when no clip path was written after the latest state rebuild.
		/// </summary>
		private Shape clip;

		private int lineCap;

		private int lineJoin;

		private double lineWidth;

		private float[] dashArray;

		private float dashPhase;

		private Paint currentPaint;

		private Composite currentComposite;

		/// <summary>
		/// Transform in force when the current non-color pattern was built; ApplyPaint rebuilds the
		/// pattern when transform no longer equals it, because the pattern bakes the transform in.
		/// </summary>
		private object paintTransform;

		/// <summary>
		/// Last opacity sent through an ExtGState, on a 0 to 255 scale.
		/// </summary>
		private int opacity;

		/// <summary>
		/// Set when the paint went through PatternPaintRenderer, whose output depends on the shape
		/// and bounds being drawn, so it must be regenerated on every ApplyPaint call.
		/// </summary>
		private bool paintIsShapeDependent;

		/// <summary>
		/// The four dirty flags only mean "maybe changed"; Apply and ApplyPaint confirm with an
		/// equality check before writing anything.
		/// </summary>
		private bool clipDirty;

		private bool transformDirty;

		private bool paintDirty;

		private bool strokeDirty;

		private GraphicsPdf graphics;

		/// <summary>
		/// Sets the cached values to what a freshly restored PDF graphics state is taken to hold,
		/// so later comparisons re-emit anything that differs. Opacity 255 means fully opaque, and
		/// cap and join 0 match BasicStroke CAP_BUTT and JOIN_MITER.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			119,
			66,
			108,
			108,
			108,
			104,
			104,
			109,
			104,
			109
		})]
		private void ResetState()
		{
			currentPaint = Color.BLACK;
			currentComposite = AlphaComposite.SrcOver;
			opacity = 255;
			clip = null;
			lineCap = 0;
			dashArray = new float[0];
			lineJoin = 0;
			lineWidth = 1.0;
		}

		/// <summary>
		/// Writes fill and stroke color, or a pattern, plus opacity for the context's current paint
		/// and composite. It returns early when the paint and composite equal the cached ones and
		/// the paint is either a plain Color or a pattern built under the current transform.
		/// Otherwise it derives opacity from the composite, emits the color or pattern, updates the
		/// ExtGState if needed, and caches the result. Called from Apply after any transform or
		/// clip rebuild, so patterns pick up the current transform.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			88,
			130,
			99,
			99,
			105,
			104,
			104,
			159,
			8,
			127,
			11,
			104,
			104,
			130,
			100,
			136,
			100,
			168,
			105,
			123,
			105,
			155,
			135,
			104,
			105,
			104,
			112,
			124,
			110,
			110,
			102,
			99,
			151,
			108,
			137,
			124,
			106,
			106,
			127,
			1,
			109,
			114,
			125,
			125,
			125,
			125,
			105,
			123,
			127,
			3,
			122,
			122,
			104,
			99,
			105,
			127,
			5,
			122,
			136,
			113,
			137,
			106,
			106,
			106,
			106,
			104,
			109,
			109,
			107,
			106,
			141,
			byte.MaxValue,
			0,
			60,
			233,
			70,
			114,
			105,
			127,
			5,
			127,
			2,
			113,
			137,
			138,
			106,
			104,
			109,
			109,
			107,
			106,
			141,
			byte.MaxValue,
			0,
			60,
			233,
			70,
			114,
			106,
			150,
			191,
			5,
			3,
			195,
			105,
			159,
			18,
			127,
			2,
			113,
			105,
			122,
			110,
			106,
			149,
			118,
			112,
			118,
			112,
			99,
			117,
			114,
			136,
			101,
			174,
			124,
			104,
			157,
			104,
			104,
			104
		})]
		internal virtual void ApplyPaint(GraphicsPdf graphicsContext, Rectangle2D rectangle2D, Shape s)
		{
			Paint paint = null;
			Composite composite = null;
			if (paintDirty)
			{
				paint = graphicsContext.getPaint();
				composite = graphicsContext.getComposite();
				// Leaves paintDirty true only when the paint or composite really differs from what
				// is cached.
				paintDirty = (!Objects.equals(currentPaint, paint) || !Objects.equals(currentComposite, composite));
			}
			if (!paintDirty && !paintIsShapeDependent)
			{
				// A Color does not depend on the transform; other paints remain valid only while
				// transform equals the one they were built under.
				if (currentPaint is Color || transform.equals(paintTransform))
				{
					paintDirty = false;
					return;
				}
			}
			if (paint == null)
			{
				paint = graphicsContext.getPaint();
			}
			if (composite == null)
			{
				composite = graphicsContext.getComposite();
			}
			int newOpacity;
			// Composite alpha is scaled to 0 to 255 and truncated. For example, alpha 0.5 gives
			// (int)127.5 = 127. Any other composite type counts as fully opaque.
			if (composite is AlphaComposite)
			{
				newOpacity = (int)(255f * ((AlphaComposite)composite).getAlpha());
			}
			else if (composite is BlendComposite)
			{
				newOpacity = (int)(255f * ((BlendComposite)composite).getAlpha());
			}
			else
			{
				newOpacity = 255;
			}
			// Cleared here and set again only by the fallback renderer branch below.
			paintIsShapeDependent = false;
			if (paint is Color)
			{
				Color color = (Color)paint;
				// Color alpha is combined with composite opacity in integer math. For example,
				// color alpha 128 with opacity 127 gives 16256 / 255 = 63.
				newOpacity = color.getAlpha() * newOpacity / 255;
				// Packs the color with red in the low byte and blue in the high byte. For example,
				// red 255, green 128, blue 0 gives 0x0080FF.
				int num = (color.getBlue() << 16 | color.getGreen() << 8 | color.getRed());
				contentWriter.SetFillColor(num);
				contentWriter.SetStrokeColor(num);
			}
			else
			{
				// Records the transform each pattern below is created with, so the early-exit
				// check can tell when it goes stale.
				paintTransform = new AffineTransform(transform);
				string text;
				if (paint is GradientPaint)
				{
					GradientPaint gradientPaint = (GradientPaint)paint;
					cytanor.report.renderer.pdf.model.ColorRampFunction shadingColorFunction = new cytanor.report.renderer.pdf.model.ColorRampFunction(pdfContext, gradientPaint.getColor1(), gradientPaint.getColor2());
					Point2D point = gradientPaint.getPoint1();
					Point2D point2D = gradientPaint.getPoint2();
					WarnOnAlpha(new Color[]
					{
						gradientPaint.getColor1(),
						gradientPaint.getColor2()
					});
					// A cyclic gradient is approximated by stretching the axis 32 gradient lengths
					// past each end, offset by half a length, with domain -32 to 32. For example,
					// points (0,0) and (10,0) give an axis from -315 to 335 on x.
					if (gradientPaint.isCyclic())
					{
						cytanor.report.renderer.pdf.model.StitchingFunction shadingFunction = new cytanor.report.renderer.pdf.model.StitchingFunction(pdfContext, shadingColorFunction, 32);
						double num2 = 32.0 * (point2D.getX() - point.getX());
						double num3 = 32.0 * (point2D.getY() - point.getY());
						double num4 = (point2D.getX() - point.getX()) * 0.5;
						double num5 = (point2D.getY() - point.getY()) * 0.5;
						cytanor.report.renderer.pdf.model.AxialShading shadingRadial = new cytanor.report.renderer.pdf.model.AxialShading(pdfContext, point.getX() - num2 + num4, point.getY() - num3 + num5, point2D.getX() + num2 + num4, point2D.getY() + num3 + num5, shadingFunction);
						shadingRadial.SetDomain(-32.0, 32.0);
						text = page.AddPattern(new cytanor.report.renderer.pdf.model.ShadingPattern(pdfContext, transform, shadingRadial));
					}
					else
					{
						cytanor.report.renderer.pdf.model.AxialShading shadingRadial2 = new cytanor.report.renderer.pdf.model.AxialShading(pdfContext, point.getX(), point.getY(), point2D.getX(), point2D.getY(), shadingColorFunction);
						text = page.AddPattern(new cytanor.report.renderer.pdf.model.ShadingPattern(pdfContext, transform, shadingRadial2));
					}
				}
				else if (paint is LinearGradientPaint)
				{
					LinearGradientPaint linearGradientPaint = (LinearGradientPaint)paint;
					float[] fractions = linearGradientPaint.getFractions();
					Point2D startPoint = linearGradientPaint.getStartPoint();
					Point2D endPoint = linearGradientPaint.getEndPoint();
					Color[] colors = linearGradientPaint.getColors();
					WarnOnAlpha(colors);
					// With n stops, there are n-1 two-color ramps, one per adjacent pair, and n-2
					// interior bounds. For example, fractions {0, 0.5, 1} give ramps c0 to c1 and
					// c1 to c2 with bounds {0.5}. The array sizes need at least two stops.
					cytanor.report.renderer.pdf.model.FunctionBase[] array = new cytanor.report.renderer.pdf.model.FunctionBase[fractions.Length - 1];
					float[] array2 = new float[fractions.Length - 2];
					for (int i = 1; i < fractions.Length; i++)
					{
						if (i != fractions.Length - 1)
						{
							array2[i - 1] = fractions[i];
						}
						array[i - 1] = new cytanor.report.renderer.pdf.model.ColorRampFunction(pdfContext, colors[i - 1], colors[i]);
					}
					cytanor.report.renderer.pdf.model.StitchingFunction2 shadingFunction2 = new cytanor.report.renderer.pdf.model.StitchingFunction2(pdfContext, array, array2);
					cytanor.report.renderer.pdf.model.AxialShading shadingRadial3 = new cytanor.report.renderer.pdf.model.AxialShading(pdfContext, startPoint.getX(), startPoint.getY(), endPoint.getX(), endPoint.getY(), shadingFunction2);
					text = page.AddPattern(new cytanor.report.renderer.pdf.model.ShadingPattern(pdfContext, transform, shadingRadial3));
				}
				else if (paint is RadialGradientPaint)
				{
					RadialGradientPaint radialGradientPaint = (RadialGradientPaint)paint;
					float[] fractions2 = radialGradientPaint.getFractions();
					Color[] colors2 = radialGradientPaint.getColors();
					WarnOnAlpha(colors2);
					// Stops are stitched the same way as in the linear case: n-1 ramps and the n-2
					// interior fractions as bounds.
					cytanor.report.renderer.pdf.model.FunctionBase[] array3 = new cytanor.report.renderer.pdf.model.FunctionBase[fractions2.Length - 1];
					float[] array4 = new float[fractions2.Length - 2];
					for (int num6 = 1; num6 < fractions2.Length; num6++)
					{
						if (num6 != fractions2.Length - 1)
						{
							array4[num6 - 1] = fractions2[num6];
						}
						array3[num6 - 1] = new cytanor.report.renderer.pdf.model.ColorRampFunction(pdfContext, colors2[num6 - 1], colors2[num6]);
					}
					cytanor.report.renderer.pdf.model.StitchingFunction2 shadingFunction3 = new cytanor.report.renderer.pdf.model.StitchingFunction2(pdfContext, array3, array4);
					Point2D centerPoint = radialGradientPaint.getCenterPoint();
					if (!radialGradientPaint.getCenterPoint().equals(radialGradientPaint.getFocusPoint()))
					{
						try
						{
							GraphicsPdf.ThrowUnsupported("Radial gradient with centerPoint != focusPaint are not supported");
						}
						catch (java.lang.Exception)
						{
						}
					}
					// The shading runs from a zero-radius circle at the center to a circle of the
					// paint's radius around the same center, so only the center point is used.
					cytanor.report.renderer.pdf.model.RadialShading shadingRadial4 = new cytanor.report.renderer.pdf.model.RadialShading(pdfContext, centerPoint.getX(), centerPoint.getY(), 0f, centerPoint.getX(), centerPoint.getY(), radialGradientPaint.getRadius(), shadingFunction3);
					text = page.AddPattern(new cytanor.report.renderer.pdf.model.ShadingPattern(pdfContext, transform, shadingRadial4));
				}
				else if (paint is TexturePaint)
				{
					TexturePaint texturePaint = (TexturePaint)paint;
					cytanor.report.renderer.pdf.model.PdfImage.RunStaticInit();
					// The texture image is registered on the page as an XObject, and the tiling
					// pattern refers to it.
					cytanor.report.renderer.pdf.model.PdfImage pattern = new cytanor.report.renderer.pdf.model.PdfImage(pdfContext, texturePaint.getImage());
					page.AddXObject(pattern);
					Rectangle2D anchorRect = texturePaint.getAnchorRect();
					// The anchor rectangle is mapped through the current transform. Its
					// device-space bounds give both the tile size and the pattern translation.
					Rectangle2D bounds2D = transform.createTransformedShape(anchorRect).getBounds2D();
					AffineTransform matrix = AffineTransform.getTranslateInstance(bounds2D.getX(), bounds2D.getY());
					cytanor.report.renderer.pdf.model.TilingPattern.InitStatics();
					cytanor.report.renderer.pdf.model.TilingPattern xBitmap = new cytanor.report.renderer.pdf.model.TilingPattern(pdfContext, pattern, bounds2D.getWidth(), bounds2D.getHeight(), matrix);
					text = page.AddPattern(xBitmap);
				}
				else
				{
					// Any other Paint type is rendered through PatternPaintRenderer for this shape
					// and bounds. Its pattern name may be null, in which case no pattern color is
					// set.
					PatternPaintRenderer patternRenderer = new PatternPaintRenderer(paint, page, pdfContext);
					text = patternRenderer.RenderToImage(rectangle2D, transform, s);
					paintIsShapeDependent = true;
				}
				if (text != null)
				{
					contentWriter.SetPatternColor(text);
				}
			}
			// Opacity is written only when GetFlagOne is false and the value changed, reusing a
			// named alpha state from the page's graphics-state table.
			if (!pdfContext.GetRenderer().GetFlagOne() && newOpacity != opacity)
			{
				opacity = newOpacity;
				contentWriter.SetExtGState(page.GetGraphicsStates().GetAlphaStateName(newOpacity));
			}
			// Caches the paint and composite actually applied, so the next call can detect
			// no-change cheaply.
			currentPaint = paint;
			currentComposite = composite;
			paintDirty = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			52,
			130,
			115,
			142,
			191,
			26,
			3,
			227,
			60,
			234,
			73
		})]
		private static void WarnOnAlpha(params Color[] carr)
		{
			// Checks each gradient color and calls ThrowUnsupported for any color that is not
			// fully opaque. Any java.lang.Exception it raises is caught, so every color is still
			// checked and the gradient is still emitted.
			Color[] array = carr;
			for (int i = 0; i < array.Length; i++)
			{
				Color color = array[i];
				if (color.getAlpha() != 255)
				{
					try
					{
						GraphicsPdf.ThrowUnsupported("Gradients with alpha transparency are not supported " + color);
					}
					catch (java.lang.Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Starts with an identity transform and both the transform and clip flags set, so the
		/// first Apply rebuilds the state and writes the context's real transform and clip.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			123,
			130,
			233,
			40,
			236,
			89,
			104,
			109,
			104,
			104,
			136,
			105
		})]
		internal PdfGraphicsStateWriter(cytanor.report.renderer.pdf.model.PageObject pdfDoc, cytanor.report.renderer.pdf.model.PdfContentWriter pdfPage, GraphicsPdf graphicsContext)
		{
			this.transform = new AffineTransform();
			this.page = pdfDoc;
			this.pdfContext = pdfDoc.GetContext();
			this.contentWriter = pdfPage;
			this.transformDirty = true;
			this.clipDirty = true;
			this.graphics = graphicsContext;
			this.ResetState();
		}

		/// <summary>
		/// Brings the PDF graphics state in line with graphicsContext before a drawing operation.
		/// Bit 1 of contextType requests paint setup and bit 2 requests stroke setup, so 3 requests
		/// both. Switching to a different GraphicsPdf marks everything dirty, because the cached
		/// values describe the previous context.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			106,
			104,
			104,
			104,
			104,
			136,
			99,
			99,
			105,
			104,
			153,
			105,
			104,
			217,
			116,
			100,
			136,
			100,
			168,
			108,
			140,
			103,
			147,
			109,
			141,
			104,
			105,
			115,
			108,
			172,
			179,
			102,
			171,
			116,
			104,
			108,
			105,
			113,
			112,
			146,
			112,
			110,
			154,
			113,
			131,
			113,
			131,
			209,
			112,
			110,
			155,
			113,
			131,
			113,
			131,
			209,
			106,
			127,
			0,
			105,
			110,
			250,
			70
		})]
		internal virtual void Apply(GraphicsPdf graphicsContext, int contextType, Rectangle2D rectangle2D, Shape s)
		{
			if (this.graphics != graphicsContext)
			{
				this.graphics = graphicsContext;
				this.clipDirty = true;
				this.transformDirty = true;
				this.paintDirty = true;
				this.strokeDirty = true;
			}
			// Both values stay null unless fetched below. This lets each one be read from the
			// context at most once per call.
			AffineTransform affineTransform = null;
			Shape shape = null;
			if (this.clipDirty)
			{
				shape = graphicsContext.getClip();
				this.clipDirty = !Objects.equals(this.clip, shape);
			}
			if (this.transformDirty)
			{
				affineTransform = graphicsContext.GetCurrentTransform();
				this.transformDirty = !Objects.equals(this.transform, affineTransform);
			}
			// PDF can only narrow a clip, and ConcatMatrix multiplies onto the current matrix.
			// Changing either one therefore means restoring the saved state and saving a fresh
			// one, then writing the full transform and clip again from that base. Restore comes
			// before Save, so each rebuild pops the state that the previous rebuild pushed.
			if (this.transformDirty || this.clipDirty)
			{
				if (shape == null)
				{
					shape = graphicsContext.getClip();
				}
				if (affineTransform == null)
				{
					affineTransform = graphicsContext.GetCurrentTransform();
				}
				this.contentWriter.RestoreGraphicsState();
				this.contentWriter.SaveGraphicsState();
				// The restore discards paint, opacity and stroke settings too, so the caches are
				// reset and both are flagged for re-emission.
				this.ResetState();
				this.strokeDirty = true;
				this.paintDirty = true;
				// Stores a copy rather than the context's object, so later changes to the
				// context's transform still show up as differences.
				this.transform = new AffineTransform(affineTransform);
				this.contentWriter.ConcatMatrix(affineTransform);
				this.clip = shape;
				if (this.clip != null)
				{
					// The clip path is appended, set as the clip, and ended without painting,
					// leaving only its clipping effect.
					this.contentWriter.AppendShape(this.clip);
					this.contentWriter.Clip();
					this.contentWriter.EndPath();
				}
				this.clipDirty = false;
				this.transformDirty = false;
			}
			if ((contextType & 1) != 0)
			{
				this.ApplyPaint(graphicsContext, rectangle2D, s);
			}
			// Stroke settings are compared one by one against the cache. Only BasicStroke is
			// translated; other Stroke types write nothing here.
			if ((contextType & 2) != 0 && this.strokeDirty)
			{
				global::java.awt.Stroke stroke = graphicsContext.getStroke();
				if (stroke is BasicStroke)
				{
					BasicStroke basicStroke = (BasicStroke)stroke;
					if (this.lineWidth != basicStroke.getLineWidth())
					{
						this.lineWidth = basicStroke.getLineWidth();
						this.contentWriter.SetLineWidth(this.lineWidth);
					}
					if (this.lineCap != basicStroke.getEndCap())
					{
						this.lineCap = basicStroke.getEndCap();
						// BasicStroke caps are 0 butt, 1 round and 2 square; each is mapped to the
						// matching PDF line cap.
						switch (this.lineCap)
						{
						case 0:
							this.contentWriter.SetLineCap(cytanor.report.renderer.pdf.model.PdfContentWriter.LineCap.ButtCapInstance);
							break;
						case 2:
							this.contentWriter.SetLineCap(cytanor.report.renderer.pdf.model.PdfContentWriter.LineCap.SquareCapInstance);
							break;
						case 1:
							this.contentWriter.SetLineCap(cytanor.report.renderer.pdf.model.PdfContentWriter.LineCap.RoundCapInstance);
							break;
						}
					}
					if (this.lineJoin != basicStroke.getLineJoin())
					{
						this.lineJoin = basicStroke.getLineJoin();
						// BasicStroke joins are 0 miter, 1 round and 2 bevel; each is mapped to
						// the matching PDF line join.
						switch (basicStroke.getLineJoin())
						{
						case 2:
							this.contentWriter.SetLineJoin(cytanor.report.renderer.pdf.model.PdfContentWriter.LineJoin.BevelInstance);
							break;
						case 0:
							this.contentWriter.SetLineJoin(cytanor.report.renderer.pdf.model.PdfContentWriter.LineJoin.MiterInstance);
							break;
						case 1:
							this.contentWriter.SetLineJoin(cytanor.report.renderer.pdf.model.PdfContentWriter.LineJoin.RoundInstance);
							break;
						}
					}
					// BasicStroke returns null for a solid line, while ResetState stores an empty
					// array. Arrays.equals treats these as different, so the first solid stroke
					// after a reset still writes a dash pattern.
					float[] newDashArray = basicStroke.getDashArray();
					if (!Arrays.equals(this.dashArray, newDashArray) || this.dashPhase != basicStroke.getDashPhase())
					{
						this.dashPhase = basicStroke.getDashPhase();
						this.dashArray = newDashArray;
						this.contentWriter.SetDashPattern(this.dashPhase, this.dashArray);
					}
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			48,
			98,
			104
		})]
		internal virtual void MarkClipChanged()
		{
			// Only flags the clip; Apply re-reads it and writes a new one only if it actually
			// differs.
			this.clipDirty = true;
		}

		[LineNumberTable(new byte[]
		{
			159,
			46,
			66,
			104
		})]
		internal virtual void MarkTransformChanged()
		{
			// Only flags the transform; the comparison and any state rebuild happen in the next
			// Apply.
			this.transformDirty = true;
		}

		[LineNumberTable(new byte[]
		{
			159,
			45,
			162,
			104
		})]
		internal virtual void MarkPaintChanged()
		{
			// Only flags paint; ApplyPaint compares paint and composite before emitting anything.
			this.paintDirty = true;
		}

		[LineNumberTable(new byte[]
		{
			159,
			43,
			130,
			104
		})]
		internal virtual void MarkStrokeChanged()
		{
			// Flags stroke for the next Apply that has bit 2 of contextType set; each stroke
			// attribute is still compared individually.
			this.strokeDirty = true;
		}
	}
}
