using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using System;

namespace g.n.Client;

// The module values of the client's App (never set in the first commit; built from the closures
// of LanriNor.Client.App): the root renders the scoped-services layout around the head, which
// injects the hook and renders the themed shell.
internal static partial class App
{
    static App()
    {
        RootFragment = new NodeRenderFragment(LanriNor.Client.App.HookComponentRenderer.Invoke);
        HeadFragment = new NodeRenderFragment(LanriNor.Client.App.TupleComponentRenderer.Invoke);
        NavigationLayout = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, NavigationManager>>>();
        HookLayout = new ComponentWithChildBuilder<DIComponent<IComponentHook>>();
    }
}
