/*
 * Renders the body pieces of simple scanner pages 2 and 3 as Fun.Blazor node fragments. Page 2's
 * provider maps the shared i18n value to a PageBody. PageBody writes the article section, then a
 * buttons fragment bound to the articles-loading flag. Page 3 takes the transacting flag and lays
 * out a progress region, a flex layout and a go-back button whose attributes also depend on that
 * flag. Every Invoke threads the render-tree sequence index through and returns the next free
 * index.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using I18n = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.Logistics.SmartBooker.SimpleScanner
{
    // The simple scanner pages' lost bodies: page 2 (the collected articles with back and start
    // buttons) and page 3 (the booking log with a progress bar and the button that starts a new scan).
    public static partial class SimpleScanner_Page2
    {
        internal sealed partial class ResetFlagFunc
        {
            internal ResetFlagFunc(ChangeableValue<bool> flag) => Flag = flag;
        }

        internal sealed partial class RenderFnProvider
        {
            /// <summary>
            /// The i18n value is mapped into a new PageBody, so the whole body is rebuilt whenever
            /// the language changes. The returned Task is already completed.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook) =>
                Task.FromResult(DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<I18n, NodeRenderFragment>(i18n => new NodeRenderFragment(new PageBody(hook, i18n).Invoke)),
                    ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)))));
        }

        /// <summary>The article table, then the buttons (start enabled once articles are collected and loaded).</summary>
        internal sealed class PageBody
        {
            public IComponentHook hook;
            public I18n i18n;
            public PageBody(IComponentHook hook, I18n i18n) { this.hook = hook; this.i18n = i18n; }

            /// <summary>
            /// The buttons are bound to IsLoadingArticlesStore, so they rebuild whenever loading
            /// starts or stops. The fixed div fragment always comes first, and the returned index
            /// is the one after the last node written.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                NodeRenderFragment buttons = DslAdaptive.adapt.Run(AValModule.bind(new ArticlesBinder(hook, i18n), Stores.IsLoadingArticlesStore(hook)));
                IEnumerable<NodeRenderFragment> nodes = ListModule.OfArray(new[] { new NodeRenderFragment(DivStyleFragment.Invoke), buttons });
                return new FragmentListHolder(nodes).Invoke(comp, builder, index);
            }
        }
    }

    public static partial class SimpleScanner_Page3
    {
        internal sealed partial class ButtonState
        {
            /// <summary>
            /// The style attributes are written first and their returned index is passed on. The
            /// toggle attributes, which depend on hook and isTransacting, therefore follow without
            /// reusing a sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                new ToggleButtonAttributes(hook, isTransacting).Invoke(comp, builder, ButtonStyleAttributes.Invoke(comp, builder, index));
        }

        internal sealed partial class NodeListHolder
        {
            /// <summary>
            /// LoadingFragments.Sequence writes each node in turn, each starting from the index the
            /// previous one returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        internal sealed partial class TransactingValueFunc
        {
            /// <summary>A progress bar while booking, the booking log, and the button back to a new scan (disabled while booking).</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isTransacting)
            {
                // The label comes from the Common.BtnGoBack key. The button's attributes are built
                // from the same isTransacting value, so the button is rebuilt every time that flag
                // flips.
                NodeRenderFragment button = new NodeRenderFragment(new ButtonComponentBuilder(new AttrRenderFragment(new ButtonState(hook, I18n, isTransacting).Invoke),
                    new NodeRenderFragment(new TextContent(I18n.tran("Common.BtnGoBack", Array.Empty<object>())).Invoke)).Invoke);
                IEnumerable<NodeRenderFragment> nodes = ListModule.OfArray(new[]
                {
                    new NodeRenderFragment(new ProgressRegion(isTransacting).Invoke),
                    new NodeRenderFragment(FlexDivLayout.Invoke),
                    button,
                });
                // A constant is returned because this function is rebound whenever isTransacting
                // changes. The node order fixes the page order: progress, layout, button.
                return AValModule.constant(new NodeRenderFragment(new NodeListHolder(nodes).Invoke));
            }
        }
    }
}
