// Stand-in for the Tallabex framework: small browser helpers called through JS interop.
window.tallabex = {
    getScrollTop: function () {
        return window.scrollY || document.documentElement.scrollTop || 0;
    },
    matchMedia: function (query) {
        return window.matchMedia(query).matches;
    },
    addClass: function (selector, cssClass) {
        document.querySelectorAll(selector).forEach(function (element) {
            element.classList.add(cssClass);
        });
    },
    scrollTo: function (selector, left, top, behavior) {
        var target = selector ? document.querySelector(selector) : window;
        if (target) {
            target.scrollTo({ left: left, top: top, behavior: behavior || "auto" });
        }
    }
};
