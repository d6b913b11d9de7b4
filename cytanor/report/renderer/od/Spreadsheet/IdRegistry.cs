/*
 * Numbers style owners in sequence and merges duplicates: a HashMap keyed and valued by the same
 * IStyleOwner lets an equal owner that arrives later resolve to the first instance, and only that
 * first instance receives a numbered name. lastId starts at the constructor argument and grows by
 * one for each new owner. GetSortedItems returns the stored owners ordered by name through
 * NameComparer.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class IdRegistry : Object
	{
		/// <summary>
		/// Each key is also its own value, so lookups depend on IStyleOwner's equals and hashCode.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Map<Lcom/solrivik/report/renderer/od/Spreadsheet/IStyleOwner;Lcom/solrivik/report/renderer/od/Spreadsheet/IStyleOwner;>;")]
		private Map styles;

		/// <summary>
		/// Holds the last number handed out; the next new owner gets lastId + 1.
		/// </summary>
		private int lastId;
		
		/// <summary>
		/// Copies into a new ArrayList so that sorting never touches the map's values view.
		/// Collections.sort is stable and compares the names as strings, so "s10" sorts before
		/// "s2".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/util/Collection<Lcom/solrivik/report/renderer/od/Spreadsheet/IStyleOwner;>;)Ljava/util/List<Lcom/solrivik/report/renderer/od/Spreadsheet/IStyleOwner;>;"), LineNumberTable(new byte[]
		{
			159, 127, 130, 104, 236, 70
		})]
		internal static List SortByName(Collection c)
		{
			ArrayList arrayList = new ArrayList(c);
			Collections.sort(arrayList, new IdRegistry.NameComparer());
			return arrayList;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 136, 130, 233, 57, 236, 72, 104
		})]
		internal IdRegistry(int i)
		{
			this.styles = new HashMap();
			this.lastId = i;
		}

		/// <summary>
		/// An owner equal to one already stored gets no name; the stored instance is returned, and
		/// callers must use it instead of the argument. Example: built with 5, the first new owner
		/// is named 6, and a later equal owner gets that same object back while lastId stays 6.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 133, 130, 115, 132, 122, 111, 131
		})]
		internal virtual IStyleOwner GetOrAssignId(IStyleOwner owner)
		{
			IStyleOwner existing = (IStyleOwner)this.styles.get(owner);
			if (existing == null)
			{
				this.lastId = this.lastId + 1;
				owner.SetNumberedName(this.lastId);
				this.styles.put(owner, owner);
				existing = owner;
			}
			return existing;
		}

		[MethodImpl(MethodImplOptions.NoInlining), Signature("()Ljava/util/List<Lcom/solrivik/report/renderer/od/Spreadsheet/IStyleOwner;>;"), LineNumberTable(53)]
		internal virtual List GetSortedItems()
		{
			return SortByName(this.styles.values());
		}
		
		/// <summary>
		/// Orders owners by String.compareTo on getName, comparing UTF-16 units in order.
		/// </summary>
		[
			SpecialName,
			Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/solrivik/report/renderer/od/Spreadsheet/IStyleOwner;>;"),
			EnclosingMethod(null, "SortByName", "(Ljava.util.Collection;)Ljava.util.List;")
		]
		internal sealed class NameComparer : Object, Comparator
		{
			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(63)]
			internal NameComparer()
			{
				return;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(66)]
			public int CompareNames(IStyleOwner ks, IStyleOwner ks2)
			{
				return String.instancehelper_compareTo(ks.getName(), ks2.getName());
			}
			
			[MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Public | Modifiers.Synthetic), LineNumberTable(63)]
			public int compare(object obj1, object obj2)
			{
				return this.CompareNames((IStyleOwner)obj1, (IStyleOwner)obj2);
			}

            /// <summary>
            /// These members send Comparator's default methods to IKVM helper methods, passing this
            /// comparator as the first argument.
            /// </summary>
            [HideFromJava]
			public Comparator thenComparing(Comparator comparator)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, comparator);
			}

            [HideFromJava]
			public Comparator reversed()
			{
				return Comparator.__n0fc25931f46fc65a052dbe47(this);
			}

            [HideFromJava]
			public Comparator thenComparing(java.util.function.Function function, Comparator comparator)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, function, comparator);
			}

            [HideFromJava]
			public Comparator thenComparing(java.util.function.Function function)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, function);
			}

            [HideFromJava]
			public Comparator thenComparingInt(java.util.function.ToIntFunction toIntFunction)
			{
				return Comparator.__nb04b953c84fde04b7646fdaf(this, toIntFunction);
			}

            [HideFromJava]
			public Comparator thenComparingLong(java.util.function.ToLongFunction toLongFunction)
			{
				return Comparator.__na9863834c1fecd6e3862a9ac(this, toLongFunction);
			}

            [HideFromJava]
			public Comparator thenComparingDouble(java.util.function.ToDoubleFunction toDoubleFunction)
			{
				return Comparator.__nf585929e0bbd59de4c59f838(this, toDoubleFunction);
			}

			/// <summary>
			/// Equality is reference identity through Object.
			/// </summary>
			bool Comparator.equals(object obj) => Object.instancehelper_equals(this, obj);
		}
	}
}
