/*
 * Supplies default values through a callback and can be serialized as a parser node. An
 * implementation pushes each DefaultValue into the Function given to getDefaultValues(Function).
 * The parameterless getDefaultValues and CollectDefaultValues both hand it a DefaultValueAdder
 * over a fresh list and return that list as a typed array.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using java.util.function;

namespace cytanor.report
{

	using NodeParser = cytanor.report.parser.NodeParser;

	[Implements(new string[] { "cytanor.report.parser.NodeParser", "java.io.Serializable" })]
	[SourceFile("SourceFile")]
	public interface DynamicValueProvider : NodeParser, java.io.Serializable.__Interface
	{
		[Signature("(Ljava/util/function/Function<Lcom/solrivik/report/DefaultValue;Ljava/lang/Boolean;>;)V")]
		void getDefaultValues(Function f);

		[Modifiers(Modifiers.Public)]
		[LineNumberTable(80)]
		DefaultValue[] getDefaultValues()
		{
			// The list is new on every call, so repeated calls don't pile up values, and a
			// provider that pushes nothing yields a zero-length array.
			ArrayList arrayList = new ArrayList();
			getDefaultValues(new DefaultValueAdder(arrayList));
			return (DefaultValue[])arrayList
				.toArray(new DefaultValue[arrayList.size()]);
		}

		/// <summary>
		/// The default method's body for an implementing class that overrides getDefaultValues()
		/// and still wants the collected array: gathers the provider's values in call order.
		/// </summary>
		public static DefaultValue[] CollectDefaultValues(DynamicValueProvider provider)
		{
			ArrayList arrayList = new ArrayList();
			provider.getDefaultValues(new DefaultValueAdder(arrayList));
			return (DefaultValue[])arrayList.toArray(new DefaultValue[arrayList.size()]);
		}

		private static class DefaultValueLimiter
		{
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 135, 98, 105 })]
			internal static java.lang.Boolean AddWithinLimit(List list, DefaultValue value)
			{
				list.add(value);
				return java.lang.Boolean.valueOf(list.size() < 1000);
			}
		}

		[SpecialName]
		private sealed class DefaultValueAdder : Function
		{
			private readonly List list;

			internal DefaultValueAdder(List list)
				=> this.list = list;

			public object apply(object value)
				=> DynamicValueProvider.DefaultValueLimiter.AddWithinLimit(list, (DefaultValue)value);

			[SpecialName]
			public Function compose(Function before)
				=> Function.__n67dba47f1395bfb0dcac5b18(this, before);

			[SpecialName]
			public Function andThen(Function after)
				=> Function.__n371e0bbe69d3da72c8a9571a(this, after);
		}
	}
}
