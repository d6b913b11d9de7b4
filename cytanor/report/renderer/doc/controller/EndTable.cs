/*
 * Provides one shared, stateless command that tells a table renderer to end the current block. The
 * private constructor and the static initializer ensure that the single instance is the only one
 * created in code. Callers reach it through Instance or SharedInstance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using cytanor.report;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;

namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Serializable]
	public class EndTable : RenderCommandBase
	{
		/// <summary>
		/// Has an empty body. Calling it does nothing beyond making sure the static initializer has
		/// run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Reset()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private EndTable()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			66,
			105
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Execute(ITableRenderer renderer)
		{
			// Takes no arguments, so every use of the shared instance has the same effect.
			renderer.EndBlock();
		}

		[LineNumberTable(36)]
		public override string toString()
		{
			return "EndTable";
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static EndTable Instance
		{
			[HideFromJava]
			get
			{
				return EndTable.SharedInstance;
			}
		}

		[HideFromJava]
		protected EndTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[LineNumberTable(15)]
		static EndTable()
		{
			// Runs once, before the first use of the type.
			EndTable.SharedInstance = new EndTable();
		}

		internal static EndTable SharedInstance;
	}
}
