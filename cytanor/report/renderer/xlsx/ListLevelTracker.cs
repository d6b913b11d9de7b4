/*
 * Tracks up to nine levels of one list on one page. For each level it records whether a start was
 * set, that start, and the bullet x position. Callers pass 1-based levels 1 to 9, stored at index
 * level-1. Unset starts and positions hold -1. Bullet positions map x offsets to levels: the first
 * position seen fills the next free level.
 */
using java.lang;

namespace cytanor.report.renderer.xlsx
{
	internal class ListLevelTracker : Object
	{
		public virtual int GetLastLevel()
		{
			// Returns the highest level with a recorded start, 1-based, or -1 when none has been
			// recorded.
			int result = -1;
			for (int i = this.levelUsed.Length - 1; i >= 0; i += -1)
			{
				if (this.levelUsed[i])
				{
					result = i + 1;
					break;
				}
			}
			if (result == -1 && BaseUtils.isWarning())
			{
				BaseUtils.warning("last list level = -1");
			}
			return result;
		}

		internal virtual void SetLevelStart(int start, int level)
		{
			// The first start recorded for a level wins; later calls are ignored.
			if (this.levelUsed[level - 1])
			{
				return;
			}
			this.levelStart[level - 1] = start;
			this.levelUsed[level - 1] = true;
		}

		internal virtual void SetBulletPosition(int x, int level)
		{
			if (x < 0)
			{
				if (BaseUtils.isWarning())
				{
					BaseUtils.warning(new StringBuilder().append("bullet position x = ").append(x).toString());
				}
				x = 0;
			}
			if (this.bulletPositions[level - 1] == -1)
			{
				this.bulletPositions[level - 1] = x;
				return;
			}
			// A different x for a level already placed is only warned about; the first position is
			// kept.
			if (this.bulletPositions[level - 1] != x && BaseUtils.isWarning())
			{
				BaseUtils.warning(new StringBuilder().append("bullet position x = ").append(x).append(" <> ").append(this.bulletPositions[level - 1])
					.toString());
			}
		}

		protected internal virtual void SetBulleted(bool bulleted)
		{
			this.bulleted = bulleted;
		}

		public virtual int getPage()
		{
			return this.page;
		}

		internal virtual int FindLevelForPosition(int x)
		{
			int result = -1;
			// Scans levels in order, and the first unset slot met is claimed for x. With level 1
			// at 10 and level 2 at 30, x=50 claims level 3 and returns 3. The result is -1 only
			// when all nine slots hold other positions.
			for (int i = 0; i < this.bulletPositions.Length; i++)
			{
				if (this.bulletPositions[i] == -1)
				{
					this.bulletPositions[i] = x;
				}
				if (this.bulletPositions[i] == x)
				{
					result = i + 1;
					break;
				}
			}
			if (result == -1 && BaseUtils.isWarning())
			{
				BaseUtils.warning(new StringBuilder().append("list level = -1 for bullet position x = ").append(x).toString());
			}
			return result;
		}

		internal ListLevelTracker(int listId, int page)
		{
			this.bulleted = false;
			this.listId = listId;
			this.page = page;
			this.levelUsed = new bool[9];
			this.levelStart = new int[9];
			this.bulletPositions = new int[9];
			for (int i = 0; i < 9; i++)
			{
				this.levelUsed[i] = false;
				this.levelStart[i] = -1;
				this.bulletPositions[i] = -1;
			}
			this.bulleted = false;
		}

		public virtual int GetListId()
		{
			return this.listId;
		}

		public virtual bool IsBulleted()
		{
			return this.bulleted;
		}

		private bool[] levelUsed;

		private int[] levelStart;

		private int[] bulletPositions;

		private int listId;

		private int page;

		private bool bulleted;
	}
}
