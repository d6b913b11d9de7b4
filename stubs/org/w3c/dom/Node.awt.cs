// Stand-in for org.w3c.dom.Node (minimum for the awt group).
namespace org.w3c.dom
{
    public partial interface Node { }
}
