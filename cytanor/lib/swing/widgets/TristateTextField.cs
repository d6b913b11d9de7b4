/*
 * A text field with an extra indeterminate tristate display, shown by switching its background to
 * LaF.CLR_GRADIENT_BRIGTHER. Both constructors record the look-and-feel text-field background and
 * attach a document listener. Any insertion or removal of text, whether typed or set in code,
 * calls setTristate(false) and restores that recorded background. So code that fills the field and
 * marks it tristate must set the text first and call setTristate(true) afterwards, or the edit
 * clears the flag.
 */
namespace cytanor.lib.swing.widgets
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"cytanor.lib.swing.widgets.TristateComponent"
	})]
	[global::System.Serializable]
	public class TristateTextField : global::javax.swing.JTextField, global::cytanor.lib.swing.widgets.TristateComponent
	{
		// Leaves tristate on every insertion or removal; attribute-only changes are ignored.
		[global::IKVM.Attributes.InnerClass(null, default(global::IKVM.Attributes.Modifiers))]
		[global::IKVM.Attributes.Implements(new string[]
		{
			"javax.swing.event.DocumentListener"
		})]
		internal class TextChangeListener : object, global::javax.swing.@event.DocumentListener
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				117,
				130,
				111
			})]
			public virtual void insertUpdate(global::javax.swing.@event.DocumentEvent e)
			{
				this.owner.setTristate(false);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				116,
				162,
				111
			})]
			public virtual void removeUpdate(global::javax.swing.@event.DocumentEvent e)
			{
				this.owner.setTristate(false);
			}

			[global::IKVM.Attributes.LineNumberTable(98)]
			public virtual void changedUpdate(global::javax.swing.@event.DocumentEvent e)
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(95)]
			internal TextChangeListener(TristateTextField ttf)
			{
				this.owner = ttf;
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal TristateTextField owner;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			131,
			98,
			233,
			52,
			232,
			69,
			241,
			74,
			116
		})]
		public TristateTextField()
		{
			this.tristate = false;
			// Read once here, so a later look-and-feel change is not picked up when
			// setTristate(false) restores the background.
			this.normalBackground = global::javax.swing.UIManager.getColor("TextField.background");
			this.getDocument().addDocumentListener(new global::cytanor.lib.swing.widgets.TristateTextField.TextChangeListener(this));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			128,
			98,
			234,
			40,
			232,
			69,
			241,
			86,
			116
		})]
		public TristateTextField(string text) : base(text)
		{
			this.tristate = false;
			this.normalBackground = global::javax.swing.UIManager.getColor("TextField.background");
			// base(text) has already stored the initial text before this listener is added, so
			// that text does not trigger a tristate reset.
			this.getDocument().addDocumentListener(new global::cytanor.lib.swing.widgets.TristateTextField.TextChangeListener(this));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			123,
			65,
			67,
			164,
			104,
			206,
			104,
			105,
			175
		})]
		public virtual void setTristate(bool tristate)
		{
			int num = tristate ? 1 : 0;
			// Entering tristate always replaces the background. Leaving it restores the recorded
			// color only if the look and feel supplied one; otherwise the current background
			// stays.
			if (num != 0)
			{
				this.tristate = true;
				this.setBackground(global::cytanor.lib.swing.LaF.CLR_GRADIENT_BRIGTHER);
				return;
			}
			this.tristate = false;
			if (this.normalBackground != null)
			{
				this.setBackground(this.normalBackground);
			}
		}

		[global::IKVM.Attributes.LineNumberTable(68)]
		public virtual bool isTristate()
		{
			return this.tristate;
		}

		[global::IKVM.Attributes.HideFromJava]
		protected TristateTextField(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = 1L;

		// Reported by isTristate. Apart from the constructors, only setTristate writes it.
		private bool tristate;

		private global::java.awt.Color normalBackground;
	}
}
