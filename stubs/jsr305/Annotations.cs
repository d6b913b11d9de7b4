// Stand-in for the JSR-305 annotations under the jsr305 namespace some callers use.
namespace jsr305
{
    public partial class NonnullAttribute : javax.annotation.NonnullAttribute { }
    public partial class NullableAttribute : javax.annotation.NullableAttribute { }
}
