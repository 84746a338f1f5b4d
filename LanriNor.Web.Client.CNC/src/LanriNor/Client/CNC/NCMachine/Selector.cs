/*
 * Renders a machine selector inside a keyed DI component. That component's render function
 * receives the component hook and share store, then builds the view from three adaptive inputs:
 * the i18n instance from the store, the NC machine loading state from a hook, and the caller's
 * binding of a selected machine id plus its setter. Each input is chained with a bind, so a change
 * in any of them re-runs the steps after it. The loading state is reduced to a list and a loading
 * flag, and that pair with the binding produces a chain of attribute fragments plus a child
 * fragment. Each attribute fragment writes its inner attributes first, then its own, and returns
 * the next free Blazor sequence number.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using MachineBinding = System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.Unit>>;
using MachineList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Machine.NCMachineBrief>;

namespace LanriNor.Client.CNC.NCMachine
{
    public static partial class Selector
    {
        /// <summary>
        /// Entry point: the returned fragment opens the DI component at whatever sequence number
        /// the parent passes in. Variant and margin options left as None fall back to Text and
        /// Normal later, in MachineSelectorAdaptive.
        /// </summary>
        public static NodeRenderFragment create(IAdaptiveValue<MachineBinding> machine, FSharpOption<Variant> variant, FSharpOption<Margin> a)
        {
            return new NodeRenderFragment(new DiComponentFragment(machine, variant, a).Invoke);
        }

        /// <summary>
        /// Sets a Blazor key on the component currently open, without writing any attribute.
        /// </summary>
        [Serializable]
        internal sealed class KeyedRenderer
        {
            public string Key;

            public KeyedRenderer(string key)
            {
                Key = key;
            }

            /// <summary>
            /// SetKey consumes no sequence number, so the index comes back unchanged and the next
            /// attribute reuses it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// First link of the attribute chain built in MachineSelectorAdaptive: keys the open
        /// element by the machine list and writes the Margin attribute.
        /// </summary>
        [Serializable]
        internal sealed class MarginAttributeFragment
        {
            public MachineList machines;
            public Margin Margin;

            public MarginAttributeFragment(MachineList machines, Margin margin)
            {
                this.machines = machines;
                Margin = margin;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // With the list as key, a list that differs from the previous render's key makes
                // Blazor treat the element as a new one instead of updating the old one.
                builder.SetKey(machines);
                builder.AddAttribute(index, "Margin", (object)Margin);
                return index + 1;
            }
        }

        /// <summary>
        /// Chain link: lets the inner fragment write its attributes, then appends Label at the
        /// index the inner one returned.
        /// </summary>
        [Serializable]
        internal sealed class LabelAttributeFragment
        {
            public AttrRenderFragment render;
            public string Label;

            public LabelAttributeFragment(AttrRenderFragment render, string label)
            {
                this.render = render;
                Label = label;
            }

            /// <summary>
            /// Worked example: with a start index of 5, the Margin link writes at 5 and returns 6,
            /// so Label lands on 6 and 7 is handed to the Value link.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Label", (object)Label);
                return next + 1;
            }
        }

        /// <summary>
        /// Chain link that appends the selected machine id, an F# option where null means None, as
        /// the Value attribute.
        /// </summary>
        [Serializable]
        internal sealed class ValueAttributeFragment
        {
            public FSharpOption<int> machine;
            public AttrRenderFragment render;

            public ValueAttributeFragment(FSharpOption<int> machine, AttrRenderFragment render)
            {
                this.machine = machine;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", (object)machine);
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts the binding's F# setter to the Action shape that EventCallback.Factory.Create
        /// accepts.
        /// </summary>
        [Serializable]
        internal sealed class MachineChangeHandler
        {
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;

            public MachineChangeHandler(FSharpFunc<FSharpOption<int>, Unit> setMachine)
            {
                this.setMachine = setMachine;
            }

            /// <summary>
            /// A null option is None in F#; both branches pass the option on as received, so a
            /// cleared selection reaches the setter as None.
            /// </summary>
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
        /// Chain link that appends ValueChanged, so a selection made in the control is sent back to
        /// the caller's setter.
        /// </summary>
        [Serializable]
        internal sealed class ValueChangedAttributeFragment
        {
            public FSharpFunc<FSharpOption<int>, Unit> setMachine;
            public AttrRenderFragment render;

            public ValueChangedAttributeFragment(FSharpFunc<FSharpOption<int>, Unit> setMachine, AttrRenderFragment render)
            {
                this.setMachine = setMachine;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // comp is passed as the event receiver, so Blazor routes the callback through that
                // component.
                builder.AddAttribute<FSharpOption<int>>(next, "ValueChanged", EventCallback.Factory.Create<FSharpOption<int>>(comp, new Action<FSharpOption<int>>(new MachineChangeHandler(setMachine).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Chain link that appends the Variant attribute after the inner attributes.
        /// </summary>
        [Serializable]
        internal sealed class VariantAttributeFragment
        {
            public AttrRenderFragment render;
            public Variant Variant;

            public VariantAttributeFragment(AttrRenderFragment render, Variant variant)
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
        /// Last link of the chain; its return value is the first index after all six attributes.
        /// </summary>
        [Serializable]
        internal sealed class ClearableAttributeFragment
        {
            public AttrRenderFragment render;

            public ClearableAttributeFragment(AttrRenderFragment render)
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
        /// Writes Value directly at the given index; unlike ValueAttributeFragment it wraps no
        /// inner fragment, so it is not a chain link.
        /// </summary>
        [Serializable]
        internal sealed class PlainValueFragment
        {
            public FSharpOption<int> Value;

            public PlainValueFragment(FSharpOption<int> value)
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
        /// Writes text content at the given index and uses one sequence number.
        /// </summary>
        [Serializable]
        internal sealed class ContentFragment
        {
            public string Text;

            public ContentFragment(string text)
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
        /// Has the Action&lt;RenderTreeBuilder&gt; shape of a Blazor RenderFragment: runs a
        /// NodeRenderFragment for a fixed component, starting at sequence 0 because each render
        /// fragment's content is numbered on its own.
        /// </summary>
        [Serializable]
        internal sealed class ComponentBodyRenderer
        {
            public IComponent comp;
            public NodeRenderFragment fragment;

            public ComponentBodyRenderer(IComponent comp, NodeRenderFragment fragment)
            {
                this.comp = comp;
                this.fragment = fragment;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        [Serializable]
        internal sealed partial class MachinesState
        {
            /// <summary>
            /// Carries the machine list and loading flag that MachineSelectorAdaptive uses to build
            /// the child fragment of the selector.
            /// </summary>
            public MachineList machines;
            public bool isLoadingMachines;

            public MachinesState(MachineList machines, bool isLoadingMachines)
            {
                this.machines = machines;
                this.isLoadingMachines = isLoadingMachines;
            }
        }

        /// <summary>
        /// Same behaviour as ComponentBodyRenderer, with the constructor arguments in the reverse
        /// order.
        /// </summary>
        [Serializable]
        internal sealed class NodeBodyRenderer
        {
            public NodeRenderFragment fragment;
            public IComponent comp;

            public NodeBodyRenderer(NodeRenderFragment fragment, IComponent comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        [Serializable]
        internal sealed partial class CombinedFragment
        {
            /// <summary>
            /// Pairs the finished attribute chain with the child fragment to form the fragment that
            /// MachineSelectorAdaptive returns.
            /// </summary>
            public AttrRenderFragment attributes;
            public NodeRenderFragment nodes;

            public CombinedFragment(AttrRenderFragment attributes, NodeRenderFragment nodes)
            {
                this.attributes = attributes;
                this.nodes = nodes;
            }
        }

        /// <summary>
        /// Last adaptive step: given the caller's binding, builds the selector's attributes and
        /// children from the translated label and the list and loading flag captured by
        /// LoadingMachinesAdaptive.
        /// </summary>
        [Serializable]
        internal sealed class MachineSelectorAdaptive : FSharpFunc<MachineBinding, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<Variant> variant;
            public FSharpOption<Margin> Margin;
            public Fun.Blazor.I18n.I18n i18n;
            public MachineList machines;
            public bool isLoadingMachines;

            internal MachineSelectorAdaptive(FSharpOption<Variant> variant, FSharpOption<Margin> a, Fun.Blazor.I18n.I18n i18n, MachineList machines, bool isLoadingMachines)
            {
                this.variant = variant;
                Margin = a;
                this.i18n = i18n;
                this.machines = machines;
                this.isLoadingMachines = isLoadingMachines;
            }

            /// <summary>
            /// Links are nested inside out, so they run in the order written: key and Margin,
            /// Label, Value, ValueChanged, Variant, Clearable. From start index i the attributes
            /// take i through i+5, and i+6 is returned.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(MachineBinding binding)
            {
                FSharpFunc<FSharpOption<int>, Unit> setMachine = binding.Item2;
                FSharpOption<int> selected = binding.Item1;
                // A margin of None falls back to Normal.
                MudBlazor.Margin margin = Operators.DefaultArg(Margin, MudBlazor.Margin.Normal);
                AttrRenderFragment withMargin = new AttrRenderFragment(new MarginAttributeFragment(machines, margin).Invoke);
                // The label is looked up by this translation key, so it follows the i18n value
                // from the store whenever the chain re-runs.
                string label = i18n.tran("WTT.frmRoleRights.lblMachines", Array.Empty<object>());
                AttrRenderFragment withLabel = new AttrRenderFragment(new LabelAttributeFragment(withMargin, label).Invoke);
                AttrRenderFragment withValue = new AttrRenderFragment(new ValueAttributeFragment(selected, withLabel).Invoke);
                AttrRenderFragment withValueChanged = new AttrRenderFragment(new ValueChangedAttributeFragment(setMachine, withValue).Invoke);
                // A variant of None falls back to Text.
                Variant selectVariant = Operators.DefaultArg(variant, Variant.Text);
                AttrRenderFragment withVariant = new AttrRenderFragment(new VariantAttributeFragment(withValueChanged, selectVariant).Invoke);
                AttrRenderFragment withClearable = new AttrRenderFragment(new ClearableAttributeFragment(withVariant).Invoke);
                // The child fragment captures the same list and loading flag as the key set by the
                // Margin link.
                NodeRenderFragment children = new NodeRenderFragment(new MachinesState(machines, isLoadingMachines).Invoke);
                // The value never changes on its own; updates come from the enclosing binds, which
                // call this again when the binding, the list state or i18n changes.
                return AValModule.constant(new NodeRenderFragment(new CombinedFragment(withClearable, children).Invoke));
            }
        }

        /// <summary>
        /// Middle adaptive step: receives the list and loading flag, then binds the caller's
        /// machine binding through a new MachineSelectorAdaptive built with them.
        /// </summary>
        [Serializable]
        internal sealed class LoadingMachinesAdaptive : FSharpFunc<Tuple<MachineList, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<MachineBinding> machine;
            public FSharpOption<Variant> variant;
            public FSharpOption<Margin> Margin;
            public Fun.Blazor.I18n.I18n i18n;

            internal LoadingMachinesAdaptive(IAdaptiveValue<MachineBinding> machine, FSharpOption<Variant> variant, FSharpOption<Margin> a, Fun.Blazor.I18n.I18n i18n)
            {
                this.machine = machine;
                this.variant = variant;
                Margin = a;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<MachineList, bool> state)
            {
                MachineList machines = state.Item1;
                bool isLoadingMachines = state.Item2;
                // Since the binding is bound innermost, a change of only the selected id re-runs
                // MachineSelectorAdaptive without re-mapping the loading state.
                return AValModule.bind<MachineBinding, NodeRenderFragment>(new MachineSelectorAdaptive(variant, Margin, i18n, machines, isLoadingMachines), machine);
            }
        }

        /// <summary>
        /// Reduces a loading state to a (list, loading flag) pair, using defaultValue when the
        /// state carries no list.
        /// </summary>
        [Serializable]
        internal sealed class LoadingStateToMachines : FSharpFunc<LoadingState<MachineList>, Tuple<MachineList, bool>>
        {
            public MachineList defaultValue;

            internal LoadingStateToMachines(MachineList defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            public override Tuple<MachineList, bool> Invoke(LoadingState<MachineList> x)
            {
                // Loaded gives (list, false); Reloading keeps its old list visible and gives
                // (list, true).
                if (x is LoadingState<MachineList>.Loaded loaded)
                {
                    return new Tuple<MachineList, bool>(loaded.Item, false);
                }
                if (x is LoadingState<MachineList>.Reloading reloading)
                {
                    return new Tuple<MachineList, bool>(reloading.Item, true);
                }
                // Loading without data gives (defaultValue, true); I18nAdaptiveBinder passes the
                // empty list, so no machines are offered while the flag is set.
                if (x.IsLoading)
                {
                    return new Tuple<MachineList, bool>(defaultValue, true);
                }
                // Any other state gives the default list with the flag off.
                return new Tuple<MachineList, bool>(defaultValue, false);
            }
        }

        /// <summary>
        /// Second adaptive step: with the current i18n, reads the NC machine loading state through
        /// the component hook, maps it to a list and flag, and binds that pair to
        /// LoadingMachinesAdaptive.
        /// </summary>
        [Serializable]
        internal sealed class I18nAdaptiveBinder : FSharpFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<MachineBinding> machine;
            public FSharpOption<Variant> variant;
            public FSharpOption<Margin> Margin;
            public IComponentHook hook;

            internal I18nAdaptiveBinder(IAdaptiveValue<MachineBinding> machine, FSharpOption<Variant> variant, FSharpOption<Margin> a, IComponentHook hook)
            {
                this.machine = machine;
                this.variant = variant;
                Margin = a;
                this.hook = hook;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n)
            {
                LoadingMachinesAdaptive render = new LoadingMachinesAdaptive(machine, variant, Margin, i18n);
                // The hook comes from RenderAsyncFunc, so the loading state belongs to the DI
                // component that hosts the selector.
                ChangeableValue<LoadingState<MachineList>> machinesState = Hooks_AppBasic.NCMachinesHook(hook, null);
                MachineList empty = MachineList.Empty;
                // Mapping first keeps the later steps free of LoadingState cases; they only see a
                // list and a flag.
                IAdaptiveValue<Tuple<MachineList, bool>> loaded = AValModule.map<LoadingState<MachineList>, Tuple<MachineList, bool>>(new LoadingStateToMachines(empty), machinesState);
                return AValModule.bind<Tuple<MachineList, bool>, NodeRenderFragment>(render, loaded);
            }
        }

        /// <summary>
        /// Render function handed to the DI component: receives the hook and share store and starts
        /// the adaptive chain.
        /// </summary>
        [Serializable]
        internal sealed class RenderAsyncFunc : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            public IAdaptiveValue<MachineBinding> machine;
            public FSharpOption<Variant> variant;
            public FSharpOption<Margin> Margin;

            internal RenderAsyncFunc(IAdaptiveValue<MachineBinding> machine, FSharpOption<Variant> variant, FSharpOption<Margin> a)
            {
                this.machine = machine;
                this.variant = variant;
                Margin = a;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
            {
                IComponentHook hook = x.Item1;
                IShareStore store = x.Item2;
                // i18n is read from the share store as an adaptive value, so a language change
                // re-runs every step after this one.
                IAdaptiveValue<Fun.Blazor.I18n.I18n> i18n = ShareStore.GetI18n(store);
                // The fragment is built synchronously; Task.FromResult only fits the asynchronous
                // RenderFn signature.
                return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind<Fun.Blazor.I18n.I18n, NodeRenderFragment>(new I18nAdaptiveBinder(machine, variant, Margin, hook), i18n)));
            }
        }

        /// <summary>
        /// Emits the DI component at the parent's index and places RenderFn and IsStatic after it;
        /// from index 0 it uses 0, 1 and 2 and returns 3.
        /// </summary>
        [Serializable]
        internal sealed class DiComponentFragment
        {
            public IAdaptiveValue<MachineBinding> machine;
            public FSharpOption<Variant> variant;
            public FSharpOption<Margin> Margin;

            public DiComponentFragment(IAdaptiveValue<MachineBinding> machine, FSharpOption<Variant> variant, FSharpOption<Margin> a)
            {
                this.machine = machine;
                this.variant = variant;
                Margin = a;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The key must follow OpenComponent, since SetKey applies to the frame that is
                // currently open.
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                // The key stays the same on every render, so Blazor reuses the previous
                // DIComponent instance and keeps its state.
                string key = "DIComponent-NCMachine.Selector";
                AttrRenderFragment keyed = new AttrRenderFragment(new KeyedRenderer(key).Invoke);
                // KeyedRenderer returns index + 1 unchanged, so RenderFn takes that sequence
                // number.
                int next = keyed.Invoke(comp, builder, index + 1);
                // RenderAsyncFunc captures the binding and both options, so the DI component can
                // build the selector once it supplies its hook and store.
                builder.AddAttribute(next, "RenderFn", (object)new RenderAsyncFunc(machine, variant, Margin));
                next++;
                builder.AddAttribute(next, "IsStatic", (object)false);
                next++;
                builder.CloseComponent();
                // The returned index is the first free number after IsStatic, for whatever the
                // parent renders next.
                return next;
            }
        }
    }
}
