using System;
namespace cytanor.lib.swing.progress
{
	//
	//	*
	//	* Panel for display the Progress in a class implementing IProgressModel.
	//	*/
	[global::IKVM.Attributes.Implements(new string[] { "cytanor.lib.swing.progress.IProgressView" })]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::System.Serializable]
	internal class ProgressPanel : global::cytanor.lib.swing.progress.ProgressPanelBase, IProgressView
	{
		//
		//	* Construct this Panel with a given model which is supposed to contain
		//	* the progress data.
		//	* @param ipm contains the progress data
		//	* @see IProgressModel#getValue()
		//	* @see IProgressModel#getMinimum()
		//	* @see IProgressModel#getMaximum()
		//	* @see IProgressModel#getCurrentMessage()
		//	*/
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 137, 162, 233, 57, 236, 72, 104
			})]
		public ProgressPanel(global::cytanor.lib.swing.progress.IProgressModel ipm)
		{
			// Listeners are kept in registration order. Adding the same listener twice makes it
			// fire twice.
			this.cancelListeners = new global::java.util.ArrayList();
			this.model = ipm;
		}

		//
		//	* Add a ActionListener which is fire if the user(gui) press the cancel button.
		//	* @param listener
		//	*/
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 134, 66, 110
			})]
		public virtual void addCancelListener(global::java.awt.@event.ActionListener listener)
		{
			this.cancelListeners.add(listener);
		}

		//
		//	* Remove a ActionListener which is not longer used.
		//	* @param listener
		//	*/
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 133, 162, 110
			})]
		public virtual void removeCancelListener(global::java.awt.@event.ActionListener listener)
		{
			// Removes only the first matching entry, so a listener added twice needs two removals.
			this.cancelListeners.remove(listener);
		}

		//** @inheritDoc */
		[global::IKVM.Attributes.LineNumberTable(47)]
		public virtual global::java.awt.Component getComponent()
		{
			return this;
		}

		//** @inheritDoc */
		[global::IKVM.Attributes.LineNumberTable(55)]
		public virtual global::cytanor.lib.swing.progress.IProgressModel getProgressModel()
		{
			return this.model;
		}

		/** @inheritDoc */
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 127, 162, 119, 119, 105
			})]
		public virtual void refresh()
		{
			// The bar takes the model's minimum and maximum before its value.
			this.progressBar.setMinimum(this.model.getMinimum());
			this.progressBar.setMaximum(this.model.getMaximum());
			this.progressBar.setValue(this.model.getValue());
			// A null message is passed to the label unchanged.
			this.lblMessage.setText((this.model.getCurrentMessage()));
			this.repaint();
		}

		//
		//	* {@inheritDoc}
		//	*/
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 124, 98, 109, 127, 2, 104, 99
			})]
		protected internal override void cancel(global::java.awt.@event.ActionEvent evt)
		{
			// The button is disabled before listeners run, so a second click cannot fire them
			// again. It stays disabled until setCancelButtonEnabled(true). This override does not
			// call the base version, so the animation stops only through stopTimer.
			this.btnCancel.setEnabled(false);
			global::java.util.Iterator iterator = this.cancelListeners.iterator();
			while (iterator.hasNext())
			{
				// Listeners run synchronously on the calling thread in registration order; an
				// exception from one skips the rest.
				global::java.awt.@event.ActionListener actionListener = (global::java.awt.@event.ActionListener)iterator.next();
				actionListener.actionPerformed(evt);
			}
		}

		//
		//	* Enable or disable the cancel button.
		//	* @param enabled
		//	*/
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 121, 65, 67, 111
			})]
		public virtual void setCancelButtonEnabled(bool enabled)
		{
			int num = enabled ? 1 : 0;
			this.btnCancel.setEnabled(num != 0);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected ProgressPanel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		[global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/awt/event/ActionListener;>;")]
		private global::java.util.List cancelListeners;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::cytanor.lib.swing.progress.IProgressModel model;
	}
}
