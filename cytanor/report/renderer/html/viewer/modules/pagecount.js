// The page count: read from the group tree part (0.js), which the export writes when the report
// is done; "isPageLimitExceeded" marks a report cut off at the page limit.
Viewer.pageCount = 0;
Viewer.pageLimitExceeded = false;
Viewer.loadInfo = function (callback) {
    var script = document.createElement("script");
    script.src = Viewer.partUrl("0.js") + "&_=" + new Date().getTime();
    script.onload = function () {
        var info = {};
        try {
            info = typeof groupTreeJson === "string" ? JSON.parse(groupTreeJson) : (groupTreeJson || {});
        } catch (e) {
            info = {};
        }
        Viewer.info = info;
        Viewer.pageCount = parseInt(info.pageCount, 10) || 0;
        Viewer.pageLimitExceeded = info.isPageLimitExceeded === "true";
        callback(info);
    };
    script.onerror = function () {
        Viewer.showMessage(Viewer.msg("viewer.loaderror", "The report could not be loaded."));
    };
    document.getElementsByTagName("head")[0].appendChild(script);
};
Viewer.pageCountText = function () {
    return Viewer.pageCount + (Viewer.pageLimitExceeded ? "+" : "");
};
