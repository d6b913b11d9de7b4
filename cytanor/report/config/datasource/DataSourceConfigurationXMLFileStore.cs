/*
 * Reads and writes data source configurations as XML text. Saving writes a
 * DataSourceConfigurations root holding one DataSourceConfiguration element per non-null
 * configuration, each with property elements whose name and value attributes are escaped by
 * xmlEncode. A key equal to "password", ignoring case, is left out unless isSavePassword is true;
 * otherwise its value goes through Encryption.encrypt. Reading parses with ConfigParser, checks
 * element names, decodes attributes with xmlDecode and runs password values through
 * Encryption.decrypt. Any failure while reading or saving a list surfaces as a report exception.
 */
using cytanor.@error;
using cytanor.id;
using cytanor.lib.io;
using cytanor.lib.util;
using cytanor.report;
using cytanor.report.i18n;
using java.io;
using java.util;


namespace cytanor.report.config.datasource
{
	public class DataSourceConfigurationXMLFileStore : java.lang.Object
	{
		public static string xmlDecode(string s)
		{
			s = s.Replace("&quot;", "\"");
			s = s.Replace("&gt;", ">");
			s = s.Replace("&lt;", "<");
			// "&amp;" is replaced last so that an escaped "&amp;lt;" becomes "&lt;" and not "<".
			// The order reverses xmlEncode for these four entities only.
			s = s.Replace("&amp;", "&");
			return s;
		}

		public static string xmlEncode(string s)
		{
			// The capacity is only a starting size, since each escaped character grows the output,
			// e.g. "a<b" (3 chars) becomes "a&lt;b" (6 chars).
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(s.Length);
			char[] charArray = s.ToCharArray();
			for (int i = 0; i < charArray.Length; i++)
			{
				char ch = charArray[i];
				switch (ch)
				{
					case '"':
						stringBuffer.append("&quot;");
						break;
					case '&':
						stringBuffer.append("&amp;");
						break;
					case '<':
						stringBuffer.append("&lt;");
						break;
					case '>':
						stringBuffer.append("&gt;");
						break;
					default:
						stringBuffer.append(ch);
						break;
				}
			}
			return stringBuffer.toString();
		}

		/// <summary>
		/// Wraps the string as a CharSequence so it can be passed to Appendable.append.
		/// </summary>
		private static void Write(java.lang.Appendable target, string text)
		{
			target.append(java.lang.CharSequence.Cast(text));
		}

		/// <summary>
		/// depth sets the indent of the opening and closing tags; property lines are indented one
		/// level deeper.
		/// </summary>
		public static void saveToReportXMLFile(DataSourceConfiguration dsc, java.lang.Appendable fsb, int depth)
		{
			try
			{
				Write(fsb, BaseUtils.getIndent(depth));
				Write(fsb, "<DataSourceConfiguration name=\"");
				Write(fsb, xmlEncode(dsc.getConfigurationName()));
				Write(fsb, "\">\n");
				Properties properties = dsc.getProperties();
				bool savePassword = dsc.isSavePassword();
				// Keys are copied into an array first, so output order follows the Properties key
				// set rather than insertion order.
				object[] array = properties.keySet().toArray();
				depth++;
				for (int i = 0; i < array.Length; i++)
				{
					string key = array[i].ToString();
					string text = properties.getProperty(key);
					// A key with no string value is written with an empty value attribute.
					if (text == null)
					{
						text = "";
					}
					if (string.Equals(key, "password", System.StringComparison.OrdinalIgnoreCase))
					{
						// With savePassword false the password line is skipped entirely, so a
						// later read yields no password property.
						if (!savePassword)
						{
							continue;
						}
						text = Encryption.encrypt(text);
					}
					string s = xmlEncode(key);
					string s2 = xmlEncode(text);
					Write(fsb, BaseUtils.getIndent(depth));
					Write(fsb, "<property name=\"");
					Write(fsb, s);
					Write(fsb, "\" value=\"");
					Write(fsb, s2);
					Write(fsb, "\"/>");
					Write(fsb, "\n");
				}
				depth += -1;
				Write(fsb, BaseUtils.getIndent(depth));
				Write(fsb, "</DataSourceConfiguration>\n");
			}
			catch (IOException ex)
			{
				ErrorCode.throwAny(ex);
			}
		}

		public DataSourceConfigurationXMLFileStore()
		{
		}

		public virtual DataSourceConfiguration[] readDataSourceConfigurationFromXML(InputStream input, int scope)
		{
			try
			{
				ConfigParser parser = new ConfigParser();
				ConfigNode root = parser.Parse(input);
				// The root must be named DataSourceConfigurations, and each of its children must
				// be a DataSourceConfiguration element, or the whole read fails.
				if (root == null || !"DataSourceConfigurations".Equals(root.getName()))
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fqz, new object[1]
					{
						""
					});
				}
				ElementList children = root.GetChildNodes();
				DataSourceConfiguration[] array = new DataSourceConfiguration[children.Count()];
				for (int i = 0; i < array.Length; i++)
				{
					ConfigNode child = children.GetElement(i);
					// Configurations read in a list get a null GUID.
					array[i] = ParseConfiguration(child, scope, null);
				}
				return array;
			}
			catch (System.Exception ex)
			{
				// This also catches the report exception thrown above, so callers get a report
				// exception wrapping the original error.
				throw ReportExceptionFactory.createReportExceptionWithCause(ex, ReportErrorCode.fqz, new object[1]
				{
					""
				});
			}
		}

		internal virtual DataSourceConfiguration ReadDataSourceConfiguration(InputStream @is, int scope, GUID guid)
		{
			try
			{
				ConfigParser parser = new ConfigParser();
				// Unlike the list reader, the parsed root itself must be the
				// DataSourceConfiguration element, and the given guid is kept.
				return ParseConfiguration(parser.Parse(@is), scope, guid);
			}
			catch (System.Exception ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex, ReportErrorCode.fqz, new object[1]
				{
					""
				});
			}
		}

		public virtual void saveDataSourceConfigurationToXML(DataSourceConfiguration[] configs, OutputStream fos)
		{
			try
			{
				UTF8StreamWriter writer = new UTF8StreamWriter(fos);
				try
				{
					Write(writer, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<DataSourceConfigurations>\n");
					for (int i = 0; i < configs.Length; i++)
					{
						DataSourceConfiguration config = configs[i];
						if (config != null)
						{
							// Null entries are skipped, and each configuration is written one
							// indent level inside the root.
							saveToReportXMLFile(config, writer, 1);
						}
					}
					Write(writer, "</DataSourceConfigurations>");
				}
				finally
				{
					// The writer is closed in the finally block even when writing fails.
					writer.close();
				}
			}
			catch (System.Exception ex)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		private DataSourceConfiguration ParseConfiguration(ConfigNode node, int scope, GUID guid)
		{
			if (node == null || !"DataSourceConfiguration".Equals(node.getName()))
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fqz, new object[1]
				{
					""
				});
			}
			string encodedName = node.GetProperty("name");
			string name = xmlDecode(encodedName);
			DataSourceConfiguration dsc = new DataSourceConfiguration(name, scope, guid);
			ElementList children = node.GetChildNodes();
			for (int i = 0; i < children.Count(); i++)
			{
				ConfigNode child = children.GetElement(i);
				// Child tag names are not checked; every child is read as a property from its name
				// and value attributes.
				string encodedKey = child.GetProperty("name");
				string encodedValue = child.GetProperty("value");
				string s = xmlDecode(encodedKey);
				string s2 = xmlDecode(encodedValue);
				// The password is decrypted on every read, whatever the savePassword setting was
				// when it was written.
				if (string.Equals(s, "password", System.StringComparison.OrdinalIgnoreCase))
				{
					s2 = Encryption.decrypt(s2);
				}
				dsc.addProperty(s, s2);
			}
			return dsc;
		}
	}
}
