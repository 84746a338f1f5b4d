/*
 * Builds a dialog fragment in which the user picks one NC machine from a loaded list and confirms
 * it, using Fun.Blazor render-tree primitives and MudBlazor parameters. create wraps a DIComponent
 * whose render function receives the component hook and share store, allocates a selected-machine
 * cell starting at None, and rebuilds the content whenever the shared i18n value changes. Small
 * closure classes each capture what one render step needs and expose an Invoke that writes at a
 * given sequence index and returns the next free index, so callers chain them in order. Selection
 * changes run inside an adaptive transaction so that values derived from the selection are
 * re-evaluated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Fun.OData.Query;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using LanriNor.Share.Machine;
using MudBlazor;
using Fun.Css;
using Microsoft.FSharp.Reflection;

namespace LanriNor.Client.CNC.NCMachine;

public static partial class NCMachineDialog
{
    /// <summary>
    /// Entry point: returns a node fragment that, when rendered, opens the keyed DI component.
    /// onClose is called by the close button, and onSelect receives the chosen machine when the
    /// select button is clicked with a selection present.
    /// </summary>
    public static NodeRenderFragment create(FSharpFunc<Unit, Unit> onClose, FSharpFunc<NCMachineBrief, Unit> onSelect) =>
        new NodeRenderFragment(new DialogComponentBuilder(onClose, onSelect).Invoke);

    /// <summary>
    /// Attribute step that only assigns a Blazor key to the element or component currently open.
    /// </summary>
    internal sealed class KeyedFragment
    {
        public string Key;

        public KeyedFragment(string key)
        {
            Key = key;
        }

        /// <summary>
        /// SetKey does not use a sequence number, so the incoming index is returned unchanged for
        /// the next step.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// Attribute step setting the MudBlazor Typo parameter to subtitle1, using exactly one sequence
    /// number.
    /// </summary>
    internal static class TypoSevenAttribute
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", MudBlazor.Typo.subtitle1);
            return index + 1;
        }
    }

    /// <summary>
    /// Node step that writes a fixed text as content at the given index.
    /// </summary>
    internal sealed class TextContentRenderer
    {
        public string Text;

        public TextContentRenderer(string text)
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
    /// Adapts a node fragment to the Action&lt;RenderTreeBuilder&gt; shape Blazor uses for child
    /// content, keeping the component that event callbacks inside it will target.
    /// </summary>
    internal sealed class ComponentFragmentInvoker
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public ComponentFragmentInvoker(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The nested fragment gets its own builder pass, so its numbering starts again at 0.
            node.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Pairs an attribute fragment with a child node fragment so both can be captured together.
    /// </summary>
    internal sealed class AttrAndNodeFragments
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public AttrAndNodeFragments(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    /// <summary>
    /// Like ComponentFragmentInvoker, but the owning component is optional.
    /// </summary>
    internal sealed class OptionalComponentRenderer
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public OptionalComponentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg yields the wrapped component for Some and null for None, so the fragment
            // is still rendered when there is no owner.
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class FragmentHolder
    {
        public NodeRenderFragment fragment;

        public FragmentHolder(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Click handler bound to one machine of the list.
    /// </summary>
    internal sealed class SelectMachineClick
    {
        public FSharpFunc<FSharpOption<NCMachineBrief>, Unit> selectMachine;
        public NCMachineBrief item;

        public SelectMachineClick(FSharpFunc<FSharpOption<NCMachineBrief>, Unit> selectMachine, NCMachineBrief item)
        {
            this.selectMachine = selectMachine;
            this.item = item;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // Always wraps the item in Some, so clicking a list entry sets the selection and never
            // clears it.
            selectMachine.Invoke(FSharpOption<NCMachineBrief>.Some(item));
        }
    }

    /// <summary>
    /// Attribute step for one machine entry: fixed minimum width, a click that selects that
    /// machine, and a CSS class supplied by the caller.
    /// </summary>
    internal sealed class MachineItemAttributes
    {
        public FSharpFunc<FSharpOption<NCMachineBrief>, Unit> selectMachine;
        public NCMachineBrief item;
        public string className;

        public MachineItemAttributes(FSharpFunc<FSharpOption<NCMachineBrief>, Unit> selectMachine, NCMachineBrief item, string className)
        {
            this.selectMachine = selectMachine;
            this.item = item;
            this.className = className;
        }

        /// <summary>
        /// Writes three attributes and returns index + 3; for index 4 that is style at 4, onclick
        /// at 5, class at 6, and 7 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The pooled StringBuilder is handed back in the finally block even if AddAttribute
            // throws; the built style string is "min-width: 300px; ".
            StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                builder.AddAttribute(index, "style", sb.Append("min-width").Append(": ").Append(300).Append("px; ").ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
            }
            int next = index + 1;
            // The lowercase "onclick" names a DOM event; the callback is created with comp as
            // receiver, so the event is dispatched through that component.
            builder.AddAttribute(next, "onclick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectMachineClick(selectMachine, item).Invoke)));
            next = next + 1;
            builder.AddAttribute(next, "class", className);
            return next + 1;
        }
    }

    /// <summary>
    /// Decorator that runs an inner attribute step and then adds the Elevation parameter after it.
    /// </summary>
    internal sealed class ElevationAttribute
    {
        public AttrRenderFragment render;
        public int Elevation;

        public ElevationAttribute(AttrRenderFragment render, int elevation)
        {
            this.render = render;
            Elevation = elevation;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Inner attributes are written first, and Elevation takes the index the inner step
            // returned, keeping sequence numbers strictly increasing.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Elevation", Elevation);
            return next + 1;
        }
    }

    /// <summary>
    /// Decorator that adds the Outlined parameter after the attributes of the wrapped step.
    /// </summary>
    internal sealed class OutlinedAttribute
    {
        public AttrRenderFragment render;
        public bool Outlined;

        public OutlinedAttribute(AttrRenderFragment render, bool outlined)
        {
            this.render = render;
            Outlined = outlined;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Same ordering as ElevationAttribute: inner step first, then one more number for
            // Outlined.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Outlined", Outlined);
            return next + 1;
        }
    }

    /// <summary>
    /// Attribute step setting Typo to subtitle2.
    /// </summary>
    internal static class TypoEightAttribute
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", MudBlazor.Typo.subtitle2);
            return index + 1;
        }
    }

    /// <summary>
    /// Node step writing a fixed text; same behaviour as TextContentRenderer.
    /// </summary>
    internal sealed class TextNodeRenderer
    {
        public string Text;

        public TextNodeRenderer(string text)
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
    /// Adapter from node fragment to child-content delegate with a fixed owning component.
    /// </summary>
    internal sealed class ComponentFragmentRunner
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public ComponentFragmentRunner(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Holds an attribute fragment together with its child node fragment.
    /// </summary>
    internal sealed class AttrAndNodeSequence
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public AttrAndNodeSequence(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    /// <summary>
    /// Attribute step setting Typo to body2.
    /// </summary>
    internal static class TypoTenAttribute
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", MudBlazor.Typo.body2);
            return index + 1;
        }
    }

    /// <summary>
    /// Node step writing a fixed text at one sequence number.
    /// </summary>
    internal sealed class TextNodeWriter
    {
        public string Text;

        public TextNodeWriter(string text)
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
    /// Child-content adapter; takes the component first and the fragment second, but renders the
    /// same way as the other adapters.
    /// </summary>
    internal sealed class ComponentFragmentCaller
    {
        public IComponent comp;
        public NodeRenderFragment node;

        public ComponentFragmentCaller(IComponent comp, NodeRenderFragment node)
        {
            this.comp = comp;
            this.node = node;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Nested numbering again starts at 0.
            node.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Captures one machine together with the component that renders it.
    /// </summary>
    internal sealed class MachineComponentPair
    {
        public NCMachineBrief item;
        public IComponent comp;

        public MachineComponentPair(NCMachineBrief item, IComponent comp)
        {
            this.item = item;
            this.comp = comp;
        }
    }

    /// <summary>
    /// Captures a single machine for a later render step.
    /// </summary>
    internal sealed class MachineHolder
    {
        public NCMachineBrief item;

        public MachineHolder(NCMachineBrief item)
        {
            this.item = item;
        }
    }

    /// <summary>
    /// Child-content adapter from a node fragment with a fixed owner.
    /// </summary>
    internal sealed class ComponentFragmentExecutor
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public ComponentFragmentExecutor(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Holds an attribute fragment and a child node fragment together.
    /// </summary>
    internal sealed class AttrAndNodeBundle
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public AttrAndNodeBundle(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    /// <summary>
    /// Holds a sequence of node fragments for a step that renders several children.
    /// </summary>
    internal sealed class NodeListHolder
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    /// <summary>
    /// Node step that writes nothing; returning the index unchanged lets it sit in a chain without
    /// using a sequence number.
    /// </summary>
    internal static class NoOpRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal sealed partial class MachinesLoadingMapper : FSharpFunc<Tuple<FSharpOption<NCMachineBrief>, FSharpFunc<FSharpOption<NCMachineBrief>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Loading state of the machine list captured when SelectionBinder runs; each later
        /// selection change is rendered against this same state.
        /// </summary>
        public LoadingState<FSharpList<NCMachineBrief>> machines;

        internal MachinesLoadingMapper(LoadingState<FSharpList<NCMachineBrief>> machines)
        {
            this.machines = machines;
        }
    }

    /// <summary>
    /// Thunk run inside a transaction that stores a new selection into the changeable cell.
    /// </summary>
    internal sealed class SelectionSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<NCMachineBrief>> selectedMachine;
        public FSharpOption<NCMachineBrief> Value;

        internal SelectionSetter(ChangeableValue<FSharpOption<NCMachineBrief>> selectedMachine, FSharpOption<NCMachineBrief> value)
        {
            this.selectedMachine = selectedMachine;
            Value = value;
        }

        public override Unit Invoke(Unit unitVar)
        {
            selectedMachine.Value = Value;
            // F# unit is represented as null in compiled code, so this is the normal return value.
            return null;
        }
    }

    /// <summary>
    /// Selection setter handed to render code: wraps every assignment in an adaptive transaction.
    /// </summary>
    internal sealed class TransactSelection : FSharpFunc<FSharpOption<NCMachineBrief>, Unit>
    {
        public ChangeableValue<FSharpOption<NCMachineBrief>> selectedMachine;

        internal TransactSelection(ChangeableValue<FSharpOption<NCMachineBrief>> selectedMachine)
        {
            this.selectedMachine = selectedMachine;
        }

        public override Unit Invoke(FSharpOption<NCMachineBrief> value)
        {
            // Changing the cell inside transact lets the adaptive system mark values depending on
            // it as out of date when the transaction ends.
            return TransactionModule.transact<Unit>(new SelectionSetter(selectedMachine, value));
        }
    }

    /// <summary>
    /// Pairs the current selection with the one shared setter, so downstream code gets both the
    /// value and the way to change it.
    /// </summary>
    internal sealed class SelectionWithSetter : FSharpFunc<FSharpOption<NCMachineBrief>, Tuple<FSharpOption<NCMachineBrief>, FSharpFunc<FSharpOption<NCMachineBrief>, Unit>>>
    {
        public FSharpFunc<FSharpOption<NCMachineBrief>, Unit> setValue;

        internal SelectionWithSetter(FSharpFunc<FSharpOption<NCMachineBrief>, Unit> setValue)
        {
            this.setValue = setValue;
        }

        public override Tuple<FSharpOption<NCMachineBrief>, FSharpFunc<FSharpOption<NCMachineBrief>, Unit>> Invoke(FSharpOption<NCMachineBrief> value)
        {
            return new Tuple<FSharpOption<NCMachineBrief>, FSharpFunc<FSharpOption<NCMachineBrief>, Unit>>(value, setValue);
        }
    }

    /// <summary>
    /// Turns a machine list loading state into an adaptive fragment that follows the selected
    /// machine.
    /// </summary>
    internal sealed class SelectionBinder : FSharpFunc<LoadingState<FSharpList<NCMachineBrief>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public ChangeableValue<FSharpOption<NCMachineBrief>> selectedMachine;

        internal SelectionBinder(ChangeableValue<FSharpOption<NCMachineBrief>> selectedMachine)
        {
            this.selectedMachine = selectedMachine;
        }

        /// <summary>
        /// Derivation path: selectedMachine is mapped to (value, setter), then bound to the mapper.
        /// When the selection changes from None to Some m, the map yields (Some m, setter) and the
        /// mapper builds a fresh adaptive fragment for it, while machines stays fixed for this
        /// call.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<NCMachineBrief>> machines)
        {
            FSharpFunc<Tuple<FSharpOption<NCMachineBrief>, FSharpFunc<FSharpOption<NCMachineBrief>, Unit>>, IAdaptiveValue<NodeRenderFragment>> mapper = new MachinesLoadingMapper(machines);
            // One setter instance is created per call and reused for every tuple the map produces.
            FSharpFunc<FSharpOption<NCMachineBrief>, Unit> setValue = new TransactSelection(selectedMachine);
            FSharpFunc<FSharpOption<NCMachineBrief>, Tuple<FSharpOption<NCMachineBrief>, FSharpFunc<FSharpOption<NCMachineBrief>, Unit>>> withSetter = new SelectionWithSetter(setValue);
            IAdaptiveValue<FSharpOption<NCMachineBrief>> selection = selectedMachine;
            return AValModule.bind(mapper, AValModule.map(withSetter, selection));
        }
    }

    /// <summary>
    /// Child-content adapter for an optional owning component; None becomes a null owner.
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
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Holds an attribute fragment with the node fragment it belongs to.
    /// </summary>
    internal sealed class AttrFragmentHolder
    {
        public AttrRenderFragment render;
        public NodeRenderFragment fragment;

        public AttrFragmentHolder(AttrRenderFragment render, NodeRenderFragment fragment)
        {
            this.render = render;
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Click handler that forwards to the caller's onClose.
    /// </summary>
    internal sealed class CloseClickHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // null is passed as the F# unit argument.
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Attribute step wiring the close callback to a component's OnClick parameter.
    /// </summary>
    internal sealed class CloseClickAttribute
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseClickAttribute(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Capitalised "OnClick" is matched by name to a component parameter, unlike the
            // lowercase DOM "onclick" used for list entries; one sequence number is used.
            builder.AddAttribute(index, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
            return index + 1;
        }
    }

    /// <summary>
    /// Node step writing a fixed text.
    /// </summary>
    internal sealed class TextNodeEmitter
    {
        public string Text;

        public TextNodeEmitter(string text)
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
    /// Child-content adapter from a node fragment with a fixed owner.
    /// </summary>
    internal sealed class ComponentFragmentWrapper
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public ComponentFragmentWrapper(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Holds attribute and child node fragments for one element.
    /// </summary>
    internal sealed class AttrAndNodeGroup
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public AttrAndNodeGroup(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    /// <summary>
    /// Click handler for the select button; it carries the selection as it was when the button was
    /// built.
    /// </summary>
    internal sealed class SelectClickHandler
    {
        public FSharpFunc<NCMachineBrief, Unit> onSelect;
        public FSharpOption<NCMachineBrief> selectedMachine;

        public SelectClickHandler(FSharpFunc<NCMachineBrief, Unit> onSelect, FSharpOption<NCMachineBrief> selectedMachine)
        {
            this.onSelect = onSelect;
            this.selectedMachine = selectedMachine;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // A compiled F# None is null, so a click with nothing selected returns without calling
            // onSelect.
            if (selectedMachine == null)
            {
                return;
            }
            onSelect.Invoke(selectedMachine.Value);
        }
    }

    /// <summary>
    /// Attribute step for the select button: primary colour, click handler and disabled flag.
    /// </summary>
    internal sealed class SelectButtonAttributes
    {
        public FSharpFunc<NCMachineBrief, Unit> onSelect;
        public FSharpOption<NCMachineBrief> selectedMachine;
        public bool IsDisabled;

        public SelectButtonAttributes(FSharpFunc<NCMachineBrief, Unit> onSelect, FSharpOption<NCMachineBrief> selectedMachine, bool isDisabled)
        {
            this.onSelect = onSelect;
            this.selectedMachine = selectedMachine;
            IsDisabled = isDisabled;
        }

        /// <summary>
        /// Writes three parameters and returns index + 3; from index 0, Color is 0, OnClick 1,
        /// Disabled 2, and 3 is returned for the Variant decorator.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Color", MudBlazor.Color.Primary);
            int next = index + 1;
            // The handler captures the same selection snapshot that determined IsDisabled, so the
            // enabled state and the action agree.
            builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectClickHandler(onSelect, selectedMachine).Invoke)));
            next = next + 1;
            builder.AddAttribute(next, "Disabled", IsDisabled);
            return next + 1;
        }
    }

    /// <summary>
    /// Decorator that adds Variant = Filled after the wrapped attributes.
    /// </summary>
    internal sealed class VariantAttribute
    {
        public AttrRenderFragment render;

        public VariantAttribute(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Inner attributes come first, and Variant takes the next free index.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Variant", MudBlazor.Variant.Filled);
            return next + 1;
        }
    }

    /// <summary>
    /// Node step writing the translated button text.
    /// </summary>
    internal sealed class TextNodeAppender
    {
        public string Text;

        public TextNodeAppender(string text)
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
    /// Child-content adapter from a node fragment with a fixed owner.
    /// </summary>
    internal sealed class ComponentFragmentDispatcher
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public ComponentFragmentDispatcher(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class AttrAndNodeChain
    {
        /// <summary>
        /// Attributes and child text of the select button; Invoke is used as a node fragment.
        /// </summary>
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public AttrAndNodeChain(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    /// <summary>
    /// Builds the select button for a given selection value.
    /// </summary>
    internal sealed class SelectButtonFactory : FSharpFunc<FSharpOption<NCMachineBrief>, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpFunc<NCMachineBrief, Unit> onSelect;
        public Fun.Blazor.I18n.I18n i18n;

        internal SelectButtonFactory(FSharpFunc<NCMachineBrief, Unit> onSelect, Fun.Blazor.I18n.I18n i18n)
        {
            this.onSelect = onSelect;
            this.i18n = i18n;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<NCMachineBrief> selectedMachine)
        {
            // The button is disabled exactly when the selection is None, which compiled F#
            // represents as null.
            bool isDisabled = selectedMachine == null;
            AttrRenderFragment buttonAttrs = new AttrRenderFragment(new SelectButtonAttributes(onSelect, selectedMachine, isDisabled).Invoke);
            // SelectButtonAttributes is wrapped by VariantAttribute, so Color, OnClick and
            // Disabled are written before Variant.
            AttrRenderFragment attrs = new AttrRenderFragment(new VariantAttribute(buttonAttrs).Invoke);
            // The label comes from the i18n translation key "Common.BtnSelect".
            string text = i18n.tran("Common.BtnSelect");
            NodeRenderFragment textNode = new NodeRenderFragment(new TextNodeAppender(text).Invoke);
            // A constant adaptive value is enough because every input is already fixed for this
            // call; a different selection means a new call.
            return AValModule.constant(new NodeRenderFragment(new AttrAndNodeChain(attrs, textNode).Invoke));
        }
    }

    /// <summary>
    /// Holds a sequence of node fragments.
    /// </summary>
    internal sealed class FragmentListHolder
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentListHolder(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    /// <summary>
    /// Child-content adapter for an optional owning component; None becomes a null owner.
    /// </summary>
    internal sealed class OptionalComponentRunner
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public OptionalComponentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class DialogContentState
    {
        /// <summary>
        /// Everything the dialog body needs for one language: both callbacks, the component hook,
        /// the selection cell shared with its setters, and the current i18n.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<NCMachineBrief, Unit> onSelect;
        public IComponentHook hook;
        public ChangeableValue<FSharpOption<NCMachineBrief>> selectedMachine;
        public Fun.Blazor.I18n.I18n i18n;

        public DialogContentState(FSharpFunc<Unit, Unit> onClose, FSharpFunc<NCMachineBrief, Unit> onSelect, IComponentHook hook, ChangeableValue<FSharpOption<NCMachineBrief>> selectedMachine, Fun.Blazor.I18n.I18n i18n)
        {
            this.onClose = onClose;
            this.onSelect = onSelect;
            this.hook = hook;
            this.selectedMachine = selectedMachine;
            this.i18n = i18n;
        }
    }

    /// <summary>
    /// Produces the dialog body for one i18n value.
    /// </summary>
    internal sealed class DialogContentFactory : FSharpFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<NCMachineBrief, Unit> onSelect;
        public IComponentHook hook;
        public ChangeableValue<FSharpOption<NCMachineBrief>> selectedMachine;

        internal DialogContentFactory(FSharpFunc<Unit, Unit> onClose, FSharpFunc<NCMachineBrief, Unit> onSelect, IComponentHook hook, ChangeableValue<FSharpOption<NCMachineBrief>> selectedMachine)
        {
            this.onClose = onClose;
            this.onSelect = onSelect;
            this.hook = hook;
            this.selectedMachine = selectedMachine;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n)
        {
            // Constant per i18n value; the bind in DialogRenderTask calls this again when the
            // language value changes.
            return AValModule.constant(new NodeRenderFragment(new DialogContentState(onClose, onSelect, hook, selectedMachine, i18n).Invoke));
        }
    }

    /// <summary>
    /// Render function given to the DI component; it receives the injected hook and share store.
    /// </summary>
    internal sealed class DialogRenderTask : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<NCMachineBrief, Unit> onSelect;

        internal DialogRenderTask(FSharpFunc<Unit, Unit> onClose, FSharpFunc<NCMachineBrief, Unit> onSelect)
        {
            this.onClose = onClose;
            this.onSelect = onSelect;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> services)
        {
            IComponentHook hook = services.Item1;
            IShareStore store = services.Item2;
            // A new selection cell is created on each call, starting at None, so the select button
            // starts disabled.
            var selectedMachine = new ChangeableValue<FSharpOption<NCMachineBrief>>(FSharpOption<NCMachineBrief>.None);
            FSharpFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>> content = new DialogContentFactory(onClose, onSelect, hook, selectedMachine);
            // The share store supplies i18n as an adaptive value so the body can follow language
            // changes.
            IAdaptiveValue<Fun.Blazor.I18n.I18n> i18n = ShareStore.GetI18n(store);
            // All work is synchronous, so the adaptive fragment is returned as an already
            // completed task.
            return Task.FromResult(Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind(content, i18n)));
        }
    }

    /// <summary>
    /// Node step that renders the DI component hosting the dialog.
    /// </summary>
    internal sealed class DialogComponentBuilder
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<NCMachineBrief, Unit> onSelect;

        public DialogComponentBuilder(FSharpFunc<Unit, Unit> onClose, FSharpFunc<NCMachineBrief, Unit> onSelect)
        {
            this.onClose = onClose;
            this.onSelect = onSelect;
        }

        /// <summary>
        /// From index 0: the component opens at 0, the key uses no number, RenderFn is 1, IsStatic
        /// is 2, and 3 is returned after the component is closed.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // A fixed key lets Blazor keep the same component instance across renders of this
            // fragment, so its state survives a re-render of the dialog's parent.
            string key = "DIComponent-NCMachineDialog";
            AttrRenderFragment keyAttr = new AttrRenderFragment(new KeyedFragment(key).Invoke);
            // KeyedFragment returns the index it receives, so next is index + 1 here.
            int next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", new DialogRenderTask(onClose, onSelect));
            next = next + 1;
            // IsStatic is passed as false to the DI component.
            builder.AddAttribute(next, "IsStatic", false);
            next = next + 1;
            // Closing the component is needed before later steps can add siblings at the returned
            // index.
            builder.CloseComponent();
            return next;
        }
    }
}
