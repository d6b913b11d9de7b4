using System;
using System.Runtime.CompilerServices;

using log = cytanor.lib.log;
using ils = cytanor.lib.swing;
using ilse = cytanor.lib.swing.@event;
using j = java.lang;
using rs = java.io;
using rsc = System.Runtime.CompilerServices;
using api = cytanor.lib.swing.api;

using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.lib.swing.@event
{
	/// <summary>
	/// A ValidationEvent is object that contains all information about the current validation state for all listeners
	/// of an editor (marked as ValidatingEditor ). You get the following information for the ValidationEvent:
	/// <ul>
	/// <li> if something is wrong isValid() returns false. </li>
	/// <li> if something is wrong getMessage gives you a message describing what was wrong, otherwise it
	///	is null. </li>
	/// </ul>
	/// </summary>
	/// <seealso cref="cytanor.lib.swing.event.ValidatingMediator"></seealso>
	/// <seealso cref="cytanor.lib.swing.api.ValidatingEditor"></seealso>
	[Serializable]
	[SourceFile("SourceFile")]
	public class ValidationEvent : java.util.EventObject
	{
		/// <summary>
		/// Null means the editor content is valid; both isValid and the mediator rely on this rule.
		/// </summary>
		private log.LogMessage message;

		/// <summary>
		/// Returns a new Event. If msgo is null it is assumed that the editor was valid. (seedata is not checked)
		/// </summary>
		/// <param name="editor"> The editor the event occured in </param>
		/// <param name="msg"> the cause the event occured if any </param>
		/// <returns> a new instance of ValidationEvent </returns>
		[LineNumberTable(new byte[]
		{ 
		  159, 125, 130, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ValidationEvent create(api.ValidatingEditor editor, log.LogMessage msg)
		{
			// The editor becomes the event source, so getValidatingEditor returns it; a null
			// editor is passed to the base constructor unchecked.
			ValidationEvent validationEvent = new ValidationEvent(editor);
			// The message is set after construction and never changed, so an event keeps the same
			// validity for its lifetime.
			validationEvent.message = msg;
			return validationEvent;
		}

		/// <summary>
		/// Get the message of the event. It describes what was wrong if a message is
		/// returned.
		/// </summary>
		/// <returns> a LogMessage with the information of the message. </returns>
		[LineNumberTable(39)]
		public virtual log.LogMessage getMessage()
		{
			return this.message;
		}

		/// <summary>
		/// Constructs a new instance of the event.
		/// </summary>
		/// <param name="editor"> The editor the event occured in. </param>
		[LineNumberTable(new byte[]
		{ 
		  159, 135, 130, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ValidationEvent(api.ValidatingEditor editor)
			: base(editor)
		{
		}

		/// <summary>
		/// Gets whether there was a problem with the editor or not.
		/// </summary>
		/// <returns> true if editor had no problem, false otherwise. </returns>
		[LineNumberTable(48)]
		public virtual bool isValid()
		{
			// Validity is derived from the message rather than stored, so it cannot disagree with
			// getMessage.
			return this.message == null;
		}

		/// <summary>
		/// Gets the editor the event occured in.
		/// </summary>
		/// <returns> The editor. </returns>
		[LineNumberTable(57)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual api.ValidatingEditor getValidatingEditor()
		{
			// The cast holds only because create is the only public way in and always passes a
			// ValidatingEditor as the source.
			return (api.ValidatingEditor)getSource();
		}

		/// <summary>
		/// Serializing constructor.
		/// </summary>
		[HideFromJava]
		protected ValidationEvent(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
