/*
 * Supplies the vertical rules for the base class's coordinate map. PlaceShape registers each shape
 * in the edge groups at its top, at its bottom and at each cell position, and Combine folds two
 * neighbouring groups into one. A fixed group absorbs a movable one, while two movable groups both
 * move into a new group at their midpoint. RemoveOverlapping does the moving shape by shape, and
 * CanJoin and GetLength feed the base class's merge test.
 */
namespace cytanor.report.renderer.doc.layout
{

    public class ShapeLayout : global::cytanor.report.renderer.doc.layout.ShapeLayoutBase
    {

        /// <summary>
        /// Moves shapes out of movable and onto target, keeping only those for which ReplaceYEdge
        /// reports success. Shapes it refuses stay in movable, so movable can be non-empty
        /// afterwards and TryMerge then keeps it in the map. Always returns target, which lets
        /// Combine chain two calls.
        /// </summary>
        internal virtual global::cytanor.report.renderer.doc.layout.EdgeGroup RemoveOverlapping(global::cytanor.report.renderer.doc.layout.EdgeGroup movable, global::cytanor.report.renderer.doc.layout.EdgeGroup target)
        {
            // A fixed group must never lose its shapes, so calling this with one is an error
            // rather than a no-op.
            if (!movable.IsMovable())
            {
                throw new global::java.lang.IllegalArgumentException("ShapePosition must be movable!");
            }
            if (movable.isEmpty())
            {
                return target;
            }
            global::java.util.Iterator iterator = movable.iterator();
            while (iterator.hasNext())
            {
                global::cytanor.report.renderer.doc.layout.LayoutShape shape = (global::cytanor.report.renderer.doc.layout.LayoutShape) iterator.next();
                // The iterator's own remove is used because removing through the group while
                // iterating it would break the loop.
                if (shape.ReplaceYEdge(movable, target))
                {
                    iterator.remove();
                }
            }
            return target;
        }

        public ShapeLayout(global::cytanor.report.renderer.doc.layout.LayoutShape shape, global::cytanor.report.renderer.doc.LayoutMode mode) : base(shape, mode)
        {
        }

        internal override void PlaceShape(global::cytanor.report.renderer.doc.layout.LayoutShape shape)
        {
            // A shape with zero height has first equal to last, so one group serves as both its
            // top and bottom edge.
            int first = shape.GetAbsoluteTop();
            global::cytanor.report.renderer.doc.layout.EdgeGroup group = this.GetCoordinate(first);
            group.Add(shape);
            shape.SetTopEdge(group);
            int last = shape.GetAbsoluteBottom();
            if (first != last)
            {
                group = this.GetCoordinate(last);
                group.Add(shape);
            }
            // Set outside the if, so a flat shape gets the top group here as well.
            shape.SetBottomEdge(group);
            // Cell positions are optional; each one adds the shape to a further group without
            // changing its top or bottom edge.
            int[] positions = shape.GetCellPositions();
            if (positions != null)
            {
                for (int index = 0; index < positions.Length; index++)
                {
                    global::cytanor.report.renderer.doc.layout.EdgeGroup cell = this.GetCoordinate(positions[index]);
                    cell.Add(shape);
                }
            }
        }

        internal override global::cytanor.report.renderer.doc.layout.EdgeGroup Combine(global::cytanor.report.renderer.doc.layout.EdgeGroup first, global::cytanor.report.renderer.doc.layout.EdgeGroup second)
        {
            // Two fixed groups can't move, so null tells TryMerge that nothing was merged.
            if (!first.IsMovable() && !second.IsMovable())
            {
                return null;
            }
            if (!first.IsMovable())
            {
                return this.RemoveOverlapping(second, first);
            }
            if (!second.IsMovable())
            {
                return this.RemoveOverlapping(first, second);
            }
            // A negative midpoint is treated as no valid meeting point, and the merge is refused.
            int position = first.GetMidpoint(second);
            if (position < 0)
            {
                return null;
            }
            global::cytanor.report.renderer.doc.layout.EdgeGroup combined = new global::cytanor.report.renderer.doc.layout.EdgeGroup(position);
            // The first call always returns combined, so both groups feed the same new group. With
            // movable groups at 100 and 110 and a midpoint of 105, the shapes end up in a group at
            // 105.
            global::cytanor.report.renderer.doc.layout.EdgeGroup result = this.RemoveOverlapping(first, combined);
            return this.RemoveOverlapping(second, result);
        }

        internal override bool CanJoin(global::cytanor.report.renderer.doc.layout.EdgeGroup first, global::cytanor.report.renderer.doc.layout.EdgeGroup second)
        {
            // A true result makes IsMergeable refuse the pair.
            return first.AnyShapeHasYEdge(second);
        }

        internal override int GetLength(global::cytanor.report.renderer.doc.layout.EdgeGroup group)
        {
            // The smaller of two groups' lengths sets the scale for IsMergeable's distance ratio.
            return group.GetMinHeight();
        }

    }

}
