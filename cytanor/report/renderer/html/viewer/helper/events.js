// Event helpers for the pages of the HTML export: add and remove a listener in every browser.
function addEvent(target, type, handler) {
    if (target.addEventListener) {
        target.addEventListener(type, handler, false);
    } else if (target.attachEvent) {
        target.attachEvent("on" + type, handler);
    }
}

function removeEvent(target, type, handler) {
    if (target.removeEventListener) {
        target.removeEventListener(type, handler, false);
    } else if (target.detachEvent) {
        target.detachEvent("on" + type, handler);
    }
}
