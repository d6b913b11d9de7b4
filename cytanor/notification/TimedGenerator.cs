/*
 * Extends NotificationGeneratorPeriod with a next Times value, which the annotation marks as
 * possibly null, and a period key with a setter. Storage holds one static WeakHashMap from
 * generator to key string. An entry therefore does not keep its generator alive and can disappear
 * once that generator is garbage collected.
 */
using System;

namespace cytanor.notification
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "cytanor.notification.NotificationGeneratorPeriod" })]
	public interface TimedGenerator : NotificationGeneratorPeriod
	{
		[global::IKVM.Attributes.DynamicAnnotation(new global::System.Object[] {
			(byte)64,
			"Ljavax/annotation/Nullable;"})]
		Times getNextTimes();

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public)]
		string getPeriodKey();

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public)]
		void setTimedPeriodKey(string timedPeriodKey);

		public class Storage : global::java.lang.Object
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
			[global::IKVM.Attributes.Signature("Ljava/util/Map<Lcom/solrivik/notification/TimedGenerator;Ljava/lang/String;>;")]
			private static global::java.util.Map timedPeriodKeys;

			/// <summary>
			/// Returns the shared map itself, so any put or get by a caller acts on the same
			/// storage for every generator.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
			[global::IKVM.Attributes.LineNumberTable(21)]
			internal static global::java.util.Map getTimedPeriodKeys()
			{
				return timedPeriodKeys;
			}

			[global::IKVM.Attributes.LineNumberTable(21)]
			public Storage()
			{
			}

			[global::IKVM.Attributes.LineNumberTable(22)]
			static Storage()
			{
				// The map is created once, when Storage is first initialized, and is never
				// replaced.
				timedPeriodKeys = new global::java.util.WeakHashMap();
			}
		}
	}
}
