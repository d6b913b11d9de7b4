/*
 * A runtime exception that keeps the text of the selection formula that failed. Both getMessage
 * and getLocalizedMessage wrap the base text in a fixed heading line and end with the formula, so
 * every log or display of the error shows the formula.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.lang;

#nullable disable
namespace cytanor.report;

[Serializable]
[SourceFile("SourceFile")]
public class SelectionFormulaException : RuntimeException
{
  /// <summary>
  /// Kept as given, so a null formula is appended by StringBuilder as the text "null".
  /// </summary>
  [Modifiers(Modifiers.Private | Modifiers.Final)]
  private string formula;

  [LineNumberTable(new byte[] {159, 137, 66, 106, 104})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public SelectionFormulaException(string formula, System.Exception cause)
    : base(cause)
  {
    this.formula = formula;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(new byte[] {159, 135, 130, 106, 104})]
  public SelectionFormulaException(string formula, string message)
    : base(message)
  {
    this.formula = formula;
  }

  [LineNumberTable(new byte[] {159, 132, 98, 107, 104})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public SelectionFormulaException(string formula, string message, System.Exception cause)
    : base(message, cause)
  {
    this.formula = formula;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(50)]
  public override string getLocalizedMessage()
  {
    // For example, base text "bad token" with formula "{x} > 1" gives "Selection Formula
    // problem:\nbad token\nFormula: {x} > 1".
    return new StringBuilder().append("Selection Formula problem:\n").append(base.getLocalizedMessage()).append("\nFormula: ").append(this.formula).toString();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  [LineNumberTable(58)]
  public override string getMessage()
  {
    return new StringBuilder().append("Selection Formula problem:\n").append(base.getMessage()).append("\nFormula: ").append(this.formula).toString();
  }

  [HideFromJava]
  protected SelectionFormulaException(SerializationInfo info, StreamingContext context)
    : base(info, context)
  {
  }
}
