/*
 * Bundles a view's rectangle with its BoxView and a fallback flag in one Rectangle. With a null
 * location, the coordinates stay at the zeroes of Rectangle's default constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.awt;

namespace cytanor.html.views
{
	[Serializable]
	public class ViewPositionInfo : Rectangle
	{
		private const long serialVersionUID = 1L;

		private BoxView view;

		/// <summary>
		/// Fixed at construction and only read through isFallback.
		/// </summary>
		private bool fallback;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureInitialized()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 161, 67, 105, 100, 109, 109, 109, 141,
			104, 104
		})]
		public ViewPositionInfo(Rectangle location, BoxView view, bool fallback)
		{
			// Copies the fields one by one, so later changes to location do not reach this object.
			if (location != null)
			{
				this.height = location.height;
				this.width = location.width;
				this.x = location.x;
				this.y = location.y;
			}
			this.fallback = fallback;
			this.view = view;
		}

		[LineNumberTable(52)]
		public virtual bool isFallback()
		{
			return this.fallback;
		}

		[LineNumberTable(43)]
		public virtual BoxView getView()
		{
			return this.view;
		}

		[HideFromJava]
		static ViewPositionInfo()
		{
			Rectangle.__clinit__();
		}

		[HideFromJava]
		protected ViewPositionInfo(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
