using System;
using Fun.Blazor;
using LanriNor.Client.Components;

namespace g.o.Client.Process.DuplicatesTransfer;

/// <summary>
/// Storage of Page2's module values (its static initialiser was lost): the transfer log panel,
/// a DI component over the process API that re-renders with the log, and that component's builder.
/// </summary>
static class Page2
{
  internal static readonly NodeRenderFragment Content;
  internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, ProcessApi>>> ProcessComponentBuilder;
  static Page2() {
    Page2.ProcessComponentBuilder = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, ProcessApi>>>();
    Page2.Content = new NodeRenderFragment(global::LanriNor.Client.Process.DuplicatesTransfer.Page2.DiComponentRenderer.Invoke);
  }
}
