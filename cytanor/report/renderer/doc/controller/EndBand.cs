/*
 * A single shared command, created in the static constructor, that closes the painter's current
 * table when executed; Instance and Shared return the same object.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	public class EndBand : RenderCommand
	{
		internal static EndBand Shared;

		public static EndBand Instance
		{
			get
			{
				return Shared;
			}
		}

		private EndBand()
		{
		}

		internal override void Execute(IDocumentPainter painter)
		{
			painter.EndTable();
		}

		public override string toString()
		{
			return "EndBand";
		}

		static EndBand()
		{
			Shared = new EndBand();
		}

		protected EndBand(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
