// The report's parameters as the server passed them (PROMPT), listed on request.
Viewer.showParameters = function () {
    var lines = [];
    if (typeof PROMPT !== "undefined") {
        for (var key in PROMPT) {
            if (PROMPT.hasOwnProperty(key) && key.indexOf("prompt") === 0) {
                lines.push(key.substring(6) + " = " + PROMPT[key]);
            }
        }
    }
    Viewer.showMessage(lines.length ? lines.join("\n") : Viewer.msg("viewer.noparameters", "The report has no parameters."));
};
