namespace cytanor.report
{
	/// <summary>
	/// The drawing of one sheet of an XLS workbook (an Escher drawing, one per sheet with
	/// pictures): its index among the workbook's drawings, the shape id reference it draws its ids
	/// from, the id of its group shape and the picture shapes placed so far, each with its shape
	/// id, picture (blip) and shape options.
	/// </summary>
	internal sealed class DrawingGroupData : java.lang.Object
	{
		/// <summary>One picture shape: its shape id, the picture's id in the blip store and its options (DrawingBlock).</summary>
		internal sealed class PictureShape : java.lang.Object
		{
			internal readonly int ShapeId;

			internal readonly int ImageId;

			internal readonly java.util.ArrayList Options;

			internal PictureShape(int shapeId, int imageId, java.util.ArrayList options)
			{
				ShapeId = shapeId;
				ImageId = imageId;
				Options = options;
			}
		}

		private readonly int index;

		/// <summary>The sheet's column widths, for placing the shapes.</summary>
		private readonly int[] settings;

		private readonly java.util.ArrayList shapes = new java.util.ArrayList();

		private int shapeCount;

		private int referenceIndex = -1;

		private int groupShapeId = -1;

		internal DrawingGroupData(int index, int[] settings)
		{
			this.index = index;
			this.settings = settings;
		}

		/// <summary>The shapes of the drawing so far, the group shape included (0 before the first picture).</summary>
		internal int GetShapeCount()
		{
			return shapeCount;
		}

		/// <summary>The index of the shape id reference the drawing uses, -1 before its first picture.</summary>
		internal int GetReferenceIndex()
		{
			return referenceIndex;
		}

		/// <summary>The drawing's id (its index plus one), the key of its shape id reference.</summary>
		internal int GetDrawingId()
		{
			return index + 1;
		}

		internal void SetReferenceIndex(int reference)
		{
			referenceIndex = reference;
		}

		/// <summary>Sets the id of the drawing's group shape (the first id of the drawing).</summary>
		internal void SetGroupShapeId(int shapeId)
		{
			groupShapeId = shapeId;
		}

		/// <summary>Adds a picture shape; count is the drawing's shape count with this picture not yet in it.</summary>
		internal void AddPicture(int count, int imageId, int shapeId, java.util.ArrayList options)
		{
			shapes.add(new PictureShape(shapeId, imageId, options));
			shapeCount = count + 1;
		}
	}
}
