/*
 * Builds the site picker by hand on Blazor's RenderTreeBuilder and keeps the current selection in
 * shared store cells. SiteSelectorDi opens a DIComponent whose factory, SiteSelectorFactory, gets
 * the component hook and the share store. The factory builds an adaptive fragment from two cells:
 * the store's I18n and the "UserSites" cell. It also subscribes a handler that picks the only site
 * when the user has just one. Most small classes here are render steps that add one attribute,
 * component or piece of content at a given sequence index and return the next free index, so
 * chains of them number the tree without gaps. The store cells "UserSites" and "SelectedSite" are
 * shared with other code, and each selector instance also keeps its own ref cell holding the
 * captured autocomplete.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Share;

namespace RenderFragments;

internal static partial class SiteSelectorFragments
{
    /// <summary>
    /// Feeds the autocomplete's SearchFunc. A null or empty query returns every site, and any other
    /// query keeps the sites whose Name contains it, ignoring case. For example, sites "North
    /// Yard", "South Yard" and "Depot" with query "yard" give the first two. Each result is wrapped
    /// in Some, because the autocomplete's item type is an option. The work is synchronous, so the
    /// returned task is already complete.
    /// </summary>
    internal static Task<IEnumerable<FSharpOption<SiteBrief>>> FilterSites(FSharpList<SiteBrief> sites, string q)
    {
        var list = string.IsNullOrEmpty(q)
            ? sites
            : ListModule.Filter(FSharpFunc<SiteBrief, bool>.FromConverter(x => x.Name.Contains(q, StringComparison.OrdinalIgnoreCase)), sites);
        return Task.FromResult(SeqModule.Map(FSharpFunc<SiteBrief, FSharpOption<SiteBrief>>.FromConverter(FSharpOption<SiteBrief>.Some), list));
    }

    /// <summary>
    /// An F# None option is null at runtime, so the null check is how "no site selected" renders as
    /// an empty string.
    /// </summary>
    internal static string SiteName(FSharpOption<SiteBrief> site) => site == null ? "" : site.Value.Name;

    /// <summary>
    /// Callback on the "UserSites" cell that selects a site automatically when exactly one is
    /// available.
    /// </summary>
    internal sealed class SingleSiteSelector : FSharpFunc<LoadingState<FSharpList<SiteBrief>>, Unit>
    {
        public IShareStore store;

        internal SingleSiteSelector(IShareStore store)
        {
            this.store = store;
        }

        /// <summary>
        /// Reads the list only from the Loaded and Reloading states, so a reload keeps using the
        /// previous list. Any other state gives null and leaves the selection as it is.
        /// </summary>
        public override Unit Invoke(LoadingState<FSharpList<SiteBrief>> data)
        {
            var sites = data switch
            {
                LoadingState<FSharpList<SiteBrief>>.Loaded loaded => loaded.Item,
                LoadingState<FSharpList<SiteBrief>>.Reloading reloading => reloading.Item,
                _ => null
            };

            // Only a list of length one triggers selection: one site sets SelectedSite to
            // Some(that site), while zero or two or more sites change nothing.
            if (sites != null && sites.Length == 1)
            {
                var selectedSite = store.CreateCVal("SelectedSite", FSharpOption<SiteBrief>.None);
                var cur = FSharpOption<SiteBrief>.Some(sites.Head);
                // The write runs inside an adaptive transaction so that values depending on
                // SelectedSite are marked out of date and re-evaluated.
                return TransactionModule.transact(FSharpFunc<Unit, Unit>.FromConverter(_ =>
                {
                    selectedSite.Value = cur;
                    return null;
                }));
            }

            return null;
        }
    }

    /// <summary>
    /// Runs on the hook's OnAfterRender notifications. It subscribes SingleSiteSelector to the
    /// shared "UserSites" cell and registers the subscription with the hook for disposal.
    /// </summary>
    internal sealed class AfterRenderHandler : FSharpFunc<bool, Unit>
    {
        public IComponentHook hook;
        public IShareStore store;

        internal AfterRenderHandler(IComponentHook hook, IShareStore store)
        {
            this.hook = hook;
            this.store = store;
        }

        public override Unit Invoke(bool firstRender)
        {
            // NotStartYet is only the default used if the store has no "UserSites" cell yet. The
            // hook that loads the user's sites writes to the cell under the same key.
            var userSites = store.CreateCVal("UserSites", LoadingState<FSharpList<SiteBrief>>.NotStartYet);
            hook.AddDisposes(FSharpList<IDisposable>.Cons(userSites.AddCallback(new SingleSiteSelector(store)), FSharpList<IDisposable>.Empty));
            return null;
        }
    }

    /// <summary>
    /// Attribute step that sets the alert to Info severity and uses one sequence number.
    /// </summary>
    internal static class SeverityAttribute
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Severity", Severity.Info);
            return index + 1;
        }
    }

    internal sealed class TextContent
    {
        public string x;

        public TextContent(string x)
        {
            this.x = x;
        }

        /// <summary>
        /// Adds plain text at the given index and returns the next one.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, x);
            return index + 1;
        }
    }

    /// <summary>
    /// Renders a wrapped node as an alert's child content. The node starts at sequence 0 because
    /// child content is a separate RenderFragment with its own numbering.
    /// </summary>
    internal sealed class AlertChildContent
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public AlertChildContent(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed class AlertComponent
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public AlertComponent(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }

        /// <summary>
        /// Worked example at index 5: the MudAlert frame takes 5, and attrs start at 6. A single
        /// attribute returns 7, which goes to ChildContent, and the call returns 8.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudAlert>(index);
            var next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new AlertChildContent(node, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Only holds a sequence of node fragments and has no render logic of its own.
    /// </summary>
    internal sealed class NodeListHolder
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    internal sealed class LabelAttribute
    {
        public string x;

        public LabelAttribute(string x)
        {
            this.x = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", x);
            return index + 1;
        }
    }

    internal sealed class MaxItemsAttribute
    {
        public AttrRenderFragment render;
        public int? x;

        public MaxItemsAttribute(AttrRenderFragment render, int? x)
        {
            this.render = render;
            this.x = x;
        }

        /// <summary>
        /// Runs the wrapped attributes first and then adds MaxItems at the index they return. A
        /// null value is passed through unchanged as the attribute value.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "MaxItems", x);
            return next + 1;
        }
    }

    internal sealed class AutoFocusAttribute
    {
        public AttrRenderFragment render;

        public AutoFocusAttribute(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Appends AutoFocus = true after the wrapped attributes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "AutoFocus", true);
            return next + 1;
        }
    }

    internal sealed class VariantAttribute
    {
        public AttrRenderFragment render;

        public VariantAttribute(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Appends Variant.Outlined after the wrapped attributes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Variant", Variant.Outlined);
            return next + 1;
        }
    }

    /// <summary>
    /// Adapts the F# setter to the Action that ValueChanged's EventCallback needs. It ignores the
    /// function's Unit result.
    /// </summary>
    internal sealed class ValueChangedCallback
    {
        public FSharpFunc<FSharpOption<SiteBrief>, Unit> fn;

        public ValueChangedCallback(FSharpFunc<FSharpOption<SiteBrief>, Unit> fn)
        {
            this.fn = fn;
        }

        internal void Invoke(FSharpOption<SiteBrief> value)
        {
            fn.Invoke(value);
        }
    }

    internal sealed class ValueBinding
    {
        public FSharpOption<SiteBrief> value;
        public FSharpFunc<FSharpOption<SiteBrief>, Unit> fn;

        public ValueBinding(FSharpOption<SiteBrief> value, FSharpFunc<FSharpOption<SiteBrief>, Unit> fn)
        {
            this.value = value;
            this.fn = fn;
        }

        /// <summary>
        /// Two-way binding for the autocomplete, using two consecutive sequence numbers: Value at
        /// index and ValueChanged at index + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", value);
            // The callback is created with comp as its receiver. Blazor therefore notifies that
            // component after the setter runs, so it can render again.
            builder.AddAttribute(index + 1, "ValueChanged", EventCallback.Factory.Create<FSharpOption<SiteBrief>>(comp, new Action<FSharpOption<SiteBrief>>(new ValueChangedCallback(fn).Invoke)));
            return index + 2;
        }
    }

    internal sealed class RenderChain
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public RenderChain(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        /// <summary>
        /// Sequential composition: the second fragment starts where the first one stopped, so for
        /// example 3 + 2 attributes starting at 10 return 15.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    internal sealed class SiteSearch
    {
        public FSharpList<SiteBrief> sites;

        public SiteSearch(FSharpList<SiteBrief> sites)
        {
            this.sites = sites;
        }

        /// <summary>
        /// Binds the site list captured when this fragment was built. A later list needs a new
        /// instance.
        /// </summary>
        internal Task<IEnumerable<FSharpOption<SiteBrief>>> Invoke(string q)
        {
            return FilterSites(sites, q);
        }
    }

    internal sealed class SearchFuncAttribute
    {
        public Func<string, Task<IEnumerable<FSharpOption<SiteBrief>>>> value;

        public SearchFuncAttribute(Func<string, Task<IEnumerable<FSharpOption<SiteBrief>>>> value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // MudBlazor 7's SearchFunc also takes a cancellation token (the search ignores it).
            builder.AddAttribute(index, "SearchFunc", new Func<string, System.Threading.CancellationToken, Task<IEnumerable<FSharpOption<SiteBrief>>>>((q, _) => value(q)));
            return index + 1;
        }
    }

    /// <summary>
    /// Same chaining as RenderChain: the index returned by the first fragment is passed to the
    /// second.
    /// </summary>
    internal sealed class AttrChain
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public AttrChain(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Display text for each option, delegating to SiteName so None shows as an empty string.
    /// </summary>
    internal static class SiteToString
    {
        internal static string Invoke(FSharpOption<SiteBrief> site)
        {
            return SiteName(site);
        }
    }

    internal sealed class ToStringFuncAttribute
    {
        public Func<FSharpOption<SiteBrief>, string> value;

        public ToStringFuncAttribute(Func<FSharpOption<SiteBrief>, string> value)
        {
            this.value = value;
        }

        /// <summary>
        /// Passes the function as ToStringFunc, which the autocomplete uses to turn its option
        /// values into text.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "ToStringFunc", value);
            return index + 1;
        }
    }

    internal sealed class AttrChainPair
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public AttrChainPair(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        /// <summary>
        /// Another chaining pair, identical in behaviour to RenderChain and AttrChain.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Reads the per-instance ref cell. It returns None until InputRefSetter has stored the
    /// captured autocomplete.
    /// </summary>
    internal sealed class InputRefGetter : FSharpFunc<Unit, FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>>
    {
        public FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef;

        internal InputRefGetter(FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef)
        {
            this.inputRef = inputRef;
        }

        public override FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>> Invoke(Unit _)
        {
            return inputRef.Value;
        }
    }

    internal sealed class InputReadyCheck : FSharpFunc<MudAutocomplete<FSharpOption<SiteBrief>>, bool>
    {
        public IShareStore store;

        internal InputReadyCheck(IShareStore store)
        {
            this.store = store;
        }

        /// <summary>
        /// Ignores the autocomplete passed in and returns true only while the store's
        /// "SelectedSite" cell holds Some site.
        /// </summary>
        public override bool Invoke(MudAutocomplete<FSharpOption<SiteBrief>> input)
        {
            return store.CreateCVal("SelectedSite", FSharpOption<SiteBrief>.None).Value != null;
        }
    }

    internal sealed class ScannerKeyHandler
    {
        public FSharpFunc<Unit, FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> getRef;
        public FSharpFunc<MudAutocomplete<FSharpOption<SiteBrief>>, bool> isReady;

        public ScannerKeyHandler(FSharpFunc<Unit, FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> getRef, FSharpFunc<MudAutocomplete<FSharpOption<SiteBrief>>, bool> isReady)
        {
            this.getRef = getRef;
            this.isReady = isReady;
        }

        /// <summary>
        /// Passes the getter, the readiness check and the key event to makeScannerSupport, and
        /// returns its task to the event callback.
        /// </summary>
        internal Task Invoke(KeyboardEventArgs x)
        {
            return AutoCompleteInternalUtils.makeScannerSupport<FSharpOption<SiteBrief>>(getRef, isReady, x);
        }
    }

    internal sealed class ScannerKeyAttribute
    {
        public AttrRenderFragment render;
        public FSharpFunc<Unit, FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> getRef;
        public FSharpFunc<MudAutocomplete<FSharpOption<SiteBrief>>, bool> isReady;

        public ScannerKeyAttribute(AttrRenderFragment render, FSharpFunc<Unit, FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> getRef, FSharpFunc<MudAutocomplete<FSharpOption<SiteBrief>>, bool> isReady)
        {
            this.render = render;
            this.getRef = getRef;
            this.isReady = isReady;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            // The scanner key-up handler is appended after the wrapped attributes, at the index
            // they return. It takes no receiver: bound to comp, each released key rendered the host
            // again, and the autocomplete, handed its (empty) value once more, dropped the text typed.
            builder.AddAttribute(next, "OnKeyUp", new EventCallback<KeyboardEventArgs>(null, new Func<KeyboardEventArgs, Task>(new ScannerKeyHandler(getRef, isReady).Invoke)));
            return next + 1;
        }
    }

    internal sealed class InputRefSetter
    {
        public FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef;

        public InputRefSetter(FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef)
        {
            this.inputRef = inputRef;
        }

        /// <summary>
        /// The cast throws if the captured reference is not this autocomplete type. That cannot
        /// happen as long as InputRefCapture is used only inside AutocompleteComponent.
        /// </summary>
        internal void Invoke(object x)
        {
            var input = (MudAutocomplete<FSharpOption<SiteBrief>>)x;
            inputRef.Value = FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>.Some(input);
        }
    }

    internal sealed class InputRefCapture
    {
        public FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef;

        public InputRefCapture(FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef)
        {
            this.inputRef = inputRef;
        }

        /// <summary>
        /// The reference capture uses one sequence number and stores the component instance in the
        /// shared ref cell once Blazor creates it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddComponentReferenceCapture(index, new Action<object>(new InputRefSetter(inputRef).Invoke));
            return index + 1;
        }
    }

    internal sealed class AutocompleteComponent
    {
        public AttrRenderFragment attrs;
        public PostRenderFragment post;

        public AutocompleteComponent(AttrRenderFragment attrs, PostRenderFragment post)
        {
            this.attrs = attrs;
            this.post = post;
        }

        /// <summary>
        /// The post fragment (for example the reference capture) must come after attrs. Blazor
        /// accepts attributes only directly after the component frame and rejects them once another
        /// kind of frame follows.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudAutocomplete<FSharpOption<SiteBrief>>>(index);
            var next = post.Invoke(comp, builder, attrs.Invoke(comp, builder, index + 1));
            builder.CloseComponent();
            // Returns next, not next + 1, because post already returned the first unused index.
            return next;
        }
    }

    internal sealed partial class SiteSelectorBinding : FSharpFunc<Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Holds what the selector needs for one site list: the store, the autocomplete ref cell,
        /// the current I18n and the sites. It maps a (value, setter) pair to an adaptive node
        /// fragment.
        /// </summary>
        public IShareStore store;
        public FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef;
        public I18n i18n;
        public FSharpList<SiteBrief> sites;

        internal SiteSelectorBinding(IShareStore store, FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef, I18n i18n, FSharpList<SiteBrief> sites)
        {
            this.store = store;
            this.inputRef = inputRef;
            this.i18n = i18n;
            this.sites = sites;
        }
    }

    /// <summary>
    /// Writes the chosen site into the SelectedSite cell.
    /// </summary>
    internal sealed class SelectedSiteSetter : FSharpFunc<FSharpOption<SiteBrief>, Unit>
    {
        public ChangeableValue<FSharpOption<SiteBrief>> selectedSite;

        public override Unit Invoke(FSharpOption<SiteBrief> x)
        {
            // Uses a transaction like SingleSiteSelector, so adaptive readers of SelectedSite see
            // the change.
            return TransactionModule.transact(FSharpFunc<Unit, Unit>.FromConverter(_ =>
            {
                selectedSite.Value = x;
                return null;
            }));
        }
    }

    /// <summary>
    /// Pairs the current selection with the setter, giving the tuple shape that SiteSelectorBinding
    /// takes as input.
    /// </summary>
    internal sealed class ValueWithSetter : FSharpFunc<FSharpOption<SiteBrief>, Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>>>
    {
        public FSharpFunc<FSharpOption<SiteBrief>, Unit> setValue;

        internal ValueWithSetter(FSharpFunc<FSharpOption<SiteBrief>, Unit> setValue)
        {
            this.setValue = setValue;
        }

        public override Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>> Invoke(FSharpOption<SiteBrief> x)
        {
            return new Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>>(x, setValue);
        }
    }

    internal sealed partial class LoadingStateFragment : FSharpFunc<LoadingState<FSharpList<SiteBrief>>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Maps each "UserSites" loading state to an adaptive fragment for the given I18n, sharing
        /// the store and the autocomplete ref cell.
        /// </summary>
        public IShareStore store;
        public FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef;
        public I18n i18n;

        internal LoadingStateFragment(IShareStore store, FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef, I18n i18n)
        {
            this.store = store;
            this.inputRef = inputRef;
            this.i18n = i18n;
        }
    }

    internal sealed class I18nFragment : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>
    {
        public IShareStore store;
        public FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef;

        internal I18nFragment(IShareStore store, FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>> inputRef)
        {
            this.store = store;
            this.inputRef = inputRef;
        }

        /// <summary>
        /// Nested bind: the result re-evaluates when the I18n value or the "UserSites" state
        /// changes. Each change builds a new LoadingStateFragment mapping with the current I18n.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
        {
            return AValModule.bind<LoadingState<FSharpList<SiteBrief>>, NodeRenderFragment>(
                new LoadingStateFragment(store, inputRef, i18n),
                store.CreateCVal("UserSites", LoadingState<FSharpList<SiteBrief>>.NotStartYet));
        }
    }

    /// <summary>
    /// Paper attributes using two sequence numbers: inline padding and width, then elevation 2.
    /// </summary>
    internal static class ElevatedStyleAttributes
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "style", "padding: 10px; width: 300px; ");
            builder.AddAttribute(index + 1, "Elevation", 2);
            return index + 2;
        }
    }

    internal sealed class SiteSelectorContent
    {
        public NodeRenderFragment siteSelector;
        public IComponent comp;

        public SiteSelectorContent(NodeRenderFragment siteSelector, IComponent comp)
        {
            this.siteSelector = siteSelector;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            siteSelector.Invoke(comp, tb, 0);
        }
    }

    internal sealed class PaperComponent
    {
        public NodeRenderFragment siteSelector;
        public AttrRenderFragment attrs;

        public PaperComponent(NodeRenderFragment siteSelector, AttrRenderFragment attrs)
        {
            this.siteSelector = siteSelector;
            this.attrs = attrs;
        }

        /// <summary>
        /// Same layout as AlertComponent, but for MudPaper, with the selector rendered as its child
        /// content from sequence 0.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudPaper>(index);
            var next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new SiteSelectorContent(siteSelector, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class ColorAttribute
    {
        /// <summary>
        /// Chip attribute step that sets Color.Primary and uses one index.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Color", Color.Primary);
            return index + 1;
        }
    }

    internal sealed class LiteralContent
    {
        public string x;

        public LiteralContent(string x)
        {
            this.x = x;
        }

        /// <summary>
        /// Adds literal text and returns the next index. It behaves like TextContent.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, x);
            return index + 1;
        }
    }

    internal sealed class NodeContentInvoker
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public NodeContentInvoker(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed class ChipComponent
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public ChipComponent(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }

        /// <summary>
        /// Opens a MudChip&lt;string&gt;, adds attrs from index + 1, and puts the node in
        /// ChildContent at the index they return. It returns one past that.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudChip<string>>(index);
            var next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeContentInvoker(node, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class HookMouseHandler
    {
        public IComponentHook hook;

        public HookMouseHandler(IComponentHook hook)
        {
            this.hook = hook;
        }

        /// <summary>
        /// Ignores the mouse event details and forwards only the hook to HandleClick.
        /// </summary>
        internal void Invoke(MouseEventArgs args)
        {
            LanriNor.Client.Components.Hooks.HandleClick(hook);
        }
    }

    internal sealed partial class SiteSelectorRender
    {
        /// <summary>
        /// Holds the hook, store and adaptive selector fragment that the returned render delegate
        /// uses.
        /// </summary>
        public IComponentHook hook;
        public IShareStore store;
        public NodeRenderFragment siteSelector;

        public SiteSelectorRender(IComponentHook hook, IShareStore store, NodeRenderFragment siteSelector)
        {
            this.hook = hook;
            this.store = store;
            this.siteSelector = siteSelector;
        }
    }

    internal sealed class SiteSelectorFactory : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
    {
        /// <summary>
        /// Runs once per host component and sets up everything one selector instance needs before
        /// returning its render delegate.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> deps)
        {
            var hook = deps.Item1;
            var store = deps.Item2;
            // A fresh ref cell per instance starts as None (null). It is shared by the reference
            // capture, the scanner key handler and the bindings.
            var inputRef = new FSharpRef<FSharpOption<MudAutocomplete<FSharpOption<SiteBrief>>>>(null);
            LanriNor.Client.Components.Site.Hooks.SyncSelectedSiteOnFirstRender(hook);
            // Subscribes the single-site auto-selection to every after-render notification of this
            // hook.
            CommonExtensions.AddToObservable(hook.OnAfterRender, new AfterRenderHandler(hook, store));
            // adapt.Run turns the nested adaptive bind into a node fragment, so changes to either
            // the language or the site list are reflected in the rendered selector.
            var siteSelector = DslAdaptive.adapt.Run(AValModule.bind<I18n, NodeRenderFragment>(new I18nFragment(store, inputRef), LanriNor.Client.Share.ShareStore.GetI18n(store)));
            // The setup is synchronous, so the task is already complete when returned.
            return Task.FromResult(new NodeRenderFragment(new SiteSelectorRender(hook, store, siteSelector).Invoke));
        }

        /// <summary>
        /// The factory has no fields and does its per-instance work inside Invoke, so one shared
        /// instance serves every selector.
        /// </summary>
        internal static readonly SiteSelectorFactory Instance = new SiteSelectorFactory();
    }

    internal static class SiteSelectorDi
    {
        /// <summary>
        /// Uses three sequence numbers: the DIComponent frame at index, RenderFn at index + 1 and
        /// IsStatic at index + 2. It returns index + 3.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // DIComponent calls this factory with the hook and store tuple it supplies.
            builder.AddAttribute(index + 1, "RenderFn", SiteSelectorFactory.Instance);
            builder.AddAttribute(index + 2, "IsStatic", (object)true);
            builder.CloseComponent();
            return index + 3;
        }
    }
}
