// Error reporting of the HTML viewer: an uncaught script error is logged with its place, so a
// broken viewer shows why in the browser console.
var Viewer = window.Viewer || {};
window.Viewer = Viewer;
Viewer.stackTrace = function (error) {
    if (error && error.stack) {
        return String(error.stack);
    }
    return String(error);
};
window.onerror = function (message, source, line, column, error) {
    if (window.console && console.error) {
        console.error("HTML viewer: " + message + " (" + source + ":" + line + ")" + (error ? "\n" + Viewer.stackTrace(error) : ""));
    }
    return false;
};
