/*
 * Bookmark command built from a group node. It captures the bookmark's level, name, instance
 * offset and URL parameters, then passes them to the painter's AddBookmark on execution.
 */
using System;
using cytanor.report;
using cytanor.report.renderer.doc;
using java.lang;
using cytanor.report.renderer.doc.controller;
using System.Runtime.Serialization;
namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	internal class NamedInstanceCommand : RenderCommand
	{
		private int level;
		private int instance;
		private string name;
		private string urlParams;

		internal NamedInstanceCommand(GroupNode2 group)
		{
			// The bookmark level is the group's level plus its kind value.
			level = group.GetLevel() + group.GetKind();
			name = group.getName();
			instance = group.GetOffset();
			urlParams = group.GetUrlParams();
			// Non-empty parameters get the instance number in front. Example: offset 3 and "&a=1"
			// give "instance=3&a=1". Empty parameters stay empty.
			if (urlParams.Length != 0)
			{
				urlParams = "instance=" + instance + urlParams;
			}
		}
		internal virtual int GetInstance()
		{
			return instance;
		}
		internal override void Execute(IDocumentPainter painter)
		{
			painter.AddBookmark(level, name, urlParams);
		}
		protected NamedInstanceCommand(SerializationInfo info, StreamingContext context)
		  : base(info, context)
		{
		}
	}
}
