/*
 * A command whose Execute ends the painter's current cell; Instance holds a shared copy, but the
 * internal constructor lets further instances be made.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	internal class EndOfPage : RenderCommand
	{
		internal static EndOfPage Instance;

		internal EndOfPage()
		{
		}

		internal override void Execute(IDocumentPainter painter)
		{
			painter.EndCell();
		}

		static EndOfPage()
		{
			Instance = new EndOfPage();
		}

		protected EndOfPage(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
