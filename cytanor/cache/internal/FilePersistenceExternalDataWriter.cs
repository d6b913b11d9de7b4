using cytanor.classloader;
using IKVM.Attributes;
using java.io;
using java.nio.charset;
using java.util;

namespace cytanor.cache.@internal
{
	/// <summary>
	/// The file store of a persistence store map on the folder persistence: the values are
	/// appended to "&lt;base&gt;.data" (each as its length, the serializer's class name with a one
	/// byte length, and the serializer's bytes), and "&lt;base&gt;.index" holds one fixed-size slot
	/// per stored value (position, size, key) so the values are found again after a restart. A
	/// freed slot is reused; the space of replaced values in the data file is not.
	/// </summary>
	[Signature("Lcom/solrivik/cache/internal/ExternalDataWriter<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;")]
	internal class FilePersistenceExternalDataWriter : ExternalDataWriter
	{
		// Slot: position (8), size (8, -1 when free), key length (2), key bytes (up to KEY_BYTES).
		private const int KEY_BYTES = 600;

		private const int SLOT_SIZE = 8 + 8 + 2 + KEY_BYTES;

		private readonly File dataFile;

		private readonly File indexFile;

		private RandomAccessFile data;

		private RandomAccessFile index;

		private readonly ArrayDeque freeSlots = new ArrayDeque();

		private ExternalDataMap dataMap;

		[Throws(new string[] { "java.io.IOException" })]
		internal FilePersistenceExternalDataWriter(File directory, string baseFileName)
		{
			directory.mkdirs();
			dataFile = new File(directory, baseFileName + ".data");
			indexFile = new File(directory, baseFileName + ".index");
			data = new RandomAccessFile(dataFile, "rw");
			index = new RandomAccessFile(indexFile, "rw");
		}

		/// <summary>
		/// Appends the value and records it in a slot.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		internal virtual ExternalData write(global::cytanor.cache.PersistenceKey pk, global::cytanor.cache.SolrivikSerializable value)
		{
			SolrivikSerializer serializer = value.getSerializer();
			byte[] name = java.lang.String.instancehelper_getBytes(java.lang.Object.instancehelper_getClass(serializer).getName(), StandardCharsets.UTF_8);
			ByteArrayOutputStream bytes = new ByteArrayOutputStream();
			bytes.write(name.Length);
			bytes.write(name);
			serializer.write(bytes, value);
			byte[] record = bytes.toByteArray();
			byte[] key = java.lang.String.instancehelper_getBytes(pk.keyValue(), StandardCharsets.UTF_8);
			if (key.Length > KEY_BYTES)
			{
				throw new java.lang.IllegalArgumentException("key too long: " + pk.keyValue());
			}
			lock (this)
			{
				long position = data.length();
				data.seek(position);
				data.writeInt(record.Length);
				data.write(record);
				int slot = freeSlots.isEmpty() ? (int)(index.length() / SLOT_SIZE) : ((java.lang.Integer)freeSlots.removeFirst()).intValue();
				writeSlot(slot, position, record.Length, key);
				return new FilePersistenceExternalData(this, position, record.Length, slot);
			}
		}

		private void writeSlot(int slot, long position, long size, byte[] key)
		{
			byte[] buffer = new byte[SLOT_SIZE];
			ByteArrayOutputStream bytes = new ByteArrayOutputStream(SLOT_SIZE);
			DataOutputStream output = new DataOutputStream(bytes);
			output.writeLong(position);
			output.writeLong(size);
			output.writeShort(key.Length);
			output.write(key);
			output.flush();
			byte[] written = bytes.toByteArray();
			java.lang.System.arraycopy(written, 0, buffer, 0, written.Length);
			index.seek((long)slot * SLOT_SIZE);
			index.write(buffer);
		}

		/// <summary>
		/// Reads back the value stored at the position.
		/// </summary>
		[Throws(new string[] { "cytanor.cache.internal.CacheLoadException" })]
		internal virtual global::cytanor.cache.SolrivikSerializable read(ExternalDataMapEntry entry, long position)
		{
			try
			{
				byte[] record;
				lock (this)
				{
					data.seek(position);
					record = new byte[data.readInt()];
					data.readFully(record);
				}
				ByteArrayInputStream input = new ByteArrayInputStream(record);
				int length = input.read();
				byte[] name = new byte[length];
				input.read(name, 0, length);
				java.lang.Class serializerClass = LoaderUtils.classForName(global::System.Text.Encoding.UTF8.GetString(name), null);
				SolrivikSerializer serializer = (SolrivikSerializer)serializerClass.newInstance(PersistenceExternalData.getCallerID());
				return serializer.read(input);
			}
			catch (global::System.Exception ex)
			{
				throw new CacheLoadException(entry.getKey(), ex);
			}
		}

		/// <summary>
		/// Frees the slot of a value that was removed or replaced.
		/// </summary>
		internal virtual void freeSlot(int slot)
		{
			lock (this)
			{
				if (index == null)
				{
					return;
				}
				try
				{
					writeSlot(slot, 0L, -1L, new byte[0]);
					freeSlots.add(java.lang.Integer.valueOf(slot));
				}
				catch (IOException ex)
				{
					MemoryObserver.logger.error(ex);
				}
			}
		}

		/// <summary>
		/// Attaches the map and registers every value of the index in it, so stored values
		/// survive a restart.
		/// </summary>
		[Throws(new string[] { "java.io.IOException" })]
		internal virtual void attach(ExternalDataMap edm)
		{
			lock (this)
			{
				dataMap = edm;
				int slots = (int)(index.length() / SLOT_SIZE);
				byte[] buffer = new byte[SLOT_SIZE];
				for (int slot = 0; slot < slots; slot++)
				{
					index.seek((long)slot * SLOT_SIZE);
					index.readFully(buffer);
					DataInputStream input = new DataInputStream(new ByteArrayInputStream(buffer));
					long position = input.readLong();
					long size = input.readLong();
					int keyLength = input.readShort();
					if (size < 0L)
					{
						freeSlots.add(java.lang.Integer.valueOf(slot));
						continue;
					}
					byte[] key = new byte[keyLength];
					input.readFully(key);
					try
					{
						edm.putExternalData(global::cytanor.cache.PersistenceKey.create(global::System.Text.Encoding.UTF8.GetString(key)), new FilePersistenceExternalData(this, position, size, slot));
					}
					catch (global::System.Exception ex)
					{
						global::cytanor.logging.LogManager.getConfigLogger().error(ex);
					}
				}
			}
		}

		/// <summary>
		/// Writes the map's values out and closes the files; when the map held nothing, the files
		/// are deleted.
		/// </summary>
		public override void onShutdown()
		{
			bool empty = false;
			ExternalDataMap map = dataMap;
			if (map != null)
			{
				empty = map.size() == 0;
				try
				{
					map.swapAll();
				}
				catch (global::System.Exception ex)
				{
					MemoryObserver.logger.error(ex);
				}
				map.clear(false);
				dataMap = null;
			}
			close();
			if (empty)
			{
				dataFile.delete();
				indexFile.delete();
			}
		}

		// Closes the files.
		internal override void close()
		{
			lock (this)
			{
				try
				{
					if (data != null)
					{
						data.close();
					}
					if (index != null)
					{
						index.close();
					}
				}
				catch (IOException)
				{
				}
				data = null;
				index = null;
			}
		}
	}
}
