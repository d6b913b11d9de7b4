using cytanor.lib.list;

namespace cytanor.report
{
	/// <summary>
	/// The column edges of a sheet layout (XLS export): x positions in twips, kept in ascending
	/// order. A new edge within the tolerance of an existing one snaps onto it, so elements that
	/// nearly line up share a column; the callers keep the snapped position and look its column up
	/// with IndexOf.
	/// </summary>
	[System.Serializable]
	public class SpanTracker : java.lang.Object, java.io.Serializable.__Interface
	{
		private readonly IntList positions = new IntList();

		/// <summary>
		/// The edge at position: an existing edge at most tolerance away (the nearest), else
		/// position itself, added in order.
		/// </summary>
		public virtual int AddPosition(int position, int tolerance)
		{
			int nearest = FindNearest(position, tolerance, 0, -1);
			if (nearest >= 0)
			{
				return positions.elementAt(nearest);
			}
			return Insert(position);
		}

		/// <summary>
		/// Like AddPosition, but never snaps onto an edge within nearTolerance of near (0: not onto
		/// near itself), so an element's edge does not merge with the edge it has to stay apart from.
		/// </summary>
		public virtual int AddPositionNear(int position, int near, int nearTolerance, int tolerance)
		{
			int nearest = FindNearest(position, tolerance, near, nearTolerance);
			if (nearest >= 0)
			{
				return positions.elementAt(nearest);
			}
			return Insert(position);
		}

		/// <summary>Adds an edge at the end (the callers add edges right of all others).</summary>
		public virtual void AppendPosition(int position)
		{
			positions.addElement(position);
		}

		public virtual int GetPosition(int index)
		{
			return positions.elementAt(index);
		}

		/// <summary>The column of an edge at exactly this position, -1 when there is none.</summary>
		public virtual int IndexOf(int position)
		{
			return positions.indexOf(position);
		}

		/// <summary>The last edge at or left of position, -1 when every edge lies right of it.</summary>
		public virtual int IndexAtOrBefore(int position)
		{
			int result = -1;
			for (int i = 0; i < positions.size(); i++)
			{
				if (positions.elementAt(i) <= position)
				{
					result = i;
				}
			}
			return result;
		}

		public virtual int size()
		{
			return positions.size();
		}

		/// <summary>The index of the edge nearest position within tolerance, leaving out edges within excludeTolerance of exclude (none left out when excludeTolerance is negative); -1 for none.</summary>
		private int FindNearest(int position, int tolerance, int exclude, int excludeTolerance)
		{
			int best = -1;
			int bestDistance = int.MaxValue;
			for (int i = 0; i < positions.size(); i++)
			{
				int edge = positions.elementAt(i);
				int distance = System.Math.Abs(edge - position);
				if (distance > tolerance || distance >= bestDistance)
				{
					continue;
				}
				if (excludeTolerance >= 0 && System.Math.Abs(edge - exclude) <= excludeTolerance)
				{
					continue;
				}
				best = i;
				bestDistance = distance;
			}
			return best;
		}

		private int Insert(int position)
		{
			int index = 0;
			while (index < positions.size() && positions.elementAt(index) < position)
			{
				index++;
			}
			positions.insertElementAt(position, index);
			return position;
		}
	}
}
