/*
 * A per-renderer session found through SessionLocator. It holds the state for each element, an
 * optional data-provider override, and a timer that runs while the session is bound to a thread.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Net.Security;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Timers;
using System.Xml.Serialization;
using global::cytanor.thread;

namespace cytanor.report.renderer.@base
{
	public class RenderSession : BaseRunnableSession
	{
		private ReportRendererBase renderer;

		private global::java.util.HashMap elementStates;

		private IGroupedRows currentDataProvider;

		public RenderSession(ReportRendererBase renderer)
			: base()
		{
			elementStates = new global::java.util.HashMap();
			this.renderer = renderer;
		}

		public static bool exists()
		{
			// Unlike getCurrent, this returns false instead of throwing when no session, or a
			// session of another type, is current.
			return SessionLocator.exists() && SessionLocator.getCurrent() is RenderSession;
		}

		public static RenderSession getCurrent()
		{
			RunnableSession current = SessionLocator.getCurrent();
			if (!(current is RenderSession))
			{
				throw new global::java.lang.IllegalStateException(new global::java.lang.StringBuilder().append("There is no current RenderSession! The active session is of type '").append(global::java.lang.Object.instancehelper_getClass(current))
					.append("'").toString());
			}
			return (RenderSession)current;
		}

		public virtual Engine getEngine()
		{
			return renderer.getEngine();
		}

		public virtual ElementRenderer getElementState(Element el)
		{
			// Returns null for elements never passed to putElementState.
			return (ElementRenderer)elementStates.get(el);
		}

		public virtual IGroupedRows getDataProvider(IRowSourceHolder renderer)
		{
			// A null override means the grouped rows of the holder passed in are used; that
			// parameter shadows the renderer field.
			return (currentDataProvider != null) ? currentDataProvider : renderer.GetGroupedRows();
		}

		public virtual void setDataProvider(IGroupedRows dataProvider)
		{
			// Passing the renderer's own data source clears the override instead of storing it, so
			// getDataProvider falls back to the holder.
			currentDataProvider = ((dataProvider == renderer.GetDataSource()) ? null : dataProvider);
		}

		protected internal override void copyThreadLocal()
		{
			base.copyThreadLocal();
		}

		public override void setThreadLocal()
		{
			// The timer starts before the base binds the thread and stops after it unbinds, so it
			// covers the whole binding.
			renderer.GetRenderState().StartThreadTimer();
			base.setThreadLocal();
		}

		public override void resetThreadLocal()
		{
			base.resetThreadLocal();
			renderer.GetRenderState().StopThreadTimer();
		}

		[Obsolete]
		public virtual ReportRendererBase getRendererBase()
		{
			return renderer;
		}

		public virtual Engine getMainEngine()
		{
			// Looks only one level up: a report that is not the main one takes its parent
			// renderer's engine.
			return (!renderer.IsMainReport()) ? renderer.GetParentRenderer().getEngine() : renderer.getEngine();
		}

		public virtual void putElementState(Element el, ElementRenderer state)
		{
			elementStates.put(el, state);
		}
	}
}
