using cytanor.shared.utils;

namespace cytanor.report
{
	/// <summary>
	/// One property of an Escher OPT record (the shape options in the drawing group of an XLS
	/// workbook): the property id and its 32-bit value, or, for a complex property, the length of
	/// its data, which follows after all fixed parts of the record.
	/// </summary>
	internal sealed class DrawingBlock : java.lang.Object
	{
		/// <summary>The properties the workbook's default shape options set.</summary>
		internal sealed class BlockKind : java.lang.Object
		{
			/// <summary>Group shape booleans (0x00BF): fit text to shape.</summary>
			internal static readonly BlockKind FitTextToShape = new BlockKind(0x00BF);

			/// <summary>Fill colour (0x0181).</summary>
			internal static readonly BlockKind FillColor = new BlockKind(0x0181);

			/// <summary>Line colour (0x01C0).</summary>
			internal static readonly BlockKind LineColor = new BlockKind(0x01C0);

			internal readonly int id;

			private BlockKind(int id)
			{
				this.id = id;
			}
		}

		private readonly BlockKind kind;

		private readonly int value;

		/// <summary>The data of a complex property, null for a simple one.</summary>
		private readonly int[] complexData;

		internal DrawingBlock(BlockKind kind, int value, int[] complexData)
		{
			this.kind = kind;
			this.value = value;
			this.complexData = complexData;
		}

		/// <summary>The property id; the OPT record lists its properties in ascending id order.</summary>
		internal int GetPropertyId()
		{
			return kind.id;
		}

		/// <summary>Whether the property carries complex data.</summary>
		internal bool HasComplexData()
		{
			return complexData != null;
		}

		/// <summary>The bytes the property takes: 6 for id and value, plus its complex data.</summary>
		internal int getLength()
		{
			return 6 + ((complexData == null) ? 0 : complexData.Length * 4);
		}

		/// <summary>Writes id and value to the fixed part and any complex data to the complex part.</summary>
		internal void Write(MemoryStream fixedPart, MemoryStream complexPart)
		{
			if (complexData == null)
			{
				fixedPart.writeInversShort(kind.id);
				fixedPart.writeInverseInt(value);
				return;
			}
			// The complex flag (0x8000) marks the value as the length of the data that follows.
			fixedPart.writeInversShort(kind.id | 0x8000);
			fixedPart.writeInverseInt(complexData.Length * 4);
			for (int i = 0; i < complexData.Length; i++)
			{
				complexPart.writeInverseInt(complexData[i]);
			}
		}
	}
}
