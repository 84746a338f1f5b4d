/*
 * Builds the documentation navigation menu as Fun.Blazor fragments that write directly into a
 * Blazor RenderTreeBuilder. The public navmenu fragment mounts a DIComponent keyed "navmenu" and
 * passes it renderFn, which calls RenderMenu with the injected hook. Each fragment takes a
 * starting sequence index and returns the next free one, so fragments can be chained without
 * reusing sequence numbers. The remaining helpers supply attributes, text, a logo, a divider, a
 * document download link, and a flattening of the loading state into items plus a busy flag.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor;
using Fun.Result;
namespace LanriNor.Client.Docs;

[AutoOpen]
public static partial class Navmenu
{
    /// <summary>
    /// Created once as a static field, so every render passes the same function object. The menu
    /// fragment it wraps is returned as an already completed task.
    /// </summary>
    private static readonly FSharpFunc<IComponentHook, Task<NodeRenderFragment>> renderFn =
        FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(hook =>
            Task.FromResult(new NodeRenderFragment((comp, builder, index) => RenderMenu(hook, comp, builder, index))));

    public static NodeRenderFragment navmenu { get; } = new NodeRenderFragment((comp, builder, index) =>
    {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        // The fixed key makes Blazor treat this component as the same instance across re-renders.
        builder.SetKey("navmenu");
        builder.AddAttribute(index + 1, "RenderFn", renderFn);
        builder.AddAttribute(index + 2, "IsStatic", true);
        builder.CloseComponent();
        // Sequence numbers index through index + 2 were used above, so the next fragment starts at
        // index + 3.
        return index + 3;
    });

    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> hookComponent { get; } =
        new ComponentWithChildBuilder<DIComponent<IComponentHook>>();

    internal static string GetDocHref(IComponentHook hook, DocBrief doc)
    {
        // F# maps enumerate in ascending key order, so this takes the child with the smallest key,
        // and Item2 is that child's value.
        FSharpOption<Tuple<string, string>> first = SeqModule.TryHead(MapModule.ToSeq(doc.children));
        // An F# None option is null at runtime, so a document with no children gets an empty href.
        if (first == null)
        {
            return "";
        }
        return Hooks.downloadFile(hook, FSharpOption<string>.Some("")) + "?path=" + first.Value.Item2;
    }

    internal static AttrRenderFragment Title(string x) =>
        new AttrRenderFragment((comp, builder, index) =>
        {
            builder.AddAttribute(index, "Title", x);
            return index + 1;
        });

    internal static AttrRenderFragment Href(string x) =>
        new AttrRenderFragment((comp, builder, index) =>
        {
            builder.AddAttribute(index, "Href", x);
            return index + 1;
        });

    internal static NodeRenderFragment Text(string x) =>
        new NodeRenderFragment((comp, builder, index) =>
        {
            builder.AddContent(index, x);
            return index + 1;
        });

    internal static NodeRenderFragment ApiText { get; } = new NodeRenderFragment((comp, builder, index) =>
    {
        builder.AddContent(index, "APIs");
        return index + 1;
    });

    internal static RenderFragment ToChildContent(NodeRenderFragment fragment, IComponent comp) =>
        tb => fragment.Invoke(comp, tb, 0);

    /// <summary>
    /// When the option is None, the fragment runs with a null component.
    /// </summary>
    internal static RenderFragment ToChildContent(NodeRenderFragment fragment, FSharpOption<IComponent> comp) =>
        tb => fragment.Invoke(Operators.DefaultArg(comp, (IComponent)null), tb, 0);

    internal static int Logo(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.OpenComponent<MudImage>(index);
        builder.AddAttribute(index + 1, "style", "max-width: 160px; max-height: 80px; margin-top: 12px; margin: 20px 25px 0px 25px; ");
        builder.AddAttribute(index + 2, "Src", "/api/v1/system/logo");
        builder.CloseComponent();
        return index + 3;
    }

    internal static int Divider(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.OpenComponent<MudDivider>(index);
        builder.CloseComponent();
        return index + 1;
    }

    internal static Tuple<FSharpList<DocTreeNode>, bool> ToLoadedTuple(
        FSharpList<DocTreeNode> defaultValue,
        LoadingState<FSharpList<DocTreeNode>> state)
    {
        // Loaded gives (items, false) and Reloading gives (items, true). Loading gives
        // (defaultValue, true), and any other state gives (defaultValue, false).
        switch (state)
        {
            case LoadingState<FSharpList<DocTreeNode>>.Loaded loaded:
                return new Tuple<FSharpList<DocTreeNode>, bool>(loaded.Item, false);
            case LoadingState<FSharpList<DocTreeNode>>.Reloading reloading:
                return new Tuple<FSharpList<DocTreeNode>, bool>(reloading.Item, true);
        }
        if (state.IsLoading)
        {
            return new Tuple<FSharpList<DocTreeNode>, bool>(defaultValue, true);
        }
        return new Tuple<FSharpList<DocTreeNode>, bool>(defaultValue, false);
    }
}
