/*
 * Restarts server nodes by ending the process with a configured exit code. restartAllServerNodes
 * broadcasts a RestartNodeEvent through Persistence and then restarts the local node. Other nodes
 * receive the event through this listener's eventReceived, which calls the same local restart. The
 * local restart logs a ServerRestarted system event and starts a thread that exits the process
 * after two seconds, so callers return before the exit.
 */
using System;
using IKVM.Attributes;
using cytanor.persistence;
namespace cytanor.config.@internal
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Signature("Ljava/lang/Object;Lcom/solrivik/persistence/PersistenceListener<Lcom/solrivik/config/internal/NodeRestarter$RestartNodeEvent;>;")]
	public class NodeRestarter : global::java.lang.Object, global::cytanor.persistence.PersistenceListener
	{
		/// <summary>
		/// Carries no fields; its type alone tells listeners to restart.
		/// </summary>
		[global::cytanor.annotations.JsonData]
		public class RestartNodeEvent : global::java.lang.Object
		{
			[global::IKVM.Attributes.LineNumberTable(64)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal RestartNodeEvent()
			{
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethod(null, "restartThisServerNode", "()V")]
		internal sealed class RestartRunnable : global::java.lang.Object, global::java.lang.Runnable
		{
			[global::IKVM.Attributes.Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal int exitCode;

			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 162, 190, 3, 98, 130, 112, 108 })]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void run()
			{
				try
				{
					global::java.lang.Thread.sleep(2000L);
				}
				catch (global::java.lang.InterruptedException)
				{
					// An interrupt during the wait cancels the restart: the method returns and
					// System.exit is never called.
					return;
				}
				global::cytanor.logging.LogManager.getConfigLogger().status("Restarting server!");
				// Ends the whole process with the exit code captured when the runnable was
				// created.
				global::java.lang.System.exit(this.exitCode);
			}

			[global::IKVM.Attributes.LineNumberTable(42)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal RestartRunnable(int exitCode)
			{
				this.exitCode = exitCode;
			}
		}

		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public NodeRestarter()
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		[global::IKVM.Attributes.NameSig("eventReceived", "(Lcytanor.config.internal.NodeRestarter$RestartNodeEvent;)V")]
		public void eventReceivedUntyped(object obj)
		{
			// Casts the untyped event and forwards it to the typed handler; an object of any other
			// type makes the cast throw.
			this.eventReceived((global::cytanor.config.@internal.NodeRestarter.RestartNodeEvent)obj);
		}

		[global::IKVM.Attributes.Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(14)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void eventReceived(object obj)
		{
			// Same forwarding as eventReceivedUntyped, for callers that hold the listener through
			// its object-typed signature.
			this.eventReceived((global::cytanor.config.@internal.NodeRestarter.RestartNodeEvent)obj);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 130, 104 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void eventReceived(global::cytanor.config.@internal.NodeRestarter.RestartNodeEvent @event)
		{
			NodeRestarter.restartThisServerNode();
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 98, 112, 104 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void restartAllServerNodes()
		{
			// The event is handed to Persistence before the local restart starts, so it is already
			// sent by the time this node's exit thread begins its countdown.
			global::cytanor.persistence.Persistence.getInstance().sendEvent(new global::cytanor.config.@internal.NodeRestarter.RestartNodeEvent());
			global::cytanor.config.@internal.NodeRestarter.restartThisServerNode();
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 66, 118, 113, 241, 76, 189, 3, 98, 140 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void restartThisServerNode()
		{
			try
			{
				// The exit code comes from the restart.exitcode system property; if it is unset or
				// not an integer, parsing throws, the catch below logs it at debug level, and no
				// restart happens.
				int exitcode = global::java.lang.Integer.valueOf(global::java.lang.System.getProperty("restart.exitcode")).intValue();
				global::cytanor.logging.SystemEventLog.ServerRestarted.log(global::System.Array.Empty<global::System.Object>());
				global::java.lang.Thread.__clinit__();
				new global::java.lang.Thread(new global::cytanor.config.@internal.NodeRestarter.RestartRunnable(exitcode)).start();
			}
			catch (global::System.Exception t_0)
			{
				// Exceptions that don't map to java.lang.Exception are rethrown unchanged; mapped
				// ones, including a failure to start the thread, are only logged.
				global::java.lang.Exception t = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(t_0, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (t == null)
				{
					throw;
				}
				
				global::java.lang.Exception e = t;
				global::cytanor.logging.LogManager.getConfigLogger().debug(e);
			}
		}
	}
}
