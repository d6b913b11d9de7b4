/*
 * Static helpers for servlet responses: they build redirect URLs that carry the incoming query
 * parameters, serve static bodies from URLs, files, resource files and persistence entries, and
 * serve uncached dynamic bodies. The static-content overloads funnel into the seven-argument
 * sendStaticContent. It sets the content type, calls checkLastModified for the Last-Modified and
 * Expires headers and a possible 304, skips the body for HEAD, and copies the stream through
 * sendBinaryData. A null source or a FileNotFoundException leads to the 404 page from
 * sendFileNotExist. Shared state is the servlet context set by setServletContext, one date
 * formatter per thread, and the query parameter names that parseQuery drops.
 */
namespace cytanor.shared.servlet
{
	using global::System;

	public class ServletUtils : global::java.lang.Object
	{
		private const string EXPIRES = "Expires";

		private const string LAST_MODIFIED = "last-modified";

		private const string IF_MODIFIED_SINCE = "If-Modified-Since";

		/// <summary>
		/// Set by setServletContext; getSessionClientCookie returns null while it is unset.
		/// </summary>
		private static global::javax.servlet.ServletContext servletContext;

		/// <summary>
		/// SimpleDateFormat keeps mutable state while formatting and parsing, so getFormatter gives
		/// each thread its own instance, created on first use.
		/// </summary>
		private static global::java.lang.ThreadLocal formatterHolder;

		/// <summary>
		/// Names that parseQuery drops from both the request query and the redirect target's own
		/// query; filled by the static constructor.
		/// </summary>
		private static string[] ignoredParameters;

		/// <summary>
		/// First tries redirectURL as an absolute URL. If that fails, it resolves redirectURL
		/// against the server prefix from getHttpServerPort plus the request URI, cut after its
		/// last match of the searched character; if that fails too, the string stays as given. The
		/// request's query parameters, minus ignored names, are then merged with the target's own,
		/// and target values win on equal names. Example: request query a=1&amp;b=2 and target
		/// x?b=9 give x?a=1&amp;b=9.
		/// </summary>
		public static string createRedirectURL(global::javax.servlet.http.HttpServletRequest request, string redirectURL)
		{
			try
			{
				// A relative target with no protocol makes the URL constructor throw
				// MalformedURLException, which switches to the fallback below.
				redirectURL = new global::java.net.URL(redirectURL).toString();
			}
			catch (global::java.net.MalformedURLException)
			{
				try
				{
					string requestURI = request.getRequestURI();
					// With a null request URI the relative redirectURL is kept unchanged.
					if (requestURI != null)
					{
						int num = global::java.lang.String.instancehelper_lastIndexOf(requestURI, 47);
						if (num >= 0)
						{
							requestURI = global::java.lang.String.instancehelper_substring(requestURI, 0, num + 1);
						}
						// The two-argument URL constructor resolves a relative target against the
						// base, so "next" against prefix/app/page becomes prefix/app/next.
						redirectURL = new global::java.net.URL(new global::java.net.URL(new global::java.lang.StringBuilder().append((object)global::cytanor.shared.servlet.ProxyHttpServletRequest.getHttpServerPort(request)).append(requestURI).toString()), redirectURL).toString();
					}
				}
				catch (global::java.net.MalformedURLException)
				{
				}
			}
			// Without a request query string the URL is returned as resolved, and its own query is
			// not reparsed.
			string queryString = request.getQueryString();
			if (queryString != null)
			{
				global::java.util.LinkedHashMap linkedHashMap = parseQuery(queryString);
				// If every request parameter was empty or ignored, the URL is returned as is, even
				// when it has its own query.
				if (linkedHashMap.size() > 0)
				{
					int num2 = global::java.lang.String.instancehelper_indexOf(redirectURL, 63);
					string value;
					if (num2 < 0)
					{
						value = redirectURL;
					}
					else
					{
						value = global::java.lang.String.instancehelper_substring(redirectURL, 0, num2);
						// Putting the target's pairs after the request's pairs lets a target value
						// replace a request value, while the name keeps its first position in the
						// LinkedHashMap.
						linkedHashMap.putAll(parseQuery(global::java.lang.String.instancehelper_substring(redirectURL, num2 + 1)));
					}
					global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(value);
					stringBuilder.append('?');
					global::java.util.Iterator iterator = linkedHashMap.entrySet().iterator();
					while (true)
					{
						if (!iterator.hasNext())
						{
							break;
						}
						global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
						// Names and values are appended exactly as parsed, with no encoding.
						stringBuilder.append((string)entry.getKey()).append('=').append((string)entry.getValue()).append('&');
					}
					// Drops the trailing '&'. The map held at least one pair before putAll, so a
					// pair was always appended.
					stringBuilder.deleteCharAt(stringBuilder.length() - 1);
					redirectURL = stringBuilder.toString();
				}
			}
			return redirectURL;
		}

		public static global::javax.servlet.ServletContext getServletContext()
		{
			return ServletUtils.servletContext;
		}

		public static string getMimeType(string fileName)
		{
			return global::cytanor.http.utils.MimeTypes.getMimeType(fileName);
		}

		/// <summary>
		/// Names servletPath plus pathInfo in a small HTML 404 page; the path is HTML-encoded
		/// before it is embedded in both the title and the heading.
		/// </summary>
		public static void sendFileNotExist(global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			string pathInfo = req.getPathInfo();
			string servletPath = req.getServletPath();
			string text = (pathInfo != null) ? new global::java.lang.StringBuilder().append(servletPath).append(pathInfo).toString() : servletPath;
			string text2 = global::cytanor.lib.util.StringFunctions.encodeHTML(text);
			string text3 = new global::java.lang.StringBuilder().append("<html><head><title>File not found: ").append(text2).append("</title></head>\n<body><h1>404 File not found: ").append(text2).append("</h1></body></html>").toString();
			// An IllegalStateException from setting the type or status is swallowed, so the page
			// body is still written.
			try
			{
				res.setContentType("text/html");
				res.setStatus(global::javax.servlet.http.HttpServletResponse__Fields.SC_NOT_FOUND);
			}
			catch (global::java.lang.IllegalStateException)
			{
			}
			// The page is written as UTF-8 bytes, but the content type set above names no charset.
			res.getOutputStream().write(global::java.lang.String.instancehelper_getBytes(text3, global::java.nio.charset.StandardCharsets.UTF_8));
		}

		/// <summary>
		/// A null URL gives the 404 page; otherwise the URL's connection goes to the URLConnection
		/// overload.
		/// </summary>
		public static void sendStaticContent(global::java.net.URL url, global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			if (url == null)
			{
				global::cytanor.shared.servlet.ServletUtils.sendFileNotExist(req, res);
			}
			else
			{
				global::cytanor.shared.servlet.ServletUtils.sendStaticContent(url.openConnection(), req, res);
			}
		}

		public static void setServletContext(global::javax.servlet.ServletContext servletContext)
		{
			ServletUtils.servletContext = servletContext;
		}

		/// <summary>
		/// Splits on '&amp;', skips empty segments and splits each segment at its first '='. A
		/// segment without '=' gets an empty value, and a later duplicate name overwrites the
		/// earlier value. Example: "a=1&amp;&amp;b&amp;c=x=y" gives a→1, b→"", c→"x=y". Values are
		/// not URL-decoded.
		/// </summary>
		private static global::java.util.LinkedHashMap parseQuery(string str)
		{
			string[] array = global::java.lang.String.instancehelper_split(str, "&");
			global::java.util.LinkedHashMap linkedHashMap = new global::java.util.LinkedHashMap();
			for (int num = 0; num < array.Length; num++)
			{
				string text = array[num];
				if (global::java.lang.String.instancehelper_length(text) == 0)
				{
					continue;
				}
				int num2 = global::java.lang.String.instancehelper_indexOf(text, 61);
				string text2;
				string value;
				if (num2 >= 0)
				{
					text2 = global::java.lang.String.instancehelper_substring(text, 0, num2);
					value = global::java.lang.String.instancehelper_substring(text, num2 + 1);
				}
				else
				{
					text2 = text;
					value = "";
				}
				bool ignored = false;
				// Linear, case-sensitive comparison against every ignored name.
				for (int i = 0; i < ServletUtils.ignoredParameters.Length; i++)
				{
					if (global::java.lang.String.instancehelper_equals(text2, ServletUtils.ignoredParameters[i]))
					{
						ignored = true;
						break;
					}
				}
				if (!ignored)
				{
					linkedHashMap.put(text2, value);
				}
			}
			return linkedHashMap;
		}

		/// <summary>
		/// The default cache time of 600000 ms puts Expires ten minutes ahead.
		/// </summary>
		public static bool checkLastModified(global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res, long lastModifiedMillis)
		{
			return global::cytanor.shared.servlet.ServletUtils.checkLastModified(req, res, lastModifiedMillis, 600000);
		}

		/// <summary>
		/// Always sets Last-Modified, and for a positive cacheTime also sets Expires to now plus
		/// cacheTime milliseconds. It returns true after setting 304 only when If-Modified-Since
		/// equals lastModifiedMillis to the second. A later or earlier header date, a missing
		/// header or an unparseable one returns false, and the caller then sends the body.
		/// </summary>
		public static bool checkLastModified(global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res, long lastModifiedMillis, int cacheTime)
		{
			global::java.text.SimpleDateFormat formatter = global::cytanor.shared.servlet.ServletUtils.getFormatter();
			global::java.util.Date date = new global::java.util.Date(lastModifiedMillis);
			res.setHeader(global::cytanor.shared.servlet.ServletUtils.LAST_MODIFIED, formatter.format(date));
			if (cacheTime > 0)
			{
				global::javax.servlet.http.HttpServletResponse httpServletResponse = res;
				string text = global::cytanor.shared.servlet.ServletUtils.EXPIRES;
				global::java.text.SimpleDateFormat simpleDateFormat = formatter;
				httpServletResponse.setHeader(text, simpleDateFormat.format(new global::java.util.Date(global::java.lang.System.currentTimeMillis() + cacheTime)));
			}
			string header = req.getHeader(global::cytanor.shared.servlet.ServletUtils.IF_MODIFIED_SINCE);
			if (header != null)
			{
				try
				{
					global::java.util.Date date2 = formatter.parse(header);
					// Both times are cut to whole seconds because the formatted date has no
					// milliseconds; 1500 ms and 1999 ms both become 1 and match.
					if (date2.getTime() / 1000L == date.getTime() / 1000L)
					{
						try
						{
							// On a committed response the exception is only logged at debug level,
							// and true is still returned.
							res.setStatus(global::javax.servlet.http.HttpServletResponse__Fields.SC_NOT_MODIFIED);
						}
						catch (global::java.lang.IllegalStateException e)
						{
							global::cytanor.logging.LogManager.getConfigLogger().debug(e);
						}
						return true;
					}
				}
				catch (global::java.text.ParseException)
				{
				}
			}
			return false;
		}

		/// <summary>
		/// The US locale and GMT zone fix day names, month names and offset to the header date
		/// pattern. Later calls on the same thread reuse the instance stored in formatterHolder.
		/// </summary>
		public static global::java.text.SimpleDateFormat getFormatter()
		{
			global::java.text.SimpleDateFormat simpleDateFormat = (global::java.text.SimpleDateFormat)global::cytanor.shared.servlet.ServletUtils.formatterHolder.get();
			if (simpleDateFormat == null)
			{
				simpleDateFormat = new global::java.text.SimpleDateFormat("EEE, dd MMM yyyy HH:mm:ss 'GMT'", global::java.util.Locale.US);
				simpleDateFormat.setTimeZone(global::java.util.TimeZone.getTimeZone("GMT"));
				global::cytanor.shared.servlet.ServletUtils.formatterHolder.set(simpleDateFormat);
			}
			return simpleDateFormat;
		}

		/// <summary>
		/// Copies input to out and then closes input. If both the copy and the close fail, the
		/// close failure is attached to the copy failure as suppressed. An IOException that
		/// isClientAbort recognises is swallowed; any other is rethrown. out is never closed here.
		/// </summary>
		public static void sendBinaryData(global::java.io.InputStream input, global::java.io.OutputStream @out)
		{
			try
			{
				global::java.io.InputStream inputStream = input;
				global::System.Exception ex = null;
				try
				{
					global::cytanor.lib.util.IOFunctions.copyData(inputStream, @out);
				}
				catch (global::System.Exception ex2)
				{
					ex = ex2;
					throw;
				}
				finally
				{
					if (inputStream != null)
					{
						if (ex != null)
						{
							try
							{
								inputStream.close();
							}
							catch (global::System.Exception ex3)
							{
								global::java.lang.Throwable.instancehelper_addSuppressed(ex, ex3);
							}
						}
						else
						{
							inputStream.close();
						}
					}
				}
			}
			catch (global::java.io.IOException ex4)
			{
				if (!global::cytanor.http.error.ServletErrorHandler.isClientAbort(ex4))
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Sends to the response's own output stream.
		/// </summary>
		public static void sendStaticContent(string mimeType, long lastModifiedMillis, int contentLength, global::java.io.InputStream input, global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			global::cytanor.shared.servlet.ServletUtils.sendStaticContent(mimeType, lastModifiedMillis, contentLength, input, req, res, res.getOutputStream());
		}

		/// <summary>
		/// Content type is set only when mimeType is not null, and checkLastModified with its
		/// default cache time decides between 304 and a body. HEAD gets headers only, and
		/// Content-Length is set only when it is above zero. input is not closed here; when a body
		/// is copied, sendBinaryData closes it.
		/// </summary>
		public static void sendStaticContent(string mimeType, long lastModifiedMillis, int contentLength, global::java.io.InputStream input, global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res, global::java.io.OutputStream outputStream)
		{
			if (mimeType != null)
			{
				res.setContentType(mimeType);
			}
			if (!global::cytanor.shared.servlet.ServletUtils.checkLastModified(req, res, lastModifiedMillis))
			{
				if (!global::java.lang.String.instancehelper_equals("HEAD", req.getMethod()))
				{
					if (contentLength > 0)
					{
						res.setContentLength(contentLength);
					}
					global::cytanor.shared.servlet.ServletUtils.sendBinaryData(input, outputStream);
					outputStream.flush();
				}
			}
		}

		/// <summary>
		/// The MIME type is taken from the URL's file part. If conn.getContentLength reports a
		/// length that is not above zero, Content-Length stays unset.
		/// </summary>
		public static void sendStaticContent(global::java.net.URLConnection conn, global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			string mimeType = global::cytanor.shared.servlet.ServletUtils.getMimeType(conn.getURL().getFile());
			// The stream returned by the connection is closed here once sending is done, also
			// when no body is copied.
			global::java.io.InputStream inputStream = conn.getInputStream();
			try
			{
				global::cytanor.shared.servlet.ServletUtils.sendStaticContent(mimeType, conn.getLastModified(), conn.getContentLength(), inputStream, req, res);
			}
			finally
			{
				if (inputStream != null)
				{
					inputStream.close();
				}
			}
		}

		public ServletUtils()
		{
		}

		/// <summary>
		/// sendBinaryData closes the connection's stream once copying ends.
		/// </summary>
		public static void sendBinaryData(global::java.net.URLConnection conn, global::java.io.OutputStream @out)
		{
			global::cytanor.shared.servlet.ServletUtils.sendBinaryData(conn.getInputStream(), @out);
		}

		/// <summary>
		/// A null file gives the 404 page. The stream is closed in finally, and the length is
		/// narrowed to int before use.
		/// </summary>
		public static void sendStaticContent(global::cytanor.plugin.fs.ResourceFile file, global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			if (file == null)
			{
				global::cytanor.shared.servlet.ServletUtils.sendFileNotExist(req, res);
			}
			else
			{
				string mimeType = global::cytanor.shared.servlet.ServletUtils.getMimeType(file.getName());
				try
				{
					global::java.io.InputStream inputStream = file.getInputStream();
					try
					{
						global::cytanor.shared.servlet.ServletUtils.sendStaticContent(mimeType, file.lastModified(), (int)file.length(), inputStream, req, res);
					}
					finally
					{
						if (inputStream != null)
						{
							inputStream.close();
						}
					}
				}
				catch (global::java.io.FileNotFoundException)
				{
					// Only FileNotFoundException maps to the 404 page; other IOExceptions
					// propagate to the caller.
					ServletUtils.sendFileNotExist(req, res);
				}
				file.getName();
			}
		}

		/// <summary>
		/// Opening FileInputStream throws FileNotFoundException for a file that cannot be opened,
		/// and the catch below turns that into the 404 page. If both sending and closing fail, the
		/// close failure is added to the sending failure as suppressed.
		/// </summary>
		public static void sendStaticContent(global::java.io.File file, global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			if (file == null)
			{
				global::cytanor.shared.servlet.ServletUtils.sendFileNotExist(req, res);
			}
			else
			{
				string mimeType = global::cytanor.shared.servlet.ServletUtils.getMimeType(file.getName());
				try
				{
					global::java.io.FileInputStream fileInputStream = new global::java.io.FileInputStream(file);
					global::System.Exception ex = null;
					try
					{
						global::cytanor.shared.servlet.ServletUtils.sendStaticContent(mimeType, file.lastModified(), (int)file.length(), fileInputStream, req, res);
					}
					catch (global::System.Exception ex2)
					{
						ex = ex2;
						throw;
					}
					finally
					{
						if (fileInputStream != null)
						{
							if (ex != null)
							{
								try
								{
									fileInputStream.close();
								}
								catch (global::System.Exception ex3)
								{
									global::java.lang.Throwable.instancehelper_addSuppressed(ex, ex3);
								}
							}
							else
							{
								fileInputStream.close();
							}
						}
					}
				}
				catch (global::java.io.FileNotFoundException)
				{
					ServletUtils.sendFileNotExist(req, res);
				}
			}
		}

		/// <summary>
		/// Follows the same pattern as the File overload, using the entry's size narrowed to int.
		/// </summary>
		public static void sendStaticContent(global::cytanor.persistence.PersistenceEntry entry, global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			if (entry == null)
			{
				global::cytanor.shared.servlet.ServletUtils.sendFileNotExist(req, res);
			}
			else
			{
				string mimeType = global::cytanor.shared.servlet.ServletUtils.getMimeType(entry.getName());
				try
				{
					global::java.io.InputStream inputStream = entry.getInputStream();
					global::System.Exception ex = null;
					try
					{
						global::cytanor.shared.servlet.ServletUtils.sendStaticContent(mimeType, entry.lastModified(), (int)entry.size(), inputStream, req, res);
					}
					catch (global::System.Exception ex2)
					{
						ex = ex2;
						throw;
					}
					finally
					{
						if (inputStream != null)
						{
							if (ex != null)
							{
								try
								{
									inputStream.close();
								}
								catch (global::System.Exception ex3)
								{
									global::java.lang.Throwable.instancehelper_addSuppressed(ex, ex3);
								}
							}
							else
							{
								inputStream.close();
							}
						}
					}
				}
				catch (global::java.io.FileNotFoundException)
				{
					ServletUtils.sendFileNotExist(req, res);
				}
			}
		}

		public static void sendDynamicContent(string mimeType, int contentLength, global::java.io.InputStream input, global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			if (mimeType != null)
			{
				res.setContentType(mimeType);
			}
			res.setHeader("Cache-Control", "no-cache, no-store, must-revalidate");
			res.setHeader("Pragma", "no-cache");
			res.setHeader(global::cytanor.shared.servlet.ServletUtils.EXPIRES, "0");
			if (!global::java.lang.String.instancehelper_equals("HEAD", req.getMethod()))
			{
				if (contentLength > 0)
				{
					res.setContentLength(contentLength);
				}
				global::javax.servlet.ServletOutputStream outputStream = res.getOutputStream();
				global::cytanor.shared.servlet.ServletUtils.sendBinaryData(input, outputStream);
				outputStream.flush();
			}
		}

		/// <summary>
		/// Returns "cookieName=sessionId" for an existing session, using the cookie name from the
		/// session cookie config. getSession(false) keeps a new session from being created. It
		/// returns null for a null request, no session or no stored context.
		/// </summary>
		public static string getSessionClientCookie(global::javax.servlet.http.HttpServletRequest req)
		{
			if (req == null)
			{
				return null;
			}
			global::javax.servlet.http.HttpSession session = req.getSession(false);
			if (session == null)
			{
				return null;
			}
			if (ServletUtils.servletContext == null)
			{
				return null;
			}
			string name = ServletUtils.servletContext.getSessionCookieConfig().getName();
			return new global::java.lang.StringBuilder().append(name).append("=").append(session.getId()).toString();
		}

		/// <summary>
		/// Keeps only the first value of each parameter, via getParameter, and logs every pair when
		/// debug logging is on. A null value is skipped because Properties, being a Hashtable,
		/// rejects null values.
		/// </summary>
		public static global::java.util.Properties getAllParameters(global::javax.servlet.http.HttpServletRequest req)
		{
			global::cytanor.logging.Logger applicationLogger = global::cytanor.logging.LogManager.getApplicationLogger();
			global::java.util.Properties properties = new global::java.util.Properties();
			global::java.util.Enumeration parameterNames = req.getParameterNames();
			while (parameterNames.hasMoreElements())
			{
				string text = (string)parameterNames.nextElement();
				string parameter = req.getParameter(text);
				if (applicationLogger.isDebug())
				{
					applicationLogger.debug(new global::java.lang.StringBuilder().append("Property:").append(text).append("=").append(parameter).toString());
				}
				if (parameter != null)
				{
					properties.put(text, parameter);
				}
			}
			return properties;
		}

		static ServletUtils()
		{
			ServletUtils.formatterHolder = new global::java.lang.ThreadLocal();
			ServletUtils.ignoredParameters = new string[]
			{
				"RequestPage",
				"context",
				"application_context",
				"http_server_port",
				"http_server"
			};
		}
	}
}
