// Export of the report to the formats the report allows (the page's enabledFormats); choosing
// one opens the report in that format.
Viewer.exportFormats = ["pdf", "rtf", "xlsx", "ods", "csv", "txt", "htm.zip", "ps", "svg"];
Viewer.fillExport = function (select, enabled) {
    var formats = enabled && enabled.length ? enabled : Viewer.exportFormats;
    select.options.length = 0;
    select.options[0] = new Option(Viewer.msg("viewer.export", "Export"), "");
    for (var i = 0; i < formats.length; i++) {
        var format = typeof formats[i] === "string" ? formats[i] : (formats[i].key || formats[i].name);
        select.options[select.options.length] = new Option(format.toUpperCase(), format);
    }
    addEvent(select, "change", function () {
        var format = select.value;
        select.selectedIndex = 0;
        if (format) {
            window.open(Viewer.exportUrl(format), "_blank");
        }
    });
};
