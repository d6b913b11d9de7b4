/*
 * A node in a formula syntax tree that can be evaluated, with a settable SourceSpan position and
 * an array of child nodes.
 */
using IKVM.Attributes;
using ikvm.lang;
using ikvm.@internal;

namespace cytanor.report.formula.ast
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.report.formula.Evaluable" })]
	public interface IAstNode : Evaluable
	{
		public static readonly object EmptyMarker;

		new SourceSpan getPosition();

		void setPosition(SourceSpan position);

		IAstNode[] GetChildren();

		[HideFromJava]
		public static class __Fields
		{
			public static readonly object EmptyMarker;
			/// <summary>
			/// Copies the interface field when the nested class is initialized.
			/// </summary>
			static __Fields() => EmptyMarker = IAstNode.EmptyMarker;
		}
	}
}
