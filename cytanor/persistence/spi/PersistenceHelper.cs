/*
 * Static string helpers for persistence keys and event logs. checkName validates a key and makes
 * it an absolute slash-separated path, which resolve, getParentPath and getName then walk.
 * appendTo writes an event as a comma-separated row, quoting text through appendQuotedString, and
 * parseEventLine splits such a row back into fields. searchPatternToRegex turns a wildcard pattern
 * into a Java regular expression.
 */
using cytanor.lib.util;
using cytanor.logging;
using java.lang;
using java.time;
using java.time.format;
using java.util;

namespace cytanor.persistence.spi
{
	public abstract class PersistenceHelper : Object
    {
		/// <summary>
		/// Returns the text after the last '/'. With no slash, LastIndexOf gives -1, so the whole
		/// string comes back; "/a/b" gives "b".
		/// </summary>
		public static string getName(string path)
		{
			return path.Substring(path.LastIndexOf('/') + 1);
		}

		/// <summary>
		/// Allows only ASCII letters, digits, '/', '.' and the listed punctuation, treats
		/// backslashes as '/', and rejects ".." or "//" anywhere. For example "a\b/" becomes
		/// "/a/b", and "" becomes "/".
		/// </summary>
		public static string checkName(string path)
		{
			Objects.requireNonNull(path);
			path = path.Replace('\\', '/');
			int length = path.Length;
			for (int i = 0; i < length; i++)
			{
				char ch = path[i];
				switch (ch)
				{
				case ' ':
				case '(':
				case ')':
				case ',':
				case '-':
				case '<':
				case '>':
				case '_':
					break;
				case '*':
				case ':':
				case '?':
					throw new IllegalArgumentException("Invalid persistence key: " + path);
				case '.':
					if (i > 0 && path[i - 1] == '.')
					{
						throw new IllegalArgumentException("Invalid persistence key: " + path);
					}
					break;
				case '/':
					if (i > 0 && path[i - 1] == '/')
					{
						throw new IllegalArgumentException("Invalid persistence key: " + path);
					}
					break;
				default:
					if (ch >= '0' && ch <= '9')
					{
						break;
					}
					if (ch >= 'a' && ch <= 'z')
					{
						break;
					}
					if (ch >= 'A' && ch <= 'Z')
					{
						break;
					}
					throw new IllegalArgumentException("Invalid persistence key: " + path);
				}
			}
			// The length > 1 test keeps the root "/" from being cut to an empty string.
			if (length > 1 && path[length - 1] == '/')
			{
				path = path.Substring(0, length - 1);
			}
			if (path.Length == 0 || path[0] != '/')
			{
				path = '/' + path;
			}
			return path;
		}

		/// <summary>
		/// Doubles each inner quote CSV-style, so a"b is written as "a""b". A null value writes
		/// nothing, which leaves an empty field.
		/// </summary>
		public static void appendQuotedString(StringBuilder builder, string value)
		{
			if (value == null)
			{
				return;
			}
			builder.append('"');
			for (int i = 0; i < value.Length; i++)
			{
				int num = value[i];
				if (num == 34)
				{
					builder.append('"');
				}
				builder.append((char)num);
			}
			builder.append('"');
		}

		private PersistenceHelper()
		{
		}

		/// <summary>
		/// Joins a relative child onto parent, then removes each "/../" together with the segment
		/// before it, so "/a/b/../c" becomes "/a/c". A trailing "/.." drops the last segment but
		/// keeps the slash, so "/a/b/.." becomes "/a/". A "/../" at index 0 stops the loop and
		/// stays in place.
		/// </summary>
		public static string resolve(string parent, string child)
		{
			if (!child.StartsWith("/", System.StringComparison.Ordinal))
			{
				child = (parent.EndsWith("/", System.StringComparison.Ordinal) ? (parent + child) : (parent + '/' + child));
			}
			for (;;)
			{
				int num = child.IndexOf("/../", System.StringComparison.Ordinal);
				if (num <= 0)
				{
					if (!child.EndsWith("/..", System.StringComparison.Ordinal))
					{
						break;
					}
					int num2 = child.Length - 3;
					if (num2 <= 0)
					{
						break;
					}
					int num3 = child.LastIndexOf('/', num2 - 1);
					child = child.Substring(0, num3 + 1);
					break;
				}
				else
				{
					int num4 = child.LastIndexOf('/', num - 1);
					child = child.Substring(0, num4 + 1) + child.Substring(num + 4);
				}
			}
			return child;
		}

		/// <summary>
		/// Searching from the second-last character ignores a trailing slash. Both "/a/b/" and
		/// "/a/b" give "/a", "/a" gives "/", and "/" or a path with no slash gives null.
		/// </summary>
		public static string getParentPath(string path)
		{
			int num = path.Length < 2 ? -1 : path.LastIndexOf('/', path.Length - 2);
			if (num < 0)
			{
				return null;
			}
			if (num == 0)
			{
				return "/";
			}
			return path.Substring(0, num);
		}

		/// <summary>
		/// '*' becomes ".*", a run of n '?' becomes ".{n}", a bracket group is copied through its
		/// ']', and other characters go inside \Q...\E blocks. So "a*b??" gives
		/// "^\Qa\E.*\Qb\E.{2}", anchored only at the start.
		/// </summary>
		public static string searchPatternToRegex(string pattern)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append('^');
			bool flag = false;
			int length = pattern.Length;
			for (int i = 0; i < length; i++)
			{
				int num = pattern[i];
				switch (num)
				{
				case 42:
					if (flag)
					{
						stringBuilder.append("\\E");
						flag = false;
					}
					stringBuilder.append(".*");
					break;
				case 63:
				{
					if (flag)
					{
						stringBuilder.append("\\E");
						flag = false;
					}
					int num2 = 1;
					while (i + 1 < length && pattern[i + 1] == '?')
					{
						num2++;
						i++;
					}
					stringBuilder.append(".{").append(num2).append('}');
					break;
				}
				default:
					if (num == 91)
					{
						if (flag)
						{
							stringBuilder.append("\\E");
							flag = false;
						}
						stringBuilder.append((char)num);
						// Expects a closing ']'. Without one, the index runs past the end and
						// throws.
						while (num != 93)
						{
							num = pattern[++i];
							stringBuilder.append((char)num);
						}
					}
					else
					{
						if (!flag)
						{
							stringBuilder.append("\\Q");
							flag = true;
						}
						stringBuilder.append((char)num);
					}
					break;
				}
			}
			if (flag)
			{
				stringBuilder.append("\\E");
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// Writes the timestamp as an ISO-8601 instant, then account ID, display name, event,
		/// message and data, then any extra columns. With no account, both account fields stay
		/// empty, so the base column count is the same.
		/// </summary>
		public static void appendTo(StringBuilder builder, EventLog.EventData eventData)
		{
			DateTimeFormatter.ISO_INSTANT.formatTo(Instant.ofEpochMilli(eventData.getTimeMillis()), builder);
			builder.append(',');
			if (eventData.getAccount() == null)
			{
				builder.append(',');
			}
			else
			{
				PersistenceHelper.appendQuotedString(builder, eventData.getAccount().getID().toString());
				builder.append(',');
				PersistenceHelper.appendQuotedString(builder, eventData.getAccount().getDisplayName());
			}
			builder.append(',');
			PersistenceHelper.appendQuotedString(builder, eventData.getEvent());
			builder.append(',');
			PersistenceHelper.appendQuotedString(builder, eventData.getMessage());
			builder.append(',');
			PersistenceHelper.appendQuotedString(builder, eventData.getData());
			if (eventData.getExtraColumns() != null)
			{
				object[] extraColumns = eventData.getExtraColumns();
				int length = extraColumns.Length;
				for (int i = 0; i < length; i++)
				{
					object obj = extraColumns[i];
					builder.append(',');
					// Numbers are written unquoted, and null extra columns become empty fields.
					if (obj is Number)
					{
						builder.append(obj);
					}
					else if (obj != null)
					{
						PersistenceHelper.appendQuotedString(builder, obj.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Returns false only for an empty line. For example, a,"b,""c""" with three slots gives a,
		/// b,"c" and "". Missing fields are filled with "".
		/// </summary>
		public static bool parseEventLine(string line, string[] target)
		{
			if (StringFunctions.isEmpty(line))
			{
				return false;
			}
			int num = 0;
			bool flag = false;
			int length = line.Length;
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < length; i++)
			{
				int num2 = line[i];
				switch (num2)
				{
				case 34:
					if (flag)
					{
						int num3 = i + 1;
						if (num3 < length && line[num3] == '"')
						{
							i++;
							stringBuilder.append((char)num2);
						}
						else
						{
							flag = false;
						}
					}
					else
					{
						// An opening quote clears the buffer, which drops any text written earlier
						// in the same field.
						flag = true;
						stringBuilder.setLength(0);
					}
					break;
				case 44:
					if (flag)
					{
						stringBuilder.append((char)num2);
					}
					else
					{
						target[num++] = stringBuilder.toString();
						// Returns as soon as every slot is filled and ignores the rest of the
						// line.
						if (num == target.Length)
						{
							return true;
						}
						stringBuilder.setLength(0);
					}
					break;
				default:
					stringBuilder.append((char)num2);
					break;
				}
			}
			target[num++] = stringBuilder.toString();
			while (num < target.Length)
			{
				target[num++] = "";
			}
			return true;
		}
    }
}
