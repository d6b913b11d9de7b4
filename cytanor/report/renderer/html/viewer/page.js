// Script of one page of the HTML export. The first page carries the report's permissions
// (var permissions={allowprint:..., enabledFormats:[...]}): when printing is not allowed the page
// prints blank. A page shown inside the HTML viewer tells the viewer which page has loaded.
addEvent(window, "load", function () {
    if (typeof permissions !== "undefined" && permissions && !permissions.allowprint) {
        var style = document.createElement("style");
        style.setAttribute("media", "print");
        style.appendChild(document.createTextNode("body{display:none}"));
        document.getElementsByTagName("head")[0].appendChild(style);
    }
    if (window.parent && window.parent !== window && window.parent.postMessage) {
        window.parent.postMessage({ type: "pageLoaded", page: document.body.className }, "*");
    }
});
