// Stand-in piece (lang group) for java.security.Permission until its owner's lands: what SecurityManager.checkPermission takes.
namespace java.security
{
    public abstract partial class Permission : java.lang.Object { }
}
