// Stand-in for the JSR-305 annotations (javax.annotation), as IKVM shows them: an annotation interface and its attribute.
namespace javax.annotation
{
    public partial interface Nonnull { }
    public partial interface Nullable { }
    public partial interface CheckForNull { }

    [global::System.AttributeUsage(global::System.AttributeTargets.All, AllowMultiple = false)]
    public partial class NonnullAttribute : global::System.Attribute
    {
        public NonnullAttribute() { }
        public javax.annotation.meta.When when { get; set; }
    }

    [global::System.AttributeUsage(global::System.AttributeTargets.All, AllowMultiple = false)]
    public partial class NullableAttribute : global::System.Attribute { }

    [global::System.AttributeUsage(global::System.AttributeTargets.All, AllowMultiple = false)]
    public partial class CheckForNullAttribute : global::System.Attribute { }
}

namespace javax.annotation.meta
{
    public enum When { ALWAYS, UNKNOWN, MAYBE, NEVER }
}
