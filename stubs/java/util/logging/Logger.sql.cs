// Stand-in for java.util.logging.Logger: the type name java.sql needs until its owner's Logger lands.
namespace java.util.logging
{
    public partial class Logger : java.lang.Object { }
}
