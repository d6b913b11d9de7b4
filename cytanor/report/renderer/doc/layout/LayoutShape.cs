/*
 * An abstract rectangle in a tree of layout shapes. Its coordinates are relative to its parent,
 * and absolute positions are found by summing up the parent chain. Each shape can hold four
 * EdgeGroup references, one for each of its left, right, top and bottom edges. Layout code such as
 * EdgeLinker registers them and later calls ReplaceXEdge or ReplaceYEdge to move an edge to
 * another group, which shifts the stored coordinate by the difference between the group positions.
 * Subclasses supply the coordinate getters and, if they are to be moved, the setters, which throw
 * here; Dump prints the tree.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using Object = java.lang.Object;

namespace cytanor.report.renderer.doc.layout
{
	[SourceFile("cbc.java")]
	public abstract class LayoutShape : Object
	{
		/// <summary>
		/// Null for a root; every absolute coordinate recursively adds the parent's absolute left
		/// or top.
		/// </summary>
		private readonly LayoutShape parent;

		private bool movable;

		private bool stretchable;

		/// <summary>
		/// Created on the first AddChild, so it stays null for leaf shapes unless SetChildren
		/// supplies a list.
		/// </summary>
		[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/doc/layout/d;>;")]
		private List children;

		/// <summary>
		/// Edge groups stay null until a layout assigns them; the Is*Edge checks treat null as no
		/// match.
		/// </summary>
		private EdgeGroup leftEdge;

		private EdgeGroup rightEdge;

		private EdgeGroup topEdge;

		private EdgeGroup bottomEdge;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 65, 69,
			105, 104, 104, 104
		})]
		public LayoutShape(LayoutShape _parent, bool _movable, bool _stretchable)
		{
			int flag = _movable ? 1 : 0;
			int flag1 = _stretchable ? 1 : 0;
			this.parent = _parent;
			movable = flag != 0;
			stretchable = flag1 != 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 52, 66, 109,
			103, 110, 104, 105,
			107, 108, 105, 105,
			159, 116, 105, 127,
			6, 108, 131
		})]
		public virtual void Dump(PrintStream ps, int indentSize)
		{
			string name = ikvm.runtime.Util.getClassFromObject(this).getSimpleName();
			string indent =
				"                                           ";
			// The indent is capped at the padding string's length, so deep trees stop indenting
			// further; a negative indentSize makes Substring throw.
			int indentLength =
				java.lang.Math.min(indent.Length, indentSize);
			int X1 = this.Left();
			int Y1 = this.Top();
			// Width and height come from relative coordinates, while the two absolute values
			// include every ancestor's top offset.
			int width = this.getX2() - X1;
			int height = this.getY2() - Y1;
			int Y1Absolut = this.GetAbsoluteTop();
			int Y2Absolut = this.GetAbsoluteBottom();
			
			ps.println(new StringBuilder().append(indent.Substring(0, indentLength)).append(name).append("[x:").append(X1).append("|y:").append(Y1).append("|width:").append(width).append("|height:").append(height).append("|y1Absolut:")
			.append(Y1Absolut).append("|y2Absolut:").append(Y2Absolut).append("]").toString());
			
			if (children != null)
			{
				Iterator shapeIterator = children.iterator();
				while (true)
				{
					if (!shapeIterator.hasNext())
					{
						break;
					}

					LayoutShape shape = (LayoutShape)shapeIterator.next();
					// Children print after their parent, two columns further in.
					shape.Dump(ps, indentLength + 2);
				}
			}
		}

		[SignatureAttribute("()Ljava/util/List<Lcom/solrivik/report/renderer/doc/layout/d;>;")]
		[LineNumberTable(420)]
		public virtual List GetChildren()
		{
			return children;
		}

		/// <summary>
		/// Null means the shape has no inner cell positions; EdgeLinker.PlaceShape checks for it
		/// before registering cells.
		/// </summary>
		[LineNumberTable(191)]
		public virtual int[] GetCellPositions()
		{
			return null;
		}

		public abstract int Left();

		public abstract int Top();

		public abstract int getX2();

		public abstract int getY2();

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 90, 162, 104,
			105, 143
		})]
		public virtual int GetAbsoluteTop()
		{
			// Adds each ancestor's Top: a root at top 100 and a child at top 20 give 120.
			int result = this.Top();
			if (this.parent != null)
				result += this.parent.GetAbsoluteTop();
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 84, 162, 104,
			105, 143
		})]
		public virtual int GetAbsoluteBottom()
		{
			// The bottom is stored in the parent's frame like Top, so the parent's absolute top is
			// added: y2 50 under that root gives 150.
			int result = this.getY2();
			if (this.parent != null)
				result += this.parent.GetAbsoluteTop();
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 117, 162, 105,
			145, 99, 111, 109,
			106, 104, 111, 104,
			131, 111, 109, 107,
			104, 112, 104, 131
		})]
		public virtual bool ReplaceYEdge(EdgeGroup oldShapePosition, EdgeGroup newShapePosition)
		{
			// Vertical counterpart of ReplaceXEdge, without its zero-size check. Top and bottom
			// are tested separately, so a shape with both edges in the old group moves both and is
			// added to the new group once per edge.
			if (!this.IsMovable())
				throw new IllegalArgumentException("Shape is read only!");
			
			int changed = 0;
			if (this.topEdge.equals(oldShapePosition))
			{
				int sizeValue = this.topEdge.GetPosition();
				// diff is the old position minus the new one, so moving the group from 120 to 110
				// gives 10 and Top drops by 10, keeping the shape on the new coordinate.
				int diff = sizeValue - newShapePosition.GetPosition();
				this.topEdge = newShapePosition;
				this.SetTop(this.Top() - diff);
				newShapePosition.Add(this);
				changed = 1;
			}
			
			if (this.bottomEdge.equals(oldShapePosition))
			{
				int sizeValue = this.bottomEdge.GetPosition();
				int diff = sizeValue - newShapePosition.GetPosition();
				this.bottomEdge = newShapePosition;
				this.setY2(this.getY2() - diff);
				newShapePosition.Add(this);
				changed = 1;
			}

			return changed != 0;
		}

		[LineNumberTable(new byte[] { 159, 23, 66, 104 })]
		internal virtual void SetTopEdge(EdgeGroup _y)
		{
			this.topEdge = _y;
		}

		[LineNumberTable(new byte[] { 159, 19, 66, 104 })]
		internal virtual void SetBottomEdge(EdgeGroup _y)
		{
			this.bottomEdge = _y;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 40, 98, 105,
			140, 110
		})]
		public virtual void AddChild(LayoutShape _shape)
		{
			if (this.children == null)
			{
				this.children = new ArrayList();
			}

			this.children.add(_shape);
		}

		[SignatureAttribute(
			"(Ljava/util/List<Lcom/solrivik/report/renderer/doc/layout/d;>;)V"
		)]
		[LineNumberTable(new byte[] { 159, 35, 66, 104 })]
		public virtual void SetChildren(List _shapes)
		{
			// Replaces the list outright; a null list is allowed, since Dump checks for it and
			// GetChildren returns it as is.
			this.children = _shapes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 93, 162, 104,
			105, 143
		})]
		public virtual int GetAbsoluteLeft()
		{
			int result = this.Left();
			if (this.parent != null)
				result += this.parent.GetAbsoluteLeft();
			return result;
		}

		[LineNumberTable(383)]
		public virtual bool IsMovable()
		{
			return movable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 70, 130, 119,
			131
		})]
		public virtual bool IsLeftEdge(EdgeGroup _coordinate)
		{
			// Matches by position through EdgeGroup.equals, so a different group object at the
			// same coordinate counts as this edge.
			if (this.leftEdge != null &&
			    this.leftEdge.equals(_coordinate)
			)
				return true;
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 67, 130, 119,
			131
		})]
		public virtual bool IsRightEdge(EdgeGroup _coordinate)
		{
			if (this.rightEdge != null &&
			    this.rightEdge.equals(_coordinate)
			)
				return true;
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 64, 130, 119,
			131
		})]
		public virtual bool IsTopEdge(EdgeGroup _coordinate)
		{
			if (this.topEdge != null &&
			    this.topEdge.equals(_coordinate)
			)
				return true;
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 61, 130, 119,
			131
		})]
		public virtual bool IsBottomEdge(EdgeGroup _coordinate)
		{
			if (this.bottomEdge != null &&
			    this.bottomEdge.equals(_coordinate)
			)
				return true;
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(138)]
		public virtual void SetLeft(int _size)
		{
			// Base shapes are read-only; subclasses that support moving edges override these
			// setters.
			throw new IllegalArgumentException("Shape is read only!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(153)]
		public virtual void SetTop(int _size)
		{
			throw new IllegalArgumentException("Shape is read only!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(168)]
		public virtual void setX2(int x2)
		{
			throw new IllegalArgumentException("Shape is read only!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(183)]
		public virtual void setY2(int y2)
		{
			throw new IllegalArgumentException("Shape is read only!");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 162, 105,
			145, 107, 105, 111,
			109, 138, 116, 131,
			104, 111, 104, 131,
			111, 110, 140, 117,
			131, 104, 112, 104,
			131
		})]
		public virtual bool ReplaceXEdge(EdgeGroup oldCoordinate, EdgeGroup newCoordinate)
		{
			if (!this.IsMovable())
				throw new IllegalArgumentException("Shape is read only!");
			
			// LineLayoutItem shapes report a change even when neither edge matches, so MoveShapes
			// drops them from the old group, and they may shrink to zero width.
			bool isCoreContent = this is cytanor.report.renderer.doc.layout.report.LineLayoutItem;
			bool changed = isCoreContent;
			
			if (this.leftEdge.equals(oldCoordinate))
			{
				int sizeValue = this.leftEdge.GetPosition();
				int diff = sizeValue - newCoordinate.GetPosition();
				// For any other shape, a move that would leave zero width is refused. With no
				// parent offset, left 10 and x2 30, and the group moving from 10 to 30, diff is
				// -20; 10 + 20 equals 30, so the method returns false.
				if (!isCoreContent &&
				    this.Left() - diff == this.getX2())
					return false;

				this.leftEdge = newCoordinate;
				this.SetLeft(this.Left() - diff);
				newCoordinate.Add(this);
				changed = true;
			}

			if (this.rightEdge.equals(oldCoordinate))
			{
				int sizeValue = this.rightEdge.GetPosition();
				// The same rule holds for the right edge: collapsing it onto Left is refused.
				int diff = sizeValue - newCoordinate.GetPosition();
				if (!isCoreContent &&
				    this.getX2() - diff == this.Left())
					return false;

				this.rightEdge = newCoordinate;
				this.setX2(this.getX2() - diff);
				newCoordinate.Add(this);
				changed = true;
			}

			return changed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 87, 162, 104,
			105, 143
		})]
		public virtual int GetAbsoluteRight()
		{
			// x2 is measured from the parent's absolute left, matching how Left is resolved in
			// GetAbsoluteLeft.
			int result = this.getX2();
			if (this.parent != null)
				result += this.parent.GetAbsoluteLeft();
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(247)]
		public virtual int GetPreferredWidth()
		{
			// Width from relative coordinates; EdgeGroup.GetMinWidth skips zero or negative
			// values.
			return this.getX2() - this.Left();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(255)]
		public virtual int GetPreferredHeight()
		{
			return this.getY2() - this.Top();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 76, 98, 115,
			131
		})]
		public virtual bool HasXEdge(EdgeGroup _coordinate)
		{
			if (this.IsLeftEdge(_coordinate) || this.IsRightEdge(_coordinate))
				return true;
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 73, 130, 115,
			131
		})]
		public virtual bool HasYEdge(EdgeGroup _coordinate)
		{
			if (this.IsTopEdge(_coordinate) || this.IsBottomEdge(_coordinate))
				return true;
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 58, 162, 116,
			116, 116, 148, 103,
			135, 115, 167
		})]
		public virtual double GetHorizontalOverlap(LayoutShape _shape)
		{
			// The intersection is taken on the two shapes' Left, Top, x2 and y2 values directly,
			// without adding parent offsets.
			double maxX = java.lang.Math.max(this.Left(), _shape.Left());
			double maxY = java.lang.Math.max(this.Top(), _shape.Top());
			double minX = java.lang.Math.min(this.getX2(), _shape.getX2());
			double minY = java.lang.Math.min(this.getY2(), _shape.getY2());
			double width = (double)minX - maxX;
			double height = (double)minY - maxY;
			// No overlap in either direction gives 0. Otherwise the shared width is divided by
			// this shape's width: this shape spanning 0 to 100 and the other 50 to 200 give 0.5.
			if (width <= 0.0f || height <= 0.0f)
				return 0.0;
			double w = this.getX2() - this.Left();
			return width / w;
		}

		[LineNumberTable(391)]
		public virtual LayoutShape GetParent()
		{
			return parent;
		}

		[LineNumberTable(401)]
		public virtual bool IsStretchable()
		{
			return stretchable;
		}

		[LineNumberTable(436)]
		internal virtual EdgeGroup GetLeftEdge()
		{
			return leftEdge;
		}

		[LineNumberTable(new byte[] { 159, 31, 66, 104 })]
		internal virtual void SetLeftEdge(EdgeGroup _xLeft)
		{
			this.leftEdge = _xLeft;
		}

		[LineNumberTable(452)]
		internal virtual EdgeGroup GetRightEdge()
		{
			return rightEdge;
		}

		[LineNumberTable(new byte[] { 159, 27, 66, 104 })]
		internal virtual void SetRightEdge(EdgeGroup _xRight)
		{
			this.rightEdge = _xRight;
		}
	}
}
