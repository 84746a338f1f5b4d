using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share;

namespace RenderFragments;

// The site selector's closures whose bodies were lost from the first commit: the autocomplete over
// the user's sites bound to the shared selection, what shows for each load state of the user's
// sites, and the paper the selector sits in.
internal static partial class SiteSelectorFragments
{
    internal sealed partial class SiteSelectorBinding
    {
        /// <summary>The autocomplete (label, outlined, focused, search over the sites, scanner keys) showing the selected site.</summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<SiteBrief>, FSharpFunc<FSharpOption<SiteBrief>, Unit>> binding)
        {
            var label = new AttrRenderFragment(new LabelAttribute(i18n.tran("Domain.Logistics.Site")).Invoke);
            var attrs = new AttrRenderFragment(new VariantAttribute(new AttrRenderFragment(new AutoFocusAttribute(new AttrRenderFragment(new MaxItemsAttribute(label, null).Invoke)).Invoke)).Invoke);
            attrs = new AttrRenderFragment(new RenderChain(attrs, new AttrRenderFragment(new ValueBinding(binding.Item1, binding.Item2).Invoke)).Invoke);
            attrs = new AttrRenderFragment(new AttrChain(attrs, new AttrRenderFragment(new SearchFuncAttribute(new SiteSearch(sites).Invoke).Invoke)).Invoke);
            attrs = new AttrRenderFragment(new AttrChainPair(attrs, new AttrRenderFragment(new ToStringFuncAttribute(SiteToString.Invoke).Invoke)).Invoke);
            // MudBlazor 6 selected the text on a click only; 7 does so on each focus, and select() takes
            // the focus: an open select elsewhere (which takes it back) and this input then passed it
            // to and fro for ever, and the page froze.
            attrs = new AttrRenderFragment(new AttrChain(attrs, (c, b, i) => { b.AddAttribute(i, "SelectOnActivation", false); return i + 1; }).Invoke);
            attrs = new AttrRenderFragment(new ScannerKeyAttribute(attrs, new InputRefGetter(inputRef), new InputReadyCheck(store)).Invoke);
            var post = new PostRenderFragment(new InputRefCapture(inputRef).Invoke);
            return AValModule.constant(new NodeRenderFragment(new AutocompleteComponent(attrs, post).Invoke));
        }
    }

    internal sealed partial class LoadingStateFragment
    {
        /// <summary>
        /// Once the user's sites are there: the selector over them, bound to the shared selection;
        /// a note when the user has none; nothing while they load.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<SiteBrief>> state)
        {
            FSharpList<SiteBrief> sites = state switch
            {
                LoadingState<FSharpList<SiteBrief>>.Loaded loaded => loaded.Item,
                LoadingState<FSharpList<SiteBrief>>.Reloading reloading => reloading.Item,
                _ => null
            };
            if (sites == null)
                return AValModule.constant(new NodeRenderFragment((comp, builder, index) => index));
            if (sites.IsEmpty)
                return AValModule.constant(new NodeRenderFragment(new AlertComponent(new AttrRenderFragment(SeverityAttribute.Invoke), new NodeRenderFragment(new TextContent(i18n.tran("WT.Account.cmtSite")).Invoke)).Invoke));
            var selectedSite = ((IStoreManager)store).CreateCVal<FSharpOption<SiteBrief>>("SelectedSite", null);
            var withSetter = AValModule.map(new ValueWithSetter(new SelectedSiteSetter { selectedSite = selectedSite }), selectedSite);
            return AValModule.bind(new SiteSelectorBinding(store, inputRef, i18n, sites), withSetter);
        }
    }

    internal sealed partial class SiteSelectorRender
    {
        /// <summary>
        /// The chosen site as a chip (a click clears the choice, Hooks.HandleClick); without one,
        /// the selector on a raised paper.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
            DslAdaptive.adapt.Run(AValModule.map(FSharpFunc<FSharpOption<SiteBrief>, NodeRenderFragment>.FromConverter(site => site == null
                ? new NodeRenderFragment(new PaperComponent(siteSelector, new AttrRenderFragment(ElevatedStyleAttributes.Invoke)).Invoke)
                : new NodeRenderFragment(new ChipComponent(new AttrRenderFragment((c, b, i) =>
                    {
                        int next = ColorAttribute.Invoke(c, b, i);
                        b.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(c, new Action<MouseEventArgs>(new HookMouseHandler(hook).Invoke)));
                        return next + 1;
                    }), new NodeRenderFragment(new LiteralContent(site.Value.Name).Invoke)).Invoke)), LanriNor.Client.Components.Stores.GetSelectedSite(store))).Invoke(comp, builder, index);
    }
}
