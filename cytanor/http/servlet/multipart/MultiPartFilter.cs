using System.Collections.Generic;
using javax.servlet;
using javax.servlet.http;

namespace cytanor.http.servlet.multipart
{
	/// <summary>
	/// Makes the fields of a multipart/form-data request (a form with file uploads) readable as
	/// request parameters, next to the query string's. A file field's parameter value is the file
	/// name and its content is the request attribute of the field's name (a byte[]). The body is
	/// read on the first parameter or attribute lookup; a servlet that reads the body itself
	/// before that is not affected. Other requests pass unchanged.
	/// </summary>
	public class MultiPartFilter : java.lang.Object, Filter
	{
		public MultiPartFilter()
		{
		}

		public virtual void init(FilterConfig filterConfig)
		{
		}

		public virtual void destroy()
		{
		}

		public virtual void doFilter(ServletRequest request, ServletResponse response, FilterChain chain)
		{
			string contentType = request.getContentType();
			if (request is HttpServletRequest && contentType != null && contentType.ToLowerInvariant().StartsWith("multipart/form-data"))
			{
				request = new MultiPartRequest((HttpServletRequest)request, contentType);
			}
			chain.doFilter(request, response);
		}

		// The boundary parameter of a multipart content type, or null.
		internal static string boundaryOf(string contentType)
		{
			foreach (string part in contentType.Split(';'))
			{
				string p = part.Trim();
				if (p.StartsWith("boundary=", global::System.StringComparison.OrdinalIgnoreCase))
				{
					return p.Substring(9).Trim('"');
				}
			}
			return null;
		}

		// A parameter (name="...") of a Content-Disposition header, or null.
		internal static string dispositionParameter(string disposition, string name)
		{
			foreach (string part in disposition.Split(';'))
			{
				string p = part.Trim();
				if (p.StartsWith(name + "=", global::System.StringComparison.OrdinalIgnoreCase))
				{
					return p.Substring(name.Length + 1).Trim('"');
				}
			}
			return null;
		}

		private static int indexOf(byte[] data, byte[] pattern, int from)
		{
			for (int i = from; i <= data.Length - pattern.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j])
				{
					j++;
				}
				if (j == pattern.Length)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Splits a multipart body into its fields: text fields go into parameters, file fields
		/// into parameters (the file name) and files (the content).
		/// </summary>
		internal static void parse(byte[] body, string boundary, global::System.Text.Encoding encoding, Dictionary<string, List<string>> parameters, Dictionary<string, byte[]> files)
		{
			byte[] delimiter = global::System.Text.Encoding.ASCII.GetBytes("--" + boundary);
			byte[] headerEnd = { 13, 10, 13, 10 };
			int start = indexOf(body, delimiter, 0);
			while (start >= 0)
			{
				int partStart = start + delimiter.Length;
				if (partStart + 1 < body.Length && body[partStart] == '-' && body[partStart + 1] == '-')
				{
					break;
				}
				partStart += 2;
				int next = indexOf(body, delimiter, partStart);
				if (next < 0)
				{
					break;
				}
				int headersEnd = indexOf(body, headerEnd, partStart);
				if (headersEnd >= 0 && headersEnd < next)
				{
					string headers = global::System.Text.Encoding.UTF8.GetString(body, partStart, headersEnd - partStart);
					int contentStart = headersEnd + 4;
					int contentLength = global::System.Math.Max(0, next - 2 - contentStart);
					string name = null, fileName = null;
					foreach (string line in headers.Split("\r\n"))
					{
						if (line.StartsWith("Content-Disposition:", global::System.StringComparison.OrdinalIgnoreCase))
						{
							name = dispositionParameter(line.Substring(20), "name");
							fileName = dispositionParameter(line.Substring(20), "filename");
						}
					}
					if (name != null)
					{
						List<string> values;
						if (!parameters.TryGetValue(name, out values))
						{
							parameters[name] = values = new List<string>();
						}
						if (fileName != null)
						{
							byte[] content = new byte[contentLength];
							global::System.Array.Copy(body, contentStart, content, 0, contentLength);
							files[name] = content;
							values.Add(fileName);
						}
						else
						{
							values.Add(encoding.GetString(body, contentStart, contentLength));
						}
					}
				}
				start = next;
			}
		}

		internal sealed class MultiPartRequest : HttpServletRequestWrapper
		{
			private readonly string contentType;

			private java.util.Map parameterMap;

			internal MultiPartRequest(HttpServletRequest request, string contentType) : base(request)
			{
				this.contentType = contentType;
			}

			private java.util.Map parameters()
			{
				if (parameterMap != null)
				{
					return parameterMap;
				}
				java.util.LinkedHashMap map = new java.util.LinkedHashMap();
				java.util.Map original = base.getParameterMap();
				if (original != null)
				{
					map.putAll(original);
				}
				string boundary = boundaryOf(contentType);
				if (boundary != null)
				{
					java.io.InputStream input = base.getInputStream();
					global::System.IO.MemoryStream buffer = new global::System.IO.MemoryStream();
					byte[] chunk = new byte[8192];
					int n;
					while ((n = input.read(chunk, 0, chunk.Length)) > 0)
					{
						buffer.Write(chunk, 0, n);
					}
					string charset = getCharacterEncoding();
					global::System.Text.Encoding encoding = charset == null ? global::System.Text.Encoding.UTF8 : global::System.Text.Encoding.GetEncoding(charset);
					Dictionary<string, List<string>> fields = new Dictionary<string, List<string>>();
					Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
					parse(buffer.ToArray(), boundary, encoding, fields, files);
					foreach (KeyValuePair<string, List<string>> field in fields)
					{
						List<string> values = new List<string>();
						string[] existing = (string[])map.get(field.Key);
						if (existing != null)
						{
							values.AddRange(existing);
						}
						values.AddRange(field.Value);
						map.put(field.Key, values.ToArray());
					}
					foreach (KeyValuePair<string, byte[]> file in files)
					{
						setAttribute(file.Key, file.Value);
					}
				}
				parameterMap = map;
				return map;
			}

			public override string getParameter(string name)
			{
				string[] values = (string[])parameters().get(name);
				return values == null || values.Length == 0 ? null : values[0];
			}

			public override string[] getParameterValues(string name)
			{
				return (string[])parameters().get(name);
			}

			public override java.util.Enumeration getParameterNames()
			{
				return java.util.Collections.enumeration(parameters().keySet());
			}

			public override java.util.Map getParameterMap()
			{
				return java.util.Collections.unmodifiableMap(parameters());
			}

			// A file's content is an attribute, so looking one up reads the body first too.
			public override object getAttribute(string name)
			{
				parameters();
				return base.getAttribute(name);
			}
		}
	}
}
