/*
 * Edits a whole number, held as a long, in a text field with inclusive bounds, and reports
 * problems through three prebuilt log messages. The constructor and the bound setters keep
 * minimum, maximum, the range message text and the permitted characters consistent before calling
 * retestInput. approve sorts the raw text into missing, unparseable, out of range or accepted
 * (null). getValue parses the same text but returns fallbackValue, fixed at construction, whenever
 * approve would not return null. Public setText and getText throw, so text moves only through
 * setValue, getValue and the base-class methods.
 */
namespace cytanor.lib.swing.widgets
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::System.Serializable]
	public class IntegerInputField : ValidatingInputField
	{
		/// <summary>
		/// Digits plus the minus sign, used while the minimum is negative.
		/// </summary>
		private const string ALLOWED_NORMAL = "-1234567890";

		/// <summary>
		/// Digits only, chosen whenever the minimum is zero or above.
		/// </summary>
		private const string ALLOWED_POSITIVE = "1234567890";

		/// <summary>
		/// Inclusive bounds, reordered only by setMinimum and setMaximum.
		/// </summary>
		private long minimum;

		private long maximum;

		/// <summary>
		/// Returned by getValue for empty, unparseable or out-of-range text. It is set from initial
		/// even when init is false, and nothing later changes it.
		/// </summary>
		private long fallbackValue;

		/// <summary>
		/// Built once and returned by identity from approve; the range message is rewritten in
		/// place when a bound changes.
		/// </summary>
		private global::cytanor.lib.log.LogMessage missingContentMessage;

		private global::cytanor.lib.log.LogMessage invalidFormatMessage;

		private global::cytanor.lib.log.LogMessage outOfRangeMessage;

		private string allowedCharacters;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IntegerInputField(long initial, bool init, long imin, long imax, global::java.awt.Color errcol) : base(errcol)
		{
			// The bounds must be set before the range message below formats them; they are not
			// reordered here.
			this.minimum = imin;
			this.maximum = imax;
			this.fallbackValue = initial;
			this.missingContentMessage = new global::cytanor.lib.log.LogMessage(2, global::cytanor.lib.core.LibBase.getInstance().msg("solrivik.lib.missingcontent", new object[0]));
			this.invalidFormatMessage = new global::cytanor.lib.log.LogMessage(2, global::cytanor.lib.core.LibBase.getInstance().msg("solrivik.lib.invalidformat", new object[0]));
			int level = 2;
			global::cytanor.lib.core.LibBase instance = global::cytanor.lib.core.LibBase.getInstance();
			string key = "solrivik.lib.valuenotinrange";
			object[] array = new object[2];
			array[0] = new global::java.lang.Long(this.minimum);
			array[1] = new global::java.lang.Long(this.maximum);
			this.outOfRangeMessage = new global::cytanor.lib.log.LogMessage(level, instance.msg(key, array));
			// The character set is chosen before setValue and retestInput run, so it is in place
			// for them.
			if (this.minimum >= 0L)
			{
				this.allowedCharacters = ALLOWED_POSITIVE;
			}
			else
			{
				this.allowedCharacters = ALLOWED_NORMAL;
			}
			// With init false no text is written; initial survives only as fallbackValue.
			if (init)
			{
				this.setValue(initial);
			}
			this.retestInput();
		}

		/// <summary>
		/// Exchanges the bounds. For example, setMinimum(20) on 0..10 ends as 10..20.
		/// </summary>
		private void swapBounds()
		{
			long num = this.minimum;
			this.minimum = this.maximum;
			this.maximum = num;
		}

		/// <summary>
		/// Reads through base.getText, since the override throws. For example, with fallback 7 and
		/// bounds 0..10, the texts "", "abc" and "42" all give 7, while "4" gives 4.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual long getValue()
		{
			try
			{
				long num = global::java.lang.Long.parseLong(base.getText());
				return (num < this.minimum || num > this.maximum) ? this.fallbackValue : num;
			}
			catch (global::java.lang.NumberFormatException)
			{
			}
			return this.fallbackValue;
		}

		/// <summary>
		/// String concatenation gives plain decimal text, which is written through base.setText
		/// because this class's setText throws.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setValue(long newvalue)
		{
			base.setText("" + newvalue);
			this.retestInput();
		}

		/// <summary>
		/// Full long range, red error color, and fallback 0 with no text written.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IntegerInputField() : this(0L, false, -9223372036854775808L, 9223372036854775807L, global::java.awt.Color.red)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IntegerInputField(long initial, bool init, long imin, long imax) : this(initial, init, imin, imax, global::java.awt.Color.red)
		{
		}

		/// <summary>
		/// Writes initial as text across the full long range and also keeps it as the fallback.
		/// </summary>
		public IntegerInputField(long initial, global::java.awt.Color errcol) : this(initial, true, -9223372036854775808L, 9223372036854775807L, errcol)
		{
		}

		/// <summary>
		/// The initial value is the in-range value nearest zero, and it becomes the fallback only.
		/// For example, 5..10 gives max(min(10,0),5)=5, -3..10 gives 0, and -10..-2 gives -2.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IntegerInputField(long imin, long imax) : this(global::java.lang.Math.max(global::java.lang.Math.min(imax, 0L), imin), false, imin, imax, global::java.awt.Color.red)
		{
		}

		/// <summary>
		/// Stores the minimum, swaps if it passes the maximum, then refreshes the range message and
		/// the character set from the final minimum.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setMinimum(long newmin)
		{
			this.minimum = newmin;
			if (this.minimum > this.maximum)
			{
				this.swapBounds();
			}
			// The message is updated in place so the object approve hands out shows the new
			// bounds.
			global::cytanor.lib.log.LogMessage logMessage = this.outOfRangeMessage;
			global::cytanor.lib.core.LibBase instance = global::cytanor.lib.core.LibBase.getInstance();
			string key = "solrivik.lib.valuenotinrange";
			object[] array = new object[2];
			array[0] = new global::java.lang.Long(this.minimum);
			array[1] = new global::java.lang.Long(this.maximum);
			logMessage.setMessage(instance.msg(key, array));
			if (this.minimum >= 0L)
			{
				this.allowedCharacters = ALLOWED_POSITIVE;
			}
			else
			{
				this.allowedCharacters = ALLOWED_NORMAL;
			}
			this.retestInput();
		}

		public virtual long getMinimum()
		{
			return this.minimum;
		}

		/// <summary>
		/// Mirror of setMinimum. For example, on 0..10, setMaximum(-3) yields -3..0 and permits the
		/// minus sign.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setMaximum(long newmax)
		{
			this.maximum = newmax;
			if (this.maximum < this.minimum)
			{
				this.swapBounds();
			}
			global::cytanor.lib.log.LogMessage logMessage = this.outOfRangeMessage;
			global::cytanor.lib.core.LibBase instance = global::cytanor.lib.core.LibBase.getInstance();
			string key = "solrivik.lib.valuenotinrange";
			object[] array = new object[2];
			array[0] = new global::java.lang.Long(this.minimum);
			array[1] = new global::java.lang.Long(this.maximum);
			logMessage.setMessage(instance.msg(key, array));
			if (this.minimum >= 0L)
			{
				this.allowedCharacters = ALLOWED_POSITIVE;
			}
			else
			{
				this.allowedCharacters = ALLOWED_NORMAL;
			}
			this.retestInput();
		}

		public virtual long getMaximum()
		{
			return this.maximum;
		}

		/// <summary>
		/// Raw text writes print a stack trace and throw UnsupportedOperationException; use
		/// setValue.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public sealed override void setText(string text)
		{
			global::java.lang.Throwable.instancehelper_printStackTrace(new global::java.lang.UnsupportedOperationException());
			throw new global::java.lang.UnsupportedOperationException();
		}

		/// <summary>
		/// Raw reads are refused likewise; internal code uses base.getText.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public sealed override string getText()
		{
			global::java.lang.Throwable.instancehelper_printStackTrace(new global::java.lang.UnsupportedOperationException());
			throw new global::java.lang.UnsupportedOperationException();
		}

		/// <summary>
		/// Invalid text prints as the fallback value, not as the typed text.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return "" + this.getValue();
		}

		protected internal override string allowedChars()
		{
			return this.allowedCharacters;
		}

		/// <summary>
		/// Checks in order: empty text gives the missing-content message, a parse failure the
		/// invalid-format message, a value outside the bounds the out-of-range message, and an
		/// accepted value null. For example, "-" alone fails to parse, as does
		/// "99999999999999999999", because parseLong rejects values beyond the long range.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override global::cytanor.lib.log.LogMessage approve()
		{
			string text = base.getText();
			if (text.Length > 0)
			{
				try
				{
					long num = global::java.lang.Long.parseLong(text);
					if (num >= this.minimum && num <= this.maximum)
					{
						return null;
					}
					return this.outOfRangeMessage;
				}
				catch (global::java.lang.NumberFormatException)
				{
				}
				return this.invalidFormatMessage;
			}
			return this.missingContentMessage;
		}

		/// <summary>
		/// Deserialization constructor; it forwards to the base and assigns none of the fields
		/// declared here.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected IntegerInputField(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
