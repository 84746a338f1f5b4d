// Stand-in for ezcad 0.0.2 (a CAD viewer module the host page loads; not served by the npm
// registry). It loads as a module and defines nothing; no code of this project calls it.
export {};
