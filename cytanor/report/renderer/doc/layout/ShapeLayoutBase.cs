/*
 * Keeps an ordered map from integer positions to edge groups for a tree of layout shapes and
 * decides when neighbouring groups should be merged. The constructor walks the tree depth first
 * and hands each shape to the subclass's PlaceShape, which fills the map through GetCoordinate.
 * GetFirstCoordinate and GetNextCoordinate step through the groups in ascending position order.
 * IsMergeable tests a group against its successor with a tolerance chosen by the layout mode, and
 * TryMerge asks the subclass's Combine for the merged group and updates the map to match. GetGaps
 * reports the distances between the positions that remain.
 */
namespace cytanor.report.renderer.doc.layout
{

    public abstract class ShapeLayoutBase : global::java.lang.Object
    {

        private readonly global::cytanor.report.renderer.doc.layout.LayoutShape shape;

        /// <summary>
        /// Keyed by boxed integer position. Being a TreeMap, it yields groups in ascending order,
        /// which GetNextCoordinate, GetFirstCoordinate and ComputeGaps rely on.
        /// </summary>
        private readonly global::java.util.NavigableMap coordinates;

        /// <summary>
        /// Largest distance-to-length ratio that IsMergeable still accepts.
        /// </summary>
        private readonly double tolerance;

        public virtual global::java.util.List GetCoordinateList()
        {
            // A copy in ascending position order, so changing the map afterwards doesn't change
            // the list.
            return new global::java.util.ArrayList(this.coordinates.values());
        }

        public virtual global::cytanor.report.renderer.doc.layout.EdgeGroup GetOrAddCoordinate(global::java.util.NavigableMap map, int position)
        {
            global::cytanor.report.renderer.doc.layout.EdgeGroup group = (global::cytanor.report.renderer.doc.layout.EdgeGroup) map.get(global::java.lang.Integer.valueOf(position));
            // Returns the existing group for a repeated position, so shapes sharing an edge end up
            // in one group.
            if (group == null)
            {
                group = new global::cytanor.report.renderer.doc.layout.EdgeGroup(position);
                map.put(global::java.lang.Integer.valueOf(position), group);
            }
            return group;
        }

        private void CollectShapes(global::cytanor.report.renderer.doc.layout.LayoutShape current)
        {
            if (current == null)
            {
                return;
            }
            // Pre-order: a parent is placed before its children.
            this.PlaceShape(current);
            global::java.util.List children = current.GetChildren();
            if (children != null)
            {
                global::java.util.Iterator iterator = children.iterator();
                while (iterator.hasNext())
                {
                    global::cytanor.report.renderer.doc.layout.LayoutShape child = (global::cytanor.report.renderer.doc.layout.LayoutShape) iterator.next();
                    this.CollectShapes(child);
                }
            }
        }

        internal abstract bool CanJoin(global::cytanor.report.renderer.doc.layout.EdgeGroup first, global::cytanor.report.renderer.doc.layout.EdgeGroup second);

        internal abstract void PlaceShape(global::cytanor.report.renderer.doc.layout.LayoutShape shape);

        internal abstract global::cytanor.report.renderer.doc.layout.EdgeGroup Combine(global::cytanor.report.renderer.doc.layout.EdgeGroup first, global::cytanor.report.renderer.doc.layout.EdgeGroup second);

        public virtual global::cytanor.report.renderer.doc.layout.EdgeGroup GetNextCoordinate(global::cytanor.report.renderer.doc.layout.EdgeGroup group)
        {
            if (group == null)
            {
                return null;
            }
            global::java.util.Map.Entry entry = this.coordinates.higherEntry(global::java.lang.Integer.valueOf(group.GetPosition()));
            if (entry != null)
            {
                return (global::cytanor.report.renderer.doc.layout.EdgeGroup) entry.getValue();
            }
            return null;
        }

        internal abstract int GetLength(global::cytanor.report.renderer.doc.layout.EdgeGroup group);

        internal static int[] ComputeGaps(global::java.util.List list)
        {
            // A list of n groups yields n - 1 gaps, so an empty list would need a negative array
            // size; GetGaps screens that case out. With positions 0, 120 and 300 the result is
            // [120, 180].
            int[] gaps = new int[list.size() - 1];
            for (int index = 0; index < gaps.Length; index++)
            {
                global::cytanor.report.renderer.doc.layout.EdgeGroup next = (global::cytanor.report.renderer.doc.layout.EdgeGroup) list.get(index + 1);
                global::cytanor.report.renderer.doc.layout.EdgeGroup current = (global::cytanor.report.renderer.doc.layout.EdgeGroup) list.get(index);
                gaps[index] = next.GetPosition() - current.GetPosition();
            }
            return gaps;
        }

        public ShapeLayoutBase(global::cytanor.report.renderer.doc.layout.LayoutShape shape, global::cytanor.report.renderer.doc.LayoutMode mode)
        {
            // Must be created before CollectShapes, because PlaceShape reaches the map through
            // GetCoordinate.
            this.coordinates = new global::java.util.TreeMap();
            this.shape = shape;
            // PlaceShape is virtual and runs here before any derived constructor body, so it must
            // not depend on state a subclass sets there. The tolerance is not assigned yet either.
            this.CollectShapes(shape);
            // SingleCellValue gets the looser tolerance, so more nearby edges qualify for merging.
            if (mode == global::cytanor.report.renderer.doc.LayoutMode.SingleCellValue)
            {
                this.tolerance = 0.15;
            }
            else
            {
                this.tolerance = 0.05;
            }
        }

        public virtual int[] GetGaps()
        {
            global::java.util.List list = this.GetCoordinateList();
            // Returns null rather than an empty array when there are no groups, and a single group
            // gives an empty array.
            if (list == null || list.isEmpty())
            {
                return null;
            }
            return global::cytanor.report.renderer.doc.layout.ShapeLayoutBase.ComputeGaps(list);
        }

        public virtual void Dump(global::java.io.PrintStream output)
        {
            this.shape.Dump(output, 0);
        }

        public virtual global::cytanor.report.renderer.doc.layout.EdgeGroup GetCoordinate(int position)
        {
            return this.GetOrAddCoordinate(this.coordinates, position);
        }

        internal virtual int GetCoordinateCount()
        {
            if (this.coordinates != null)
            {
                return this.coordinates.size();
            }
            return 0;
        }

        public virtual global::cytanor.report.renderer.doc.layout.EdgeGroup GetFirstCoordinate()
        {
            global::java.util.Map.Entry entry = this.coordinates.firstEntry();
            if (entry != null)
            {
                return (global::cytanor.report.renderer.doc.layout.EdgeGroup) entry.getValue();
            }
            return null;
        }

        internal virtual bool IsMergeable(global::cytanor.report.renderer.doc.layout.EdgeGroup group)
        {
            global::cytanor.report.renderer.doc.layout.EdgeGroup next = this.GetNextCoordinate(group);
            // Pairs that CanJoin reports are never merged, however close they are.
            if (next == null || this.CanJoin(group, next))
            {
                return false;
            }
            double distance = global::java.lang.Math.abs(next.GetPosition() - group.GetPosition());
            int length = global::java.lang.Math.min(this.GetLength(group), this.GetLength(next));
            // The 500 added to the smaller length keeps short groups from making the ratio large.
            // With groups at 1000 and 1060 and lengths 200 and 700, the ratio is 60 / 700, about
            // 0.086, so the pair merges under 0.15 but not under 0.05.
            length += 500;
            // The distance is a double, so this division is not truncated to an integer.
            return distance / length < this.tolerance;
        }

        internal virtual bool TryMerge(global::cytanor.report.renderer.doc.layout.EdgeGroup group)
        {
            global::cytanor.report.renderer.doc.layout.EdgeGroup next = this.GetNextCoordinate(group);
            if (next == null)
            {
                return false;
            }
            global::cytanor.report.renderer.doc.layout.EdgeGroup combined = this.Combine(group, next);
            if (combined != null)
            {
                // Emptied groups are removed before the put, because the combined group may share
                // a key with one of them. Removing afterwards would delete the combined group
                // itself.
                if (group.isEmpty())
                {
                    this.coordinates.remove(global::java.lang.Integer.valueOf(group.GetPosition()));
                }
                if (next.isEmpty())
                {
                    this.coordinates.remove(global::java.lang.Integer.valueOf(next.GetPosition()));
                }
                // When Combine returned one of the two groups, this puts it back under the key it
                // already had.
                this.coordinates.put(global::java.lang.Integer.valueOf(combined.GetPosition()), combined);
                return true;
            }
            return false;
        }

        internal virtual bool RemoveIfEmpty(global::cytanor.report.renderer.doc.layout.EdgeGroup group)
        {
            // A group that still holds shapes stays in the map.
            if (group.isEmpty())
            {
                this.coordinates.remove(global::java.lang.Integer.valueOf(group.GetPosition()));
                return true;
            }
            return false;
        }

        public virtual global::cytanor.report.renderer.doc.layout.LayoutShape GetShapePosition()
        {
            return this.shape;
        }

    }

}
