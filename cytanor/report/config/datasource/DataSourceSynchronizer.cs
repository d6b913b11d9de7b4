/*
 * Keeps data source configurations in step through events sent over the persistence layer.
 * SendReloadEvent posts an empty DataSourceReloadEvent. When this listener receives an event, it
 * casts it and has DataSourceConfigurationManager reload its configurations from persistence.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.persistence;
using cytanor.report.config.datasource;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.config.datasource
{
	[SourceFile("SourceFile")]
	[Signature("Ljava/lang/Object;Lcom/solrivik/persistence/PersistenceListener<Lcom/solrivik/report/config/datasource/DataSourceSynchronizer$DataSourceReloadEvent;>;")]
	internal class DataSourceSynchronizer : global::java.lang.Object, global::cytanor.persistence.PersistenceListener
	{
		/// <summary>
		/// Has no fields, so it carries only the signal that a reload is due.
		/// </summary>
		[JsonData]
		internal class DataSourceReloadEvent : global::java.lang.Object
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(34)]
			internal DataSourceReloadEvent()
				: base()
			{
			}
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Public)]
		[LineNumberTable(10)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void eventReceived(object obj)
		{
			// An object of any other type makes this cast throw.
			HandleReloadEvent((global::cytanor.report.config.datasource.DataSourceSynchronizer.DataSourceReloadEvent)obj);
		}

		[LineNumberTable(new byte[] { 159, 138, 98, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void HandleReloadEvent(global::cytanor.report.config.datasource.DataSourceSynchronizer.DataSourceReloadEvent dataSourceReloadEvent0)
		{
			// The event's content is ignored, and every event received triggers a full reload.
			global::cytanor.report.config.datasource.DataSourceConfigurationManager.LoadFromPersistence();
		}

		[LineNumberTable(new byte[] { 159, 136, 66, 114 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SendReloadEvent()
		{
			// Creates a new event on each call; this method itself does not reload anything.
			global::cytanor.persistence.Persistence.getInstance().sendEvent(new global::cytanor.report.config.datasource.DataSourceSynchronizer.DataSourceReloadEvent());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(10)]
		internal DataSourceSynchronizer()
			: base()
		{
		}
	}
}
