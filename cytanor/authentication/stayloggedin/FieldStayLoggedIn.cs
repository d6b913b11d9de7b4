/*
 * Defines one shared user field keyed "stayloggedin". The static constructor builds it once,
 * INSTANCE returns it, and the private constructor stops other code from making more.
 */
#nullable disable
using cytanor.usersandgroups.api;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace cytanor.authentication.stayloggedin
{
  [Signature("Lcom/solrivik/usersandgroups/api/UserField<Ljava/lang/String;>;")]
  [SourceFile("FieldStayLoggedIn.java")]
  public class FieldStayLoggedIn : UserField
  {
    public const string KEY = "stayloggedin";
    internal static FieldStayLoggedIn instance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 137, 66, 110})]
    private FieldStayLoggedIn()
      : base("stayloggedin")
    {
    }

    /// <summary>
    /// Returns false, so changes to this field's value are reported as not loggable.
    /// </summary>
    [LineNumberTable(28)]
    public override bool isValueChangeLoggable() => false;

    [LineNumberTable(14)]
    static FieldStayLoggedIn() => FieldStayLoggedIn.instance = new FieldStayLoggedIn();

    public static FieldStayLoggedIn INSTANCE => FieldStayLoggedIn.instance;
  }
}
