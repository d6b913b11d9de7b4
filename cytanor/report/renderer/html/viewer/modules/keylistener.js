// Keys of the viewer: Page Up/Down for the previous and next page, Home and End (with Ctrl) for
// the first and last page.
Viewer.onKey = function (event) {
    event = event || window.event;
    var target = event.target || event.srcElement;
    if (target && (target.tagName === "INPUT" || target.tagName === "SELECT")) {
        return;
    }
    switch (event.keyCode) {
        case 33:
            Viewer.showPage(Viewer.currentPage - 1);
            break;
        case 34:
            Viewer.showPage(Viewer.currentPage + 1);
            break;
        case 36:
            if (event.ctrlKey) {
                Viewer.showPage(1);
            }
            break;
        case 35:
            if (event.ctrlKey) {
                Viewer.showPage(Viewer.pageCount);
            }
            break;
    }
};
