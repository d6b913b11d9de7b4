// On small (touch) screens a bar at the bottom turns the pages.
Viewer.buildTapBar = function (container) {
    var previous = Viewer.create("button", null, "\u25C0", container);
    var next = Viewer.create("button", null, "\u25B6", container);
    addEvent(previous, "click", function () { Viewer.showPage(Viewer.currentPage - 1); });
    addEvent(next, "click", function () { Viewer.showPage(Viewer.currentPage + 1); });
};
