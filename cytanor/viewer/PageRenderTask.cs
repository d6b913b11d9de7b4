/*
 * Fetches one report page's serialized drawing data and replays it onto a graphics surface. run
 * picks the source: a refresh re-fetches the page, otherwise it uses data the host already holds
 * and falls back to getPageData. If a ViewerException asks for prompts, run handles them and
 * retries with prompt-on-refresh switched off. ApplyData restores the surface state, stores the
 * bytes and calls DrawPage, which sets default paints and starts the inherited readTokens. load
 * handles the token codes and passes unknown ones to the base class, and text drawn by tokens 31
 * and 110 is measured into renderedTexts unless skipTextRuns is set.
 */
using cytanor.viewer.i18n;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.lang;
using java.net;
using java.util;
using javax.imageio;
using Object = java.lang.Object;

namespace cytanor.viewer
{
	internal class PageRenderTask : TokenReader, Runnable
	{
		/// <summary>
		/// refresh makes run call refreshPageData instead of using cached data, and skipTextRuns
		/// stops text tokens from being measured into renderedTexts.
		/// </summary>
		public PageRenderTask(IGraphicsSurface surface, IPageHost host, bool refresh, bool skipTextRuns)
		{
			this.renderedTexts = new Vector();
			this.surface = surface;
			this.host = host;
			this.refresh = refresh;
			this.skipTextRuns = skipTextRuns;
		}

		/// <summary>
		/// The surface is restored even when array is null, but it is saved only after a page is
		/// drawn, so each call starts from the state saved after the previous drawn page.
		/// </summary>
		internal virtual void ApplyData(byte[] array)
		{
			this.surface.RestoreState();
			if (array != null)
			{
				this.data = array;
				this.DrawPage();
				this.surface.SaveState();
			}
		}

		public override void run()
		{
			// Both values are read once, so a retry after prompts fetches the same page even if
			// the host moves on.
			RenderData reportData = this.host.getReportData();
			int page = this.host.getPage();
			try
			{
				try
				{
					if (this.refresh)
					{
						// The refresh path ignores any data the host holds and calls Refresh
						// before loading.
						this.data = reportData.refreshPageData(page);
						this.host.Refresh();
					}
					else
					{
						this.data = this.host.GetData();
						if (this.data == null)
						{
							this.data = reportData.getPageData(page);
						}
					}
					if (this.data != null)
					{
						this.host.LoadData(this.data);
					}
				}
				catch (ViewerException ex)
				{
					// Exceptions that need no prompts go to the outer catch, which decides whether
					// to report them.
					if (!ex.isNeedPrompts())
					{
						throw;
					}
					this.HandlePrompts(ex);
					// The prompt-on-refresh flag and the "promptonrefresh" property are saved and
					// cleared so the retry below does not ask for prompts again, and the finally
					// block puts both back even if the retry throws.
					bool promptOnRefresh = reportData.isPromptOnRefresh();
					string property = reportData.getProperties().getProperty("promptonrefresh");
					if (property != null)
					{
						reportData.getProperties().remove("promptonrefresh");
					}
					reportData.setPromptOnRefresh(false);
					try
					{
						// The retry always uses getPageData, even on the refresh path, and only
						// then calls Refresh.
						this.data = reportData.getPageData(page);
						if (this.refresh)
						{
							this.host.Refresh();
						}
						if (this.data != null)
						{
							this.host.LoadData(this.data);
						}
					}
					finally
					{
						reportData.setPromptOnRefresh(promptOnRefresh);
						if (property != null)
						{
							reportData.getProperties().put("promptonrefresh", property);
						}
					}
				}
			}
			catch (System.Exception ex2)
			{
				// A null mapping means the exception is not a Java throwable, so it is rethrown,
				// and the finally block still wakes waiting threads.
				Exception error = ByteCodeHelper.MapException<Exception>(ex2, ByteCodeHelper.MapFlags.None);
				if (error == null)
				{
					throw;
				}
				bool interrupted = java.lang.Thread.currentThread().isInterrupted();
				// A null message, or one containing "interrupted" or "Rendering was stopped", is
				// taken as a stopped render, and neither that nor an interrupted thread is shown
				// as an error.
				bool stopped = Throwable.instancehelper_getMessage(error) == null || String.instancehelper_indexOf(Throwable.instancehelper_getMessage(error), "interrupted") != -1 || String.instancehelper_indexOf(Throwable.instancehelper_getMessage(error), "Rendering was stopped") != -1;
				if (!interrupted && !stopped)
				{
					// When the report has a subreport_ondemand property, the error is wrapped in
					// the localized subreport message.
					if (reportData.getReportProperty("subreport_ondemand") == null)
					{
						this.host.showError(error);
					}
					else
					{
						this.host.showError(new ViewerException(Messages.getMsg("error.subreport"), error));
					}
				}
			}
			finally
			{
				// notifyAll runs under the host's lock whether loading succeeded or failed, so
				// threads waiting on the host resume in every case.
				lock (this.host)
				{
					Object.instancehelper_notifyAll(this.host);
				}
			}
		}

		/// <summary>
		/// Reads the anchor rectangle as four floats (x, y, width, height), then the image bytes.
		/// If decoding throws IOException, the trace is printed and null is returned, and the paint
		/// token sets that null.
		/// </summary>
		private TexturePaint ReadTexturePaint()
		{
			Rectangle2D.Double rect = new Rectangle2D.Double((double)this.readFloat(), (double)this.readFloat(), (double)this.readFloat(), (double)this.readFloat());
			byte[] barr = this.readByteArray();
			BufferedImage bufferedImage;
			try
			{
				bufferedImage = ImageIO.read(new ByteArrayInputStream(barr));
			}
			catch (IOException ex)
			{
				ViewerUtils.printStackTrace(ex);
				return null;
			}
			return new TexturePaint(bufferedImage, rect);
		}

		/// <summary>
		/// While the host reports more pages, this spins with yield until there are none and then
		/// returns without setting prompts. The prompts reach the host only when no more pages are
		/// pending.
		/// </summary>
		private void HandlePrompts(ViewerException ve)
		{
			if (ve.isNeedPrompts())
			{
				if (this.host.HasMorePages())
				{
					while (this.host.HasMorePages())
					{
						java.lang.Thread.@yield();
					}
					return;
				}
				this.host.SetPrompts(ve.getPrompts());
			}
		}

		/// <summary>
		/// Vector.contains compares with equals, so a run equal to one already stored is not added
		/// twice.
		/// </summary>
		private void AddTextRun(TextRun textRun)
		{
			if (!this.renderedTexts.contains(textRun))
			{
				this.renderedTexts.add(textRun);
			}
		}

		/// <summary>
		/// Returns the value after "&amp;name=" up to the next '&amp;' (char 38) or the end. For
		/// "a=1&amp;tabname=Sales&amp;x=2" and "tabname", the key is found at 3, the start is 12,
		/// the end is 17, and the result is "Sales". A match at index 0 is not accepted, and when
		/// there is no match the result is the whole input if returnWhole is set, otherwise null.
		/// </summary>
		private static string GetParameter(string str1, string str2, bool returnWhole)
		{
			string str3 = new StringBuilder().append('&').append(str2).append('=').toString();
			int index = String.instancehelper_indexOf(str1, str3);
			if (index > 0)
			{
				int start = index + String.instancehelper_length(str3);
				int end = String.instancehelper_indexOf(str1, 38, start);
				if (end < 0)
				{
					end = String.instancehelper_length(str1);
				}
				return String.instancehelper_substring(str1, start, end);
			}
			if (returnWhole)
			{
				return str1;
			}
			return null;
		}

		private void DrawPage()
		{
			// Color(0xFFFFFF, true) keeps the zero alpha bits, so the default fill is fully
			// transparent white and the default stroke paint is black.
			this.surface.SetFillPaint(new Color(16777215, true));
			this.surface.setPaint(Color.BLACK);
			this.readTokens();
		}

		/// <summary>
		/// Returns true when a token was handled and false when the host rejects a settings element
		/// or a metrics item. Every other code goes to the base class.
		/// </summary>
		protected internal override bool load(int token)
		{
			switch (token)
			{
			case 10:
				// Token 10 holds records until oldOffset + tokenSize. Each record skips one int,
				// then reads its length, and the offset is reset to start + length, so any fields
				// left unread are skipped.
				while (this.offset < this.oldOffset + this.tokenSize)
				{
					this.readInt();
					int length = this.readInt();
					int start = this.offset;
					string text = this.readString();
					int x = this.readInt();
					int y = this.readInt();
					int width = this.readInt();
					int height = this.readInt();
					// A record with a positive width and height is drawn with a font from the
					// host, and any other record is drawn as a label with its text.
					if (width > 0 && height > 0)
					{
						Font font = this.host.GetFont(width, height);
						this.surface.DrawText(font, x, y);
					}
					else
					{
						this.surface.DrawLabel(text, x, y);
					}
					this.offset = start + length;
				}
				break;
			case 12:
				while (this.offset < this.oldOffset + this.tokenSize)
				{
					this.readInt();
					int length = this.readInt();
					int start = this.offset;
					// Each record holds eight ints for an Adornment and uses the same length
					// framing as token 10.
					this.surface.RenderSpec(new Adornment(this.readInt(), this.readInt(), this.readInt(), this.readInt(), this.readInt(), this.readInt(), this.readInt(), this.readInt()));
					this.offset = start + length;
				}
				break;
			case 16:
			{
				int mode = this.readInt();
				this.surface.SetTextAntialiasing(mode);
				break;
			}
			case 17:
				// The int is ARGB, and hasalpha true keeps bits 24 to 31 as the alpha.
				this.surface.setPaint(new Color(this.read4ByteInt(), true));
				break;
			case 18:
				this.surface.SetFillPaint(new Color(this.read4ByteInt(), true));
				break;
			case 20:
				this.surface.setPaint(this.readGradientPaint());
				break;
			case 21:
				this.surface.SetFillPaint(this.readGradientPaint());
				break;
			case 22:
				this.surface.setPaint(this.ReadTexturePaint());
				break;
			case 23:
				this.surface.SetFillPaint(this.ReadTexturePaint());
				break;
			case 19:
			{
				int mode = this.readInt();
				this.surface.SetAntialiasing(mode);
				break;
			}
			case 5:
			{
				ViewerSettings settings = new ViewerSettings();
				// Bits 1 to 256 map to the options in order C, D, E, F, G, H, B, A, I, so 64 sets
				// B and 128 sets A. For example, flags 65 sets C and B.
				int flags = this.readInt();
				settings.IsOptionC = ((flags & 1) > 0);
				settings.IsOptionD = ((flags & 2) > 0);
				settings.IsOptionE = ((flags & 4) > 0);
				settings.IsOptionF = ((flags & 8) > 0);
				settings.IsOptionG = ((flags & 16) > 0);
				settings.IsOptionH = ((flags & 32) > 0);
				settings.IsOptionB = ((flags & 64) > 0);
				settings.IsOptionA = ((flags & 128) > 0);
				settings.IsOptionI = ((flags & 256) > 0);
				int count = this.readInt();
				settings.Items = new ArrayList(count);
				for (int i = 0; i < count; i++)
				{
					settings.Items.add(this.readString());
				}
				settings.Caption = this.readString();
				settings.Location = this.readString();
				// Every field is read before the host check, so a rejected element leaves the
				// stream positioned after it.
				if (!this.host.CanRenderElement(settings))
				{
					return false;
				}
				this.surface.RenderElement(settings);
				break;
			}
			case 6:
			{
				LayoutMetrics metrics = new LayoutMetrics();
				metrics.SetCode(this.readInt());
				metrics.SetLeft(this.readInt());
				metrics.SetTop(this.readInt());
				metrics.SetRight(this.readInt());
				metrics.SetMargin(this.readInt());
				metrics.SetBottom(this.readInt());
				metrics.SetSpacing(this.readInt());
				metrics.SetPadding(this.readInt());
				metrics.SetSize(this.read8ByteLong());
				if (!this.host.CanRenderItem(metrics))
				{
					return false;
				}
				this.surface.RenderImage(metrics);
				break;
			}
			case 28:
			{
				this.surface.ResetState();
				break;
			}
			case 30:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int width = this.readTwip();
				int height = this.readTwip();
				string text = this.readString();
				// A tooltip item is added only when text is present, but the clip is set in either
				// case.
				if (text != null)
				{
					this.surface.RenderItem(new PageClip(x, y, width, height, text));
				}
				this.surface.setClip(x, y, width, height);
				break;
			}
			case 29:
			{
				int x = this.readInt();
				int y = this.readInt();
				int width = this.readInt();
				int height = this.readInt();
				int linkType = this.readInt();
				string target = this.readString();
				string tooltip = this.readString();
				// Link types 0 and 2 become outlines and type 1 becomes a hyperlink. Other types
				// are read and dropped.
				if (linkType == 0 || linkType == 2)
				{
					// A type 2 target without the "reorder=" prefix is rewritten: "x&reorder=3"
					// becomes "reorder=3", and a target with no such parameter is prefixed as a
					// whole.
					if (linkType == 2 && !String.instancehelper_startsWith(target, "reorder="))
					{
						target = new StringBuilder().append("reorder=").append(PageRenderTask.GetParameter(target, "reorder", true)).toString();
					}
					string tabName = PageRenderTask.GetParameter(target, "tabname", false);
					string subreport = PageRenderTask.GetParameter(target, "subreport_ondemand", true);
					try
					{
						// If the UTF-8 decoding throws, the error is logged and the undecoded
						// value is used.
						subreport = URLDecoder.decode(subreport, "UTF-8");
					}
					catch (UnsupportedEncodingException ex)
					{
						ViewerUtils.error(Throwable.instancehelper_toString(ex));
					}
					this.surface.RenderOutline(new PageClip(x, y, width, height, linkType, subreport, tooltip, tabName));
				}
				else if (linkType == 1)
				{
					try
					{
						// A malformed URL drops the whole link, including its tooltip.
						URL hyperlink = new URL(target);
						this.surface.RenderShadow(new PageClip(x, y, width, height, linkType, hyperlink));
						if (tooltip != null)
						{
							this.surface.RenderItem(new PageClip(x, y, width, height, tooltip));
						}
					}
					catch (MalformedURLException)
					{
					}
				}
				break;
			}
			case 31:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int textWidth = this.readInt();
				int flags = this.readInt();
				// The flags pack style above alignment in base 512. For example, 1027 gives style
				// 2 and alignment 3.
				int style = flags / 512;
				int alignment = flags % 512;
				int boxWidth = this.readTwip();
				int boxHeight = this.readTwip();
				string text = this.readString();
				if (text != null)
				{
					// Null and empty text are both skipped, and text is measured only after it is
					// drawn.
					if (String.instancehelper_length(text) == 0)
					{
						break;
					}
					this.surface.DrawTextEx(text, x, y, alignment, textWidth, style, boxWidth, boxHeight);
					if (this.skipTextRuns)
					{
						break;
					}
					TextRun textRun = this.surface.MeasureText(text, x, y, alignment, style);
					this.AddTextRun(textRun);
				}
				break;
			}
			case 110:
			{
				float x = this.readFloat();
				float y = this.readFloat();
				float size = this.readFloat();
				string text = this.readString();
				this.surface.DrawStringAt(text, x, y, size);
				// Text is drawn before this check, but only non-blank text is measured, with
				// alignment and style 0.
				if (this.skipTextRuns || text == null || String.instancehelper_length(String.instancehelper_trim(text)) <= 0)
				{
					break;
				}
				TextRun textRun = this.surface.MeasureText(text, x, y, 0, 0);
				this.AddTextRun(textRun);
				break;
			}
			case 32:
			{
				int x1 = this.readTwip();
				int y1 = this.readTwip();
				int x2 = this.readTwip();
				int y2 = this.readTwip();
				this.surface.drawLine(x1, y1, x2, y2);
				break;
			}
			case 33:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int width = this.readTwip();
				int height = this.readTwip();
				this.surface.drawRect(x, y, width, height);
				break;
			}
			case 34:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int width = this.readTwip();
				int height = this.readTwip();
				this.surface.SetBounds(x, y, width, height);
				break;
			}
			case 35:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int width = this.readTwip();
				int height = this.readTwip();
				this.surface.fillRect(x, y, width, height);
				break;
			}
			case 36:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int width = this.readTwip();
				int height = this.readTwip();
				int inset1 = this.readTwip();
				int inset2 = this.readTwip();
				int inset3 = this.readTwip();
				int inset4 = this.readTwip();
				int mode = this.readTwip();
				byte[] imageData = this.readByteArray();
				// All nine values and the byte array are read before the null check, so the stream
				// position is the same whether or not an image is drawn.
				if (imageData != null)
				{
					// The insets are left, top, right and bottom: the first and third reduce width,
					// the second and fourth reduce height, and only the first two shift the origin.
					this.surface.DrawImage(imageData, x + inset1, y + inset2, width - inset1 - inset3, height - inset2 - inset4, 0, mode);
				}
				break;
			}
			case 38:
				this.surface.drawPolygon(this.readPolygon());
				break;
			case 39:
				this.surface.fillPolygon(this.readPolygon());
				break;
			case 40:
				// Token 40 reads two polygons, draws the outline of the first and fills the
				// second.
				this.surface.drawPolygon(this.readPolygon());
				this.surface.fillPolygon(this.readPolygon());
				break;
			case 41:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int width = this.readTwip();
				int height = this.readTwip();
				this.surface.drawOval(x, y, width, height);
				break;
			}
			case 42:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int width = this.readTwip();
				int height = this.readTwip();
				this.surface.fillOval(x, y, width, height);
				break;
			}
			case 43:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int width = this.readTwip();
				int height = this.readTwip();
				int startAngle = this.readInt();
				int arcAngle = this.readInt();
				this.surface.drawArc(x, y, width, height, startAngle, arcAngle);
				break;
			}
			case 44:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int width = this.readTwip();
				int height = this.readTwip();
				int startAngle = this.readInt();
				int arcAngle = this.readInt();
				this.surface.fillArc(x, y, width, height, startAngle, arcAngle);
				break;
			}
			case 45:
				// The arguments are read in order: four twips, an int, then a twip.
				this.surface.DrawPie(this.readTwip(), this.readTwip(), this.readTwip(), this.readTwip(), this.readInt(), this.readTwip());
				break;
			case 46:
				this.surface.drawRoundRect(this.readTwip(), this.readTwip(), this.readTwip(), this.readTwip(), this.readTwip(), this.readTwip());
				break;
			case 47:
				this.surface.fillRoundRect(this.readTwip(), this.readTwip(), this.readTwip(), this.readTwip(), this.readTwip(), this.readTwip());
				break;
			case 48:
			{
				int x = this.readTwip();
				int y = this.readTwip();
				int width = this.readTwip();
				int height = this.readTwip();
				this.surface.DrawBox(x, y, width, height, true);
				break;
			}
			case 100:
			{
				int quality = this.readInt();
				this.surface.SetRenderQuality(quality);
				break;
			}
			case 101:
				this.surface.dispose();
				break;
			case 102:
			{
				int interpolation = this.readInt();
				this.surface.SetInterpolation(interpolation);
				break;
			}
			case 103:
				this.surface.transform(this.readTransform());
				break;
			case 104:
				this.surface.setTransform(this.readTransform());
				break;
			case 105:
				this.surface.setClip(this.readShape());
				break;
			case 106:
				this.surface.draw(this.readShape());
				break;
			case 107:
				this.surface.fill(this.readShape());
				break;
			case 108:
				// The values are width, cap, join, miter limit, dash array and dash phase, in the
				// order BasicStroke takes them.
				this.surface.setStroke(new BasicStroke(this.readFloat(), this.readInt(), this.readInt(), this.readFloat(), this.readFloatArray(), this.readFloat()));
				break;
			case 109:
				// The values are an AlphaComposite rule and the alpha.
				this.surface.setComposite(AlphaComposite.getInstance(this.readInt(), this.readFloat()));
				break;
			default:
				return base.load(token);
			}
			return true;
		}

		/// <summary>
		/// Holds the text runs measured from tokens 31 and 110, with duplicates left out by
		/// AddTextRun.
		/// </summary>
		internal Vector renderedTexts;

		private IGraphicsSurface surface;

		private IPageHost host;

		private bool refresh;

		private bool skipTextRuns;
	}
}
