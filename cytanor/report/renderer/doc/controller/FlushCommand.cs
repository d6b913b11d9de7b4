/*
 * Serializable command that tells a table renderer to flush its current block when executed.
 */
using System;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using System.Runtime.Serialization;
namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	public class FlushCommand : RenderCommandBase
	{
		public FlushCommand()
		{
		}
		internal override void Execute(ITableRenderer renderer)
		{
			renderer.FlushBlock();
		}
		protected FlushCommand(SerializationInfo info, StreamingContext context)
		  : base(info, context)
		{
		}
	}
}
