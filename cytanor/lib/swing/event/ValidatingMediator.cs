using System;
using System.Runtime.CompilerServices;

using j = java.lang;
using ili = cytanor.lib.log;
using js = javax.swing;

using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.lib.swing.@event
{
	/// <summary>
	/// A mediator to to distributing the current validation state to others.
	/// The mediator collects the state from all editors. If one is not valid, 
	/// the whole mediator is not valid.
	/// 
	/// It is thread safe.
	/// </summary>
	/// <seealso cref="cytanor.lib.swing.event.ValidationEvent"></seealso>
	[SourceFile("SourceFile")]
	public class ValidatingMediator : j.Object
	{
		private java.util.Vector listeners;
		private bool valid;

		/// <summary>
		/// Constructs a new ValidatingMediator.
		/// </summary>
		[LineNumberTable(new byte[]
		{ 
		  159, 135, 98, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ValidatingMediator()
			: this(true)
		{
		}

		/// <summary>
		/// Adds l as a ValidationListener. The null value is ignored.
		/// </summary>
		/// <param name="l"> </param>
		[LineNumberTable(new byte[]
		{ 
		  159, 130, 66, 114, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addValidationListener(ValidationListener l)
		{
			// A listener already registered is not added again, so it is told of each event only
			// once.
			if (l != null && !listeners.contains(l))
			{
				listeners.add(l);
			}
		}

		/// <summary>
		/// Tells any registered listeners that the editor has changed it's state.
		/// The message given with the ValidationEvent can be null, which indicates, that the entered content
		/// is valid.
		/// Calling the method is optional for the ValidatingEditors registered with this ValidatingMediator.
		/// The method should be accessed THREAD SAVE, therefore it is recommended to use InvokeLater 
		/// </summary>
		/// <param name="evt"> all informations needed about the validation change. </param>
		[LineNumberTable(new byte[]
		{ 
		  159, 122, 66, 115, 109, 240, 
		  74
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fireValidationEvent(ValidationEvent evt)
		{
			// The overall state follows only this latest event, so one valid report clears an
			// earlier invalid one from another editor. A null message means valid; a null event
			// fails here before any listener is told.
			valid = evt.getMessage() == null;
			// The listeners are copied now, so adding or removing one after this call does not
			// change who receives this event.
			object[] listenerArray = listeners.toArray();
			// Listeners run later on the Swing event thread, while the state above is set at once
			// on the calling thread.
			js.SwingUtilities.invokeLater(new ValidatingMediator.ValidationNotifier(this, listenerArray, evt));
		}

		/// <summary>
		/// Removes the listener.
		/// The null value and not registered listeners are ignored.
		/// </summary>
		/// <param name="l"> The object to remove. </param>
		[LineNumberTable(new byte[]
		{ 
		  159, 127, 66, 114, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void remValidationListener(ValidationListener l)
		{
			if (l != null && listeners.contains(l))
			{
				listeners.remove(l);
			}
		}

		/// <summary>
		/// Constructor including the initial state.
		/// </summary>
		/// <param name="initial"> The state to start with. </param>
		[LineNumberTable(new byte[]
		{ 
		  159, 133, 97, 67, 105, 108, 
		  104
		})]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public ValidatingMediator(bool initial)
		{
			this.listeners = new java.util.Vector();
			// Until the first event arrives, isValidInput returns this value; the no-argument
			// constructor starts as valid.
			this.valid = initial;
		}

		/// <summary>
		/// Tells you whether it you finished with your input or not.
		/// </summary>
		/// <returns> true, if everything is allright. </returns>
		[LineNumberTable(71)]
		public virtual bool isValidInput()
		{
			return this.valid;
		}

		[SpecialName]
		internal class ValidationNotifier : j.Object, j.Runnable
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal object[] listeners;
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ValidationEvent evt;
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal ValidatingMediator mediator;

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(83)]
			internal ValidationNotifier(ValidatingMediator validatingMediator, object[] objarr, ValidationEvent validationEvent)
			{
				this.mediator = validatingMediator;
				this.listeners = objarr;
				this.evt = validationEvent;
			}

			[LineNumberTable(new byte[]
			{ 
			  159, 121, 130, 109, 57, 167
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void run()
			{
				// Listeners are called in the order they were registered; an exception from one
				// stops the rest for this event.
				int index = 0;
				while (true)
				{
					if (index >= this.listeners.Length)
					{
						break;
					}
					((ValidationListener)this.listeners[index]).validationChanged(this.evt);
					index++;
				}
			}
		}
	}
}
