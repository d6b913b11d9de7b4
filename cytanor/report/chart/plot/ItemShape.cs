/*
 * Holds a marker shape type code from 0 to 4 and a non-negative scale factor; the two-argument
 * constructor enforces both by calling the setters. GetScaledShape turns the pair into a scaled
 * java.awt Shape taken from DefaultDrawingSupplier's default shape sequence. BuildXmlText writes
 * the pair as an XML element, and FromElement reads it back, falling back to defaults for
 * out-of-range values instead of throwing. equals and hashCode both depend on type and size, and
 * copy builds a separate instance with the same pair.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.jfree.chart.plot;
using ikvm.@internal;
using IKVM.Attributes;
using java.awt;
using java.awt.geom;
using java.io;
using java.lang;
using org.w3c.dom;
namespace cytanor.report.chart.plot
{
	[Implements(new string[] { "java.io.Serializable" })]
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class ItemShape : Object, Serializable.__Interface, ISerializable
	{
		// Holds one of the TYPE_ constants; setShapeType rejects any value outside 0 to 4.
		private int type;

		// The scale factor applied to both axes in GetScaledShape; setShapeSize keeps it
		// non-negative.
		private double size;

		public const double DEFAULT_SHAPE_SIZE = 1.0;

		public const int TYPE_DEFAULT_SHAPE = 0;

		public const int TYPE_RECTANGLE_SHAPE = 1;

		public const int TYPE_CIRCLE_SHAPE = 2;

		public const int TYPE_DIAMOND_SHAPE = 3;

		public const int TYPE_TRIANGLE_SHAPE = 4;

		[LineNumberTable(new byte[] { 159, 128, 98, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemShape()
			: this(0, 1.0)
		{
		}

		[LineNumberTable(new byte[] { 159, 104, 130, 106, 145, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setShapeSize(double shapeSize)
		{
			// Zero is accepted and collapses the scaled shape to a point. A negative value throws
			// and leaves the previous size in place.
			if (shapeSize < 0.0)
			{
				string s = "Shape size is less than zero.";
				throw new IllegalArgumentException(s);
			}
			size = shapeSize;
		}

		[LineNumberTable(new byte[] { 159, 111, 162, 105, 138, 145 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setShapeType(int shapeType)
		{
			if (IsValidShapeType(shapeType))
			{
				type = shapeType;
				return;
			}
			string s = "Illegal shape type";
			throw new IllegalArgumentException(s);
		}

		[LineNumberTable(111)]
		public virtual int getShapeType()
		{
			return type;
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 130, 104, 100, 127, 3, 121, 105, 109,
			109, 106, 119, 119, 109, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual StringBuilder BuildXmlText(int indent)
		{
			string indentString = BaseUtils.getIndent(indent);
			StringBuilder sb = new StringBuilder(16 + String.instancehelper_length(indentString) + String.instancehelper_length("ItemShape") + String.instancehelper_length("style") + String.instancehelper_length("size") + String.instancehelper_length(Object.instancehelper_toString(this)));
			sb.append(indentString);
			sb.append("<");
			sb.append("ItemShape");
			sb.append(' ');
			// Appends one self-closing ItemShape element with type and size attributes, followed
			// by a newline. FromElement reads back these same attribute names.
			ChartXmlWriter.AppendAttribute(sb, "type", String.valueOf(type));
			ChartXmlWriter.AppendAttribute(sb, "size", String.valueOf(getShapeSize()));
			sb.append("/");
			sb.append(">\n");
			return sb;
		}

		[LineNumberTable(new byte[]
		{
			159, 95, 98, 99, 103, 104, 111, 106, 116, 111,
			106, 164, 116, 112, 106, 228, 53, 234, 79, 106
		})]
		[IKVM.Attributes.Signature("(Lorg/w3c/dom/Element;)Lcom/solrivik/report/chart/plot/ItemShape;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ItemShape FromElement(org.w3c.dom.Element element)
		{
			int type = 0;
			double size = 1.0;
			NamedNodeMap attribute = element.getAttributes();
			// Unknown attributes are ignored and a missing one keeps its default. For example, an
			// element with only size="2" gives a default-type shape scaled by 2.
			for (int i = 0; i < attribute.getLength(); i++)
			{
				org.w3c.dom.Node node = attribute.item(i);
				if (String.instancehelper_equals(node.getNodeName(), "type"))
				{
					// An out-of-range code such as 7 is skipped and type stays at its default, but
					// non-numeric text makes parseInt throw.
					int shape = Integer.parseInt(node.getNodeValue());
					if (IsValidShapeType(shape))
					{
						type = shape;
					}
				}
				if (String.instancehelper_equals(node.getNodeName(), "size"))
				{
					double n = (double)Double.parseDouble(node.getNodeValue());
					// A negative size such as -1 is ignored and the default 1.0 is kept.
					if (n >= 0.0)
					{
						size = n;
					}
				}
			}
			return new ItemShape(type, size);
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 130, 105, 104, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemShape(int type, double size)
		{
			// Going through the setters applies the same validation as later changes, so invalid
			// arguments make construction throw.
			setShapeType(type);
			setShapeSize(size);
		}

		[LineNumberTable(new byte[]
		{
			159, 88, 98, 253, 70, 131
		})]
		private static bool IsValidShapeType(int i)
		{
			switch (i)
			{
			default:
				return false;
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
				return true;
			}
		}

		[LineNumberTable(142)]
		public virtual double getShapeSize()
		{
			return size;
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 66, 101, 131, 105, 131, 104, 111, 131,
			111, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (!(obj is ItemShape))
			{
				return false;
			}
			ItemShape other = (ItemShape)obj;
			if (type != other.type)
			{
				return false;
			}
			// Sizes are compared with exact double equality, so 1.0 and 1.0000001 count as
			// different shapes.
			if (getShapeSize() != other.getShapeSize())
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(101)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Hashes the concatenated text of type and size; for example, type 2 with size 1.5
			// gives the string "21.5". Equal objects produce equal text, which keeps this
			// consistent with equals.
			return String.instancehelper_hashCode(new StringBuilder().append("").append(type).append(size)
				.toString());
		}

		[LineNumberTable(new byte[]
		{
			159, 84, 98, 99, 159, 1, 105, 131, 105, 131,
			105, 131, 169, 100, 115, 137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual Shape GetScaledShape()
		{
			Shape shape = null;
			// Type 0, and any code no case matches, leaves shape null, so the caller receives
			// null. The triangle code 4 maps to sequence position 2 and the diamond code 3 to
			// position 3.
			switch (type)
			{
			case 1:
				shape = DefaultDrawingSupplier.DEFAULT_SHAPE_SEQUENCE[0];
				break;
			case 2:
				shape = DefaultDrawingSupplier.DEFAULT_SHAPE_SEQUENCE[1];
				break;
			case 4:
				shape = DefaultDrawingSupplier.DEFAULT_SHAPE_SEQUENCE[2];
				break;
			case 3:
				shape = DefaultDrawingSupplier.DEFAULT_SHAPE_SEQUENCE[3];
				break;
			}
			if (shape != null)
			{
				// Scales the supplier's shape uniformly about the origin; for example, size 2
				// doubles its width and height. createTransformedShape returns a new shape, so the
				// shared sequence entry is not changed.
				AffineTransform affineTransform = AffineTransform.getScaleInstance(size, size);
				shape = affineTransform.createTransformedShape(shape);
			}
			return shape;
		}

		[LineNumberTable(new byte[]
		{
			159, 77, 98, 103, 110, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ItemShape copy()
		{
			// Assigns the fields directly and skips the setters' checks, copying whatever values
			// this instance holds.
			ItemShape itemShape = new ItemShape();
			itemShape.size = size;
			itemShape.type = type;
			return itemShape;
		}

		[HideFromJava]
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writing goes through the Serialization helper's writeObject, which pairs with the
			// readObject call in the protected deserialization constructor.
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected ItemShape(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
