/*
 * Writes AWT ColorModel objects to an object stream and rebuilds them, covering models that the
 * platform's own serialization cannot handle. write first emits a ModelType ordinal as a tag.
 * Serializable or Externalizable models are then written whole. Exact ComponentColorModel,
 * DirectColorModel and IndexColorModel instances instead get a common header followed by
 * type-specific fields. read consumes the tag and then the same fields in the same order, so write
 * and read must always change together; canWrite applies the same acceptance rules as write
 * without writing anything.
 */
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.color;
using java.awt.image;
using java.io;
using java.lang;
using Exception = System.Exception;
using Object = java.lang.Object;

namespace cytanor.cache.image
{
	[SourceFile("SourceFile")]
	public class ColorModelSerializer : Object
	{
		/// <summary>
		/// Table indexed by ModelType ordinal that gives the case number used by write and read:
		/// component maps to 1, direct to 2 and index to 3, while serializable keeps the default 0,
		/// which reaches none of the type-specific branches.
		/// </summary>
		[SpecialName]
		[SourceFile("SourceFile")]
		[InnerClass(null, Modifiers.Synthetic | Modifiers.Static)]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class TypeSwitch : Object
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
			internal static int[] cases;

			[LineNumberTable(94)]
			[HideFromJava]
			static TypeSwitch()
			{
				cases = new int[ModelType.values().Length];
				// Each entry is set in its own try, so a constant that no longer resolves
				// (NoSuchFieldError) only leaves its slot at 0 instead of failing the whole class;
				// any other exception is rethrown.
				try
				{
					cases[ModelType.component.ordinal()] = 1;
				}
				catch (Exception ex)
				{
					NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
					if (noSuchFieldError == null)
					{
						throw;
					}
				}
				try
				{
					cases[ModelType.direct.ordinal()] = 2;
				}
				catch (Exception ex2)
				{
					NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex2, ByteCodeHelper.MapFlags.None);
					if (noSuchFieldError == null)
					{
						throw;
					}
				}
				try
				{
					cases[ModelType.index.ordinal()] = 3;
				}
				catch (Exception ex3)
				{
					NoSuchFieldError noSuchFieldError = ByteCodeHelper.MapException<NoSuchFieldError>(ex3, ByteCodeHelper.MapFlags.None);
					if (noSuchFieldError == null)
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Each constant pairs a stream tag, its ordinal, with the class a model must have exactly
		/// to use that tag. The ordinals 0 to 3 form the written format, so reordering or inserting
		/// constants breaks data that was already written.
		/// </summary>
		[SourceFile("SourceFile")]
		[InnerClass(null, Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/cache/image/ColorModelSerializer$ModelType;>;")]
		[Modifiers(Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
		[System.Serializable]
		internal sealed class ModelType : Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ModelType component;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ModelType index;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ModelType direct;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static ModelType serializable;

			[Signature("Ljava/lang/Class<*>;")]
			private Class modelClass;

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
			private static ModelType[] allValues;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(23)]
			public static ModelType[] values()
			{
				// Returns a copy, so callers cannot alter the shared array that read indexes with
				// the tag from the stream.
				return (ModelType[])allValues.Clone();
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			[LineNumberTable(23)]
			internal static Class getModelClass(ModelType cms)
			{
				return cms.modelClass;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Ljava/lang/Class<*>;)V")]
			[LineNumberTable(new byte[]
			{
				159, 134, 162, 107, 104
			})]
			private ModelType(string str, int i, Class c)
				: base(str, i)
			{
				modelClass = c;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(23)]
			public static ModelType valueOf(string name)
			{
				return (ModelType)Enum.valueOf(ClassLiteral<ModelType>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				159, 136, 66, 118, 118, 118, 246, 60
			})]
			[HideFromJava]
			static ModelType()
			{
				component = new ModelType("component", 0, ClassLiteral<ComponentColorModel>.Value);
				index = new ModelType("index", 1, ClassLiteral<IndexColorModel>.Value);
				direct = new ModelType("direct", 2, ClassLiteral<DirectColorModel>.Value);
				// serializable's class is the Serializable interface, which never equals a model's
				// concrete getClass(), so the exact-class loops never pick it; it is chosen only
				// by the explicit instance checks.
				serializable = new ModelType("serializable", 3, ClassLiteral<Serializable>.Value);
				allValues = new ModelType[]
				{
					component,
					index,
					direct,
					serializable
				};
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(18)]
		public ColorModelSerializer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 130, 100, 131, 113, 131, 116,
			111, 3, 231, 69
		})]
		public static bool canWrite(ColorModel colorModel)
		{
			if (colorModel == null)
			{
				return false;
			}
			// Serializable or Externalizable models are accepted before the class loop, matching
			// the first branch of write.
			if (Serializable.IsInstance(colorModel) || colorModel is Externalizable)
			{
				return true;
			}
			foreach (ModelType type in ModelType.values())
			{
				// Classes are compared exactly, so a subclass of one of the three model types is
				// rejected unless it is itself serializable.
				if (colorModel.getClass() == ModelType.getModelClass(type))
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException",
			"java.io.NotSerializableException"
		})]
		public static void write(ColorModel colorModel, ObjectOutputStream stream)
		{
			if (colorModel == null)
			{
				throw new NotSerializableException("A null-ColorModel cannot be serialized");
			}
			if (Serializable.IsInstance(colorModel) || colorModel is Externalizable)
			{
				// Tag 3 is followed by the object itself, which read returns straight from
				// readObject.
				stream.writeInt(ModelType.serializable.ordinal());
				stream.writeObject(colorModel);
				return;
			}
			ModelType type = null;
			foreach (ModelType candidate in ModelType.values())
			{
				if (colorModel.getClass() == ModelType.getModelClass(candidate))
				{
					type = candidate;
					break;
				}
			}
			// Nothing has been written yet at this point, so a rejected model leaves the stream
			// untouched.
			if (type == null)
			{
				throw new NotSerializableException(new StringBuilder().append("ColorModel '").append(colorModel.getClass()).append("' cannot be serialized").toString());
			}
			// Common header in the order read expects: tag, pixel size, component sizes array,
			// hasAlpha, premultiplied flag, transparency, transfer type and color space.
			stream.writeInt(type.ordinal());
			stream.writeInt(colorModel.getPixelSize());
			stream.writeObject(colorModel.getComponentSize());
			stream.writeBoolean(colorModel.hasAlpha());
			stream.writeBoolean(colorModel.isAlphaPremultiplied());
			stream.writeInt(colorModel.getTransparency());
			stream.writeInt(colorModel.getTransferType());
			stream.writeObject(colorModel.getColorSpace());
			switch (TypeSwitch.cases[type.ordinal()])
			{
			// A component model needs nothing beyond the header.
			case 1:
				break;
			case 2:
			{
				DirectColorModel directColorModel = (DirectColorModel)colorModel;
				stream.writeInt(directColorModel.getRedMask());
				stream.writeInt(directColorModel.getGreenMask());
				stream.writeInt(directColorModel.getBlueMask());
				stream.writeInt(directColorModel.getAlphaMask());
				break;
			}
			case 3:
			{
				IndexColorModel indexColorModel = (IndexColorModel)colorModel;
				// For example, a 256-entry palette writes 256, then a 256-int array of the RGB
				// values filled by getRGBs, then the transparent pixel index.
				int mapSize = indexColorModel.getMapSize();
				int[] array = new int[mapSize];
				indexColorModel.getRGBs(array);
				stream.writeInt(mapSize);
				stream.writeObject(array);
				stream.writeInt(indexColorModel.getTransparentPixel());
				break;
			}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException",
			"java.lang.ClassNotFoundException"
		})]
		public static ColorModel read(ObjectInputStream stream)
		{
			// The tag selects the constant by ordinal; a value outside 0 to 3 makes the array
			// index throw.
			ModelType type = ModelType.values()[stream.readInt()];
			if (type == ModelType.serializable)
			{
				return (ColorModel)stream.readObject();
			}
			// Every header field is read even when a branch ignores it (the component sizes array
			// is never used), which keeps the stream aligned for the type-specific fields.
			int num = stream.readInt();
			int[] array = (int[])stream.readObject();
			int num2 = stream.readBoolean() ? 1 : 0;
			int num3 = stream.readBoolean() ? 1 : 0;
			int bits = stream.readInt();
			int num4 = stream.readInt();
			ColorSpace cs = (ColorSpace)stream.readObject();
			switch (TypeSwitch.cases[type.ordinal()])
			{
			case 1:
				// bits holds the transparency value that write stored fourth among the header
				// ints, and num4 holds the transfer type.
				return new ComponentColorModel(cs, num2 != 0, num3 != 0, bits, num4);
			case 2:
			{
				int num5 = stream.readInt();
				int num6 = stream.readInt();
				int num7 = stream.readInt();
				int num8 = stream.readInt();
				// Uses the pixel size and the four masks, which are read in red, green, blue,
				// alpha order, as write emitted them.
				return new DirectColorModel(cs, num, num5, num6, num7, num8, num3 != 0, num4);
			}
			case 3:
			{
				int num9 = stream.readInt();
				int[] array2 = (int[])stream.readObject();
				int num10 = stream.readInt();
				// The palette is rebuilt from offset 0 of the RGB array, with the pixel size as
				// bit depth, the hasAlpha flag and the saved transparent index.
				return new IndexColorModel(num, num9, array2, 0, num2 != 0, num10, num4);
			}
			default:
				// Reached only for a slot left at 0 in TypeSwitch, because serializable already
				// returned above.
				return null;
			}
		}
	}
}
