/*
 * Builds Blazor render-tree pieces with MudBlazor for an edit form: a sequence of grid items, an
 * int select whose options come from (int, string) pairs, and a checkbox with a translated label,
 * each field bound to a value and a change callback. Every class keeps its inputs in fields and
 * exposes an Invoke that writes attributes or a component starting at a given sequence number and
 * returns the next unused one. Callers thread that returned number into the next fragment, so
 * fragments compose without overlapping sequence numbers. ChildContent bodies are separate
 * RenderFragments, and their numbering restarts at 0. The two factory classes are F# functions
 * that turn a (value, callback) pair into a constant adaptive fragment.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Tool;

namespace RenderFragments;

internal static partial class ComponentFragments
{
    /// <summary>
    /// Renders render1 followed by four MudItem cells, each holding one form state fragment built
    /// from partForm, isEditable and Translator; every cell receives the same mudItem6_4_3
    /// attributes.
    /// </summary>
    internal sealed class PartFormItem
    {
        public AdaptiveForm<PartCuo, string> partForm;
        public bool isEditable;
        public I18n Translator;
        public AttrRenderFragment mudItem6_4_3;
        public NodeRenderFragment render1;

        public PartFormItem(AdaptiveForm<PartCuo, string> partForm, bool isEditable, I18n translator, AttrRenderFragment mudItem6_4_3, NodeRenderFragment render1)
        {
            this.partForm = partForm;
            this.isEditable = isEditable;
            this.Translator = translator;
            this.mudItem6_4_3 = mudItem6_4_3;
            this.render1 = render1;
        }

        /// <summary>
        /// Sequence numbers run on from each step: whatever render1 returns is where the second
        /// cell starts, and so on. The fifth cell is written inline: the MudItem opens at next, its
        /// attributes start at next + 1, ChildContent takes the number they return, and the method
        /// returns one past that.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render1.Invoke(comp, builder, index);

            var secondContent = new NodeRenderFragment(new PartFormStateTwo(partForm, isEditable, Translator).Invoke);
            var secondItem = new NodeRenderFragment(new MudItemFragmentTwo(mudItem6_4_3, secondContent).Invoke);
            next = secondItem.Invoke(comp, builder, next);

            var thirdContent = new NodeRenderFragment(new PartFormStateThree(partForm, isEditable, Translator).Invoke);
            var thirdItem = new NodeRenderFragment(new MudItemFragmentThree(mudItem6_4_3, thirdContent).Invoke);
            next = thirdItem.Invoke(comp, builder, next);

            var fourthContent = new NodeRenderFragment(new PartFormStateFour(partForm, isEditable, Translator).Invoke);
            var fourthItem = new NodeRenderFragment(new MudItemFragmentFour(mudItem6_4_3, fourthContent).Invoke);
            next = fourthItem.Invoke(comp, builder, next);

            var fifthContent = new NodeRenderFragment(new PartFormStateFive(partForm, isEditable, Translator).Invoke);
            builder.OpenComponent<MudItem>(next);
            int last = mudItem6_4_3.Invoke(comp, builder, next + 1);
            builder.AddAttribute(last, "ChildContent", new RenderFragment(new ContentInvokerFive(comp, fifthContent).Invoke));
            builder.CloseComponent();
            return last + 1;
        }
    }

    internal sealed class GridChildContent
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public GridChildContent(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// The nested fragment has its own sequence space, so numbering restarts at 0 here.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class GridRenderer
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public GridRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// Opens a MudGrid at index, writes its attributes from index + 1, and puts content in
        /// ChildContent at the next number. Example: index 4 with two attributes uses 5 and 6,
        /// ChildContent takes 7, and the method returns 8.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudGrid>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new GridChildContent(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class ReadOnlyVariantAttributes
    {
        public bool IsReadOnly;

        public ReadOnlyVariantAttributes(bool isReadOnly)
        {
            this.IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Uses exactly three slots (dense margin, outlined variant, the read-only flag), so the
        /// return value is always index + 3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Margin", (object)Margin.Dense);
            builder.AddAttribute(index + 1, "Variant", (object)Variant.Outlined);
            builder.AddAttribute(index + 2, "ReadOnly", IsReadOnly);
            return index + 3;
        }
    }

    /// <summary>
    /// Adapts an F# int-to-unit function into an Action&lt;int&gt; so it can back a Blazor
    /// EventCallback.
    /// </summary>
    internal sealed class IntCallbackDispatcher
    {
        public FSharpFunc<int, Unit> Callback;

        public IntCallbackDispatcher(FSharpFunc<int, Unit> callback)
        {
            this.Callback = callback;
        }

        internal void Invoke(int value)
        {
            Callback.Invoke(value);
        }
    }

    internal sealed class IntValueBinding
    {
        public int value;
        public FSharpFunc<int, Unit> OnValueChanged;

        public IntValueBinding(int value, FSharpFunc<int, Unit> onValueChanged)
        {
            this.value = value;
            this.OnValueChanged = onValueChanged;
        }

        /// <summary>
        /// Writes Value and ValueChanged for two-way binding. The callback is created with comp as
        /// its receiver, so the change event is delivered through that component.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", (object)value);
            builder.AddAttribute<int>(index + 1, "ValueChanged", EventCallback.Factory.Create<int>(comp, new Action<int>(new IntCallbackDispatcher(OnValueChanged).Invoke)));
            return index + 2;
        }
    }

    internal sealed class ValueAttributeSequence
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public ValueAttributeSequence(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        /// <summary>
        /// Runs render first, then starts render2 at the number render returned. Example: a
        /// three-slot fragment at 5 returns 8, and a two-slot one then fills 8 and 9 and returns
        /// 10.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    internal sealed class NumberValueAttribute
    {
        public int Number;

        public NumberValueAttribute(int number)
        {
            this.Number = number;
        }

        /// <summary>
        /// Uses a single slot, so it returns index + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", (object)Number);
            return index + 1;
        }
    }

    internal sealed class TextContent
    {
        public string str;

        public TextContent(string str)
        {
            this.str = str;
        }

        /// <summary>
        /// Adds str as a text node at one slot.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, str);
            return index + 1;
        }
    }

    internal sealed class PlainContent
    {
        public IComponent comp;
        public NodeRenderFragment content;

        public PlainContent(IComponent comp, NodeRenderFragment content)
        {
            this.comp = comp;
            this.content = content;
        }

        /// <summary>
        /// Same pattern as the grid body: the inner content starts at sequence 0 inside its own
        /// fragment.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class WearPartItems
    {
        /// <summary>
        /// Option data for the select: each tuple pairs an int value with a string.
        /// </summary>
        public IEnumerable<Tuple<int, string>> items;

        public WearPartItems(IEnumerable<Tuple<int, string>> items)
        {
            this.items = items;
        }
    }

    internal sealed class SelectChildContent
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public SelectChildContent(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class SelectRenderer
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public SelectRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// Same open, attributes, ChildContent, close pattern as the grid, but for a MudSelect
        /// typed to int, so bound values and callbacks are int.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelect<int>>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new SelectChildContent(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Takes a tuple of the current value and its setter and returns a fragment for a
    /// read-only-aware int select listing wearparts.
    /// </summary>
    internal sealed class PartFieldFactory : FSharpFunc<Tuple<int, FSharpFunc<int, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isEditable;
        public FSharpList<Tuple<int, string>> wearparts;

        internal PartFieldFactory(bool isEditable, FSharpList<Tuple<int, string>> wearparts)
        {
            this.isEditable = isEditable;
            this.wearparts = wearparts;
        }

        /// <summary>
        /// Attribute order is margin, variant, read-only, then Value and ValueChanged. Read-only is
        /// the inverse of isEditable. The result is wrapped as a constant adaptive value, so it
        /// never changes after creation; a new binding requires a new call.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int, FSharpFunc<int, Unit>> binding)
        {
            var readOnlyAttrs = new AttrRenderFragment(new ReadOnlyVariantAttributes(!isEditable).Invoke);
            var valueAttrs = new AttrRenderFragment(new IntValueBinding(binding.Item1, binding.Item2).Invoke);
            var attrs = new AttrRenderFragment(new ValueAttributeSequence(readOnlyAttrs, valueAttrs).Invoke);
            var items = new NodeRenderFragment(new WearPartItems(wearparts).Invoke);
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SelectRenderer(attrs, items).Invoke));
        }
    }

    internal static class WidthStyleBuilder
    {
        /// <summary>
        /// Appends to the given builder and returns it for chaining. Starting from an empty
        /// builder, the result is "width: 250px; ".
        /// </summary>
        internal static StringBuilder Invoke(StringBuilder x)
        {
            return x.Append("width").Append(": ").Append(250).Append("px; ");
        }
    }

    internal sealed class LabelAttribute
    {
        public string LabelText;

        public LabelAttribute(string labelText)
        {
            this.LabelText = labelText;
        }

        /// <summary>
        /// Writes the text as the component's Label parameter in one slot.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", (object)LabelText);
            return index + 1;
        }
    }

    /// <summary>
    /// The bool counterpart of IntCallbackDispatcher, turning an F# function into an
    /// Action&lt;bool&gt;.
    /// </summary>
    internal sealed class BoolCallbackDispatcher
    {
        public FSharpFunc<bool, Unit> Callback;

        public BoolCallbackDispatcher(FSharpFunc<bool, Unit> callback)
        {
            this.Callback = callback;
        }

        internal void Invoke(bool value)
        {
            Callback.Invoke(value);
        }
    }

    internal sealed class BoolCheckedBinding
    {
        public bool value;
        public FSharpFunc<bool, Unit> OnCheckedChanged;

        public BoolCheckedBinding(bool value, FSharpFunc<bool, Unit> onCheckedChanged)
        {
            this.value = value;
            this.OnCheckedChanged = onCheckedChanged;
        }

        /// <summary>
        /// Despite the field name, this writes the Value and ValueChanged parameters rather than
        /// Checked. comp is the callback's receiver, and two slots are used.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", (object)value);
            builder.AddAttribute<bool>(index + 1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new BoolCallbackDispatcher(OnCheckedChanged).Invoke)));
            return index + 2;
        }
    }

    internal sealed class LabelledCheckedAttributes
    {
        public AttrRenderFragment render;
        public AttrRenderFragment render2;

        public LabelledCheckedAttributes(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        /// <summary>
        /// Chains two attribute fragments in order, exactly like ValueAttributeSequence: render2
        /// starts where render ends.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    internal sealed class ColorAttribute
    {
        public AttrRenderFragment render;

        public ColorAttribute(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Writes the wrapped attributes first, then Color.Primary at the returned number, adding
        /// one slot.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Color", (object)Color.Primary);
            return next + 1;
        }
    }

    internal sealed class CheckBoxField
    {
        public bool isEditable;
        public I18n Translator;
        public Tuple<bool, FSharpFunc<bool, Unit>> binding;

        public CheckBoxField(bool isEditable, I18n translator, Tuple<bool, FSharpFunc<bool, Unit>> binding)
        {
            this.isEditable = isEditable;
            this.Translator = translator;
            this.binding = binding;
        }

        /// <summary>
        /// The label text is looked up through Translator each time this renders. Attributes come
        /// out as Label, Value, ValueChanged, Color, then ReadOnly. Example: index 10 opens the
        /// checkbox at 10, fills 11 through 15, and returns 16.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudCheckBox<bool>>(index);
            string label = Translator.tran("WT.Part.lblUActiv", Array.Empty<object>());
            var labelAttr = new AttrRenderFragment(new LabelAttribute(label).Invoke);
            var checkedAttr = new AttrRenderFragment(new BoolCheckedBinding(binding.Item1, binding.Item2).Invoke);
            var labelled = new AttrRenderFragment(new LabelledCheckedAttributes(labelAttr, checkedAttr).Invoke);
            var attrs = new AttrRenderFragment(new ColorAttribute(labelled).Invoke);
            bool readOnly = !isEditable;
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ReadOnly", readOnly);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class CheckBoxFieldFactory : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public bool isEditable;
        public I18n Translator;

        internal CheckBoxFieldFactory(bool isEditable, I18n translator)
        {
            this.isEditable = isEditable;
            this.Translator = translator;
        }

        /// <summary>
        /// Each call builds a fresh CheckBoxField around the given binding and wraps it as a
        /// constant adaptive value.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> binding)
        {
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new CheckBoxField(isEditable, Translator, binding).Invoke));
        }
    }

    internal sealed class TitleAttribute
    {
        public string LabelText;

        public TitleAttribute(string labelText)
        {
            this.LabelText = labelText;
        }

        /// <summary>
        /// Although the class name differs, it writes the Label parameter, identical in effect to
        /// LabelAttribute, and uses one slot.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", (object)LabelText);
            return index + 1;
        }
    }
}
