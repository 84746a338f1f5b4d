/*
 * First smart booker page: a fragment plus a builder for a component injected with IComponentHook
 * and IShareStore.
 */
using System;
using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker;

internal static class SmartBooker_Page1
{
    internal static readonly NodeRenderFragment PageFragment;

    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> PageShareComponent;
}
