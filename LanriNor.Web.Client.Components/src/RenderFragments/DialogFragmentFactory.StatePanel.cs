/*
 * Builds the body of a record-state dialog as nested render fragments driven by two adaptive
 * values. HistoryViewFactory receives the history list with its loading flag, reads the state list
 * through a hook, maps it through LoadingStateToStates and binds the result to StateViewFactory;
 * HistoryTupleMapper produces the same (list, flag) shape from a history loading state.
 * StateViewFactory derives the current state from the history and lays out the record view, a
 * StatePanel, a spacer and the history table. NodeList and RenderList render fragments in order by
 * passing the sequence number from one fragment to the next. StatePanel puts either a loader or
 * the state editor inside a padded MudPaper, handing it over as child content through
 * FragmentHost; ComponentHost does the same adaptation, and RevisionDialogRenderer stores the same
 * dialog values that HistoryViewFactory takes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;

namespace RenderFragments;

internal static partial class DialogFragmentFactory
{
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class RenderList
    {
        /// <summary>
        /// The fragments to render, in render order; the sequence is walked again on every Invoke
        /// call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerable<NodeRenderFragment> renders;

        public RenderList(IEnumerable<NodeRenderFragment> renders)
        {
            this.renders = renders;
        }

        /// <summary>
        /// With an empty sequence no fragment runs and the index comes back unchanged, so the
        /// caller's numbering is not advanced.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Each fragment starts where the one before it ended.
            int next = index;
            foreach (NodeRenderFragment node in renders)
            {
                next = node.Invoke(comp, builder, next);
            }
            return next;
        }
    }

    /// <summary>
    /// Adapts a fragment that needs a component, a builder and a start index to Blazor's
    /// RenderFragment shape, which takes only the builder.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class FragmentHost
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment fragment;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;
        
        public FragmentHost(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// The returned next index is dropped, since a RenderFragment returns nothing and this
        /// child content's numbering is separate from the parent's.
        /// </summary>
        [DebuggerStepThrough]
        internal void Invoke(RenderTreeBuilder tb)
        {
            // A missing component is passed as null; fragments start their own sequence numbering
            // at 0 inside this child content.
            int i0 = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Captures everything one render of the state panel needs; the two loading flags decide
    /// between loader and editor, and the other values are passed on to the editor unchanged.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class StatePanel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RCStateTarget rcStateTarget;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RCStateApi rcStateApi;
        public IComponentHook hook;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IDialogService dialog;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public I18n i18n;
        /// <summary>
        /// Shared changeable history value, passed down so the editor's change handlers can work
        /// with the same history the dialog is bound to.
        /// </summary>
        public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
        /// <summary>
        /// Combined with "is current" in the editor: a button is disabled when editing is not
        /// allowed or when it stands for the current state.
        /// </summary>
        public bool canEdit;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IAdaptiveValue<bool> isCommentRequired;
        public string dialogTitle;
        public NodeRenderFragment rcTargetView;
        public FSharpFunc<Unit, Unit> close;
        /// <summary>
        /// Comes from the history tuple, while isLoading below comes from the state tuple; either
        /// one being true shows the loader.
        /// </summary>
        public bool isLoadingHistory;
        public FSharpList<Rcstate> rcStates;
        public bool isLoading;
        /// <summary>
        /// Set by StateViewFactory from the first history entry, or 1 when there is no history.
        /// </summary>
        public short currentState;

        public StatePanel(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IComponentHook hook, IDialogService dialog,
            I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, bool canEdit,
            IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView,
            FSharpFunc<Unit, Unit> close, bool isLoadingHistory, FSharpList<Rcstate> rcStates, bool isLoading,
            short currentState)
        {
            this.rcStateTarget = rcStateTarget;
            this.rcStateApi = rcStateApi;
            this.hook = hook;
            this.dialog = dialog;
            this.i18n = i18n;
            this.rcHistories = rcHistories;
            this.canEdit = canEdit;
            this.isCommentRequired = isCommentRequired;
            this.dialogTitle = dialogTitle;
            this.rcTargetView = rcTargetView;
            this.close = close;
            this.isLoadingHistory = isLoadingHistory;
            this.rcStates = rcStates;
            this.isLoading = isLoading;
            this.currentState = currentState;
        }

        /// <summary>
        /// Uses three sequence numbers: index for the paper, index + 1 for the style and index + 2
        /// for the child content. For example, index 5 uses 5, 6 and 7 and returns 8.
        /// </summary>
        [DebuggerStepThrough]
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudPaper>(index);
            int index2 = index + 1;
            // Exactly one fragment is added in either branch, so the child content always holds a
            // single node.
            ArrayCollector<NodeRenderFragment> collector = default;
            // Either load in progress replaces the whole state editor with the linear loader, so
            // the editor never renders against a half-loaded state list or a current state taken
            // from stale history.
            if (isLoading || isLoadingHistory)
            {
                collector.Add(Loader.linearLoader);
            }
            else
            {
                // The loading flags are not passed on, because the editor is only built when both
                // are false.
                collector.Add(new NodeRenderFragment(new RcStateDialogState(rcStateTarget, rcStateApi, hook, dialog,
                    i18n, rcHistories, canEdit, isCommentRequired, dialogTitle, rcTargetView, close, rcStates,
                    currentState).Invoke));
            }
            IEnumerable<NodeRenderFragment> nodes = collector.Close();
            // The collected nodes are folded into one fragment so they can be handed to
            // FragmentHost as a single child content.
            NodeRenderFragment renderFragment = new NodeRenderFragment(new RenderList(nodes).Invoke);
            // The builder comes from a shared pool and must go back in the finally block even if
            // adding the attribute throws; the string is taken before return, so reuse of the
            // builder cannot change it. The result is "padding: 12px; ".
            StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                builder.AddAttribute(index2, "style",
                    style.Append("padding").Append(": ").Append(12).Append("px; ").ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
            }
            int index3 = index2 + 1;
            // The current component is passed on so the child fragment renders with the same
            // owner.
            FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index3, "ChildContent",
                new RenderFragment(new FragmentHost(renderFragment, comp2).Invoke));
            // Each attribute takes the next sequence number; the returned value is the first free
            // index for the caller.
            int result = index3 + 1;
            // Both attributes have to be added before the component is closed, because attributes
            // belong to the frame that is still open.
            builder.CloseComponent();
            return result;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class NodeList
    {
        /// <summary>
        /// Same contract as RenderList's field: rendered in this order on every Invoke.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeList(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }

        /// <summary>
        /// Like RenderList, an empty node sequence returns the index unchanged.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Each fragment starts where the one before it ended.
            int next = index;
            foreach (NodeRenderFragment node in nodes)
            {
                next = node.Invoke(comp, builder, next);
            }
            return next;
        }
    }

    /// <summary>
    /// F# function value from a (state list, state loading flag) pair to an adaptive fragment. It
    /// holds the values captured by HistoryViewFactory together with the history result it was
    /// built for.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class StateViewFactory : FSharpFunc<Tuple<FSharpList<Rcstate>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RCStateTarget rcStateTarget;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RCStateApi rcStateApi;
        public IComponentHook hook;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IDialogService dialog;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public I18n i18n;
        public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
        public bool canEdit;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IAdaptiveValue<bool> isCommentRequired;
        public string dialogTitle;
        public NodeRenderFragment rcTargetView;
        public FSharpFunc<Unit, Unit> close;
        public bool isLoadingHistory;
        /// <summary>
        /// History list from the history result; only its first entry is read here, and the whole
        /// list goes to the history table.
        /// </summary>
        public FSharpList<RCHistory> histories;
        [DebuggerNonUserCode]
        internal StateViewFactory(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IComponentHook hook, IDialogService dialog,
            I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, bool canEdit,
            IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView,
            FSharpFunc<Unit, Unit> close, bool isLoadingHistory, FSharpList<RCHistory> histories)
        {
            this.rcStateTarget = rcStateTarget;
            this.rcStateApi = rcStateApi;
            this.hook = hook;
            this.dialog = dialog;
            this.i18n = i18n;
            this.rcHistories = rcHistories;
            this.canEdit = canEdit;
            this.isCommentRequired = isCommentRequired;
            this.dialogTitle = dialogTitle;
            this.rcTargetView = rcTargetView;
            this.close = close;
            this.isLoadingHistory = isLoadingHistory;
            this.histories = histories;
        }

        [DebuggerStepThrough]
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<Rcstate>, bool> stateResult)
        {
            // The tuple has the shape produced by LoadingStateToStates: the list first, the
            // loading flag second.
            bool isLoading = stateResult.Item2;
            FSharpList<Rcstate> rcStates = stateResult.Item1;
            // Worked case: histories whose first entry has ChangeToState 3 give currentState 3, so
            // the editor fills the button whose state Id is 3; an empty history gives 1.
            short currentState;
            // An empty list has a null TailOrNull, so this reads the head only when at least one
            // history entry exists; the first entry's ChangeToState is taken as the current state.
            // With no history the current state falls back to 1.
            if (histories.TailOrNull != null)
                currentState = histories.HeadOrDefault.ChangeToState;
            else
                currentState = 1;

            // Order sets the layout: the record view, then the state panel, a vertical spacer, and
            // the history table last.
            IEnumerable<NodeRenderFragment> nodes = new NodeRenderFragment[]
            {
                rcTargetView,
                new NodeRenderFragment(new StatePanel(rcStateTarget, rcStateApi, hook, dialog, i18n, rcHistories,
                    canEdit, isCommentRequired, dialogTitle, rcTargetView, close, isLoadingHistory, rcStates,
                    isLoading, currentState).Invoke),
                BasicControls.spaceV4,
                RenderHistoryList(i18n, histories, isLoadingHistory)
            };
            // The fragment is fixed once built; changes arrive only through the enclosing binds
            // creating a new constant.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new NodeList(nodes).Invoke));
        }
    }


    /// <summary>
    /// Turns a state loading state into a (list, is loading) pair so later steps do not need to
    /// match on the loading cases. The default list is fixed at construction; HistoryViewFactory
    /// passes an empty list.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class LoadingStateToStates : FSharpFunc<LoadingState<FSharpList<Rcstate>>, Tuple<FSharpList<Rcstate>, bool>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Rcstate> defaultValue;
        
        [DebuggerNonUserCode]
        internal LoadingStateToStates(FSharpList<Rcstate> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        [DebuggerStepThrough]
        public override Tuple<FSharpList<Rcstate>, bool> Invoke(LoadingState<FSharpList<Rcstate>> x)
        {
            // Examples: Loaded [a; b] gives ([a; b], false), so the editor shows; Reloading [a]
            // gives ([a], true), so the panel shows the loader even though a list is available.
            switch (x)
            {
                case LoadingState<FSharpList<Rcstate>>.Loaded loaded:
                    return new Tuple<FSharpList<Rcstate>, bool>(loaded.Item, false);
                case LoadingState<FSharpList<Rcstate>>.Reloading reloading:
                    return new Tuple<FSharpList<Rcstate>, bool>(reloading.Item, true);
                default:
                    // Any case other than Loaded or Reloading has no list to carry, so the default
                    // list is used; the flag is true only when the tag is 1, so a tag-1 case shows
                    // the loader while other cases show the editor with the default list.
                    return new Tuple<FSharpList<Rcstate>, bool>(defaultValue, x.Tag == 1);
            }
        }
    }

    
    /// <summary>
    /// Outer step of the two-level binding: for each history result it builds a state view factory
    /// and binds it to the state value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class HistoryViewFactory : FSharpFunc<Tuple<FSharpList<RCHistory>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RCStateTarget rcStateTarget;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RCStateApi rcStateApi;
        public IComponentHook hook;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IDialogService dialog;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public I18n i18n;
        public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
        public bool canEdit;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IAdaptiveValue<bool> isCommentRequired;
        public string dialogTitle;
        public NodeRenderFragment rcTargetView;
        public FSharpFunc<Unit, Unit> close;
        
        [DebuggerNonUserCode]
        internal HistoryViewFactory(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IComponentHook hook, IDialogService dialog,
            I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, bool canEdit,
            IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView,
            FSharpFunc<Unit, Unit> close)
        {
            this.rcStateTarget = rcStateTarget;
            this.rcStateApi = rcStateApi;
            this.hook = hook;
            this.dialog = dialog;
            this.i18n = i18n;
            this.rcHistories = rcHistories;
            this.canEdit = canEdit;
            this.isCommentRequired = isCommentRequired;
            this.dialogTitle = dialogTitle;
            this.rcTargetView = rcTargetView;
            this.close = close;
        }

        [DebuggerStepThrough]
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<RCHistory>, bool> historyResult)
        {
            // The tuple has HistoryTupleMapper's shape: the history list first, the history
            // loading flag second.
            bool isLoadingHistory = historyResult.Item2;
            FSharpList<RCHistory> histories = historyResult.Item1;

            // A new factory is made for each history result, so its isLoadingHistory and histories
            // stay fixed while the state value changes underneath.
            StateViewFactory stateView = new StateViewFactory(rcStateTarget, rcStateApi, hook, dialog, i18n,
                rcHistories, canEdit, isCommentRequired, dialogTitle, rcTargetView, close, isLoadingHistory,
                histories);
            // The state list is read through its own hook inside the history binding, so every
            // history change rebuilds the state view with the fresh history and current state.
            ChangeableValue<LoadingState<FSharpList<Rcstate>>> rcStates = Hooks_AppBasic.RCStatesHook(hook, null);
            // Binding rather than mapping lets each state update produce a new fragment while the
            // history values captured in the state view stay fixed for this history result.
            return AValModule.bind<Tuple<FSharpList<Rcstate>, bool>, NodeRenderFragment>(
                stateView,
                AValModule.map<LoadingState<FSharpList<Rcstate>>, Tuple<FSharpList<Rcstate>, bool>>(
                    new LoadingStateToStates(FSharpList<Rcstate>.Empty),
                    rcStates));
        }
    }

    /// <summary>
    /// Mirrors LoadingStateToStates for history lists, with the same (list, flag) output, so both
    /// adaptive inputs reach the factories in one form.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class HistoryTupleMapper : FSharpFunc<LoadingState<FSharpList<RCHistory>>, Tuple<FSharpList<RCHistory>, bool>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<RCHistory> defaultValue;
        
        [DebuggerNonUserCode]
        internal HistoryTupleMapper(FSharpList<RCHistory> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        [DebuggerStepThrough]
        public override Tuple<FSharpList<RCHistory>, bool> Invoke(LoadingState<FSharpList<RCHistory>> x)
        {
            // Examples: Loaded [h] gives ([h], false); Reloading [h] gives ([h], true), which
            // replaces the editor with the loader and passes true to the history table.
            switch (x)
            {
                case LoadingState<FSharpList<RCHistory>>.Loaded loaded:
                    return new Tuple<FSharpList<RCHistory>, bool>(loaded.Item, false);
                case LoadingState<FSharpList<RCHistory>>.Reloading reloading:
                    return new Tuple<FSharpList<RCHistory>, bool>(reloading.Item, true);
                default:
                    // Same rule as for states: cases without a list yield the default history
                    // list, and only tag 1 sets the loading flag.
                    return new Tuple<FSharpList<RCHistory>, bool>(defaultValue, x.Tag == 1);
            }
        }
    }

    /// <summary>
    /// Same adaptation as FragmentHost: a component-aware fragment exposed as a plain
    /// RenderFragment.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ComponentHost
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment fragment;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;
        
        public ComponentHost(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// The index returned by the fragment is discarded because a RenderFragment has no return
        /// value.
        /// </summary>
        [DebuggerStepThrough]
        internal void Invoke(RenderTreeBuilder tb)
        {
            // Same as the fragment host: null stands in for a missing component and numbering
            // restarts at 0.
            int _ = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class RevisionDialogRenderer
    {
        /// <summary>
        /// Holds the same eleven values that HistoryViewFactory takes, with the same names and
        /// types.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RCStateTarget rcStateTarget;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public RCStateApi rcStateApi;
        public IComponentHook hook;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IDialogService dialog;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public I18n i18n;
        /// <summary>
        /// The changeable history value, kept as the same instance that is handed to the factories
        /// and the editor.
        /// </summary>
        public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
        public bool canEdit;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IAdaptiveValue<bool> isCommentRequired;
        public string dialogTitle;
        public NodeRenderFragment rcTargetView;
        public FSharpFunc<Unit, Unit> close;
        
        /// <summary>
        /// The constructor only stores its arguments; it does no validation and makes no calls.
        /// </summary>
        public RevisionDialogRenderer(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IComponentHook hook, IDialogService dialog,
            I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, bool canEdit,
            IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView,
            FSharpFunc<Unit, Unit> close)
        {
            this.rcStateTarget = rcStateTarget;
            this.rcStateApi = rcStateApi;
            this.hook = hook;
            this.dialog = dialog;
            this.i18n = i18n;
            this.rcHistories = rcHistories;
            this.canEdit = canEdit;
            this.isCommentRequired = isCommentRequired;
            this.dialogTitle = dialogTitle;
            this.rcTargetView = rcTargetView;
            this.close = close;
        }
    }
}
