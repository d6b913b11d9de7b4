// Stand-in for java.security.Principal (ext group's minimum until its owner's version lands).
namespace java.security
{
    public partial interface Principal { string getName(); }
}
