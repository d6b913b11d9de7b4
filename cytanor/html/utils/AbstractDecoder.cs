/*
 * Base for image decoders that keep raw encoded bytes, read them through a cursor with
 * little-endian helpers, and decode and cache one Image on demand. Subclasses supply decodeImage
 * and use the protected helpers (setIndexTo, skipBytes, read*); each read past the end of the
 * buffer becomes an IOException. getImage and getScaledImage decode once under a lock and reuse
 * the cached result, and getScaledImage resamples it when its size differs from the request.
 * Hashing and equality look only at the byte data, and serialization writes the bytes plus offset
 * and length, never the decoded image or the cursor.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;
using System;
using System.Runtime.CompilerServices;
using Object = java.lang.Object;

namespace cytanor.html.utils
{
	public abstract class AbstractDecoder : Object
	{
		/// <summary>
		/// Encoded image bytes; the read helpers index into it starting at position 0, not at
		/// offset.
		/// </summary>
		private byte[] buffer;

		/// <summary>
		/// offset and length are stored, returned by getters and serialized, but not applied by any
		/// read helper, hashCode or equals.
		/// </summary>
		private int offset;

		private int length;

		/// <summary>
		/// Decoded result, cached after the first successful decode; writeExternal does not write
		/// it, so a deserialized decoder decodes again on demand.
		/// </summary>
		[NonSerialized]
		private Image image;

		/// <summary>
		/// Cached hashCode; 0 means not yet computed, so a buffer whose hash really is 0 is
		/// rehashed on each call, which gives the same result.
		/// </summary>
		private int hash;

		/// <summary>
		/// Pixels per meter on each axis, default 3779.52; getResolutionScaleX and
		/// getResolutionScaleY derive their ratios from these.
		/// </summary>
		private float ppmx;

		private float ppmy;

		/// <summary>
		/// Read cursor into buffer, advanced by each read helper and by skipBytes.
		/// </summary>
		private int index;

		/// <summary>
		/// Implemented by subclasses to build the image from buffer; w and h arrive as passed to
		/// getImage, or as 100 and 100 from the no-argument getImage.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		internal abstract Image decodeImage(int i1, int i2);

		/// <summary>
		/// Synchronized second null check: several getImage callers may all see null, but only the
		/// first one decodes. Any java.lang.Exception from decodeImage is swallowed and leaves
		/// image null, so the caller gets null and a later call tries again; other throwables
		/// propagate.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized), LineNumberTable(new byte[]
		{
			159, 122, 98, 137, 191,
			7, 3, 98, 168
		})]
		private void decodeImageSynchronized(int w, int h)
		{
			try
			{
				if (image == null)
				{
					image = decodeImage(w, h);
				}
			}
			catch (System.Exception x)
			{
				java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(x, 0);
				if (e != null)
				{
					image = null;
					return;
				}
				throw;
			}
		}

		/// <summary>
		/// Size hints matter only on the first successful decode; later calls return the cached
		/// image whatever w and h are.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 114, 162, 105, 137
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Image getImage(int w, int h)
		{
			if (image == null)
			{
				decodeImageSynchronized(w, h);
			}
			return image;
		}

		/// <summary>
		/// Draws the source into a new TYPE_INT_RGB image of width by height, scaled by target over
		/// source on each axis, with antialiasing and quality hints; e.g. a 200x100 source scaled
		/// to 100x50 gives factors 0.5 and 0.5. If the graphics classes fail to load
		/// (NoClassDefFoundError), it falls back to getScaledInstance with the default hint.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 109, 130, 106, 109,
			113, 113, 115, 107, 125,
			99
		})]
		private Image scaleImageOnServer(Image imageToScale, int width, int height, int w, int h)
		{
			try
			{
				BufferedImage bufferedImage = new BufferedImage(width, height, 1);
				Graphics2D graphics2D = (Graphics2D)bufferedImage.getGraphics();
				graphics2D.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
				graphics2D.setRenderingHint(RenderingHints.KEY_RENDERING, RenderingHints.VALUE_RENDER_QUALITY);
				graphics2D.scale((double)width / (double)w, (double)height / (double)h);
				graphics2D.drawImage(imageToScale, null, null);
				return bufferedImage;
			}
			catch (System.Exception x)
			{
				NoClassDefFoundError e = ByteCodeHelper.MapException<NoClassDefFoundError>(x, 0);
				if (e != null)
				{
					return imageToScale.getScaledInstance(width, height, 1);
				}
				throw;
			}
		}

		/// <summary>
		/// Java-style polynomial with multiplier 31 over the signed bytes of the whole buffer,
		/// cached in hash; e.g. bytes {1, 2} give (0*31+1)*31+2 = 33.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 87, 130, 105, 136, 109, 57, 167
		})]
		public override int hashCode()
		{
			if (hash != 0)
			{
				return hash;
			}
			for (int i = 0; i < buffer.Length; i++)
			{
				hash = hash * 31 + (sbyte)buffer[i];
			}
			return hash;
		}

		/// <summary>
		/// Little-endian signed 16-bit value: the low byte is unsigned and the high byte is
		/// sign-extended; e.g. FF FF gives 255 + (-1 &lt;&lt; 8) = -1. On overrun the cursor is not
		/// moved and an IOException is thrown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 61, 130, 127, 2,
			111, 125, 98
		}), Throws(new string[] { "java.io.IOException" })]
		protected internal virtual int readShort()
		{
			try
			{
				int result = buffer[index] + ((sbyte)buffer[index + 1] << 8);
				index += 2;
				return result;
			}
			catch (System.Exception x)
			{
				ArrayIndexOutOfBoundsException e = ByteCodeHelper.MapException<ArrayIndexOutOfBoundsException>(x, 0);
				if (e != null)
				{
					string text = "Premature end of image data";
					throw new IOException(text);
				}
				throw;
			}
		}

		/// <summary>
		/// Leaves buffer null; setBuffer must be called before any read or hash.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 131, 98, 233, 51,
			168, 172, 140, 232, 70
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal AbstractDecoder()
		{
			hash = 0;
			ppmx = 3779.52f;
			ppmy = 3779.52f;
			index = 0;
		}

		/// <summary>
		/// Keeps a reference to the caller's array; offset and length are only recorded.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 233, 41,
			168, 172, 140, 232, 80,
			104, 104, 104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal AbstractDecoder(byte[] buffer, int offset, int length)
		{
			hash = 0;
			ppmx = 3779.52f;
			ppmy = 3779.52f;
			index = 0;
			this.buffer = buffer;
			this.offset = offset;
			this.length = length;
		}

		/// <summary>
		/// Replaces the data and rewinds the cursor, returning this for chaining; the cached image
		/// and hash are left as they were.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 125, 98, 104, 104
		})]
		public virtual AbstractDecoder setBuffer(byte[] b)
		{
			buffer = b;
			index = 0;
			return this;
		}

		/// <summary>
		/// Ratio 3780 / ppmx, narrowed to float; the default ppmx gives about 1.0001, and a ppmx of
		/// 7560 gives 0.5.
		/// </summary>
		[LineNumberTable(95)]
		public virtual double getResolutionScaleX()
		{
			return (float)(3780.0 / (double)ppmx);
		}

		[LineNumberTable(103)]
		public virtual double getResolutionScaleY()
		{
			return (float)(3780.0 / (double)ppmy);
		}

		/// <summary>
		/// Decodes or reuses the cached image and returns it as-is when its size already matches
		/// the request; otherwise it returns a new resampled copy and the cache is left unchanged.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 103, 66, 106, 110,
			110, 105, 136
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Image getScaledImage(int width, int height)
		{
			getImage(width, height);
			int width2 = image.getWidth(null);
			int height2 = image.getHeight(null);
			if (width2 == width && height2 == height)
			{
				return image;
			}
			return scaleImageOnServer(image, width, height, width2, height2);
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 162, 105, 139
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public Image getImage()
		{
			if (image == null)
			{
				decodeImageSynchronized(100, 100);
			}
			return image;
		}

		/// <summary>
		/// Writes buffer, offset and length in the order readExternal reads them back; the cursor,
		/// hash, resolution and decoded image are not written.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 93, 66, 109, 109,
			111
		}), MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] { "java.io.IOException" })]
		public void writeExternal(ObjectOutput @out)
		{
			@out.writeObject(buffer);
			@out.writeInt(offset);
			@out.writeInt(length);
		}

		/// <summary>
		/// Restores only the three written fields; the cursor and hash keep their current values.
		/// </summary>
		[Throws(new string[]
		{
			"java.io.IOException",
			"java.lang.ClassNotFoundException"
		}), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 90, 130, 119, 109,
			109
		})]
		public void readExternal(ObjectInput @in)
		{
			buffer = (byte[])@in.readObject();
			offset = @in.readInt();
			length = @in.readInt();
		}

		/// <summary>
		/// Checks that the runtime class is the same, rejects early on differing hashes, then
		/// compares the full buffers byte by byte; offset, length and resolution take no part.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 83, 66, 111, 131,
			104, 111, 131, 113, 131,
			109, 115, 3, 231, 69
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (o == null || o.GetType() != GetType())
			{
				return false;
			}
			AbstractDecoder abstractDecoder = (AbstractDecoder)o;
			if (abstractDecoder.hashCode() != hashCode())
			{
				return false;
			}
			if (abstractDecoder.buffer.Length != buffer.Length)
			{
				return false;
			}
			for (int i = 0; i < buffer.Length; i++)
			{
				if (abstractDecoder.buffer[i] != buffer[i])
				{
					return false;
				}
			}
			return true;
		}

		[LineNumberTable(260)]
		public virtual int getOffset()
		{
			return offset;
		}

		[LineNumberTable(269)]
		public virtual int getLength()
		{
			return length;
		}

		[LineNumberTable(277)]
		public virtual float getPpmx()
		{
			return ppmx;
		}

		[LineNumberTable(285)]
		public virtual float getPpmy()
		{
			return ppmy;
		}

		[LineNumberTable(new byte[]
		{
			159, 69, 98, 105
		})]
		public virtual void setPpmx(float ppmx)
		{
			this.ppmx = (float)ppmx;
		}

		[LineNumberTable(new byte[]
		{
			159, 67, 98, 105
		})]
		public virtual void setPpmy(float ppmy)
		{
			this.ppmy = (float)ppmy;
		}

		/// <summary>
		/// Little-endian signed 32-bit value: the three low bytes are unsigned and the top byte is
		/// sign-extended; e.g. 01 00 00 80 gives 1 + (-128 &lt;&lt; 24) = 0x80000001.
		/// </summary>
		[Throws(new string[] { "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 65, 162, 127, 40,
			111, 125, 98
		})]
		protected internal virtual int readInt()
		{
			try
			{
				int result = buffer[index] + (buffer[index + 1] << 8) + (buffer[index + 2] << 16) + ((sbyte)buffer[index + 3] << 24);
				index += 4;
				return result;
			}
			catch (System.Exception x)
			{
				ArrayIndexOutOfBoundsException e = ByteCodeHelper.MapException<ArrayIndexOutOfBoundsException>(x, 0);
				if (e != null)
				{
					string text = "Premature end of image data";
					throw new IOException(text);
				}
				throw;
			}
		}

		/// <summary>
		/// Three bytes in blue, green, red order, packed as opaque ARGB; e.g. 10 20 30 gives
		/// 0xFF302010.
		/// </summary>
		[Throws(new string[] { "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 57, 98, 127, 27,
			111, 125, 98
		})]
		protected internal virtual int readRGB24()
		{
			try
			{
				int result = -16777216 | buffer[index] | buffer[index + 1] << 8 | buffer[index + 2] << 16;
				index += 3;
				return result;
			}
			catch (System.Exception x)
			{
				ArrayIndexOutOfBoundsException e = ByteCodeHelper.MapException<ArrayIndexOutOfBoundsException>(x, 0);
				if (e != null)
				{
					string text = "Premature end of image data";
					throw new IOException(text);
				}
				throw;
			}
		}

		/// <summary>
		/// Unpacks a 5-5-5 value to opaque ARGB, ignoring bit 15, and shifts each 5-bit channel up
		/// to 8 bits; e.g. 0x7FFF gives 0xFFF8F8F8 and 0x7C00 gives 0xFFF80000.
		/// </summary>
		[Throws(new string[] { "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 54, 162, 104, 107,
			107, 104, 115
		})]
		protected internal virtual int readRGB16()
		{
			int num = readShort();
			int num2 = (num & 31744) >> 7;
			int num3 = (num & 992) >> 2;
			int num4 = (num & 31) << 3;
			return -16777216 | num4 | num3 << 8 | num2 << 16;
		}

		/// <summary>
		/// Returns the raw byte, 0 to 255 as a C# byte, and moves the cursor forward by one.
		/// </summary>
		[Throws(new string[] { "java.io.IOException" }), LineNumberTable(new byte[]
		{
			159, 50, 130, 127, 23,
			98
		}), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual byte readByte()
		{
			try
			{
				return buffer[index++];
			}
			catch (System.Exception x)
			{
				ArrayIndexOutOfBoundsException e = ByteCodeHelper.MapException<ArrayIndexOutOfBoundsException>(x, 0);
				if (e != null)
				{
					string text = "Premature end of image data";
					throw new IOException(text);
				}
				throw;
			}
		}

		/// <summary>
		/// No bounds check; a position outside the buffer fails only on the next read.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 47, 98, 104
		})]
		protected internal virtual void setIndexTo(int index)
		{
			this.index = index;
		}

		/// <summary>
		/// Moves the cursor forward; landing exactly on buffer.Length is allowed, and anything
		/// beyond throws with the cursor left past the end.
		/// </summary>
		[Throws(new string[] { "java.io.IOException" }), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 45, 130, 111, 112,
			145
		})]
		protected internal virtual void skipBytes(int count)
		{
			index += count;
			if (index > buffer.Length)
			{
				string text = "Premature end of image data";
				throw new IOException(text);
			}
		}
	}
}
