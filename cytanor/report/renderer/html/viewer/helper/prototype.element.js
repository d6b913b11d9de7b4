// Element helpers: show/hide and CSS classes.
Viewer.show = function (element, visible) {
    element.style.display = visible ? "" : "none";
};
Viewer.hasClass = function (element, name) {
    return (" " + element.className + " ").indexOf(" " + name + " ") >= 0;
};
Viewer.addClass = function (element, name) {
    if (!Viewer.hasClass(element, name)) {
        element.className = (element.className ? element.className + " " : "") + name;
    }
};
Viewer.removeClass = function (element, name) {
    element.className = (" " + element.className + " ").replace(" " + name + " ", " ").replace(/^\s+|\s+$/g, "");
};
