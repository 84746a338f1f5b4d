// Stand-in for the STL/DXF viewer script: no drawing engine, the container gets the file's name
// linked to the file, so the displayer pages run and the file can be opened.
export function show(container, file, kind) {
    if (!container) return;
    container.innerHTML = "";
    const link = document.createElement("a");
    link.href = file;
    link.target = "_blank";
    link.textContent = (kind ? kind.toUpperCase() + ": " : "") + file.split("/").pop();
    container.appendChild(link);
}
