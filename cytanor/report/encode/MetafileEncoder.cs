using java.awt;
using java.awt.image;
using cytanor.shared.utils;

namespace cytanor.report.encode
{
	/// <summary>
	/// The device side of a GDI metafile encoder: it keeps the drawing state (colour, paint,
	/// stroke, font, text angle), turns that state into GDI objects (pens, brushes, fonts) when a
	/// drawing call needs them, and hands the records to the format's hooks (EmfEncoder). Drawing
	/// coordinates are pixels; text and image positions are given in 15x units (twips at 96 dpi).
	/// </summary>
	public abstract class MetafileEncoder : java.lang.Object
	{
		/// <summary>GDI object types, as EmfEncoder.CreateObject knows them.</summary>
		private const int FontType = 1;

		private const int PenType = 2;

		private const int BrushType = 3;

		/// <summary>How many objects of one type stay alive before the oldest unused is deleted.</summary>
		private const int MaxObjectsPerType = 16;

		/// <summary>Pen style bits of EMR_EXTCREATEPEN.</summary>
		private const int PenGeometric = 0x10000;

		private const int PenEndCapSquare = 0x100;

		private const int PenEndCapFlat = 0x200;

		private const int PenJoinBevel = 0x1000;

		private const int PenJoinMiter = 0x2000;

		/// <summary>The current drawing state; GDI objects copy it in Release and compare with it in IsInUse.</summary>
		internal DrawState drawState;

		private java.util.ArrayList liveObjects;

		private GdiObject[] selected;

		private java.util.ArrayList freeHandles;

		private int nextHandle;

		private bool strokeScaled;

		private bool outlineEnabled;

		private Color textColor;

		protected MetafileEncoder()
		{
			drawState = new DrawState();
			liveObjects = new java.util.ArrayList();
			freeHandles = new java.util.ArrayList();
			selected = new GdiObject[4];
			// Handle 0 stands for the metafile itself, so objects are numbered from 1.
			nextHandle = 1;
		}

		internal static void ResetStatics()
		{
		}

		public abstract byte[] ToBytes();

		internal abstract void SetColor(Color color);

		internal abstract void OnSetTransform(double[] matrix);

		internal abstract GdiObject CreateObject(int type, int handle);

		internal abstract void OnSelectObject(int handle);

		internal abstract void OnDeleteObject(int handle);

		internal abstract void OnDrawText(int left, int top, int right, int bottom, int graphicsMode, float scaleX, float scaleY, int x, int y, string text);

		internal abstract void DrawPixels(object pixels, int bitsPerPixel, int srcWidth, int srcHeight, int rop, int usage, byte[] colors, int dibParameter, int x, int y, int destWidth, int destHeight, int left, int top, int right, int bottom, bool unusedFlag, bool dibFlag, ColorModel colorModel, bool hasAlpha, Color background);

		internal abstract void OnBeginRecord();

		internal abstract void OnEndRecord();

		internal abstract void OnMoveTo(float x, float y);

		internal abstract void OnLineTo(float x, float y);

		/// <summary>A cubic curve from the current point through two control points to the end point.</summary>
		internal abstract void OnSetMatrix(float x1, float y1, float x2, float y2, float x3, float y3);

		/// <summary>Strokes the path just closed with the selected pen.</summary>
		internal abstract void OnReleasePen();

		/// <summary>Fills the path just closed with the selected brush.</summary>
		internal abstract void OnReleaseBrush();

		/// <summary>Makes the path just closed the clip: replacing the clip when true, intersecting it otherwise.</summary>
		internal abstract void OnTransparentBackgroundChanged(bool transparent);

		/// <summary>Sets the default state: black, a one pixel solid pen, a solid brush, a 12 point font.</summary>
		protected internal virtual void Initialize()
		{
			drawState.color = Color.black;
			drawState.paint = null;
			drawState.stroke = new BasicStroke(1f);
			drawState.penWidth = 1;
			drawState.penHeight = 0;
			drawState.penStyle = PenGeometric | PenEndCapSquare | PenJoinMiter;
			drawState.brushStyle = 0;
			drawState.brushHatch = 0;
			drawState.font = new Font("Dialog", Font.PLAIN, 12);
			drawState.textAngle = 0;
			drawState.rotateOrientation = false;
			drawState.scaleHeight = false;
			outlineEnabled = true;
			textColor = null;
		}

		/// <summary>With scaled strokes the pen width is rounded; otherwise it is cut to whole pixels, at least one.</summary>
		protected internal virtual void SetStrokeScaled(bool scaled)
		{
			strokeScaled = scaled;
		}

		/// <summary>Deletes every object still alive, so the records end with no object left in use.</summary>
		protected internal virtual void ResetState()
		{
			for (int index = liveObjects.size() - 1; index >= 0; index--)
			{
				GdiObject gdiObject = (GdiObject)liveObjects.get(index);
				OnDeleteObject(gdiObject.handle);
			}
			liveObjects.clear();
			freeHandles.clear();
			for (int index = 0; index < selected.Length; index++)
			{
				selected[index] = null;
			}
			textColor = null;
		}

		/// <summary>The size of the handle table the records need: the highest handle used plus one.</summary>
		protected internal virtual int GetLastObjectIndex()
		{
			return nextHandle;
		}

		/// <summary>
		/// Grabs a region of an image as ARGB ints into pixels[0] and returns the colour model they
		/// are in: 32 bits with alpha when the image has alpha, 24 bits otherwise.
		/// </summary>
		protected internal virtual ColorModel ExtractPixels(object[] pixels, int count, Image image, int startX, int startY, int width, int height)
		{
			int[] values = new int[count];
			bool hasAlpha = true;
			if (image is BufferedImage)
			{
				hasAlpha = ((BufferedImage)image).getColorModel().hasAlpha();
			}
			PixelGrabber grabber = new PixelGrabber(image, startX, startY, width, height, values, 0, width);
			try
			{
				grabber.grabPixels();
			}
			catch (java.lang.InterruptedException)
			{
				BaseUtils.error("interrupted waiting for pixels!");
			}
			pixels[0] = values;
			if (hasAlpha)
			{
				return ColorModel.getRGBdefault();
			}
			return new DirectColorModel(24, 0xFF0000, 0xFF00, 0xFF);
		}

		internal virtual bool ArePaintsEqual(Paint paint1, Paint paint2, Color color1, Color color2)
		{
			bool paintsEqual = paint1 == null ? paint2 == null : paint1.Equals(paint2);
			bool colorsEqual = color1 == null ? color2 == null : color1.Equals(color2);
			return paintsEqual && colorsEqual;
		}

		internal virtual bool AreStrokesEqual(Stroke stroke1, Stroke stroke2, int width1, int width2, int height1, int height2, int style1, int style2)
		{
			bool strokesEqual = stroke1 == null ? stroke2 == null : stroke1.Equals(stroke2);
			return strokesEqual && width1 == width2 && height1 == height2 && style1 == style2;
		}

		/// <summary>Makes the path just written the clip (replace) or intersects the clip with it.</summary>
		public virtual void SetTransparentBackground(bool replace)
		{
			OnTransparentBackgroundChanged(replace);
		}

		public virtual void SetOutlineEnabled(bool enabled)
		{
			outlineEnabled = enabled;
		}

		public virtual void BeginRecord()
		{
			OnBeginRecord();
		}

		public virtual void EndRecord()
		{
			OnEndRecord();
		}

		public virtual void MoveTo(float x, float y)
		{
			OnMoveTo(x, y);
		}

		public virtual void LineTo(float x, float y)
		{
			OnLineTo(x, y);
		}

		/// <summary>A cubic Bezier segment to (x3, y3) with control points (x1, y1) and (x2, y2).</summary>
		public virtual void ApplyMatrix(float x1, float y1, float x2, float y2, float x3, float y3)
		{
			OnSetMatrix(x1, y1, x2, y2, x3, y3);
		}

		public virtual void SetTransform(double[] matrix)
		{
			OnSetTransform(matrix);
		}

		public virtual void setFont(Font font)
		{
			if (font != null)
			{
				drawState.font = font;
			}
		}

		/// <summary>
		/// Takes a paint into the drawing state and says how it can be used: 1 a plain colour, 3 a
		/// texture, 2 a gradient (not supported), 0 any other paint. A translucent composite lowers
		/// the colour's alpha.
		/// </summary>
		public virtual int SetPaint(Paint paint, AlphaComposite composite)
		{
			if (paint is Color)
			{
				Color color = (Color)paint;
				if (composite != null && composite.getAlpha() < 1f)
				{
					int alpha = java.lang.Math.round(color.getAlpha() * composite.getAlpha());
					color = new Color(color.getRed(), color.getGreen(), color.getBlue(), alpha);
				}
				drawState.color = color;
				drawState.paint = null;
				return 1;
			}
			if (paint is TexturePaint)
			{
				drawState.paint = paint;
				return 3;
			}
			if (paint is GradientPaint)
			{
				drawState.paint = paint;
				drawState.color = ((GradientPaint)paint).getColor1();
				return 2;
			}
			return 0;
		}

		/// <summary>Takes a BasicStroke's width, caps and joins into the pen state.</summary>
		public virtual void SetStroke(Stroke stroke, AlphaComposite composite)
		{
			drawState.stroke = stroke;
			if (!(stroke is BasicStroke))
			{
				return;
			}
			BasicStroke basicStroke = (BasicStroke)stroke;
			float lineWidth = basicStroke.getLineWidth();
			int width = strokeScaled ? java.lang.Math.round(lineWidth) : (int)lineWidth;
			if (width < 1)
			{
				width = 1;
			}
			drawState.penWidth = width;
			int style = PenGeometric;
			switch (basicStroke.getEndCap())
			{
				case BasicStroke.CAP_BUTT:
					style |= PenEndCapFlat;
					break;
				case BasicStroke.CAP_SQUARE:
					style |= PenEndCapSquare;
					break;
			}
			switch (basicStroke.getLineJoin())
			{
				case BasicStroke.JOIN_BEVEL:
					style |= PenJoinBevel;
					break;
				case BasicStroke.JOIN_MITER:
					style |= PenJoinMiter;
					break;
			}
			drawState.penStyle = style;
		}

		/// <summary>Selects a pen for the current state and strokes the path just written.</summary>
		public virtual void ReleasePen()
		{
			SelectObject(PenType);
			OnReleasePen();
		}

		/// <summary>Selects a brush for the current state and fills the path just written.</summary>
		public virtual void ReleaseBrush()
		{
			SelectObject(BrushType);
			if (outlineEnabled)
			{
				SelectObject(PenType);
			}
			OnReleaseBrush();
		}

		/// <summary>
		/// Writes a text at (x, y), given in 15x units, at the given angle in degrees, with the
		/// current font and colour.
		/// </summary>
		public virtual void DrawText(int angle, string text, int x, int y)
		{
			drawState.textAngle = angle;
			SelectObject(FontType);
			if (textColor == null || !textColor.Equals(drawState.color))
			{
				textColor = drawState.color;
				SetColor(textColor);
			}
			OnDrawText(0, 0, -1, -1, 1, 0f, 0f, x, y, text);
		}

		/// <summary>
		/// Draws the source rectangle (sx1, sy1)-(sx2, sy2) of an image, -1 for the image's full
		/// width or height, into the pixel rectangle (dx1, dy1)-(dx2, dy2).
		/// </summary>
		public virtual void DrawImage(Image image, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, Color background, ImageObserver observer, bool unusedFlag, bool dibFlag)
		{
			if (image == null)
			{
				return;
			}
			if (sx2 == -1)
			{
				sx2 = image.getWidth(observer);
			}
			if (sy2 == -1)
			{
				sy2 = image.getHeight(observer);
			}
			int srcWidth = sx2 - sx1;
			int srcHeight = sy2 - sy1;
			if (srcWidth <= 0 || srcHeight <= 0)
			{
				return;
			}
			object[] pixels = new object[1];
			ColorModel colorModel = ExtractPixels(pixels, srcWidth * srcHeight, image, sx1, sy1, srcWidth, srcHeight);
			int destWidth = dx2 - dx1;
			int destHeight = dy2 - dy1;
			int x = dx1 * 15;
			int y = dy1 * 15;
			// SRCCOPY, with the bits as RGB values (no colour table).
			DrawPixels(pixels[0], colorModel.getPixelSize(), srcWidth, srcHeight, 13369376, 0, null, 0, x, y, destWidth, destHeight, x, y, x + destWidth * 15, y + destHeight * 15, unusedFlag, dibFlag, colorModel, colorModel.hasAlpha(), background);
		}

		/// <summary>
		/// Makes an object of the type that matches the drawing state the selected one: the selected
		/// one when it still matches, another live one that does, or a new one.
		/// </summary>
		private void SelectObject(int type)
		{
			GdiObject current = selected[type];
			if (current != null && current.IsInUse())
			{
				return;
			}
			for (int index = liveObjects.size() - 1; index >= 0; index--)
			{
				GdiObject candidate = (GdiObject)liveObjects.get(index);
				if (candidate.type == type && candidate != current && candidate.IsInUse())
				{
					selected[type] = candidate;
					OnSelectObject(candidate.handle);
					return;
				}
			}
			DeleteOldObjects(type);
			int handle;
			if (freeHandles.isEmpty())
			{
				handle = nextHandle++;
			}
			else
			{
				handle = ((java.lang.Integer)freeHandles.remove(freeHandles.size() - 1)).intValue();
			}
			GdiObject created = CreateObject(type, handle);
			if (created == null)
			{
				freeHandles.add(java.lang.Integer.valueOf(handle));
				return;
			}
			created.Activate();
			liveObjects.add(created);
			selected[type] = created;
			OnSelectObject(handle);
		}

		/// <summary>Keeps the number of live objects of a type bounded; selected objects are never deleted.</summary>
		private void DeleteOldObjects(int type)
		{
			int count = 0;
			for (int index = 0; index < liveObjects.size(); index++)
			{
				if (((GdiObject)liveObjects.get(index)).type == type)
				{
					count++;
				}
			}
			for (int index = 0; index < liveObjects.size() && count >= MaxObjectsPerType; index++)
			{
				GdiObject gdiObject = (GdiObject)liveObjects.get(index);
				if (gdiObject.type == type && gdiObject != selected[type])
				{
					OnDeleteObject(gdiObject.handle);
					liveObjects.remove(index);
					freeHandles.add(java.lang.Integer.valueOf(gdiObject.handle));
					index--;
					count--;
				}
			}
		}

		/// <summary>
		/// The drawing state: colour, paint, stroke, pen width, height and style,
		/// brush style and hatch, font, text angle, and the
		/// font flags for rotating the orientation with the text and for sizes in 15x units.
		/// </summary>
		internal class DrawState : java.lang.Object
		{
			internal Color color;

			internal Paint paint;

			internal Stroke stroke;

			internal int penWidth;

			internal int penHeight;

			internal int penStyle;

			internal int brushStyle;

			internal int brushHatch;

			internal Font font;

			internal int textAngle;

			internal bool rotateOrientation;

			internal bool scaleHeight;
		}

		/// <summary>
		/// A pen, brush or font. Release copies the drawing state into the object, Activate writes
		/// its create record, IsInUse says whether it still matches the drawing state.
		/// </summary>
		internal abstract class GdiObject : java.lang.Object
		{
			internal int type;

			internal int handle;

			internal MetafileEncoder owner;

			internal GdiObject(MetafileEncoder owner)
			{
				this.owner = owner;
			}

			internal abstract void Release();

			internal abstract void Activate();

			internal abstract bool IsInUse();
		}
	}
}
