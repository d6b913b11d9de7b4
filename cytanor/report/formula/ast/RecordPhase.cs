/*
 * Acts as a constant marker evaluable that names a record-processing phase through its integer
 * type. Evaluating it yields ConstantNode.NoValue, and it contributes no SQL and no validation.
 * Its only meaningful output is getEvaluateTime, which returns the phase number, and toString,
 * which turns that number into a readable call name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.report;
using cytanor.report.cache;
using cytanor.report.database;
using cytanor.report.database.sql;
using cytanor.report.formula;
using cytanor.report.i18n;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report.formula.ast
{
	[System.Serializable]
	[Implements(new string[] { "cytanor.report.formula.Evaluable", "java.io.Serializable" })]
	[SourceFile("SourceFile")]
	public class RecordPhase : java.lang.Object, Evaluable, Serializable.__Interface, ISerializable
	{
		// Phase number fixed at construction; returned as the evaluate time and used to pick the
		// toString label.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int type;

		[LineNumberTable(new byte[] { 159, 137, 162, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RecordPhase(int type)
		{
			this.type = type;
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(33)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object Evaluate(IFormulaRuntimeContext formula)
		{
			// Evaluating the marker always returns the shared ConstantNode.NoValue rather than a
			// computed value.
			return ConstantNode.NoValue;
		}

		// Reports value type 0 whatever the phase is.
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(42)]
		public virtual int getValueType(IFormulaRuntimeContext formula)
		{
			return 0;
		}

		// Does nothing, so this marker never fails a context check.
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(50)]
		public virtual void checkContext(IFormulaRuntimeContext formula, int formulaType)
		{
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(58)]
		public virtual int getEvaluateTime(IFormulaRuntimeContext formula)
		{
			return type;
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(66)]
		public virtual Evaluable optimize(IFormulaRuntimeContext formula)
		{
			return this;
		}

		// Returns an empty string, so the marker adds no text to generated SQL.
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(76)]
		public virtual string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			return "";
		}

		// Maps phase 0, 1 and 2 to their call names; for example, new RecordPhase(1) prints
		// "WhileReadingRecords()". Any other value, such as 5, prints "illegal(5)" instead of
		// throwing.
		[LineNumberTable(new byte[] { 159, 122, 98, 154, 135, 135, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return type switch
			{
				2 => "WhilePrintingRecords()", 
				0 => "BeforeReadingRecords()", 
				1 => "WhileReadingRecords()", 
				_ => new StringBuilder().append("illegal(").append(type).append(")").toString(), 
			};
		}

		[LineNumberTable(96)]
		public virtual void setReferencing(IFormulaRuntimeContext formula)
		{
		}

		// Delegates field writing to the runtime Serialization helper; the protected constructor
		// below reads the fields back the same way.
		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		// The explicit interface method forwards to the protected virtual one, so subclasses can
		// change what gets serialized.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected RecordPhase(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
