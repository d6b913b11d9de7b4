/*
 * Lays out a bordered panel with a bold message label, a cancel animation beside it, a progress
 * bar below them and a right-aligned Cancel button. Clicks on the button reach an overridable
 * cancel step. A click goes from CancelActionHandler.actionPerformed to dispatchCancel, then to
 * cancelActionPerformed and finally to cancel, whose base version only stops the animation timer.
 * The animation starts running as soon as initComponents creates it, and runs until stopTimer
 * halts it.
 */
using System;
namespace cytanor.lib.swing.progress
{
	//
	//	* Layout of the progress panel with a message, a progress bar,
	//	* a cancel button and an animation.
	//	*/
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::System.Serializable]
	internal class ProgressPanelBase : javax.swing.JPanel
	{
		/// <summary>
		/// Creates every child before configuring the layouts, because both GroupLayouts refer to
		/// the components. In addComponent, -1 and -2 are GroupLayout.DEFAULT_SIZE and
		/// PREFERRED_SIZE, and 32767 is Short.MAX_VALUE, meaning no upper limit.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 130, 162, 108, 108, 108, 140, 141,
				113, 113, 242, 71, 127, 15, 145, 109,
				109, 104, 110, 6, 198, 104, 110, 6,
				230, 69, 104, 104, 104, 103, 102, 108,
				119, 103, 119, 108, 113, 230, 61, 209,
				230, 58, 230, 71, 230, 55, 6, 230,
				77, 104, 108, 102, 108, 113, 116, 6,
				172, 114, 107, 108, 108, 230, 55, 6,
				232, 77
			})]
		private void initComponents()
		{
			this.btnCancel = new javax.swing.JButton();
			this.progressBar = new javax.swing.JProgressBar();
			this.lblMessage = new javax.swing.JLabel();
			this.animation = new cytanor.lib.swing.progress.CancelAnimation();
			this.setBorder(javax.swing.BorderFactory.createBevelBorder(0));
			this.btnCancel.setText("Cancel");
			this.btnCancel.setActionCommand("cancel");
			this.btnCancel.addActionListener(new global::cytanor.lib.swing.progress.ProgressPanelBase.CancelActionHandler(this));
			// OR-ing bold into the current style keeps any italic already set while making the
			// message bold.
			this.lblMessage.setFont(this.lblMessage.getFont().deriveFont(this.lblMessage.getFont().getStyle() | global::java.awt.Font.BOLD));
			// A single space gives the label a text height before any message is set.
			this.lblMessage.setText(" ");
			// The animation panel has no children, so this layout only gives it a preferred size
			// of 42 by 41 through the two gaps. The outer layout pins it at that preferred size,
			// so 42 is the width CancelAnimation builds its bars from.
			javax.swing.GroupLayout layout = new javax.swing.GroupLayout(this.animation);
			this.animation.setLayout(layout);
			layout.setHorizontalGroup(layout.createParallelGroup(javax.swing.GroupLayout.Alignment.LEADING).addGap(0, 42, 32767));
			layout.setVerticalGroup(layout.createParallelGroup(javax.swing.GroupLayout.Alignment.LEADING).addGap(0, 41, 32767));
			javax.swing.GroupLayout layout2 = new javax.swing.GroupLayout(this);
			this.setLayout(layout2);
			// The label (preferred 264), the fixed 64 gap and the 42-wide animation add up to 370,
			// the progress bar's preferred width, so the top row and the bar line up. The label
			// and the bar take any extra width.
			layout2.setHorizontalGroup(layout2.createParallelGroup(javax.swing.GroupLayout.Alignment.LEADING).addGroup(layout2.createSequentialGroup().addContainerGap().addGroup(layout2.createParallelGroup(javax.swing.GroupLayout.Alignment.LEADING).addComponent(this.progressBar, -1, 370, 32767).addGroup(layout2.createSequentialGroup().addComponent(this.lblMessage, -1, 264, 32767).addGap(64, 64, 64).addComponent(this.animation, -2, -1, -2)).addComponent(this.btnCancel, javax.swing.GroupLayout.Alignment.TRAILING)).addContainerGap()));
			// Vertically, the label and the animation share a bottom-aligned top row, followed by
			// an 11 gap, a bar fixed at 24 high, a related gap, the button and 15 below it.
			layout2.setVerticalGroup(layout2.createParallelGroup(javax.swing.GroupLayout.Alignment.LEADING).addGroup(javax.swing.GroupLayout.Alignment.TRAILING, layout2.createSequentialGroup().addContainerGap().addGroup(layout2.createParallelGroup(javax.swing.GroupLayout.Alignment.TRAILING).addComponent(this.animation, -2, -1, -2).addComponent(this.lblMessage, -1, 41, 32767)).addGap(11, 11, 11).addComponent(this.progressBar, -2, 24, -2).addPreferredGap(javax.swing.LayoutStyle.ComponentPlacement.RELATED).addComponent(this.btnCancel).addGap(15, 15, 15)));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 113, 66, 106
			})]
		private void cancelActionPerformed(global::java.awt.@event.ActionEvent evt)
		{
			this.cancel(evt);
		}

		/// <summary>
		/// ProgressPanel overrides this to disable the button and notify its cancel listeners
		/// without calling this version, so there the animation keeps running unless stopTimer is
		/// called.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 134, 66, 105
			})]
		protected internal virtual void cancel(global::java.awt.@event.ActionEvent evt)
		{
			this.stopTimer();
		}

		/** stop the fancy animation.*/
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 133, 162, 110
			})]
		public virtual void stopTimer()
		{
			this.animation.stopAnimation();
		}

		/// <summary>
		/// The layout is complete when this returns, so subclass constructors can already use
		/// btnCancel, lblMessage and progressBar.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 137, 162, 105, 105
			})]
		public ProgressPanelBase()
		{
			this.initComponents();
		}

		/// <summary>
		/// Bridge that lets CancelActionHandler, which holds only its owner, reach the private
		/// cancelActionPerformed.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(20)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static void dispatchCancel(global::cytanor.lib.swing.progress.ProgressPanelBase panel, global::java.awt.@event.ActionEvent evt)
		{
			panel.cancelActionPerformed(evt);
		}

		[global::IKVM.Attributes.HideFromJava]
		static ProgressPanelBase() => javax.swing.JPanel.__clinit__();
		[global::IKVM.Attributes.HideFromJava]
		protected ProgressPanelBase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		//
		//	* Button the for cancel action.
		//	*/
		protected internal javax.swing.JButton btnCancel;

		//
		//	* Text outout for the current message.
		//	*/
		protected internal javax.swing.JLabel lblMessage;

		//
		//	* {@code JProgressBar} of this {@code JPanel}.
		//	*/
		protected internal javax.swing.JProgressBar progressBar;

		/** Animation */
		private cytanor.lib.swing.progress.CancelAnimation animation;

		/// <summary>
		/// Listener registered on btnCancel; it passes every action event to its owning panel
		/// through dispatchCancel.
		/// </summary>
		[global::IKVM.Attributes.Implements(new string[] { "java.awt.event.ActionListener" })]
		internal class CancelActionHandler : global::java.lang.Object, global::java.awt.@event.ActionListener
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(60)]
			internal CancelActionHandler(cytanor.lib.swing.progress.ProgressPanelBase owner)
			{
				this.owner = owner;
			}

			/** @inheritDoc */
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					159, 127, 162, 111
				})]
			public virtual void actionPerformed(global::java.awt.@event.ActionEvent evt)
			{
				cytanor.lib.swing.progress.ProgressPanelBase.dispatchCancel(this.owner, evt);
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal cytanor.lib.swing.progress.ProgressPanelBase owner;
		}
	}
}
