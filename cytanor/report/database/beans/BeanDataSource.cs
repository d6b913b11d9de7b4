/*
 * Fetches lists of bean objects and bean class names for reports in one of two ways: in-process,
 * through a BeanDataSourceManager, or over HTTP, by sending a GET to the transfer servlet and
 * deserializing its reply. The constructor picks the way once. localManager is set only if the
 * named class loads, implements BeanDataSourceManager and can be instantiated. Each public method
 * checks localManager first. Otherwise the getURL overloads build a query string from the manager
 * class, the method name, the user and the encrypted password, and getObject reads back one
 * serialized object.
 */
namespace cytanor.report.database.beans
{
	public class BeanDataSource : java.lang.Object
	{
		private string servletPath;

		private string managerClassName;

		private BeanDataSourceManager localManager;

		private string user;

		private string password;

		private static ikvm.@internal.CallerID callerId;

		/// <summary>
		/// servletPath and manager must be non-null, but user and password may be null and are
		/// passed on as they are. A class that loads but does not implement the interface is
		/// rejected by an IllegalArgumentException, which none of the catches below handles, so it
		/// leaves the constructor.
		/// </summary>
		public BeanDataSource(string servletPath, string manager, string user, string password)
		{
			localManager = null;
			if (servletPath == null)
			{
				throw new java.lang.IllegalArgumentException("The argument servletPath cannot be null.");
			}
			if (manager == null)
			{
				throw new java.lang.IllegalArgumentException("The argument manager cannot be null");
			}
			this.servletPath = servletPath;
			managerClassName = manager;
			this.user = user;
			this.password = password;
			try
			{
				java.lang.Class c = cytanor.classloader.LoaderUtils.classForName(manager, this);
				// The type check comes before newInstance, so an unrelated class is reported by
				// name instead of failing later at the cast.
				if (!ikvm.@internal.ClassLiteral<BeanDataSourceManager>.Value.isAssignableFrom(c))
				{
					throw new java.lang.IllegalArgumentException("The BeanDataSourceManager implementation does not implement the interface BeanDataSourceManager.");
				}
				// If instantiation fails, control lands in the catches below and localManager
				// stays null.
				localManager = (BeanDataSourceManager)c.newInstance(GetCallerId());
			}
			catch (java.lang.ClassNotFoundException)
			{
				// no local manager; requests go through the servlet
			}
			catch (java.lang.InstantiationException)
			{
				// no local manager; requests go through the servlet
			}
			catch (java.lang.IllegalAccessException)
			{
				// no local manager; requests go through the servlet
			}
		}

		/// <summary>
		/// With no local manager, this passes a null parameter on, so bean_parameter is left out of
		/// the URL and the servlet calls the three-argument getBeanData.
		/// </summary>
		public virtual java.util.List GetBeanData(string className)
		{
			if (localManager != null)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new java.lang.StringBuilder().append("[BeanDataSource] requesting bean data (w/o parameter) for \"").append(className).append("\" names directly from ").append(java.lang.Object.instancehelper_getClass(localManager).getName()).toString());
				}
				return localManager.getBeanData(className, user, password);
			}
			return GetBeanDataWithParameter(className, null);
		}

		/// <summary>
		/// Appends each map entry as key=value, with both parts URL-encoded. The first pair gets
		/// '?' and each later pair gets '&amp;'. Example: path P with a=1 and b=2 gives
		/// P?a=1&amp;b=2, though a HashMap does not fix the pair order. An empty map returns
		/// servletPath unchanged.
		/// </summary>
		private java.net.URL getURL(java.util.Map m)
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(servletPath);
			int num = 0;
			java.util.Iterator iterator = m.entrySet().iterator();
			while (iterator.hasNext())
			{
				// num2 holds the count before the increment, so only the first entry is prefixed
				// with '?'.
				int num2 = num;
				num = num2 + 1;
				stringBuilder.append((num2 == 0) ? '?' : '&');
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
				string s = (string)entry.getKey();
				string s2 = (string)entry.getValue();
				stringBuilder.append(cytanor.lib.util.EncodingFunctions.encodeUrlParameter(s));
				stringBuilder.append('=');
				stringBuilder.append(cytanor.lib.util.EncodingFunctions.encodeUrlParameter(s2));
			}
			return new java.net.URL(stringBuilder.toString());
		}

		/// <summary>
		/// g is the optional bean parameter, and in servlet mode a null g omits bean_parameter. A
		/// TransferServletException reply is thrown by getObject before the cast to List is
		/// reached.
		/// </summary>
		public virtual java.util.List GetBeanDataWithParameter(string className, string g)
		{
			if (localManager != null)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new java.lang.StringBuilder().append("[BeanDataSource] requesting bean data (with parameter \"").append(g).append("\") for \"").append(className).append("\" names directly from ").append(java.lang.Object.instancehelper_getClass(localManager).getName()).toString());
				}
				return localManager.getBeanData(className, g, user, password);
			}
			java.net.URL url = getURL(className, g);
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(new java.lang.StringBuilder().append("[BeanDataSource] requesting bean data via TransferServlet from ").append(url).toString());
			}
			return (java.util.List)getObject(url);
		}

		/// <summary>
		/// The password goes through Encryption.encrypt here, and the servlet applies
		/// Encryption.decrypt to bean_password, so the two must stay matched.
		/// </summary>
		private java.net.URL getURL()
		{
			java.util.HashMap hashMap = new java.util.HashMap();
			hashMap.put("manager_classname", managerClassName);
			hashMap.put("method_name", "all_classnames");
			hashMap.put("bean_user", user);
			hashMap.put("bean_password", cytanor.lib.util.Encryption.encrypt(password));
			return getURL(hashMap);
		}

		/// <summary>
		/// Reads exactly one object from the response and closes the stream. The servlet reports
		/// failures as a serialized TransferServletException in the body, not as an HTTP status,
		/// and this method turns such a reply back into a thrown exception.
		/// </summary>
		private object getObject(java.net.URL url)
		{
			java.net.URLConnection uRLConnection = url.openConnection();
			java.io.InputStream inputStream = uRLConnection.getInputStream();
			cytanor.classloader.ObjectStreams.CacheObjectInputStream cacheObjectInputStream = new cytanor.classloader.ObjectStreams.CacheObjectInputStream(inputStream);
			object obj = cacheObjectInputStream.readObject();
			cacheObjectInputStream.close();
			if (obj is TransferServletException)
			{
				throw (TransferServletException)obj;
			}
			return obj;
		}

		/// <summary>
		/// The local result is cloned, so callers can change the returned array without touching
		/// the manager's array. A null result is returned as null.
		/// </summary>
		public virtual string[] GetAllBeanClassNames()
		{
			if (localManager != null)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new java.lang.StringBuilder().append("[BeanDataSource] requesting bean class names directly from ").append(java.lang.Object.instancehelper_getClass(localManager).getName()).toString());
				}
				string[] classNames = localManager.getAllBeanClassNames(user, password);
				if (classNames != null)
				{
					classNames = (string[])classNames.Clone();
				}
				return classNames;
			}
			java.net.URL url = getURL();
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(new java.lang.StringBuilder().append("[BeanDataSource] requesting bean class names via TransferServlet from ").append(url).toString());
			}
			return (string[])getObject(url);
		}

		/// <summary>
		/// Adds bean_classname and the optional bean_parameter to the class-name query's fields.
		/// The method_name bean_data selects the servlet's bean-data branch.
		/// </summary>
		private java.net.URL getURL(string className, string g)
		{
			java.util.HashMap hashMap = new java.util.HashMap();
			hashMap.put("manager_classname", managerClassName);
			hashMap.put("method_name", "bean_data");
			hashMap.put("bean_classname", className);
			hashMap.put("bean_user", user);
			hashMap.put("bean_password", cytanor.lib.util.Encryption.encrypt(password));
			if (g != null)
			{
				hashMap.put("bean_parameter", g);
			}
			return getURL(hashMap);
		}

		/// <summary>
		/// Creates a single SourceCallerId on first use and reuses it for every newInstance call
		/// made by this class.
		/// </summary>
		internal static ikvm.@internal.CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new SourceCallerId();
			}
			return callerId;
		}

		private sealed class SourceCallerId : ikvm.@internal.CallerID
		{
			internal SourceCallerId()
			{
			}
		}
	}
}
