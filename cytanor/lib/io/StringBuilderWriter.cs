/*
 * Adapts a StringBuilder, new or supplied by the caller, to the Writer interface; toString returns
 * everything written.
 */
using IKVM.Attributes;
using global::java.lang;

namespace cytanor.lib.io
{
	public class StringBuilderWriter : global::java.io.Writer
	{
		public StringBuilderWriter()
		{
			this.sb = new StringBuilder();
		}

		public override string toString()
		{
			return this.sb.toString();
		}

		public override global::java.io.Writer append(char c)
		{
			int num = c;
			this.sb.append((char)num);
			return this;
		}

		public override global::java.io.Writer append(CharSequence csq)
		{
			this.sb.append(csq);
			return this;
		}

		public override global::java.io.Writer append(CharSequence csq, int start, int end)
		{
			// A null sequence appends nothing, and neither does a range whose start is at or past
			// the length or not below end; e.g. "abc" with start 3 appends nothing.
			if (csq.ToObject() != null)
			{
				if (start < csq.length() && start < end)
				{
					this.sb.append(csq, start, end);
				}
			}
			return this;
		}

		public StringBuilderWriter(StringBuilder target)
		{
			if (target == null)
			{
				throw new IllegalArgumentException("Cannot create a StringBuilderWriter with a null target");
			}
			this.sb = target;
		}

		/// <summary>
		/// No resources are held, so closing does nothing and writes still work afterwards.
		/// </summary>
		public override void close()
		{
		}

		public override void flush()
		{
		}

		public override void write(char[] cbuf, int off, int len)
		{
			this.sb.append(cbuf, off, len);
		}

		public override void write(char[] cbuf)
		{
			this.sb.append(cbuf);
		}

		public override void write(int c)
		{
			this.sb.append((char)c);
		}

		public override void write(string str)
		{
			this.sb.append(str);
		}

		public override void write(string str, int off, int len)
		{
			// Converts offset and length to start and end: off 2 with len 3 appends characters 2
			// to 4.
			this.sb.append(CharSequence.Cast(str), off, off + len);
		}

		private StringBuilder sb;
	}
}
