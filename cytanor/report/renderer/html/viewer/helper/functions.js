// The viewer's texts and the URLs of the report's parts. The server appends addI18n({...}) with
// the texts of the user's language after the scripts.
Viewer.messages = {};
function addI18n(messages) {
    for (var key in messages) {
        if (messages.hasOwnProperty(key)) {
            Viewer.messages[key] = messages[key];
        }
    }
}
Viewer.msg = function (key, fallback) {
    var text = Viewer.messages[key];
    return text === undefined ? (fallback === undefined ? key : fallback) : text;
};
// The request parameters of the report (PROMPT, written by the server), without the ones that
// select a part of it.
Viewer.reportQuery = function () {
    var parts = [];
    if (typeof PROMPT !== "undefined") {
        for (var key in PROMPT) {
            if (PROMPT.hasOwnProperty(key) && key !== "init" && key !== "page" && key !== "cmd") {
                parts.push(encodeURIComponent(key) + "=" + encodeURIComponent(PROMPT[key]));
            }
        }
    }
    return parts.join("&");
};
// The URL of one part of the HTML export: "1.html" a page, "0.js" the group tree and page count.
Viewer.partUrl = function (name) {
    var query = Viewer.reportQuery();
    return window.location.pathname + "?" + (query ? query + "&" : "") + "init=htm&page=" + encodeURIComponent(name);
};
Viewer.exportUrl = function (format) {
    var query = Viewer.reportQuery();
    return window.location.pathname + "?" + (query ? query + "&" : "") + "init=" + encodeURIComponent(format);
};
