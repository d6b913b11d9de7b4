// Array helpers the viewer modules use, for browsers without them.
if (!Array.prototype.indexOf) {
    Array.prototype.indexOf = function (item) {
        for (var i = 0; i < this.length; i++) {
            if (this[i] === item) {
                return i;
            }
        }
        return -1;
    };
}
if (!Array.prototype.forEach) {
    Array.prototype.forEach = function (fn, self) {
        for (var i = 0; i < this.length; i++) {
            fn.call(self, this[i], i, this);
        }
    };
}
