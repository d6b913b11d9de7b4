/*
 * Subclasses decide in Accepts whether a TextLine passes; instances start disabled.
 */
namespace cytanor.report.layout
{
	public abstract class ChunkFilter : java.lang.Object
	{
		public abstract bool Accepts(TextLine line);

		public ChunkFilter()
		{
			this.isEnabled = false;
		}

		internal bool isEnabled;
	}
}
