/*
 * Base for text fields that check their own input: subclasses supply the characters that may be
 * typed and a check that returns a message when the text is unacceptable. The field installs its
 * own document, which drops any insertion containing a character outside that set and calls
 * retestInput after each accepted insertion or any removal. That method runs the subclass check,
 * then the optional constraint, recolors the whole text and, when the result changed, tells
 * validation listeners through the mediator. The stored message is what isValidInput and
 * getValidityMessage report.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.lib.log;
using cytanor.lib.swing.api;
using cytanor.lib.swing.@event;
using java.awt;
using javax.swing;
using javax.swing.border;
using javax.swing.text;

namespace cytanor.lib.swing.widgets
{
	[Implements(new string[]
	{
		"cytanor.lib.swing.api.ValidatingEditor"
	})]
	[SourceFile("SourceFile")]
	[Serializable]
	public abstract class ValidatingInputField : JTextPane, ValidatingEditor
	{
		protected internal abstract string allowedChars();

		// A null result means the text passes. Anything else becomes the validity message and
		// stops the constraint from running.
		protected internal abstract LogMessage approve();

		[LineNumberTable(195)]
		public virtual Color getErrorColor() => errorColor;

		[LineNumberTable(new byte[]
		{
			159,
			128,
			130,
			105,
			110,
			109,
			114,
			108,
			104,
			104,
			104,
			104,
			108,
			116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ValidatingInputField(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public ValidatingInputField(Color errcol)
		{
			// The filtering document replaces the one the text pane created, so all later edits
			// pass through its checks.
			setDocument(new ValidatingInputField.FilteringDocument(this));
			base.setBorder(new BevelBorder(1));
			// The document is cached as a styled document so recoloring can apply character
			// attributes across the text.
			document = (DefaultStyledDocument)getDocument();
			attributes = new SimpleAttributeSet();
			constraint = null;
			errorColor = errcol;
			// Zero means no length limit.
			maximumLength = 0;
			validityMessage = null;
			mediator = new ValidatingMediator();
			// The shared attribute set starts with the current foreground and is rewritten before
			// each recolor.
			StyleConstants.setForeground(attributes, base.getForeground());
		}

		[LineNumberTable(new byte[]
		{
			159,
			123,
			98,
			104
		})]
		public virtual void setMaximumLength(int newmaxlen)
		{
			maximumLength = newmaxlen;
		}

		[LineNumberTable(87)]
		public virtual int getMaximumLength() => maximumLength;

		[LineNumberTable(96)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLength() => document.getLength();

		[LineNumberTable(new byte[]
		{
			159,
			116,
			66,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addValidationListener(ValidationListener l)
		{
			mediator.addValidationListener(l);
		}

		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void remValidationListener(ValidationListener l)
		{
			mediator.remValidationListener(l);
		}

		[LineNumberTable(new byte[]
		{
			159,
			89,
			98,
			104,
			109,
			113,
			147,
			109,
			106,
			154
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void retestInput()
		{
			LogMessage previous = validityMessage;
			// The subclass check runs first, and the constraint only gets a say when that check
			// passes.
			validityMessage = this.approve();
			if (validityMessage == null && constraint != null)
			{
				validityMessage = constraint.confirmInput(this);
			}
			validateCurrentInput(validityMessage);
			// Messages are compared by reference, so passing to passing (null to null) fires
			// nothing, while a new message object fires even if it equals the previous one.
			if (previous != validityMessage)
			{
				mediator.fireValidationEvent(ValidationEvent.create(this, validityMessage));
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			85,
			130,
			108,
			132,
			106,
			116,
			148,
			180,
			180,
			180,
			146,
			127,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void validateCurrentInput(LogMessage lm)
		{
			// Color precedence is the disabled color, then the error color for any message, then
			// the error color for over-length text, otherwise the normal foreground. Example: with
			// a maximum of 5, six valid characters show the error color, yet isValidInput stays
			// true because length never sets a message.
			if (isEnabled())
			{
				if (lm == null)
				{
					if (maximumLength > 0)
					{
						if (document.getLength() > maximumLength)
						{
							StyleConstants.setForeground(attributes, getErrorColor());
						}
						else
						{
							StyleConstants.setForeground(attributes, getForeground());
						}
					}
					else
					{
						StyleConstants.setForeground(attributes, getForeground());
					}
				}
				else
				{
					StyleConstants.setForeground(attributes, getErrorColor());
				}
			}
			else
			{
				StyleConstants.setForeground(attributes, getDisabledTextColor());
			}
			// The whole text is restyled, not just the edited range, and replace is false so only
			// the foreground changes.
			document.setCharacterAttributes(0, document.getLength(), attributes, false);
		}

		[LineNumberTable(new byte[]
		{
			159,
			112,
			98,
			100,
			140,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setConstraint(InputConstraint newconstraint)
		{
			if (newconstraint == null)
			{
				// Null is refused, so once set, a constraint can be replaced but not removed.
				throw new java.lang.IllegalArgumentException();
			}
			constraint = newconstraint;
		}

		// Both overrides report false, so the field is neither a focus cycle root nor manages
		// focus itself.
		[LineNumberTable(132)]
		public override bool isFocusCycleRoot() => false;

		[LineNumberTable(140)]
		public override bool isManagingFocus() => false;

		[LineNumberTable(150)]
		public virtual bool isValidInput() => validityMessage == null;

		[LineNumberTable(160)]
		public virtual LogMessage getValidityMessage() => validityMessage;

		[LineNumberTable(new byte[]
		{
			159,
			100,
			66,
			104,
			113,
			114,
			159,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setForeground(Color fgcol)
		{
			base.setForeground(fgcol);
			// The null check covers calls made while the base pane is still being built, before
			// the constructor has created attributes.
			if (this.isValid() && attributes != null)
			{
				StyleConstants.setForeground(attributes, getForeground());
				document.setCharacterAttributes(0, document.getLength(), attributes, false);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			97,
			130,
			114,
			105,
			114,
			159,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setErrorColor(Color errcol)
		{
			// A null color falls back to red here, while the constructor stores its argument
			// without this fallback.
			errorColor = ((errcol != null) ? errcol : Color.red);
			if (!this.isValid())
			{
				StyleConstants.setForeground(attributes, errorColor);
				document.setCharacterAttributes(0, document.getLength(), attributes, false);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			92,
			161,
			67,
			104,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setEnabled(bool enabled)
		{
			base.setEnabled(enabled);
			// This recolors with the stored message without rerunning the checks.
			validateCurrentInput(validityMessage);
		}

		[LineNumberTable(new byte[]
		{
			159,
			78,
			162,
			115,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setText(string content)
		{
			// Marks a replacement with empty text, which performs only a removal; that removal
			// rechecks the input, as every removal does, and clears the flag.
			emptyTextPending = (content == null || java.lang.String.instancehelper_length(content) == 0);
			base.setText(content);
		}

		private Color errorColor;

		private LogMessage validityMessage;

		private DefaultStyledDocument document;

		private SimpleAttributeSet attributes;

		private InputConstraint constraint;

		private int maximumLength;

		private ValidatingMediator mediator;

		private bool emptyTextPending;

		[InnerClass(null, Modifiers.Private)]
		[Serializable]
		internal class FilteringDocument : DefaultStyledDocument
		{
			[LineNumberTable(new byte[]
			{
				159,
				69,
				98,
				100,
				130,
				140,
				123,
				226,
				61,
				231,
				70,
				106,
				110
			})]
			[Throws(new string[]
			{
				"javax.swing.text.BadLocationException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void insertString(int offs, string str, AttributeSet attrs)
			{
				if (str == null)
				{
					return;
				}
				// Example: with allowed characters 0123456789, typing or pasting 12a inserts
				// nothing, and no exception or message reports the rejection.
				for (int i = 0; i < java.lang.String.instancehelper_length(str); i++)
				{
					if (java.lang.String.instancehelper_indexOf(this.owner.allowedChars(), java.lang.String.instancehelper_charAt(str, i)) == -1)
					{
						return;
					}
				}
				base.insertString(offs, str, attrs);
				// The recheck runs after the document has changed, so the checks see the new text.
				this.owner.retestInput();
			}

			[LineNumberTable(new byte[]
			{
				159,
				65,
				162,
				105,
				110,
				110,
				142
			})]
			[Throws(new string[]
			{
				"javax.swing.text.BadLocationException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void remove(int offs, int len)
			{
				base.remove(offs, len);
				// Every removal rechecks, including the one caused by setting empty text.
				if (this.owner.emptyTextPending)
				{
					this.owner.emptyTextPending = false;
				}
				this.owner.retestInput();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(286)]
			internal FilteringDocument(ValidatingInputField vif)
			{
				this.owner = vif;
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ValidatingInputField owner;
		}
	}
}
