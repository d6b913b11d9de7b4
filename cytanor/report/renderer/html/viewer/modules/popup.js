// A small message box over the page.
Viewer.showMessage = function (text) {
    var popup = document.getElementById("popup");
    if (!popup) {
        return;
    }
    popup.innerHTML = "";
    var close = Viewer.create("span", { className: "close" }, "\u2715", popup);
    Viewer.create("div", null, text, popup);
    addEvent(close, "click", function () { Viewer.show(popup, false); });
    Viewer.show(popup, true);
};
