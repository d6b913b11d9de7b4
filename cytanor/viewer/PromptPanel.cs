/*
 * Builds a Swing panel around one PromptEditor that edits a single prompt's value. The constructor
 * stores the PromptData and calls InitializeComponents, which configures the editor from the
 * prompt's type, edit mask and flags, loads the default values through ApplyValues and preselects
 * the current value with FindMatchingValue. GetPromptValue reads the editor back as a prompt
 * value, and GetTitle checks it against the prompt's limits, storing a valid value in the
 * PromptData. Focus goes to the editor at once and again through a FocusRequester queued on the
 * event thread.
 */
namespace cytanor.viewer
{
    using global::java.awt;

    using global::java.lang;

    using global::java.util;

    using global::javax.swing;

    using global::javax.swing.@event;

    public class PromptPanel : JPanel, IPanelProvider, IPromptValueSource
    {
        // Class-initialisation trigger the converted callers issue; the static constructor does the work.
        internal static void InitializeStatics()
        {
        }

		/// <summary>
		/// Returns the stored instance equal to value so the editor can select the existing entry.
		/// If nothing matches, value itself comes back; a null value or a missing or empty list
		/// returns value unchanged.
		/// </summary>
		internal static SinglePromptValue FindMatchingValue(Vector values, SinglePromptValue value, bool includeRanges)
		{
			if (value != null && values != null && values.size() > 0)
			{
				int count = values.size();
				for (int i = 0; i < count; i++)
				{
					object element = values.get(i);
                    // A range entry is searched only when includeRanges is set, its start before
                    // its end; the first match in list order wins.
                    if (element is RangePromptValue)
					{
						if (includeRanges)
						{
							SinglePromptValue startValue = ((RangePromptValue)element).getStartValue();
							SinglePromptValue endValue = ((RangePromptValue)element).getEndValue();
							if (Object.instancehelper_equals(startValue.getValue(), value.getValue()))
							{
								return startValue;
							}
                            if (Object.instancehelper_equals(endValue.getValue(), value.getValue()))
                            {
								return endValue;
							}
						}
					}
					else
					{
                        if (element is SinglePromptValue)
						{
							SinglePromptValue singleValue = (SinglePromptValue)element;
							// Single entries holding a null value never match.
							if (singleValue.getValue() != null && Object.instancehelper_equals(singleValue.getValue(), value.getValue()))
							{
								return singleValue;
							}
						}
					}
				}
			}
			return value;
		}
		
		protected internal PromptData Prompt;
		protected internal PromptEditor Editor;
		private bool extendedEditor;

		internal virtual PromptEditor GetEditor()
		{
			return Editor;
		}

		/// <summary>
		/// Null means the value was accepted and stored; an exception that maps to a Java exception
		/// becomes the returned message.
		/// </summary>
		public virtual string GetTitle()
		{
			string result;
			try
			{
				SinglePromptValue singlePromptValue = (SinglePromptValue)this.GetPromptValue();
				if (!Prompt.withinLimits(singlePromptValue))
				{
					string message;
					// A missing value and an out-of-limits value get different lead messages, each
					// followed by the prompt's range explanation.
					if (singlePromptValue == null)
					{
						message = i18n.Messages.getMsg("prompt.enter_prompt");
					}
					else
					{
						message = i18n.Messages.getMsg("prompt.isnt_within_limits");
					}
					string text = Prompt.getRangeExplanationMsg();
					result = new StringBuilder().append(message).append(text).toString();
				}
				else
				{
					Prompt.setValues(singlePromptValue);
					result = null;
				}
			}
			catch (global::System.Exception exception)
			{
				Exception cause = global::ikvm.runtime.Util.mapException(exception) as Exception;
				if (cause == null)
				{
					throw;
				}
				result = Throwable.instancehelper_getMessage(cause);
			}
			return result;
		}
		
		public virtual PromptValue GetPromptValue()
		{
			// Single and multiple values pass through; any other non-null object becomes a
			// SinglePromptValue of the prompt's type, built from its string form.
			object value = Editor.getValue();
            if (value is SinglePromptValue)
            {
                return (SinglePromptValue)value;
            }
            else if (value is MultiPromptValue)
            {
                return (MultiPromptValue)value;
            }
            else if (Editor.getValue() != null)
            {
                return new SinglePromptValue(Prompt.getType(), Object.instancehelper_toString(Editor.getValue()));
            }
            else
            {
                return null;
            }
		}
		
		internal virtual void ApplyValues(Vector v)
		{
            for (int i = 0; i < v.size(); i++)
			{
				// A range adds its start and end as two separate entries, and only for a
				// changeable prompt; otherwise it is dropped. Every other entry must be a
				// SinglePromptValue.
				if (v.get(i) is RangePromptValue)
				{
					if (Prompt.isChangeable())
					{
						SinglePromptValue startValue = ((RangePromptValue)v.get(i)).getStartValue();
						SinglePromptValue endValue = ((RangePromptValue)v.get(i)).getEndValue();
						Editor.AddValue(startValue);
						Editor.AddValue(endValue);
					}
				}
				else
				{
					Editor.AddValue((SinglePromptValue)v.get(i));
				}
			}
		}
		
		protected PromptPanel(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public PromptPanel(JDialog dialog, PromptData promptData, bool extended)
		{
			Prompt = promptData;
			extendedEditor = extended;
			InitializeComponents();
		}
		
        internal virtual void InitializeComponents()
		{
			setLayout(new BorderLayout(5, 5));
			// Prompt type 8 counts as having defaults even when its list is empty.
			bool hasDefaults = (Prompt.getDefaultValuesField() != null && Prompt.getDefaultValuesField().size() > 0) || Prompt.type == 8;
			// Plain entry needs a type 11 prompt with no minimum, no range, no multiple values and
			// a changeable value.
			bool plainEntry = Prompt.minValue == null && !Prompt.rangeAllowed && !Prompt.isMultipleAllowed() && Prompt.isChangeable() && Prompt.getType() == 11;
			Editor = new PromptEditor(hasDefaults, String.instancehelper_equalsIgnoreCase(Prompt.getEditMask(), "password"), Prompt.getType(), plainEntry, extendedEditor);
			// Without default values an empty list is applied, so a boolean prompt still offers
			// true and false.
			ApplyValues(Prompt.getDefaultValuesField() != null ? Prompt.getDefaultValuesField() : new Vector());
			Editor.SetVisibleColumns(15);
			this.Editor.setToolTipText(i18n.Messages.getMsg("prompt.enter_prompt"));
			@add(this.Editor, BorderLayout.CENTER);
			Editor.setEditable(Prompt.isChangeable());
			Editor.GetTextField().setFocusable(true);
			// A focus request made before the panel is shown can fail, so FocusRequester repeats
			// it on the event thread, aimed at the editor rather than its text field.
			this.Editor.GetTextField().requestFocusInWindow();
			SwingUtilities.invokeLater(new PromptPanel.FocusRequester(this));
			if (Prompt.currentValue != null)
			{
				if (Prompt.currentValue is SinglePromptValue)
				{
					// FindMatchingValue returns its input when nothing matches, so null here means
					// the value object itself is null; that null is set only for a type 11 prompt
					// without a minimum, otherwise the editor keeps what the defaults gave it.
					SinglePromptValue singlePromptValue = PromptPanel.FindMatchingValue(Prompt.getDefaultValuesField(), (SinglePromptValue)Prompt.getPromptValueObject(), Prompt.isChangeable());
					if (singlePromptValue != null || (Prompt.getType() == 11 && Prompt.minValue == null))
					{
						Editor.SetValue(singlePromptValue);
						return;
					}
				}
				else
				{
					if (Prompt.currentValue is RangePromptValue)
					{
						return;
					}
					// For multiple values the editor starts from an empty value of the prompt's
					// type.
					if (Prompt.currentValue is MultiPromptValue)
					{
						SinglePromptValue value = new SinglePromptValue(Prompt.type);
						Editor.SetValue(value);
						return;
					}
				}
			}
			else
			{
				if (Prompt.multipleAllowed)
				{
					SinglePromptValue value2 = new SinglePromptValue(Prompt.type);
					Editor.SetValue(value2);
					return;
				}
				else
				{
					Editor.SetValue(null);
					return;
				}
			}
		}
		
		public override Dimension getPreferredSize()
		{
			// Height is fixed at 26 pixels; only the width follows the layout.
			return new Dimension(base.getPreferredSize().width, 26);
		}
		
		public virtual JPanel GetPanel()
		{
			return this;
		}
		
		internal virtual string getText()
		{
			return Editor.getText();
		}
		
		public virtual void AddDocumentListener(DocumentListener dl)
		{
			Editor.AddDocumentListener(dl);
		}

        /// <summary>
        /// Invoked later on the event thread; focuses the owner's editor.
        /// </summary>
        internal class FocusRequester : Object, Runnable
        {
            internal PromptPanel Owner;

            internal FocusRequester(PromptPanel owner)
            {
               Owner = owner;
            }

            public virtual void run()
            {
                Owner.Editor.requestFocusInWindow();
            }
        }
    }
}
