// LanriNor.Web.Client.Share: image zoom over @panzoom/panzoom (panzoom.min.js, loaded before this).
window.imageZoom = {
  // Photo viewer: pan and wheel-zoom on the image, with zoom in, zoom out and reset buttons.
  init: function (img, zoomIn, zoomOut, reset) {
    var pz = Panzoom(img, { maxScale: 10, minScale: 0.5, contain: "outside" });
    img.parentElement.addEventListener("wheel", pz.zoomWithWheel);
    zoomIn.addEventListener("click", pz.zoomIn);
    zoomOut.addEventListener("click", pz.zoomOut);
    reset.addEventListener("click", function () { pz.reset(); });
    return true;
  },
  // A full-window view of one image; a click closes it.
  open: function (src) {
    var box = document.createElement("div");
    box.style.cssText = "position:fixed;inset:0;z-index:3000;background:rgba(0,0,0,.8);display:flex;align-items:center;justify-content:center;cursor:zoom-out";
    var img = document.createElement("img");
    img.src = src;
    img.style.cssText = "max-width:95%;max-height:95%";
    box.appendChild(img);
    box.addEventListener("click", function () { box.remove(); });
    document.body.appendChild(box);
  }
};
