/*
 * Builds and tracks the elements placed in one report section. Each add method checks coordinates,
 * creates the element for this builder's report and section, sets its bounds and appends it to the
 * element list. It then passes the element's bottom edge to an overridable hook. The picture
 * overloads (file name, file, BufferedImage, int array, byte array) all reduce to a byte buffer,
 * which is decoded and stored in the report's encoder map under a key of the form "embedding N".
 * Identical bytes can reuse an existing index, and remove drops a map entry only once no remaining
 * Picture uses that index.
 */
using System;

using System.Runtime.CompilerServices;

using System.Runtime.Serialization;

using System.Security;

using IKVM.Attributes;

using IKVM.Runtime;

using java.awt.image;

using java.io;

using java.lang;

using java.util;

using javax.imageio;

using cytanor.lib.util;

using cytanor.report.encode;

using cytanor.report.i18n;

using NetSerializationHelper = ikvm.@internal.Serialization;

namespace cytanor.report
{
	/// <summary>
	/// Keeps the section, report and owner given at construction plus a mutable element list;
	/// embedded picture data lives in the report's encoder map, not in this builder.
	/// </summary>
	[Implements(new string[]
	{
		"cytanor.report.SimpleElementContainer",
		"java.io.Serializable"
	})]
	[SourceFile("SourceFile")]
	[global::System.Serializable]
	internal class SectionElementBuilder : java.lang.Object, SimpleElementContainer, Serializable.__Interface, ISerializable
	{
		// Returns the live list itself, so changes made through it change this builder, unlike the
		// copies from getElements and getElementsV.
		[Signature("()Ljava/util/List<Lcom/solrivik/report/Element;>;")]
		[LineNumberTable(71)]
		internal virtual List GetElementList()
		{
			return this.elements;
		}

		// Scans every encoder key with the "embedding " prefix, parses the suffix and returns the
		// largest value plus one; other keys are ignored and an empty map gives 1. Example: keys
		// "embedding 2", "embedding 7" and "other" give 8.
		[MethodImpl(MethodImplOptions.NoInlining)]
[LineNumberTable(new byte[]
{
	159, 7, 130, 99, 114, 105, 109, 110, 
	119, 101, 163, 99
})]
[Modifiers(Modifiers.Static | Modifiers.Final)]
internal static int NextEmbeddingIndex(ReportRendererBase report)
		{
			int num = 0;
			Iterator iterator = report.GetEncoders().keySet().iterator();
			while (iterator.hasNext())
			{
				string s = (string)iterator.next();
				if (s.StartsWith("embedding ", StringComparison.Ordinal))
				{
					int num2 = Integer.parseInt(s.Substring("embedding ".Length));
					if (num2 > num)
					{
						num = num2;
					}
				}
			}
			return num + 1;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 23, 129, 68, 107, 106, 179, 103, 
			135, 131, 104, 106, 139, 106, 114, 243, 
			70, 110, 123, 106, 123, 111, 111, 111, 
			101, 145, 127, 18, 99, 163, 198, 101, 
			109, 125, 182, 121, 110, 137, 105, 145
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Picture CreatePicture(int xpos, int ypos, int width, int height, [DynamicAnnotationAttribute(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})] IPictureData decoder)
		{
			// Only the position is checked here; width and height are passed as 0 because negative
			// values are allowed and mean the decoded image size should be used.
			this.ValidateBounds(xpos, ypos, 0, 0);
			// A decoder of this type carries a decoding failure, and its ReportException is thrown
			// before anything is stored or attached.
			if (decoder is ErrDecoder)
			{
				throw ((ErrDecoder)decoder).getReportException();
			}
			// Scales default to 1.0 and the index to -1, meaning no stored copy found yet; these
			// defaults remain when the decoder is null.
			double num = 1.0;
			double num2 = 1.0;
			int num3 = -1;
			if (decoder != null)
			{
				num = (double)decoder.getResolutionScaleX();
				num2 = (double)decoder.getResolutionScaleY();
				// If either dimension is negative both are replaced by the image size times its
				// scale. Example: a 200x100 image with scales 1.5 and 2.0 gives 300x200; d2i
				// truncates toward zero.
				if (width < 0 || height < 0)
				{
					width = ByteCodeHelper.d2i(decoder.getWidth() * num);
					height = ByteCodeHelper.d2i(decoder.getHeight() * num2);
				}
				Map map = this.report.GetEncoders();
				// Reuse is only looked for when the map holds 1 to 99 entries; with 100 or more a
				// new index is always allocated.
				if (!map.isEmpty() && map.size() < 100)
				{
					byte[] buffer = decoder.getBuffer();
					Iterator iterator = map.entrySet().iterator();
					while (iterator.hasNext())
					{
						Map.Entry entry = (Map.Entry)iterator.next();
						string text = (string)entry.getKey();
						IPictureData stored = (IPictureData)entry.getValue();
						// Whole buffers are compared byte for byte, and the first matching entry's
						// index is taken from its key.
						if (stored != null && Arrays.equals(buffer, stored.getBuffer()))
						{
							try
							{
								// A key shorter than the prefix also throws a RuntimeException
								// here and is skipped the same way.
								num3 = Integer.parseInt(java.lang.String.instancehelper_substring(text, "embedding ".Length));
								break;
							}
							catch (RuntimeException)
							{
								// key without a valid index: keep searching
							}
						}
					}
				}
			}
			// With no match, a fresh index is allocated and the decoder stored under its key, so
			// later identical buffers can find it.
			if (num3 == -1)
			{
				num3 = SectionElementBuilder.NextEmbeddingIndex(this.report);
				string str = "embedding ";
				int i = num3;
				string key = str + i;
				this.report.GetEncoders().put(key, decoder);
			}
			Picture.InitializeStatics5();
			Picture picture = new Picture(this.report, this.section);
			this.SetBounds(picture, xpos, ypos, width, height);
			picture.ImageId = num3;
			this.AttachElement(picture);
			// The bottom edge uses the final height, so a derived height from the image counts
			// here too.
			this.OnElementAdded(this.owner, ypos + height);
			return picture;
		}

		// Writes the four geometry values without checks; every caller validates before calling
		// it.
		[LineNumberTable(new byte[]
		{
			159, 115, 66, 104, 104, 105, 105
		})]
		internal virtual void SetBounds(Element element, int x, int y, int width, int height)
		{
			element.XPosition = x;
			element.YPosition = y;
			element.width = width;
			element.Height = height;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 62, 66, 187, 3, 98, 157
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Picture addPicture(int xpos, int ypos, int objwidth, int objheight, File file)
		{
			byte[] buf;
			try
			{
				// A read failure becomes a ReportException with PictureFileNotReadable and the
				// file as its argument.
				buf = IOFunctions.readBytes(file);
			}
			catch (IOException ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex, ReportErrorCode.PictureFileNotReadable, new object[]
				{
					file
				});
			}
			return this.addPicture(xpos, ypos, objwidth, objheight, buf);
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 65, 98, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Picture addPicture(int xpos, int ypos, int width, int height, byte[] buffer)
		{
			// The decoder is chosen from the whole buffer's content, which CreatePicture then
			// validates, sizes and stores.
			IPictureData decoder = DecoderFactory.getDecoder(buffer, 0, buffer.Length);
			return this.CreatePicture(xpos, ypos, width, height, decoder);
		}

		// Does nothing here; every add method calls it after attaching, with the owner and the new
		// element's bottom coordinate.
		[LineNumberTable(124)]
		protected internal virtual void OnElementAdded(ReportComponent component, int bottom)
		{
		}

		// Checks x, y, width and height in that order and throws for the first negative one; zero
		// is accepted.
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 121, 98, 101, 147, 101, 147, 101, 
			147, 102, 148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ValidateBounds(int x, int y, int width, int height)
		{
			if (x < 0)
			{
				throw ExceptionFactory.NegativeParameterException("x", x, null);
			}
			if (y < 0)
			{
				throw ExceptionFactory.NegativeParameterException("y", y, null);
			}
			if (width < 0)
			{
				throw ExceptionFactory.NegativeParameterException("width", width, null);
			}
			if (height < 0)
			{
				throw ExceptionFactory.NegativeParameterException("height", height, null);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 110, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AttachElement(Element element)
		{
			// Appending and setting the parent together keep the list and each element's
			// ParentSection in step; remove clears the parent again.
			this.elements.add(element);
			element.ParentSection = this.section;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 130, 233, 49, 236, 80, 104, 
			104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SectionElementBuilder(ReportRendererBase report, Section section, ReportComponent owner)
		{
			// The element list starts empty.
			this.elements = new ArrayList();
			this.section = section;
			this.report = report;
			this.owner = owner;
		}

		[LineNumberTable(131)]
		internal virtual ReportRendererBase GetDocument()
		{
			return this.report;
		}

		[LineNumberTable(139)]
		internal virtual ReportComponent GetOwner()
		{
			return this.owner;
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 98, 140, 152, 141, 106, 139, 
			104, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Box addBox(int boxX, int boxY, int boxWidth, int boxHeight)
		{
			// Example: a box at (10,20) of size 30x40 gets X2 40 and Y2 60, and 60 goes to
			// OnElementAdded.
			this.ValidateBounds(boxX, boxY, boxWidth, boxHeight);
			Box.InitializeBoxStatics();
			Box box = new Box(this.report, this.section);
			this.SetBounds(box, boxX, boxY, boxWidth, boxHeight);
			box.setX2(boxX + boxWidth);
			box.setY2(boxY + boxHeight);
			this.AttachElement(box);
			this.OnElementAdded(this.owner, boxY + boxHeight);
			return box;
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 98, 141, 152, 142, 104, 104, 
			145, 100, 179
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual DatabasePicture addDatabasePicture(Field field, int pictureX, int pictureY, int pictureWidth, int pictureHeight)
		{
			this.ValidateBounds(pictureX, pictureY, pictureWidth, pictureHeight);
			DatabasePicture.InitStatics();
			DatabasePicture databasePicture = new DatabasePicture(this.report, this.section);
			this.SetBounds(databasePicture, pictureX, pictureY, pictureWidth, pictureHeight);
			databasePicture.setField(field);
			this.AttachElement(databasePicture);
			this.OnElementAdded(this.owner, pictureY + pictureHeight);
			// The field may be null here; the refresh notification is sent only when one was
			// given.
			if (field != null)
			{
				Fields.NotifyRefreshSafely(this.report, databasePicture.getField(), 2);
			}
			return databasePicture;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 95, 162, 100, 145, 141, 104, 102, 
			104, 178, 152, 142, 136, 104, 145, 135, 
			142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual FieldElement addFieldElement(Field field, int fieldX, int fieldY, int fieldWidth, int fieldHeight)
		{
			// Unlike addDatabasePicture, a field is required, and value type 14 is rejected with
			// UnsupportedFieldType before any element is created.
			if (field == null)
			{
				throw new NullPointerException("field is null");
			}
			this.ValidateBounds(fieldX, fieldY, fieldWidth, fieldHeight);
			int valueType = field.getValueType();
			if (valueType == 14)
			{
				object[] args = new object[0];
				throw ReportExceptionFactory.createReportException(ReportErrorCode.UnsupportedFieldType, args);
			}
			FieldElement.EnsureTypeInitialized();
			FieldElement fieldElement = new FieldElement(this.report, this.section);
			this.SetBounds(fieldElement, fieldX, fieldY, fieldWidth, fieldHeight);
			fieldElement.setField(field);
			this.AttachElement(fieldElement);
			this.OnElementAdded(this.owner, fieldY + fieldHeight);
			// Defaults are applied only after the field is set and the element attached.
			fieldElement.ApplyFieldDefaults();
			Fields.NotifyRefreshSafely(this.report, field, 2);
			return fieldElement;
		}

		[LineNumberTable(new byte[]
		{
			159, 87, 162, 139, 120, 140, 106, 136, 
			104, 168, 104, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Line addHorizontalLine(int xpos, int ypos, int length)
		{
			// The length is checked as the width and the height is fixed at 0. Example: (10,5)
			// with length 50 gives X2 60 and Y2 5, and the bottom passed on is 5.
			this.ValidateBounds(xpos, ypos, length, 0);
			Line.InitializeLineStatics();
			Line line = new Line(this.report, this.section);
			this.SetBounds(line, xpos, ypos, length, 0);
			line.setX2(xpos + length);
			line.setY2(ypos);
			line.LeftLineStyle = 0;
			line.TopLineStyle = 1;
			this.AttachElement(line);
			this.OnElementAdded(this.owner, ypos);
			return line;
		}

		[LineNumberTable(new byte[]
		{
			159, 81, 130, 139, 120, 140, 104, 138, 
			104, 136, 104, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Line addVerticalLine(int xpos, int ypos, int length)
		{
			// Mirrors addHorizontalLine with length as the height; the two style values are
			// swapped relative to it.
			this.ValidateBounds(xpos, ypos, 0, length);
			Line.InitializeLineStatics();
			Line line = new Line(this.report, this.section);
			this.SetBounds(line, xpos, ypos, 0, length);
			line.setX2(xpos);
			line.setY2(ypos + length);
			line.LeftLineStyle = 1;
			line.TopLineStyle = 0;
			this.AttachElement(line);
			this.OnElementAdded(this.owner, ypos + length);
			return line;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 75, 66, 141, 120, 136, 142, 104, 
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual JavaBean addJavaBean(string className, int xpos, int ypos, int width, int height)
		{
			this.ValidateBounds(xpos, ypos, width, height);
			JavaBean.InitStaticState();
			JavaBean javaBean = new JavaBean(this.report, this.section);
			// The class name is stored as given, before bounds are set, with no check here.
			javaBean.setBeanClassName(className);
			this.SetBounds(javaBean, xpos, ypos, width, height);
			this.AttachElement(javaBean);
			this.OnElementAdded(this.owner, ypos + height);
			return javaBean;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 71, 130, 105, 111, 104, 127, 9, 
			63, 127, 235, 61, 223, 19, 127, 160, 
			72, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Picture addPicture(int xpos, int ypos, int width, int height, BufferedImage im)
		{
			// The image is encoded as PNG in memory and handed to the byte-array overload; the
			// stream is closed in finally even when that call throws.
			try
			{
				ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
				try
				{
					ImageIO.write(im, "PNG", byteArrayOutputStream);
					byte[] buffer = byteArrayOutputStream.toByteArray();
					return this.addPicture(xpos, ypos, width, height, buffer);
				}
				finally
				{
					byteArrayOutputStream.close();
				}
			}
			catch (global::System.Exception ex)
			{
				// Any exception in the block lands here, including one from the byte-array
				// overload. An exception that maps to a Java exception is wrapped in a
				// ReportException, and otherwise the original is rethrown unchanged.
				java.lang.Exception cause = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (cause == null)
				{
					throw;
				}
				throw ReportExceptionFactory.createReportExceptionWithCause(cause);
			}
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(301)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Picture addPicture(int xpos, int ypos, int width, int height, string fileName)
		{
			// Only wraps the name in a File; reading and errors are handled by the File overload.
			return this.addPicture(xpos, ypos, width, height, new File(fileName));
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 59, 66, 108, 105, 101, 102, 105, 
			107, 106, 232, 58, 231, 72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Picture addPicture(int xpos, int ypos, int objwidth, int objheight, int[] buffer)
		{
			// Each int is written as four bytes, most significant first, so n ints give 4n bytes.
			// Example: 0x11223344 becomes 0x11, 0x22, 0x33, 0x44.
			byte[] array = new byte[buffer.Length * 4];
			for (int i = 0; i < buffer.Length; i++)
			{
				int num = i * 4;
				int num2 = buffer[i];
				array[num] = (byte)(sbyte)(num2 >> 24);
				array[num + 1] = (byte)(sbyte)(num2 >> 16);
				array[num + 2] = (byte)(sbyte)(num2 >> 8);
				array[num + 3] = (byte)(sbyte)num2;
			}
			return this.addPicture(xpos, ypos, objwidth, objheight, array);
		}

		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 55, 98, 140, 120, 141, 141, 104, 
			145
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Text addText(int xpos, int ypos, int width, int height)
		{
			this.ValidateBounds(xpos, ypos, width, height);
			Text.InitializeStatics6();
			Text text = new Text(this.report, this.section);
			// New text starts with an empty paragraph array rather than none.
			text.paragraphs = new Paragraph[0];
			this.SetBounds(text, xpos, ypos, width, height);
			this.AttachElement(text);
			this.OnElementAdded(this.owner, ypos + height);
			return text;
		}

		[LineNumberTable(new byte[]
		{
			159, 49, 130, 114, 127, 2, 105, 99
		})]
		[Signature("()Ljava/util/Vector<Lcom/solrivik/report/Element;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Vector getElementsV()
		{
			// Builds a new Vector of the same elements; changing the Vector does not change this
			// builder's list, though the elements are shared.
			Vector vector = new Vector(this.elements.size());
			Iterator iterator = this.elements.iterator();
			while (iterator.hasNext())
			{
				Element obj = (Element)iterator.next();
				vector.add(obj);
			}
			return vector;
		}

		[LineNumberTable(386)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element[] getElements()
		{
			// Returns a new array snapshot of the list in insertion order.
			return (Element[])this.elements.toArray(new Element[this.elements.size()]);
		}

		[LineNumberTable(394)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element getReportElement(int idx)
		{
			// An index outside 0 to count minus 1 throws from List.get.
			return (Element)this.elements.get(idx);
		}

		[LineNumberTable(402)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getReportElementsCount()
		{
			return this.elements.size();
		}

		[LineNumberTable(new byte[]
		{
			159, 40, 130, 100, 145, 104, 159, 0, 
			110, 100, 145, 142, 109, 99, 113, 116, 
			123, 99, 227, 60, 231, 71, 100, 125, 
			180, 102, 142, 110, 120, 127, 2, 116, 
			227, 61, 233, 72, 104, 103, 135, 144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void @remove(Element elem)
		{
			// Null and elements not in this list both throw IllegalArgumentException; the debug
			// message is built only when debugging is on.
			if (elem == null)
			{
				throw new IllegalArgumentException("Parameter 'elem' is null");
			}
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(Msg.getMsg("removing", new object[]
				{
					elem.paramString()
				}));
			}
			// The element is removed first, so the scan below sees only the elements that remain.
			if (!this.elements.remove(elem))
			{
				throw new IllegalArgumentException("Element not found");
			}
			// Type 46 elements are treated as Picture. Example: if two pictures share index 3 and
			// one is removed, "embedding 3" stays; removing the second then deletes it.
			if (elem.type == 46)
			{
				int imageId = ((Picture)elem).ImageId;
				bool flag = false;
				int i = 0;
				while (i < this.elements.size())
				{
					Element element = (Element)this.elements.get(i);
					if (element.type == 46 && ((Picture)element).ImageId == imageId)
					{
						flag = true;
						break;
					}
					i++;
				}
				if (!flag)
				{
					string key = "embedding " + imageId;
					this.report.GetEncoders().remove(key);
				}
			}
			else
			{
				// Type 39 elements are treated as Subreport, and only the first report subreport
				// with a matching id is removed.
				if (elem.type == 39)
				{
					int subreportId = ((Subreport)elem).SubreportId;
					for (int j = 0; j < this.report.subReports.size(); j++)
					{
						if (((ReportRendererBase)this.report.subReports.get(j)).subreportId == subreportId)
						{
							this.report.subReports.remove(j);
							break;
						}
					}
				}
			}
			// The element is detached and its references and listeners cleared before the report
			// refresh notification is sent.
			elem.ParentSection = null;
			elem.resetReferences();
			elem.RemoveAllListeners();
			Fields.NotifyRefreshSafely(this.report, null, 3);
		}

		[Signature("(Ljava/util/List<Lcom/solrivik/report/Element;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 27, 130, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ReplaceElements(List list)
		{
			// Keeps the given list itself, not a copy, so later adds and removes act on the
			// caller's list.
			this.elements = list;
		}

		[SecurityCritical]
		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialization of fields goes through the IKVM helper, which writes this object into
			// the SerializationInfo.
			NetSerializationHelper.writeObject(this, info);
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected SectionElementBuilder(SerializationInfo info, StreamingContext context)
		{
			// Deserialization constructor; the helper restores the fields from the
			// SerializationInfo.
			NetSerializationHelper.readObject(this, info);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The explicit interface method forwards to the protected virtual one.
			this.GetObjectData(info, context);
		}

		// Section given to every created element and set as its ParentSection.
		private Section section;

		// Report passed to element constructors; also provides the encoder map, subreport list and
		// refresh notifications.
		private ReportRendererBase report;

		// Passed to OnElementAdded with each new element's bottom edge.
		private ReportComponent owner;

		// Elements in insertion order; it can be replaced wholesale by ReplaceElements.
		[Signature("Ljava/util/List<Lcom/solrivik/report/Element;>;")]
		private List elements;
	}
}
