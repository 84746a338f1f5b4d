/*
 * Provides the named operations of a component builder for ListDetail<T>, one per parameter. Each
 * operation takes the attribute fragment built so far plus one value and returns a new fragment
 * that captures both, so operations chain in the order they are written. TitleStr first turns a
 * string-producing function into a node-producing one and then follows the same path as Title.
 */
using System;
using AutocompleteRendering;
using Fun.Blazor;
using Fun.Css;
using Fun.Css.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Share;

/// <summary>
/// T must match the ListDetail&lt;T&gt; being built, because Detail, Title, TitleStr and
/// SelectedItem take functions or options over T.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class ListDetailBuilder<T> : ComponentBuilder<ListDetail<T>>
{
    [CustomOperation("List")]
    public AttrRenderFragment List([InlineIfLambda] AttrRenderFragment render, NodeRenderFragment x)
    {
        // Every operation below uses this pattern: the previous fragment and the new value are
        // captured together in one renderer object, and that object's Invoke becomes the new
        // fragment.
        return new AttrRenderFragment(new RenderFragments.ListAttributeRenderer(render, x).Invoke);
    }

    [CustomOperation("ListWidth")]
    public AttrRenderFragment ListWidth([InlineIfLambda] AttrRenderFragment render, FSharpOption<int> x)
    {
        return new AttrRenderFragment(new RenderFragments.ListWidthRenderer(render, x).Invoke);
    }

    [CustomOperation("Detail")]
    public AttrRenderFragment Detail([InlineIfLambda] AttrRenderFragment render, FSharpFunc<T, NodeRenderFragment> x)
    {
        return new AttrRenderFragment(new RenderFragments.DetailRenderer<T>(render, x).Invoke);
    }

    [CustomOperation("Title")]
    public AttrRenderFragment Title([InlineIfLambda] AttrRenderFragment render, FSharpFunc<T, NodeRenderFragment> x)
    {
        return new AttrRenderFragment(new RenderFragments.TitleRenderer<T>(render, x).Invoke);
    }

    [CustomOperation("TitleStr")]
    public AttrRenderFragment TitleStr(AttrRenderFragment render, FSharpFunc<T, string> fn)
    {
        // Each title string from fn becomes a text node fragment, which gives the FSharpFunc<T,
        // NodeRenderFragment> shape that Title takes.
        FSharpFunc<T, NodeRenderFragment> titleFn = new RenderFragments.TextNodeFactory<T>(fn);
        AttrRenderFragment a = new AttrRenderFragment(new RenderFragments.TitleAttributeRenderer<T>(render, titleFn).Invoke);
        // The result is a alone. Since a already wraps render, render's attributes are
        // applied once.
        return a;
    }

    [CustomOperation("IsListOnLeft")]
    public AttrRenderFragment IsListOnLeft([InlineIfLambda] AttrRenderFragment render, bool x)
    {
        return new AttrRenderFragment(new RenderFragments.IsListOnLeftRenderer(render, x).Invoke);
    }

    [CustomOperation("SelectedItem")]
    public AttrRenderFragment SelectedItem([InlineIfLambda] AttrRenderFragment render, FSharpOption<T> x)
    {
        // Passing None sets no selection, and Render then shows the list even on a narrow window.
        return new AttrRenderFragment(new RenderFragments.SelectedItemRenderer<T>(render, x).Invoke);
    }

    [CustomOperation("UnSelect")]
    public AttrRenderFragment UnSelect([InlineIfLambda] AttrRenderFragment render, FSharpFunc<Unit, Unit> x)
    {
        return new AttrRenderFragment(new RenderFragments.UnSelectRenderer(render, x).Invoke);
    }

    [CustomOperation("ContainerStyle")]
    public AttrRenderFragment ContainerStyle([InlineIfLambda] AttrRenderFragment render, CombineKeyValue x)
    {
        return new AttrRenderFragment(new RenderFragments.ContainerStyleRenderer(render, x).Invoke);
    }

    [CustomOperation("ListStyle")]
    public AttrRenderFragment ListStyle([InlineIfLambda] AttrRenderFragment render, CombineKeyValue x)
    {
        return new AttrRenderFragment(new RenderFragments.ListStyleRenderer(render, x).Invoke);
    }

    [CustomOperation("DetailStyle")]
    public AttrRenderFragment DetailStyle([InlineIfLambda] AttrRenderFragment render, CombineKeyValue x)
    {
        return new AttrRenderFragment(new RenderFragments.DetailStyleRenderer(render, x).Invoke);
    }
}
