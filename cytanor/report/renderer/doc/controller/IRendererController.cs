using java.lang;
using java.util;

namespace cytanor.report.renderer.doc.controller
{
	/// <summary>Plays a page's command list on a format's surfaces.</summary>
	public interface IRendererController
	{
		void Register(List operations);
		bool HasPendingChanges();
		bool Supports(Class type);
	}
}
