/*
 * Builds list views as render fragments, either over a fixed collection (Build) or over an
 * adaptive list with a filter string held in adaptive state (WithFilter). Build only captures its
 * arguments in a state object whose Invoke produces the view later. WithFilter keeps the filter
 * string in a fresh changeable value and maps it to a pair of the current text and a setter. It
 * then binds that pair to a function over the items, so each filter change recomputes the rendered
 * node.
 */
using System;
using System.Collections.Generic;
using AutocompleteRendering;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using static Fun.Blazor.DslAdaptive;
using Fun.Css;
using Fun.Css.Internal;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Share;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class ListView
{
    public static NodeRenderFragment Build<T>(ICollection<T> items, FSharpFunc<T, NodeRenderFragment> itemContent, FSharpOption<FSharpFunc<T, bool>> itemSelected, FSharpOption<FSharpFunc<T, IAdaptiveValue<bool>>> itemSelectedVal, FSharpOption<FSharpFunc<T, NodeRenderFragment>> leftItemActions, FSharpOption<FSharpFunc<T, NodeRenderFragment>> rightItemActions, FSharpOption<NodeRenderFragment> headerContent, FSharpOption<NodeRenderFragment> actionsContent, FSharpOption<FSharpFunc<T, Unit>> onSelect, FSharpOption<CombineKeyValue> containerStyle)
    {
        // Every option is forwarded as given; None values are passed on, not replaced with
        // defaults here.
        return new NodeRenderFragment(new ItemRenderers.FilterableListState<T>(items, itemContent, itemSelected, itemSelectedVal, leftItemActions, rightItemActions, headerContent, actionsContent, onSelect, containerStyle).Invoke);
    }

    public static NodeRenderFragment WithFilter<T>(IAdaptiveValue<FSharpList<T>> items, FSharpFunc<string, FSharpFunc<T, bool>> filterFn, FSharpFunc<T, NodeRenderFragment> itemView, [OptionalArgument] FSharpOption<FSharpFunc<T, bool>> itemSelected = default(FSharpOption<FSharpFunc<T, bool>>), [OptionalArgument] FSharpOption<FSharpFunc<T, IAdaptiveValue<bool>>> itemSelectedVal = default(FSharpOption<FSharpFunc<T, IAdaptiveValue<bool>>>), [OptionalArgument] FSharpOption<FSharpFunc<T, NodeRenderFragment>> itemActions = default(FSharpOption<FSharpFunc<T, NodeRenderFragment>>), [OptionalArgument] FSharpOption<FSharpFunc<T, NodeRenderFragment>> leftItemActions = default(FSharpOption<FSharpFunc<T, NodeRenderFragment>>), [OptionalArgument] FSharpOption<NodeRenderFragment> headerContent = default(FSharpOption<NodeRenderFragment>), [OptionalArgument] FSharpOption<NodeRenderFragment> actionsContent = default(FSharpOption<NodeRenderFragment>), [OptionalArgument] FSharpOption<FSharpFunc<T, Unit>> onSelect = default(FSharpOption<FSharpFunc<T, Unit>>), [OptionalArgument] FSharpOption<CombineKeyValue> containerStyle = default(FSharpOption<CombineKeyValue>), [OptionalArgument] FSharpOption<string> key = default(FSharpOption<string>))
    {
        // Key choice: with key = Some "users" the builder key is the string "users"; with None the
        // items adaptive value itself becomes the key.
        FSharpOption<object> fSharpOption = ((key == null) ? null : FSharpOption<object>.Some((object)key.Value));
        object tupledArg = ((fSharpOption == null) ? ((object)items) : fSharpOption.Value);
        AdaptiviewBuilder builder = new AdaptiviewBuilder(FSharpOption<object>.Some(tupledArg), FSharpOption<bool>.Some(true), null);
        ItemRenderers.FilterableItemsFunc<T> itemsFunc = new ItemRenderers.FilterableItemsFunc<T>(items, filterFn, itemView, itemSelected, itemSelectedVal, itemActions, leftItemActions, headerContent, actionsContent, onSelect, containerStyle);
        // A new changeable value is created on each call, starting as an empty string, so each
        // view built this way keeps its own filter state.
        ChangeableValue<string> filter = new ChangeableValue<string>("");
        // Because filter itself is never returned, this setter, passed on inside the tuple, is the
        // only handle this method gives out for changing it.
        FSharpFunc<string, Unit> setFilter = new ItemRenderers.TransactStringSetter(filter);
        // map pairs each filter string with setFilter, and bind passes that pair to itemsFunc, so
        // each new filter text yields a new node. Run then applies the builder, with its key, to
        // that adaptive node.
        return builder.Run(AValModule.bind<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(itemsFunc, AValModule.map<string, Tuple<string, FSharpFunc<string, Unit>>>(new ItemRenderers.FilterTupleFactory(setFilter), filter)));
    }
}
