/*
 * Static helpers used for file-system persistence: a check for whether maintenance is in progress,
 * and serialization of a value to JSON bytes. toEncodedJsonized writes the JSON into an in-memory
 * buffer and returns its contents. The writer is chosen by DebugUtils.DEBUG: a UTF8StreamWriter
 * when the flag is set, an EncodedWriter otherwise.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.io;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.persistence;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;

namespace cytanor.usersandgroups.api
{
	[SourceFile("FileSystemPersistenceHelper.java")]
	public class FileSystemPersistenceHelper : java.lang.Object
	{
		/// <summary>
		/// True only while maintenance (a backup) is in progress; any other state returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(52)]
		public static bool isMaintenanceMode()
		{
			return MaintenanceMode.getState() == MaintenanceMode.IN_PROGRESS;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			135,
			104,
			138,
			136,
			109,
			103
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public static byte[] toEncodedJsonized([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] object value)
		{
			FastByteArrayOutputStream fastByteArrayOutputStream = new FastByteArrayOutputStream();
			Writer writer;
			if (DebugUtils.DEBUG)
			{
				writer = new UTF8StreamWriter(fastByteArrayOutputStream);
			}
			else
			{
				writer = new EncodedWriter(fastByteArrayOutputStream);
			}
			new Json().toJson(value, writer);
			// The writer is closed before the buffer is read, so any output it still holds reaches
			// the stream. Reading first could return truncated bytes.
			writer.close();
			return fastByteArrayOutputStream.toByteArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(23)]
		public FileSystemPersistenceHelper()
		{
		}
	}
}
