/*
 * Holds a box's position, size, four margins and visibility, all set once in the constructor, plus
 * one string that can be set later. Equality compares every geometric field and the visibility
 * flag. The hash mixes only x, width and height, so two equal boxes always hash alike. The string
 * takes part in neither.
 */
namespace cytanor.report.renderer.html;

public class CellBox : java.lang.Object
	{
		private int x;

		private int width;

		private int height;

		private int marginTop;

		private int marginRight;

		private int marginBottom;

		private int marginLeft;

		private int y;

		private bool visible;

		/// <summary>
		/// Holds the hash that hashCode computes on first use; zero means it has not been computed
		/// yet.
		/// </summary>
		private int cachedhashCode;

		/// <summary>
		/// This is the only field that can change after construction. GetText reads it and SetText
		/// writes it, and it stays null until SetText is called.
		/// </summary>
		private string imageData;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 129, 68, 105, 104, 104, 104, 105, 105,
			105, 105, 105, 104
		})]
		public CellBox(int x, int width, int height, int y, int marginTop, int marginRight, int marginBottom, int marginLeft, bool visible) : base()
		{
			this.x = x;
			this.width = width;
			this.height = height;
			this.y = y;
			this.marginTop = marginTop;
			this.marginRight = marginRight;
			this.marginBottom = marginBottom;
			this.marginLeft = marginLeft;
			this.visible = visible;
		}

		[IKVM.Attributes.LineNumberTable(159)]
		public virtual string GetText()
		{
			return this.imageData;
		}

		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 101, 162, 136
		})]
		public virtual void SetText(string str)
		{
			this.imageData = str;
		}

		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 129, 162, 101, 163, 105, 131, 136
		})]
		public override bool equals(object obj)
		{
			bool flag = obj == this;
			bool result;
			if (flag)
			{
				result = true;
			}
			else
			{
				// The is test also accepts subclasses, so a subclass instance with the same nine
				// layout fields compares equal.
				bool flag2 = !(obj is cytanor.report.renderer.html.CellBox);
				if (flag2)
				{
					result = false;
				}
				else
				{
					cytanor.report.renderer.html.CellBox other = (cytanor.report.renderer.html.CellBox)obj;
					result = this.x == other.x && this.width == other.width && this.height == other.height && this.y == other.y && this.marginTop == other.marginTop && this.marginRight == other.marginRight && this.marginBottom == other.marginBottom && this.marginLeft == other.marginLeft && this.visible == other.visible;
				}
			}
			return result;
		}

		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 122, 66, 137, 104, 109, 109, 138
		})]
		public override int hashCode()
		{
			// The result is cached, which holds only because x, width and height never change
			// after construction. For example, with x=1, width=2 and height=3, 31*1+2 gives 33,
			// then 31*33+3 gives 1026, and adding one gives 1027. The added one keeps most results
			// away from zero, the value that means not computed. A sum of exactly -1 yields 0,
			// which is then recomputed on every call.
			bool flag = this.cachedhashCode == 0;
			if (flag)
			{
				int num = this.x;
				int num2 = 31 * num + this.width;
				int num3 = 31 * num2 + this.height;
				this.cachedhashCode = num3 + 1;
			}
			return this.cachedhashCode;
		}

		[IKVM.Attributes.LineNumberTable(95)]
		public virtual int GetX()
		{
			return this.x;
		}

		[IKVM.Attributes.LineNumberTable(103)]
		public virtual int getWidth()
		{
			return this.width;
		}

		[IKVM.Attributes.LineNumberTable(111)]
		public virtual int getHeight()
		{
			return this.height;
		}

		[IKVM.Attributes.LineNumberTable(119)]
		public virtual int GetY()
		{
			return this.y;
		}

		[IKVM.Attributes.LineNumberTable(127)]
		public virtual int GetMarginTop()
		{
			return this.marginTop;
		}

		[IKVM.Attributes.LineNumberTable(135)]
		public virtual int GetMarginRight()
		{
			return this.marginRight;
		}

		[IKVM.Attributes.LineNumberTable(143)]
		public virtual int GetMarginBottom()
		{
			return this.marginBottom;
		}

		[IKVM.Attributes.LineNumberTable(151)]
		public virtual int GetMarginLeft()
		{
			return this.marginLeft;
		}

		[IKVM.Attributes.LineNumberTable(176)]
		public virtual bool IsVisible()
		{
			return this.visible;
		}
}
