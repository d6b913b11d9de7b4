/*
 * Loads and stores the permission set attached to a URL, and turns permission bit masks into
 * readable text. getPermission(URL) first tries the JSON permission file resolved next to the URL.
 * If that file cannot be opened, it reads the legacy reportPermissions.xml file, converts it
 * through migrateOldPermission, writes the result back as JSON and, while deleteOldPermissionFiles
 * is set, deletes the XML file. The single-bit constants TYPE_EXECUTE, TYPE_WRITE and TYPE_READ
 * combine into the masks that the JSON entry objects and PermissionUrlObject also test against.
 */
using java.io;
using java.net;
using cytanor.logging;
using cytanor.permissions.url.legacy;
using cytanor.plugin;
using System;
using System.Runtime.CompilerServices;
using cytanor.id;

namespace cytanor.permissions.url
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class FilePermissions : java.lang.Object
{
		/// <summary>
		/// A permission mask is an OR of the three single-bit flags below, and 0 means no right at
		/// all.
		/// </summary>
		public const int TYPE_NONE = default;

		public const int TYPE_EXECUTE = 1;

		public const int TYPE_WRITE = 2;

		public const int TYPE_READ = 4;

		/// <summary>
		/// All three flags together: 1 | 2 | 4 = 7.
		/// </summary>
		public const int TYPE_ALL = 7;

		/// <summary>
		/// Static, so it is shared by every caller. This class only ever clears it, which
		/// getPermission(URL) does for the "helpdesk" core plugin; after that, migration keeps the
		/// legacy XML file.
		/// </summary>
		internal static bool deleteOldPermissionFiles = true;

		/// <summary>
		/// Writes the converted record as the JSON file resolved against url. It deletes the legacy
		/// file only when that write succeeded and deletion is enabled, so a failed write never
		/// removes the only stored copy. The converted object is returned either way, so the caller
		/// still gets permissions when persisting fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			118,
			162,
			136,
			131,
			255,
			6,
			70,
			227,
			59,
			98,
			109,
			140,
			131,
			135,
			255,
			36,
			73,
			227,
			56,
			99,
			109,
			242,
			70,
			227,
			60,
			99,
			109,
			210
		})]
		private static cytanor.permissions.url.PermissionUrlObject migrateOldPermission(cytanor.permissions.url.legacy.OldPermissionUrlObject opuo, global::java.net.URL url)
		{
			cytanor.permissions.url.PermissionUrlObject permissionUrlObject = cytanor.permissions.url.PermissionJsonUtils.convertOldPermission(opuo);
			bool written = true;
			try
			{
				global::cytanor.permissions.url.PermissionJsonUtils.writePermission(permissionUrlObject, new global::java.net.URL(url, ".solrivik.permissions"), false);
			}
			catch (global::java.io.IOException ex)
			{
				if (cytanor.logging.LogManager.getApplicationLogger().isError())
				{
					cytanor.logging.LogManager.getApplicationLogger().error(ex);
				}
				// Clearing the flag keeps the legacy file in place, because no JSON copy exists.
				written = false;
			}
			if (written && cytanor.permissions.url.FilePermissions.deleteOldPermissionFiles)
			{
				try
				{
					// The URL is turned into a URI and then a File before deleting. Conversion
					// failures are only logged at debug level and do not change the returned
					// object.
					new global::java.io.File(new global::java.net.URL(url, "reportPermissions.xml").toURI()).delete();
				}
				catch (global::java.net.MalformedURLException ex)
				{
					if (cytanor.logging.LogManager.getApplicationLogger().isDebug())
					{
						cytanor.logging.LogManager.getApplicationLogger().debug(global::java.lang.Throwable.instancehelper_getMessage(ex));
					}
				}
				catch (global::java.net.URISyntaxException ex)
				{
					if (cytanor.logging.LogManager.getApplicationLogger().isDebug())
					{
						cytanor.logging.LogManager.getApplicationLogger().debug(ex.getMessage());
					}
				}
			}
			return permissionUrlObject;
		}

		/// <summary>
		/// A thin wrapper over the legacy XML parser. getPermission(URL) closes the stream itself
		/// after this returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(150)]
		private static cytanor.permissions.url.legacy.OldPermissionUrlObject readOldPermission(global::java.io.InputStream @is)
		{
			return cytanor.permissions.url.legacy.OldPermissionXMLUtils.readPermission(@is);
		}

		/// <summary>
		/// Returns null for a null stream. Otherwise it parses JSON from the stream and leaves
		/// closing it to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			108,
			66,
			100,
			131,
			136
		})]
		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})]
		public static global::cytanor.permissions.url.PermissionUrlObject getPermission(global::java.io.InputStream stream)
		{
			if (stream != null)
			{
				return cytanor.permissions.url.PermissionJsonUtils.read(stream);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public FilePermissions()
		{
			return;
		}

		/// <summary>
		/// Writes to exactly the given url, unlike migration, which resolves a file name against a
		/// base URL. An IOException from the write reaches the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			133,
			162,
			106
		})]
		public static void setPermission(global::java.net.URL url, global::cytanor.permissions.url.PermissionUrlObject permission)
		{
			global::cytanor.permissions.url.PermissionJsonUtils.writePermission(permission, url);
			return;
		}

		/// <summary>
		/// Lookup order: the JSON file first, then the legacy XML file, then null if neither opens.
		/// Any exception while opening counts as a missing file, so a bad URL yields null rather
		/// than an error.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			119,
			135,
			99,
			131,
			159,
			10,
			35,
			130,
			100,
			136,
			155,
			35,
			131,
			131,
			99,
			132,
			159,
			13,
			35,
			163,
			101,
			138,
			156,
			35,
			131,
			107,
			164
		})]
		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})]
		public static global::cytanor.permissions.url.PermissionUrlObject getPermission(global::java.net.URL url)
		{
			// This is checked on every call. Once the core plugin is "helpdesk", the shared flag
			// stays cleared for all later migrations.
			if ("helpdesk".Equals(cytanor.plugin.ServerPluginManager.getInstance().getCorePluginId()))
			{
				cytanor.permissions.url.FilePermissions.deleteOldPermissionFiles = false;
			}
			global::java.io.InputStream inputStream = null;
			try
			{
				// Resolution follows java.net.URL rules. With url file:/data/r/, the file is
				// looked up inside r; with file:/data/r/a.rpt, the name replaces a.rpt in the same
				// folder.
				inputStream = new global::java.net.URL(url, ".solrivik.permissions").openStream();
			}
			catch (global::java.lang.Exception)
			{
			}
			if (inputStream != null)
			{
				global::cytanor.permissions.url.PermissionUrlObject permission = cytanor.permissions.url.FilePermissions.getPermission(inputStream);
				try
				{
					// A failed close is ignored because the permission has already been read.
					inputStream.close();
				}
				catch (global::java.io.IOException)
				{
				}
				return permission;
			}
			global::java.io.InputStream inputStream2 = null;
			try
			{
				inputStream2 = new global::java.net.URL(url, "reportPermissions.xml").openStream();
			}
			catch (global::java.lang.Exception)
			{
			}
			if (inputStream2 != null)
			{
				cytanor.permissions.url.legacy.OldPermissionUrlObject opuo = cytanor.permissions.url.FilePermissions.readOldPermission(inputStream2);
				try
				{
					inputStream2.close();
				}
				catch (global::java.io.IOException)
				{
				}
				// Migration happens on read, so a legacy location is converted the first time its
				// permissions are requested.
				return cytanor.permissions.url.FilePermissions.migrateOldPermission(opuo, url);
			}
			return null;
		}

		/// <summary>
		/// Lists the set bits as space-padded words in the order Write, Read, Execute, which is not
		/// bit order. For level 6 (2 | 4) the result is " Write  Read ". For 0, or a value without
		/// any of the three bits, it is " None ".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			103,
			162,
			103,
			103,
			141,
			103,
			141,
			103,
			141,
			105,
			141
		})]
		public static string getStringRepresentation(int level)
		{
			java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			if ((level & TYPE_WRITE) == TYPE_WRITE)
			{
				stringBuilder.append(" Write ");
			}
			if ((level & TYPE_READ) == TYPE_READ)
			{
				stringBuilder.append(" Read ");
			}
			if ((level & TYPE_EXECUTE) == TYPE_EXECUTE)
			{
				stringBuilder.append(" Execute ");
			}
			if (stringBuilder.length() == 0)
			{
				stringBuilder.append(" None ");
			}
			return stringBuilder.toString();
		}

		[global::IKVM.Attributes.LineNumberTable(30)]
		static FilePermissions()
		{
		}
	}
}
