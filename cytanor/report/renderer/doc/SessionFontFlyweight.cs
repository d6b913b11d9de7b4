/*
 * Wraps font metrics in flyweights kept in a SessionFontStore held by a static SessionLocal, and
 * defines two immutable value types for date order and time format settings. GetOrCreate finds or
 * creates the store, returns a flyweight already registered for the given metrics, and otherwise
 * appends the metrics to the store's list and registers a new flyweight that remembers its list
 * position. Every metric query on a flyweight goes to its target, which is not serialized;
 * GetTarget refills it from the store's list by that position whenever it is null.
 * DateOrderSeparator and TimeFormatInfo compare and hash by their field values.
 */
using System;
using System.Runtime.Serialization;

using cytanor.font.layout;
using cytanor.thread;

namespace cytanor.report.renderer.doc
{
	[Serializable]
	public class SessionFontFlyweight : FontMetrics
	{
		/// <summary>
		/// GetOrCreate sets a new SessionFontStore here whenever get returns null, before it
		/// touches the store's map or list.
		/// </summary>
		private static readonly SessionLocal sessionStore;
		[NonSerialized]
		private FontMetrics target;
		/// <summary>
		/// Position of the target in the store's font list, taken as the list size at creation, so
		/// the first flyweight gets 0, the next 1, and so on.
		/// </summary>
		private int index;

		public static void ResetState()
		{
		}

		public static SessionFontFlyweight GetOrCreate(FontMetrics metrics)
		{
			SessionFontStore store = (SessionFontStore)sessionStore.get();
			if (store == null)
			{
				store = new SessionFontStore();
				sessionStore.set(store);
			}
			// The flyweight is also put under itself as a key, so passing an existing flyweight
			// here returns that same object rather than wrapping it again.
			SessionFontFlyweight existing = (SessionFontFlyweight)SessionFontStore.GetFlyweightMap(store).get(metrics);
			if (existing != null)
			{
				return existing;
			}
			// The size is read before the add, so it addresses the element appended next: with
			// three fonts stored, newIndex is 3, and the metrics land at position 3.
			int newIndex = SessionFontStore.GetFontList(store).size();
			SessionFontStore.GetFontList(store).add(metrics);
			SessionFontFlyweight created = new SessionFontFlyweight(metrics, newIndex);
			SessionFontStore.GetFlyweightMap(store).put(metrics, created);
			SessionFontStore.GetFlyweightMap(store).put(created, created);
			return created;
		}

		/// <summary>
		/// The base receives the wrapped metrics' name, style and size; the overrides below answer
		/// through GetTarget instead.
		/// </summary>
		private SessionFontFlyweight(FontMetrics metrics, int index) : base(metrics.getName(), metrics.getStyle(), metrics.GetSize())
		{
			this.target = metrics;
			this.index = index;
		}

		/// <summary>
		/// Once the target field is null, as it is after the deserialization constructor, the
		/// metrics are read again from the store's list at index; this needs a store already set by
		/// GetOrCreate.
		/// </summary>
		public override FontMetrics GetTarget()
		{
			if (this.target == null)
			{
				this.target = (FontMetrics)SessionFontStore.GetFontList((SessionFontStore)sessionStore.get()).get(index);
			}
			return this.target;
		}

		public override int GetTextIndex(string str)
		{
			return GetTarget().GetTextIndex(str);
		}

		public override int GetIndexFor(int i)
		{
			return GetTarget().GetIndexFor(i);
		}

		public override int getAscent()
		{
			return GetTarget().getAscent();
		}

		public override int getDescent()
		{
			return GetTarget().getDescent();
		}

		public override int getLeading()
		{
			return GetTarget().getLeading();
		}

		public override int GetCharWidth(int ch)
		{
			return GetTarget().GetCharWidth(ch);
		}

		public override int stringWidth(string text)
		{
			return GetTarget().stringWidth(text);
		}

		public override int GetFlags()
		{
			return GetTarget().GetFlags();
		}

		/// <summary>
		/// True for this object or for any FontMetrics whose target equals this target under the
		/// target's own equals; null and any other type give false.
		/// </summary>
		public override bool equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}
			if (obj is FontMetrics)
			{
				return GetTarget().equals(((FontMetrics)obj).GetTarget());
			}
			return false;
		}

		public override global::java.awt.Font GetFont()
		{
			return GetTarget().GetFont();
		}

		public override bool IsReady()
		{
			return GetTarget().IsReady();
		}

		public override void SetSize(int i)
		{
			GetTarget().SetSize(i);
		}

		public override int GetStyle()
		{
			return GetTarget().GetStyle();
		}

		public override bool canDisplay(char ch)
		{
			return GetTarget().canDisplay(ch);
		}

		public override string toString()
		{
			return global::java.lang.Object.instancehelper_toString(GetTarget());
		}

		static SessionFontFlyweight()
		{
			sessionStore = new SessionLocal();
		}

		/// <summary>
		/// Sets no field itself, so target starts out null and the first GetTarget call reloads it
		/// from the store.
		/// </summary>
		protected SessionFontFlyweight(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Holds the map from metrics and from flyweights to flyweights, and the list whose
		/// positions are the flyweights' indexes; the static accessors hand both to the outer
		/// class.
		/// </summary>
		internal class SessionFontStore : global::java.lang.Object
		{
			private global::java.util.Map flyweights;

			private global::java.util.List fonts;

			internal SessionFontStore()
			{
				flyweights = new global::java.util.HashMap();
				fonts = new global::java.util.ArrayList();
			}

			internal static global::java.util.Map GetFlyweightMap(SessionFontStore store)
			{
				return store.flyweights;
			}

			internal static global::java.util.List GetFontList(SessionFontStore store)
			{
				return store.fonts;
			}
		}
	}

	/// <summary>
	/// Immutable pair of a date-time order code and a separator string; equality and hashing cover
	/// both fields, and a null separator matches only another null.
	/// </summary>
	public class DateOrderSeparator : java.lang.Object
	{
		private readonly int dateTimeOrder;
		private readonly string dateTimeSeparator;

		public virtual int getDateTimeOrder()
		{
			return this.dateTimeOrder;
		}

		public DateOrderSeparator(int dateTimeOrder, string dateTimeSeparator)
		{
			this.dateTimeOrder = dateTimeOrder;
			this.dateTimeSeparator = dateTimeSeparator;
		}

		public virtual string getDateTimeSeparator()
		{
			return dateTimeSeparator;
		}

		public override int hashCode()
		{
			int result = 1;
			result = 31 * result + dateTimeOrder;
			// Order 2 with a null separator hashes to 31 * (31 * 1 + 2) + 0 = 1023.
			return 31 * result + ((dateTimeSeparator != null) ? global::java.lang.String.instancehelper_hashCode(dateTimeSeparator) : 0);
		}

		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Requires the exact same runtime type, so an instance of a subclass is never equal to
			// an instance of this class.
			if (GetType() != obj.GetType())
			{
				return false;
			}
			DateOrderSeparator other = (DateOrderSeparator)obj;
			if (dateTimeOrder != other.dateTimeOrder)
			{
				return false;
			}
			if (dateTimeSeparator == null)
			{
				if (other.dateTimeSeparator != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(dateTimeSeparator, other.dateTimeSeparator))
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Immutable bundle of time format settings; equals and hashCode use every field except
	/// timeZone, so two instances that differ only in time zone compare equal and hash alike.
	/// </summary>
	public class TimeFormatInfo : java.lang.Object, ITimeFormatInfo
	{
		private readonly int timeFormatType;
		private readonly int timeBase;
		private readonly int amPmOrder;
		private readonly int hourType;
		private readonly int minuteType;
		private readonly int secondType;
		private readonly string hourMinuteSeparator;
		private readonly string minuteSecondSeparator;
		private readonly string amString;
		private readonly string pmString;
		private readonly global::java.util.TimeZone timeZone;

		public TimeFormatInfo(int timeFormatType, int timeBase, int amPmOrder, int hourType, int minuteType, int secondType, string hourMinuteSeparator, string minuteSecondSeparator, string amString, string pmString, global::java.util.TimeZone timeZone)
		{
			this.timeFormatType = timeFormatType;
			this.timeBase = timeBase;
			this.amPmOrder = amPmOrder;
			this.hourType = hourType;
			this.minuteType = minuteType;
			this.secondType = secondType;
			this.hourMinuteSeparator = hourMinuteSeparator;
			this.minuteSecondSeparator = minuteSecondSeparator;
			this.amString = amString;
			this.pmString = pmString;
			this.timeZone = timeZone;
		}

		public virtual int getTimeBase()
		{
			return timeBase;
		}

		public virtual int getAmPmOrder()
		{
			return amPmOrder;
		}

		public virtual int getHourType()
		{
			return hourType;
		}

		public virtual int getMinuteType()
		{
			return minuteType;
		}

		public virtual int getSecondType()
		{
			return secondType;
		}

		public virtual string getHourMinuteSeparator()
		{
			return hourMinuteSeparator;
		}

		public virtual string getMinuteSecondSeparator()
		{
			return minuteSecondSeparator;
		}

		public virtual string getAmString()
		{
			return amString;
		}

		public virtual string getPmString()
		{
			return pmString;
		}

		public virtual int getTimeFormatType()
		{
			return timeFormatType;
		}

		public virtual global::java.util.TimeZone getTimeZone()
		{
			return timeZone;
		}

		/// <summary>
		/// Folds the fields in a fixed order with multiplier 31, each null string adding 0.
		/// </summary>
		public override int hashCode()
		{
			int result = 1;
			result = 31 * result + amPmOrder;
			result = 31 * result + ((amString != null) ? global::java.lang.String.instancehelper_hashCode(amString) : 0);
			result = 31 * result + ((hourMinuteSeparator != null) ? global::java.lang.String.instancehelper_hashCode(hourMinuteSeparator) : 0);
			result = 31 * result + hourType;
			result = 31 * result + ((minuteSecondSeparator != null) ? global::java.lang.String.instancehelper_hashCode(minuteSecondSeparator) : 0);
			result = 31 * result + minuteType;
			result = 31 * result + ((pmString != null) ? global::java.lang.String.instancehelper_hashCode(pmString) : 0);
			result = 31 * result + secondType;
			result = 31 * result + timeBase;
			return 31 * result + timeFormatType;
		}

		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (GetType() != obj.GetType())
			{
				return false;
			}
			TimeFormatInfo other = (TimeFormatInfo)obj;
			if (amPmOrder != other.amPmOrder)
			{
				return false;
			}
			if (amString == null)
			{
				if (other.amString != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(amString, other.amString))
			{
				return false;
			}
			if (hourMinuteSeparator == null)
			{
				if (other.hourMinuteSeparator != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(hourMinuteSeparator, other.hourMinuteSeparator))
			{
				return false;
			}
			if (hourType != other.hourType)
			{
				return false;
			}
			if (minuteSecondSeparator == null)
			{
				if (other.minuteSecondSeparator != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(minuteSecondSeparator, other.minuteSecondSeparator))
			{
				return false;
			}
			if (minuteType != other.minuteType)
			{
				return false;
			}
			if (pmString == null)
			{
				if (other.pmString != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(pmString, other.pmString))
			{
				return false;
			}
			// The last three int fields are checked together; every field but timeZone has to
			// match for the result to be true.
			return secondType == other.secondType && timeBase == other.timeBase && timeFormatType == other.timeFormatType;
		}
	}
}
