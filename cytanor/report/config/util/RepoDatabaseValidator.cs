/*
 * Checks repository database settings by opening a real JDBC connection and closing it again. It
 * returns null on success, or an error text otherwise. Settings arrive either as separate values
 * or packed in a URI as "jdbcUrl;user;encryptedPassword;driverClass". validateSettings rebuilds
 * that same packed form to check that it still parses as a URI.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;
using ikvm.runtime;
using cytanor.lib.util;
using cytanor.classloader;
using java.lang;
using java.net;
using java.sql;
using java.util;

namespace cytanor.report.config.util
{
	[SourceFile("SourceFile")]
	public class RepoDatabaseValidator : java.lang.Object
	{
		public const string JDBC_INFO_DELIMITER = ";";

		private string user;

		private string password;

		private string jdbcUrl;

		private string driverClass;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string invalidMessage;

		[SpecialName]
		private static CallerID callerId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 105, 66, 113, 144
		})]
		private string truncate(string str)
		{
			// Caps error text at 200 characters, e.g. a 350-character message keeps its first 200;
			// null passes through unchanged.
			if (str != null && str.Length > 200)
			{
				return str.Substring(0, 200);
			}
			return str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 233, 53, 108, 108, 108, 236, 73,
			136, 109, 106, 109, 104, 108, 106, 151, 105, 104,
			131, 110, 131, 233, 50, 234, 83
		})]
		public RepoDatabaseValidator(URI uri, string invalidMessage)
		{
			user = "";
			password = "";
			jdbcUrl = "";
			driverClass = "";
			this.invalidMessage = invalidMessage;
			string text = uri.toString();
			int num = 3;
			// Reads fields from the right: driver class on the first pass, password on the second,
			// user on the third, and whatever remains is the URL. Any ';' inside the URL therefore
			// survives. With too few delimiters, later passes find no ';' and the URL stays empty,
			// e.g. "jdbc:x;a" only sets driverClass to "a".
			while (true)
			{
				if (num <= 0)
				{
					break;
				}
				int num2 = text.LastIndexOf(';');
				if (num2 != -1)
				{
					string text2 = text.Substring(num2 + 1);
					text = text.Substring(0, num2);
					switch (num)
					{
					case 1:
						user = text2;
						jdbcUrl = text;
						break;
					case 2:
						// The packed password is stored encrypted and decrypted here;
						// validateSettings encrypts it again for its URI check.
						password = Encryption.decrypt(text2);
						break;
					case 3:
						driverClass = text2;
						break;
					default:
						break;
					}
				}
				num += -1;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 130, 233, 20, 108, 108, 108, 236, 106,
			105, 105, 104, 104, 136, 105, 140, 105, 140, 105,
			140, 105, 140
		})]
		public RepoDatabaseValidator(string jdbc, string user, string password, string driverClass, string invalidMessage)
		{
			this.user = "";
			this.password = "";
			jdbcUrl = "";
			this.driverClass = "";
			this.invalidMessage = invalidMessage;
			this.driverClass = driverClass;
			jdbcUrl = jdbc;
			this.user = user;
			this.password = password;
			// Nulls become empty strings so that validateSettings can test Length without null
			// checks.
			if (this.driverClass == null)
			{
				this.driverClass = "";
			}
			if (jdbcUrl == null)
			{
				jdbcUrl = "";
			}
			if (this.user == null)
			{
				this.user = "";
			}
			if (this.password == null)
			{
				this.password = "";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 98, 146, 191, 88, 3, 98, 174, 114,
			99, 99, 104, 111, 148, 111, 180, 143, 191, 14,
			239, 77, 132, 155, 35, 163, 250, 43, 99, 255,
			41, 78, 132, 155, 35, 163, 235, 58, 132, 155,
			35, 227, 47, 164, 100, 146, 148, 100, 255, 9,
			69, 132, 155, 35, 163, 237, 58, 132, 155, 35,
			227, 56, 228, 69, 135, 155, 38, 99, 234, 57,
			99, 148, 132, 155, 35, 163, 228, 58, 132, 155,
			35, 227, 59, 228, 73, 99, 151
		})]
		public virtual string validateSettings()
		{
			try
			{
				new URI(jdbcUrl);
				// Both the bare URL and the packed form must parse as URIs; the first syntax error
				// is returned as the result.
				new URI(jdbcUrl + ";" + user + ";" + Encryption.encrypt(password) + ";" + driverClass);
			}
			catch (URISyntaxException urisyntaxException)
			{
				URISyntaxException exception = ByteCodeHelper.MapException<URISyntaxException>(urisyntaxException, ByteCodeHelper.MapFlags.NoRemapping);
				return truncate(exception.getMessage());
			}
			if (jdbcUrl.Length > 0)
			{
				Connection connection = null;
				Driver driver = null;
				Properties properties = new Properties();
				// Empty user or password is left out of the properties instead of being sent as an
				// empty value.
				if (user.Length > 0)
				{
					properties.put("user", user);
				}
				if (password.Length > 0)
				{
					properties.put("password", password);
				}
				try
				{
					if (driverClass.Length > 0)
					{
						try
						{
							// An explicit driver is loaded and used directly; a load failure is
							// reported as its class name and message.
							driver = (Driver)LoaderUtils.classForName(driverClass, this).newInstance(GetCallerId());
						}
						catch (System.Exception t)
						{
							System.Exception ex = ByteCodeHelper.MapException<System.Exception>(t, ByteCodeHelper.MapFlags.None);
							return truncate(java.lang.Object.instancehelper_getClass(ex).getName() + ": " + Throwable.instancehelper_getMessage(ex));
						}
					}
					if (driver != null)
					{
						connection = driver.connect(jdbcUrl, properties);
					}
					else
					{
						// Without a driver class, DriverManager picks a registered driver for the
						// URL.
						connection = DriverManager.getConnection(jdbcUrl, properties, GetCallerId());
					}
					if (connection == null)
					{
						// A driver that declines the URL returns null, and that is reported as the
						// invalid-settings message.
						return (invalidMessage != null) ? invalidMessage : "No valid JDBC settings.";
					}
				}
				catch (SQLException sqlException)
				{
					SQLException ex2 = ByteCodeHelper.MapException<SQLException>(sqlException, ByteCodeHelper.MapFlags.NoRemapping);
					return truncate(ex2.getMessage());
				}
				finally
				{
					// The connection is always closed, even on early returns, and errors from
					// closing are ignored.
					if (connection != null)
					{
						try
						{
							connection.close();
						}
						catch (SQLException)
						{
						}
					}
				}
				return null;
			}
			// An empty URL fails without any connection attempt.
			return (invalidMessage != null) ? invalidMessage : "No valid JDBC settings.";
		}

		internal static CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new ValidatorCallerId();
			}
			return callerId;
		}

		private sealed class ValidatorCallerId : CallerID
		{
			internal ValidatorCallerId()
			{
			}
		}
	}
}
