// Starts the viewer: builds the tool bar, reads page count and group tree, shows the first page.
addEvent(window, "load", function () {
    Viewer.buildMenu(document.getElementById("menubar"));
    Viewer.buildTapBar(document.getElementById("tapbar"));
    addEvent(document, "keydown", Viewer.onKey);
    addEvent(window, "message", function (event) {
        var data = (event || window.event).data;
        if (data && data.type === "pageLoaded") {
            var frame = document.getElementById("page");
            try {
                var doc = frame.contentWindow.document;
                frame.style.width = Math.max(doc.documentElement.scrollWidth, 100) + "px";
                frame.style.height = Math.max(doc.documentElement.scrollHeight, 100) + "px";
            } catch (e) {
            }
            Viewer.scrollToAnchor();
        }
    });
    Viewer.loadInfo(function (info) {
        var page = info.page || {};
        var frame = document.getElementById("page");
        if (page.width) {
            frame.style.width = page.width + "px";
        }
        if (page.height) {
            frame.style.height = page.height + "px";
        }
        if (info.title) {
            document.title = info.title;
            Viewer.bar.title.innerHTML = Viewer.escapeHtml(info.title);
        }
        Viewer.fillExport(Viewer.bar.exportSelect, null);
        Viewer.buildGroupTree(document.getElementById("grouptree"), info.grouptreeData);
        Viewer.showPage(1);
        Viewer.startPing();
    });
});
