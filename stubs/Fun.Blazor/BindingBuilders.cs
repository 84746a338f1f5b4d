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
