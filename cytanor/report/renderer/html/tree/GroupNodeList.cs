namespace cytanor.report.renderer.html.tree {

    /// <summary>
    /// A list of group nodes.
    /// </summary>
    [System.Serializable]
    public class GroupNodeList : global::java.util.ArrayList, IGroupNodeCollection {

        /// <summary>
        /// Creates an empty list of group nodes.
        /// </summary>
        public GroupNodeList() : base() {
        }

        /// <summary>
        /// Adds a new group node to this list.
        /// </summary>
        /// <param name="name">the name of the group</param>
        /// <param name="requestUrl">the request url of the group</param>
        /// <returns>the group node</returns>
        public virtual GroupNode addGroupNode(string name, string requestUrl) {
            GroupNode groupNode = new GroupNode();
            groupNode.setNode(name);
            groupNode.setRequestUrl(requestUrl);
            // The node is added before it is returned, so the list and the caller hold the same
            // node.
            this.add(groupNode);
            return groupNode;
        }
    }
}
