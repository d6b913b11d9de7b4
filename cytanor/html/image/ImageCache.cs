/*
 * Keeps images in a SoftHashMap keyed either by a generated "CACHE:" identifier or by the string
 * form of a resolved URL, locking the map around every access. Images registered directly get a
 * fresh CACHE: id from an atomic counter. Other identifiers are resolved against a base URL by
 * getTarget, which also handles data: URIs, local file paths and connection checks. On a miss,
 * getImage asks the ImageFetcher for the image through a URL that carries the base as referrer,
 * then stores the returned RemoteImage under the plain target key. A lazily created shared
 * instance is available through getStaticInstance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ikvm.@internal;
using java.awt;
using java.io;
using java.lang.reflect;
using java.util;
using java.util.concurrent.atomic;
using java.lang;
using java.net;
using java.awt.image;
using System.Reflection;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.html.utils;

namespace cytanor.html.image
{
	
	public class ImageCache : java.lang.Object
	{
		public ImageCache(ImageFetcher fetcher)
		{
			cache = new SoftHashMap();
			// The counter starts at one million, so the first registered id is CACHE:1000001,
			// because incrementAndGet increments before it returns.
			idCounter = new AtomicLong(1000000L);
			this.fetcher = fetcher;
		}
		
		[HideFromJava]
		public static ImageCache getStaticInstance()
		{
			Class obj = ClassLiteral<ImageCache>.Value;
			
			// Locking on the class literal means concurrent first callers create only one shared
			// instance.
			lock (obj)
			{
				if (staticInstance == null)
				{
					staticInstance = new ImageCache(new ImageFetcher());
				}
				return staticInstance;
			}
		}
		
		/// <summary>
		/// CACHE: identifiers are removed as given; anything else is resolved to a URL first, and
		/// the result is false when it cannot be resolved or nothing was stored under it.
		/// </summary>
		[HideFromJava]
		public virtual bool removeKey(string identifier, [In] URL @base)
		{
			if (isCacheReference(identifier))
			{
				lock (cache)
				{
					return cache.remove(identifier) != null;
				}
			}
			
			URL target = getTarget(identifier, @base);
			if (target != null)
			{
				lock (cache)
				{
					return cache.remove(target.toString()) != null;
				}
			}
			return false;
		}
		
		public static bool isCacheReference([In] string identifier)
		{
			return identifier != null && identifier.StartsWith("CACHE:", StringComparison.Ordinal);
		}
		
		
		/// <summary>
		/// A CACHE: identifier is first put under its own name; then, if identifier resolves to a
		/// URL, the map entry for that URL string is also set.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	160, 110, 66, 104, 105, 110,
		                 	116, 150, 106, 100, 130, 110,
		                 	116, 112
		                 })]
		[HideFromJava]
		public virtual void addImage(string identifier, [In] URL @base, [In] Image content)
		{
			RemoteImage INSTANCE = new RemoteImage(content);
			
			if (isCacheReference(identifier))
			{
				lock (cache)
				{
					INSTANCE = (RemoteImage) cache.put(identifier, INSTANCE);
				}
			}
			
			URL target = getTarget(identifier, @base);
			if (target == null)
			{
				return;
			}
			
			lock (cache)
			{
				cache.put(target.toString(), INSTANCE);
				return;
			}
		}
		
		
		/// <summary>
		/// Each call yields a new id, for example CACHE:1000002 on the second call, and the image
		/// can be found only through that id.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	73, 101, 144, 107, 98, 161,
		                 	107, 145, 111, 127, 33, 178
		                 })]
		[HideFromJava]
		public virtual string registerImage(Image content)
		{
			string ID = new StringBuilder().append("CACHE:").append(idCounter.incrementAndGet()).toString();
			
			lock (cache)
			{
				cache.put(ID, new RemoteImage(content));
			}
			
			return ID;
		}
		
		
		/// <summary>
		/// Looks up without fetching and returns the content only when an entry exists and its
		/// status is 2; otherwise it returns null, including for identifiers that do not resolve.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	99, 111, 130, 107, 127, 24,
		                 	119, 110, 135, 103, 120, 110
		                 })]
		[HideFromJava]
		public virtual Image getCachedImage(string identifier, [In] URL @base)
		{
			RemoteImage INSTANCE = null;
			if (isCacheReference(identifier))
			{
				lock (cache)
				{
					INSTANCE = (RemoteImage) cache.get(identifier);
				}
			}
			else
			{
				URL target = getTarget(identifier, @base);
				if (target != null)
				{
					lock (cache)
					{
						INSTANCE = (RemoteImage) cache.get(target.toString());
					}
				}
			}
			
			if (INSTANCE != null && INSTANCE.getStatus() == 2)
			{
				return INSTANCE.getContent();
			}
			return null;
		}
		
		/// <summary>
		/// Same as the five-argument getImage with no timeout provider.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	124, 112, 104, 144, 104, 111
		                 })]
		[HideFromJava]
		public virtual RemoteImage getImage(string identifier, [In] URL @base, [In] bool progressive, [In] AnimationObserver observer)
		{
			return getImage(identifier, @base, null, progressive, observer);
		}
		
		
		
		/// <summary>
		/// CACHE: identifiers never trigger a fetch: a hit adds the observer and returns the entry,
		/// and a miss sends the observer an error and returns null. Other identifiers are resolved
		/// to a URL; a cached RemoteImage gets the observer added, and otherwise the fetcher loads
		/// the image and the result is cached.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	46, 159, 112, 99, 138, 99,
		                 	103, 121, 105, 103, 103, 99,
		                 	103, 115, 111, 101, 99, 103,
		                 	105, 131, 107, 130, 103, 107,
		                 	99, 119, 103, 107, 233, 57,
		                 	151, 139, 147, 104, 105, 106
		                 })]
		[HideFromJava]
		public virtual RemoteImage getImage(string identifier, [In] URL @base, [In] SolrivikHtmlDocument.TimeoutProvider timeout, [In] bool progressive, [In] AnimationObserver observer)
		{
			int PROGRESSIVE = progressive ? 1 : 0;

			RemoteImage remote = null;

			if (isCacheReference(identifier))
			{
				lock (cache)
				{
					remote = (RemoteImage) cache.get(identifier);
				}
				if (remote != null)
				{
					remote.addObserver(observer);
					return remote;
				}
				sendError(observer);
				return null;
			}
			
			URL target = getTarget(identifier, @base);
			if (target == null)
			{
				sendError(observer);
				return null;
			}
			// The referrer URL is used only for the timeout lookup and the fetch; the cache key
			// stays the plain target string, so one image requested from different pages shares
			// one entry.
			URL URLwithReferrer = getURLwithReferrer(target, @base);
			string key = target.toString();
			
			lock (cache)
			{
				remote = (RemoteImage) cache.get(key);
			}
			if (remote != null)
			{
				remote.addObserver(observer);
			}
			else
			{
				// -4242 marks that no timeout was supplied, and a provider returning it is treated
				// the same way; any other negative value cancels the request and returns null
				// without notifying the observer.
				int timeoutValue = -4242;
				if (timeout != null)
				{
					timeoutValue = timeout.getTimeout(URLwithReferrer);
					if (timeoutValue < 0 && timeoutValue != -4242)
					{
						return null;
					}
				}
				remote = fetcher.getImage(URLwithReferrer, timeoutValue, PROGRESSIVE != 0, observer);
				lock (cache)
				{
					cache.put(key, remote);
				}
			}
			return remote;
		}
		
		
		/// <summary>
		/// Resolves identifier against base with the URL constructor. If that throws, a data:
		/// identifier is retried after a data protocol handler is registered, and any other
		/// identifier is URL-decoded as UTF-8 and used as a file URL if that file exists. Returns
		/// null when resolution fails or isAllowedToConnectTo rejects the URL.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	125, 125, 198, 104, 150, 104,
		                 	105, 150, 106, 100, 105, 231,
		                 	69, 104, 104, 230, 69, 238,
		                 	239, 60, 102, 109
		                 })]
		private URL getTarget(string identifier, [In] URL @base)
		{
			// This only logs; resolution still goes ahead and uses the fallbacks below if the
			// constructor throws.
			if (@base == null && !identifier.Contains(":"))
			{
				Logger.warning(new StringBuilder().append("Missing base URL for image '").append(identifier).append("'. This image may not load.")
				                                   .toString());
			}
			URL INSTANCE;
			try
			{
				INSTANCE = new URL(@base, identifier);
			}
			catch (MalformedURLException e)
			{
				if (identifier.StartsWith("data:", StringComparison.Ordinal))
				{
					try
					{
						// Puts the handler into URL's static handlers table through reflection so
						// that new URL(identifier) can parse data: URLs; any failure here leaves
						// the result null.
						Field handlersField = ClassLiteral<URL>.Value.getDeclaredField("handlers", getCallerID());
						handlersField.setAccessible(true);
						Hashtable handlers = (Hashtable) handlersField.get(null, getCallerID());
						handlers.put("data", new cytanor.protocol.data.Handler());
						INSTANCE = new URL(identifier);
					}
					catch (System.Exception)
					{
						INSTANCE = null;
					}
				}
				else
				{
					try
					{
						File testFile = new File(URLDecoder.decode(identifier, "UTF-8"));
						if (testFile.exists())
						{
							try
							{
								INSTANCE = testFile.toURI().toURL();
							}
							catch (MalformedURLException)
							{
								INSTANCE = null;
							}
						}
						else
						{
							INSTANCE = null;
						}
					}
					catch (java.lang.Exception)
					{
						INSTANCE = null;
					}
				}
				if (INSTANCE == null)
				{
					if (Logger.doesLog(2))
					{
						Logger.error(e);
					}
					return null;
				}
			}
			
			try
			{
				// toURI is called only to log URI syntax problems at log level 2; the URL is still
				// returned.
				INSTANCE.toURI();
			}
			catch (URISyntaxException ex)
			{
				if (Logger.doesLog(2))
				{
					Logger.error(ex.getMessage());
				}
			}
			
			if (!isAllowedToConnectTo(INSTANCE))
			{
				return null;
			}
			return INSTANCE;
		}
		
		
		[LineNumberTable(new byte[]
		                 {
		                 	160, 2, 66, 100, 131, 104,
		                 	104, 121, 105, 161, 26, 121,
		                 	103, 103, 103, 105, 162, 11,
		                 	167
		                 })]
		private URL getURLwithReferrer(URL url, [In] URL @base)
		{
			if (url == null)
			{
				return null;
			}
			SolrivikStreamHandler handler = new SolrivikStreamHandler(url);
			handler.setReferrer(@base);
			string file = new StringBuilder().append(url.getPath()).append((url.getQuery() == null) ? "" : new StringBuilder().append("?").append(url.getQuery()).toString()).append((url.getRef() == null) ? "" : new StringBuilder().append("#").append(url.getRef()).toString()).toString();
			try
			{
				return new URL(url.getProtocol(), url.getHost(), url.getPort(), file, handler);
			}
			catch (MalformedURLException)
			{
				return url;
			}
			catch (SecurityException)
			{
				if (Logger.doesLog(4))
				{
					Logger.debug(new StringBuilder().append("Could not attach referrer due to security restriction. URL was '").append(url).append("'").toString());
				}
			}
			return url;
		}
		
		
		[LineNumberTable(new byte[]
		                 {
		                 	161, 55, 140, 101, 144, 104,
		                 	103, 98, 103, 14, 159, 9,
		                 	103, 134, 195, 179, 12, 195,
		                 	195
		                 })]
		private bool isAllowedToConnectTo(URL url)
		{
			if (url != null && url.getHost() != null && url.getHost().Length > 0 && "file".Equals(url.getProtocol()))
			{
				return false;
			}
			SecurityManager sec = java.lang.System.getSecurityManager();
			if (url != null && sec != null)
			{
				string host = url.getHost();
				
				int port = url.getPort();
				if (port == -1)
				{
					port = url.getDefaultPort();
				}
				if (host != null)
				{
					int num = port;
					try
					{
						// With a security manager installed, the host and port must pass
						// checkConnect. A missing port is replaced by the protocol's default port.
						sec.checkConnect(host, num);
					}
					catch (SecurityException)
					{
						return false;
					}
				}
			}
			
			return true;
		}
		
		private ImageFetcher fetcher = null;
		
		/// <summary>
		/// Calls imageUpdate with a null image, flag value 64 and zero coordinates; a null observer
		/// is ignored.
		/// </summary>
		[LineNumberTable(new byte[]
		                 {
		                 	161, 69, 98, 100, 104, 104
		                 })]
		private void sendError([In] ImageObserver observer)
		{
			if (observer != null)
			{
				observer.imageUpdate(null, 64, 0, 0, 0, 0);
			}
		}
		
		private static ImageCache staticInstance = null;
		
		[Signature("Lcom/solrivik/html/utils/SoftHashMap<Ljava/lang/String;Lcom/solrivik/html/image/RemoteImage;>;")]
		private SoftHashMap cache;
		
		private AtomicLong idCounter;
		
		private const string CACHE_PREFIX = "CACHE:";
		
		[SpecialName]
		private static CallerID callerID = null;
		
		/// <summary>
		/// Lazily creates the CallerID passed to the reflective getDeclaredField and get calls in
		/// getTarget.
		/// </summary>
		internal static CallerID getCallerID()
		{
			if (callerID == null)
			{
				callerID = new CallerIDImpl();
			}
			return callerID;
		}
		
		private sealed class CallerIDImpl : CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
	}
}
