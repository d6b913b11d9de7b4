// Prints the page shown; the page itself blanks its print when the report does not allow printing.
Viewer.print = function () {
    var frame = document.getElementById("page");
    try {
        frame.contentWindow.focus();
        frame.contentWindow.print();
    } catch (e) {
        window.print();
    }
};
