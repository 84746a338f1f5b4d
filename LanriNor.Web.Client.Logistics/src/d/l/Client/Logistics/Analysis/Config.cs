/*
 * Module-level values for the analysis config page: a render fragment and a builder for a
 * component that gets IComponentHook and IShareStore from dependency injection.
 */
using System;
using Fun.Blazor;

namespace d.l.Client.Logistics.Analysis; 
				   
internal static class Config 
{ 
    /// <summary>
    /// Rendering this fragment runs the static BudgetConfigComponent.Invoke.
    /// </summary>
    internal static readonly NodeRenderFragment ContentFragment = new NodeRenderFragment(LanriNor.Client.Logistics.Analysis.Config.BudgetConfigComponent.Invoke);

    /// <summary>Set by Config's static constructor.</summary>
    internal static int Version;

    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> ShareStoreComponent;
}
