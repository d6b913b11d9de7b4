/*
 * Holds one clickable rectangle of a rendered page together with what it links to: a URL, a
 * subreport and bookmark, or just a tooltip. Every constructor chains to the four-int one, which
 * sets x, y, width and height.
 */
using System;

namespace cytanor.viewer
{
	internal class PageClip:java.lang.Object
	{
		internal int LinkType;
		private int x;
		private int y;
		private int width;
		private int height;
		internal java.net.URL Url;
		internal System.String SubReport;
		internal System.String Bookmark;
		internal System.String ToolTip;
		
		internal PageClip(int i, int j, int k, int ds, int l, java.net.URL url):this(i, j, k, ds)
		{
			LinkType = l;
			Url = url;
			try
			{
				// The tooltip is the URL with its percent escapes decoded as UTF-8, so "a%20b"
				// shows as "a b"; if decoding throws, the raw form is kept.
				ToolTip = java.net.URLDecoder.decode(url.toExternalForm(), "UTF-8");
			}
			catch (java.lang.Exception)
			{
				ToolTip = url.toExternalForm();
			}
		}
		
		internal PageClip(int i, int j, int k, int ds, int l, System.String str1, System.String str2, System.String str3):this(i, j, k, ds)
		{
			LinkType = l;
			SubReport = str1;
			ToolTip = str2;
			Bookmark = str3;
		}
		
		internal PageClip(int i, int j, int k, int ds, System.String str):this(i, j, k, ds)
		{
			ToolTip = str;
		}
		
		internal virtual bool contains(int x, int y)
		{
			// Bounds are half-open: with x=10 and width=5, x values 10 to 14 hit and 15 misses.
			return (x >= this.x && x - this.x < this.width && y >= this.y && y - this.y < this.height);
		}
		
		public virtual PageClip Scale(float f)
		{
			// Scales in place with truncating casts, so x=15 at a factor of 0.5 becomes 7;
			// repeated calls compound because the original size is not kept.
			x = (int) (x * f);
			y = (int) (y * f);
			width = (int) (width * f);
			height = (int) (height * f);
			return this;
		}
		
		internal PageClip(int i, int j, int k, int ds)
		{
			x = i;
			y = j;
			width = k;
			height = ds;
		}
		
		public override System.String toString()
		{
			return new java.lang.StringBuilder().append("cytanor.viewer.PageClip [x=").append(x).append(", y=").append(y).append(", width=").append(width).append(", height=").append(height).append(", url=").append(Url).append(", linkType=").append(LinkType).append(", toolTip=").append(ToolTip).append(", subReport=").append(SubReport).append("]").toString();
		}
	}
}
