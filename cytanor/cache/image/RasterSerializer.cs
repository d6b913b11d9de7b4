/*
 * Converts an AWT Raster to and from a Java object stream, for rasters that have no parent and
 * whose data buffer and sample model are each exactly one of the classes listed in two nested
 * enumerations. canWrite and write look up the runtime classes of the buffer and the model in
 * those enumerations. write then stores the raster bounds, the two enum ordinals, the buffer's
 * offsets and bank arrays, and the model's layout fields. read consumes the same values in the
 * same order to rebuild a WritableRaster. SwitchMap turns each ordinal into the case number that
 * picks the type-specific branch, so the switch blocks in write and read must stay in step.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;

namespace cytanor.cache.image
{
	public class RasterSerializer : Object
	{
		public RasterSerializer()
		{
		}

		/// <summary>
		/// Runs the same checks as write but returns false instead of throwing: a raster with a
		/// parent fails, and so does one whose buffer or sample model class is not listed. A true
		/// result means write will not reject the raster for these reasons.
		/// </summary>
		public static bool canWrite(Raster r)
		{
			if (r.getParent() != null)
			{
				return false;
			}
			DataBuffer buffer = r.getDataBuffer();
			RasterSerializer.DataBufferType dataBufferType = null;
			RasterSerializer.DataBufferType[] bufferTypes = RasterSerializer.DataBufferType.values();
			int bufferTypeCount = bufferTypes.Length;
			int i = 0;
			while (i < bufferTypeCount)
			{
				RasterSerializer.DataBufferType candidate = bufferTypes[i];
				// This is exact class equality, not an instanceof test, so a subclass of
				// DataBufferByte, for example, finds no match and is rejected.
				if (RasterSerializer.DataBufferType.bufferClassOf(candidate) == Object.instancehelper_getClass(buffer))
				{
					dataBufferType = candidate;
					break;
				}
				i++;
			}
			if (dataBufferType == null)
			{
				return false;
			}
			SampleModel sampleModel = r.getSampleModel();
			RasterSerializer.SampleModelType sampleModelType = null;
			RasterSerializer.SampleModelType[] modelTypes = RasterSerializer.SampleModelType.values();
			int modelTypeCount = modelTypes.Length;
			int j = 0;
			while (j < modelTypeCount)
			{
				RasterSerializer.SampleModelType candidate = modelTypes[j];
				// PixelInterleavedSampleModel extends ComponentSampleModel in AWT, but the exact
				// class test maps it to PixelInterleaved and never to ComponentSample.
				if (Object.instancehelper_getClass(sampleModel) == RasterSerializer.SampleModelType.modelClassOf(candidate))
				{
					sampleModelType = candidate;
					break;
				}
				j++;
			}
			return sampleModelType != null;
		}

		[Throws(new string[] { "java.io.IOException", "java.io.NotSerializableException" })]
		public static void write(Raster raster, ObjectOutputStream stream)
		{
			// read always builds a raster with a null parent, so a child raster's link to its
			// parent could not be restored.
			if (raster.getParent() != null)
			{
				throw new NotSerializableException("Raster with parent is not supported");
			}
			DataBuffer dataBuffer = raster.getDataBuffer();
			RasterSerializer.DataBufferType dataBufferType = null;
			RasterSerializer.DataBufferType[] bufferTypes = RasterSerializer.DataBufferType.values();
			int bufferTypeCount = bufferTypes.Length;
			int i = 0;
			while (i < bufferTypeCount)
			{
				RasterSerializer.DataBufferType candidate = bufferTypes[i];
				if (RasterSerializer.DataBufferType.bufferClassOf(candidate) == Object.instancehelper_getClass(dataBuffer))
				{
					dataBufferType = candidate;
					break;
				}
				i++;
			}
			if (dataBufferType == null)
			{
				throw new NotSerializableException("DataBuffer of type '" + Object.instancehelper_getClass(dataBuffer) + "' is not supported");
			}
			SampleModel sampleModel = raster.getSampleModel();
			RasterSerializer.SampleModelType sampleModelType = null;
			RasterSerializer.SampleModelType[] modelTypes = RasterSerializer.SampleModelType.values();
			int modelTypeCount = modelTypes.Length;
			int j = 0;
			while (j < modelTypeCount)
			{
				RasterSerializer.SampleModelType candidate = modelTypes[j];
				if (Object.instancehelper_getClass(sampleModel) == RasterSerializer.SampleModelType.modelClassOf(candidate))
				{
					sampleModelType = candidate;
					break;
				}
				j++;
			}
			if (sampleModelType == null)
			{
				throw new NotSerializableException("SampleModel of type '" + Object.instancehelper_getClass(sampleModel) + "' is not supported");
			}
			// The order written from here on is the stream format. read consumes values
			// positionally, so any field added, removed or reordered here must be changed there as
			// well.
			stream.writeInt(raster.getMinX());
			stream.writeInt(raster.getMinY());
			stream.writeInt(raster.getWidth());
			stream.writeInt(raster.getHeight());
			stream.writeInt(raster.getSampleModelTranslateX());
			stream.writeInt(raster.getSampleModelTranslateY());
			// The ordinal is stored instead of the name. Reordering the DataBufferType constants
			// therefore changes how data that is already stored is read back.
			stream.writeInt(dataBufferType.ordinal());
			stream.writeObject(dataBuffer.getOffsets());
			// Example: TypeFloat has ordinal 2, DataBufferTypes[2] is 4, and so the
			// DataBufferFloat branch is taken.
			switch (SwitchMap.DataBufferTypes[dataBufferType.ordinal()])
			{
			case 1:
			{
				DataBufferByte dataBufferByte = (DataBufferByte)dataBuffer;
				stream.writeObject(dataBufferByte.getBankData());
				break;
			}
			case 2:
			{
				DataBufferInt dataBufferInt = (DataBufferInt)dataBuffer;
				stream.writeObject(dataBufferInt.getBankData());
				break;
			}
			case 3:
			{
				DataBufferDouble dataBufferDouble = (DataBufferDouble)dataBuffer;
				stream.writeObject(dataBufferDouble.getBankData());
				break;
			}
			case 4:
			{
				DataBufferFloat dataBufferFloat = (DataBufferFloat)dataBuffer;
				stream.writeObject(dataBufferFloat.getBankData());
				break;
			}
			case 5:
			{
				DataBufferShort dataBufferShort = (DataBufferShort)dataBuffer;
				stream.writeObject(dataBufferShort.getBankData());
				break;
			}
			case 6:
			{
				DataBufferUShort dataBufferUShort = (DataBufferUShort)dataBuffer;
				stream.writeObject(dataBufferUShort.getBankData());
				break;
			}
			}
			stream.writeInt(sampleModelType.ordinal());
			// The sample model's own width and height are written separately because they can
			// differ from the raster's width and height.
			stream.writeInt(sampleModel.getWidth());
			stream.writeInt(sampleModel.getHeight());
			stream.writeInt(sampleModel.getDataType());
			switch (SwitchMap.SampleModelTypes[sampleModelType.ordinal()])
			{
			case 1:
			{
				SinglePixelPackedSampleModel singlePixelPackedSampleModel = (SinglePixelPackedSampleModel)sampleModel;
				// The bit masks come before the stride here, and read takes them back in that same
				// order.
				stream.writeObject(singlePixelPackedSampleModel.getBitMasks());
				stream.writeInt(singlePixelPackedSampleModel.getScanlineStride());
				break;
			}
			case 2:
			{
				MultiPixelPackedSampleModel multiPixelPackedSampleModel = (MultiPixelPackedSampleModel)sampleModel;
				stream.writeInt(multiPixelPackedSampleModel.getPixelBitStride());
				stream.writeInt(multiPixelPackedSampleModel.getScanlineStride());
				stream.writeInt(multiPixelPackedSampleModel.getDataBitOffset());
				break;
			}
			case 3:
			{
				BandedSampleModel bandedSampleModel = (BandedSampleModel)sampleModel;
				stream.writeInt(bandedSampleModel.getScanlineStride());
				stream.writeObject(bandedSampleModel.getBankIndices());
				stream.writeObject(bandedSampleModel.getBandOffsets());
				break;
			}
			case 4:
			{
				ComponentSampleModel componentSampleModel = (ComponentSampleModel)sampleModel;
				stream.writeInt(componentSampleModel.getPixelStride());
				stream.writeInt(componentSampleModel.getScanlineStride());
				stream.writeObject(componentSampleModel.getBankIndices());
				stream.writeObject(componentSampleModel.getBandOffsets());
				break;
			}
			case 5:
			{
				PixelInterleavedSampleModel pixelInterleavedSampleModel = (PixelInterleavedSampleModel)sampleModel;
				stream.writeInt(pixelInterleavedSampleModel.getPixelStride());
				stream.writeInt(pixelInterleavedSampleModel.getScanlineStride());
				stream.writeObject(pixelInterleavedSampleModel.getBandOffsets());
				break;
			}
			}
		}

		/// <summary>
		/// Rebuilds a raster from the values that write stored, in write's order. An ordinal
		/// outside the enum range makes the values() index throw, and a stored array of the wrong
		/// type makes its cast throw.
		/// </summary>
		[Throws(new string[] { "java.io.IOException", "java.lang.ClassNotFoundException" })]
		public static WritableRaster read(ObjectInputStream stream)
		{
			int x = stream.readInt();
			int y = stream.readInt();
			int width = stream.readInt();
			int height = stream.readInt();
			int translateX = stream.readInt();
			int translateY = stream.readInt();
			// values() returns a fresh copy, and indexing it with the stored ordinal recovers the
			// constant that write found.
			RasterSerializer.DataBufferType dataBufferType = RasterSerializer.DataBufferType.values()[stream.readInt()];
			DataBuffer dataBuffer = null;
			// The offsets come before the bank data, in the same order write used.
			int[] offsets = (int[])stream.readObject();
			switch (SwitchMap.DataBufferTypes[dataBufferType.ordinal()])
			{
			case 1:
			{
				byte[][] bankData = (byte[][])stream.readObject();
				// The buffer size is the length of the first bank. A bank array with no banks
				// therefore throws on the [0] access.
				dataBuffer = new DataBufferByte(bankData, bankData[0].Length, offsets);
				break;
			}
			case 2:
			{
				int[][] bankData2 = (int[][])stream.readObject();
				dataBuffer = new DataBufferInt(bankData2, bankData2[0].Length, offsets);
				break;
			}
			case 3:
			{
				double[][] bankData3 = (double[][])stream.readObject();
				dataBuffer = new DataBufferDouble(bankData3, bankData3[0].Length, offsets);
				break;
			}
			case 4:
			{
				float[][] bankData4 = (float[][])stream.readObject();
				dataBuffer = new DataBufferFloat(bankData4, bankData4[0].Length, offsets);
				break;
			}
			case 5:
			{
				short[][] bankData5 = (short[][])stream.readObject();
				dataBuffer = new DataBufferShort(bankData5, bankData5[0].Length, offsets);
				break;
			}
			case 6:
			{
				short[][] bankData6 = (short[][])stream.readObject();
				dataBuffer = new DataBufferUShort(bankData6, bankData6[0].Length, offsets);
				break;
			}
			}
			// A second ordinal follows the bank data and selects the sample model branch, again
			// through SwitchMap.
			RasterSerializer.SampleModelType sampleModelType = RasterSerializer.SampleModelType.values()[stream.readInt()];
			int w = stream.readInt();
			int h = stream.readInt();
			int dataType = stream.readInt();
			SampleModel sampleModel = null;
			switch (SwitchMap.SampleModelTypes[sampleModelType.ordinal()])
			{
			case 1:
			{
				// Locals are used here because the stream holds the masks before the stride, while
				// the constructor takes the stride first.
				int[] bitMasks = (int[])stream.readObject();
				int scanlineStride = stream.readInt();
				sampleModel = new SinglePixelPackedSampleModel(dataType, w, h, scanlineStride, bitMasks);
				break;
			}
			case 2:
				// C# evaluates arguments left to right, so the three reads fill the pixel bit
				// stride, the scanline stride and the data bit offset in the order write stored
				// them.
				sampleModel = new MultiPixelPackedSampleModel(dataType, w, h, stream.readInt(), stream.readInt(), stream.readInt());
				break;
			case 3:
				// The scanline stride is read first, then the bank indices, then the band offsets,
				// which matches write.
				sampleModel = new BandedSampleModel(dataType, w, h, stream.readInt(), (int[])stream.readObject(), (int[])stream.readObject());
				break;
			case 4:
				// The pixel stride and scanline stride are followed by the bank indices and band
				// offsets, in the order write stored them.
				sampleModel = new ComponentSampleModel(dataType, w, h, stream.readInt(), stream.readInt(), (int[])stream.readObject(), (int[])stream.readObject());
				break;
			case 5:
				sampleModel = new PixelInterleavedSampleModel(dataType, w, h, stream.readInt(), stream.readInt(), (int[])stream.readObject());
				break;
			}
			// The region reuses the raster's minimum X and Y and its size. The translate point
			// restores the sample model offset that write took from getSampleModelTranslateX and
			// getSampleModelTranslateY.
			Rectangle aRegion = new Rectangle(x, y, width, height);
			Point sampleModelTranslate = new Point(translateX, translateY);
			return new RasterSerializer.DeserializedWritableRaster(sampleModel, dataBuffer, aRegion, sampleModelTranslate, null);
		}

		/// <summary>
		/// WritableRaster's constructor is protected in AWT. This subclass exposes it so that read
		/// can pass a chosen sample model, buffer, region and translate point.
		/// </summary>
		public class DeserializedWritableRaster : WritableRaster
		{
			protected internal DeserializedWritableRaster(SampleModel sampleModel, DataBuffer dataBuffer, Rectangle aRegion, Point sampleModelTranslate, WritableRaster parent)
				: base(sampleModel, dataBuffer, aRegion, sampleModelTranslate, parent)
			{
			}
		}

		/// <summary>
		/// Maps each enum ordinal to the fixed case number used by the switch statements. This
		/// keeps the branches tied to constants rather than to their declaration order.
		/// </summary>
		internal class SwitchMap : Object
		{
			internal static int[] DataBufferTypes;

			internal static int[] SampleModelTypes;

			/// <summary>
			/// Every constant of both enumerations is assigned a slot here. A slot left at 0 would
			/// match no case, and read would then return a raster built on a null buffer or model.
			/// </summary>
			static SwitchMap()
			{
				SwitchMap.SampleModelTypes = new int[RasterSerializer.SampleModelType.values().Length];
				try
				{
					SwitchMap.SampleModelTypes[RasterSerializer.SampleModelType.SinglePixel.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					SwitchMap.SampleModelTypes[RasterSerializer.SampleModelType.MultiPixel.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					SwitchMap.SampleModelTypes[RasterSerializer.SampleModelType.BandedSample.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					SwitchMap.SampleModelTypes[RasterSerializer.SampleModelType.ComponentSample.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					SwitchMap.SampleModelTypes[RasterSerializer.SampleModelType.PixelInterleaved.ordinal()] = 5;
				}
				catch (NoSuchFieldError)
				{
				}
				SwitchMap.DataBufferTypes = new int[RasterSerializer.DataBufferType.values().Length];
				try
				{
					SwitchMap.DataBufferTypes[RasterSerializer.DataBufferType.TypeByte.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					SwitchMap.DataBufferTypes[RasterSerializer.DataBufferType.TypeInt.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					SwitchMap.DataBufferTypes[RasterSerializer.DataBufferType.TypeDouble.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					SwitchMap.DataBufferTypes[RasterSerializer.DataBufferType.TypeFloat.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					SwitchMap.DataBufferTypes[RasterSerializer.DataBufferType.TypeShort.ordinal()] = 5;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					SwitchMap.DataBufferTypes[RasterSerializer.DataBufferType.TypeUShort.ordinal()] = 6;
				}
				catch (NoSuchFieldError)
				{
				}
			}

			private SwitchMap()
			{
			}
		}

		/// <summary>
		/// Lists the sample model classes that can be serialized, each paired with the exact Class
		/// that canWrite and write compare against.
		/// </summary>
		[System.Serializable]
		internal sealed class SampleModelType : Enum
		{
			public static RasterSerializer.SampleModelType ComponentSample;

			public static RasterSerializer.SampleModelType BandedSample;

			public static RasterSerializer.SampleModelType PixelInterleaved;

			public static RasterSerializer.SampleModelType MultiPixel;

			public static RasterSerializer.SampleModelType SinglePixel;

			private Class modelClass;

			private static RasterSerializer.SampleModelType[] allValues;

			internal static Class modelClassOf(RasterSerializer.SampleModelType type) => type.modelClass;

			/// <summary>
			/// A clone is returned, so callers cannot alter the shared allValues array.
			/// </summary>
			public static RasterSerializer.SampleModelType[] values() => (RasterSerializer.SampleModelType[])RasterSerializer.SampleModelType.allValues.Clone();

			private SampleModelType(string str, int i, Class c)
				: base(str, i)
			{
				this.modelClass = c;
			}

			public static RasterSerializer.SampleModelType valueOf(string name) => (RasterSerializer.SampleModelType)Enum.valueOf(ClassLiteral<RasterSerializer.SampleModelType>.Value, name);

			static SampleModelType()
			{
				// The ordinals 0 to 4 given here are the values written to the stream, and they
				// index the SampleModelTypes table.
				RasterSerializer.SampleModelType.ComponentSample = new RasterSerializer.SampleModelType("ComponentSample", 0, ClassLiteral<ComponentSampleModel>.Value);
				RasterSerializer.SampleModelType.BandedSample = new RasterSerializer.SampleModelType("BandedSample", 1, ClassLiteral<BandedSampleModel>.Value);
				RasterSerializer.SampleModelType.PixelInterleaved = new RasterSerializer.SampleModelType("PixelInterleaved", 2, ClassLiteral<PixelInterleavedSampleModel>.Value);
				RasterSerializer.SampleModelType.MultiPixel = new RasterSerializer.SampleModelType("MultiPixel", 3, ClassLiteral<MultiPixelPackedSampleModel>.Value);
				RasterSerializer.SampleModelType.SinglePixel = new RasterSerializer.SampleModelType("SinglePixel", 4, ClassLiteral<SinglePixelPackedSampleModel>.Value);
				RasterSerializer.SampleModelType.allValues = new RasterSerializer.SampleModelType[] { RasterSerializer.SampleModelType.ComponentSample, RasterSerializer.SampleModelType.BandedSample, RasterSerializer.SampleModelType.PixelInterleaved, RasterSerializer.SampleModelType.MultiPixel, RasterSerializer.SampleModelType.SinglePixel };
			}
		}

		/// <summary>
		/// Lists the data buffer classes that can be serialized, each paired with the Class used
		/// for the exact match in canWrite and write.
		/// </summary>
		[System.Serializable]
		internal sealed class DataBufferType : Enum
		{
			public static RasterSerializer.DataBufferType TypeByte;

			public static RasterSerializer.DataBufferType TypeInt;

			public static RasterSerializer.DataBufferType TypeFloat;

			public static RasterSerializer.DataBufferType TypeDouble;

			public static RasterSerializer.DataBufferType TypeShort;

			public static RasterSerializer.DataBufferType TypeUShort;

			private Class bufferClass;

			private static RasterSerializer.DataBufferType[] allValues;

			internal static Class bufferClassOf(RasterSerializer.DataBufferType type) => type.bufferClass;

			public static RasterSerializer.DataBufferType[] values() => (RasterSerializer.DataBufferType[])RasterSerializer.DataBufferType.allValues.Clone();

			private DataBufferType(string str, int i, Class c)
				: base(str, i)
			{
				this.bufferClass = c;
			}

			public static RasterSerializer.DataBufferType valueOf(string name) => (RasterSerializer.DataBufferType)Enum.valueOf(ClassLiteral<RasterSerializer.DataBufferType>.Value, name);

			static DataBufferType()
			{
				// The ordinals 0 to 5 are the stored values. The string is only the constant's
				// name, and this code never uses it for lookup.
				RasterSerializer.DataBufferType.TypeByte = new RasterSerializer.DataBufferType("type_byte", 0, ClassLiteral<DataBufferByte>.Value);
				RasterSerializer.DataBufferType.TypeInt = new RasterSerializer.DataBufferType("type_int", 1, ClassLiteral<DataBufferInt>.Value);
				RasterSerializer.DataBufferType.TypeFloat = new RasterSerializer.DataBufferType("type_float", 2, ClassLiteral<DataBufferFloat>.Value);
				RasterSerializer.DataBufferType.TypeDouble = new RasterSerializer.DataBufferType("type_double", 3, ClassLiteral<DataBufferDouble>.Value);
				RasterSerializer.DataBufferType.TypeShort = new RasterSerializer.DataBufferType("type_short", 4, ClassLiteral<DataBufferShort>.Value);
				RasterSerializer.DataBufferType.TypeUShort = new RasterSerializer.DataBufferType("type_ushport", 5, ClassLiteral<DataBufferUShort>.Value);
				RasterSerializer.DataBufferType.allValues = new RasterSerializer.DataBufferType[] { RasterSerializer.DataBufferType.TypeByte, RasterSerializer.DataBufferType.TypeInt, RasterSerializer.DataBufferType.TypeFloat, RasterSerializer.DataBufferType.TypeDouble, RasterSerializer.DataBufferType.TypeShort, RasterSerializer.DataBufferType.TypeUShort };
			}
		}
	}
}
