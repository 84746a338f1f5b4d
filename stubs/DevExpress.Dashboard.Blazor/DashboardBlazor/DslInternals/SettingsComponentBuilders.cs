// Stand-in for the builder bases of Fun.Blazor's generated DevExpress dashboard bindings (not served
// here): the project's Dx*Builder classes for settings components derive from them and add only
// their own operations. Complex settings hold child settings, so their base takes child content.
using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;

namespace DevExpress.DashboardBlazor.DslInternals
{
    [Serializable]
    public class DxSettingsComponentBuilder<FunBlazorGeneric> : ComponentBuilder<FunBlazorGeneric>
        where FunBlazorGeneric : IComponent
    {
    }

    [Serializable]
    public class DxComplexSettingsComponentBuilder<FunBlazorGeneric> : ComponentWithChildBuilder<FunBlazorGeneric>
        where FunBlazorGeneric : IComponent
    {
    }
}
