/*
 * Holds one concrete problem report produced by a rule check, with value semantics suited to
 * sorting and to hash-based collections. The constructor sets every field once and the class has
 * no setters. The exception is the action list: getAutoFixActions returns it directly, so callers
 * can still change it. compareTo looks only at severity, rule and message. equals and hashCode
 * also weigh the source, the source text and the fix flag.
 */
using cytanor.problemfinder.rules;
using IKVM.Attributes;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using java.lang;
using java.lang.annotation;
using java.util;
using javax.@swing;
namespace cytanor.problemfinder
{
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.problemfinder.ProblemFinderWarning"
	})]
	public class ProblemFinderWarningImpl : java.lang.Object, ProblemFinderWarning, Comparable
	{
		[LineNumberTable(new byte[]
		{
			159,
			127,
			162,
			233,
			46,
			237,
			83,
			111,
			105,
			148,
			105,
			105,
			104,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProblemFinderWarningImpl(object source, ProblemFinderWarning.Type warningType, ProblemFinderRule problemFinderRule, string message, string sourceMessage, params AbstractAction[] autoFixAction)
		{
			// Two is only the initial capacity; the list grows if more actions are passed.
			this.autoFixActions = new ArrayList(2);
			// Only a null array clears the flag. An empty array still sets it while the list stays
			// empty, as when the formula-array rule passes an empty array; in C#, calling with no
			// trailing arguments also yields an empty array.
			this.autoFixable = (autoFixAction != null);
			if (this.autoFixable)
			{
				// Copies the elements into the owned list, so later writes to the caller's array
				// do not reach it.
				this.autoFixActions.addAll(Arrays.asList(autoFixAction));
			}
			this.message = message;
			this.sourceMessage = sourceMessage;
			this.triggeringRule = problemFinderRule;
			this.warningType = warningType;
			this.source = source;
		}

		[LineNumberTable(new byte[]
		{
			159,
			106,
			98,
			116,
			149,
			116,
			159,
			10
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compareTo(ProblemFinderWarning warning)
		{
			// Severity decides first. Enum.compareTo uses ordinals, so an ERROR (0) sorts before a
			// WARNING (1), which sorts before an INFO (2).
			if (!this.getWarningType().equals(warning.getWarningType()))
			{
				return this.getWarningType().compareTo(warning.getWarningType());
			}
			// Rules that are not equal are ordered by fully qualified class name. Two distinct
			// instances of the same rule class give 0 here and fall through to the message.
			if (!java.lang.Object.instancehelper_equals(this.getTriggeringRule(), warning.getTriggeringRule()))
			{
				int num = java.lang.String.instancehelper_compareTo(java.lang.Object.instancehelper_getClass(this.getTriggeringRule()).getName(), java.lang.Object.instancehelper_getClass(warning.getTriggeringRule()).getName());
				if (num != 0)
				{
					return num;
				}
			}
			// The last tie-breaker is plain lexicographic order of the messages.
			return java.lang.String.instancehelper_compareTo(this.getMessage(), warning.getMessage());
		}

		[LineNumberTable(96)]
		public virtual string getMessage()
		{
			return this.message;
		}

		[LineNumberTable(104)]
		public virtual ProblemFinderRule getTriggeringRule()
		{
			return this.triggeringRule;
		}

		[LineNumberTable(112)]
		public virtual ProblemFinderWarning.Type getWarningType()
		{
			return this.warningType;
		}

		[LineNumberTable(80)]
		public virtual bool canAutoFix()
		{
			return this.autoFixable;
		}

		[Signature("()Ljava/util/List<Ljavax/swing/AbstractAction;>;")]
		[LineNumberTable(88)]
		public virtual List getAutoFixActions()
		{
			// Returns the owned list itself, not a copy, so changes made through it are seen by
			// every later caller.
			return this.autoFixActions;
		}

		[LineNumberTable(120)]
		public virtual object getSource()
		{
			return this.source;
		}

		[LineNumberTable(128)]
		public virtual string getSourceMessage()
		{
			return this.sourceMessage;
		}

		[LineNumberTable(137)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Type.toString lower-cases the severity, and StringBuilder appends a null object as
			// "null". The result looks like "ProblemFinder-warning: Text (source is null)".
			return new java.lang.StringBuilder().append("ProblemFinder-").append(this.warningType).append(": ").append(this.message).append(" (source is ").append(this.source).append(")").toString();
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			162,
			100,
			99,
			123,
			125,
			126,
			127,
			0,
			127,
			0,
			127,
			0
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Uses the usual 31-multiplier hash over the fields that equals checks, leaving out
			// the action list. A null field adds 0. The fix flag adds 1231 for true or 1237 for
			// false, so with the flag true the first step gives 31*1+1231 = 1262.
			int num2 = 1;
			int num3 = 31 * num2 + (this.autoFixable ? 1231 : 1237);
			int num4 = 31 * num3 + ((this.message != null) ? java.lang.String.instancehelper_hashCode(this.message) : 0);
			int num5 = 31 * num4 + ((this.triggeringRule != null) ? java.lang.Object.instancehelper_hashCode(this.triggeringRule) : 0);
			int num6 = 31 * num5 + ((this.source != null) ? java.lang.Object.instancehelper_hashCode(this.source) : 0);
			int num7 = 31 * num6 + ((this.sourceMessage != null) ? java.lang.String.instancehelper_hashCode(this.sourceMessage) : 0);
			return 31 * num7 + ((this.warningType != null) ? this.warningType.hashCode() : 0);
		}

		[LineNumberTable(new byte[]
		{
			159,
			99,
			162,
			101,
			131,
			100,
			131,
			111,
			131,
			104,
			111,
			131,
			105,
			105,
			131,
			116,
			131,
			105,
			105,
			131,
			127,
			9,
			131,
			105,
			105,
			131,
			116,
			131,
			105,
			105,
			131,
			116,
			131,
			111,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			ProblemFinderWarningImpl problemFinderWarningImpl = this;
			// The same reference short-cuts to true before any field is read.
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Requires an exact runtime type match, so a subclass instance never equals a plain
			// ProblemFinderWarningImpl.
			if (problemFinderWarningImpl.GetType() != obj.GetType())
			{
				return false;
			}
			ProblemFinderWarningImpl problemFinderWarningImpl2 = (ProblemFinderWarningImpl)obj;
			// Only the fix flag is compared; the contents of the action lists take no part in
			// equality.
			if (this.autoFixable != problemFinderWarningImpl2.autoFixable)
			{
				return false;
			}
			if (this.message == null)
			{
				if (problemFinderWarningImpl2.message != null)
				{
					return false;
				}
			}
			else if (!java.lang.String.instancehelper_equals(this.message, problemFinderWarningImpl2.message))
			{
				return false;
			}
			// Rules count as equal when their classes have the same name, so two separate
			// instances of one rule class match. A null rule only matches another null rule.
			if (this.triggeringRule == null)
			{
				if (problemFinderWarningImpl2.triggeringRule != null)
				{
					return false;
				}
			}
			else if (!java.lang.String.instancehelper_equals(java.lang.Object.instancehelper_getClass(this.triggeringRule).getName(), java.lang.Object.instancehelper_getClass(problemFinderWarningImpl2.triggeringRule).getName()))
			{
				return false;
			}
			if (this.source == null)
			{
				if (problemFinderWarningImpl2.source != null)
				{
					return false;
				}
			}
			else if (!java.lang.Object.instancehelper_equals(this.source, problemFinderWarningImpl2.source))
			{
				return false;
			}
			if (this.sourceMessage == null)
			{
				if (problemFinderWarningImpl2.sourceMessage != null)
				{
					return false;
				}
			}
			else if (!java.lang.String.instancehelper_equals(this.sourceMessage, problemFinderWarningImpl2.sourceMessage))
			{
				return false;
			}
			// Reference comparison is enough because each severity exists as a single shared
			// instance.
			return this.warningType == problemFinderWarningImpl2.warningType;
		}

		[LineNumberTable(42)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compareTo(object obj)
		{
			// Untyped Comparable entry point. An argument that is not a ProblemFinderWarning makes
			// the cast throw instead of returning an order.
			return this.compareTo((ProblemFinderWarning)obj);
		}

		// .NET sorting APIs reach the same ordering through this explicit IComparable
		// implementation.
		int System.IComparable.CompareTo(object obj) => compareTo(obj);

		private bool autoFixable;

		[Signature("Ljava/util/List<Ljavax/swing/AbstractAction;>;")]
		private List autoFixActions;

		private string message;

		private string sourceMessage;

		private ProblemFinderRule triggeringRule;

		private ProblemFinderWarning.Type warningType;

		// Whatever object the rule pointed at; equals compares it with its own equals method.
		private object source;
	}
}
