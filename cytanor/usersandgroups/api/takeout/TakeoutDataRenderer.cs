/*
 * A NamedExtension that converts one FieldValue into a string.
 */
using System.Runtime.CompilerServices;
using cytanor.plugin;
using cytanor.usersandgroups.api.ui.fields.values;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.takeout
{
  [Implements(new string[] {"cytanor.plugin.NamedExtension"})]
  [SourceFile("SourceFile")]
  public interface TakeoutDataRenderer : NamedExtension
  {
    string render(FieldValue value);
  }
}
