/*
 * Fetches report pages, page counts, group trees, search hits, font data and export streams from a
 * report server over HTTP, as an implementation of RenderData. The URL passed in is split at '?':
 * the part up to and including '?' becomes reportUrl, and the query is parsed into
 * reportProperties. Every request then carries these properties together with viewer, vgen,
 * timezone and a cmd value. Each server request goes through RequestData, which first tries
 * FetchResponse with a form POST. It falls back to a GET with the parameters in the URL when the
 * POST fails without a redirect to follow, or when its body fails an Adler-32 checksum.
 * FetchResponse opens the connection, retries with Basic credentials, keeps the session cookie,
 * unwraps gzip and checks the MIME type against the expected format. An export needs
 * getExportChunkCount before getNextExportChunk, and stop() raises the shared canceled flag and
 * disconnects the connections registered since the last stop.
 */
using System;
using IKVM.Runtime;


#pragma warning disable 1591

namespace cytanor.viewer
{
	public class URLRenderData : global::java.lang.Object, RenderData
	{
		/// <summary>
		/// Localized text logged each time a socket timeout or an HTTP 504 is swallowed.
		/// </summary>
		private static string TimeoutIgnoredMessage;

		/// <summary>
		/// Maps a response content type, with any ';' parameters removed, to a short format name
		/// that FetchResponse and the error path of RequestData compare with the expected format;
		/// filled once by the static constructor.
		/// </summary>
		private static global::java.util.Hashtable MimeTypeExtensions;

		/// <summary>
		/// Report parameters sent with every request; keys from the URL or from setReportProperty
		/// are lower-cased, and values are encoded only when a request is built.
		/// </summary>
		private readonly global::java.util.Properties reportProperties;

		/// <summary>
		/// Request built by getExportChunkCount; stays null until then, and getNextExportChunk
		/// refuses to run while it is null.
		/// </summary>
		private global::java.util.Properties exportProperties;

		/// <summary>
		/// Whether the server should prompt for parameters on refresh; sent only with the first
		/// page request after refreshPageData.
		/// </summary>
		private bool promptOnRefreshEnabled;

		private string reportTitle;

		private string reportUrl;

		/// <summary>
		/// Seconds since the epoch at construction, sent as vgen on every request; getCopy gets a
		/// new value.
		/// </summary>
		private long viewerGeneration;

		private string timeZoneId;

		/// <summary>
		/// Set by refreshPageData and cleared by the next CreatePageProperties call, so only one
		/// request carries promptOnRefresh.
		/// </summary>
		private bool isRefresh;

		/// <summary>
		/// Set by stop(); CheckCanceled turns it into a ViewerException once and clears it, and
		/// RequestData reads it to decide whether to try another method.
		/// </summary>
		private bool canceled;

		/// <summary>
		/// Open response of the current export; null when none was requested, after the last chunk,
		/// or after reset().
		/// </summary>
		private ResponseReader exportReader;

		/// <summary>
		/// When true, every request is a GET with no URL length limit, responses skip the checksum
		/// test, and errors are not retried with another method.
		/// </summary>
		private bool forceUseGet;

		/// <summary>
		/// Value of the Cookie request header; replaced by FetchResponse whenever the server sets a
		/// cookie.
		/// </summary>
		private string cookieHeader;

		private global::javax.net.ssl.SSLSocketFactory socketFactory;

		private global::javax.net.ssl.HostnameVerifier hostVerifier;

		/// <summary>
		/// Used as a weak set of the connections passed to PrepareConnection, so stop() can
		/// disconnect them; guarded by connectionLock and replaced, not cleared, by stop().
		/// </summary>
		private global::java.util.WeakHashMap openConnections;

		private readonly object connectionLock;

		/// <summary>
		/// Clears a pending cancel without raising the ViewerException that CheckCanceled would.
		/// </summary>
		internal virtual void ClearCancel()
		{
			canceled = false;
		}

		/// <summary>
		/// Builds an instance for a full request URL; setReportLocation moves the query, if any,
		/// into the report properties.
		/// </summary>
		public URLRenderData(string requestURL)
		{
			reportProperties = new global::java.util.Properties();
			viewerGeneration = global::java.lang.System.currentTimeMillis() / 1000L;
			timeZoneId = global::java.util.TimeZone.getDefault().getID();
			openConnections = new global::java.util.WeakHashMap();
			connectionLock = new global::java.lang.Object();
			setReportLocation(requestURL);
		}

		/// <summary>
		/// Builds the properties of a page command such as get_pg, rfsh or stop; str is the cmd
		/// value and i the page number.
		/// </summary>
		private global::java.util.Properties CreatePageProperties(string str, int i)
		{
			global::java.util.Properties properties = CreateRequestProperties();
			// promptOnRefresh goes out as 1 or 0 only while isRefresh is set; other requests leave
			// it out.
			if (isRefresh && isPromptOnRefresh())
			{
				properties.put("promptOnRefresh", "1");
			}
			else
			{
				if (isRefresh && !isPromptOnRefresh())
				{
					properties.put("promptOnRefresh", "0");
				}
			}
			// Cleared here so that the next page request reverts to normal.
			isRefresh = false;
			properties.put("cmd", str);
			properties.put("page", global::java.lang.String.valueOf(i));
			return properties;
		}

		/// <summary>
		/// Throws the localized cancel message if stop() was called, clearing the flag first so
		/// that only the first check after a stop fails.
		/// </summary>
		private void CheckCanceled()
		{
			if (canceled)
			{
				canceled = false;
				string msg = cytanor.viewer.i18n.Messages.getMsg("error.renderdata.page_rendering_canceled");
				throw new ViewerException(msg);
			}
		}

		/// <summary>
		/// Parameters common to every request; these values are not passed through
		/// ViewerUtils.encode.
		/// </summary>
		private global::java.util.Properties CreateBaseProperties()
		{
			global::java.util.Properties properties = new global::java.util.Properties();
			properties.put("viewer", "java2");
			properties.put("vgen", global::java.lang.String.valueOf(viewerGeneration));
			properties.put("timezone", global::java.lang.String.valueOf(timeZoneId));
			return properties;
		}

		/// <summary>
		/// Adds each report property, with key and value passed through ViewerUtils.encode, to the
		/// base parameters. Because Properties keeps one value per key, a report property whose
		/// encoded key is viewer, vgen or timezone replaces the base value.
		/// </summary>
		private global::java.util.Properties CreateRequestProperties()
		{
			global::java.util.Properties properties = CreateBaseProperties();
			if (reportProperties != null)
			{
				global::java.util.Enumeration enumeration = reportProperties.propertyNames();
				while (enumeration.hasMoreElements())
				{
					string name = (string)enumeration.nextElement();
					properties.put(ViewerUtils.encode(name), ViewerUtils.encode(reportProperties.getProperty(name)));
				}
			}
			return properties;
		}

		private global::java.util.Properties CreateGroupTreeProperties()
		{
			global::java.util.Properties properties = CreateRequestProperties();
			properties.put("cmd", "get_grouptree");
			return properties;
		}

		private global::java.util.Properties CreatePageCountProperties()
		{
			global::java.util.Properties properties = CreateRequestProperties();
			properties.put("cmd", "get_pg_count");
			return properties;
		}

		/// <summary>
		/// Stores one decoded query pair; str1 is the raw key and str2 the raw value. A
		/// promptonrefresh key, matched case-insensitively before decoding, sets the flag only for
		/// true or false and is never stored; any other value for it is ignored.
		/// </summary>
		private void AddReportParameter(string str1, string str2)
		{
			try
			{
				if (global::java.lang.String.instancehelper_equalsIgnoreCase("promptonrefresh", str1))
				{
					if (global::java.lang.String.instancehelper_equalsIgnoreCase("true", str2))
					{
						setPromptOnRefresh(true);
					}
					else
					{
						if (global::java.lang.String.instancehelper_equalsIgnoreCase("false", str2))
						{
							setPromptOnRefresh(false);
						}
					}
					return;
				}
				string key;
				try
				{
					// URLDecoder turns '+' into a space and %XX sequences into UTF-8 characters; a
					// malformed % sequence throws IllegalArgumentException, and the catch below
					// then keeps the raw key without lower-casing it.
					key = global::java.lang.String.instancehelper_toLowerCase(global::java.net.URLDecoder.decode(str1, "UTF-8"));
					// Lower-casing happens before references are decoded, so "&#65;" still yields
					// an upper-case "A". A reference only arrives here if its '&' was
					// percent-encoded, since ParseQueryString splits on a raw '&'.
					key = DecodeCharacterReferences(key);
				}
				catch (global::java.lang.IllegalArgumentException ex)
				{
					ViewerUtils.debug("Error: " + str1 + " could not be decoded. Reason: ");
					global::java.lang.Throwable.instancehelper_printStackTrace(ex, ViewerUtils.getLogStream());
					key = str1;
				}
				string value;
				try
				{
					// Values keep their case; otherwise decoding mirrors the key, so 'a%20b+c'
					// becomes 'a b c'.
					value = global::java.net.URLDecoder.decode(str2, "UTF-8");
					value = DecodeCharacterReferences(value);
				}
				catch (global::java.lang.IllegalArgumentException ex)
				{
					ViewerUtils.debug("Error: " + str2 + " could not be decoded. Reason: ");
					global::java.lang.Throwable.instancehelper_printStackTrace(ex, ViewerUtils.getLogStream());
					value = str2;
				}
				// A key given twice keeps the last value.
				reportProperties.put(key, value);
			}
			catch (global::java.io.UnsupportedEncodingException ex)
			{
				// UTF-8 support is required of every Java platform, so this path is not expected;
				// if taken, the raw pair is stored undecoded.
				ViewerUtils.error(global::java.lang.Throwable.instancehelper_toString(ex));
				reportProperties.put(str1, str2);
			}
		}

		/// <summary>
		/// Decides whether a response of format str2, taken from MimeTypeExtensions, satisfies the
		/// requested format str1. A data request is compared as csv, and a jpg, png, gif or bmp
		/// request also accepts zip. Otherwise the lower-cased request must start with the format,
		/// so xlsx accepts xls and bin accepts bin, while pdf rejects htm.
		/// </summary>
		private bool IsExpectedFormat(string str1, string str2)
		{
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(str1, "data"))
			{
				str1 = "csv";
			}
			else
			{
				if (global::java.lang.String.instancehelper_equals("zip", str2) && (global::java.lang.String.instancehelper_equals("jpg", str1) || global::java.lang.String.instancehelper_equals("png", str1) || global::java.lang.String.instancehelper_equals("gif", str1) || global::java.lang.String.instancehelper_equals("bmp", str1)))
				{
					return true;
				}
			}
			return global::java.lang.String.instancehelper_startsWith(global::java.lang.String.instancehelper_toLowerCase(str1), str2);
		}

		/// <summary>
		/// Reads what the reader still holds in strict mode: exactly the announced length, or up to
		/// the end of the stream when the length is unknown (-1) or 0.
		/// </summary>
		private byte[] ReadAll(ResponseReader urlrd)
		{
			return ReadBytes(urlrd, ResponseReader.GetRemaining(urlrd), true);
		}

		/// <summary>
		/// Reads i bytes from the reader's stream, or the whole stream when i is 0 or less. When
		/// the stream ends early, b true throws with the received and expected counts, while b
		/// false returns the bytes read so far, or null if there were none. For example, with i
		/// 4096 and the end reached after 1000 bytes, the message reports 1000 against 4096, and
		/// the lenient form returns a 1000-byte array.
		/// </summary>
		private byte[] ReadBytes(ResponseReader urlrd, int i, bool b)
		{
			// A cancel is honored before any byte is read.
			CheckCanceled();
			if (i > 0)
			{
				byte[] buffer = new byte[i];
				int offset = 0;
				while (i > 0)
				{
					int read = ResponseReader.GetStream(urlrd).read(buffer, offset, i);
					if (read < 0)
					{
						if (b)
						{
							string msg = cytanor.viewer.i18n.Messages.getMsg("error.renderdata.wrong_packet_size_received") + " " + offset + " " + cytanor.viewer.i18n.Messages.getMsg("error.renderdata.bytes_expected") + " " + (i + offset);
							throw new ViewerException(msg);
						}
						if (offset > 0)
						{
							byte[] result = new byte[offset];
							Array.Copy(buffer, 0, result, 0, offset);
							return result;
						}
						return null;
					}
					else
					{
						// i counts down the bytes still wanted and offset counts up the bytes
						// stored, so i + offset always equals the original request.
						i -= read;
						offset += read;
					}
				}
				return buffer;
			}
			global::java.io.ByteArrayOutputStream byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
			byte[] chunk = new byte[4096];
			int count;
			while ((count = ResponseReader.GetStream(urlrd).read(chunk)) != -1)
			{
				byteArrayOutputStream.write(chunk, 0, count);
			}
			return byteArrayOutputStream.toByteArray();
		}

		/// <summary>
		/// Returns true when the failed response was not a redirect that could be followed, and
		/// false after it re-fetched from the Location header into the same reader. A Location
		/// equal to the current URL is not followed, which keeps a redirect to itself from
		/// repeating. The new location replaces reportUrl, so every later request goes there too.
		/// </summary>
		private bool FollowRedirect(ResponseReader urlrd, global::java.util.Properties p, string str)
		{
			if (ResponseReader.GetConnection(urlrd) is global::java.net.HttpURLConnection)
			{
				global::java.net.HttpURLConnection httpURLConnection = (global::java.net.HttpURLConnection)ResponseReader.GetConnection(urlrd);
				int responseCode = httpURLConnection.getResponseCode();
				if (responseCode >= 300 && responseCode <= 399)
				{
					string location = httpURLConnection.getHeaderField("Location");
					if (location != null && !global::java.lang.String.instancehelper_equals(location, reportUrl))
					{
						ViewerUtils.debug("Redirect from: " + reportUrl + " to: " + location);
						reportUrl = location;
						// The redirected request starts as a POST again, or as a GET if
						// forceUseGet is set.
						FetchResponse(urlrd, p, str, false);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Sends one request for p and attaches the connection, stream and announced length to
		/// urlrd; str is the expected format and b asks for GET. Throws ViewerException for a
		/// canceled request, a missing content type or a format that does not match.
		/// </summary>
		internal virtual void FetchResponse(ResponseReader urlrd, global::java.util.Properties p, string str, bool b)
		{
			bool urlTooLong = false;
			string requestUrl = reportUrl;
			bool useGet = b || forceUseGet;
			if (useGet)
			{
				string urlWithParams = BuildUrlWithParams(p);
				if (urlWithParams != null)
				{
					requestUrl = urlWithParams;
				}
				else
				{
					// The parameter URL would exceed 1023 characters, so the request goes to the
					// bare reportUrl and PrepareConnection sends the parameters as a body instead.
					urlTooLong = true;
				}
			}
			global::java.net.URL url = new global::java.net.URL(requestUrl);
			global::java.net.HttpURLConnection httpURLConnection = (global::java.net.HttpURLConnection)url.openConnection();
			PrepareConnection(httpURLConnection, p, useGet, urlTooLong);
			ResponseReader.SetConnection(urlrd, httpURLConnection);
			try
			{
				ResponseReader.SetStream(urlrd, httpURLConnection.getInputStream());
			}
			catch (global::java.net.ProtocolException)
			{
				// One retry on a fresh connection that carries Basic credentials and sends the
				// same parameters again; without a usable Basic challenge or credentials, the
				// ProtocolException is rethrown.
				httpURLConnection = CreateAuthenticatedConnection(httpURLConnection);
				if (httpURLConnection == null)
				{
					throw;
				}
				PrepareConnection(httpURLConnection, p, useGet, urlTooLong);
				ResponseReader.SetConnection(urlrd, httpURLConnection);
				ResponseReader.SetStream(urlrd, httpURLConnection.getInputStream());
			}
			// Checked after the server has answered, so a stop() during the connect turns this
			// response into the cancel error.
			CheckCanceled();
			string setCookieHeader = httpURLConnection.getHeaderField("Set-Cookie");
			if (setCookieHeader != null)
			{
				global::java.net.CookieHandler cookieHandler = global::java.net.CookieHandler.getDefault();
				if (cookieHandler == null)
				{
					try
					{
						// This installs a process-wide default CookieHandler, which affects every
						// URLConnection in the process. SolrivikCookieHandler is used when
						// CookieManager cannot be loaded.
						cookieHandler = (global::java.net.CookieHandler)global::java.lang.Class.forName("java.net.CookieManager").newInstance();
					}
					catch (global::System.Exception)
					{
						cookieHandler = new cytanor.viewer.client.SolrivikCookieHandler();
					}
					global::java.net.CookieHandler.setDefault(cookieHandler);
				}
				try
				{
					// The handler stores the response cookies and then returns those it would send
					// to the same URI. The first Cookie value becomes cookieHeader, which
					// PrepareConnection adds to every later connection of this instance.
					cookieHandler.put(httpURLConnection.getURL().toURI(), httpURLConnection.getHeaderFields());
					global::java.util.Map cookies = cookieHandler.get(httpURLConnection.getURL().toURI(), httpURLConnection.getHeaderFields());
					if (cookies.containsKey("Cookie"))
					{
						global::java.util.List cookieList = (global::java.util.List)cookies.get("Cookie");
						if (cookieList != null && cookieList.size() > 0)
						{
							string cookie = (string)cookieList.get(0);
							if (cookie != null && global::java.lang.String.instancehelper_length(cookie) > 0)
							{
								setCookie(cookie);
							}
						}
					}
				}
				catch (global::java.net.URISyntaxException ex)
				{
					// A URL that does not form a valid URI only loses the cookie update; the
					// response is still used.
					ViewerUtils.printStackTrace(ex);
				}
			}
			// Content length is -1 when the server does not announce it; ReadAll and the export
			// methods then read to the end of the stream.
			ResponseReader.SetRemaining(urlrd, httpURLConnection.getContentLength());
			string contentType = httpURLConnection.getContentType();
			if (contentType == null)
			{
				string msg = cytanor.viewer.i18n.Messages.getMsg("error.renderdata.contentType_returns_null") + " " + httpURLConnection.getContentLength();
				throw new ViewerException(msg);
			}
			// The announced length counts compressed bytes, so once the stream is wrapped in
			// GZIPInputStream, the length is marked unknown.
			if (global::java.lang.String.instancehelper_equals("gzip", httpURLConnection.getContentEncoding()))
			{
				ResponseReader.SetStream(urlrd, new global::java.util.zip.GZIPInputStream(ResponseReader.GetStream(urlrd), 8192));
				ResponseReader.SetRemaining(urlrd, -1);
			}
			// Parameters are dropped before the lookup, so 'text/html; charset=UTF-8' is looked up
			// as text/html and yields htm.
			int separator = global::java.lang.String.instancehelper_indexOf(contentType, ';');
			if (separator != -1)
			{
				contentType = global::java.lang.String.instancehelper_substring(contentType, 0, separator);
			}
			string extension = (string)MimeTypeExtensions.get(contentType);
			// An unknown content type fails just as a known but unexpected one does.
			if (extension == null || !IsExpectedFormat(str, extension))
			{
				// A bin body that arrives where another format was expected is read fully and
				// parsed by TokenReader.readTokens before the generic error is raised; because
				// ReadAll has drained the stream, the dump below then reads no data.
				if (global::java.lang.String.instancehelper_equals("bin", extension))
				{
					TokenReader tokenReader = new TokenReader();
					tokenReader.data = ReadAll(urlrd);
					tokenReader.readTokens();
				}
				CheckCanceled();
				string errorPage = null;
				try
				{
					// Up to the first 1024 bytes of the body are kept as a hex dump for the error;
					// failures while reading or closing are only logged.
					byte[] buffer = new byte[1024];
					int read = ResponseReader.GetStream(urlrd).read(buffer);
					ResponseReader.GetStream(urlrd).close();
					errorPage = ((read <= 0) ? "no data" : TokenReader.HexDump(buffer, 0, read));
				}
				catch (global::System.Exception ex)
				{
					ViewerUtils.printStackTrace(ex);
				}
				string msg = cytanor.viewer.i18n.Messages.getMsg("error.renderdata.wrong_mime_type") + " " + contentType;
				throw new ViewerException(0, msg, str, null, null, null, 0, errorPage);
			}
		}

		/// <summary>
		/// Turns a response body into text using the charset named in content type str. Surrounding
		/// single or double quotes are removed, so 'text/html; charset="ISO-8859-1"' gives
		/// ISO-8859-1. Without str or a charset= part, utf8 is used, and a charset the platform
		/// does not support falls back to the platform default.
		/// </summary>
		private string DecodeText(global::java.io.ByteArrayOutputStream baos, string str)
		{
			string charset;
			if (str != null)
			{
				int charsetIndex = global::java.lang.String.instancehelper_indexOf(str, "charset=");
				if (charsetIndex > 0)
				{
					charset =
						global::java.lang.String.instancehelper_substring(str,
							charsetIndex + global::java.lang.String.instancehelper_length("charset="));
					int length = global::java.lang.String.instancehelper_length(charset);
					// Only names longer than two characters are unquoted, so a bare pair of quotes
					// stays as it is.
					if (length > 2)
					{
						int first = global::java.lang.String.instancehelper_charAt(charset, 0);
						int last = global::java.lang.String.instancehelper_charAt(charset, length - 1);
						if (first == last && (first == '\'' || first == '"'))
						{
							charset = global::java.lang.String.instancehelper_substring(charset, 1, length - 1);
						}
					}
				}
				else
				{
					charset = "utf8";
				}
			}
			else
			{
				charset = "utf8";
			}
			try
			{
				return baos.toString(charset);
			}
			catch (global::java.io.UnsupportedEncodingException)
			{
				return baos.toString();
			}
		}

		/// <summary>
		/// Builds a new, not yet connected connection to the same URL, with an Authorization header
		/// for the first Basic challenge in WWW-Authenticate for which the Authenticator supplies
		/// credentials. Returns null when there is no challenge, no Basic challenge, no
		/// credentials, or when an IOException occurs.
		/// </summary>
		private static global::java.net.HttpURLConnection CreateAuthenticatedConnection(global::java.net.HttpURLConnection hurlc)
		{
			try
			{
				global::java.util.Map headerFields = hurlc.getHeaderFields();
				global::java.util.List challenges = (global::java.util.List)headerFields.get("WWW-Authenticate");
				if (challenges == null)
				{
					return null;
				}
				global::java.util.Iterator iterator = challenges.iterator();
				while (iterator.hasNext())
				{
					string challenge = (string)iterator.next();
					// The scheme is matched case-insensitively by prefix, so 'Basic realm="x"'
					// qualifies; other schemes are skipped.
					if (global::java.lang.String.instancehelper_startsWith(global::java.lang.String.instancehelper_toUpperCase(challenge), "BASIC"))
					{
						global::java.net.URL url = hurlc.getURL();
						global::java.net.PasswordAuthentication passwordAuthentication =
							global::java.net.Authenticator.requestPasswordAuthentication(url.getHost(), null, url.getPort(),
								url.getProtocol(), "", "BASIC", url,
								global::java.net.Authenticator.RequestorType.SERVER);
						if (passwordAuthentication != null)
						{
							// Credentials are sent as user:password in UTF-8 and then Base64, as
							// HTTP Basic authentication defines.
							byte[] credentials =
								global::java.lang.String.instancehelper_getBytes(
									passwordAuthentication.getUserName() + ':' +
									new string(passwordAuthentication.getPassword()), "UTF-8");
							string encoded = global::javax.xml.bind.DatatypeConverter.printBase64Binary(credentials);
							global::java.net.HttpURLConnection httpURLConnection =
								(global::java.net.HttpURLConnection)url.openConnection();
							httpURLConnection.setRequestProperty("Authorization", "Basic " + encoded);
							return httpURLConnection;
						}
					}
				}
			}
			catch (global::java.io.IOException ex)
			{
				ViewerUtils.printStackTrace(ex);
			}
			return null;
		}

		/// <summary>
		/// Configures and connects hurlc; b1 means GET, and b2 means the GET URL was too long.
		/// Request headers are set before WritePostData, because getOutputStream connects the
		/// connection, after which headers can no longer be set.
		/// </summary>
		private void PrepareConnection(global::java.net.HttpURLConnection hurlc, global::java.util.Properties p, bool b1, bool b2)
		{
			if (hurlc is global::javax.net.ssl.HttpsURLConnection)
			{
				global::javax.net.ssl.HttpsURLConnection httpsURLConnection =
					(global::javax.net.ssl.HttpsURLConnection)hurlc;
				// Custom SSL settings apply only when set; otherwise the connection keeps the
				// HttpsURLConnection defaults.
				if (socketFactory != null)
				{
					httpsURLConnection.setSSLSocketFactory(socketFactory);
				}
				if (hostVerifier != null)
				{
					httpsURLConnection.setHostnameVerifier(hostVerifier);
				}
			}
			if (cookieHeader != null)
			{
				hurlc.setRequestProperty("Cookie", cookieHeader);
			}
			// gzip is offered here and unwrapped in FetchResponse and RequestData.
			hurlc.setRequestProperty("Accept-Encoding", "gzip, identity");
			// Registered before connecting, so stop() can cut a connection that is still blocked
			// in connect or read.
			lock (connectionLock)
			{
				openConnections.put(hurlc, null);
			}
			// A body is written for POST, and also for a GET whose URL was too long; writing
			// output to an HttpURLConnection turns that GET into a POST to the bare URL.
			if (!b1 || b2)
			{
				WritePostData(p, hurlc);
			}
			hurlc.connect();
		}

		/// <summary>
		/// Runs one request with its fallbacks and returns the body, or null when urlrd is given,
		/// because the caller then reads from urlrd itself. str is the expected format, and b keeps
		/// the loop going after a swallowed socket timeout or HTTP 504 until a cancel makes
		/// CheckCanceled throw. With b false, such a timeout ends the loop and null is returned.
		/// </summary>
		private byte[] RequestData(global::java.util.Properties p, string str, bool b, ResponseReader urlrd)
		{
			// A network call on the AWT event thread is only logged, with a stack trace for
			// finding the caller; the request still runs.
			if (global::java.awt.EventQueue.isDispatchThread())
			{
				ViewerUtils.debug("contacting server on EDT...");
				ViewerUtils.printStackTrace(new ViewerException("debug info"));
			}
			for (bool first = true; first || b; first = false)
			{
				// Each attempt gets a fresh reader unless the caller supplied one, which every
				// attempt then reuses.
				ResponseReader reader = urlrd ?? new ResponseReader();
				try
				{
					bool failed = true;
					try
					{
						// First attempt: a POST, or a GET when forceUseGet is set. The IOException
						// handler below also catches socket timeouts of this attempt, since
						// SocketTimeoutException is an IOException.
						FetchResponse(reader, p, str, false);
						failed = false;
					}
					catch (ViewerException ex)
					{
						ViewerException error = ex;
						try
						{
							// A followed redirect counts as success; an error raised by the
							// redirect replaces the original one.
							failed = FollowRedirect(reader, p, str);
						}
						catch (ViewerException redirectError)
						{
							error = redirectError;
						}
						if (failed)
						{
							// There is no GET fallback when GET was already used, when the error
							// carries a server version, or after a cancel.
							if (forceUseGet || (error.srvVersion != null && global::java.lang.String.instancehelper_length(error.srvVersion) > 0) || canceled)
							{
								throw error;
							}
							ViewerUtils.debug("Encountered: " + global::java.lang.Throwable.instancehelper_getMessage(error) + " while trying POST request.");
						}
					}
					catch (global::java.io.IOException ex)
					{
						// Diagnoses the failed POST: HTTP 401 is rethrown to the outer IOException
						// handler, 3xx is logged with its Location, and any error body is logged
						// as text.
						if (ResponseReader.GetConnection(reader) is global::java.net.HttpURLConnection)
						{
							global::java.net.HttpURLConnection httpURLConnection = (global::java.net.HttpURLConnection)ResponseReader.GetConnection(reader);
							int responseCode = httpURLConnection.getResponseCode();
							if (responseCode == global::java.net.HttpURLConnection.HTTP_UNAUTHORIZED)
							{
								throw;
							}
							if (responseCode >= 300 && responseCode <= 399)
							{
								ViewerUtils.debug("encountered HTTP " + responseCode + " --> " +
								                  httpURLConnection.getHeaderField("Location"));
							}
							global::java.io.InputStream errorStream = httpURLConnection.getErrorStream();
							if (errorStream != null)
							{
								string errorContentType = httpURLConnection.getContentType();
								if (global::java.lang.String.instancehelper_equals("gzip",
									    httpURLConnection.getContentEncoding()))
								{
									errorStream = new global::java.util.zip.GZIPInputStream(errorStream, 8192);
								}
								ViewerUtils.debug(DecodeText(ReadStream(errorStream), errorContentType));
							}
						}
						// Otherwise the failed POST is retried below as a GET.
						if (forceUseGet || canceled)
						{
							throw;
						}
						ViewerUtils.debug("Encountered: " + global::java.lang.Throwable.instancehelper_getMessage(ex) +
						                  " while trying POST request.");
					}
					if (!failed)
					{
						// The caller reads the body from urlrd, so no checksum test takes place in
						// that case.
						if (urlrd != null)
						{
							return null;
						}
						// The returned data still ends with its four checksum bytes; get_pg_count
						// and ping replies are accepted without the test.
						byte[] data = ReadAll(reader);
						string command = global::java.lang.Object.instancehelper_toString(p.get("cmd"));
						if (command != null &&
						    (global::java.lang.String.instancehelper_equals(command, "get_pg_count") ||
						     global::java.lang.String.instancehelper_equals(command, "ping")) ||
						    (HasValidChecksum(data) || forceUseGet))
						{
							return data;
						}
						ViewerUtils.debug("Encountered Checksum Problem!");
					}
					// Reached after a POST error or a failed checksum; the GET result is accepted
					// without a checksum test.
					ViewerUtils.debug(" => Fallback to HTTP GET Request instead of POST");
					FetchResponse(reader, p, str, true);
					return (urlrd != null) ? null : ReadAll(reader);
				}
				catch (global::java.net.SocketTimeoutException)
				{
					// A cancel ends the retries; otherwise the loop condition decides whether to
					// try again.
					CheckCanceled();
					ViewerUtils.debug(TimeoutIgnoredMessage);
				}
				catch (global::java.io.IOException cause)
				{
					// Turns the IOException into a ViewerException. A 504 is handled like a
					// timeout. Any other HTTP error body is decoded and parsed by TokenReader if
					// it is bin. It becomes the message when it starts with <html>, and otherwise
					// becomes the stacktrace text when it is longer than 5 characters.
					ViewerUtils.error("Problem when attemping to connect via GET with URL '" + reportUrl + "'");
					CheckCanceled();
					try
					{
						if (ResponseReader.GetConnection(reader) is global::java.net.HttpURLConnection)
						{
							global::java.net.HttpURLConnection httpURLConnection =
								(global::java.net.HttpURLConnection)ResponseReader.GetConnection(reader);
							if (httpURLConnection.getResponseCode() == global::java.net.HttpURLConnection.HTTP_GATEWAY_TIMEOUT)
							{
								ViewerUtils.debug(TimeoutIgnoredMessage);
								// With b true this restarts the loop; with b false the loop ends
								// and null is returned.
								continue;
							}
							global::java.io.InputStream inputStream = httpURLConnection.getErrorStream();
							string contentType = httpURLConnection.getContentType();
							if (global::java.lang.String.instancehelper_equals("gzip",
								    httpURLConnection.getContentEncoding()))
							{
								inputStream = new global::java.util.zip.GZIPInputStream(inputStream, 8192);
							}
							global::java.io.ByteArrayOutputStream byteArrayOutputStream = ReadStream(inputStream);
							string extension = (string)MimeTypeExtensions.get(contentType);
							if (global::java.lang.String.instancehelper_equals("bin", extension))
							{
								try
								{
									// A ViewerException raised while parsing the bin body
									// propagates; any other failure of the parse is ignored.
									TokenReader tokenReader = new TokenReader();
									tokenReader.data = byteArrayOutputStream.toByteArray();
									tokenReader.readTokens();
								}
								catch (ViewerException)
								{
									throw;
								}
								catch (global::System.Exception)
								{
								}
							}
							string errorText = DecodeText(byteArrayOutputStream, contentType);
							ViewerUtils.debug(errorText);
							if (global::java.lang.String.instancehelper_startsWith(errorText, "<html>"))
							{
								throw ViewerException.createViewerExceptionWithMessage(errorText, cause);
							}
							ViewerException viewerException = ViewerException.createViewerException(cause);
							if (global::java.lang.String.instancehelper_length(errorText) > 5)
							{
								viewerException.stacktrace = errorText;
							}
							throw viewerException;
						}
						if (ResponseReader.GetStream(reader) != null)
						{
							ResponseReader.GetStream(reader).close();
						}
					}
					catch (global::java.io.IOException)
					{
					}
					// Reached when the connection is not an HTTP one or when reading the error
					// body failed.
					throw ViewerException.createViewerException(cause);
				}
				catch (global::System.Exception cause)
				{
					// For any other failure, the stream is closed when possible, and a cancel
					// takes precedence over the original cause.
					try
					{
						ResponseReader.GetStream(reader).close();
					}
					catch (global::System.Exception)
					{
					}
					CheckCanceled();
					throw ViewerException.createViewerException(cause);
				}
			}
			// Reached only when b is false and the single attempt ended in a swallowed timeout or
			// 504.
			return null;
		}

		/// <summary>
		/// Writes p as a form body of 'name=value&amp;' for each property, trailing '&amp;'
		/// included. Names and values are written as they are, so callers encode values beforehand;
		/// closing the writer ends the body.
		/// </summary>
		private static void WritePostData(global::java.util.Properties p, global::java.net.URLConnection urlc)
		{
			urlc.setDoOutput(true);
			urlc.setRequestProperty("Content-Type", "application/x-www-form-urlencoded");
			global::java.io.PrintWriter printWriter = new global::java.io.PrintWriter(urlc.getOutputStream());
			global::java.util.Enumeration enumeration = p.propertyNames();
			while (enumeration.hasMoreElements())
			{
				string name = (string)enumeration.nextElement();
				string property = p.getProperty(name, "");
				printWriter.print(name + "=" + property + "&");
			}
			printWriter.close();
		}

		/// <summary>
		/// Checks the trailing four bytes, read big-endian, against the Adler-32 of all the bytes
		/// before them; fewer than four bytes fail. The (sbyte) cast makes the top byte sign-extend
		/// like the int result, so the bytes 0x80 0 0 1 give the same negative int as an Adler-32
		/// value of 0x80000001.
		/// </summary>
		private bool HasValidChecksum(byte[] barr)
		{
			int index = barr.Length - 4;
			if (index < 0)
			{
				return false;
			}
			int expected = ((sbyte)barr[index++] << 24) + (barr[index++] << 16) + (barr[index++] << 8) + barr[index++];
			global::java.util.zip.Adler32 adler = new global::java.util.zip.Adler32();
			adler.update(barr, 0, barr.Length - 4);
			int value = (int)adler.getValue();
			return value == expected;
		}

		/// <summary>
		/// Request used by the public read methods; it retries timeouts and 504 until it gets a
		/// result, an error or a cancel.
		/// </summary>
		private byte[] SendRequest(global::java.util.Properties p, string str)
		{
			return RequestData(p, str, true, null);
		}

		/// <summary>
		/// Replaces each decimal reference such as '&amp;#66;' with its character, so 'a&amp;#66;c'
		/// becomes 'aBc', and 65601 wraps to 65 and gives 'A'. Scanning stops at the first '&amp;#'
		/// with no ';' after it, and a body that does not parse, such as '&amp;#;', stays
		/// unchanged.
		/// </summary>
		private static string DecodeCharacterReferences(string str)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(str);
			int start = 0;
			while ((start = stringBuilder.indexOf("&#", start)) >= 0)
			{
				int end = stringBuilder.indexOf(";", start);
				if (end < 0)
				{
					break;
				}
				try
				{
					// Only decimal references are converted. Values are truncated to 16 bits, and
					// a hex form like "&#x41;" fails to parse and is left as is.
					int character = (ushort)global::java.lang.Integer.parseInt(stringBuilder.substring(start + 2, end));
					stringBuilder.delete(start, end + 1);
					stringBuilder.insert(start, (char)character);
				}
				catch (global::java.lang.NumberFormatException)
				{
				}
				// After a replacement this steps past the new character; after a failed parse it
				// steps past the '&', so the same reference is not found again.
				start++;
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// Splits a query into pairs on '&amp;' and '=', keeping the delimiters as tokens. A key
		/// without '=' gets an empty value, and in 'a=b=c' the last token wins, so a maps to c. The
		/// final pair is flushed after the loop, so an empty query still adds an empty key with an
		/// empty value.
		/// </summary>
		private void ParseQueryString(string str)
		{
			global::java.util.StringTokenizer stringTokenizer = new global::java.util.StringTokenizer(str, "&=", true);
			bool readingKey = true;
			string key = "";
			string value = "";
			while (stringTokenizer.hasMoreTokens())
			{
				string token = stringTokenizer.nextToken();
				if (global::java.lang.String.instancehelper_equals(token, "&"))
				{
					AddReportParameter(key, value);
					key = "";
					value = "";
					readingKey = true;
				}
				else if (global::java.lang.String.instancehelper_equals(token, "="))
				{
					readingKey = false;
				}
				else if (readingKey)
				{
					key = token;
				}
				else
				{
					value = token;
				}
			}
			AddReportParameter(key, value);
		}

		/// <summary>
		/// Reads the whole stream into a buffer; a null stream, which getErrorStream returns when
		/// there is no error body, gives an empty buffer.
		/// </summary>
		private global::java.io.ByteArrayOutputStream ReadStream(global::java.io.InputStream @is)
		{
			global::java.io.ByteArrayOutputStream byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
			if (@is == null)
			{
				return byteArrayOutputStream;
			}
			byte[] buffer = new byte[1024];
			int count;
			while ((count = @is.read(buffer)) != -1)
			{
				byteArrayOutputStream.write(buffer, 0, count);
			}
			return byteArrayOutputStream;
		}

		public virtual string getReportLocation()
		{
			return reportUrl;
		}

		public virtual bool isPromptOnRefresh()
		{
			return promptOnRefreshEnabled;
		}

		/// <summary>
		/// Joins the properties as name=value with '&amp;' between them, in the enumeration order
		/// of Properties; nothing is encoded here.
		/// </summary>
		private static string BuildQuery(global::java.util.Properties p)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			global::java.util.Enumeration enumeration = p.propertyNames();
			while (enumeration.hasMoreElements())
			{
				string name = (string)enumeration.nextElement();
				string value = p.getProperty(name, "");
				stringBuilder.append(name);
				stringBuilder.append('=');
				stringBuilder.append(value);
				if (enumeration.hasMoreElements())
				{
					stringBuilder.append('&');
				}
			}
			return stringBuilder.toString();
		}

		internal virtual string BuildUrlWithParams(global::java.util.Properties p)
		{
			string baseUrl = reportUrl;
			string query = BuildQuery(p);
			if (!global::java.lang.String.instancehelper_endsWith(baseUrl, "?"))
			{
				baseUrl = baseUrl + "&";
			}
			string fullUrl = baseUrl + query;
			if (global::java.lang.String.instancehelper_length(fullUrl) > 1023 && !forceUseGet)
			{
				return null;
			}
			return fullUrl;
		}

		/// <summary>
		/// Drops any export in progress; getNextExportChunk then returns null until
		/// getExportChunkCount runs again.
		/// </summary>
		internal virtual void reset()
		{
			exportReader = null;
		}

		/// <summary>
		/// Sets the Cookie header for later connections; null stops sending it.
		/// </summary>
		public virtual void setCookie(string cookie)
		{
			cookieHeader = cookie;
		}

		/// <summary>
		/// Also ends any export in progress.
		/// </summary>
		public virtual void setPromptOnRefresh(bool promptOnRefresh)
		{
			reset();
			promptOnRefreshEnabled = promptOnRefresh;
		}

		public virtual void setReportLocation(string url)
		{
			if (url == null)
			{
				return;
			}
			int queryStart = global::java.lang.String.instancehelper_indexOf(url, '?');
			if (queryStart >= 0)
			{
				string query = global::java.lang.String.instancehelper_substring(url, queryStart + 1);
				url = global::java.lang.String.instancehelper_substring(url, 0, queryStart + 1);
				ParseQueryString(query);
			}
			else
			{
				url = url + "?";
			}
			reportUrl = url;
			reset();
		}

		/// <summary>
		/// Works like the string constructor, using the text form of the URL.
		/// </summary>
		public URLRenderData(global::java.net.URL url)
		{
			reportProperties = new global::java.util.Properties();
			viewerGeneration = global::java.lang.System.currentTimeMillis() / 1000L;
			timeZoneId = global::java.util.TimeZone.getDefault().getID();
			openConnections = new global::java.util.WeakHashMap();
			connectionLock = new global::java.lang.Object();
			setReportLocation(url.toString());
		}

		/// <summary>
		/// Requests page page, which must be at least 1, as bin, and runs TokenReader over it
		/// before returning the raw bytes.
		/// </summary>
		public virtual byte[] getPageData(int page)
		{
			if (page < 1)
			{
				string msg = "Page out of allowed range: " + page;
				throw new ViewerException(msg);
			}
			byte[] data = SendRequest(CreatePageProperties("get_pg", page), "bin");
			TokenReader tokenReader = new TokenReader();
			tokenReader.data = data;
			tokenReader.readTokens();
			return data;
		}

		/// <summary>
		/// Requests page page with the rfsh command, carrying the promptOnRefresh choice. A pending
		/// cancel is cleared first, so an earlier stop() does not abort the refresh. The bytes are
		/// returned without a TokenReader pass.
		/// </summary>
		public virtual byte[] refreshPageData(int page)
		{
			isRefresh = true;
			canceled = false;
			return SendRequest(CreatePageProperties("rfsh", page), "bin");
		}

		/// <summary>
		/// Returns the page count from a four-byte big-endian reply; for example, 0 0 1 2 gives
		/// 258. get_pg_count skips the checksum test, so the reply is exactly these bytes. Any
		/// other length is parsed by TokenReader and then reported as unknown data.
		/// </summary>
		public virtual int getPageCount()
		{
			byte[] data = SendRequest(CreatePageCountProperties(), "bin");
			if (data.Length == 4)
			{
				return ((sbyte)data[0] << 24) + (data[1] << 16) + (data[2] << 8) + data[3];
			}
			TokenReader tokenReader = new TokenReader();
			tokenReader.data = data;
			tokenReader.readTokens();
			string msg = new global::java.lang.StringBuilder().append("unknown data from the server: ").append(data).toString();
			throw new ViewerException(msg);
		}

		/// <summary>
		/// Asks the server with get_pg_limit and lets PageLimitReader read the answer.
		/// </summary>
		public virtual bool isPageLimitExceeded()
		{
			global::java.util.Properties properties = CreateRequestProperties();
			properties.put("cmd", "get_pg_limit");
			byte[] data = SendRequest(properties, "bin");
			PageLimitReader pageLimitReader = new PageLimitReader();
			pageLimitReader.data = data;
			pageLimitReader.readTokens();
			return pageLimitReader.isPageLimitExceeded();
		}

		/// <summary>
		/// Returns the next piece of the export opened by getExportChunkCount, or null when it is
		/// finished or was reset. With an unknown length, lenient 4096-byte reads run until the end
		/// of the stream. With a known length, full 4096-byte chunks are read strictly, and a
		/// remainder below 4096 is read in one go. For 10000 bytes this gives 4096, 4096 and 1808;
		/// for exactly 8192, the third call returns an empty array before null follows.
		/// </summary>
		public virtual byte[] getNextExportChunk()
		{
			if (exportProperties == null)
			{
				string msg = cytanor.viewer.i18n.Messages.getMsg("error.renderdata.getChunkCount_needed");
				throw new ViewerException(msg);
			}
			while (true)
			{
				try
				{
					if (exportReader == null)
					{
						return null;
					}
					if (ResponseReader.GetRemaining(exportReader) < 0)
					{
						byte[] chunk = ReadBytes(exportReader, 4096, false);
						if (chunk == null)
						{
							exportReader = null;
						}
						return chunk;
					}
					if (ResponseReader.GetRemaining(exportReader) < 4096)
					{
						byte[] lastChunk = ReadAll(exportReader);
						exportReader = null;
						return lastChunk;
					}
					ResponseReader.SetRemaining(exportReader, ResponseReader.GetRemaining(exportReader) - 4096);
					return ReadBytes(exportReader, 4096, true);
				}
				catch (global::java.net.SocketTimeoutException)
				{
					// A timeout retries the read until a cancel makes CheckCanceled throw.
					CheckCanceled();
					ViewerUtils.debug(TimeoutIgnoredMessage);
				}
				catch (global::System.Exception cause)
				{
					// Other errors close the export stream when possible and are wrapped; a cancel
					// takes precedence.
					try
					{
						ResponseReader.GetStream(exportReader).close();
					}
					catch (global::System.Exception)
					{
					}
					CheckCanceled();
					throw ViewerException.createViewerException(cause);
				}
			}
		}

		/// <summary>
		/// Sends the export request and returns its length in 4096-byte chunks, rounded up; for
		/// example, 10000 bytes give 3. An unknown length (-1, as with gzip) gives ceil(-1/4096) =
		/// 0, while getNextExportChunk still delivers the data. expProps values are encoded but
		/// their keys are not, and export_fmt is the expected format.
		/// </summary>
		public virtual int getExportChunkCount(global::java.util.Properties expProps)
		{
			exportProperties = CreateRequestProperties();
			exportProperties.put("cmd", "export");
			if (expProps != null)
			{
				global::java.util.Enumeration enumeration = expProps.propertyNames();
				while (enumeration.hasMoreElements())
				{
					string name = (string)enumeration.nextElement();
					exportProperties.put(name, ViewerUtils.encode(expProps.getProperty(name)));
				}
			}
			else
			{
				string msg = "Null is not supported as argument for getExportChunkCount.";
				throw new global::java.lang.IllegalArgumentException(msg);
			}
			// A new reader replaces any earlier export; RequestData fills it and leaves the body
			// unread.
			exportReader = new ResponseReader();
			RequestData(exportProperties, exportProperties.getProperty("export_fmt"), true, exportReader);
			return ByteCodeHelper.d2i(global::java.lang.Math.ceil(ResponseReader.GetRemaining(exportReader) / 4096.0));
		}

		public virtual byte[] getGroupTree()
		{
			return SendRequest(CreateGroupTreeProperties(), "bin");
		}

		public virtual void setReportTitle(string title)
		{
			reportTitle = title;
		}

		public virtual string getReportTitle()
		{
			return reportTitle;
		}

		/// <summary>
		/// Keys are stored lower-cased, and a null value removes the key; either way, any export in
		/// progress is dropped.
		/// </summary>
		public void setReportProperty(string key, string value)
		{
			if (value == null)
			{
				reportProperties.remove(global::java.lang.String.instancehelper_toLowerCase(key));
			}
			else
			{
				reportProperties.put(global::java.lang.String.instancehelper_toLowerCase(key), value);
			}
			reset();
		}

		/// <summary>
		/// Returns the live property set, so changes made through it affect later requests; any
		/// export in progress is dropped.
		/// </summary>
		public global::java.util.Properties getProperties()
		{
			reset();
			return reportProperties;
		}

		/// <summary>
		/// Looks the key up exactly as given, while keys stored by setReportProperty and from the
		/// URL are lower-case.
		/// </summary>
		public string getReportProperty(string key)
		{
			return reportProperties.getProperty(key);
		}

		/// <summary>
		/// Creates a new instance for the same base URL with the same refresh flag, GET setting,
		/// report properties, cookie and SSL settings. The prompt-on-refresh choice, the title and
		/// the export state are not copied, and vgen and the time zone are taken anew.
		/// </summary>
		public virtual RenderData getCopy()
		{
			URLRenderData copy = new URLRenderData(getReportLocation());
			copy.isRefresh = isRefresh;
			copy.forceUseGet = forceUseGet;
			copy.reportProperties.putAll(reportProperties);
			copy.cookieHeader = cookieHeader;
			copy.socketFactory = socketFactory;
			copy.hostVerifier = hostVerifier;
			return copy;
		}

		/// <summary>
		/// Cancels the work of this instance: raises canceled, asks the server to stop with a
		/// request that does not retry on timeouts, then disconnects the connections registered
		/// since the last stop.
		/// </summary>
		public virtual void stop()
		{
			canceled = true;
			try
			{
				RequestData(CreatePageProperties("stop", 1), "bin", false, null);
			}
			catch (ViewerException)
			{
				// A server that refuses or misses the stop command must not keep the open
				// connections below from being cut. The failed request used up the cancel flag,
				// so it is set again for the requests being stopped.
				canceled = true;
			}
			global::java.util.WeakHashMap connections;
			// The set is swapped under the lock and disconnected outside it; connections opened
			// after the swap land in the new set.
			lock (connectionLock)
			{
				connections = openConnections;
				openConnections = new global::java.util.WeakHashMap();
			}
			global::java.util.Iterator iterator = connections.keySet().iterator();
			while (iterator.hasNext())
			{
				global::java.net.URLConnection urlc = (global::java.net.URLConnection)iterator.next();
				if (urlc != null && urlc is global::java.net.HttpURLConnection)
				{
					((global::java.net.HttpURLConnection)urlc).disconnect();
				}
			}
		}

		/// <summary>
		/// Searches for phrase, encoded, from startPage, with flags passed through as a number.
		/// </summary>
		public virtual byte[] search(string phrase, int startPage, int flags)
		{
			global::java.util.Properties properties = CreateRequestProperties();
			properties.put("cmd", "search");
			properties.put("phrase", ViewerUtils.encode(phrase));
			properties.put("page", global::java.lang.Integer.toString(startPage));
			properties.put("flags", global::java.lang.Integer.toString(flags));
			return SendRequest(properties, "bin");
		}

		/// <summary>
		/// Requests font fontID through get_pg with export_fmt font, sending the id as the page
		/// parameter.
		/// </summary>
		public virtual byte[] getFontData(int fontID)
		{
			global::java.util.Properties properties = CreateRequestProperties();
			properties.put("export_fmt", "font");
			properties.put("cmd", "get_pg");
			properties.put("page", global::java.lang.Integer.toString(fontID));
			return SendRequest(properties, "bin");
		}

		/// <summary>
		/// Pings the server, which skips the checksum test, and lets CachedReportLoader read the
		/// reply.
		/// </summary>
		public virtual void resetServerCacheTimeout()
		{
			global::java.util.Properties properties = CreateRequestProperties();
			properties.put("cmd", "ping");
			byte[] data = SendRequest(properties, "bin");
			CachedReportLoader loader = new CachedReportLoader();
			loader.data = data;
			loader.readTokens();
		}

		/// <summary>
		/// Affects every later request, as described at forceUseGet.
		/// </summary>
		public virtual void setForceUseGET(bool force)
		{
			forceUseGet = force;
		}

		public virtual bool isForceUseGET()
		{
			return forceUseGet;
		}

		public virtual string getCookie()
		{
			return cookieHeader;
		}

		/// <summary>
		/// Applied to later HTTPS connections only; null keeps the default.
		/// </summary>
		public virtual void setSslSocketFactory(global::javax.net.ssl.SSLSocketFactory sslSocketFactory)
		{
			socketFactory = sslSocketFactory;
		}

		/// <summary>
		/// Applied to later HTTPS connections only; null keeps the default.
		/// </summary>
		public virtual void setHostnameVerifier(global::javax.net.ssl.HostnameVerifier hostnameVerifier)
		{
			hostVerifier = hostnameVerifier;
		}

		/// <summary>
		/// Fills the content-type table once; both application/msword and application/rtf map to
		/// rtf, and two binary report types map to bin.
		/// </summary>
		static URLRenderData()
		{
			TimeoutIgnoredMessage = cytanor.viewer.i18n.Messages.getMsg("error.renderdata.ignoring_timeout");
			MimeTypeExtensions = new global::java.util.Hashtable();
			MimeTypeExtensions.put("application/crystalclear", "bin");
			MimeTypeExtensions.put("application/clearreports", "bin");
			MimeTypeExtensions.put("application/pdf", "pdf");
			MimeTypeExtensions.put("application/ps", "ps");
			MimeTypeExtensions.put("application/msword", "rtf");
			MimeTypeExtensions.put("application/rtf", "rtf");
			MimeTypeExtensions.put("application/jra", "jra");
			MimeTypeExtensions.put("application/jar", "jar");
			MimeTypeExtensions.put("text/rtf", "rtf");
			MimeTypeExtensions.put("application/vnd.ms-excel", "xls");
			MimeTypeExtensions.put("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "xlsx");
			MimeTypeExtensions.put("text/x-comma-separated-values", "csv");
			MimeTypeExtensions.put("text/comma-separated-values", "csv");
			MimeTypeExtensions.put("text/xml", "xml");
			MimeTypeExtensions.put("text/plain", "txt");
			MimeTypeExtensions.put("text/html", "htm");
			MimeTypeExtensions.put("image/svg+xml", "svg");
			MimeTypeExtensions.put("image/bmp", "bmp");
			MimeTypeExtensions.put("image/gif", "gif");
			MimeTypeExtensions.put("image/png", "png");
			MimeTypeExtensions.put("image/jpeg", "jpg");
			MimeTypeExtensions.put("application/zip", "zip");
			MimeTypeExtensions.put("application/vnd.oasis.opendocument.spreadsheet", "ods");
		}

		/// <summary>
		/// Holds one response: its connection, its stream (decompressed if needed) and the number
		/// of bytes still expected, -1 when unknown. It is accessed only through static helpers,
		/// and each setter returns the value it set.
		/// </summary>
		internal class ResponseReader : global::java.lang.Object
		{
			private global::java.io.InputStream stream;

			private int remaining;

			private global::java.net.URLConnection connection;

			internal ResponseReader()
			{
			}

			internal static global::java.net.URLConnection SetConnection(ResponseReader urlrd, global::java.net.URLConnection urlc)
			{
				urlrd.connection = urlc;
				return urlc;
			}

			internal static global::java.io.InputStream SetStream(ResponseReader urlrd, global::java.io.InputStream @is)
			{
				urlrd.stream = @is;
				return @is;
			}

			internal static int SetRemaining(ResponseReader urlrd, int i)
			{
				urlrd.remaining = i;
				return i;
			}

			internal static global::java.io.InputStream GetStream(ResponseReader urlrd)
			{
				return urlrd.stream;
			}

			internal static global::java.net.URLConnection GetConnection(ResponseReader urlrd)
			{
				return urlrd.connection;
			}

			internal static int GetRemaining(ResponseReader urlrd)
			{
				return urlrd.remaining;
			}
		}
	}
}
#pragma warning restore 1591
