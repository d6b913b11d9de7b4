/*
 * Stores cache values as persistence entries under one root entry, named by each key's keyValue.
 * write serializes a value into a byte array and saves it under the root. attach registers each
 * existing child of the root with an ExternalDataMap as a PersistenceExternalData. onShutdown runs
 * swapAll and clears that map, then deletes the whole tree when the map was empty. attach must run
 * first, or shutdown skips all map work and never deletes anything.
 */
using System.Runtime.CompilerServices;
using cytanor.persistence;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.nio.charset;
using java.util;


namespace cytanor.cache.@internal
{
	[Signature("Lcom/solrivik/cache/internal/ExternalDataWriter<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;")]
	[SourceFile("SourceFile")]
	public class PersistenceExternalDataWriter : ExternalDataWriter
	{
		/// <summary>
		/// Set only by attach and set to null by onShutdown.
		/// </summary>
		[Signature("Lcom/solrivik/cache/internal/ExternalDataMap<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;")]
		private ExternalDataMap dataMap;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private PersistenceEntry root;

		/// <summary>
		/// Nothing is held open between writes, so close has no work to do.
		/// </summary>
		[LineNumberTable(89)]
		internal override void close()
		{
		}

		[LineNumberTable(new byte[] { 159, 134, 98, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PersistenceExternalDataWriter([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] PersistenceEntry path)
		{
			root = path;
		}

		[LineNumberTable(new byte[] { 159, 132, 130, 104, 109, 205, 108, 105, 104, 105, 135, 105, 105, 117 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		[Signature("(Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;)Lcom/solrivik/cache/internal/ExternalData<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;")]
		internal virtual ExternalData write(PersistenceKey pk, SolrivikSerializable @is)
		{
			// The stored layout is one length byte, then the serializer's class name in UTF-8,
			// then the serializer's own output.
			SolrivikSerializer serializer = @is.getSerializer();
			string name = Object.instancehelper_getClass(serializer).getName();
			byte[] bytes = String.instancehelper_getBytes(name, StandardCharsets.UTF_8);
			cytanor.lib.io.FastByteArrayOutputStream fastByteArrayOutputStream = new cytanor.lib.io.FastByteArrayOutputStream(65536);
			// OutputStream.write(int) keeps only the low eight bits. For example, a 28-byte class
			// name writes the single byte 28.
			fastByteArrayOutputStream.write(bytes.Length);
			fastByteArrayOutputStream.write(bytes);
			serializer.write(fastByteArrayOutputStream, @is);
			fastByteArrayOutputStream.close();
			string key = pk.keyValue();
			byte[] bytes2 = fastByteArrayOutputStream.toByteArray();
			// Each key maps to its own child entry of root, so writing a key again goes to the
			// same entry.
			PersistenceEntry persistenceEntry = root.resolve(key);
			persistenceEntry.setBytes(bytes2);
			// The recorded size is the full stored array, including the name header, not just the
			// serialized value.
			return new PersistenceExternalData(root, key, bytes2.Length);
		}

		[LineNumberTable(new byte[] { 159, 126, 98, 99, 108, 147, 223, 4,
			227, 61, 98, 108, 140, 109, 136, 103,
			100, 140 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onShutdown()
		{
			bool flag = false;
			if (dataMap != null)
			{
				// Emptiness is checked before swapAll runs, so only a map that held nothing at
				// shutdown leads to deleting the root tree.
				flag = dataMap.size() == 0;
				try
				{
					dataMap.swapAll();
				}
				catch (System.Exception x)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					// A failure in swapAll is logged and printed but not rethrown, so the map is
					// still cleared and detached.
					MemoryObserver.logger.error(ex);
					ex.printStackTrace(java.lang.System.err);
				}
				dataMap.clear(false);
				dataMap = null;
			}
			close();
			if (flag)
			{
				// Everything under root is removed, including entries written earlier that the map
				// no longer tracked.
				root.deleteTree();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 162, 104, 109, 127, 0, 136,
			191, 20, 3, 99, 141, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("(Lcom/solrivik/cache/internal/ExternalDataMap<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;)V")]
		internal virtual void attach(ExternalDataMap edm)
		{
			dataMap = edm;
			// Each existing child becomes one map entry, with the child name as the key and the
			// child size as the recorded length.
			List children = root.getChildren();
			Iterator iterator = children.iterator();
			while (iterator.hasNext())
			{
				PersistenceEntry persistenceEntry = (PersistenceEntry)iterator.next();
				string name = persistenceEntry.getName();
				try
				{
					edm.putExternalData(PersistenceKey.create(name), new PersistenceExternalData(root, name, persistenceEntry.size()));
				}
				catch (System.Exception x)
				{
					// A child that fails to register, for example because PersistenceKey.create
					// rejects its name, is logged to the config logger and skipped while the loop
					// goes on.
					System.Exception ex = ByteCodeHelper.MapException<System.Exception>(x, ByteCodeHelper.MapFlags.None);
					cytanor.logging.LogManager.getConfigLogger().error(ex);
				}
			}
		}
	}
}
