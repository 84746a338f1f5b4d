/*
 * Renders a button for choosing an NC machine. The caller passes an adaptive pair of the selected
 * machine number and a setter. Clicking the button opens a dialog, and picking a machine there
 * closes the dialog and passes that machine's number to the setter. When a machine is selected,
 * the button shows its number and a clear icon that resets the selection to none; otherwise it
 * shows a translated label. Rendering goes through a DI component that supplies the hook and share
 * store, then the i18n value and the loaded machine list. Each fragment takes a starting sequence
 * number and returns the next free one.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using Fun.OData.Query;
using static LanriNor.Client.Share.Dialogs;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using FSharp.Data.Adaptive;
using LanriNor.Share.Machine;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components.Web;
using Fun.Result;

namespace LanriNor.Client.CNC.NCMachine;

public static partial class SelectorBtn
{
    /// <summary>
    /// Entry point. The returned node opens a DI component whose render function rebuilds the
    /// button whenever the selection, the translations or the machine list change. If fullwidth or
    /// variant is None, the button falls back to false and Text.
    /// </summary>
    public static NodeRenderFragment create(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<bool> fullwidth, FSharpOption<Variant> variant)
    {
        return new NodeRenderFragment(new DIComponentFragment(machine, fullwidth, variant).Invoke);
    }

    internal sealed class KeyedFragment
    {
        public string Key;

        public KeyedFragment(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Calling SetKey uses no sequence slot, so the index comes back unchanged and the next
        /// attribute can take it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    internal static class PassThroughFragment
    {
        /// <summary>
        /// Adds nothing to the builder and hands the sequence number back as given.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal sealed class MachineIdMatcher : FSharpFunc<NCMachineBrief, bool>
    {
        public FSharpOption<int> machineId;

        internal MachineIdMatcher(FSharpOption<int> machineId)
        {
            this.machineId = machineId;
        }

        /// <summary>
        /// An F# None option is null at runtime, so when nothing is selected no machine matches and
        /// TryFind gives None. With Some 5, only the brief whose Nr is 5 matches.
        /// </summary>
        public override bool Invoke(NCMachineBrief x)
        {
            return machineId != null && machineId.Value == x.Nr;
        }
    }

    internal sealed class SelectMachineAndClose : FSharpFunc<NCMachineBrief, Unit>
    {
        public FSharpFunc<FSharpOption<int>, Unit> setMachine;
        public FunDialogProps ctx;

        internal SelectMachineAndClose(FSharpFunc<FSharpOption<int>, Unit> setMachine, FunDialogProps ctx)
        {
            this.setMachine = setMachine;
            this.ctx = ctx;
        }

        /// <summary>
        /// The dialog is closed first, and then the setter gets Some of the picked machine's Nr.
        /// The setter's Unit result is returned as this function's own result.
        /// </summary>
        public override Unit Invoke(NCMachineBrief x)
        {
            ctx.Close.Invoke(null);
            return setMachine.Invoke(FSharpOption<int>.Some(x.Nr));
        }
    }

    internal sealed class NCMachineDialogFactory : FSharpFunc<FunDialogProps, NodeRenderFragment>
    {
        public FSharpFunc<FSharpOption<int>, Unit> setMachine;

        internal NCMachineDialogFactory(FSharpFunc<FSharpOption<int>, Unit> setMachine)
        {
            this.setMachine = setMachine;
        }

        /// <summary>
        /// Builds the dialog content from the dialog's own close callback and a select handler
        /// bound to this same ctx. That way, a pick closes the dialog it was made in.
        /// </summary>
        public override NodeRenderFragment Invoke(FunDialogProps ctx)
        {
            return NCMachineDialog.create(ctx.Close, new SelectMachineAndClose(setMachine, ctx));
        }
    }

    internal sealed class SelectorClickHandler
    {
        public IComponentHook hook;
        public FSharpFunc<FSharpOption<int>, Unit> setMachine;

        public SelectorClickHandler(IComponentHook hook, FSharpFunc<FSharpOption<int>, Unit> setMachine)
        {
            this.hook = hook;
            this.setMachine = setMachine;
        }

        /// <summary>
        /// The mouse event is ignored. Each click opens a new dialog with medium maximum width that
        /// fills that width, and the chosen machine number reaches setMachine through the factory.
        /// </summary>
        internal void Invoke(MouseEventArgs e)
        {
            var options = new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true };
            ShowDialog(hook, options, new NCMachineDialogFactory(setMachine));
        }
    }

    internal sealed class VariantButtonFragment
    {
        public IComponentHook hook;
        public FSharpFunc<FSharpOption<int>, Unit> setMachine;
        public Variant VariantValue;

        public VariantButtonFragment(IComponentHook hook, FSharpFunc<FSharpOption<int>, Unit> setMachine, Variant variantValue)
        {
            this.hook = hook;
            this.setMachine = setMachine;
            VariantValue = variantValue;
        }

        /// <summary>
        /// Writes four button attributes at index to index+3 and returns index+4, so a start of 0
        /// returns 4. The OnClick callback is bound to comp so that Blazor routes the event to the
        /// rendering component.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M18 2H6c-1.1 0-2 .9-2 2v16c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V4c0-1.1-.9-2-2-2zM6 4h5v8l-2.5-1.5L6 12V4z\"/>");
            builder.AddAttribute(index + 1, "Size", (object)Size.Small);
            builder.AddAttribute(index + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectorClickHandler(hook, setMachine).Invoke)));
            builder.AddAttribute(index + 3, "Variant", (object)VariantValue);
            return index + 4;
        }
    }

    internal sealed class FullWidthFragment
    {
        public AttrRenderFragment render;
        public bool FullWidth;

        public FullWidthFragment(AttrRenderFragment render, bool fullWidth)
        {
            this.render = render;
            FullWidth = fullWidth;
        }

        /// <summary>
        /// The wrapped fragment goes first, and FullWidth takes the slot it hands back. If the
        /// button fragment starts at 0 and returns 4, FullWidth is written at 4 and 5 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "FullWidth", FullWidth);
            return next + 1;
        }
    }

    internal sealed class ContentFragment
    {
        public object Content;

        public ContentFragment(object content)
        {
            Content = content;
        }

        /// <summary>
        /// Content is added as plain content in one slot; for a machine number this is the number
        /// itself.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    internal sealed class ClearSelectionHandler
    {
        public FSharpFunc<FSharpOption<int>, Unit> setMachine;

        public ClearSelectionHandler(FSharpFunc<FSharpOption<int>, Unit> setMachine)
        {
            this.setMachine = setMachine;
        }

        /// <summary>
        /// Sets the selection to None, which clears the chosen machine.
        /// </summary>
        internal void Invoke(MouseEventArgs e)
        {
            setMachine.Invoke(FSharpOption<int>.None);
        }
    }

    internal sealed class MachineLabelFragment
    {
        public I18n i18n;
        public FSharpFunc<FSharpOption<int>, Unit> setMachine;
        public FSharpOption<NCMachineBrief> machine;

        public MachineLabelFragment(I18n i18n, FSharpFunc<FSharpOption<int>, Unit> setMachine, FSharpOption<NCMachineBrief> machine)
        {
            this.i18n = i18n;
            this.setMachine = setMachine;
            this.machine = machine;
        }

        /// <summary>
        /// The region gives the label its own sequence numbering that starts at 0, whatever the
        /// outer number is. From the outside the whole region uses only one slot, so sequence+1 is
        /// returned in both branches.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            // null here is F# None, meaning the current selection matched no loaded machine or
            // there is no selection.
            if (machine == null)
            {
                // Shows the translated text for this key, with no format arguments.
                builder.AddContent(0, i18n.tran("WTT.frmRoleRights.lblMachines", Array.Empty<object>()));
            }
            else
            {
                var name = new NodeRenderFragment(new ContentFragment(machine.Value.Nr).Invoke);
                // The machine number takes slot 0 inside the region, so the icon opens at 1 and
                // its attributes take slots 2 to 6.
                int index = name.Invoke(comp, builder, 0);
                builder.OpenComponent<MudIcon>(index);
                builder.AddAttribute(index + 1, "style", "margin-left: 10px; ");
                builder.AddAttribute(index + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                // Stopping propagation and cancelling the default action keep a click on the clear
                // icon from reaching enclosing elements. Its only effect is the clear handler.
                builder.AddEventStopPropagationAttribute(index + 3, "onclick", true);
                builder.AddEventPreventDefaultAttribute(index + 4, "onclick", true);
                builder.AddAttribute(index + 5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearSelectionHandler(setMachine).Invoke)));
                builder.CloseComponent();
            }
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    internal sealed class NodeRenderAction
    {
        public NodeRenderFragment fragment;
        public IComponent comp;

        public NodeRenderAction(NodeRenderFragment fragment, IComponent comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Always starts at sequence 0 and drops the returned index, so this fragment can be used
        /// as a plain render delegate that needs no outer numbering.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class CombinedFragmentPair
    {
        public AttrRenderFragment attrFragment;
        public NodeRenderFragment nodeFragment;

        public CombinedFragmentPair(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment)
        {
            this.attrFragment = attrFragment;
            this.nodeFragment = nodeFragment;
        }
    }

    internal sealed class MachineSelectionBinder : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpOption<bool> fullwidth;
        public FSharpOption<Variant> variant;
        public IComponentHook hook;
        public I18n i18n;
        public FSharpList<NCMachineBrief> machines;

        internal MachineSelectionBinder(FSharpOption<bool> fullwidth, FSharpOption<Variant> variant, IComponentHook hook, I18n i18n, FSharpList<NCMachineBrief> machines)
        {
            this.fullwidth = fullwidth;
            this.variant = variant;
            this.hook = hook;
            this.i18n = i18n;
            this.machines = machines;
        }

        /// <summary>
        /// Runs for each new selection pair. It looks up the selected number in the machine list
        /// captured when this binder was made. Then it builds the button attributes, with variant
        /// defaulting to Text and full width to false, and the label content, and pairs them. The
        /// result is wrapped as a constant adaptive value, so it changes only when a new selection
        /// pair produces a new binder result.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> selection)
        {
            FSharpFunc<FSharpOption<int>, Unit> setMachine = selection.Item2;
            FSharpOption<int> machineId = selection.Item1;
            FSharpOption<NCMachineBrief> data = SeqModule.TryFind<NCMachineBrief>(new MachineIdMatcher(machineId), machines);
            Variant variantValue = Operators.DefaultArg(variant, Variant.Text);
            var button = new AttrRenderFragment(new VariantButtonFragment(hook, setMachine, variantValue).Invoke);
            bool isFullWidth = Operators.DefaultArg(fullwidth, false);
            var render = new AttrRenderFragment(new FullWidthFragment(button, isFullWidth).Invoke);
            var content = new NodeRenderFragment(new MachineLabelFragment(i18n, setMachine, data).Invoke);
            return AValModule.constant(new NodeRenderFragment(new CombinedFragmentPair(render, content).Invoke));
        }
    }

    internal sealed class SequenceFragment
    {
        public NodeRenderFragment render1;
        public NodeRenderFragment render2;

        public SequenceFragment(NodeRenderFragment render1, NodeRenderFragment render2)
        {
            this.render1 = render1;
            this.render2 = render2;
        }

        /// <summary>
        /// Both fragments share one numbering. If render1 starts at 0 and returns 3, render2 starts
        /// at 3, and its own return value becomes the result.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
        }
    }

    internal sealed class FragmentChainer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
        public NodeRenderFragment render1;

        internal FragmentChainer(NodeRenderFragment render1)
        {
            this.render1 = render1;
        }

        /// <summary>
        /// Puts the fixed render1 in front of whatever fragment is passed in, giving one fragment
        /// that renders both in order.
        /// </summary>
        public override NodeRenderFragment Invoke(NodeRenderFragment render2)
        {
            return new NodeRenderFragment(new SequenceFragment(render1, render2).Invoke);
        }
    }

    internal sealed class MapFragmentValue : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
        public IAdaptiveValue<NodeRenderFragment> val2;

        internal MapFragmentValue(IAdaptiveValue<NodeRenderFragment> val2)
        {
            this.val2 = val2;
        }

        /// <summary>
        /// Maps over val2 so that every new value of val2 is prefixed with render1. The result
        /// updates whenever val2 changes, while render1 stays fixed.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
        {
            return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new FragmentChainer(render1), val2);
        }
    }

    internal sealed partial class SelectorState : FSharpFunc<Tuple<FSharpList<NCMachineBrief>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
        public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine;
        public FSharpOption<bool> fullwidth;
        public FSharpOption<Variant> variant;
        public IComponentHook hook;
        public I18n i18n;

        internal SelectorState(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<bool> fullwidth, FSharpOption<Variant> variant, IComponentHook hook, I18n i18n)
        {
            this.machine = machine;
            this.fullwidth = fullwidth;
            this.variant = variant;
            this.hook = hook;
            this.i18n = i18n;
        }
    }

    internal sealed class LoadingStateUnwrapper : FSharpFunc<LoadingState<FSharpList<NCMachineBrief>>, Tuple<FSharpList<NCMachineBrief>, bool>>
    {
        public FSharpList<NCMachineBrief> defaultValue;

        internal LoadingStateUnwrapper(FSharpList<NCMachineBrief> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Turns the load state into a machine list and a busy flag. Loaded gives its list with
        /// false, and Reloading gives its list with true, so the previous list stays visible while
        /// a reload runs. Any other state gives the default list, which is empty as passed in,
        /// together with that state's IsLoading value.
        /// </summary>
        public override Tuple<FSharpList<NCMachineBrief>, bool> Invoke(LoadingState<FSharpList<NCMachineBrief>> state)
        {
            switch (state)
            {
                case LoadingState<FSharpList<NCMachineBrief>>.Loaded loaded:
                    return new Tuple<FSharpList<NCMachineBrief>, bool>(loaded.Item, false);
                case LoadingState<FSharpList<NCMachineBrief>>.Reloading reloading:
                    return new Tuple<FSharpList<NCMachineBrief>, bool>(reloading.Item, true);
                default:
                    return new Tuple<FSharpList<NCMachineBrief>, bool>(defaultValue, state.IsLoading);
            }
        }
    }

    internal sealed class I18nBinder : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>
    {
        public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine;
        public FSharpOption<bool> fullwidth;
        public FSharpOption<Variant> variant;
        public IComponentHook hook;

        internal I18nBinder(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<bool> fullwidth, FSharpOption<Variant> variant, IComponentHook hook)
        {
            this.machine = machine;
            this.fullwidth = fullwidth;
            this.variant = variant;
            this.hook = hook;
        }

        /// <summary>
        /// Runs again whenever the i18n value changes. It fetches the machine load state through
        /// the hook and maps it to a list and flag with an empty fallback. It then binds that to
        /// the selector state, so a change to the machine list or the flag produces a new fragment.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
        {
            var state = new SelectorState(machine, fullwidth, variant, hook, i18n);
            ChangeableValue<LoadingState<FSharpList<NCMachineBrief>>> machines = Hooks_AppBasic.NCMachinesHook(hook, null);
            FSharpList<NCMachineBrief> empty = FSharpList<NCMachineBrief>.Empty;
            IAdaptiveValue<Tuple<FSharpList<NCMachineBrief>, bool>> unwrapped = AValModule.map<LoadingState<FSharpList<NCMachineBrief>>, Tuple<FSharpList<NCMachineBrief>, bool>>(new LoadingStateUnwrapper(empty), machines);
            return AValModule.bind<Tuple<FSharpList<NCMachineBrief>, bool>, NodeRenderFragment>(state, unwrapped);
        }
    }

    internal sealed class SelectorTaskFactory : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
    {
        public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine;
        public FSharpOption<bool> fullwidth;
        public FSharpOption<Variant> variant;

        internal SelectorTaskFactory(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<bool> fullwidth, FSharpOption<Variant> variant)
        {
            this.machine = machine;
            this.fullwidth = fullwidth;
            this.variant = variant;
        }

        /// <summary>
        /// The render function does no asynchronous work: the adaptive fragment is built right away
        /// and returned in a completed task. The i18n value from the share store is the outer
        /// adaptive input, so a language change rebuilds everything beneath it.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
        {
            IComponentHook hook = x.Item1;
            IShareStore store = x.Item2;
            return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind<I18n, NodeRenderFragment>(new I18nBinder(machine, fullwidth, variant, hook), ShareStore.GetI18n(store))));
        }
    }

    internal sealed class DIComponentFragment
    {
        public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine;
        public FSharpOption<bool> fullwidth;
        public FSharpOption<Variant> variant;

        public DIComponentFragment(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<bool> fullwidth, FSharpOption<Variant> variant)
        {
            this.machine = machine;
            this.fullwidth = fullwidth;
            this.variant = variant;
        }

        /// <summary>
        /// Opening the component takes index, and the key uses no slot, so the two attributes take
        /// index+1 and index+2 and index+3 is returned; a start of 0 returns 3. Each call builds
        /// its key from a new GUID, so no two invocations use the same key. IsStatic is set to
        /// false.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            string key = "DIComponent-" + Guid.NewGuid().ToString();
            var keyFragment = new AttrRenderFragment(new KeyedFragment(key).Invoke);
            int next = keyFragment.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)new SelectorTaskFactory(machine, fullwidth, variant));
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            return next + 2;
        }
    }
}
