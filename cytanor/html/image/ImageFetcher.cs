

/*
 * Loads images for the HTML renderer in the background. getImage returns a RemoteImage at once,
 * queues the work and tops up a small pool of daemon FetcherThread workers. Each worker drains the
 * queue, opens the URL (following one manual redirect hop and unwrapping gzip), picks an ImageIO
 * reader and fills the RemoteImage. GIFs are read frame by frame with per-frame delay and bounds.
 * Other formats go through the shared fetchImage, which applies the EXIF orientation and can
 * stream progressive passes through the two listener classes. The queue, the worker list and the
 * toolkit switch are static, so every instance shares them.
 */
namespace cytanor.html.image
{
	public class ImageFetcher
		: java.lang.Object
	{
		
		/// <summary>
		/// When true, workers load through the AWT Toolkit instead of ImageIO; set through
		/// setUseToolkit and read on each queued item.
		/// </summary>
		private static bool useToolkit;
		
		/// <summary>
		/// Work queue of ImageLoadData: getImage offers to it and workers take from it with a
		/// non-blocking poll.
		/// </summary>
		private static global::java.util.concurrent.LinkedBlockingQueue pending;
		
		/// <summary>
		/// FetcherThread runnables currently alive; it also serves as the lock that getImage and
		/// checkThreadStates hold while scanning or growing the pool.
		/// </summary>
		private static global::java.util.Vector threads;
		
		/// <summary>
		/// Upper bound on live workers, set to 5 in the static constructor.
		/// </summary>
		private static int THREAD_COUNT;
		
		/// <summary>
		/// Frame delay used for GIF frames without usable delay metadata, set to 100 in the static
		/// constructor.
		/// </summary>
		private static int DEFAULT_DELAY;
		
		/// <summary>
		/// Reads a local file synchronously: the RemoteImage has timeout 0 and only carries the
		/// result, and the read is non-progressive so a final completion update is sent. Returns
		/// null when no ImageIO reader recognizes the data; the stream is closed either way.
		/// </summary>
		public static global::java.awt.Image fetchImage(global::java.io.File location)
		{
			global::javax.imageio.ImageReader imageReader;
			global::cytanor.html.image.RemoteImage targetImage = new global::cytanor.html.image.RemoteImage(location.toURI().toURL(), 0);
			global::javax.imageio.stream.FileImageInputStream input = new global::javax.imageio.stream.FileImageInputStream(location);
			try
			{
				global::java.util.Iterator imageReaders = global::javax.imageio.ImageIO.getImageReaders(input);
				if (imageReaders.hasNext())
				{
					imageReader = (global::javax.imageio.ImageReader)imageReaders.next();
					ImageFetcher.fetchImage(input, imageReader, false, targetImage);
					return targetImage.getContent();
				}
			}
			finally
			{
				input.close();
			}
			return null;
		}
		
		/// <summary>
		/// A negative timeout leaves the connection's default; only the connect timeout is set, not
		/// the read timeout.
		/// </summary>
		public static global::java.net.URLConnection openConnection(global::java.net.URL url, int timeout)
		{
			global::java.net.URLConnection urlConnection = url.openConnection();
			if (timeout >= 0)
			{
				urlConnection.setConnectTimeout(timeout);
			}
			// Applied before getInputStream so the socket factory is in place when the connection
			// opens.
			global::cytanor.html.views.RenderContext.setSSLSocketFactory(urlConnection);
			// Opening the stream sends the request, which is what makes getResponseCode available
			// below.
			global::java.io.InputStream inputStream = urlConnection.getInputStream();
			if (urlConnection is global::java.net.HttpURLConnection)
			{
				global::java.net.HttpURLConnection connection = (global::java.net.HttpURLConnection)urlConnection;
				int responseCode = connection.getResponseCode();
				// Any 3xx with a Location header is followed by hand, exactly once: the first
				// stream is closed and a fresh connection is opened with the same timeout and
				// socket factory. The redirected response is not checked again.
				if (responseCode >= 300 && responseCode < 400)
				{
					string redirect = connection.getHeaderField("Location");
					if (redirect != null)
					{
						inputStream.close();
						urlConnection = new global::java.net.URL(redirect).openConnection();
						if (timeout >= 0)
						{
							urlConnection.setConnectTimeout(timeout);
						}
						global::cytanor.html.views.RenderContext.setSSLSocketFactory(urlConnection);
						inputStream = urlConnection.getInputStream();
					}
				}
			}
			return urlConnection;
		}
		
		/// <summary>
		/// Wraps the stream in a GZIPInputStream when an HTTP response declares gzip encoding
		/// (compared case-insensitively); other encodings and non-HTTP connections return the raw
		/// stream.
		/// </summary>
		public static global::java.io.InputStream openStream(global::java.net.URLConnection connection)
		{
			global::java.io.InputStream inputStream = connection.getInputStream();
			if (connection is global::java.net.HttpURLConnection)
			{
				string contentEncoding = ((global::java.net.HttpURLConnection)connection).getContentEncoding();
				if (contentEncoding != null && string.Equals(contentEncoding, "gzip", global::System.StringComparison.OrdinalIgnoreCase))
				{
					inputStream = new global::java.util.zip.GZIPInputStream(inputStream);
				}
			}
			return inputStream;
		}
		
		public static global::java.io.InputStream openStreamFromURL(global::java.net.URL url, int timeout)
		{
			global::java.net.URLConnection urlConnection = ImageFetcher.openConnection(url, timeout);
			return ImageFetcher.openStream(urlConnection);
		}
		
		/// <summary>
		/// Decodes image 0 from the stream into targetImage, applying the EXIF orientation. When
		/// progressive is set, partial passes are pushed to targetImage through the listeners
		/// during the read. Without listeners, a single completion update is sent after the content
		/// is stored.
		/// </summary>
		private static void fetchImage(global::javax.imageio.stream.ImageInputStream stream, global::javax.imageio.ImageReader reader, bool progressive, global::cytanor.html.image.RemoteImage targetImage)
		{
			int num = progressive ? 1 : 0;
			global::cytanor.html.image.ImageFetcher.ImageProgressiveLoadListener imageProgressiveLoadListener = null;
			global::cytanor.html.image.ImageFetcher.ImageLoadListener imageLoadListener = null;
			reader.setInput(stream, false, false);
			// -1 means no orientation tag was found; it stays -1 if the metadata walk fails.
			int orientation = -1;
			int transformtype = 0;
			global::java.awt.image.BufferedImage bufferedImage;
			try
			{
				global::javax.imageio.ImageReadParam defaultReadParam = reader.getDefaultReadParam();
				try
				{
					global::javax.imageio.metadata.IIOMetadata metadata = reader.getImageMetadata(0);
					if (metadata.isStandardMetadataFormatSupported())
					{
						// The marker sequence is searched for the first marker whose payload
						// starts with the ASCII text "Exif"; the loops stop once an orientation is
						// found.
						global::org.w3c.dom.Node tree = metadata.getAsTree("javax_imageio_jpeg_image_1.0");
						global::org.w3c.dom.NodeList childNodes = tree.getChildNodes();
						for (int i = 0; i < childNodes.getLength(); i++)
						{
							if ("markerSequence".Equals(childNodes.item(i).getNodeName()))
							{
								global::org.w3c.dom.NodeList markers = childNodes.item(i).getChildNodes();
								for (int j = 0; j < markers.getLength(); j++)
								{
									global::javax.imageio.metadata.IIOMetadataNode iioMetadataNode = (global::javax.imageio.metadata.IIOMetadataNode)markers.item(j);
									byte[] userObject = (byte[])iioMetadataNode.getUserObject();
									if (userObject != null)
									{
										byte[] array = new byte[4];
										java.nio.ByteBuffer.wrap(userObject).get(array);
										if ("Exif".Equals(global::System.Text.Encoding.ASCII.GetString(array)))
										{
											orientation = ImageFetcher.findOrientation(userObject);
										}
										if (orientation != -1)
										{
											break;
										}
									}
								}
							}
							if (orientation != -1)
							{
								break;
							}
						}
					}
				}
				catch (global::System.Exception ex)
				{
					// Unreadable or malformed metadata, including the exceptions thrown by
					// findOrientation, only gets logged: the image still loads, just unrotated.
					if (cytanor.html.utils.Logger.doesLog(4))
					{
						cytanor.html.utils.Logger.debug("Error reading user image meta data");
						cytanor.html.utils.Logger.warning(ex);
					}
				}
				// Orientation 1 or none needs no transform.
				transformtype = ((orientation == -1 || orientation == 1) ? 0 : 1);
				if (transformtype != 0)
				{
					// Progressive updates are turned off when a transform is needed, because the
					// listeners would publish the raster before it is rotated.
					num = 0;
				}
				if (num != 0)
				{
					imageProgressiveLoadListener = new global::cytanor.html.image.ImageFetcher.ImageProgressiveLoadListener(targetImage);
					reader.addIIOReadUpdateListener(imageProgressiveLoadListener);
					imageLoadListener = new global::cytanor.html.image.ImageFetcher.ImageLoadListener(targetImage);
					reader.addIIOReadProgressListener(imageLoadListener);
				}
				bufferedImage = reader.read(0, defaultReadParam);
				if (transformtype != 0)
				{
					int width = bufferedImage.getWidth();
					int height = bufferedImage.getHeight();
					global::java.awt.geom.AffineTransform xform = new global::java.awt.geom.AffineTransform();
					// Each case mirrors and/or rotates, then translates so the result lands in
					// positive coordinates. Example, case 6 with a 400x300 image: rotate 90
					// degrees maps (x,y) to (-y,x), then translate(300,0) gives (300-y,x), so the
					// result is 300 wide and 400 tall.
					switch (orientation)
					{
						case 1:
						break;
						case 2:
						xform.scale(-1.0, 1.0);
						xform.translate((double)(-(double)width), 0.0);
						break;
						case 3:
						xform.translate((double)width, (double)height);
						xform.rotate(global::System.Math.PI);
						break;
						case 4:
						xform.scale(1.0, -1.0);
						xform.translate(0.0, (double)(-(double)height));
						break;
						case 5:
						xform.rotate(-1.5707963267948966);
						xform.scale(-1.0, 1.0);
						break;
						case 6:
						xform.translate((double)height, 0.0);
						xform.rotate(1.5707963267948966);
						break;
						case 7:
						xform.scale(-1.0, 1.0);
						xform.translate((double)(-(double)height), 0.0);
						xform.translate(0.0, (double)width);
						xform.rotate(4.71238898038469);
						break;
						case 8:
						// Case 8 with width 400: rotating 270 degrees maps (x,y) to (y,-x), and
						// the translate makes it (y,400-x).
						xform.translate(0.0, (double)width);
						xform.rotate(4.71238898038469);
						break;
					}
					global::java.awt.image.AffineTransformOp op = new global::java.awt.image.AffineTransformOp(xform, 3);
					// The destination is sized from the transformed bounds. For one source image
					// type the source color model is passed on; otherwise null lets the op choose
					// one.
					global::java.awt.image.BufferedImage bufferedImage2 = op.createCompatibleDestImage(bufferedImage, (bufferedImage.getType() == 10) ? bufferedImage.getColorModel() : null);
					global::java.awt.Graphics2D graphics2D = (global::java.awt.Graphics2D)bufferedImage2.getGraphics();
					graphics2D.setTransform(xform);
					graphics2D.drawImage(bufferedImage, 0, 0, null);
					graphics2D.dispose();
					bufferedImage = bufferedImage2;
				}
			}
			finally
			{
				// Both listeners are added together, so one null check covers removing both and
				// keeps a shared reader free of stale listeners.
				if (imageProgressiveLoadListener != null)
				{
					reader.removeIIOReadUpdateListener(imageProgressiveLoadListener);
					reader.removeIIOReadProgressListener(imageLoadListener);
				}
			}
			targetImage.setContent(bufferedImage);
			// In non-progressive mode no ImageLoadListener exists to signal completion, so the
			// flag 32 update is sent here with the final size.
			if (num == 0)
			{
				targetImage.imageUpdate(32, 0, 0, bufferedImage.getWidth(), bufferedImage.getHeight());
			}
		}
		
		/// <summary>
		/// Starts at most one new worker per call, and only while fewer than THREAD_COUNT are
		/// registered. Workers are daemons so they don't keep the process alive; a
		/// SecurityException when setting that flag is ignored and the thread still starts.
		/// </summary>
		private static void checkThreadStates()
		{
			lock (ImageFetcher.threads)
			{
				if (ImageFetcher.threads.size() >= ImageFetcher.THREAD_COUNT)
				{
					return;
				}
				global::cytanor.html.image.ImageFetcher.FetcherThread value = new global::cytanor.html.image.ImageFetcher.FetcherThread();
				global::java.lang.Thread thread = new global::java.lang.Thread(value);
				try
				{
					thread.setDaemon(true);
				}
				catch (global::java.lang.SecurityException)
				{
				}
				thread.start();
				ImageFetcher.threads.add(value);
			}
		}
		
		/// <summary>
		/// Parses a raw EXIF payload and returns the low byte of the value for tag 274, or -1 for
		/// empty input or when the first directory lacks that tag. A bad header, byte order or TIFF
		/// marker throws IllegalArgumentException, and a truncated buffer throws from ByteBuffer;
		/// the caller catches both.
		/// </summary>
		private static int findOrientation(byte[] exifData)
		{
			if (exifData == null || exifData.Length == 0)
			{
				return -1;
			}
			global::java.nio.ByteBuffer byteBuffer = global::java.nio.ByteBuffer.wrap(exifData);
			if (byteBuffer.getInt() != 1165519206 || byteBuffer.getShort() != 0)
			{
				throw new global::java.lang.IllegalArgumentException("Invalid EXIF Header!");
			}
			// The slice starts at the TIFF header, so the directory offset read below is relative
			// to it.
			byteBuffer = byteBuffer.slice();
			int byteOrder = byteBuffer.getShort();
			if (byteOrder == 18761)
			{
				byteBuffer.order(global::java.nio.ByteOrder.LITTLE_ENDIAN);
			}
			else
			{
				if (byteOrder != 19789)
				{
					throw new global::java.lang.IllegalArgumentException("Invalid byte order!");
				}
				byteBuffer.order(global::java.nio.ByteOrder.BIG_ENDIAN);
			}
			if (byteBuffer.getShort() != 42)
			{
				throw new global::java.lang.IllegalArgumentException("Invalid TIFF Header!");
			}
			// Jumps to the first directory; its entry count is read as unsigned 16 bits.
			byteBuffer.position(byteBuffer.getInt());
			int num = byteBuffer.getShort() & 65535;
			for (int i = 0; i < num; i++)
			{
				int tag = byteBuffer.getShort();
				if (tag == 274)
				{
					// Each directory entry is 12 bytes. After the 2-byte tag, skipping 6 reaches
					// the value field; a non-matching entry skips the remaining 10. Example: an
					// entry starting at 10 has its tag at 10-11 and its value at 18, and the next
					// entry starts at 22.
					byteBuffer.position(byteBuffer.position() + 6);
					return byteBuffer.getShort() & 255;
				}
				byteBuffer.position(byteBuffer.position() + 10);
			}
			return -1;
		}
		
		public ImageFetcher()
			: base()
		{
		}
		
		public static void setUseToolkit(bool useToolkit)
		{
			ImageFetcher.useToolkit = useToolkit;
		}
		
		/// <summary>
		/// Returns null for a null location. If a worker is currently loading the same URL, that
		/// RemoteImage is shared instead of fetching it twice. Only in-flight loads are matched,
		/// not queued or finished ones.
		/// </summary>
		public virtual global::cytanor.html.image.RemoteImage getImage(global::java.net.URL location, int timeout, bool progressive, global::cytanor.html.image.AnimationObserver observer)
		{
			int num = progressive ? 1 : 0;
			if (location == null)
			{
				return null;
			}
			lock (ImageFetcher.threads)
			{
				global::java.util.Iterator iterator = ImageFetcher.threads.iterator();
				while (iterator.hasNext())
				{
					global::cytanor.html.image.ImageFetcher.FetcherThread fetcherThread = (global::cytanor.html.image.ImageFetcher.FetcherThread)iterator.next();
					global::cytanor.html.image.ImageFetcher.ImageLoadData imageLoadData = global::cytanor.html.image.ImageFetcher.FetcherThread.getLoadData(fetcherThread);
					if (imageLoadData != null && imageLoadData.getImage() != null && location.equals(imageLoadData.getImage().getLocation()))
					{
						global::cytanor.html.image.RemoteImage image = imageLoadData.getImage();
						image.addObserver(observer);
						if (image.getWidth() > 0 || image.getHeight() > 0)
						{
							// Flags 3 combine the width (1) and height (2) bits that the
							// progressive listener also uses, so a late observer learns a size
							// that is already known.
							image.imageUpdate(3, 0, 0, image.getWidth(), image.getHeight());
						}
						return image;
					}
				}
			}
			global::cytanor.html.image.RemoteImage remoteImage = new global::cytanor.html.image.RemoteImage(location, timeout);
			remoteImage.addObserver(observer);
			// The image is returned before loading starts; observers receive the results later
			// from a worker.
			ImageFetcher.pending.offer(new global::cytanor.html.image.ImageFetcher.ImageLoadData(remoteImage, num != 0));
			ImageFetcher.checkThreadStates();
			return remoteImage;
		}
		
		static ImageFetcher()
		{
			ImageFetcher.useToolkit = false;
			ImageFetcher.pending = new global::java.util.concurrent.LinkedBlockingQueue();
			ImageFetcher.threads = new global::java.util.Vector();
			ImageFetcher.THREAD_COUNT = 5;
			ImageFetcher.DEFAULT_DELAY = 100;
			// Turns off ImageIO's disk cache, so stream data is buffered in memory rather than in
			// temporary files.
			global::javax.imageio.ImageIO.setUseCache(false);
		}
		
		internal class FetcherThread
			: java.lang.Object, java.lang.Runnable
		{
			/// <summary>
			/// Item being processed; getImage reads it to find duplicate loads. It keeps the last
			/// item after a load ends until the next poll.
			/// </summary>
			private global::cytanor.html.image.ImageFetcher.ImageLoadData img;
			
			internal FetcherThread()
				: base()
			{
			}
			
			internal static global::cytanor.html.image.ImageFetcher.ImageLoadData getLoadData(global::cytanor.html.image.ImageFetcher.FetcherThread thread)
			{
				return thread.img;
			}
			
			/// <summary>
			/// Reads frames in order until the reader throws IndexOutOfBoundsException past the
			/// last frame; 32767 is only a loop ceiling. A frame without metadata gets
			/// DEFAULT_DELAY and null bounds.
			/// </summary>
			private void loadImageGIF(global::javax.imageio.stream.ImageInputStream stream, global::javax.imageio.ImageReader reader)
			{
				reader.setInput(stream, true, false);
				int num = 32767;
				for (int i = 0; i < num; i++)
				{
					try
					{
						global::java.awt.image.BufferedImage image = reader.read(i);
						global::java.awt.Rectangle bounds = null;
						int num2 = ImageFetcher.DEFAULT_DELAY;
						global::javax.imageio.metadata.IIOMetadata imageMetadata = reader.getImageMetadata(i);
						if (imageMetadata != null)
						{
							global::org.w3c.dom.Node metadataTree = imageMetadata.getAsTree("javax_imageio_gif_image_1.0");
							bounds = this.getGIFBoundsFromMetadata(metadataTree);
							int gifdelay = this.getGIFdelay(metadataTree);
							num2 = gifdelay;
						}
						this.img.getImage().addContent(image, num2, bounds);
					}
					catch (global::java.lang.IndexOutOfBoundsException)
					{
						return;
					}
				}
			}
			
			private void loadImageDefault(global::javax.imageio.stream.ImageInputStream stream, global::javax.imageio.ImageReader reader, bool progressive)
			{
				ImageFetcher.fetchImage(stream, reader, progressive, this.img.getImage());
			}
			
			/// <summary>
			/// Returns the frame's position and size from the ImageDescriptor node, or null if that
			/// node is absent or any of the four attributes is missing or not numeric.
			/// </summary>
			private global::java.awt.Rectangle getGIFBoundsFromMetadata(global::org.w3c.dom.Node treeRoot)
			{
				global::org.w3c.dom.NodeList childNodes = treeRoot.getChildNodes();
				for (int i = 0; i < childNodes.getLength(); i++)
				{
					global::org.w3c.dom.Node node = childNodes.item(i);
					if ("ImageDescriptor".Equals(node.getNodeName()))
					{
						global::org.w3c.dom.NamedNodeMap attributes = node.getAttributes();
						try
						{
							int num = global::java.lang.Integer.valueOf(attributes.getNamedItem("imageLeftPosition").getNodeValue()).intValue();
							int num2 = global::java.lang.Integer.valueOf(attributes.getNamedItem("imageTopPosition").getNodeValue()).intValue();
							int width = global::java.lang.Integer.valueOf(attributes.getNamedItem("imageWidth").getNodeValue()).intValue();
							int height = global::java.lang.Integer.valueOf(attributes.getNamedItem("imageHeight").getNodeValue()).intValue();
							global::java.awt.Rectangle rectangle = new global::java.awt.Rectangle(num, num2, width, height);
							return rectangle;
						}
						catch (global::System.Exception)
						{
							return null;
						}
					}
				}
				return null;
			}
			
			/// <summary>
			/// Falls back to DEFAULT_DELAY when there is no GraphicControlExtension node or its
			/// delayTime attribute is missing or not numeric.
			/// </summary>
			private int getGIFdelay(global::org.w3c.dom.Node node)
			{
				global::org.w3c.dom.NodeList childNodes = node.getChildNodes();
				for (int i = 0; i < childNodes.getLength(); i++)
				{
					global::org.w3c.dom.Node node2 = childNodes.item(i);
					if ("GraphicControlExtension".Equals(node2.getNodeName()))
					{
						global::org.w3c.dom.NamedNodeMap attributes = node2.getAttributes();
						global::org.w3c.dom.Node namedItem = attributes.getNamedItem("delayTime");
						if (namedItem == null || namedItem.getNodeValue() == null)
						{
							break;
						}
						try
						{
							return global::java.lang.Integer.valueOf(namedItem.getNodeValue()).intValue();
						}
						catch (global::java.lang.NumberFormatException)
						{
							break;
						}
					}
				}
				return ImageFetcher.DEFAULT_DELAY;
			}
			
			/// <summary>
			/// Processes queued loads until poll finds the queue empty, then ends and unregisters
			/// itself in the finally block. An exception other than IOException also ends the
			/// thread through that same finally block.
			/// </summary>
			public virtual void run()
			{
				try
				{
					global::java.lang.Thread.currentThread().setName("JWebEngine Image Fetcher");
				}
				catch (global::java.lang.SecurityException)
				{
				}
				try
				{
					while (true)
					{
						this.img = (global::cytanor.html.image.ImageFetcher.ImageLoadData)ImageFetcher.pending.poll();
						if (null == this.img)
						{
							return;
						}
						global::cytanor.html.image.RemoteImage image = this.img.getImage();
						if (ImageFetcher.useToolkit)
						{
							global::java.awt.Toolkit defaultToolkit = global::java.awt.Toolkit.getDefaultToolkit();
							image.setContent(defaultToolkit.createImage(image.getLocation()));
							// Load state reaches the RemoteImage through ToolkitImageObserver as
							// the Toolkit reports progress.
							defaultToolkit.checkImage(image.getContent(), -1, -1, new global::cytanor.html.image.ImageFetcher.FetcherThread.ToolkitImageObserver(image));
						}
						else
						{
							global::java.io.InputStream inputStream = null;
							global::javax.imageio.stream.ImageInputStream imageInputStream = null;
							try
							{
								inputStream = ImageFetcher.openStreamFromURL(image.getLocation(), image.getConnectionTimeout());
								imageInputStream = global::javax.imageio.ImageIO.createImageInputStream(inputStream);
								global::java.util.Iterator imageReaders = global::javax.imageio.ImageIO.getImageReaders(imageInputStream);
								if (imageReaders.hasNext())
								{
									global::javax.imageio.ImageReader imageReader = (global::javax.imageio.ImageReader)imageReaders.next();
									// The reader's format name decides the branch: GIFs go to the
									// multi-frame loader and everything else to the single-image
									// fetchImage path.
									if ("gif".Equals(imageReader.getFormatName().ToLower()))
									{
										this.loadImageGIF(imageInputStream, imageReader);
									}
									else
									{
										this.loadImageDefault(imageInputStream, imageReader, this.img.isProgressive());
									}
								}
								else
								{
									// Flag 64 is reported both when no reader fits and on I/O
									// failure, so observers see a failed load in either case.
									image.imageUpdate(64, 0, 0, 0, 0);
									cytanor.html.utils.Logger.error("No image reader for data from: " + image.getLocation());
								}
							}
							catch (global::java.io.IOException ex)
							{
								image.imageUpdate(64, 0, 0, 0, 0);
								cytanor.html.utils.Logger.error("Error loading image from : " + image.getLocation());
								cytanor.html.utils.Logger.error(ex);
							}
							finally
							{
								// Both streams are closed separately and close errors are
								// swallowed, so a failing close neither masks the load result nor
								// stops the worker.
								if (imageInputStream != null)
								{
									try
									{
										imageInputStream.close();
									}
									catch (global::java.io.IOException)
									{
									}
								}
								if (inputStream != null)
								{
									try
									{
										inputStream.close();
									}
									catch (global::java.io.IOException)
									{
									}
								}
							}
						}
					}
				}
				finally
				{
					ImageFetcher.threads.remove(this);
				}
			}
			
			/// <summary>
			/// Forwards AWT Toolkit image updates to the RemoteImage.
			/// </summary>
			internal class ToolkitImageObserver
				: java.lang.Object, java.awt.image.ImageObserver
			{
				private global::cytanor.html.image.RemoteImage image;
				
				internal ToolkitImageObserver(global::cytanor.html.image.RemoteImage image)
					: base()
				{
					this.image = image;
				}
				
				public virtual bool imageUpdate(global::java.awt.Image img, int infoflags, int x, int y, int width, int height)
				{
					this.image.imageUpdate(infoflags, x, y, width, height);
					// Per the ImageObserver contract, returning false stops further updates; that
					// happens once ALLBITS (32), ABORT (128) or ERROR (64) is reported.
					return ((infoflags & 32) <= 0 && (infoflags & 128) <= 0 && (infoflags & 64) <= 0) ? true : false;
				}
			}
		}
		
		/// <summary>
		/// Pushes partially decoded rasters to the RemoteImage while a progressive read runs.
		/// </summary>
		internal class ImageProgressiveLoadListener
			: java.lang.Object, global::javax.imageio.@event.IIOReadUpdateListener
		{
			private global::cytanor.html.image.RemoteImage img;
			
			private int width;
			
			private int height;
			
			private bool filled;
			
			public ImageProgressiveLoadListener(global::cytanor.html.image.RemoteImage img)
				: base()
			{
				this.filled = false;
				this.img = img;
			}
			
			public virtual void imageUpdate(global::javax.imageio.ImageReader source, global::java.awt.image.BufferedImage theImage, int minX, int minY, int width, int height, int periodX, int periodY, int[] bands)
			{
				this.img.setContent(theImage);
				if (!this.filled)
				{
					this.filled = true;
					// On the first update only: if the band starts at the top, isn't subsampled,
					// spans the full width and is shorter than the raster, the rows below it are
					// painted white. Example: an 800x600 image whose first band is 40 rows high
					// gets fillRect(0,40,800,560).
					if (minY == 0 && periodX <= 1 && periodY <= 1 && height < theImage.getHeight() && width == theImage.getWidth())
					{
						global::java.awt.Graphics graphics = theImage.getGraphics();
						if (theImage.getColorModel().hasAlpha())
						{
							graphics.setColor(new global::java.awt.Color(255, 255, 255, 255));
						}
						else
						{
							graphics.setColor(global::java.awt.Color.WHITE);
						}
						graphics.fillRect(0, height, width, theImage.getHeight() - height);
					}
				}
				if (theImage != null)
				{
					// The raster size is compared with the band size. Bit 1 marks a width
					// difference and bit 2 a height difference; if either is set, the size is
					// reported instead of the band. For the 800x40 band above, only the height
					// differs, so num is 2 with height 600.
					int num = 0;
					if (theImage.getWidth() != width)
					{
						this.width = theImage.getWidth();
						num++;
					}
					if (theImage.getHeight() != height)
					{
						this.height = theImage.getHeight();
						num += 2;
					}
					if (num != 0)
					{
						this.img.imageUpdate(num, 0, 0, this.width, this.height);
						return;
					}
				}
				// A band as large as the raster is reported as changed pixels (flag 8) with its
				// rectangle.
				this.img.imageUpdate(8, minX, minY, width, height);
			}
			
			public virtual void passComplete(global::javax.imageio.ImageReader source, global::java.awt.image.BufferedImage theImage)
			{
				this.img.setContent(theImage);
				// Reports a finished pass (flag 16) using the size stored by imageUpdate.
				this.img.imageUpdate(16, 0, 0, this.width, this.height);
			}
			
			public virtual void passStarted(global::javax.imageio.ImageReader source, global::java.awt.image.BufferedImage theImage, int pass, int minPass, int maxPass, int minX, int minY, int periodX, int periodY, int[] bands)
			{
				this.img.setContent(theImage);
			}
			
			public virtual void thumbnailPassComplete(global::javax.imageio.ImageReader source, global::java.awt.image.BufferedImage theThumbnail)
			{
			}
			
			public virtual void thumbnailPassStarted(global::javax.imageio.ImageReader source, global::java.awt.image.BufferedImage theThumbnail, int pass, int minPass, int maxPass, int minX, int minY, int periodX, int periodY, int[] bands)
			{
			}
			
			public virtual void thumbnailUpdate(global::javax.imageio.ImageReader source, global::java.awt.image.BufferedImage theThumbnail, int minX, int minY, int width, int height, int periodX, int periodY, int[] bands)
			{
			}
		}
		
		/// <summary>
		/// Turns reader progress events into RemoteImage updates with ImageObserver-style flags:
		/// completion 32, abort 128, sequence end 16.
		/// </summary>
		internal class ImageLoadListener
			: java.lang.Object, global::javax.imageio.@event.IIOReadProgressListener
		{
			private global::cytanor.html.image.RemoteImage img;
			
			public ImageLoadListener(global::cytanor.html.image.RemoteImage img)
				: base()
			{
				this.img = img;
			}
			
			public virtual void imageComplete(global::javax.imageio.ImageReader source)
			{
				this.img.imageUpdate(32, 0, 0, this.img.getWidth(), this.img.getHeight());
			}
			
			public virtual void imageProgress(global::javax.imageio.ImageReader source, float percentageDone)
			{
			}
			
			public virtual void imageStarted(global::javax.imageio.ImageReader source, int imageIndex)
			{
			}
			
			public virtual void readAborted(global::javax.imageio.ImageReader source)
			{
				this.img.imageUpdate(128, 0, 0, this.img.getWidth(), this.img.getHeight());
			}
			
			public virtual void sequenceComplete(global::javax.imageio.ImageReader source)
			{
				this.img.imageUpdate(16, 0, 0, this.img.getWidth(), this.img.getHeight());
			}
			
			public virtual void sequenceStarted(global::javax.imageio.ImageReader source, int minIndex)
			{
			}
			
			public virtual void thumbnailComplete(global::javax.imageio.ImageReader source)
			{
			}
			
			public virtual void thumbnailProgress(global::javax.imageio.ImageReader source, float percentageDone)
			{
			}
			
			public virtual void thumbnailStarted(global::javax.imageio.ImageReader source, int imageIndex, int thumbnailIndex)
			{
			}
		}
		
		/// <summary>
		/// Queue entry that pairs the target image with whether the read should run in progressive
		/// mode.
		/// </summary>
		internal class ImageLoadData
			: java.lang.Object
		{
			private global::cytanor.html.image.RemoteImage image;
			
			private bool progressive;
			
			public virtual global::cytanor.html.image.RemoteImage getImage()
			{
				return this.image;
			}
			
			public virtual bool isProgressive()
			{
				return this.progressive;
			}
			
			public ImageLoadData(global::cytanor.html.image.RemoteImage image, bool progressive)
				: base()
			{
				this.image = image;
				this.progressive = progressive;
			}
		}
	}
}
