/*
 * Projects 3D points and polygons onto a Java2D Graphics2D surface and draws them. Each point
 * passes through model, view and projection transforms, a divide by w, and then the viewport.
 * CreatePath turns a polygon's projected vertices into a closed path, which DrawPolygon strokes
 * and FillPolygon fills. setViewParams rebuilds the view transform, and SetViewport replaces the
 * viewport. Paint, font and stroke calls are passed on to the graphics and skipped when none is
 * set.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.chart3d.geom;
using cytanor.report;
using cytanor.report.chart;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.chart3d.geom
{
	[SourceFile("SourceFile")]
	public class Chart3DRenderer : java.lang.Object
	{
		/// <summary>
		/// Unit vector along y. The GreenAxis, BlueAxis and RedAxis properties return these same
		/// shared instances, which are set once in the static constructor.
		/// </summary>
		internal static Vector3 AxisGreen;

		internal static Vector3 AxisBlue;

		internal static Vector3 AxisRed;

		private java.awt.Graphics2D graphics;

		private Transform3D modelTransform;

		private Transform3D viewTransform;

		private Transform3D projectionTransform;

		private Transform3D viewportTransform;

		/// <summary>
		/// The renderer's own copy of the view settings. setViewParams copies values into it rather
		/// than keeping the caller's object.
		/// </summary>
		private ViewParams parameters;

		public static Vector3 GreenAxis
		{
			[HideFromJava]
			get
			{
				return AxisGreen;
			}
		}

		public static Vector3 BlueAxis
		{
			[HideFromJava]
			get
			{
				return AxisBlue;
			}
		}

		public static Vector3 RedAxis
		{
			[HideFromJava]
			get
			{
				return AxisRed;
			}
		}

		/// <summary>
		/// Chains to the Graphics2D constructor with null. Drawing calls therefore fail until
		/// SetGraphics supplies a surface, while the guarded paint, font and stroke methods do
		/// nothing.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 131, 162, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Chart3DRenderer()
			: this(null)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 81, 162, 105, 105, 110, 110, 111,
			111, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void DrawLine(Point4D start, Point4D end)
		{
			// Both endpoints go through the full pipeline, and Math.round gives the nearest pixel
			// as a long, narrowed to int for drawLine.
			Point4D p1 = this.TransformPoint(start);
			Point4D p2 = this.TransformPoint(end);
			int x1 = (int)java.lang.Math.round(p1.X());
			int y1 = (int)java.lang.Math.round(p1.Y());
			int x2 = (int)java.lang.Math.round(p2.X());
			int y2 = (int)java.lang.Math.round(p2.Y());
			graphics.drawLine(x1, y1, x2, y2);
		}

		[LineNumberTable(new byte[] { 159, 126, 66, 104 })]
		public virtual void SetGraphics(java.awt.Graphics2D gd)
		{
			graphics = gd;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 87, 98, 112
		})]
		public virtual void FillPolygon(Polygon3D polygon)
		{
			fill(this.CreatePath(polygon));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(187)]
		public virtual java.awt.Paint getPaint()
		{
			return (graphics == null) ? null : graphics.getPaint();
		}

		[LineNumberTable(105)]
		public virtual ViewParams getViewParams()
		{
			return parameters;
		}

		[LineNumberTable(new byte[]
		{
			159, 98, 98, 105, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPaint(java.awt.Paint paint)
		{
			if (graphics != null)
			{
				graphics.setPaint(paint);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 130, 109, 109, 109, 127, 0,
			127, 15, 104, 100, 145
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setViewParams(ViewParams viewParams)
		{
			// The copy goes through setHView and setVView, so an out-of-range value in viewParams
			// leaves the current one in place.
			parameters.setViewParams(viewParams);
			Vector3 upVector = parameters.getU();
			Vector3 direction = parameters.getN();
			// Eye height grows with the vertical view: the default VView of 30 gives 1 + 0.04 * 30
			// = 2.2, and the range 0 to 100 spans 1 to 5.
			double height = 1f + 0.04 * parameters.getVView();
			// The eye starts at (2, height, 2) and goes to MoveAlong with 3.25 and the N vector,
			// which depends on HView. The camera looks at the origin with y as up.
			Point4D eye = Point4D.FromComponents(2.0, height, 2.0, 1.0).MoveAlong(3.25, direction);
			Point4D target = Point4D.OriginPoint;
			Vector3 up = upVector;
			viewTransform = Transform3D.LookAt(eye, target, up);
		}

		[LineNumberTable(71)]
		public virtual java.awt.Graphics2D GetGraphics()
		{
			return graphics;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 76, 98, 110, 110, 110, 105, 127,
			1, 112
		})]
		public virtual Point4D TransformPoint(Point4D point)
		{
			Point4D modelPoint = modelTransform.TransformPoint(point);
			Point4D viewPoint = viewTransform.TransformPoint(modelPoint);
			Point4D projected = projectionTransform.TransformPoint(viewPoint);
			// Perspective divide: a w of 2 turns (1, 2, 4, 2) into (0.5, 1, 2). A zero w gives
			// infinite or NaN coordinates.
			double w = projected.W();
			Point4D normalized = Point4D.FromCoords(projected.X() / w, projected.Y() / w, projected.Z() / w);
			// The viewport is the identity until SetViewport is called, so output stays in
			// normalized coordinates by default.
			return viewportTransform.TransformPoint(normalized);
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 162, 104
		})]
		public virtual void SetViewport(Transform3D viewport)
		{
			viewportTransform = viewport;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 93, 98, 105, 143
		})]
		public virtual void setFont(java.awt.Font font)
		{
			if (graphics != null)
			{
				graphics.setFont(font);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 130, 105, 104, 108, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Chart3DRenderer(java.awt.Graphics2D graphics)
		{
			this.graphics = graphics;
			// parameters must exist before InitTransforms runs, because setViewParams writes into
			// it.
			this.parameters = new ViewParams();
			this.InitTransforms();
		}

		[LineNumberTable(new byte[]
		{
			159, 72, 130, 104, 112, 111, 110, 106,
			107, 107, 100, 141, 235, 56, 234, 75,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.awt.Shape CreatePath(Polygon3D polygon)
		{
			java.util.List list = polygon.GetItems();
			// The non-zero winding rule decides the fill of self-crossing outlines, and the
			// capacity allows one entry per vertex plus the close.
			java.awt.geom.GeneralPath generalPath = new java.awt.geom.GeneralPath(java.awt.geom.Path2D.WIND_NON_ZERO, list.size() + 1);
			for (int index = 0; index < list.size(); index++)
			{
				Point4D vertex = (Point4D)list.get(index);
				Point4D projected = this.TransformPoint(vertex);
				// Only x and y reach the 2D path, narrowed to float; the projected z is dropped.
				float x = (float)projected.X();
				float y = (float)projected.Y();
				// The first vertex starts the subpath and each later vertex adds an edge;
				// closePath then joins the last vertex back to the first.
				if (index == 0)
				{
					generalPath.moveTo(x, y);
				}
				else
				{
					generalPath.lineTo(x, y);
				}
			}
			generalPath.closePath();
			return generalPath;
		}

		[LineNumberTable(new byte[]
		{
			159, 85, 98, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void draw(java.awt.Shape shape)
		{
			// Unlike the paint, font and stroke methods, draw and fill have no null check, so a
			// graphics surface must be set first.
			graphics.draw(shape);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 83, 98, 111
		})]
		public virtual void fill(java.awt.Shape shape)
		{
			graphics.fill(shape);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 130, 108, 127, 35, 108, 110
		})]
		private void InitTransforms()
		{
			modelTransform = Transform3D.IdentityMatrix;
			// The projection is set only here; only the view and the viewport are replaced later.
			projectionTransform = Transform3D.Frustum(-0.5, 0.5, -0.5, 0.5, 2.0, 4.0);
			this.viewportTransform = Transform3D.IdentityMatrix;
			this.setViewParams(ViewParams.createDefault());
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 66, 105, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStroke(java.awt.Stroke s)
		{
			if (graphics != null)
			{
				graphics.setStroke(s);
			}
		}

		[LineNumberTable(167)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.awt.Stroke getStroke()
		{
			return (graphics == null) ? null : graphics.getStroke();
		}

		[LineNumberTable(new byte[]
		{
			159, 89, 130, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void DrawPolygon(Polygon3D polygon)
		{
			draw(this.CreatePath(polygon));
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 98, 154, 154
		})]
		static Chart3DRenderer()
		{
			AxisGreen = Vector3.Create(0.0, 1.0, 0.0);
			AxisBlue = Vector3.Create(0.0, 0.0, 1.0);
			AxisRed = Vector3.Create(1.0, 0.0, 0.0);
		}
	}
}
