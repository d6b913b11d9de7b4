/*
 * Token reader that handles one extra token, 121, by reading a boolean into a flag the viewer can
 * query; every other token goes to the base reader.
 */
using IKVM.Attributes;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public class PageLimitReader : TokenReader
	{
		[LineNumberTable(6)]
		public PageLimitReader() : base()
		{
		}

		[LineNumberTable(28)]
		internal virtual bool isPageLimitExceeded()
		{
			return this.pageLimitExceeded;
		}

		[LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			102,
			109,
			131
		})]
		protected internal override bool load(int token)
		{
			// The flag stays false until such a token is read, and a later one overwrites it.
			if (token == 121)
			{
				this.pageLimitExceeded = this.readBoolean();
				return true;
			}
			return base.load(token);
		}

		private bool pageLimitExceeded;
	}
}
