/*
 * Holds a BulletChunk with the x and y position it is placed at and an order number; all four are
 * set once in the constructor and only read afterwards.
 */
namespace cytanor.report.layout
{
	public class PlacedElement : java.lang.Object
	{
		public PlacedElement(BulletChunk field, int x, int y, int order)
		{
			this.block = field;
			this.x = x;
			this.y = y;
			this.order = order;
		}

		public virtual int getX()
		{
			return this.x;
		}

		public virtual int getY()
		{
			return this.y;
		}

		public virtual BulletChunk GetBlock()
		{
			return this.block;
		}

		public virtual int GetOrder()
		{
			return this.order;
		}

		private BulletChunk block;

		private int x;

		private int y;

		private int order;
	}
}
