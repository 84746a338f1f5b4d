// LanriNor.Web.Client.Share: the JS functions the shared controls call through IJSRuntime.
(function () {
  // The element a move or resize bar drags: its nearest absolutely placed ancestor.
  function dragTarget(el) {
    var p = el.parentElement;
    while (p && getComputedStyle(p).position !== "absolute") p = p.parentElement;
    return p || el.parentElement || el;
  }

  // Calls onMove(dx, dy) while the pointer is held down on el, then onEnd() when it is let go.
  function onDrag(el, onStart, onMove, onEnd) {
    el.addEventListener("pointerdown", function (e) {
      if (e.button !== 0) return;
      e.preventDefault();
      var x0 = e.clientX, y0 = e.clientY;
      onStart();
      function move(ev) { onMove(ev.clientX - x0, ev.clientY - y0); }
      function up() {
        document.removeEventListener("pointermove", move);
        document.removeEventListener("pointerup", up);
        onEnd();
      }
      document.addEventListener("pointermove", move);
      document.addEventListener("pointerup", up);
    });
  }

  window.moveOrResize = {
    // MoveBar: reports the dragged element's new left/top to MoveBar.Moved.
    moved: function (dotnetRef, el) {
      var t = dragTarget(el), left = 0, top = 0;
      onDrag(el,
        function () { left = t.offsetLeft; top = t.offsetTop; },
        function (dx, dy) { t.style.left = left + dx + "px"; t.style.top = top + dy + "px"; },
        function () { dotnetRef.invokeMethodAsync("Moved", t.offsetLeft, t.offsetTop); });
    },
    // ResizeBar: reports the dragged element's new width/height to ResizeBar.Resized.
    resized: function (dotnetRef, el) {
      var t = dragTarget(el), w = 0, h = 0;
      onDrag(el,
        function () { w = t.offsetWidth; h = t.offsetHeight; },
        function (dx, dy) { t.style.width = w + dx + "px"; t.style.height = h + dy + "px"; },
        function () { dotnetRef.invokeMethodAsync("Resized", t.offsetWidth, t.offsetHeight); });
    }
  };

  window.ioUtils = {
    // Starts the camera into the video element; returns "" or the error text.
    startVideo: async function (video) {
      try {
        var stream = await navigator.mediaDevices.getUserMedia({ video: { facingMode: "environment" }, audio: false });
        video.srcObject = stream;
        await video.play();
        return "";
      } catch (e) {
        return String(e && e.message || e);
      }
    },
    stopVideo: function (video) {
      var stream = video && video.srcObject;
      if (stream) stream.getTracks().forEach(function (t) { t.stop(); });
      if (video) video.srcObject = null;
    },
    // Draws the current video frame on the canvas and returns it as JPEG bytes.
    takePhoto: function (video, canvas) {
      canvas.width = video.videoWidth;
      canvas.height = video.videoHeight;
      canvas.getContext("2d").drawImage(video, 0, 0, canvas.width, canvas.height);
      return new Promise(function (resolve) {
        canvas.toBlob(function (blob) {
          blob.arrayBuffer().then(function (b) { resolve(new Uint8Array(b)); });
        }, "image/jpeg", 0.9);
      });
    }
  };

  window.chartUtils = {
    // Draws a Chart.js chart from its JSON config into <canvas id=id>.
    draw: function (id, config) {
      var canvas = document.getElementById(id);
      if (!canvas) return;
      var old = Chart.getChart(canvas);
      if (old) old.destroy();
      new Chart(canvas, JSON.parse(config));
    }
  };

  // Docs pages: every image matching the selector opens zoomed on click.
  window.highlight = function (selector) {
    document.querySelectorAll(selector || "img").forEach(function (img) {
      if (img.dataset.highlight) return;
      img.dataset.highlight = "1";
      img.style.cursor = "zoom-in";
      img.addEventListener("click", function () { window.imageZoom.open(img.src); });
    });
  };
  // Grid export: the text is saved by the browser as a file.
  window.downloadTextFile = function (fileName, text) {
    var url = URL.createObjectURL(new Blob([text], { type: "text/csv;charset=utf-8" }));
    var a = document.createElement("a");
    a.href = url;
    a.download = fileName;
    document.body.appendChild(a);
    a.click();
    a.remove();
    URL.revokeObjectURL(url);
  };
})();

// The logistics booking terminal's acoustic feedback: a saved sound (its data url), or a short
// tone of the given frequency for the built-in ones.
window.audioUtils = {
    play: function (src) {
        return new Audio(src).play();
    },
    beep: function (frequency) {
        const context = new (window.AudioContext || window.webkitAudioContext)();
        const oscillator = context.createOscillator();
        oscillator.frequency.value = frequency;
        oscillator.connect(context.destination);
        oscillator.start();
        oscillator.stop(context.currentTime + 0.2);
    }
};

// The simple scanner's camera: html5-qrcode reads QR codes from the camera into the element of
// the given id and reports each text to QrcodeScanner.Extracted; start returns "" or the error.
window.qrcodeScanner = {
    scanners: {},
    start: async function (dotnetRef, id) {
        try {
            const scanner = new Html5Qrcode(id);
            window.qrcodeScanner.scanners[id] = scanner;
            await scanner.start({ facingMode: "environment" }, { fps: 10, qrbox: 250 },
                function (text) { dotnetRef.invokeMethodAsync("Extracted", text); }, function () { });
            return "";
        } catch (e) {
            return String(e && e.message || e);
        }
    },
    stop: function (id) {
        const scanner = window.qrcodeScanner.scanners[id];
        delete window.qrcodeScanner.scanners[id];
        if (scanner && scanner.isScanning) return scanner.stop();
    }
};
