/*
 * Turns JSON text from a Reader into a stream of integer events, one per ReadInt call, so that
 * code written for the IXmlReader interface can walk JSON as if it were XML. ReadName gives the
 * name of each event and getText gives the value. Keys and array names become element names, and
 * scalar values become text. Each item of an array becomes a repeated element under the array's
 * name. One pushback character, an open-container stack and two depth counters carry the parse
 * state between calls. The constructor reads the root name and queues the first event, so ReadInt
 * has nothing to parse on its first call.
 */
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report.database.xml
{
	public class JsonReader : java.lang.Object, IXmlReader
	{
		private readonly Reader reader;

		private bool hasPushback;

		/// <summary>
		/// Holds a single character of pushback, so a second Unread before the next read replaces
		/// the first.
		/// </summary>
		private int pushbackChar;

		private string currentName;

		private string text;

		private bool isQuoted;

		/// <summary>
		/// Event that the next ReadInt returns without reading input, or -1 for none.
		/// </summary>
		private int pendingEvent;

		/// <summary>
		/// depth counts elements that have been started and not yet ended; objectDepth counts '{'
		/// that are still open. The comparisons between them decide whether a key or value starts,
		/// ends or fills an element.
		/// </summary>
		private int depth;

		private int objectDepth;

		/// <summary>
		/// Holds one entry per open container: "{" for an object, or the element name that an
		/// array's items repeat.
		/// </summary>
		private readonly ArrayList stack;

		/// <summary>
		/// Shared by the constructor and both value readers; each clears it or reads it out with
		/// toString before it is reused.
		/// </summary>
		private readonly StringBuilder buffer;

		[Throws(new string[] { "java.io.IOException" })]
		public JsonReader(Reader r)
		{
			pendingEvent = -1;
			stack = new ArrayList();
			buffer = new StringBuilder();
			reader = r;
			pendingEvent = 1;
			// The first non-whitespace character is only peeked at. It is pushed back so that
			// ReadInt or the prefix loop reads it again.
			int first = ReadNonWhitespace();
			Unread(first);
			if (first == 91 || first == 123)
			{
				currentName = "json";
				return;
			}

			// Any other start must be a prefix ended by '('. For example, "cb ({...}" gives the
			// root name "cb". The '(' is consumed, and reaching end of input first is an error.
			StringBuilder stringBuilder = buffer;
			while (true)
			{
				int c = ReadChar();
				if (c == -1)
				{
					throw new IOException("Invalid Json data");
				}

				if (c == 40)
				{
					break;
				}

				stringBuilder.append((char)c);
			}

			currentName = stringBuilder.toString().Trim();
		}

		/// <summary>
		/// Stores one character that ReadChar returns before reading from the stream again.
		/// </summary>
		private void Unread(int i)
		{
			pushbackChar = i;
			hasPushback = true;
		}

		[Throws(new string[] { "java.io.IOException" })]
		private int ReadNonWhitespace()
		{
			int num;
			do
			{
				num = ReadChar();
			} while (num <= 32 && num >= 0);
			return num;
		}

		[Throws(new string[] { "java.io.IOException" })]
		private int ReadChar()
		{
			if (!hasPushback)
			{
				return reader.read();
			}

			hasPushback = false;
			return pushbackChar;
		}

		[Throws(new string[] { "java.io.IOException" })]
		private string ReadUnquotedValue()
		{
			StringBuilder stringBuilder = buffer;
			stringBuilder.setLength(0);
			while (true)
			{
				int c = ReadChar();
				if (c == -1)
				{
					break;
				}

				if (c == 44 || c == 58 || c == 93 || c == 125)
				{
					Unread(c);
					break;
				}

				stringBuilder.append((char)c);
			}

			return stringBuilder.toString();
		}

		[Throws(new string[] { "java.io.IOException" })]
		private string ReadQuotedString(char ch)
		{
			int quote = ch;
			StringBuilder stringBuilder = buffer;
			stringBuilder.setLength(0);
			while (true)
			{
				int c = ReadChar();
				if (c == -1 || c == 10 || c == 13)
				{
					throw new IOException("Quotation mark not cloesd.");
				}

				if (c == 92)
				{
					int escaped = ReadChar();
					switch (escaped)
					{
						case 34:
						case 39:
						case 47:
						case 92:
							stringBuilder.append((char)escaped);
							break;
						case 98:
							stringBuilder.append('\b');
							break;
						case 102:
							stringBuilder.append('\f');
							break;
						case 110:
							stringBuilder.append('\n');
							break;
						case 114:
							stringBuilder.append('\r');
							break;
						case 116:
							stringBuilder.append('\t');
							break;
						case 117:
						{
							StringBuilder hex = new StringBuilder();
							for (int i = 0; i < 4; i++)
							{
								hex.append((char)ReadChar());
							}

							stringBuilder.append((char)Integer.parseInt(hex.toString(), 16));
							break;
						}
						default:
							throw new IOException(new StringBuilder().append("Illegal escape character:").append((char)escaped).toString());
					}

					continue;
				}

				if (c == quote)
				{
					return stringBuilder.toString();
				}

				stringBuilder.append((char)c);
			}
		}

		[Throws(new string[] { "java.io.IOException" })]
		public virtual void close()
		{
			reader.close();
		}

		public virtual string getText()
		{
			return text;
		}

		/// <summary>
		/// Returns whether the last scalar value was quoted, so "1" and 1 can be told apart.
		/// </summary>
		public virtual bool IsEndOfElement()
		{
			return isQuoted;
		}

		public virtual string ReadName()
		{
			return currentName;
		}

		/// <summary>
		/// JSON has no attributes, so every lookup gives null.
		/// </summary>
		public virtual string LookupAttribute(string str)
		{
			return null;
		}

		public virtual string ReadLocalName()
		{
			return null;
		}

		[Throws(new string[] { "java.io.IOException" })]
		public virtual int ReadInt()
		{
			try
			{
				if (pendingEvent >= 0)
				{
					int evt = pendingEvent;
					pendingEvent = -1;
					return evt;
				}

				string value = null;
				while (true)
				{
					int c = ReadNonWhitespace();
					switch (c)
					{
						case -1:
							// End of input closes the root element now and queues event 8 for the
							// following call.
							pendingEvent = 8;
							return 2;
						case 58:
							currentName = value;
							depth++;
							return 1;
						case 91:
							// An array at the very top starts its own root element named "array".
							if (depth == 0)
							{
								currentName = "array";
								stack.add(currentName);
								return 1;
							}

							stack.add(currentName);
							break;
						case 93:
							stack.remove(stack.size() - 1);
							if (depth >= objectDepth)
							{
								depth--;
								return 2;
							}

							break;
						case 44:
							// The top of the stack tells an array from an object.
							value = (string)stack.get(stack.size() - 1);
							// Inside an array a comma starts the next item under the same name,
							// ending the current item first if it is still open.
							if (value != "{")
							{
								currentName = value;
								if (depth < objectDepth)
								{
									depth++;
									return 1;
								}

								pendingEvent = 1;
								return 2;
							}

							if (depth >= objectDepth)
							{
								depth--;
								return 2;
							}

							break;
						case 123:
							stack.add("{");
							objectDepth++;
							break;
						case 125:
							stack.remove(stack.size() - 1);
							objectDepth--;
							if (depth > objectDepth)
							{
								depth--;
								return 2;
							}

							break;
						// A quoted string at value depth is a scalar and is returned at once with
						// its end event queued. Otherwise it is a key, and the ':' that follows
						// uses it.
						case 34:
						case 39:
							value = ReadQuotedString((char)c);
							if (depth >= objectDepth)
							{
								text = value;
								isQuoted = true;
								pendingEvent = 2;
								depth--;
								return 4;
							}

							break;
						default:
							Unread(c);
							value = ReadUnquotedValue();
							if (depth >= objectDepth)
							{
								text = value.Trim();
								// An unquoted null becomes a null text.
								if (text == "null")
								{
									text = null;
								}

								isQuoted = false;
								pendingEvent = 2;
								depth--;
								return 4;
							}

							break;
					}
				}
			}
			catch (RuntimeException ex)
			{
				throw new IOException("Invalid Json data", ex);
			}
		}
	}
}
