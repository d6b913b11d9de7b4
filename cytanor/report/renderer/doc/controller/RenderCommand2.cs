/*
 * Abstract base for serializable commands that a text layout writer visits. GetPageInfo returns
 * HtmlLayout for every subclass. Serialization writes and reads the object's fields through the
 * ikvm.internal.Serialization helpers.
 */
using System;
using System.Security;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using System.Runtime.Serialization;
namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	public abstract class RenderCommand2 : Object, IRenderedPageInfo, java.io.Serializable.__Interface, ISerializable
	{
		internal RenderCommand2()
		{
		}
		/// <summary>
		/// Each subclass writes its own output to the given writer.
		/// </summary>
		internal abstract void Visit(ITextLayoutWriter p);
		public LayoutType GetPageInfo()
		{
			return LayoutType.HtmlLayout;
		}
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		protected RenderCommand2(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
		/// <summary>
		/// The explicit interface method forwards to the protected virtual one, so subclasses can
		/// change serialization by overriding it.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
	}
}
