// Keeps the server session of the report alive while the viewer is open: every five minutes the
// group tree part is asked for again, which also brings the page count up to date.
Viewer.startPing = function () {
    window.setInterval(function () {
        Viewer.loadInfo(function () { Viewer.updateMenu(); });
    }, 300000);
};
