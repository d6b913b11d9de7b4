// Searches the text of the page shown and marks the hits; the first hit is scrolled into view.
Viewer.search = function (text) {
    var frame = document.getElementById("page");
    var doc;
    try {
        doc = frame.contentWindow.document;
    } catch (e) {
        return 0;
    }
    var old = doc.querySelectorAll ? doc.querySelectorAll("span.searchhit") : [];
    for (var i = 0; i < old.length; i++) {
        old[i].parentNode.replaceChild(doc.createTextNode(old[i].textContent), old[i]);
    }
    if (!text) {
        return 0;
    }
    var needle = text.toLowerCase();
    var hits = [];
    var walker = doc.createTreeWalker(doc.body, 4, null, false);
    var nodes = [];
    while (walker.nextNode()) {
        nodes.push(walker.currentNode);
    }
    for (var n = 0; n < nodes.length; n++) {
        var node = nodes[n];
        var index = node.nodeValue.toLowerCase().indexOf(needle);
        if (index >= 0) {
            var hit = node.splitText(index);
            hit.splitText(text.length);
            var mark = doc.createElement("span");
            mark.className = "searchhit";
            mark.style.backgroundColor = "#ffef60";
            hit.parentNode.replaceChild(mark, hit);
            mark.appendChild(hit);
            hits.push(mark);
        }
    }
    if (hits.length > 0 && hits[0].scrollIntoView) {
        hits[0].scrollIntoView();
    } else if (hits.length === 0) {
        Viewer.showMessage(Viewer.msg("viewer.notfound", "Text not found."));
    }
    return hits.length;
};
