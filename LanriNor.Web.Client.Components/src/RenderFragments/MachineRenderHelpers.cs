/*
 * Builds the Blazor render-tree fragments for a machine picker in two forms: a clearable MudSelect
 * that lists every machine, and a button that can have a loader in front of it. Each entry
 * fragment, DIComponentFragment for the select and MachineListComponent for the button, opens a
 * DIComponent whose RenderFn receives the component hook and the share store. That RenderFn reads
 * the translations and subscribes to the machines hook. It maps the hook's loading state to a
 * (list, loading flag) pair and binds that pair to the adaptive (selected id, setter) pair, so a
 * change in either source yields a new fragment. Each small fragment class writes at a given
 * sequence number and returns the next free one, so they chain in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Machine;

namespace RenderFragments
{
    /// <summary>
    /// Render fragments for the machine select and the machine button
    /// </summary>
    internal static partial class MachineRenderHelpers
    {
        /// <summary>
        /// Puts a Blazor key on the frame that is currently open. SetKey takes no sequence number,
        /// so Invoke hands the index back unchanged and the next fragment can use it.
        /// </summary>
        internal sealed class ComponentKeyFragment
        {
            public string Key;

            public ComponentKeyFragment(string key)
            {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Writes Margin at index and Label at index + 1, then returns index + 2. It also sets the
        /// open component's key to the machines list object. For example, called at 1 it fills 1
        /// and 2 and returns 3.
        /// </summary>
        internal sealed class MarginLabelFragment
        {
            public MudBlazor.Margin Margin;
            public FSharpList<MachineBrief> machines;
            public string Label;

            public MarginLabelFragment(MudBlazor.Margin margin, FSharpList<MachineBrief> machines, string label)
            {
                Margin = margin;
                this.machines = machines;
                Label = label;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(machines);
                builder.AddAttribute(index, "Margin", (object)Margin);
                builder.AddAttribute(index + 1, "Label", (object)Label);
                return index + 2;
            }
        }

        internal sealed class ValueAttributeFragment
        {
            public FSharpOption<int> machine;
            /// <summary>
            /// This is the inner attribute fragment. It always runs before this one, and its return
            /// value decides where Value goes.
            /// </summary>
            public AttrRenderFragment render;

            public ValueAttributeFragment(FSharpOption<int> machine, AttrRenderFragment render)
            {
                this.machine = machine;
                this.render = render;
            }

            /// <summary>
            /// Runs the wrapped fragment first and then writes Value at the number it returned.
            /// Value therefore always follows whatever the inner fragment wrote.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", (object)machine);
                return next + 1;
            }
        }

        /// <summary>
        /// Turns the F# setter into an Action that EventCallback.Factory.Create accepts. Both
        /// branches hand the value to setMachine, and an empty option arrives as null at runtime.
        /// </summary>
        internal sealed class MachineSetterAdapter
        {
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;

            public MachineSetterAdapter(FSharpFunc<FSharpOption<int>, Unit> setMachine)
            {
                this.setMachine = setMachine;
            }

            internal void Invoke(FSharpOption<int> x)
            {
                if (x == null)
                {
                    setMachine.Invoke(null);
                    return;
                }
                setMachine.Invoke(x);
            }
        }

        /// <summary>
        /// Wraps an attribute fragment and adds ValueChanged after it. The callback is created with
        /// comp as its receiver, so the select's change event is dispatched through that component
        /// before the setter is called.
        /// </summary>
        internal sealed class ValueChangedFragment
        {
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;
            public AttrRenderFragment render;

            public ValueChangedFragment(FSharpFunc<FSharpOption<int>, Unit> setMachine, AttrRenderFragment render)
            {
                this.setMachine = setMachine;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // A new adapter and a new EventCallback are built on every render, and each one
                // wraps the same setMachine captured in this fragment.
                builder.AddAttribute<FSharpOption<int>>(next, "ValueChanged",
                    EventCallback.Factory.Create<FSharpOption<int>>(comp, new Action<FSharpOption<int>>(new MachineSetterAdapter(setMachine).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adds Variant after the wrapped attributes. MachineSelectState adds this layer only when
        /// a variant is given. When it is present, each attribute written after it, and
        /// ChildContent, moves one sequence number higher.
        /// </summary>
        internal sealed class VariantFragment
        {
            public AttrRenderFragment render;
            public MudBlazor.Variant Variant;

            public VariantFragment(AttrRenderFragment render, MudBlazor.Variant variant)
            {
                this.render = render;
                Variant = variant;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Variant", (object)Variant);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds Clearable = true after everything it wraps. In MachineSelectState this is the
        /// outermost layer, so it is the select's last attribute before ChildContent.
        /// </summary>
        internal sealed class ClearableFragment
        {
            public AttrRenderFragment render;

            public ClearableFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Clearable", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Writes a single Value attribute. MachineSelectState uses it for each MudSelectItem with
        /// Some(machine number), so the item values have the same option type as the select.
        /// </summary>
        internal sealed class ValueFragment
        {
            public FSharpOption<int> Value;

            public ValueFragment(FSharpOption<int> value)
            {
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes one text node at index and returns index + 1. Here the text is the machine name
        /// shown inside a select item.
        /// </summary>
        internal sealed class TextContentFragment
        {
            public string Text;

            public TextContentFragment(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Turns a NodeRenderFragment into Blazor's RenderFragment delegate. It binds the component
        /// captured when it was created and always starts the child's sequence numbers at 0.
        /// </summary>
        internal sealed class NodeFragmentInvoker
        {
            public NodeRenderFragment childContent;
            public IComponent comp;

            public NodeFragmentInvoker(NodeRenderFragment childContent, IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                childContent.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudSelectItem at index and lets the attribute fragment write from index + 1. It
        /// then adds ChildContent at the number that fragment returns and closes the item. With
        /// ValueFragment as the attributes, an item uses index, index + 1 and index + 2 and returns
        /// index + 3.
        /// </summary>
        internal sealed class SelectItemFragment
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment childContent;

            public SelectItemFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelectItem<FSharpOption<int>>>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeFragmentInvoker(childContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class RenderListFragment
        {
            /// <summary>
            /// The fragments to render, in order. For the select this is the array of item
            /// fragments, one per machine.
            /// </summary>
            public IEnumerable<NodeRenderFragment> renders;

            public RenderListFragment(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }

            /// <summary>
            /// An empty sequence writes nothing and returns index unchanged.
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
        /// Works like NodeFragmentInvoker, except that the component is optional. An empty option
        /// gives the fragment null as its component, and MachineSelectState always supplies
        /// Some(comp). The child sequence again starts at 0.
        /// </summary>
        internal sealed class OptionalComponentFragment
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed partial class MachineSelectState
        {
            /// <summary>
            /// Holds the inputs for one render of the select, fixed when the adaptive chain last
            /// produced a value. variant stays optional and adds a Variant attribute only when
            /// present.
            /// </summary>
            public FSharpOption<MudBlazor.Variant> variant;
            public Fun.Blazor.I18n.I18n i18n;
            public MudBlazor.Margin Margin;
            public FSharpList<MachineBrief> machines;
            public bool isLoadingMachines;
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;
            public FSharpOption<int> machine;

            public MachineSelectState(FSharpOption<MudBlazor.Variant> variant, Fun.Blazor.I18n.I18n i18n, MudBlazor.Margin margin, FSharpList<MachineBrief> machines, bool isLoadingMachines, FSharpFunc<FSharpOption<int>, Unit> setMachine, FSharpOption<int> machine)
            {
                this.variant = variant;
                this.i18n = i18n;
                Margin = margin;
                this.machines = machines;
                this.isLoadingMachines = isLoadingMachines;
                this.setMachine = setMachine;
                this.machine = machine;
            }

            /// <summary>
            /// A clearable MudSelect over the machine numbers, one item per machine showing its
            /// name; the select is keyed by the machine list, so a new list rebuilds it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelect<FSharpOption<int>>>(index);
                // The label is looked up in the translations on every render of the select, using
                // the i18n captured in this state.
                string label = i18n.tran("WTT.frmRoleRights.lblMachines", Array.Empty<object>());
                // The attribute chain is built inside out, with MarginLabel innermost so it writes
                // first, followed by Value, ValueChanged, the optional Variant and Clearable.
                // Called at 0 with a variant: OpenComponent 0, Margin 1, Label 2, Value 3,
                // ValueChanged 4, Variant 5, Clearable 6, ChildContent 7, and the method returns
                // 8. Without a variant, Clearable is 5, ChildContent 6, and the method returns 7.
                AttrRenderFragment attrs = new AttrRenderFragment(new MarginLabelFragment(Margin, machines, label).Invoke);
                attrs = new AttrRenderFragment(new ValueAttributeFragment(machine, attrs).Invoke);
                attrs = new AttrRenderFragment(new ValueChangedFragment(setMachine, attrs).Invoke);
                if (variant != null)
                {
                    attrs = new AttrRenderFragment(new VariantFragment(attrs, variant.Value).Invoke);
                }
                attrs = new AttrRenderFragment(new ClearableFragment(attrs).Invoke);

                // Creates one MudSelectItem per machine, in list order, valued Some(Nr) and
                // showing Name. An empty machine list gives a select with no items.
                var items = new List<NodeRenderFragment>();
                foreach (MachineBrief m in machines)
                {
                    AttrRenderFragment itemAttrs = new AttrRenderFragment(new ValueFragment(FSharpOption<int>.Some(m.Nr)).Invoke);
                    NodeRenderFragment itemText = new NodeRenderFragment(new TextContentFragment(m.Name).Invoke);
                    items.Add(new NodeRenderFragment(new SelectItemFragment(itemAttrs, itemText).Invoke));
                }
                // The item fragments are collected once per render of the select and then replayed
                // whenever the select renders its child content.
                NodeRenderFragment childContent = new NodeRenderFragment(new RenderListFragment(items.ToArray()).Invoke);

                // The attributes start at index + 1 because index is taken by OpenComponent just
                // above.
                int next = attrs.Invoke(comp, builder, index + 1);
                // ChildContent goes at the number after the last attribute. Inside it the items
                // start from sequence 0, so the first item opens at 0, the second at 3, the third
                // at 6.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new OptionalComponentFragment(childContent, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Inner step of the select's adaptive chain. For each new (selected id, setter) pair, and
        /// with the machine list captured by the outer bind, it returns a constant adaptive holding
        /// a new MachineSelectState fragment. A constant is enough because every changing input is
        /// already fixed by the two binds around it.
        /// </summary>
        internal sealed class MachineSelectAdaptive : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<MudBlazor.Variant> variant;
            public Fun.Blazor.I18n.I18n i18n;
            public MudBlazor.Margin Margin;
            public FSharpList<MachineBrief> machines;
            public bool isLoadingMachines;

            internal MachineSelectAdaptive(FSharpOption<MudBlazor.Variant> variant, Fun.Blazor.I18n.I18n i18n, MudBlazor.Margin margin, FSharpList<MachineBrief> machines, bool isLoadingMachines)
            {
                this.variant = variant;
                this.i18n = i18n;
                Margin = margin;
                this.machines = machines;
                this.isLoadingMachines = isLoadingMachines;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> machineState)
            {
                // Item1 is the selected machine number, and Item2 is the setter that the select's
                // ValueChanged calls.
                FSharpFunc<FSharpOption<int>, Unit> setMachine = machineState.Item2;
                FSharpOption<int> machine = machineState.Item1;
                return AValModule.constant(new NodeRenderFragment(new MachineSelectState(variant, i18n, Margin, machines, isLoadingMachines, setMachine, machine).Invoke));
            }
        }

        /// <summary>
        /// Outer step of the select's chain. Each new (machine list, loading flag) pair binds the
        /// selected-machine adaptive again, so a new list or a new selection both produce a new
        /// fragment.
        /// </summary>
        internal sealed class MachineSelectBinder : FSharpFunc<Tuple<FSharpList<MachineBrief>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine;
            public FSharpOption<MudBlazor.Variant> variant;
            public Fun.Blazor.I18n.I18n i18n;
            public MudBlazor.Margin Margin;

            internal MachineSelectBinder(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<MudBlazor.Variant> variant, Fun.Blazor.I18n.I18n i18n, MudBlazor.Margin margin)
            {
                this.machine = machine;
                this.variant = variant;
                this.i18n = i18n;
                Margin = margin;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<MachineBrief>, bool> machinesState)
            {
                FSharpList<MachineBrief> machines = machinesState.Item1;
                bool isLoadingMachines = machinesState.Item2;
                return AValModule.bind(new MachineSelectAdaptive(variant, i18n, Margin, machines, isLoadingMachines), machine);
            }
        }

        /// <summary>
        /// Maps the machines hook's state to (list, isLoading). Loaded gives its list with false,
        /// and Reloading gives its list with true, so items stay listed while reloading. Any other
        /// state gives defaultValue, the empty list here, with the flag taken from IsLoading.
        /// </summary>
        internal sealed class LoadingStateToTuple : FSharpFunc<LoadingState<FSharpList<MachineBrief>>, Tuple<FSharpList<MachineBrief>, bool>>
        {
            public FSharpList<MachineBrief> defaultValue;

            internal LoadingStateToTuple(FSharpList<MachineBrief> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            public override Tuple<FSharpList<MachineBrief>, bool> Invoke(LoadingState<FSharpList<MachineBrief>> x)
            {
                if (x is LoadingState<FSharpList<MachineBrief>>.Loaded loaded)
                {
                    return new Tuple<FSharpList<MachineBrief>, bool>(loaded.Item, false);
                }
                if (x is LoadingState<FSharpList<MachineBrief>>.Reloading reloading)
                {
                    return new Tuple<FSharpList<MachineBrief>, bool>(reloading.Item, true);
                }
                return new Tuple<FSharpList<MachineBrief>, bool>(defaultValue, x.IsLoading);
            }
        }

        /// <summary>
        /// RenderFn for the select's DIComponent. From the hook and the share store it builds the
        /// adaptive select fragment and returns it as an already-completed task.
        /// </summary>
        internal sealed class MachineSelectTask : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine;
            public FSharpOption<MudBlazor.Variant> variant;
            public FSharpOption<MudBlazor.Margin> margin;

            internal MachineSelectTask(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<MudBlazor.Variant> variant, FSharpOption<MudBlazor.Margin> margin)
            {
                this.machine = machine;
                this.variant = variant;
                this.margin = margin;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> services)
            {
                IComponentHook hook = services.Item1;
                IShareStore store = services.Item2;
                // The translations are read once each time RenderFn runs, and that i18n is passed
                // down into every MachineSelectState built from this chain.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
                // When no margin is given, the select uses Margin.Normal.
                MudBlazor.Margin selectMargin = Operators.DefaultArg(margin, MudBlazor.Margin.Normal);
                var adaptive = DslAdaptive.adapt;
                var binder = new MachineSelectBinder(machine, variant, i18n, selectMargin);
                // Returns the adaptive loading state of the machine list for this component's
                // hook, which is the outer source of the chain.
                IAdaptiveValue<LoadingState<FSharpList<MachineBrief>>> machinesState = LanriNor.Client.Components.Hooks_AppBasic.MachinesHook(hook, null);
                FSharpList<MachineBrief> emptyMachines = FSharpList<MachineBrief>.Empty;
                // Data flows through it in this order: machinesState, then LoadingStateToTuple,
                // then a bind to MachineSelectBinder, then a bind to machine, then a constant
                // fragment. adapt.Run turns that adaptive fragment into one node fragment. Nothing
                // is awaited, so Task.FromResult returns it at once.
                return Task.FromResult(adaptive.Run(AValModule.bind(binder, AValModule.map(new LoadingStateToTuple(emptyMachines), machinesState))));
            }
        }

        /// <summary>
        /// Entry fragment for the select. It opens a DIComponent with a new key and with
        /// MachineSelectTask as its RenderFn. Called at 0, it opens at 0, writes RenderFn at 1 and
        /// IsStatic at 2, and returns 3, since the key step uses no number.
        /// </summary>
        internal sealed class DIComponentFragment
        {
            public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine;
            public FSharpOption<MudBlazor.Variant> variant;
            public FSharpOption<MudBlazor.Margin> margin;

            public DIComponentFragment(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<MudBlazor.Variant> variant, FSharpOption<MudBlazor.Margin> margin)
            {
                this.machine = machine;
                this.variant = variant;
                this.margin = margin;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                // The key is a new Guid on every call, so each render gives Blazor's diff a
                // different key and the DIComponent is replaced rather than updated in place.
                string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
                var keyFragment = new AttrRenderFragment(new ComponentKeyFragment(key).Invoke);
                int next = keyFragment.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", new MachineSelectTask(machine, variant, margin));
                builder.AddAttribute(next + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                return next + 2;
            }
        }

        /// <summary>
        /// Plays the same key role as ComponentKeyFragment and returns index unchanged;
        /// MachineListComponent uses it.
        /// </summary>
        internal sealed class DiComponentKeyFragment
        {
            public string Key;

            public DiComponentKeyFragment(string key)
            {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Predicate for SeqModule.TryFind. An empty id matches no machine, and otherwise a machine
        /// matches on Nr. TryFind therefore returns the first machine with that number, or None.
        /// </summary>
        internal sealed class MachineIdMatcher : FSharpFunc<MachineBrief, bool>
        {
            public FSharpOption<int> machineId;

            internal MachineIdMatcher(FSharpOption<int> machineId)
            {
                this.machineId = machineId;
            }

            public override bool Invoke(MachineBrief x)
            {
                return machineId != null && x.Nr == machineId.Value;
            }
        }

        internal sealed partial class NodeSequenceFragment
        {
            /// <summary>
            /// Rendered in order. MachineListAdaptive puts the loader first while loading and the
            /// button last.
            /// </summary>
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeSequenceFragment(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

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
        /// Inner step of the button's adaptive chain. It resolves the selected id to its
        /// MachineBrief in the current list, then returns a constant fragment: the loader if the
        /// list is loading, followed by the button fragment built from the captured settings.
        /// </summary>
        internal sealed class MachineListAdaptive : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<bool> autoSelect;
            public FSharpOption<bool> fullwidth;
            public FSharpOption<MudBlazor.Variant> variant;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public bool IsDisabled;
            public MudBlazor.Size Size;
            public MudBlazor.Color Color;
            public FSharpList<MachineBrief> machines;
            public bool isLoadingMachines;

            internal MachineListAdaptive(FSharpOption<bool> autoSelect, FSharpOption<bool> fullwidth, FSharpOption<MudBlazor.Variant> variant, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool isDisabled, MudBlazor.Size size, MudBlazor.Color color, FSharpList<MachineBrief> machines, bool isLoadingMachines)
            {
                this.autoSelect = autoSelect;
                this.fullwidth = fullwidth;
                this.variant = variant;
                this.hook = hook;
                this.i18n = i18n;
                IsDisabled = isDisabled;
                Size = size;
                Color = color;
                this.machines = machines;
                this.isLoadingMachines = isLoadingMachines;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> machineState)
            {
                FSharpFunc<FSharpOption<int>, Unit> setMachine = machineState.Item2;
                FSharpOption<int> machineId = machineState.Item1;
                // An id that is not in the list leaves machine as None. This happens, for example,
                // while the list is still the empty default during the first load.
                FSharpOption<MachineBrief> machine = SeqModule.TryFind(new MachineIdMatcher(machineId), machines);

                var nodes = new List<NodeRenderFragment>();
                // While the list is loading or reloading, the circular loader renders before the
                // button, and the button is still added after it.
                if (isLoadingMachines)
                {
                    nodes.Add(LanriNor.Client.Share.Loader.circularLoader);
                }
                nodes.Add(new NodeRenderFragment(new MachineButtonFragment(autoSelect, fullwidth, variant, hook, i18n, IsDisabled, Size, Color, setMachine, machine).Invoke));

                return AValModule.constant(new NodeRenderFragment(new NodeSequenceFragment(nodes).Invoke));
            }
        }

        /// <summary>
        /// Outer step of the button's chain, with the same shape as MachineSelectBinder. Each
        /// (list, loading flag) pair binds the selected-machine adaptive again, and the button
        /// settings are passed straight through.
        /// </summary>
        internal sealed class MachineListBinder : FSharpFunc<Tuple<FSharpList<MachineBrief>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine;
            public FSharpOption<bool> autoSelect;
            public FSharpOption<bool> fullwidth;
            public FSharpOption<MudBlazor.Variant> variant;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public bool IsDisabled;
            public MudBlazor.Size Size;
            public MudBlazor.Color Color;

            internal MachineListBinder(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<bool> autoSelect, FSharpOption<bool> fullwidth, FSharpOption<MudBlazor.Variant> variant, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool isDisabled, MudBlazor.Size size, MudBlazor.Color color)
            {
                this.machine = machine;
                this.autoSelect = autoSelect;
                this.fullwidth = fullwidth;
                this.variant = variant;
                this.hook = hook;
                this.i18n = i18n;
                IsDisabled = isDisabled;
                Size = size;
                Color = color;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<MachineBrief>, bool> machinesState)
            {
                FSharpList<MachineBrief> machines = machinesState.Item1;
                bool isLoadingMachines = machinesState.Item2;
                return AValModule.bind(new MachineListAdaptive(autoSelect, fullwidth, variant, hook, i18n, IsDisabled, Size, Color, machines, isLoadingMachines), machine);
            }
        }

        /// <summary>
        /// Same mapping as LoadingStateToTuple: Loaded gives false, Reloading gives true, and any
        /// other state gives the default list with IsLoading.
        /// </summary>
        internal sealed class LoadingStateTupleMapper : FSharpFunc<LoadingState<FSharpList<MachineBrief>>, Tuple<FSharpList<MachineBrief>, bool>>
        {
            public FSharpList<MachineBrief> defaultValue;

            internal LoadingStateTupleMapper(FSharpList<MachineBrief> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            public override Tuple<FSharpList<MachineBrief>, bool> Invoke(LoadingState<FSharpList<MachineBrief>> x)
            {
                if (x is LoadingState<FSharpList<MachineBrief>>.Loaded loaded)
                {
                    return new Tuple<FSharpList<MachineBrief>, bool>(loaded.Item, false);
                }
                if (x is LoadingState<FSharpList<MachineBrief>>.Reloading reloading)
                {
                    return new Tuple<FSharpList<MachineBrief>, bool>(reloading.Item, true);
                }
                return new Tuple<FSharpList<MachineBrief>, bool>(defaultValue, x.IsLoading);
            }
        }

        /// <summary>
        /// RenderFn for the button's DIComponent. It fills in the defaults, then builds the same
        /// kind of adaptive chain as the select, using MachineListBinder.
        /// </summary>
        internal sealed class MachineListTask : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine;
            public FSharpOption<bool> autoSelect;
            public FSharpOption<bool> fullwidth;
            public FSharpOption<MudBlazor.Variant> variant;
            public FSharpOption<bool> disabled;
            public FSharpOption<MudBlazor.Size> size;
            public FSharpOption<MudBlazor.Color> color;

            internal MachineListTask(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<bool> autoSelect, FSharpOption<bool> fullwidth, FSharpOption<MudBlazor.Variant> variant, FSharpOption<bool> disabled, FSharpOption<MudBlazor.Size> size, FSharpOption<MudBlazor.Color> color)
            {
                this.machine = machine;
                this.autoSelect = autoSelect;
                this.fullwidth = fullwidth;
                this.variant = variant;
                this.disabled = disabled;
                this.size = size;
                this.color = color;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> services)
            {
                IComponentHook hook = services.Item1;
                IShareStore store = services.Item2;
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
                // Defaults are not disabled, Medium size and Default color. autoSelect, fullwidth
                // and variant stay optional and pass through to the button fragment as options.
                bool isDisabled = Operators.DefaultArg(disabled, false);
                MudBlazor.Size buttonSize = Operators.DefaultArg(size, MudBlazor.Size.Medium);
                MudBlazor.Color buttonColor = Operators.DefaultArg(color, MudBlazor.Color.Default);
                var adaptive = DslAdaptive.adapt;
                var binder = new MachineListBinder(machine, autoSelect, fullwidth, variant, hook, i18n, isDisabled, buttonSize, buttonColor);
                IAdaptiveValue<LoadingState<FSharpList<MachineBrief>>> machinesState = LanriNor.Client.Components.Hooks_AppBasic.MachinesHook(hook, null);
                FSharpList<MachineBrief> emptyMachines = FSharpList<MachineBrief>.Empty;
                // Data flows from machinesState through LoadingStateTupleMapper and
                // MachineListBinder, then to the selected-machine bind. adapt.Run turns the result
                // into one node fragment, which is returned as a completed task.
                return Task.FromResult(adaptive.Run(AValModule.bind(binder, AValModule.map(new LoadingStateTupleMapper(emptyMachines), machinesState))));
            }
        }

        /// <summary>
        /// Entry fragment for the button, with the same layout as DIComponentFragment. Called at 0,
        /// it opens at 0, writes RenderFn at 1 and IsStatic at 2, and returns 3.
        /// </summary>
        internal sealed class MachineListComponent
        {
            public IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine;
            public FSharpOption<bool> autoSelect;
            public FSharpOption<bool> fullwidth;
            public FSharpOption<MudBlazor.Variant> variant;
            public FSharpOption<bool> disabled;
            public FSharpOption<MudBlazor.Size> size;
            public FSharpOption<MudBlazor.Color> color;

            public MachineListComponent(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> machine, FSharpOption<bool> autoSelect, FSharpOption<bool> fullwidth, FSharpOption<MudBlazor.Variant> variant, FSharpOption<bool> disabled, FSharpOption<MudBlazor.Size> size, FSharpOption<MudBlazor.Color> color)
            {
                this.machine = machine;
                this.autoSelect = autoSelect;
                this.fullwidth = fullwidth;
                this.variant = variant;
                this.disabled = disabled;
                this.size = size;
                this.color = color;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                // A new Guid key on every call gives Blazor's diff a different key each render, so
                // the DIComponent is replaced rather than updated.
                string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
                var keyFragment = new AttrRenderFragment(new DiComponentKeyFragment(key).Invoke);
                int next = keyFragment.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", new MachineListTask(machine, autoSelect, fullwidth, variant, disabled, size, color));
                builder.AddAttribute(next + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
