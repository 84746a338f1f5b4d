/*
 * Builds the MudBlazor pieces of the analysis settings panel that let the user pick a Y field for
 * each Y definition. Every render closure takes a component, a RenderTreeBuilder and a sequence
 * number, then writes its frames or attributes from that number and returns the next free one, so
 * closures can be chained. Component closures open a MudGrid, MudSelect or MudItem, let an
 * attribute closure fill parameters, and pass child content as a RenderFragment that starts its
 * own numbering at 0. When a select's value changes, YFieldSelectionHandler builds a replacement
 * definition and passes it to UpdateYFields with the captured list and setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Dynamic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Analysis;

namespace RenderFragments;

internal static partial class AnalysisFragments
{
    internal sealed partial class AnalysisPanelBinder<T> : FSharpFunc<Tuple<Tuple<FSharpList<string>, FSharpFunc<FSharpList<string>, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Unpacks the nested state tuple into the current field list and its setter; the outer
        /// tuple's second list is not read here.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<FSharpList<string>, FSharpFunc<FSharpList<string>, Unit>>, FSharpList<string>> state)
        {
            FSharpFunc<FSharpList<string>, Unit> setFields = state.Item1.Item2;
            FSharpList<string> fields = state.Item1.Item1;
            // Rebinds on the form's TimeSequence field, so the factory builds a new fragment
            // whenever that flag or its setter changes, reusing this call's fields and setFields
            // together with the instance's source, settingsForm, Localizer and availableXFields.
            return AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(
                new SettingsFormAdaptiveFactory<T>(source, settingsForm, Localizer, availableXFields, setFields, fields),
                settingsForm.UseField<bool>(x => x.TimeSequence));
        }
    }

    internal sealed partial class FragmentSequence
    {
        public IEnumerable<NodeRenderFragment> Fragments;

        public FragmentSequence(IEnumerable<NodeRenderFragment> fragments)
        {
            Fragments = fragments;
        }
    }

    internal sealed class ComponentFragmentInvoker
    {
        public NodeRenderFragment fragment;
        /// <summary>
        /// An F# None option is null at runtime, which Invoke checks before reading Value.
        /// </summary>
        public FSharpOption<IComponent> comp;

        public ComponentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Child content restarts at sequence 0 because a RenderFragment writes into its own frame
        /// range.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp != null ? comp.Value : null, tb, 0);
        }
    }

    internal sealed class MudGridFragment
    {
        public IEnumerable<NodeRenderFragment> Children;

        public MudGridFragment(IEnumerable<NodeRenderFragment> children)
        {
            Children = children;
        }

        /// <summary>
        /// Writes two sequence numbers. For example, index 5 puts MudGrid at 5 and ChildContent at
        /// 6, and returns 7.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudGrid>(index);
            // All children are wrapped as one node fragment, so the grid receives them as a single
            // ChildContent.
            var content = new NodeRenderFragment(new FragmentSequence(Children).Invoke);
            int next = index + 1;
            // Wrapping comp in Some makes ComponentFragmentInvoker pass this same component to the
            // children.
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentInvoker(content, owner).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class YDefinitionReplacer : FSharpFunc<AnalysisYDefinition, AnalysisYDefinition>
    {
        public AnalysisYDefinition yField;

        internal YDefinitionReplacer(AnalysisYDefinition yField)
        {
            this.yField = yField;
        }

        /// <summary>
        /// Items are matched only by definitionId. Any item with that id becomes the stored yField
        /// and every other item comes back unchanged, so mapping a list keeps its order and length.
        /// </summary>
        public override AnalysisYDefinition Invoke(AnalysisYDefinition y)
        {
            if (y.definitionId == yField.definitionId)
            {
                return yField;
            }
            return y;
        }
    }

    internal static class XsGridSpan
    {
        /// <summary>
        /// Sets xs to 3, which is a quarter of MudGrid's 12-column row on extra-small screens and
        /// up.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "xs", 3);
            return index + 1;
        }
    }

    internal sealed class LabelFragment2
    {
        public string Label;

        public LabelFragment2(string label)
        {
            Label = label;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", Label);
            return index + 1;
        }
    }

    internal sealed class ValueFragment
    {
        public AttrRenderFragment render;
        public string Value;

        public ValueFragment(AttrRenderFragment render, string value)
        {
            this.render = render;
            Value = value;
        }

        /// <summary>
        /// The wrapped attribute closure runs first, and Value goes at the number it returns. If
        /// render adds two attributes from 4 and returns 6, Value is written at 6 and 7 is
        /// returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Value", Value);
            return next + 1;
        }
    }

    internal sealed class MatchesFieldName : FSharpFunc<Tuple<string, string>, bool>
    {
        public string FieldName;

        internal MatchesFieldName(string fieldName)
        {
            FieldName = fieldName;
        }

        /// <summary>
        /// Compares only the pair's first item, ordinally and case-sensitively. Two null strings
        /// count as equal.
        /// </summary>
        public override bool Invoke(Tuple<string, string> x)
        {
            return string.Equals(FieldName, x.Item1);
        }
    }

    internal sealed class YFieldSelectionHandler
    {
        /// <summary>
        /// Pairs whose first item is matched against the selected value and whose second item
        /// supplies the display name.
        /// </summary>
        public FSharpList<Tuple<string, string>> availableYFields;
        /// <summary>
        /// The list as it was when the fragment was built, not re-read when the event fires.
        /// </summary>
        public FSharpList<AnalysisYDefinition> yFields;
        public FSharpFunc<FSharpList<AnalysisYDefinition>, Unit> setYFields;
        public AnalysisYDefinition yField;

        public YFieldSelectionHandler(FSharpList<Tuple<string, string>> availableYFields, FSharpList<AnalysisYDefinition> yFields, FSharpFunc<FSharpList<AnalysisYDefinition>, Unit> setYFields, AnalysisYDefinition yField)
        {
            this.availableYFields = availableYFields;
            this.yFields = yFields;
            this.setYFields = setYFields;
            this.yField = yField;
        }

        /// <summary>
        /// A non-empty definitionName is kept. Otherwise the first pair whose key equals v gives
        /// the name, and v itself is used when no pair matches. With [("sales","Sales")], choosing
        /// "sales" gives "Sales" and choosing "cost" gives "cost".
        /// </summary>
        internal void Invoke(string v)
        {
            string name;
            if (string.IsNullOrEmpty(yField.definitionName))
            {
                FSharpOption<Tuple<string, string>> match = SeqModule.TryFind(new MatchesFieldName(v), availableYFields);
                name = match != null ? match.Value.Item2 : v;
            }
            else
            {
                name = yField.definitionName;
            }
            // Keeps the definition's id and processor and passes the chosen value v as the third
            // argument.
            UpdateYFields(yFields, setYFields, new AnalysisYDefinition(yField.definitionId, name, v, yField.definitionProcessor));
        }
    }

    internal sealed class YFieldSelectorFragment
    {
        public FSharpList<Tuple<string, string>> availableYFields;
        public FSharpList<AnalysisYDefinition> yFields;
        public FSharpFunc<FSharpList<AnalysisYDefinition>, Unit> setYFields;
        public AnalysisYDefinition yField;
        public AttrRenderFragment render;

        public YFieldSelectorFragment(FSharpList<Tuple<string, string>> availableYFields, FSharpList<AnalysisYDefinition> yFields, FSharpFunc<FSharpList<AnalysisYDefinition>, Unit> setYFields, AnalysisYDefinition yField, AttrRenderFragment render)
        {
            this.availableYFields = availableYFields;
            this.yFields = yFields;
            this.setYFields = setYFields;
            this.yField = yField;
            this.render = render;
        }

        /// <summary>
        /// Runs the given attribute closure, then adds ValueChanged at the number it returns.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // A new handler is made on each render, capturing that render's lists and setter.
            var handler = new YFieldSelectionHandler(availableYFields, yFields, setYFields, yField);
            // Using comp as the callback receiver lets Blazor re-render that component after the
            // handler runs.
            builder.AddAttribute<string>(next, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(handler.Invoke)));
            return next + 1;
        }
    }

    internal sealed class FieldValueFragment
    {
        public string field;

        public FieldValueFragment(string field)
        {
            this.field = field;
        }

        /// <summary>
        /// Adds the current field as the select's Value, for use alongside the ValueChanged
        /// callback.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", field);
            return index + 1;
        }
    }

    internal sealed class TitleContentFragment
    {
        public string title;

        public TitleContentFragment(string title)
        {
            this.title = title;
        }

        /// <summary>
        /// Adds the title as a text node rather than as an attribute.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, title);
            return index + 1;
        }
    }

    internal sealed class ComponentRenderAction
    {
        public IComponent comp;
        public NodeRenderFragment childContent;

        public ComponentRenderAction(IComponent comp, NodeRenderFragment childContent)
        {
            this.comp = comp;
            this.childContent = childContent;
        }

        /// <summary>
        /// Renders the child content for the stored component from sequence 0 inside its own
        /// fragment.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            childContent.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class ItemsSequence
    {
        /// <summary>
        /// Pairs of strings held for later rendering by the class's other members.
        /// </summary>
        public IEnumerable<Tuple<string, string>> items;

        public ItemsSequence(IEnumerable<Tuple<string, string>> items)
        {
            this.items = items;
        }
    }

    internal sealed class ChildRenderAction
    {
        public NodeRenderFragment childContent;
        public IComponent comp;

        public ChildRenderAction(NodeRenderFragment childContent, IComponent comp)
        {
            this.childContent = childContent;
            this.comp = comp;
        }

        /// <summary>
        /// Same pattern as ComponentRenderAction, with the arguments in the other order.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            childContent.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudSelectFragment
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment childContent;

        public MudSelectFragment(AttrRenderFragment attributes, NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        /// <summary>
        /// The select goes at index and its attributes start at index + 1. ChildContent takes the
        /// number they return. With index 0 and two attributes, the parts land at 0, 1, 2 and 3,
        /// and 4 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The select's value type is string, matching the string ValueChanged callback and the
            // Value attributes.
            builder.OpenComponent<MudSelect<string>>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildRenderAction(childContent, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class ItemRenderAction
    {
        public NodeRenderFragment childContent;
        public IComponent comp;

        public ItemRenderAction(NodeRenderFragment childContent, IComponent comp)
        {
            this.childContent = childContent;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            childContent.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudItemFragment2
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment childContent;

        public MudItemFragment2(AttrRenderFragment attributes, NodeRenderFragment childContent)
        {
            this.attributes = attributes;
            this.childContent = childContent;
        }

        /// <summary>
        /// Follows the same numbering as MudSelectFragment, but opens a MudItem grid cell.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudItem>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ItemRenderAction(childContent, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class XsGridItemSpan
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Gives the item xs=3, so four such items fill one 12-column MudGrid row.
            builder.AddAttribute(index, "xs", 3);
            return index + 1;
        }
    }

    internal sealed class LabelTextFragment
    {
        public string Label;

        public LabelTextFragment(string label)
        {
            Label = label;
        }

        /// <summary>
        /// Adds the Label parameter at the given number and moves on by one.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", Label);
            return index + 1;
        }
    }
}
