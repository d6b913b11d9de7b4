/*
 * Static helpers guard cache work against low disk space and forward memory checks and listener
 * registration to MemoryObserver. A disk check converts a directory's free space to whole
 * megabytes and throws IllegalStateException when that is below the required minimum. When a core
 * plugin id is set, the check also syncs one disk-space notification: it is registered while free
 * space is under a heap-based limit, and unregistered and reset otherwise. The generator and the
 * unregister calls share one static id, so each sync targets the same notification.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;
using cytanor.cache.@internal;
using cytanor.id;
using cytanor.notification;
using cytanor.plugin;

namespace cytanor.cache
{
	[SourceFile("SourceFile")]
	public class CacheManager : java.lang.Object
	{
		private const int MB = 1048576;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static GUID notificationId;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int DISKSPACE_NOTIFICATION_LIMIT;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 111, 66, 104 })]
		public static void stopMemoryObserver()
		{
			cytanor.cache.@internal.MemoryObserver.stopMemoryObserver();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.IllegalStateException" })]
		[LineNumberTable(new byte[] { 159, 125, 66, 100, 136, 121, 111 })]
		public static void checkHardDiskSpace(long sizeNeeded, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] File directory)
		{
			if (directory == null)
			{
				directory = HardDiskExternalDataWriterFactory.getDefaultDir();
			}
			// A fixed margin of 50,000,000 bytes is added before converting with integer division,
			// which rounds down. For example, sizeNeeded 0 gives 47 MB, and 104,857,600 bytes (100
			// MB) gives 147 MB.
			int neededMB = (int)((sizeNeeded + 50000000L) / 1024 / 1024);
			checkHardDiskSpace(directory, neededMB, "disk cache");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.IllegalStateException" })]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			66,
			104,
			102,
			130,
			180,
			109,
			103,
			106,
			239,
			79,
			108,
			236,
			69,
			102,
			159,
			55
		})]
		public static void checkHardDiskSpace(File directory, int neededMB, string component)
		{
			long num = HardDiskExternalDataWriterFactory.freeSpace(directory);
			// A reported free space of zero or less skips everything: there is no notification
			// update and no exception.
			if (num <= 0)
			{
				return;
			}
			// Free space is rounded up to whole MB, so 1 byte gives 1 and 1,048,577 bytes gives 2.
			// A directory slightly under neededMB can therefore still pass the comparison below.
			long num2 = (num + 1048576 - 1) / 1048576;
			if (ServerPluginManager.getInstance().getCorePluginId() != null)
			{
				NotificationManager instance = NotificationManager.getInstance();
				// Each call below the limit registers a new generator carrying the current free
				// MB. At or above the limit, the shared id is unregistered and its state cleared.
				if (num2 < DISKSPACE_NOTIFICATION_LIMIT)
				{
					instance.registerGenerator(new cytanor.cache.CacheManager.DiskSpaceNotificationGenerator(num2));
				}
				else
				{
					instance.unregisterGenerator(notificationId);
					instance.clearGeneratorState(notificationId);
				}
			}
			if (num2 < neededMB)
			{
				string text = new StringBuilder().append("Not enough free disk space. ").append(neededMB)
					.append(" MB is minimum for ").append(component)
					.append(". Current free space is: ")
					.append(num2)
					.append(" MB Location: ")
					.append(directory)
					.toString();
				throw new IllegalStateException(text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 130, 137 })]
		private CacheManager()
		{
		}

		[LineNumberTable(45)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool checkMemory()
		{
			return MemoryObserver.checkMemory();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.IllegalStateException" })]
		[LineNumberTable(new byte[] { 159, 128, 66, 106 })]
		public static void checkHardDiskSpace(long sizeNeeded)
		{
			checkHardDiskSpace(sizeNeeded, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 109, 98, 105 })]
		public static void addMemoyListener(MemoryListener listener)
		{
			MemoryObserver.addMemoyListener(listener);
		}

		[LineNumberTable(new byte[] { 159, 136, 66, 240, 69 })]
		static CacheManager()
		{
			notificationId = GUID.valueOf("ef156vkvawtxp2dflfvlspp1u");
			// The limit is the larger of 256 and the maximum heap in MB. A 4096 MB heap gives
			// 4096, and a 128 MB heap gives 256.
			DISKSPACE_NOTIFICATION_LIMIT = java.lang.Math.max(256, (int)(Runtime.getRuntime().maxMemory() / 1048576));
		}

		[EnclosingMethod(null, "checkHardDiskSpace", "(Ljava.io.File;ILjava.lang.String;)V")]
		internal sealed class DiskSpaceNotificationGenerator : PermissionNotificationGenerator
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal long freeSpaceMB;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(94)]
			internal DiskSpaceNotificationGenerator(long freeSpace)
			{
				freeSpaceMB = freeSpace;
			}

			[LineNumberTable(97)]
			public override string getPeriodKey()
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(101)]
			public override GUID getId()
			{
				return notificationId;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(105)]
			public override Notification createNotification()
			{
				// Both texts come from NotificationManager's I18N bundle. The message gets the
				// free MB captured at check time as its only argument.
				return new Notification(NotificationManager.I18N.getMsg("msg.diskspace.title", new object[0]), NotificationManager.I18N.getMsg("msg.diskspace", new object[1]
				{
					Long.valueOf(freeSpaceMB)
				}));
			}
		}
	}
}
