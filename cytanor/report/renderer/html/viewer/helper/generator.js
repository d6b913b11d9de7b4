// Builds elements: Viewer.create("button", {title: "x"}, "text", parent).
Viewer.create = function (tag, attributes, text, parent) {
    var element = document.createElement(tag);
    if (attributes) {
        for (var name in attributes) {
            if (attributes.hasOwnProperty(name)) {
                if (name === "className") {
                    element.className = attributes[name];
                } else {
                    element.setAttribute(name, attributes[name]);
                }
            }
        }
    }
    if (text !== undefined && text !== null) {
        element.appendChild(document.createTextNode(text));
    }
    if (parent) {
        parent.appendChild(element);
    }
    return element;
};
