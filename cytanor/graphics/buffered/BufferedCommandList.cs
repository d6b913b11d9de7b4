/*
 * Records Java2D drawing calls as a list of commands, each tagged with the id of the graphics
 * context it targets, and then either plays them onto a live Graphics2D or writes them as a binary
 * stream; it can also rebuild such a stream and run it on a BufferedGraphics2D. While recording,
 * NextId hands out new context ids, and RegisterTransform and RegisterClip give transforms and
 * clips integer keys that commands can refer to. writeTo inserts a GraphicsSwitch marker each time
 * the context id changes and finishes with EndFlag. ReplayCommands reads that same layout back,
 * keeps a map from id to context, and decodes each payload with the private Read helpers. drawTo
 * skips the stream and executes the stored commands directly, and an optional filter may veto each
 * one after looking at the active context's state through four small suppliers.
 */
namespace cytanor.graphics.buffered
{
	/// <summary>
	/// Keeps its transform and clip registries across calls. ReplayCommands also writes into the
	/// clip registry, so replaying a stream adds clips next to the ones registered while recording.
	/// </summary>
	public class BufferedCommandList : java.lang.Object
	{
		/// <summary>
		/// Commands in recording order. drawTo and writeTo walk this list from first to last, so
		/// its order is the playback order.
		/// </summary>
		private java.util.ArrayList commands;

		/// <summary>
		/// Last id returned by NextId. It starts at 0, and 0 belongs to the base context in both
		/// drawTo and ReplayCommands.
		/// </summary>
		private int idCounter;

		/// <summary>
		/// Maps CountedInteger keys to AffineTransforms. Because the map is two-way,
		/// GetTransformKey can find the key for a given transform.
		/// </summary>
		private cytanor.shared.utils.HashBiMap transforms;

		/// <summary>
		/// Maps Integer keys to Shapes. RegisterClip fills it while recording, and the GetClip case
		/// of ReplayCommands fills it during replay.
		/// </summary>
		private java.util.Map clips;

		public BufferedCommandList()
			: base()
		{
			idCounter = 0;
			transforms = new cytanor.shared.utils.HashBiMap();
			clips = new java.util.HashMap();
			commands = new java.util.ArrayList();
		}

		/// <summary>
		/// Appends a command for context id i with its argument list, so commands run later in the
		/// order they were added.
		/// </summary>
		public virtual void AddCommand(int i, GraphicsCommand.CommandType commandType, java.util.ArrayList arrayList)
		{
			commands.add(new GraphicsCommand(i, commandType, arrayList));
		}

		/// <summary>
		/// The new key equals the number of entries before the insert, so successive registrations
		/// get 0, 1, 2 and so on.
		/// </summary>
		public virtual CountedInteger RegisterTransform(java.awt.geom.AffineTransform affineTransform)
		{
			CountedInteger key = new CountedInteger(transforms.size());
			transforms.put(key, affineTransform);
			return key;
		}

		/// <summary>
		/// Reads commands from the stream and applies each one to the context that is currently
		/// selected, until an EndFlag arrives. Each payload is read in the fixed order of its case,
		/// so the writer must produce the same order.
		/// </summary>
		public virtual void ReplayCommands(java.io.DataInput input, BufferedGraphics2D bgd)
		{
			// Id 0 is always the caller's context. Contexts made by Create get 1, 2, and so on
			// from num.
			java.util.HashMap graphicsMap = new java.util.HashMap();
			graphicsMap.put(java.lang.Integer.valueOf(0), bgd);
			BufferedGraphics2D graphics = bgd;
			int num = 0;
			try
			{
				bool running = true;
				while (running)
				{
					// Every command starts with its enum ordinal as an int. An int past the end of
					// the enum fails on the array index.
					GraphicsCommand.CommandType commandType = GraphicsCommand.CommandType.values()[input.readInt()];
					// OrdinalMap turns the ordinal into the 1-based position of that type in
					// CommandSwitchMap's list, so the case numbers follow that list rather than
					// enum order; EndFlag comes first in the list and lands on case 1.
					switch (CommandSwitchMap.OrdinalMap[commandType.ordinal()])
					{
					case 1:
						running = false;
						break;
					case 2:
						// GraphicsSwitch reads a context id and makes that context current for
						// every command after it.
						graphics = (BufferedGraphics2D)graphicsMap.get(java.lang.Integer.valueOf(input.readInt()));
						break;
					case 3:
						// Creates a child of the current context. Ids go in order of appearance,
						// so the third Create in the stream can later be selected with id 3.
						num++;
						graphicsMap.put(java.lang.Integer.valueOf(num), (BufferedGraphics2D)graphics.create());
						break;
					case 4:
						// The custom paint arrives as a length-prefixed serialized object that
						// ReadObject rebuilds.
						graphics.setPaint((java.awt.Paint)ReadObject(input));
						break;
					case 5:
						graphics.addRenderingHints(ReadRenderingHints(input));
						break;
					case 6:
						graphics.clearRect(input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 7:
						graphics.clip(ReadShape(input));
						break;
					case 8:
						graphics.clipRect(input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 9:
						graphics.copyArea(input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 10:
						graphics.dispose();
						break;
					case 11:
						graphics.draw(ReadShape(input));
						break;
					case 12:
						graphics.drawArc(input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 13:
						// C# evaluates arguments from left to right, so the stream order equals
						// the argument order: image bytes, x, y, then background colour.
						graphics.drawImage(ReadImage(input), input.readInt(), input.readInt(), ReadColor(input), null);
						break;
					case 14:
						graphics.drawImage((java.awt.image.BufferedImage)ReadImage(input), null, input.readInt(), input.readInt());
						break;
					case 15:
						// Eight ints follow the image: the destination corners, then the source
						// corners, as in the nine-argument Graphics.drawImage.
						graphics.drawImage(ReadImage(input), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), null);
						break;
					case 16:
						graphics.drawImage(ReadImage(input), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), ReadColor(input), null);
						break;
					case 17:
						graphics.drawImage(ReadImage(input), input.readInt(), input.readInt(), null);
						break;
					case 18:
						graphics.drawImage(ReadImage(input), input.readInt(), input.readInt(), input.readInt(), input.readInt(), null);
						break;
					case 19:
						graphics.drawImage(ReadImage(input), input.readInt(), input.readInt(), input.readInt(), input.readInt(), ReadColor(input), null);
						break;
					case 20:
						graphics.drawImage(ReadImage(input), ReadTransform(input), null);
						break;
					case 21:
						graphics.drawLine(input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 22:
						graphics.drawOval(input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 23:
						// Reads the x array, then the y array, then the point count that
						// drawPolygon uses.
						graphics.drawPolygon(ReadInts(input), ReadInts(input), input.readInt());
						break;
					case 24:
						graphics.drawPolyline(ReadInts(input), ReadInts(input), input.readInt());
						break;
					case 25:
						graphics.drawRenderableImage((java.awt.image.renderable.RenderableImage)ReadImage(input), ReadTransform(input));
						break;
					case 26:
						graphics.drawRenderedImage((java.awt.image.RenderedImage)ReadImage(input), ReadTransform(input));
						break;
					case 27:
						graphics.drawRoundRect(input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 28:
						// The text is read with readUTF before its two int coordinates; the next
						// case uses float coordinates instead.
						graphics.drawString(input.readUTF(), input.readInt(), input.readInt());
						break;
					case 29:
						graphics.drawString(input.readUTF(), input.readFloat(), input.readFloat());
						break;
					case 30:
						graphics.fill(ReadShape(input));
						break;
					case 31:
						graphics.fillArc(input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 32:
						graphics.fillOval(input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 33:
						graphics.fillPolygon(ReadInts(input), ReadInts(input), input.readInt());
						break;
					case 34:
						graphics.fillRect(input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 35:
						graphics.fillRoundRect(input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 36:
						// Saves the current clip under the key read from the stream, so a later
						// SetClipWithShape with its flag set can restore it.
						clips.put(java.lang.Integer.valueOf(input.readInt()), graphics.getClip());
						break;
					case 37:
						graphics.hit(new java.awt.Rectangle(input.readInt(), input.readInt(), input.readInt(), input.readInt()), ReadShape(input), input.readBoolean());
						break;
					case 38:
						graphics.rotate(input.readDouble());
						break;
					case 39:
						graphics.rotate(input.readDouble(), input.readDouble(), input.readDouble());
						break;
					case 40:
						graphics.scale(input.readDouble(), input.readDouble());
						break;
					case 41:
						graphics.setPaint(ReadColor(input));
						break;
					case 42:
						// The fields are read in this order: x1, y1, colour 1, x2, y2, colour 2,
						// then the cyclic flag.
						graphics.setPaint(new java.awt.GradientPaint(input.readFloat(), input.readFloat(), ReadColor(input), input.readFloat(), input.readFloat(), ReadColor(input), input.readBoolean()));
						break;
					case 43:
						// Reads centre x, centre y, radius and focus x, y as floats, then the
						// fractions, the colours and a CycleMethod ordinal.
						graphics.setPaint(new java.awt.RadialGradientPaint(input.readFloat(), input.readFloat(), input.readFloat(), input.readFloat(), input.readFloat(), ReadFloats(input), ReadColors(input), java.awt.MultipleGradientPaint.CycleMethod.values()[input.readInt()]));
						break;
					case 44:
						// Reads the start and end points, the fractions, the colours, then
						// CycleMethod and ColorSpaceType ordinals, and finally a gradient
						// transform.
						graphics.setPaint(new java.awt.LinearGradientPaint(new java.awt.geom.Point2D.Float(input.readFloat(), input.readFloat()), new java.awt.geom.Point2D.Float(input.readFloat(), input.readFloat()), ReadFloats(input), ReadColors(input), java.awt.MultipleGradientPaint.CycleMethod.values()[input.readInt()], java.awt.MultipleGradientPaint.ColorSpaceType.values()[input.readInt()], ReadTransform(input)));
						break;
					case 45:
						// TexturePaint needs a BufferedImage, so the decoded image goes through
						// ToBufferedImage, followed by the anchor rectangle as four floats.
						graphics.setPaint(new java.awt.TexturePaint(ToBufferedImage(ReadImage(input)), new java.awt.geom.Rectangle2D.Float(input.readFloat(), input.readFloat(), input.readFloat(), input.readFloat())));
						break;
					case 46:
						graphics.setBackground(ReadColor(input));
						break;
					case 47:
						graphics.setClip(input.readInt(), input.readInt(), input.readInt(), input.readInt());
						break;
					case 48:
						// If true, the clip comes from the clip registry by key; if false, the
						// shape is encoded inline. A key with no entry yields null, and
						// setClip(null) clears the clip.
						if (input.readBoolean())
						{
							graphics.setClip((java.awt.Shape)clips.get(java.lang.Integer.valueOf(input.readInt())));
						}
						else
						{
							graphics.setClip(ReadShape(input));
						}
						break;
					case 49:
						graphics.setColor(ReadColor(input));
						break;
					case 50:
						graphics.setComposite(ReadComposite(input));
						break;
					case 51:
						graphics.setFont(ReadFont(input));
						break;
					case 52:
						graphics.setPaintMode();
						break;
					case 53:
						graphics.setRenderingHints(ReadRenderingHints(input));
						break;
					case 54:
					{
						// ReadRenderingHints returns a map, but only its first key and value are
						// applied, so this command carries one pair.
						java.util.Map hints = ReadRenderingHints(input);
						object[] keys = hints.keySet().toArray();
						graphics.setRenderingHint((java.awt.RenderingHints.Key)keys[0], hints.get(keys[0]));
						break;
					}
					case 55:
						// BasicStroke takes width, cap, join, miter limit, dash array and dash
						// phase. A dash count of zero or less makes ReadFloats return null.
						graphics.setStroke(new java.awt.BasicStroke(input.readFloat(), input.readInt(), input.readInt(), input.readFloat(), ReadFloats(input), input.readFloat()));
						break;
					case 56:
						// Looks the transform up in the registry with a CountedInteger rebuilt
						// from the stream int.
						graphics.setTransform((java.awt.geom.AffineTransform)transforms.get(new CountedInteger(input.readInt())));
						break;
					case 57:
						graphics.setXORMode(ReadColor(input));
						break;
					case 58:
						graphics.shear(input.readDouble(), input.readDouble());
						break;
					case 59:
						graphics.transform(ReadTransform(input));
						break;
					case 60:
						graphics.translate(input.readDouble(), input.readDouble());
						break;
					case 61:
						graphics.translate(input.readInt(), input.readInt());
						break;
					case 62:
						graphics.getTransform();
						break;
					case 63:
					{
						java.awt.geom.Rectangle2D.Double rectangle2D = new java.awt.geom.Rectangle2D.Double(input.readDouble(), input.readDouble(), input.readDouble(), input.readDouble());
						java.awt.geom.AffineTransform at = ReadTransform(input);
						graphics.setInitialInformation(rectangle2D, at);
						break;
					}
					case 64:
						// Two flags come before the composite, which must be a blend composite
						// (non-zero type in ReadComposite) for the cast to succeed.
						graphics.addLayer(input.readBoolean(), input.readBoolean(), (cytanor.shared.utils.BlendComposite)ReadComposite(input));
						break;
					case 65:
						graphics.paintLastLayer();
						break;
					default:
						// A type that is not in CommandSwitchMap's list maps to 0 and ends up
						// here.
						throw new java.lang.IllegalStateException();
					}
				}
			}
			catch (java.io.IOException ex)
			{
				// Every stream read error, including reads inside the helpers, reaches the caller
				// as an IllegalStateException carrying the cause.
				throw new java.lang.IllegalStateException("Konnte nicht aus dem Stream lesen:", ex);
			}
		}

		public virtual CountedInteger GetTransformKey(java.awt.geom.AffineTransform affineTransform)
		{
			// Reverse lookup in the bimap; the result is the key RegisterTransform gave for this
			// transform.
			return (CountedInteger)transforms.getKey(affineTransform);
		}

		public virtual java.lang.Integer RegisterClip(java.awt.Shape shape)
		{
			// Same keying as RegisterTransform: the key is the number of clips before the insert,
			// starting at 0.
			java.lang.Integer integer = java.lang.Integer.valueOf(clips.size());
			clips.put(integer, shape);
			return integer;
		}

		/// <summary>
		/// Runs the recorded commands straight onto graphics without a stream. Each command runs on
		/// the layer context of its id, and the filter, if given, decides per command.
		/// </summary>
		public virtual void drawTo(java.awt.Graphics2D graphics, GraphicsFilter filter)
		{
			java.util.HashMap layersMap = new java.util.HashMap();
			cytanor.shared.utils.LayerGraphics2D layerGraphics = new cytanor.shared.utils.LayerGraphics2D();
			// A passed LayerGraphics2D is used as is; any other Graphics2D is wrapped so that
			// layer commands have a target.
			if (graphics is cytanor.shared.utils.LayerGraphics2D)
			{
				layerGraphics = (cytanor.shared.utils.LayerGraphics2D)graphics;
			}
			else
			{
				layerGraphics.setGraphics(graphics);
			}
			int num = 0;
			layersMap.put(java.lang.Integer.valueOf(num), layerGraphics);
			int size = commands.size();
			// Until the first id change, the suppliers read state from the passed graphics itself
			// rather than from the layer wrapper.
			TransformSupplier transform = new TransformSupplier(graphics);
			ClipSupplier clip = new ClipSupplier(graphics);
			PaintSupplier paint = new PaintSupplier(graphics);
			StrokeSupplier stroke = new StrokeSupplier(graphics);
			// The command gets copies of both registries, so changes made during execution do not
			// reach the fields.
			java.util.HashMap transformMap = new java.util.HashMap(transforms);
			java.util.HashMap shapeMap = new java.util.HashMap(clips);
			for (int i = 0; i < size; i++)
			{
				GraphicsCommand command = (GraphicsCommand)commands.get(i);
				// The layer is looked up only when the id changes, and the suppliers are pointed
				// at it so the filter sees that layer's state.
				if (command.getId() != num)
				{
					num = command.getId();
					layerGraphics = (cytanor.shared.utils.LayerGraphics2D)layersMap.get(java.lang.Integer.valueOf(num));
					transform.SetGraphics(layerGraphics);
					clip.SetGraphics(layerGraphics);
					paint.SetGraphics(layerGraphics);
					stroke.SetGraphics(layerGraphics);
				}
				if (command.GetCommandType() == GraphicsCommand.CommandType.Create)
				{
					// A Create becomes a child of the current layer, stored under the next free
					// key: 1 after the base, then 2, and so on. It is never passed to the filter.
					layersMap.put(java.lang.Integer.valueOf(layersMap.size()), (cytanor.shared.utils.LayerGraphics2D)layerGraphics.create());
					continue;
				}
				// A null filter lets every command through.
				if (filter == null || filter.canDraw(command, transform, clip, paint, stroke))
				{
					command.Execute(layerGraphics, transformMap, shapeMap);
				}
			}
		}

		public virtual void dump(java.io.PrintStream printStream)
		{
			// Prints a header with the command count, then one indented line per command.
			printStream.println("=== BufferedGraphics: " + commands.size() + " commands ===");
			java.util.Iterator iterator = commands.iterator();
			while (iterator.hasNext())
			{
				GraphicsCommand item = (GraphicsCommand)iterator.next();
				printStream.println("  " + item.ToString());
			}
		}

		public virtual int NextId()
		{
			// Increments before returning, so the first call gives 1 and id 0 stays with the base
			// context.
			int value = idCounter + 1;
			idCounter = value;
			return value;
		}

		/// <summary>
		/// Serialises the list for ReplayCommands. A marker is written only when the id changes;
		/// for commands with ids 0, 2, 2, 0 the output is cmd, GraphicsSwitch 2, cmd, cmd,
		/// GraphicsSwitch 0, cmd, EndFlag.
		/// </summary>
		public virtual void writeTo(java.io.DataOutput dataOutput)
		{
			int num = 0;
			java.util.Iterator iterator = commands.iterator();
			while (iterator.hasNext())
			{
				GraphicsCommand command = (GraphicsCommand)iterator.next();
				int id = command.getId();
				if (id != num)
				{
					dataOutput.writeInt(GraphicsCommand.CommandType.GraphicsSwitch.ordinal());
					dataOutput.writeInt(id);
					num = id;
				}
				command.writeTo(dataOutput);
			}
			// ReplayCommands loops until it reads this flag, so it must always end the stream.
			dataOutput.writeInt(GraphicsCommand.CommandType.EndFlag.ordinal());
		}

		public virtual java.util.List GetCommands()
		{
			// Returns the live list itself, so changes made by the caller show up in later drawTo,
			// writeTo and dump calls.
			return commands;
		}

		private java.awt.image.BufferedImage ToBufferedImage(java.awt.Image image)
		{
			if (image is java.awt.image.BufferedImage)
			{
				return (java.awt.image.BufferedImage)image;
			}
			// Non-BufferedImage input is drawn at the origin into a new image of type 2
			// (TYPE_INT_ARGB) of the same size. A BufferedImage is returned unchanged.
			java.awt.image.BufferedImage bufferedImage = new java.awt.image.BufferedImage(image.getWidth(null), image.getHeight(null), 2);
			bufferedImage.createGraphics().drawImage(image, 0, 0, null);
			return bufferedImage;
		}

		private object ReadObject(java.io.DataInput input)
		{
			// An int length comes first, then exactly that many bytes. Those bytes are
			// deserialised through the project's CacheObjectInputStream.
			byte[] array = new byte[input.readInt()];
			input.readFully(array);
			java.io.ObjectInputStream objectInputStream = new cytanor.classloader.ObjectStreams.CacheObjectInputStream(new java.io.ByteArrayInputStream(array));
			try
			{
				return objectInputStream.readObject();
			}
			catch (java.lang.ClassNotFoundException exception)
			{
				throw new java.lang.IllegalStateException("Unknown error on reading of an object:", exception);
			}
		}

		private java.util.Map ReadRenderingHints(java.io.DataInput input)
		{
			// Reads a count, then that many pairs of key index and value index. Each pair is
			// turned into a RenderingHints key and value.
			int count = input.readInt();
			java.util.HashMap hashMap = new java.util.HashMap(count);
			for (int i = 0; i < count; i++)
			{
				object value = null;
				int keyIndex = input.readInt();
				int valueIndex = input.readInt();
				// A pair with -1 in either index adds nothing.
				if (keyIndex != -1 && valueIndex != -1)
				{
					java.awt.RenderingHints.Key key;
					switch (keyIndex)
					{
					case 0:
						key = java.awt.RenderingHints.KEY_ANTIALIASING;
						// A valueIndex outside the listed cases leaves value null, and that null
						// is still stored under the key.
						switch (valueIndex)
						{
						case 0:
							value = java.awt.RenderingHints.VALUE_ANTIALIAS_ON;
							break;
						case 1:
							value = java.awt.RenderingHints.VALUE_ANTIALIAS_OFF;
							break;
						case 2:
							value = java.awt.RenderingHints.VALUE_ANTIALIAS_DEFAULT;
							break;
						}
						break;
					case 1:
						key = java.awt.RenderingHints.KEY_RENDERING;
						switch (valueIndex)
						{
						case 0:
							value = java.awt.RenderingHints.VALUE_RENDER_SPEED;
							break;
						case 1:
							value = java.awt.RenderingHints.VALUE_RENDER_QUALITY;
							break;
						case 2:
							value = java.awt.RenderingHints.VALUE_RENDER_DEFAULT;
							break;
						}
						break;
					case 2:
						key = java.awt.RenderingHints.KEY_DITHERING;
						switch (valueIndex)
						{
						case 0:
							value = java.awt.RenderingHints.VALUE_DITHER_DISABLE;
							break;
						case 1:
							value = java.awt.RenderingHints.VALUE_DITHER_ENABLE;
							break;
						case 2:
							value = java.awt.RenderingHints.VALUE_DITHER_DEFAULT;
							break;
						}
						break;
					case 3:
						key = java.awt.RenderingHints.KEY_TEXT_ANTIALIASING;
						switch (valueIndex)
						{
						case 0:
							value = java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_ON;
							break;
						case 1:
							value = java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_OFF;
							break;
						case 2:
							value = java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_DEFAULT;
							break;
						case 3:
							value = java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_GASP;
							break;
						case 4:
							value = java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_LCD_HRGB;
							break;
						case 5:
							value = java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_LCD_HBGR;
							break;
						case 6:
							value = java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_LCD_VRGB;
							break;
						case 7:
							value = java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_LCD_VBGR;
							break;
						}
						break;
					case 4:
						key = java.awt.RenderingHints.KEY_TEXT_LCD_CONTRAST;
						// For LCD contrast the value index is itself the contrast value, not an
						// index into a table.
						value = new java.lang.Integer(valueIndex);
						break;
					case 5:
						key = java.awt.RenderingHints.KEY_FRACTIONALMETRICS;
						switch (valueIndex)
						{
						case 0:
							value = java.awt.RenderingHints.VALUE_FRACTIONALMETRICS_OFF;
							break;
						case 1:
							value = java.awt.RenderingHints.VALUE_FRACTIONALMETRICS_ON;
							break;
						case 2:
							value = java.awt.RenderingHints.VALUE_FRACTIONALMETRICS_DEFAULT;
							break;
						}
						break;
					case 6:
						key = java.awt.RenderingHints.KEY_INTERPOLATION;
						switch (valueIndex)
						{
						case 0:
							value = java.awt.RenderingHints.VALUE_INTERPOLATION_NEAREST_NEIGHBOR;
							break;
						case 1:
							value = java.awt.RenderingHints.VALUE_INTERPOLATION_BILINEAR;
							break;
						case 2:
							value = java.awt.RenderingHints.VALUE_INTERPOLATION_BICUBIC;
							break;
						}
						break;
					case 7:
						key = java.awt.RenderingHints.KEY_ALPHA_INTERPOLATION;
						switch (valueIndex)
						{
						case 0:
							value = java.awt.RenderingHints.VALUE_ALPHA_INTERPOLATION_SPEED;
							break;
						case 1:
							value = java.awt.RenderingHints.VALUE_ALPHA_INTERPOLATION_QUALITY;
							break;
						case 2:
							value = java.awt.RenderingHints.VALUE_ALPHA_INTERPOLATION_DEFAULT;
							break;
						}
						break;
					case 8:
						key = java.awt.RenderingHints.KEY_COLOR_RENDERING;
						switch (valueIndex)
						{
						case 0:
							value = java.awt.RenderingHints.VALUE_COLOR_RENDER_SPEED;
							break;
						case 1:
							value = java.awt.RenderingHints.VALUE_COLOR_RENDER_QUALITY;
							break;
						case 2:
							value = java.awt.RenderingHints.VALUE_COLOR_RENDER_DEFAULT;
							break;
						}
						break;
					case 9:
						key = java.awt.RenderingHints.KEY_STROKE_CONTROL;
						switch (valueIndex)
						{
						case 0:
							value = java.awt.RenderingHints.VALUE_STROKE_DEFAULT;
							break;
						case 1:
							value = java.awt.RenderingHints.VALUE_STROKE_NORMALIZE;
							break;
						case 2:
							value = java.awt.RenderingHints.VALUE_STROKE_PURE;
							break;
						}
						break;
					case 10:
						key = cytanor.cache.image.RenderingHintLowerImage.KEY;
						// Project-specific hint key whose value is the raw int.
						value = java.lang.Integer.valueOf(valueIndex);
						break;
					default:
						// An unknown key index skips the pair and moves on to the next one in the
						// loop.
						continue;
					}
					hashMap.put(key, value);
				}
			}
			return hashMap;
		}

		private java.awt.Composite ReadComposite(java.io.DataInput input)
		{
			// Reads a signed type byte, a rule int and an alpha float. Type 0 builds an
			// AlphaComposite from rule and alpha; any other type reads on as a blend composite,
			// and the rule is not used for it.
			int type = (sbyte)input.readByte();
			int rule = input.readInt();
			float alpha = input.readFloat();
			java.awt.Composite composite;
			if (type == 0)
			{
				composite = java.awt.AlphaComposite.getInstance(rule, alpha);
			}
			else
			{
				// A blend mode byte follows, then a flag that says whether a mask image comes
				// next.
				cytanor.shared.utils.BlendComposite.BlendingMode blendingMode = cytanor.shared.utils.BlendComposite.BlendingMode.getBlendingMode(input.readByte());
				cytanor.shared.utils.BlendComposite blendComposite = new cytanor.shared.utils.BlendComposite(blendingMode, alpha);
				if (input.readBoolean())
				{
					java.awt.Image image = ReadImage(input);
					// The mask is copied into a new type 2 image before BlendComposite gets it.
					java.awt.image.BufferedImage bufferedImage = new java.awt.image.BufferedImage(image.getWidth(null), image.getHeight(null), 2);
					bufferedImage.getGraphics().drawImage(image, 0, 0, null);
					blendComposite.setMaskImage(bufferedImage);
				}
				composite = blendComposite;
			}
			return composite;
		}

		private float[] ReadFloats(java.io.DataInput input)
		{
			int num = input.readInt();
			float[] array = null;
			// A count of zero or less returns null instead of an empty array, and no floats are
			// read.
			if (num > 0)
			{
				array = new float[num];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = input.readFloat();
				}
			}
			return array;
		}

		private java.awt.Color ReadColor(java.io.DataInput input)
		{
			// The int is packed ARGB with alpha kept; 0x80FF0000, for example, gives red at about
			// half opacity.
			return new java.awt.Color(input.readInt(), true);
		}

		private java.awt.Color[] ReadColors(java.io.DataInput input)
		{
			int num = input.readInt();
			java.awt.Color[] array = new java.awt.Color[num];
			for (int i = 0; i < num; i++)
			{
				array[i] = ReadColor(input);
			}
			return array;
		}

		private java.awt.geom.AffineTransform ReadTransform(java.io.DataInput input)
		{
			// Six doubles in the AffineTransform constructor order m00, m10, m01, m11, m02, m12.
			return new java.awt.geom.AffineTransform(input.readDouble(), input.readDouble(), input.readDouble(), input.readDouble(), input.readDouble(), input.readDouble());
		}

		protected internal virtual java.awt.Image ReadImage(java.io.DataInput input)
		{
			// Length-prefixed encoded image bytes, decoded with ImageIO. Subclasses may override
			// this.
			byte[] array = new byte[input.readInt()];
			input.readFully(array);
			return javax.imageio.ImageIO.read(new java.io.ByteArrayInputStream(array));
		}

		private int[] ReadInts(java.io.DataInput input)
		{
			// Reads an int count, then that many ints; a count of 0 gives an empty array.
			int[] array = new int[input.readInt()];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = input.readInt();
			}
			return array;
		}

		private java.awt.Shape ReadShape(java.io.DataInput input)
		{
			// The first int is the winding rule for the GeneralPath, or -1 for a null shape.
			// Segment opcodes follow until -1; for example 0 x y, 1 x y, 4, -1 builds moveTo,
			// lineTo, closePath.
			int num = input.readInt();
			if (num == -1)
			{
				return null;
			}
			java.awt.geom.GeneralPath generalPath = new java.awt.geom.GeneralPath(num);
			while (true)
			{
				switch (input.readInt())
				{
				case -1:
					return generalPath;
				case 0:
					generalPath.moveTo(input.readFloat(), input.readFloat());
					break;
				case 1:
					generalPath.lineTo(input.readFloat(), input.readFloat());
					break;
				case 2:
					generalPath.quadTo(input.readFloat(), input.readFloat(), input.readFloat(), input.readFloat());
					break;
				case 3:
					generalPath.curveTo(input.readFloat(), input.readFloat(), input.readFloat(), input.readFloat(), input.readFloat(), input.readFloat());
					break;
				case 4:
					generalPath.closePath();
					break;
				}
			}
		}

		protected internal virtual java.awt.Font ReadFont(java.io.DataInput input)
		{
			// Font name as UTF, then style and size ints.
			return new java.awt.Font(input.readUTF(), input.readInt(), input.readInt());
		}

		/// <summary>
		/// Gives the filter in drawTo the current clip of whichever context it was last pointed at.
		/// The value is read at call time, not stored.
		/// </summary>
		internal class ClipSupplier : java.lang.Object, java.util.function.Supplier
		{
			private java.awt.Graphics2D graphics;

			public ClipSupplier(java.awt.Graphics2D gd)
			{
				graphics = gd;
			}

			public virtual void SetGraphics(java.awt.Graphics2D gd)
			{
				graphics = gd;
			}

			public virtual java.awt.Shape GetClip()
			{
				return graphics.getClip();
			}

			public virtual object get()
			{
				return GetClip();
			}
		}

		internal class CommandSwitchMap : java.lang.Object
		{
			/// <summary>
			/// Indexed by CommandType ordinal. Each entry holds the 1-based position of that type
			/// in the list below, and types not listed keep 0.
			/// </summary>
			internal static int[] OrdinalMap;

			static CommandSwitchMap()
			{
				GraphicsCommand.CommandType[] order = new GraphicsCommand.CommandType[]
				{
					GraphicsCommand.CommandType.EndFlag,
					GraphicsCommand.CommandType.GraphicsSwitch,
					GraphicsCommand.CommandType.Create,
					GraphicsCommand.CommandType.SetPaintCustom,
					GraphicsCommand.CommandType.AddRenderingHints,
					GraphicsCommand.CommandType.ClearRect,
					GraphicsCommand.CommandType.Clip,
					GraphicsCommand.CommandType.ClipRect,
					GraphicsCommand.CommandType.CopyArea,
					GraphicsCommand.CommandType.Dispose,
					GraphicsCommand.CommandType.Draw,
					GraphicsCommand.CommandType.DrawArc,
					GraphicsCommand.CommandType.DrawImageWithBg,
					GraphicsCommand.CommandType.DrawImageWithBuffImg,
					GraphicsCommand.CommandType.DrawImageWithCorner,
					GraphicsCommand.CommandType.DrawImageWithCornerAndBg,
					GraphicsCommand.CommandType.DrawImageWithObs,
					GraphicsCommand.CommandType.DrawImageWithSize,
					GraphicsCommand.CommandType.DrawImageWithSizeAndBg,
					GraphicsCommand.CommandType.DrawImageWithXform,
					GraphicsCommand.CommandType.DrawLine,
					GraphicsCommand.CommandType.DrawOval,
					GraphicsCommand.CommandType.DrawPolygon,
					GraphicsCommand.CommandType.DrawPolyline,
					GraphicsCommand.CommandType.DrawRenderableImage,
					GraphicsCommand.CommandType.DrawRenderedImage,
					GraphicsCommand.CommandType.DrawRoundRect,
					GraphicsCommand.CommandType.DrawStringWithInt,
					GraphicsCommand.CommandType.DrawStringWithFloat,
					GraphicsCommand.CommandType.Fill,
					GraphicsCommand.CommandType.FillArc,
					GraphicsCommand.CommandType.FillOval,
					GraphicsCommand.CommandType.FillPolygon,
					GraphicsCommand.CommandType.FillRect,
					GraphicsCommand.CommandType.FillRoundRect,
					GraphicsCommand.CommandType.GetClip,
					GraphicsCommand.CommandType.Hit,
					GraphicsCommand.CommandType.Rotate,
					GraphicsCommand.CommandType.RotateWithCoords,
					GraphicsCommand.CommandType.Scale,
					GraphicsCommand.CommandType.Setpaint,
					GraphicsCommand.CommandType.SetGradientPaint,
					GraphicsCommand.CommandType.SetRadialGradientPaint,
					GraphicsCommand.CommandType.SetLinearGradientPaint,
					GraphicsCommand.CommandType.SetTexturePaint,
					GraphicsCommand.CommandType.SetBackground,
					GraphicsCommand.CommandType.SetClip,
					GraphicsCommand.CommandType.SetClipWithShape,
					GraphicsCommand.CommandType.SetColor,
					GraphicsCommand.CommandType.SetComposite,
					GraphicsCommand.CommandType.SetFont,
					GraphicsCommand.CommandType.SetPaintMode,
					GraphicsCommand.CommandType.SetRenderingHints,
					GraphicsCommand.CommandType.SetRenderingHint,
					GraphicsCommand.CommandType.SetStroke,
					GraphicsCommand.CommandType.SetTransform,
					GraphicsCommand.CommandType.SetXorMode,
					GraphicsCommand.CommandType.Shear,
					GraphicsCommand.CommandType.Transform,
					GraphicsCommand.CommandType.TranslateWithDouble,
					GraphicsCommand.CommandType.TranslateWithInt,
					GraphicsCommand.CommandType.GetTransform,
					GraphicsCommand.CommandType.Initialize,
					GraphicsCommand.CommandType.Addlayer,
					GraphicsCommand.CommandType.Drawlayer
				};
				OrdinalMap = new int[GraphicsCommand.CommandType.values().Length];
				for (int i = 0; i < order.Length; i++)
				{
					// Stores position plus one, so EndFlag at index 0 maps to 1 and Drawlayer at
					// index 64 maps to 65, matching the cases in ReplayCommands.
					OrdinalMap[order[i].ordinal()] = i + 1;
				}
			}
		}

		/// <summary>
		/// Reports the stroke of the context drawTo last set, read fresh on every call.
		/// </summary>
		internal class StrokeSupplier : java.lang.Object, java.util.function.Supplier
		{
			private java.awt.Graphics2D graphics;

			public StrokeSupplier(java.awt.Graphics2D gd)
			{
				graphics = gd;
			}

			public virtual void SetGraphics(java.awt.Graphics2D gd)
			{
				graphics = gd;
			}

			public virtual java.awt.Stroke GetStroke()
			{
				return graphics.getStroke();
			}

			public virtual object get()
			{
				return GetStroke();
			}
		}

		/// <summary>
		/// Reports the transform of the context drawTo last set, read fresh on every call.
		/// </summary>
		internal class TransformSupplier : java.lang.Object, java.util.function.Supplier
		{
			private java.awt.Graphics2D graphics;

			public TransformSupplier(java.awt.Graphics2D gd)
			{
				graphics = gd;
			}

			public virtual void SetGraphics(java.awt.Graphics2D gd)
			{
				graphics = gd;
			}

			public virtual java.awt.geom.AffineTransform GetTransform()
			{
				return graphics.getTransform();
			}

			public virtual object get()
			{
				return GetTransform();
			}
		}

		/// <summary>
		/// Reports the paint of the context drawTo last set, read fresh on every call.
		/// </summary>
		internal class PaintSupplier : java.lang.Object, java.util.function.Supplier
		{
			private java.awt.Graphics2D graphics;

			public PaintSupplier(java.awt.Graphics2D gd)
			{
				graphics = gd;
			}

			public virtual void SetGraphics(java.awt.Graphics2D gd)
			{
				graphics = gd;
			}

			public virtual java.awt.Paint GetPaint()
			{
				return graphics.getPaint();
			}

			public virtual object get()
			{
				return GetPaint();
			}
		}
	}
}
