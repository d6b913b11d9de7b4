/*
 * Holds progress data for the progress panel. The numeric range, value and change listeners come
 * from Swing's DefaultBoundedRangeModel, and the only added state is a message string. Each
 * explicit BoundedRangeModel member casts this to DefaultBoundedRangeModel and calls the method
 * there, which runs the class's public method rather than the explicit member again, so the
 * forwarding does not loop. The message is kept apart from the range and is not reported to change
 * listeners. A view such as ProgressPanel shows a new message only when it calls
 * getCurrentMessage, as its refresh does.
 */
using System;
namespace cytanor.lib.swing.progress
{
	//* Implementation of the IProgressModel */
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] { "cytanor.lib.swing.progress.IProgressModel" })]
	[global::System.Serializable]
	internal class ProgressModel : javax.swing.DefaultBoundedRangeModel, IProgressModel, javax.swing.BoundedRangeModel
	{

		//
		//	* Return the current progress message.
		//	* @return current progress message
		//	* @see #setCurrentMessage(String)
		//	*/
		[IKVM.Attributes.LineNumberTable(17)]
		public virtual string getCurrentMessage()
		{
			// Returns null until setCurrentMessage is first called.
			return this.currentMessage;
		}

		//
		//	* Set the text on the progress indicator. This does <B>NOT</B> fire
		//	* a ChangeEvent. When the client calls getCurrentMessage() the text is returned.
		//	* @param msg new text message
		//	* @see #getCurrentMessage()
		//	*/
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 136, 98, 104
			})]
		public virtual void setCurrentMessage(string msg)
		{
			// Replaces the earlier message with whatever is passed, null included, and leaves the
			// range and value untouched.
			this.currentMessage = msg;
		}

		// Starts in DefaultBoundedRangeModel's default state, range 0 to 100 with value 0, and
		// with a null message.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(8)]
		internal ProgressModel()
		{
		}

		//
		//	* {@inheritDoc}
		//	*/
		void javax.swing.BoundedRangeModel.addChangeListener(javax.swing.@event.ChangeListener changeListener)
		{
			((javax.swing.DefaultBoundedRangeModel)(object)this).addChangeListener(changeListener);
		}

		//
		//	* {@inheritDoc}
		//	*/
		int javax.swing.BoundedRangeModel.getValue() => ((javax.swing.DefaultBoundedRangeModel)(object)this).getValue();

		//
		//	* {@inheritDoc}
		//	*/
		void javax.swing.BoundedRangeModel.setValue(int i) => ((javax.swing.DefaultBoundedRangeModel)(object)this).setValue(i);

		//
		//	* {@inheritDoc}
		//	*/
		int javax.swing.BoundedRangeModel.getExtent() => ((javax.swing.DefaultBoundedRangeModel)(object)this).getExtent();

		//
		//	* {@inheritDoc}
		//	*/
		int javax.swing.BoundedRangeModel.getMaximum() => ((javax.swing.DefaultBoundedRangeModel)(object)this).getMaximum();

		//
		//	* {@inheritDoc}
		//	*/
		int javax.swing.BoundedRangeModel.getMinimum() => ((javax.swing.DefaultBoundedRangeModel)(object)this).getMinimum();

		//
		//	* {@inheritDoc}
		//	*/
		void javax.swing.BoundedRangeModel.removeChangeListener(javax.swing.@event.ChangeListener changeListener)
		{
			((javax.swing.DefaultBoundedRangeModel)(object)this).removeChangeListener(changeListener);
		}

		//
		//	* {@inheritDoc}
		//	*/
		void javax.swing.BoundedRangeModel.setMinimum(int i) => ((javax.swing.DefaultBoundedRangeModel)(object)this).setMinimum(i);

		//
		//	* {@inheritDoc}
		//	*/
		void javax.swing.BoundedRangeModel.setMaximum(int i) => ((javax.swing.DefaultBoundedRangeModel)(object)this).setMaximum(i);

		//
		//	* {@inheritDoc}
		//	*/
		void javax.swing.BoundedRangeModel.setValueIsAdjusting(bool flag) => ((javax.swing.DefaultBoundedRangeModel)(object)this).setValueIsAdjusting(flag);

		//
		//	* {@inheritDoc}
		//	*/
		bool javax.swing.BoundedRangeModel.getValueIsAdjusting() => ((javax.swing.DefaultBoundedRangeModel)(object)this).getValueIsAdjusting();

		//
		//	* {@inheritDoc}
		//	*/
		void javax.swing.BoundedRangeModel.setExtent(int i) => ((javax.swing.DefaultBoundedRangeModel)(object)this).setExtent(i);

		//
		//	* {@inheritDoc}
		//	*/
		void javax.swing.BoundedRangeModel.setRangeProperties(int min, int max, int value, int extent, bool adjusting) => ((javax.swing.DefaultBoundedRangeModel)(object)this).setRangeProperties(min, max, value, extent, adjusting);
		// Used by .NET serialization to rebuild an instance; it only hands info and context on to
		// the base constructor.
		[IKVM.Attributes.HideFromJava]
		protected ProgressModel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		// Backs getCurrentMessage and setCurrentMessage; no other member of this class reads or
		// writes it.
		private string currentMessage;
	}
}
