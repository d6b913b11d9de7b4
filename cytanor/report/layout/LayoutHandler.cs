/*
 * Abstract rendering callbacks: subclasses must implement Render, RenderNamed, RenderField and
 * isFinished, while OnBegin and OnEnd are hooks that do nothing by default.
 */
namespace cytanor.report.layout
{
	public abstract class LayoutHandler : java.lang.Object
	{
		public LayoutHandler()
		{
		}

		public abstract void Render(TextLayoutEngine p0, ITextLayoutProvider p1);

		public abstract void RenderNamed(TextLayoutEngine p0, ITextLayoutProvider p1, string name);

		public abstract void RenderField(string p0, string p1, int p2, int p3, int p4, int p5);

		public abstract bool isFinished();

		public virtual void OnBegin()
		{
		}

		public virtual void OnEnd()
		{
		}
	}
}
