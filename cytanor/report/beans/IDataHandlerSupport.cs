/*
 * Lets an object be handed an IDataHandlerFactory through a single setter.
 */
using IKVM.Attributes;
using Object=System.Object;

namespace cytanor.report.beans {
[SourceFile("SourceFile")]
public interface IDataHandlerSupport {
void setDataHandlerFactory(IDataHandlerFactory idhf);
}
}
