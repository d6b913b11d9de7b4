/*
 * Supplies field values by a string key and a map from String keys to Field objects, per its
 * generic signature.
 */
using IKVM.Attributes;
using Object=System.Object;
using String=System.String;

namespace cytanor.report.beans {
[SourceFile("SourceFile")]
public interface IDataHandlerFactory {
Object getFieldValue(String str);
[Signature("()Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/report/Field;>;")]
java.util.Map getFieldsMap();
}
}
