// Remembers viewer settings (such as whether the group tree is shown) in the browser's storage.
Viewer.storage = {
    get: function (key, fallback) {
        try {
            var value = window.localStorage ? window.localStorage.getItem("htmlviewer." + key) : null;
            return value === null ? fallback : JSON.parse(value);
        } catch (e) {
            return fallback;
        }
    },
    set: function (key, value) {
        try {
            if (window.localStorage) {
                window.localStorage.setItem("htmlviewer." + key, JSON.stringify(value));
            }
        } catch (e) {
        }
    }
};
