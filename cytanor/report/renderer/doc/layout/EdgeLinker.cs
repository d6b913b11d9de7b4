/*
 * Lays out shapes along the horizontal axis. It registers each shape's absolute left edge, right
 * edge and any cell positions with coordinate groups, and it merges two groups when asked. A merge
 * moves shapes' x edges from one group to another through LayoutShape.ReplaceXEdge, which shifts
 * each shape's stored coordinates by the distance between the groups.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using cytanor.report;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.doc.layout
{
	[SourceFile("h.java")]
	public class EdgeLinker : ShapeLayoutBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 98, 107
		})]
		public EdgeLinker(LayoutShape firstChild, cytanor.report.renderer.doc.LayoutMode r)
			: base(firstChild, r)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 98, 105,
			177,  105, 195, 112,
			109,  107, 135,
			131
		})]
		internal virtual EdgeGroup MoveShapes(EdgeGroup _oldCoordinate, EdgeGroup _newCoordinate)
		{
			if (!_oldCoordinate.IsMovable())
				throw new IllegalArgumentException(
					"ShapePosition must be movable!"
				);
			
			if (_oldCoordinate.isEmpty())
				return _newCoordinate;
			
			java.util.Iterator shapeIterator =
				_oldCoordinate.iterator();
			while (true)
			{
				if (!shapeIterator.hasNext())
				{
					break;
				}

				LayoutShape shape = (LayoutShape)shapeIterator.next();
				// ReplaceXEdge already adds the shape to the new group; only when it reports a
				// change is the shape dropped from the old one, so a refused move leaves it
				// registered at the old position.
				if (shape.ReplaceXEdge(_oldCoordinate, _newCoordinate))
				{
					shapeIterator.remove();
				}
			}

			return _newCoordinate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 162, 99,
			104, 105, 104, 136,
			104, 105, 104, 136,
			105, 101, 107, 110,
			9, 233, 69
		})]
		internal override void PlaceShape(LayoutShape _shape)
		{
			int left = _shape.GetAbsoluteLeft();
			EdgeGroup leftGroup = this.GetCoordinate(left);
			leftGroup.Add(_shape);
			_shape.SetLeftEdge(leftGroup);

			int right = _shape.GetAbsoluteRight();
			EdgeGroup rightGroup = this.GetCoordinate(right);
			rightGroup.Add(_shape);
			_shape.SetRightEdge(rightGroup);

			// Cell positions only register the shape in their groups; the shape itself stores no
			// reference to them.
			int[] cellPositions = _shape.GetCellPositions();
			if (cellPositions != null)
			{
				for (int i = 0; i < cellPositions.Length; i++)
				{
					EdgeGroup cellGroup = this.GetCoordinate(cellPositions[i]);
					cellGroup.Add(_shape);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 130, 145,
			99, 137, 108, 137,
			204, 105, 101, 131,
			136, 106, 106
		})]
		internal override EdgeGroup Combine(EdgeGroup _band1, EdgeGroup _band2)
		{
			// Two fixed groups cannot merge. If one is fixed, the movable one is pulled onto it,
			// so fixed coordinates never change.
			if (!_band1.IsMovable() && !_band2.IsMovable())
				return null;
			if (!_band1.IsMovable())
				return MoveShapes(_band2, _band1);
			if (!_band2.IsMovable())
				return MoveShapes(_band1, _band2);

			// When both are movable they meet halfway: groups at 10 and 15 merge into a new group
			// at 12. A negative midpoint cancels the merge.
			int relPos = _band1.GetMidpoint(_band2);
			if (relPos < 0)
			{
				return null;
			}

			EdgeGroup average = new EdgeGroup(relPos);
			
			// MoveShapes returns its target, so the second call also moves _band2's shapes onto
			// the midpoint group, which is returned.
			EdgeGroup _band2_ = this.MoveShapes(_band1, average);
			return this.MoveShapes(_band2, _band2_);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(113)]
		internal override bool CanJoin(
			[DynamicAnnotation(
				new object[]
				{
					64,
					"Ljavax/annotation/Nonnull;"
				}
			)] EdgeGroup _band1,
			[DynamicAnnotation(
				new object[]
				{
					64,
					"Ljavax/annotation/Nonnull;"
				}
			)] EdgeGroup _band2
		)
		{
			return _band1.AnyShapeHasXEdge(_band2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(121)]
		internal override int GetLength(
			[DynamicAnnotation(
				new object[]
				{
					64,
					"Ljavax/annotation/Nonnull;"
				}
			)] EdgeGroup _shapePosition
		)
		{
			return _shapePosition.GetMinWidth();
		}
	}
}
