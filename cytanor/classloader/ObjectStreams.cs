/*
 * Object stream subclasses that share one process-wide map from class name to Class, so
 * deserialisation can find classes that default resolution misses. The output stream records each
 * written class whose class loader is non-null. The input stream checks that map first, then
 * default resolution, then LoaderUtils.classForName, caching that last result. The input stream
 * also remembers the most recently resolved class and swaps stream descriptors for the local
 * class's own.
 */
using ikvm.@internal;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util.concurrent;

namespace cytanor.classloader
{
	public abstract class ObjectStreams : Object
	{
		public class CacheObjectInputStream : ObjectInputStream
		{
			/// <summary>Runs this class's static initialisation (the trigger callers use).</summary>
			[global::IKVM.Attributes.HideFromJava]
			[global::System.Runtime.CompilerServices.SpecialName]
			public static void EnsureStaticInit()
			{
			}

			/// <summary>
			/// Updated by every successful resolveClass call, including the one inside
			/// readClassDescriptor; null before the first resolution.
			/// </summary>
			private Class lastClass;

			protected override Class resolveClass(ObjectStreamClass desc)
			{
				Class val = (Class)ObjectStreams.getClassCache().get(desc.getName());
				if (val != null)
				{
					lastClass = val;
					return val;
				}
				try
				{
					lastClass = base.resolveClass(desc);
					return lastClass;
				}
				catch (ClassNotFoundException e) when (ByteCodeHelper.MapException<ClassNotFoundException>(e, ByteCodeHelper.MapFlags.NoRemapping) != null)
				{
					try
					{
						string name = desc.getName();
						Class loaded = LoaderUtils.classForName(name, null);
						ObjectStreams.getClassCache().put(name, loaded);
						lastClass = loaded;
						return loaded;
					}
					catch (System.Exception)
					{
						// If the fallback lookup also fails, the original ClassNotFoundException
						// is rethrown rather than the fallback's error.
						throw e;
					}
				}
			}

			public CacheObjectInputStream(InputStream @in)
				: base(@in)
			{
			}

			protected override ObjectStreamClass readClassDescriptor()
			{
				ObjectStreamClass val = base.readClassDescriptor();
				Class val2 = resolveClass(val);
				if (val2 != null)
				{
					// Uses the local class's descriptor when lookup returns one, so field layout
					// follows the local class; on null the descriptor read from the stream is
					// kept.
					ObjectStreamClass val3 = ObjectStreamClass.lookup(val2);
					if (val3 != null)
					{
						val = val3;
					}
				}
				return val;
			}

			public virtual Class lastResolvedClass()
			{
				return lastClass;
			}
		}

		public class CacheObjectOutputStream : ObjectOutputStream
		{
			private static CallerID callerId;

			public CacheObjectOutputStream(OutputStream @out)
				: base(@out)
			{
			}

			protected override void writeClassDescriptor(ObjectStreamClass desc)
			{
				Class val = desc.forClass(getCallerId());
				// Classes with a null loader are not cached; putIfAbsent keeps the first Class
				// recorded for a given name.
				if (val.getClassLoader(getCallerId()) != null)
				{
					ObjectStreams.getClassCache().putIfAbsent(val.getName(), val);
				}
				base.writeClassDescriptor(desc);
			}

			internal static CallerID getCallerId()
			{
				if (callerId == null)
				{
					callerId = new OutputStreamCallerID();
				}
				return callerId;
			}

			internal sealed class OutputStreamCallerID : CallerID
			{
				internal OutputStreamCallerID()
				{
				}
			}
		}

		private static ConcurrentMap classCache;

		internal static ConcurrentMap getClassCache()
		{
			return classCache;
		}

		private ObjectStreams()
		{
		}

		static ObjectStreams()
		{
			classCache = new ConcurrentHashMap();
		}
	}
}
