// The tool bar: page navigation, page number, group tree, search, print and export.
Viewer.currentPage = 1;
Viewer.showPage = function (page) {
    if (page < 1 || (Viewer.pageCount > 0 && page > Viewer.pageCount)) {
        return;
    }
    Viewer.currentPage = page;
    var frame = document.getElementById("page");
    frame.src = Viewer.partUrl(page + ".html");
    Viewer.updateMenu();
};
Viewer.updateMenu = function () {
    var bar = Viewer.bar;
    if (!bar) {
        return;
    }
    bar.pageNumber.value = Viewer.currentPage;
    bar.pageCount.innerHTML = "/ " + Viewer.escapeHtml(Viewer.pageCountText());
    bar.first.disabled = bar.previous.disabled = Viewer.currentPage <= 1;
    bar.next.disabled = bar.last.disabled = Viewer.currentPage >= Viewer.pageCount;
};
Viewer.buildMenu = function (container) {
    var bar = {};
    bar.tree = Viewer.create("button", { title: Viewer.msg("viewer.grouptree", "Group tree") }, "\u2630", container);
    bar.first = Viewer.create("button", { title: Viewer.msg("viewer.firstpage", "First page") }, "\u23EE", container);
    bar.previous = Viewer.create("button", { title: Viewer.msg("viewer.previouspage", "Previous page") }, "\u25C0", container);
    bar.pageNumber = Viewer.create("input", { type: "text", className: "pagenumber" }, null, container);
    bar.pageCount = Viewer.create("span", { className: "pagecount" }, "", container);
    bar.next = Viewer.create("button", { title: Viewer.msg("viewer.nextpage", "Next page") }, "\u25B6", container);
    bar.last = Viewer.create("button", { title: Viewer.msg("viewer.lastpage", "Last page") }, "\u23ED", container);
    bar.search = Viewer.create("input", { type: "text", placeholder: Viewer.msg("viewer.search", "Search") }, null, container);
    bar.print = Viewer.create("button", { title: Viewer.msg("viewer.print", "Print") }, "\u2399", container);
    bar.exportSelect = Viewer.create("select", { title: Viewer.msg("viewer.export", "Export") }, null, container);
    bar.title = Viewer.create("span", { className: "title" }, "", container);
    addEvent(bar.first, "click", function () { Viewer.showPage(1); });
    addEvent(bar.previous, "click", function () { Viewer.showPage(Viewer.currentPage - 1); });
    addEvent(bar.next, "click", function () { Viewer.showPage(Viewer.currentPage + 1); });
    addEvent(bar.last, "click", function () { Viewer.showPage(Viewer.pageCount); });
    addEvent(bar.tree, "click", function () { Viewer.toggleGroupTree(); });
    addEvent(bar.print, "click", function () { Viewer.print(); });
    addEvent(bar.pageNumber, "change", function () { Viewer.showPage(parseInt(bar.pageNumber.value, 10) || Viewer.currentPage); });
    addEvent(bar.search, "keyup", function (event) {
        if ((event || window.event).keyCode === 13) {
            Viewer.search(bar.search.value);
        }
    });
    Viewer.bar = bar;
    return bar;
};
