/*
 * A shared item built in the static constructor whose Emit tells the document session to end the
 * document, without involving any layout surface.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	internal class EndDocument : RenderItem
	{
		internal static EndDocument Instance;

		private EndDocument()
		{
		}

		internal override void Emit(IDocumentSession session)
		{
			session.endDocument();
		}

		static EndDocument()
		{
			Instance = new EndDocument();
		}

		protected EndDocument(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
