/*
 * Serves bean data over HTTP. Each request names a BeanDataSourceManager class, a method and
 * credentials, and the reply body is one Java-serialized object: either the result or a
 * TransferServletException. Managers are created on first use, keyed by class name, and cached in
 * managers, so later requests reuse one instance until destroy shuts them all down. A request
 * without manager_classname gets an HTML status page instead. service is synchronized, so requests
 * to one servlet instance run one at a time.
 */
using System;
using System.Runtime.CompilerServices;

namespace cytanor.report.database.beans
{
	[Serializable]
	public class TransferServlet : javax.servlet.http.HttpServlet, cytanor.http.PluginServlet
	{
		/// <summary>
		/// Maps a manager class name to its single instance. _getManager fills it and destroy
		/// empties it.
		/// </summary>
		private java.util.Hashtable managers;

		private static ikvm.@internal.CallerID callerId;

		public TransferServlet() : base()
		{
			managers = new java.util.Hashtable();
		}

		public virtual string getPathSpec()
		{
			return "/TransferServlet";
		}

		private void _sendStatusPage(javax.servlet.http.HttpServletRequest hsr1, javax.servlet.http.HttpServletResponse hsr2)
		{
			hsr2.setContentType("text/html");
			java.io.PrintWriter writer = hsr2.getWriter();
			writer.print("<HTML><BODY><H3>Request OK !</H3></BODY></HTML>\n");
		}

		/// <summary>
		/// If obj or anything it references cannot be serialized, the method calls itself again to
		/// send a TransferServletException that wraps the cause. That second call writes through a
		/// new ObjectOutputStream on the same response stream.
		/// </summary>
		private void _sendConfigurationObject(javax.servlet.http.HttpServletRequest hsr1, javax.servlet.http.HttpServletResponse hsr2, object obj)
		{
			hsr2.setContentType("application/x-java-serialized-object");
			java.io.OutputStream outputStream = hsr2.getOutputStream();
			java.io.ObjectOutputStream objectOutputStream = new java.io.ObjectOutputStream(outputStream);
			try
			{
				objectOutputStream.writeObject(obj);
			}
			catch (java.io.NotSerializableException ex)
			{
				TransferServletException exception = new TransferServletException("Not serializable", ex);
				_sendConfigurationObject(hsr1, hsr2, exception);
				return;
			}
			objectOutputStream.flush();
			objectOutputStream.close();
		}

		/// <summary>
		/// Parameters are read, and bean_password decrypted, before dispatching. method_name is
		/// compared case-insensitively against all_classnames and bean_data. Every failure is
		/// answered with a serialized TransferServletException, never an HTTP error status.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void service(javax.servlet.http.HttpServletRequest request, javax.servlet.http.HttpServletResponse response)
		{
			string text = request.getParameter("manager_classname");
			string text2 = request.getParameter("method_name");
			string user = request.getParameter("bean_user");
			string password = cytanor.lib.util.Encryption.decrypt(request.getParameter("bean_password"));
			// A request with no manager class is a plain probe and is answered only with the HTML
			// page.
			if (text == null)
			{
				_sendStatusPage(request, response);
				return;
			}
			BeanDataSourceManager beanDataSourceManager;
			try
			{
				beanDataSourceManager = _getManager(text);
			}
			catch (TransferServletException ex)
			{
				_sendConfigurationObject(request, response, ex);
				return;
			}
			// A missing method_name matches neither name and ends in the Unknown method reply.
			if (string.Equals("all_classnames", text2, StringComparison.OrdinalIgnoreCase))
			{
				try
				{
					string[] allBeanClassNames = beanDataSourceManager.getAllBeanClassNames(user, password);
					_sendConfigurationObject(request, response, allBeanClassNames);
				}
				catch (TransferServletException ex)
				{
					_sendConfigurationObject(request, response, ex);
				}
			}
			else
			{
				if (string.Equals("bean_data", text2, StringComparison.OrdinalIgnoreCase))
				{
					string text3 = request.getParameter("bean_classname");
					string text4 = request.getParameter("bean_parameter");
					// bean_classname is required, while bean_parameter is optional and decides
					// which getBeanData overload is called.
					if (text3 == null)
					{
						TransferServletException exception = new TransferServletException("No Java Bean class name specified for getBeanData()", null);
						_sendConfigurationObject(request, response, exception);
						return;
					}
					try
					{
						java.util.List list;
						if (text4 == null)
						{
							list = beanDataSourceManager.getBeanData(text3, user, password);
						}
						else
						{
							list = beanDataSourceManager.getBeanData(text3, text4, user, password);
						}
						_sendConfigurationObject(request, response, list);
					}
					catch (TransferServletException ex)
					{
						_sendConfigurationObject(request, response, ex);
					}
					return;
				}
				TransferServletException exception2 = new TransferServletException(new java.lang.StringBuilder().append("Unknown method \"").append(text2).append("\"").toString(), null);
				_sendConfigurationObject(request, response, exception2);
			}
		}

		/// <summary>
		/// Calls destroy on every cached manager while holding the table's lock, then clears the
		/// table, so any later request creates fresh managers.
		/// </summary>
		public override void destroy()
		{
			base.destroy();
			java.util.Hashtable hashtable = managers;
			lock (hashtable)
			{
				java.util.Enumeration enumeration = managers.elements();
				while (enumeration.hasMoreElements())
				{
					BeanDataSourceManager beanDataSourceManager = (BeanDataSourceManager)enumeration.nextElement();
					beanDataSourceManager.destroy();
				}
				managers.clear();
			}
		}

		/// <summary>
		/// Checks the cache first. On a miss it loads the class, verifies that it implements
		/// BeanDataSourceManager, instantiates it and stores it. Every failure is logged and
		/// rethrown as a TransferServletException. ClassNotFoundException gives "Class X not
		/// found". Other Java exceptions, including the ClassCastException thrown below for a class
		/// that does not implement the interface, give "Exception by Manager Class :X".
		/// </summary>
		private BeanDataSourceManager _getManager(string className)
		{
			try
			{
				cytanor.report.ReportRuntimeSupport.StartupLocked();
				BeanDataSourceManager b = (BeanDataSourceManager)managers.get(className);
				if (b == null)
				{
					java.lang.Class c = cytanor.classloader.LoaderUtils.classForName(className, this);
					if (!ikvm.@internal.ClassLiteral<BeanDataSourceManager>.Value.isAssignableFrom(c))
					{
						throw new java.lang.ClassCastException(new java.lang.StringBuilder().append(className).append(" does not implement BeanDataSourceManager").toString());
					}
					b = (BeanDataSourceManager)c.newInstance(GetCallerId());
					managers.put(className, b);
				}
				return b;
			}
			catch (java.lang.ClassNotFoundException ex)
			{
				log(ex.getMessage(), ex);
				string message = new java.lang.StringBuilder().append("Class ").append(className).append(" not found").toString();
				throw new TransferServletException(message, ex);
			}
			catch (System.Exception e)
			{
				// mapException gives the Java form of the caught exception. Anything that is not a
				// java.lang.Exception, such as a java.lang.Error, is rethrown unwrapped.
				java.lang.Exception ex = ikvm.runtime.Util.mapException(e) as java.lang.Exception;
				if (ex == null)
				{
					throw;
				}
				log(ex.getMessage(), ex);
				string message2 = new java.lang.StringBuilder().append("Exception by Manager Class :").append(className).toString();
				throw new TransferServletException(message2, ex);
			}
		}

		/// <summary>
		/// Creates a single ServletCallerId on first use and passes it to every newInstance call in
		/// _getManager.
		/// </summary>
		internal static ikvm.@internal.CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new ServletCallerId();
			}
			return callerId;
		}

		private sealed class ServletCallerId : ikvm.@internal.CallerID
		{
			internal ServletCallerId()
			{
			}
		}
	}
}
