/*
 * Builds the Blazor render fragments for a part editing panel: a coloured marker for the current
 * release state, then the part form, or a linear loader while loading. Each fragment takes a
 * starting sequence number and returns the next free one. LoadingBinder binds the shared rcState
 * value to LoadingStateSelector, which chains RightAlignedDiv and PartFormRenderer through
 * FragmentMapper, RenderFragmentComposer and RenderFragmentSequence. RcStateChangeHandler writes
 * rcState back through RcStateSetter, so a state edit re-runs that bind and rebuilds the panel.
 * DialogContentRenderer passes a finished fragment to a dialog as its DialogContent parameter.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Css.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Part;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Tool;
using static Fun.Blazor.Utils.Internal;
using Operators = Microsoft.FSharp.Core.Operators;


namespace RenderFragments;

internal static partial class ComponentFragments
{
    internal sealed partial class RightAlignedDiv
    {
        /// <summary>
        /// Uses two sequence numbers: index for the div and index + 1 for its style attribute. It
        /// returns index + 2 to the next fragment.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            int next;
            int styleIndex = index + 1;
            // The builder comes from a shared pool. The finally block gives it back even if
            // building the style or adding the attribute throws.
            StringBuilder sb = stringBuilderPool.Get();
            try
            {
                RenderTreeBuilder target = builder;
                int seq = styleIndex;
                string attrName = "style";
                CombineKeyValue top;
                CombineKeyValue left;
                CombineKeyValue height;
                CombineKeyValue background;
                // Only the first item of the looked-up colour entry is used, as the background
                // value.
                string color = Rcstate.getColorById.Invoke(ColorId).Item1;
                // Each builder wraps the one built before it, so invoking top runs the whole chain
                // into the same StringBuilder.
                background = new CombineKeyValue(new BackgroundStyleBuilder(color).Invoke);
                height = new CombineKeyValue(new HeightStyleBuilder2(background).Invoke);
                left = new CombineKeyValue(new LeftStyleBuilder(height).Invoke);
                top = new CombineKeyValue(new TopStyleBuilder(left).Invoke);
                StringBuilder style = top.Invoke(sb);
                // ToString runs here, before the finally block, because the builder must not be
                // read after it is back in the pool.
                target.AddAttribute(seq, attrName, ((object)style.Append("right").Append(": ").Append(0).Append("px; ")).ToString());
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }

            // The div has no child content, so the next free number is the one after the style
            // attribute.
            next = styleIndex + 1;
            builder.CloseElement();
            return next;
        }
    }

    /// <summary>
    /// Builds the inline style of the scrolling form panel: height capped at the viewport minus
    /// 200px, vertical scrolling only, 10px side padding and a flex column. The gap between items
    /// is taken from value, so "20px" ends the string with "gap: 20px; ".
    /// </summary>
    [Serializable]
    internal sealed class PanelStyleBuilder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        public PanelStyleBuilder(string value)
        {
            this.value = value;
        }

        internal StringBuilder Invoke(StringBuilder sb)
        {
            return sb.Append("max-height").Append(": ").Append("calc(100vh - 200px)").Append("; ").Append("overflow-y")
                .Append(": ").Append("auto").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ")
                .Append("padding: ").Append(0).Append("px ").Append(10).Append("px; ").Append("display").Append(": ")
                .Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ")
                .Append("gap").Append(": ").Append(value).Append("; ");
        }
    }

    /// <summary>
    /// Writes a new state into rcState. It runs as the body of a transaction, so adaptive values
    /// that depend on rcState see the change.
    /// </summary>
    [Serializable]
    internal sealed class RcStateSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<short> rcState;

        public short State;

        [DebuggerNonUserCode]
        internal RcStateSetter(ChangeableValue<short> rcState, short s)
        {
            this.rcState = rcState;
            State = s;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            rcState.Value = State;
            // F# represents Unit as null, so null is the normal return value here.
            return null;
        }
    }

    /// <summary>
    /// Called by the form when the user picks a state. InitialState is the state the panel was
    /// built with, so picking that same state again does nothing.
    /// </summary>
    [Serializable]
    internal sealed class RcStateChangeHandler : FSharpFunc<short, Unit>
    {
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

        public IComponentHook hook;

        public ChangeableValue<short> rcState;

        public short InitialState;

        [DebuggerNonUserCode]
        internal RcStateChangeHandler(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, ChangeableValue<short> rcState, short initialState)
        {
            this.onSaved = onSaved;
            this.hook = hook;
            this.rcState = rcState;
            InitialState = initialState;
        }

        public override Unit Invoke(short s)
        {
            // Example: built with InitialState 1, picking 2 notifies the hook, sets rcState to 2
            // and calls onSaved; picking 1 returns at once.
            if (InitialState != s)
            {
                // The returned task is not awaited, so the state is set without waiting for the
                // hook.
                Task<Unit> pending = LanriNor.Client.Components.Hooks.hasChanged(hook, null, null);
                TransactionModule.transact(new RcStateSetter(rcState, s));
                // A None option is null at runtime, so this branch returns without calling
                // onSaved.
                if ((object)onSaved != null)
                {
                }
                else
                {
                    return null;
                }

                FSharpOption<FSharpFunc<Unit, Unit>> callback = onSaved;
                return callback.Value.Invoke(null);
            }

            return null;
        }
    }

    /// <summary>
    /// Renders the form panel for one release state. AccessLevel is that state, and the key set on
    /// the div makes Blazor build a new form when it changes.
    /// </summary>
    [Serializable]
    internal sealed class PartFormRenderer
    {
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

        public IComponentHook hook;

        public IShareStore store;

        public I18n i18n;

        public ChangeableValue<short> rcState;

        public FSharpOption<int> partId;

        public AdaptiveForm<PartCuo, string> partForm;

        public short AccessLevel;

        public PartFormRenderer(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, I18n i18n, ChangeableValue<short> rcState, FSharpOption<int> partId, AdaptiveForm<PartCuo, string> partForm, short accessLevel)
        {
            this.onSaved = onSaved;
            this.hook = hook;
            this.store = store;
            this.i18n = i18n;
            this.rcState = rcState;
            this.partId = partId;
            this.partForm = partForm;
            AccessLevel = accessLevel;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            // Keyed by the release state: a state changed in the open dialog builds the form anew.
            builder.SetKey(AccessLevel);
            int result;
            int styleIndex = index + 1;
            int childIndex;
            StringBuilder sb = stringBuilderPool.Get();
            try
            {
                RenderTreeBuilder target = builder;
                int seq = styleIndex;
                string attrName = "style";
                CombineKeyValue panelStyle;
                // Formats 20 with the invariant culture, giving "20px" in every locale.
                string gap = string.Concat(((IFormattable)(object)20).ToString((string)null, (IFormatProvider)CultureInfo.InvariantCulture), "px");
                panelStyle = new CombineKeyValue(new PanelStyleBuilder(gap).Invoke);
                // Appends position: relative after the panel style, so children placed absolutely
                // inside the panel are placed against it.
                target.AddAttribute(seq, attrName, ((object)panelStyle.Invoke(sb).Append("position").Append(": ").Append("relative").Append("; ")).ToString());
            }
            finally
            {
                stringBuilderPool.Return(sb);
            }

            // Sequence numbers: index for the div, index + 1 for the style, and the form starts
            // from index + 2.
            childIndex = styleIndex + 1;
            AdaptiveForm<PartCuo, string> form = partForm;
            bool canEdit;
            // A new part, with no partId, is editable when the user has right Tap5189.
            if ((object)partId == null && Stores.HasAnyRight(store, SystemRight.Tap5189))
            {
                canEdit = true;
            }
            else if ((object)partId != null && AccessLevel <= 1)
            {
                // An existing part is editable only at state 0 or 1, and only with right Tap5189
                // or Tap5191. Example: at AccessLevel 2 this branch is skipped and the form is
                // read-only.
                canEdit = Stores.HasAnyRight(store, SystemRight.Tap5189, SystemRight.Tap5191);
            }
            else
            {
                // Also reached by a new part whose user lacks Tap5189, because the branch above
                // requires a partId.
                canEdit = false;
            }

            // The handler gets AccessLevel as its initial state, so it reacts only to a state
            // other than the one this panel shows.
            result = PartDetail.Form(form, canEdit, new RcStateChangeHandler(onSaved, hook, rcState, AccessLevel), i18n).Invoke(comp, builder, childIndex);
            builder.CloseElement();
            return result;
        }
    }

    /// <summary>
    /// Runs two fragments one after the other.
    /// </summary>
    [Serializable]
    internal sealed class RenderFragmentSequence
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment render1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment render2;

        public RenderFragmentSequence(NodeRenderFragment render1, NodeRenderFragment render2)
        {
            this.render1 = render1;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The second fragment starts at the number the first returned, so their sequence
            // numbers never overlap.
            return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Curried form of RenderFragmentSequence: fixing render1 gives a function that puts render1
    /// before any render2.
    /// </summary>
    [Serializable]
    internal sealed class RenderFragmentComposer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment render1;

        [DebuggerNonUserCode]
        internal RenderFragmentComposer(NodeRenderFragment render1)
        {
            this.render1 = render1;
        }

        /// <summary>
        /// Example: Invoke(b) on a composer built with a gives a fragment that renders a, then b.
        /// </summary>
        public override NodeRenderFragment Invoke(NodeRenderFragment render2)
        {
            return new NodeRenderFragment(new RenderFragmentSequence(render1, render2).Invoke);
        }
    }

    /// <summary>
    /// Puts a fixed fragment in front of an adaptive one. The result changes whenever val2 changes.
    /// </summary>
    [Serializable]
    internal sealed class FragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IAdaptiveValue<NodeRenderFragment> val2;

        [DebuggerNonUserCode]
        internal FragmentMapper(IAdaptiveValue<NodeRenderFragment> val2)
        {
            this.val2 = val2;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
        {
            // Each new value of val2 is wrapped so that render1 runs before it.
            return AValModule.map(new RenderFragmentComposer(render1), val2);
        }
    }

    /// <summary>
    /// Picks the content for one state value: the loader while loading, otherwise the state marker
    /// followed by the form.
    /// </summary>
    [Serializable]
    internal sealed class LoadingStateSelector : FSharpFunc<short, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

        public IComponentHook hook;

        public IShareStore store;

        public I18n i18n;

        public ChangeableValue<short> rcState;

        public FSharpOption<int> partId;

        public AdaptiveForm<PartCuo, string> partForm;

        public bool isLoading;

        [DebuggerNonUserCode]
        internal LoadingStateSelector(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, I18n i18n, ChangeableValue<short> rcState, FSharpOption<int> partId, AdaptiveForm<PartCuo, string> partForm, bool isLoading)
        {
            this.onSaved = onSaved;
            this.hook = hook;
            this.store = store;
            this.i18n = i18n;
            this.rcState = rcState;
            this.partId = partId;
            this.partForm = partForm;
            this.isLoading = isLoading;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(short state)
        {
            // While loading, neither the marker nor the form is built, so no form exists until
            // loading ends.
            if (isLoading)
            {
                return AValModule.constant(Loader.linearLoader);
            }

            // The marker and the form are constants for this state. A state change reaches them
            // only through the bind on rcState in LoadingBinder.
            IAdaptiveValue<NodeRenderFragment> marker = AValModule.constant(new NodeRenderFragment(new RightAlignedDiv(state).Invoke));
            IAdaptiveValue<NodeRenderFragment> form = AValModule.constant(new NodeRenderFragment(new PartFormRenderer(onSaved, hook, store, i18n, rcState, partId, partForm, state).Invoke));
            // Binding the marker with FragmentMapper(form) maps the form with the marker in front,
            // so the marker renders first.
            return AValModule.bind(new FragmentMapper(form), marker);
        }
    }

    /// <summary>
    /// Binds rcState for one loading flag, so the content is rebuilt whenever the state value
    /// changes.
    /// </summary>
    [Serializable]
    internal sealed class LoadingBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

        public IComponentHook hook;

        public IShareStore store;

        public I18n i18n;

        public ChangeableValue<short> rcState;

        public FSharpOption<int> partId;

        public AdaptiveForm<PartCuo, string> partForm;

        [DebuggerNonUserCode]
        internal LoadingBinder(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, I18n i18n, ChangeableValue<short> rcState, FSharpOption<int> partId, AdaptiveForm<PartCuo, string> partForm)
        {
            this.onSaved = onSaved;
            this.hook = hook;
            this.store = store;
            this.i18n = i18n;
            this.rcState = rcState;
            this.partId = partId;
            this.partForm = partForm;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoading)
        {
            return AValModule.bind(new LoadingStateSelector(onSaved, hook, store, i18n, rcState, partId, partForm, isLoading), rcState);
        }
    }

    /// <summary>
    /// Adapts a sequence-numbered fragment to the plain RenderFragment delegate used for component
    /// parameters.
    /// </summary>
    [Serializable]
    internal sealed class FragmentInvoker3
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment fragment;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public FragmentInvoker3(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The delegate fills its own builder, so numbering starts again at 0 and the returned
            // number is not needed. A None component becomes null.
            int next = fragment.Invoke(Operators.DefaultArg(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Renders the given attributes, then passes fragment to the component as its DialogContent
    /// parameter.
    /// </summary>
    [Serializable]
    internal sealed class DialogContentRenderer
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment fragment;

        public DialogContentRenderer(AttrRenderFragment render, NodeRenderFragment fragment)
        {
            this.render = render;
            this.fragment = fragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The attributes come first, and DialogContent takes the number they return.
            int next = render.Invoke(comp, builder, index);
            RenderTreeBuilder target = builder;
            int seq = next;
            string attrName = "DialogContent";
            FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
            // The current component is captured as Some, so the delegate later renders fragment
            // for that component.
            target.AddAttribute(seq, attrName, (object)new RenderFragment(new FragmentInvoker3(fragment, someComp).Invoke));
            // The parameter uses one sequence number, so the next free one is next + 1.
            return next + 1;
        }
    }

    /// <summary>
    /// Holds the callbacks, hook, API, loading flag and part id for a save. Invoking it passes them
    /// all to hfh and returns its task.
    /// </summary>
    [Serializable]
    internal sealed class SaveTaskRunner : FSharpFunc<Unit, Task<Unit>>
    {
        public FSharpFunc<Unit, Unit> onClose;

        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

        public IComponentHook hook;

        public ToolApi toolApi;

        public ChangeableValue<bool> isLoading;

        public int partId;

        [DebuggerNonUserCode]
        internal SaveTaskRunner(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, ToolApi toolApi, ChangeableValue<bool> isLoading, int partId)
        {
            this.onClose = onClose;
            this.onSaved = onSaved;
            this.hook = hook;
            this.toolApi = toolApi;
            this.isLoading = isLoading;
            this.partId = partId;
        }

        public override Task<Unit> Invoke(Unit _arg3)
        {
            return ComponentFragments.hfh<int>(onSaved, onClose, hook, toolApi, isLoading, partId);
        }
    }

    /// <summary>
    /// Renders nothing.
    /// </summary>
    [Serializable]
    internal static class NoOpRenderer2
    {
        internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i)
        {
            // Returns the index unchanged, so a following fragment starts at the same sequence
            // number.
            return i;
        }
    }

    [Serializable]
    internal sealed partial class ToolViewFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpFunc<Unit, Unit> onClose;

        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

        public IComponentHook hook;

        public IShareStore store;

        public ToolApi toolApi;

        public ChangeableValue<bool> isLoading;

        /// <summary>
        /// State value handed over at construction, stored next to the callbacks, hook, store, API
        /// and loading flag.
        /// </summary>
        public short InitialState;

        [DebuggerNonUserCode]
        internal ToolViewFactory(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ChangeableValue<bool> isLoading, short initialState)
        {
            this.onClose = onClose;
            this.onSaved = onSaved;
            this.hook = hook;
            this.store = store;
            this.toolApi = toolApi;
            this.isLoading = isLoading;
            InitialState = initialState;
        }
    }

    [Serializable]
    internal sealed partial class RcStateFragmentMapper : FSharpFunc<short, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpFunc<Unit, Unit> onClose;

        public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

        public IComponentHook hook;

        public IShareStore store;

        public ToolApi toolApi;

        public ChangeableValue<bool> isLoading;

        public AdaptiveForm<PartCuo, string> partForm;

        /// <summary>
        /// Stores the close and saved callbacks, hook, store, API, loading flag and part form so
        /// they are at hand each time it maps a state value to a fragment.
        /// </summary>
        [DebuggerNonUserCode]
        internal RcStateFragmentMapper(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, IShareStore store, ToolApi toolApi, ChangeableValue<bool> isLoading, AdaptiveForm<PartCuo, string> partForm)
        {
            this.onClose = onClose;
            this.onSaved = onSaved;
            this.hook = hook;
            this.store = store;
            this.toolApi = toolApi;
            this.isLoading = isLoading;
            this.partForm = partForm;
        }
    }
}
