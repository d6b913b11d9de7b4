/*
 * Picks a decoder for raw picture or document bytes by testing the leading bytes against pattern
 * rules registered with the server plugin manager. Each DecoderFactory pairs a decoder class with
 * a data type, file suffixes and OR-separated groups of MagicCondition patterns.
 * registerDefaultDecoders adds the built-in factories, and the static getDecoder methods then walk
 * the registered factories and instantiate the first one that matches. Read errors and unmatched
 * bytes yield an ErrDecoder, and getErrorImage draws a placeholder image carrying an error
 * message.
 */
using System;

namespace cytanor.report.encode
{
	public class DecoderFactory : global::java.lang.Object
	{
		/// <summary>
		/// One byte pattern that must occur, compared case-insensitively, at some start offset
		/// between positionFirst and positionLast inclusive.
		/// </summary>
		public class MagicCondition : global::java.lang.Object
		{
			private int positionFirst;

			private int positionLast;

			private byte[] magicBytes;

			/// <summary>
			/// The string form is turned into bytes by DecodeMagicString, so "%hh" escapes can
			/// express non-printable bytes.
			/// </summary>
			public MagicCondition(int positionFirst, int positionLast, string @string)
				: this(positionFirst, positionLast, global::cytanor.report.encode.DecoderFactory.DecodeMagicString(@string))
			{
			}

			public MagicCondition(int positionFirst, int positionLast, byte[] bytes)
			{
				this.positionFirst = positionFirst;
				this.positionLast = positionLast;
				magicBytes = bytes;
			}

			/// <summary>
			/// With both positions 0, only a match starting at the first byte counts.
			/// </summary>
			public MagicCondition(string byteString)
				: this(0, 0, byteString)
			{
			}

			public virtual bool match(byte[] buffer, int offset, int length)
			{
				// The search stops early when too few bytes remain for the pattern. For example, a
				// 3-byte buffer and the 3-byte pattern "GIF" give min(1, 0) = 0, so no position is
				// tried and the result is false.
				int num = global::System.Math.Min(positionLast + 1, length - offset - magicBytes.Length);
				for (int i = positionFirst; i < num; i++)
				{
					bool matched = true;
					for (int j = 0; j < magicBytes.Length; j++)
					{
						int num2 = (sbyte)buffer[positionFirst + j + i + offset];
						int num3 = (sbyte)magicBytes[j];
						// Both sides are ORed with 0x20 before comparing, which folds ASCII
						// letters together: 'H' (0x48) becomes 0x68, the same as 'h'.
						int num4 = (sbyte)(num2 | 0x20);
						sbyte b = (sbyte)(num3 | 0x20);
						if (num4 != b)
						{
							matched = false;
							break;
						}
					}
					if (matched)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Java-style enum with two constants, used to filter suffixes by kind of content.
		/// </summary>
		[Serializable]
		public sealed class DataType : global::java.lang.Enum
		{
			internal static DataType ImageType;

			internal static DataType DocumentType;

			private static DataType[] allValues;

			public static void Initialize()
			{
			}

			private DataType(string
				str, int
				i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			public static DataType[] values()
			{
				// Returns a copy, so callers cannot change the shared constant array.
				return (DataType[])allValues.Clone();
			}

			public static DataType valueOf(string name)
			{
				return (DataType)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<DataType>.Value, name);
			}

			static DataType()
			{
				ImageType = new DataType("IMAGE", 0);
				DocumentType = new DataType("DOCUMENT", 1);
				allValues = new DataType[2]
				{
					ImageType,
					DocumentType
				};
			}

			public static DataType IMAGE
			{
				get
				{
					return ImageType;
				}
			}

			public static DataType DOCUMENT
			{
				get
				{
					return DocumentType;
				}
			}
		}

		private sealed class CallerIdentity : global::ikvm.@internal.CallerID
		{
			internal CallerIdentity()
			{
			}
		}

		/// <summary>
		/// Marker compared by reference in the constructor. Entries equal to it split the condition
		/// list into OR groups.
		/// </summary>
		internal static MagicCondition OrSeparator;

		/// <summary>
		/// Holds MagicCondition[] arrays. All conditions in one array must match, and any one array
		/// matching is enough.
		/// </summary>
		private global::java.util.List magicConditionGroups;

		private global::java.lang.Class decoderClass;

		/// <summary>
		/// Suffixes stored with a leading dot, for example ".png". The array is empty when none
		/// were given.
		/// </summary>
		private string[] suffixes;

		private DataType dataType;

		private static global::ikvm.@internal.CallerID callerId;

		/// <summary>
		/// Accepts the value types a report field may hold. Null gives null, bytes and Blobs are
		/// sniffed, a string is treated as an error message, and any other type raises a report
		/// error naming its class.
		/// </summary>
		public static IPictureData getDecoder(object obj)
		{
			if (obj == null)
			{
				return null;
			}
			if (obj is byte[])
			{
				byte[] array = (byte[])obj;
				return getDecoder(array, 0, array.Length);
			}
			if (obj is global::java.sql.Blob)
			{
				global::java.sql.Blob blob = (global::java.sql.Blob)obj;
				try
				{
					// JDBC Blob positions start at 1, so this reads the whole Blob.
					byte[] puf = blob.getBytes(1L, (int)blob.length());
					return getDecoder(puf, 0, puf.Length);
				}
				catch (global::java.sql.SQLException exception)
				{
					if (global::cytanor.report.BaseUtils.isDebug())
					{
						global::cytanor.report.BaseUtils.debug(global::java.lang.Throwable.instancehelper_getMessage(exception));
					}
					return new ErrDecoder(global::java.lang.Throwable.instancehelper_getMessage(exception));
				}
			}
			if (obj is string)
			{
				string str = (string)obj;
				return new ErrDecoder(str);
			}
			throw ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.feo, new object[1] { global::java.lang.Object.instancehelper_getClass(obj).getName() });
		}

		public static global::java.awt.Image getErrorImage(string errorMsg, int width, int height)
		{
			// A null message becomes the text "null", so the drawing code below always has a
			// string.
			errorMsg = global::java.lang.String.valueOf(errorMsg);
			global::java.awt.Image image = global::cytanor.report.util.ImageUtils.CreateTransparentImage(width, height);
			global::java.awt.Graphics graphics = image.getGraphics();
			global::java.awt.FontMetrics fontMetrics = graphics.getFontMetrics();
			errorMsg = global::cytanor.report.ReportBase.WrapText(errorMsg, fontMetrics, width);
			global::java.awt.Graphics graphics2 = image.getGraphics();
			graphics2.setColor(global::java.awt.Color.lightGray);
			// Light gray frame inset by one pixel so it fits inside the image, then two diagonals
			// forming a cross.
			graphics2.drawRect(0, 0, width - 1, height - 1);
			graphics2.drawLine(0, 0, width, height);
			graphics2.drawLine(width, 0, 0, height);
			graphics2.setColor(global::java.awt.Color.red);
			int num = fontMetrics.getAscent();
			int num2 = 0;
			// Each '\n'-separated segment is drawn on its own line. The baseline starts at the
			// font ascent and moves down one font height per line, so "a\nb" puts "b" at ascent +
			// height.
			int num3 = global::java.lang.String.instancehelper_indexOf(errorMsg, 10, num2);
			string value;
			while (true)
			{
				if (num3 >= 0)
				{
					value = global::java.lang.String.instancehelper_substring(errorMsg, num2, num3);
					graphics2.drawString(value, 1, num);
					num += fontMetrics.getHeight();
					num2 = num3 + 1;
					num3 = global::java.lang.String.instancehelper_indexOf(errorMsg, 10, num2);
					continue;
				}
				value = global::java.lang.String.instancehelper_substring(errorMsg, num2);
				break;
			}
			// Draws the text after the last newline, or the whole message when it has none.
			graphics2.drawString(value, 1, num);
			return image;
		}

		/// <summary>
		/// Gathers suffixes from every registered factory of the given type. Duplicates are kept,
		/// and factories with an empty suffix add nothing.
		/// </summary>
		public static global::java.util.List getSupportedSuffixes(DataType type)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.util.Iterator iterator = global::cytanor.plugin.ServerPluginManager.getInstance().get(global::ikvm.@internal.ClassLiteral<DecoderFactory>.Value).iterator();
			while (iterator.hasNext())
			{
				DecoderFactory decoderFactory = (DecoderFactory)iterator.next();
				if (decoderFactory.getType() == type)
				{
					string[] array = decoderFactory.getSuffixes();
					foreach (string text in array)
					{
						arrayList.add(text);
					}
				}
			}
			return arrayList;
		}

		public static IPictureData getDecoder(byte[] puf, int idx, int length)
		{
			// An empty range gives null instead of an error decoder.
			if (length == 0)
			{
				return null;
			}
			// The decoder receives its own copy of just the requested range, so later changes to
			// puf do not affect it.
			byte[] array = new byte[length];
			global::java.lang.System.arraycopy(puf, idx, array, 0, length);
			try
			{
				global::java.util.Iterator iterator = global::cytanor.plugin.ServerPluginManager.getInstance().get(global::ikvm.@internal.ClassLiteral<DecoderFactory>.Value).iterator();
				while (iterator.hasNext())
				{
					DecoderFactory decoderFactory = (DecoderFactory)iterator.next();
					// The first factory in the plugin manager's iteration order that matches wins.
					if (decoderFactory.match(array, 0, length))
					{
						PictureDecoderBase obj = decoderFactory.create();
						obj.setBuffer(array, 0, length);
						return obj;
					}
				}
			}
			catch (global::java.lang.Exception exception)
			{
				global::java.lang.Exception ex = exception;
				global::cytanor.report.BaseUtils.printStackTrace(ex);
				// Any exception from matching or creating the decoder is logged and turned into an
				// error decoder that still holds the bytes.
				return new ErrDecoder(array, 0, length, global::java.lang.Throwable.instancehelper_toString(ex));
			}
			return new ErrDecoder(array, 0, length, global::cytanor.report.i18n.ReportErrorCode.fkf);
		}

		/// <summary>
		/// The conditions are split into groups at each OrSeparator. For [A, S, B, S, C], the loop
		/// builds [A], then moves i to 1, and the i++ skips the separator, giving [B] and then [C].
		/// With no conditions there are no groups, and match always returns false.
		/// </summary>
		public DecoderFactory(global::java.lang.Class clazz, DataType type, string suffix, params MagicCondition[] magicConditions)
		{
			decoderClass = clazz;
			dataType = type;
			magicConditionGroups = new global::java.util.ArrayList();
			for (int i = 0; i < magicConditions.Length; i++)
			{
				int num = i + 1;
				while (num < magicConditions.Length && magicConditions[num] != OrSeparator)
				{
					num++;
				}
				magicConditionGroups.add(global::java.util.Arrays.copyOfRange(magicConditions, i, num));
				i = num;
			}
			if (global::java.lang.String.instancehelper_isEmpty(suffix))
			{
				suffixes = new string[0];
				return;
			}
			// The regex-escaped bar splits "png|gif" into two entries, which become ".png" and
			// ".gif".
			suffixes = global::java.lang.String.instancehelper_split(suffix, "\\|");
			for (int j = 0; j < suffixes.Length; j++)
			{
				suffixes[j] = "." + suffixes[j];
			}
		}

		/// <summary>
		/// Copies each character as a byte, except that '%' followed by two characters is parsed as
		/// a hex byte. For example, "A%20B" gives 'A', 0x20, 'B'.
		/// </summary>
		private static byte[] DecodeMagicString(string str)
		{
			int num = global::java.lang.String.instancehelper_length(str);
			global::java.io.ByteArrayOutputStream byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
			for (int i = 0; i < num; i++)
			{
				int num2 = global::java.lang.String.instancehelper_charAt(str, i);
				// A '%' with fewer than two characters after it is written as a literal byte.
				if (num2 == 37 && i + 2 < num)
				{
					byteArrayOutputStream.write(global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(str, i + 1, i + 3), 16));
					i += 2;
				}
				else
				{
					// ByteArrayOutputStream.write keeps only the low 8 bits of the character.
					byteArrayOutputStream.write(num2);
				}
			}
			return byteArrayOutputStream.toByteArray();
		}

		public virtual PictureDecoderBase create()
		{
			// Creates a new decoder instance by reflection on each call.
			return (PictureDecoderBase)decoderClass.newInstance(CreateCallerId());
		}

		public virtual string[] getSuffixes()
		{
			return suffixes;
		}

		public virtual DataType getType()
		{
			return dataType;
		}

		/// <summary>
		/// The result is true as soon as every condition in any one group matches.
		/// </summary>
		public virtual bool match(byte[] buffer, int offset, int length)
		{
			global::java.util.Iterator iterator = magicConditionGroups.iterator();
			while (iterator.hasNext())
			{
				MagicCondition[] array = (MagicCondition[])iterator.next();
				int num = 1;
				foreach (MagicCondition magicCondition in array)
				{
					if (!magicCondition.match(buffer, offset, length))
					{
						num = 0;
						break;
					}
				}
				if (num != 0)
				{
					return true;
				}
			}
			return false;
		}

		public static void registerDefaultDecoders(global::cytanor.plugin.ServerPluginManager spm)
		{
			// Each registration adds one factory. Factories with an empty suffix can still be
			// chosen by content, but getSupportedSuffixes never lists them.
			spm.register(global::ikvm.@internal.ClassLiteral<DecoderFactory>.Value, new DecoderFactory(global::ikvm.@internal.ClassLiteral<GifJpegDecoder>.Value, DataType.ImageType, "png|gif|jpg|jpeg", new MagicCondition("%89PNG"), OrSeparator, new MagicCondition("GIF"), OrSeparator, new MagicCondition("%ff%d8")));
			spm.register(global::ikvm.@internal.ClassLiteral<DecoderFactory>.Value, new DecoderFactory(global::ikvm.@internal.ClassLiteral<BMPDecoder>.Value, DataType.ImageType, "bmp", new MagicCondition("BM")));
			spm.register(global::ikvm.@internal.ClassLiteral<DecoderFactory>.Value, new DecoderFactory(global::ikvm.@internal.ClassLiteral<OLEDecoder>.Value, DataType.ImageType, string.Empty, new MagicCondition("%15%1C")));
			spm.register(global::ikvm.@internal.ClassLiteral<DecoderFactory>.Value, new DecoderFactory(global::ikvm.@internal.ClassLiteral<WMFDecoder>.Value, DataType.ImageType, "wmf", new MagicCondition("%D7%CD")));
			spm.register(global::ikvm.@internal.ClassLiteral<DecoderFactory>.Value, new DecoderFactory(global::ikvm.@internal.ClassLiteral<RawDecoder>.Value, DataType.ImageType, string.Empty, new MagicCondition("ra")));
			// Every HTML group pairs a check of the opening bytes at position 0 with a search for
			// a marker anywhere in the first 1025 start positions.
			spm.register(global::ikvm.@internal.ClassLiteral<DecoderFactory>.Value, new DecoderFactory(global::ikvm.@internal.ClassLiteral<global::cytanor.report.encode.html.HTMLDecoder>.Value, DataType.DocumentType, "htm|html", new MagicCondition("<"), new MagicCondition(0, 1024, "<html"), OrSeparator, new MagicCondition("%0d<"), new MagicCondition(0, 1024, "<html"), OrSeparator, new MagicCondition("%0d%0a<"), new MagicCondition(0, 1024, "<html"), OrSeparator, new MagicCondition("%ef%bb%bf"), new MagicCondition(0, 1024, "<html"), OrSeparator, new MagicCondition("%fe%ff"), new MagicCondition(0, 1024, new byte[10]
			{
				0, 60, 0, 104, 0, 116, 0, 109, 0, 108
			}), OrSeparator, new MagicCondition("%ff%fe"), new MagicCondition(0, 1024, new byte[10]
			{
				60, 0, 104, 0, 116, 0, 109, 0, 108, 0
			})));
		}

		internal static global::ikvm.@internal.CallerID CreateCallerId()
		{
			// Created on first use and reused on later calls.
			if (callerId == null)
			{
				callerId = new CallerIdentity();
			}
			return callerId;
		}

		/// <summary>
		/// Exposes the group separator so that code outside this class can build multi-group
		/// factories.
		/// </summary>
		public static MagicCondition Separator
		{
			get
			{
				return OrSeparator;
			}
		}
	}
}
