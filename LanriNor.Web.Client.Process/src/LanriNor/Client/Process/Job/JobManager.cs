/*
 * Builds a page that renders its content inside a dependency-injected component whose render
 * function receives a component hook. That function creates a changeable optional selection,
 * starting as Some, and binds it together with the shared i18n store. The result is an adaptive
 * fragment that is rebuilt whenever either value changes. Writes to the selection go through a
 * setter that wraps each change in an adaptive transaction. The small renderer classes each add
 * one attribute after an inner fragment, passing the render-tree sequence number along so they can
 * be chained.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using Selection = Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.Unit>;
using SelectionSetter = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
using SelectionPair = System.Tuple<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

namespace LanriNor.Client.Process.Job;

/// <summary>
/// 工作管理
/// </summary>
public static partial class JobManager 
{
    /// <summary>
    /// Sets the key of the frame currently open in the builder. Invoke returns the index unchanged
    /// because SetKey uses no sequence number, so the next attribute can take that same index.
    /// </summary>
    internal sealed class KeyedFragment {
        public string Key;

        public KeyedFragment(string key) {
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.SetKey(Key);
            return index;
        }
    }

    internal static class ListOnLeftRenderer {
        /// <summary>
        /// Adds IsListOnLeft = true at the given sequence number and returns the next free one.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "IsListOnLeft", true);
            return index + 1;
        }
    }

    internal sealed class GoBackLabel : FSharpFunc<Unit, string> {
        public I18n i18n;

        internal GoBackLabel(I18n i18n) {
            this.i18n = i18n;
        }

        /// <summary>
        /// The translation is looked up on each call, so the label follows whatever I18n instance
        /// this object holds.
        /// </summary>
        public override string Invoke(Unit _) {
            return i18n.tran("Common.BtnGoBack");
        }
    }

    internal sealed class SelectedItemRenderer {
        public Selection selectedItem;
        public AttrRenderFragment render;

        public SelectedItemRenderer(Selection selectedItem, AttrRenderFragment render) {
            this.selectedItem = selectedItem;
            this.render = render;
        }

        /// <summary>
        /// Runs the inner fragment first and places SelectedItem at the number it returns. For
        /// example, if the inner fragment starts at 4, adds one attribute and returns 5,
        /// SelectedItem goes at 5 and 6 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "SelectedItem", selectedItem);
            return next + 1;
        }
    }

    internal sealed class ClearSelectionHandler : FSharpFunc<Unit, Unit> {
        public SelectionSetter setSelectedItem;

        internal ClearSelectionHandler(SelectionSetter setSelectedItem) {
            this.setSelectedItem = setSelectedItem;
        }

        /// <summary>
        /// Passes None to the setter. When that setter is the ShowDetailTransaction built in
        /// DetailBinder, this clears the shared selection.
        /// </summary>
        public override Unit Invoke(Unit _) {
            return setSelectedItem.Invoke(FSharpOption<Unit>.None);
        }
    }

    internal sealed class UnSelectRenderer {
        public AttrRenderFragment render;
        public FSharpFunc<Unit, Unit> UnSelectHandler;

        public UnSelectRenderer(AttrRenderFragment render, FSharpFunc<Unit, Unit> unSelectHandler) {
            this.render = render;
            UnSelectHandler = unSelectHandler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "UnSelect", (object)UnSelectHandler); // as the parameter value (an FSharpFunc), not converted to a delegate
            return next + 1;
        }
    }

    internal sealed class JobListRenderer {
        public AttrRenderFragment render;

        public JobListRenderer(AttrRenderFragment render) {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            int next = render.Invoke(comp, builder, index);
            // Reads the static JobList.jobsList each time the fragment renders, so it picks up the
            // list's current value.
            builder.AddAttribute(next, "List", JobList.jobsList);
            return next + 1;
        }
    }

    internal sealed class JobTableFactory : FSharpFunc<Unit, NodeRenderFragment> {
        internal static readonly JobTableFactory Instance = new JobTableFactory();

        internal JobTableFactory() {
        }

        /// <summary>
        /// Creates a new job table with all three arguments null on every call; the single Instance
        /// is shared by all callers.
        /// </summary>
        public override NodeRenderFragment Invoke(Unit _) {
            return JobTable.Create(null, null, null);
        }
    }

    internal sealed partial class SelectionState {
        public I18n i18n;
        public SelectionSetter setSelectedItem;
        public Selection selectedItem;

        /// <summary>
        /// The ListDetailBuilder is created fresh by SelectionViewFactory for each selection value
        /// and is stored alongside the selection and its setter.
        /// </summary>
        public SelectionState(I18n i18n, SelectionSetter setSelectedItem, Selection selectedItem, LanriNor.Client.Share.ListDetailBuilder<Unit> component) {
            this.i18n = i18n;
            this.setSelectedItem = setSelectedItem;
            this.selectedItem = selectedItem;
            ehs = component;
        }
    }

    internal sealed class SelectionViewFactory : FSharpFunc<SelectionPair, IAdaptiveValue<NodeRenderFragment>> {
        public I18n i18n;

        internal SelectionViewFactory(I18n i18n) {
            this.i18n = i18n;
        }

        /// <summary>
        /// Item1 is the current selection and Item2 its setter, as packed by PairWithSetter. A new
        /// builder and SelectionState are made each time the bound selection changes. They are
        /// wrapped in a constant, so the bind in DetailBinder replaces the whole fragment on every
        /// change.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(SelectionPair pair) {
            var setSelectedItem = pair.Item2;
            var selectedItem = pair.Item1;
            var component = new LanriNor.Client.Share.ListDetailBuilder<Unit>();
            return AValModule.constant(new NodeRenderFragment(new SelectionState(i18n, setSelectedItem, selectedItem, component).Invoke));
        }
    }

    internal sealed class ShowDetailSetter : FSharpFunc<Unit, Unit> {
        public ChangeableValue<Selection> showDetail;
        public Selection DetailValue;

        internal ShowDetailSetter(ChangeableValue<Selection> showDetail, Selection detailValue) {
            this.showDetail = showDetail;
            DetailValue = detailValue;
        }

        /// <summary>
        /// Returns null as the F# unit value.
        /// </summary>
        public override Unit Invoke(Unit _) {
            showDetail.Value = DetailValue;
            return null;
        }
    }

    internal sealed class ShowDetailTransaction : FSharpFunc<Selection, Unit> {
        public ChangeableValue<Selection> showDetail;

        internal ShowDetailTransaction(ChangeableValue<Selection> showDetail) {
            this.showDetail = showDetail;
        }

        public override Unit Invoke(Selection x) {
            // Adaptive values must be changed inside a transaction so that dependent values, here
            // the bound view, are marked out of date and recomputed.
            return TransactionModule.transact<Unit>(new ShowDetailSetter(showDetail, x));
        }
    }

    internal sealed class PairWithSetter : FSharpFunc<Selection, SelectionPair> {
        public SelectionSetter setValue;

        internal PairWithSetter(SelectionSetter setValue) {
            this.setValue = setValue;
        }

        public override SelectionPair Invoke(Selection x) {
            return new SelectionPair(x, setValue);
        }
    }

    internal sealed class DetailBinder : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>> {
        public ChangeableValue<Selection> showDetail;

        internal DetailBinder(ChangeableValue<Selection> showDetail) {
            this.showDetail = showDetail;
        }

        /// <summary>
        /// Maps showDetail to a (value, setter) pair and binds that pair to the view factory. The
        /// setter writes back to this same showDetail, so a selection change made from the view
        /// triggers a rebuild of that view.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n) {
            var view = new SelectionViewFactory(i18n);
            SelectionSetter setSelectedItem = new ShowDetailTransaction(showDetail);
            return AValModule.bind<SelectionPair, NodeRenderFragment>(
                view,
                AValModule.map<Selection, SelectionPair>(new PairWithSetter(setSelectedItem), showDetail));
        }
    }

    internal sealed class HookRenderTask : FSharpFunc<IComponentHook, Task<NodeRenderFragment>> {
        internal static readonly HookRenderTask Instance = new HookRenderTask();

        internal HookRenderTask() {
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook) {
            // Each run of the render function creates its own changeable selection, starting as
            // Some(()).
            var showDetail = new ChangeableValue<Selection>(FSharpOption<Unit>.Some(null));
            var i18nStore = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook));
            // The outer bind over the i18n store rebuilds the detail binding when the i18n value
            // changes. The task is already complete when returned because nothing is awaited.
            return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind<I18n, NodeRenderFragment>(new DetailBinder(showDetail), i18nStore)));
        }
    }

    internal static class DIComponentRenderer {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // Sequence trace for index 0: component at 0, key set without a number, RenderFn at 1,
            // IsStatic at 2, and 3 is returned for the caller's next frame.
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // The render function takes no inputs, so a fixed key keeps the same instance (and its
            // selection state) across renders of the parent.
            var key = "DIComponent-JobManager";
            int next = new KeyedFragment(key).Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", HookRenderTask.Instance);
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            return next + 2;
        }
    }

    /// <summary>
    /// 工作管理 - 工作列表
    /// </summary>

    public static NodeRenderFragment Home() {
        // Every render of this fragment opens the same keyed DIComponent with the shared
        // HookRenderTask instance.
        return new NodeRenderFragment(DIComponentRenderer.Invoke);
    }
}
