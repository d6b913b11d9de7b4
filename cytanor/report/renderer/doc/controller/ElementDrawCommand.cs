/*
 * Replays one recorded drawing onto an output surface, placed in a box with a style, a link and a
 * tooltip. Accept first asks the surface for a graphics context covering the box, rotates it and
 * draws the buffered graphics into it directly. When no context is returned, drawing falls back to
 * a raster image of the box's size divided by 15, which is then handed to the surface. Both paths
 * apply the same rotation from ApplyRotation.
 */
using System;
using cytanor.report;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using cytanor.graphics.buffered;
using System.Runtime.Serialization;
namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	internal class ElementDrawCommand : PartCommandBase
	{
		private int x;
		private int y;
		private int width;
		private int height;
		private BoxStyle style;
		private readonly BufferedGraphics2D graphics;
		private string url;
		private string toolTip;
		/// <summary>
		/// Stays 0 until Reconfigure sets it, because the constructor does not assign it.
		/// </summary>
		private int rotation;

		internal ElementDrawCommand(int i1, int i2, int i3, int i4, BoxStyle boxStyle, BufferedGraphics2D bgd, string str1, string str2)
		{
			x = i1;
			y = i2;
			width = i3;
			height = i4;
			style = boxStyle;
			graphics = bgd;
			url = str1;
			toolTip = str2;
		}
		internal virtual void Reconfigure(int i1, int i2, int i3, int i4, BoxStyle boxStyle, int i5, string str1, string str2)
		{
			x = i1;
			y = i2;
			width = i3;
			height = i4;
			style = boxStyle;
			url = str1;
			toolTip = str2;
			rotation = i5;
		}
		/// <summary>
		/// Does nothing for rotation 0. For 90 or 270 the box's width and height swap before the
		/// centre is taken. Example: rotation 90, width 300, height 150 gives 150 and 300, so the
		/// centre is (5, 10). The code then forces y to equal x, which gives (5, 5). Finally it
		/// rotates by minus 90 degrees about that point.
		/// </summary>
		private void ApplyRotation(java.awt.Graphics2D gd)
		{
			if (rotation != 0)
			{
				int rotatedWidth;
				int rotatedHeight;
				if (rotation == 180)
				{
					rotatedWidth = width;
					rotatedHeight = height;
				}
				else
				{
					rotatedWidth = height;
					rotatedHeight = width;
				}
				int centerX = rotatedWidth / 15 / 2;
				int centerY = rotatedHeight / 15 / 2;
				if (rotation == 90)
				{
					centerY = centerX;
				}
				else if (rotation == 270)
				{
					centerX = centerY;
				}
				gd.rotate(-java.lang.Math.toRadians(rotation), centerX, centerY);
			}
		}
		internal override void Accept(IGraphicsSurface surface)
		{
			java.awt.Graphics2D target = null;
			try
			{
				// A null result means the surface cannot draw this element directly, which sends
				// it to the image fallback below.
				target = surface.CreateGraphics(x, y, width, height, style, url, toolTip);
				if (target != null)
				{
					ApplyRotation(target);
					graphics.drawTo(target);
					target.dispose();
					return;
				}
			}
			catch (System.Exception ex)
			{
				// Only exceptions that map to java.lang.Exception are handled here; all others are
				// rethrown unchanged.
				java.lang.Exception error = ikvm.runtime.Util.mapException(ex) as java.lang.Exception;
				if (error == null)
				{
					throw;
				}
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(error);
				}
				if (target != null)
				{
					surface.DrawError(target, error);
				}
			}
			// Stops when either side is below 15, because the image below would then have a zero
			// dimension.
			if (width < 15 || height < 15)
			{
				return;
			}
			java.awt.image.BufferedImage image = new java.awt.image.BufferedImage(width / 15, height / 15, java.awt.image.BufferedImage.TYPE_INT_ARGB);
			java.awt.Graphics2D imageGraphics = image.createGraphics();
			imageGraphics.setColor(java.awt.Color.BLACK);
			// Shifts drawing by the clip's top-left corner so the recorded content lands at the
			// image origin.
			java.awt.Shape clip = graphics.getDeviceClip();
			if (clip != null)
			{
				java.awt.Rectangle bounds = clip.getBounds();
				imageGraphics.translate(-bounds.x, -bounds.y);
			}
			ApplyRotation(imageGraphics);
			imageGraphics.setRenderingHint(java.awt.RenderingHints.KEY_FRACTIONALMETRICS, java.awt.RenderingHints.VALUE_FRACTIONALMETRICS_ON);
			graphics.drawTo(imageGraphics);
			imageGraphics.dispose();
			java.awt.Rectangle area = new java.awt.Rectangle(x, y, width, height);
			surface.RenderImage(image, null, null, area, area, style, null, url, toolTip);
		}
		protected ElementDrawCommand(SerializationInfo info, StreamingContext context)
		  : base(info, context)
		{
		}
	}
}
