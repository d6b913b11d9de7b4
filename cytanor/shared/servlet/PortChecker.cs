/*
 * Probes and validates TCP port numbers for the server: isValidPort checks that text parses to an
 * int from 1 to 65535, isAvailable tests whether a local server socket can be bound to a port, and
 * isSameAsPortThatServerIsListeningOn compares a port with the one in the "UrlString" start
 * property. The methods share no state and need no call order.
 */
using IKVM.Attributes;
using cytanor.plugin;

namespace cytanor.shared.servlet
{
	[SourceFile("SourceFile")]
	public class PortChecker : global::java.lang.Object
	{
		public PortChecker()
		{
		}

		public const int MAX_PORT = 65535;

		public const int MIN_PORT = 1;

		[LineNumberTable(new byte[]
		{
			159, 137, 130, 106, 104, 124, 63, 111, 11, 191,
			14, 127, 116, 99
		})]
		public virtual bool isAvailable(int port)
		{
			try
			{
				// Binding is the test: if the port is taken or cannot be bound, the constructor
				// throws IOException and the method returns false.
				java.net.ServerSocket serverSocket = new java.net.ServerSocket(port);
				try
				{
					serverSocket.setReuseAddress(true);
					return true;
				}
				finally
				{
					// The probe socket is closed before returning true, so the check does not keep
					// the port bound.
					serverSocket.close();
				}
			}
			catch (java.io.IOException)
			{
				return false;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 162, 150, 100, 195, 109, 159, 0, 99
		})]
		public virtual bool isSameAsPortThatServerIsListeningOn(int port)
		{
			// With no "UrlString" start property, no port counts as the server's port.
			string text = ServerPluginManager.getInstance().getStartProperties().getProperty("UrlString");
			if (text is null)
			{
				return false;
			}
			try
			{
				int num = new java.net.URL(text).getPort();
				return port == num;
			}
			catch (java.net.MalformedURLException ex)
			{
				throw new java.lang.IllegalStateException("start properties contain invalid value of property UrlString: " + text, ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 98, 218, 3, 98, 163
		})]
		public virtual bool isValidPort(string intValue)
		{
			int num;
			try
			{
				num = java.lang.Integer.parseInt(intValue);
			}
			catch (java.lang.NumberFormatException)
			{
				return false;
			}
			// Both bounds are inclusive: "1" and "65535" pass, while "0" and "65536" fail.
			return num >= MIN_PORT && num <= MAX_PORT;
		}
	}
}
