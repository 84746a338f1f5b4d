// Stand-in for Fun.Blazor (builders): the component builder bases that the generated bindings derive
// from and that the compiled code constructs. Their operations were inlined by the F# compiler, so
// nothing is called on them: they name the component type they build.
using System;
using Microsoft.AspNetCore.Components;

namespace Fun.Blazor
{
    [Serializable]
    public class ComponentBuilder<TComponent> where TComponent : IComponent
    {
    }

    [Serializable]
    public class ComponentWithChildBuilder<TComponent> : ComponentBuilder<TComponent> where TComponent : IComponent
    {
    }

    [Serializable]
    public class ComponentWithDomAttrBuilder<TComponent> : ComponentBuilder<TComponent> where TComponent : IComponent
    {
    }

    [Serializable]
    public class ComponentWithDomAndChildAttrBuilder<TComponent> : ComponentWithDomAttrBuilder<TComponent> where TComponent : IComponent
    {
    }
}

namespace Fun.Blazor.DslComponents
{
    /// <summary>Builder of a CascadingValue that hands a service provider down the tree.</summary>
    [Serializable]
    public class ServiceProviderHolder<T> : ComponentWithChildBuilder<CascadingValue<T>>
    {
    }
}
