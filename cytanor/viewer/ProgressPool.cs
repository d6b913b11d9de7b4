/*
 * Tracks Progress objects in five lists, one each for types 0 to 3 and one for every other type,
 * and relays their status changes to state-change listeners. AddProgress files a progress under
 * its type, attaches a ProgressStatusListener bound to this pool, and subscribes each registered
 * state listener directly to it; listeners added or removed later are applied to every pooled
 * progress. On a "ProgressStatus" change the inner listener drops finished progresses and fires
 * "LastRunning" events through StateChanges. List changes and snapshots lock on the pool instance.
 */
using java.util;
using java.beans;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public class ProgressPool : java.lang.Object
	{
		/// <summary>
		/// Reacts only to "ProgressStatus" events from a pooled Progress and turns them into
		/// "LastRunning" events on the owner's StateChanges.
		/// </summary>
		internal class ProgressStatusListener : java.lang.Object, PropertyChangeListener, EventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ProgressPool Owner;

			[LineNumberTable(173)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ProgressStatusListener(ProgressPool pp)
			{
				Owner = pp;
			}

			[LineNumberTable(new byte[]
			{
				159,
				97,
				66,
				118,
				109,
				108,
				115,
				105,
				105,
				104,
				111,
				114,
				144,
				138,
				112,
				179,
				138,
				116,
				101,
				113,
				211
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void propertyChange(PropertyChangeEvent evt)
			{
				if (!(evt.getPropertyName() == "ProgressStatus"))
					return;

				// The event source must be a Progress; any other source makes this cast throw.
				Progress pro = (Progress)evt.getSource();
				
				if (pro.isFinished())
				{
					ArrayList arrayList = ProgressPool.GetGroup(Owner, pro.getType());
					
					// Locks the same pool object that AddProgress and the list scans use, so
					// removal does not overlap them.
					lock (Owner)
					{
						arrayList.remove(pro);
						// The listener detaches itself so a finished progress stops reporting; the
						// status checks below still run for this final event.
						pro.removePropertyChangeListener(this);
						// Old value is the progress and new is null, so listeners see it leave the
						// running slot.
						PropertyChangeEvent evt2 = new PropertyChangeEvent(pro, "LastRunning", pro, null);
						Owner.StateChanges.firePropertyChange(evt2);
					}
				}

				if (pro.getStatus() == Progress.STATUS_RUNNING)
				{
					PropertyChangeEvent evt2 = new PropertyChangeEvent(pro, "LastRunning", null, pro);
					Owner.StateChanges.firePropertyChange(evt2);
				}

				if (pro.getStatus() == Progress.STATUS_IDLE)
				{
					// Looks for the newest progress of the same type with positive total progress.
					// If that is pro itself, old and new are equal and PropertyChangeSupport fires
					// nothing.
					Progress progress = ProgressPool.FindActiveProgress(Owner, pro.getType());
					if (progress != null)
					{
						PropertyChangeEvent evt2 = new PropertyChangeEvent(pro, "LastRunning", pro, progress);
						Owner.StateChanges.firePropertyChange(evt2);
					}
				}
			}
		}

		private ArrayList progressesOfType3;

		private ArrayList progressesOfType1;

		private ArrayList progressesOfType0;

		private ArrayList progressesOfType2;

		private ArrayList otherProgresses;

		/// <summary>
		/// Besides firing "LastRunning", its listener list records which listeners AddProgress must
		/// attach to each new progress.
		/// </summary>
		protected internal PropertyChangeSupport StateChanges;

		[LineNumberTable(new byte[] 
		{ 
			159, 129, 162, 110, 105, 105, 112, 109, 109, 104,
			42, 167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AddProgress(Progress p)
		{
            ArrayList arrayList = GetProgressList(p.getType());
			lock (this)
			{
				// The list is chosen by type before the lock, but the add itself happens under it.
				arrayList.add(p);
			}
			p.addPropertyChangeListener(new ProgressStatusListener(this));
			// Existing state listeners are attached directly, so they also receive every property
			// change the progress fires itself.
			PropertyChangeListener[] propertyChangeListeners = StateChanges.getPropertyChangeListeners();

			for (int i = 0; i < propertyChangeListeners.Length; i++)
			{
				p.addPropertyChangeListener(propertyChangeListeners[i]);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			233,
			41,
			172,
			172,
			172,
			172,
			236,
			69,
			237,
			72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProgressPool()
		{
			progressesOfType3 = new java.util.ArrayList();
			progressesOfType1 = new java.util.ArrayList();
			progressesOfType0 = new java.util.ArrayList();
			progressesOfType2 = new java.util.ArrayList();
			otherProgresses = new java.util.ArrayList();
			StateChanges = new PropertyChangeSupport(this);
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			66,
			100,
			204,
			109,
			104,
			101,
			133,
			226,
			60,
			231,
			72,
			109,
			104,
			114,
			111,
			105,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addStateChangeListener(PropertyChangeListener l)
		{
			// A null listener throws IllegalArgumentException instead of being ignored.
			if (l == null)
			{
				throw new java.lang.IllegalArgumentException();
			}
			
            PropertyChangeListener[] propertyChangeListeners = StateChanges.getPropertyChangeListeners();
			
            for (int i = 0; i < propertyChangeListeners.Length; i++)
			{
				PropertyChangeListener propertyChangeListener = propertyChangeListeners[i];
				// An identical listener is already registered and attached everywhere, so it
				// returns without attaching it twice.
				if (l == propertyChangeListener)
				{
					return;
				}
			}
			StateChanges.addPropertyChangeListener(l);
			// Iterates a snapshot, so a progress added during the loop will not get this listener
			// from here.
			ArrayList arrayList = GetAllProgresses();
			foreach (Progress p in arrayList)
			{
				p.addPropertyChangeListener(l);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			130,
			100,
			172,
			109,
			104,
			112,
			109,
			104,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeStateChangeListener(PropertyChangeListener l)
		{
			if (l == null)
			{
				throw new java.lang.IllegalArgumentException();
			}
			StateChanges.removePropertyChangeListener(l);
			ArrayList arrayList = GetAllProgresses();
			foreach (Progress p in arrayList)
			{
				p.removePropertyChangeListener(l);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			120,
			162,
			105,
			103,
			110,
			110,
			110,
			110,
			110,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ArrayList GetAllProgresses()
		{
			// Copies under the lock so callers can iterate without holding it, in order type 0, 1,
			// 2, 3, then the rest.
			lock (this)
			{
				ArrayList arrayList = new java.util.ArrayList();
				arrayList.addAll(progressesOfType0);
				arrayList.addAll(progressesOfType1);
				arrayList.addAll(progressesOfType2);
				arrayList.addAll(progressesOfType3);
				arrayList.addAll(otherProgresses);
				return arrayList;
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			66,
			153,
			136,
			136,
			136,
			136
		})]
		private ArrayList GetProgressList(int type)
		{
			// Any type outside 0 to 3, such as -1 or 7, shares the otherProgresses list. No lock
			// is taken here, so callers lock before changing the list.
			switch (type)
			{
				case 0:
					return progressesOfType0;
				case 1:
					return progressesOfType1;
				case 2:
					return progressesOfType2;
				case 3:
					return progressesOfType3;
				default:
					return otherProgresses;
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			115,
			66,
			105,
			105,
			110,
			117,
			106,
			236,
			61,
			231,
			70,
			121
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Progress FindLastActiveProgress(int type)
		{
			ArrayList arrayList = GetProgressList(type);
			lock (this)
			{
				// Scans from the newest entry back: with size 3, num 1 to 3 reads indices 2, 1, 0.
				// Returns the first with total progress above zero, or null if none qualifies or
				// the list is empty.
				int num = 1;
				while (num < arrayList.size() + 1)
				{
					Progress dp = (Progress)arrayList.get(arrayList.size() - num);
					if (dp.getTotalProgress() > 0)
                        return dp;
					num++;
				}
			}
			return null;
		}

		/// <summary>
		/// Static accessors through which the inner listener reaches the private list lookup and
		/// search.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ArrayList GetGroup(ProgressPool pp, int i)
		{
			return pp.GetProgressList(i);
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Progress FindActiveProgress(ProgressPool pp, int i)
		{
			return pp.FindLastActiveProgress(i);
		}
	}
}
