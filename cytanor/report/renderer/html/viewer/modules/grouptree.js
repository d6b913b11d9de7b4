// The group tree: the report's groups as a list of links to the page and place of each group.
Viewer.buildGroupTree = function (container, nodes) {
    container.innerHTML = "";
    var list = Viewer.create("ul", null, null, container);
    Viewer.addGroupNodes(list, nodes || []);
    Viewer.show(container, Viewer.storage.get("grouptree", false) && nodes && nodes.length > 0);
    Viewer.updateTreeLayout();
};
Viewer.addGroupNodes = function (list, nodes) {
    for (var i = 0; i < nodes.length; i++) {
        var node = nodes[i];
        var item = Viewer.create("li", null, null, list);
        var link = Viewer.create("a", null, node.node || node.name || "", item);
        (function (target) {
            addEvent(link, "click", function () { Viewer.showGroup(target); });
        })(node);
        var children = node.childs || node.children;
        if (children && children.length) {
            Viewer.addGroupNodes(Viewer.create("ul", null, null, item), children);
        }
    }
};
Viewer.showGroup = function (node) {
    var link = node.link || {};
    var page = parseInt(link.page, 10) || Viewer.currentPage;
    Viewer.pendingAnchor = link.section || null;
    if (page !== Viewer.currentPage) {
        Viewer.showPage(page);
    } else {
        Viewer.scrollToAnchor();
    }
};
Viewer.scrollToAnchor = function () {
    if (!Viewer.pendingAnchor) {
        return;
    }
    try {
        var doc = document.getElementById("page").contentWindow.document;
        var anchors = doc.getElementsByName(Viewer.pendingAnchor);
        if (anchors.length > 0 && anchors[0].scrollIntoView) {
            anchors[0].scrollIntoView();
        }
    } catch (e) {
    }
    Viewer.pendingAnchor = null;
};
Viewer.toggleGroupTree = function () {
    var tree = document.getElementById("grouptree");
    var visible = tree.style.display === "none";
    Viewer.show(tree, visible);
    Viewer.storage.set("grouptree", visible);
    Viewer.updateTreeLayout();
};
Viewer.updateTreeLayout = function () {
    var main = document.getElementById("main");
    var tree = document.getElementById("grouptree");
    if (tree.style.display === "none") {
        Viewer.removeClass(main, "withtree");
    } else {
        Viewer.addClass(main, "withtree");
    }
};
