// Stand-in for the builder bases of Fun.Blazor's generated MudBlazor and BlazorMonaco bindings
// (MudBlazor.DslInternals, BlazorMonaco.DslInternals) that the repository's own builders derive from.
using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;

namespace MudBlazor.DslInternals
{
    [Serializable]
    public class MudFormComponentBuilder<TComponent, T, U> : ComponentWithDomAndChildAttrBuilder<TComponent> where TComponent : IComponent
    {
    }

    [Serializable]
    public class MudBaseInputBuilder<TComponent, T> : MudFormComponentBuilder<TComponent, T, string> where TComponent : IComponent
    {
    }
}

namespace BlazorMonaco.DslInternals
{
    [Serializable]
    public class EditorBuilder<TComponent> : ComponentWithDomAttrBuilder<TComponent> where TComponent : IComponent
    {
    }
}

namespace DevExpress.DashboardBlazor.DslInternals
{
    // Bases of the dashboard settings builders of 003 (DevExpress.DashboardBlazor.DslInternals.Dx*Builder).
    [Serializable]
    public class DxSettingsComponentBuilder<TComponent> : ComponentBuilder<TComponent> where TComponent : IComponent
    {
    }

    [Serializable]
    public class DxComplexSettingsComponentBuilder<TComponent> : ComponentWithChildBuilder<TComponent> where TComponent : IComponent
    {
    }
}
