/*
 * Collects layout shapes whose edges sit at one integer coordinate, so that moving the group moves
 * every edge registered with it. Equality, hash code and ordering use only the position, so two
 * separate groups at the same coordinate count as the same edge when shapes compare their stored
 * edges. The group also reports whether all its shapes may move, the smallest positive width or
 * height among them, and whether any of them has another group as an edge. EdgeLinker uses these
 * answers to decide whether and where two groups merge.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using Object = java.lang.Object;

namespace cytanor.report.renderer.doc.layout
{
	[Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/solrivik/report/renderer/doc/layout/k;>;")]
	[SourceFile("d.java")]
	[Implements(new string[] { "java.lang.Comparable" })]
	public class EdgeGroup : Object, java.lang.Comparable
	{
		// Never null after construction; Add does not check for duplicates, so a shape registered
		// for two of its edges here appears twice.
		[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/doc/layout/d;>;")]
		private List shapes;

		// Fixed at construction; EdgeLinker.Combine merges into a new group instead of changing
		// this value.
		private readonly int position;

		[LineNumberTable(new byte[]
		{
			159, 137, 66, 233, 57, 236, 72, 104
		})]
		public EdgeGroup(int _coord)
		{
			this.shapes = new ArrayList();
			this.position = _coord;
		}

		[LineNumberTable(183)]
		internal virtual int GetPosition()
		{
			return this.position;
		}

		[LineNumberTable(250)]
		public virtual bool isEmpty()
		{
			return this.shapes.isEmpty();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 101, 162, 105,
			131, 127, 2, 105,
			131, 99
		})]
		public virtual bool IsMovable()
		{
			Iterator shapeIterator;
			// An empty group counts as movable.
			if (this.shapes != null)
			{
				shapeIterator = this.shapes.iterator();
				while (true)
				{
					if (!shapeIterator.hasNext())
					{
						break;
					}
					LayoutShape shape = (LayoutShape)shapeIterator.next();
					if (!shape.IsMovable())
					{
						return false;
					}
				}
			}

			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 66, 103,
			127, 2, 104, 105,
			131, 99, 105, 131
		})]
		internal virtual int GetMinHeight()
		{
			// Starts at int.MaxValue so the first positive height replaces it; zero or negative
			// heights are ignored, so heights 0, 40 and 25 give 25.
			int head = int.MaxValue;
			Iterator shapeIterator = this.shapes.iterator();
			while (true)
			{
				if (!shapeIterator.hasNext())
				{
					break;
				}
				LayoutShape shape = (LayoutShape)shapeIterator.next();
				int y = shape.GetPreferredHeight();
				if (y > 0 && y < head)
				{
					head = y;
				}
			}

			// When no height is positive, including an empty group, 0 is reported instead of the
			// sentinel.
			if (head == int.MaxValue)
			{
				head = 0;
			}

			return head;
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 130, 103,
			127, 2, 104, 105,
			131, 99, 105, 131
		})]
		internal virtual int GetMinWidth()
		{
			// Same scan as GetMinHeight, applied to widths: widths 30, 0 and 12 give 12, and a
			// group with no positive width gives 0.
			int foot = int.MaxValue;
			Iterator shapeIterator = this.shapes.iterator();
			while (true)
			{
				if (!shapeIterator.hasNext())
				{
					break;
				}
				LayoutShape shape = (LayoutShape)shapeIterator.next();
				int x = shape.GetPreferredWidth();
				if (x > 0 && x < foot)
				{
					foot = x;
				}
			}

			if (foot == int.MaxValue)
			{
				foot = 0;
			}

			return foot;
		}

		[LineNumberTable(new byte[] { 159, 82, 130, 110 })]
		public virtual void Remove(LayoutShape _shape)
		{
			this.shapes.remove(_shape);
		}

		[LineNumberTable(new byte[] { 159, 84, 130, 110 })]
		public virtual void Add(LayoutShape _shape)
		{
			this.shapes.add(_shape);
		}

		[SignatureAttribute("()Ljava/util/Iterator<Lcom/solrivik/report/renderer/doc/layout/d;>;")]
		[LineNumberTable(258)]
		public virtual Iterator iterator()
		{
			return this.shapes.iterator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 117, 98, 127, 2, 106, 131, 99
		})]
		internal virtual bool AnyShapeHasYEdge(EdgeGroup _band)
		{
			Iterator shapeIterator = this.shapes.iterator();
			while (true)
			{
				if (!shapeIterator.hasNext())
				{
					break;
				}
				LayoutShape shape = (LayoutShape)shapeIterator.next();
				if (shape.HasYEdge(_band))
				{
					return true;
				}
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 162, 127,
			2, 106, 131, 99
		})]
		internal virtual bool AnyShapeHasXEdge(EdgeGroup _band)
		{
			Iterator shapeIterator = this.shapes.iterator();
			while (true)
			{
				if (!shapeIterator.hasNext())
				{
					break;
				}
				LayoutShape shape = (LayoutShape)shapeIterator.next();
				if (shape.HasXEdge(_band))
				{
					return true;
				}
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 93, 162, 101,
			131, 100, 131, 111,
			131, 104, 111, 131
		})]
		public override bool equals(object obj)
		{
			// Equality ignores the shape list: only the exact runtime type and the position
			// matter, matching hashCode.
			if (this == obj)
			{
				return true;
			}
			else if (obj == null)
			{
				return false;
			}
			else if (this.GetType() != obj.GetType())
			{
				return false;
			}
			else
			{
				EdgeGroup other = (EdgeGroup)obj;
				return this.position == other.position;
			}
		}

		[LineNumberTable(191)]
		public override int hashCode()
		{
			return this.position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 130, 213
		})]
		internal virtual int GetMidpoint(EdgeGroup _coord)
		{
			// The signed half distance is truncated toward zero, so the result lies between the
			// two positions: 10 and 15 give 12, and 15 and 10 give 13.
			float diff = _coord.GetPosition() - this.position;
			return this.position + ByteCodeHelper.f2i(diff / 2.0f);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(11)]
		public virtual int compareTo(object obj)
		{
			// The cast throws for any argument that is not an EdgeGroup.
			return this.ComparePosition((EdgeGroup)obj);
		}

		[LineNumberTable(new byte[]
		{
			159, 87, 66, 111,
			131, 111, 131
		})]
		public virtual int ComparePosition(EdgeGroup _coord)
		{
			// Compares instead of subtracting positions, so even int.MinValue against int.MaxValue
			// orders correctly.
			if (this.position < _coord.GetPosition())
			{
				return -1;
			}

			if (this.position > _coord.GetPosition())
			{
				return 1;
			}

			return 0;
		}

		// Routes the .NET IComparable contract to the same position order, so framework sorting
		// agrees with compareTo.
		int IComparable.CompareTo(object l) => compareTo(l);
	}
}
