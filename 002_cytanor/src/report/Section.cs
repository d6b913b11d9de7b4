namespace cytanor.report
{
	public class Section : Region
	{
		internal Section(int type, ReportRendererBase renderer) : base(type, renderer)
		{
		}
	}
}
