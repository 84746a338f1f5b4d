/*
 * Builds the analysis header as Blazor render fragments: a flex row whose content comes from a
 * chain of adaptive binds over the settings form, plus small renderers and F# closures for field
 * chips. FlexDivRenderer binds YFieldsBinder to the YFields value. That binder binds SortByBinder
 * to the SortBy field, which binds SortHeaderFactory to the Sort field, so a change at one level
 * re-runs only the binders below it. Each renderer writes frames from a given sequence index and
 * returns the next free index. The chip classes capture the current field list and setters so that
 * closing a chip reapplies the selection without that field.
 */
using System;
using System.Globalization;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components.Analysis;

namespace RenderFragments;

internal static partial class AnalysisFragments
{
    internal sealed partial class SortHeaderFactory : FSharpFunc<Tuple<AnalysisSort, FSharpFunc<AnalysisSort, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Runs whenever the bound Sort value changes. All inputs are already resolved by the
        /// enclosing binds, so the result is a constant adaptive value. The array order sets render
        /// order: the y-field select labelled with the translated tooltip comes first, then the
        /// sort selector, which receives the sort value and its setter.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<AnalysisSort, FSharpFunc<AnalysisSort, Unit>> sortBinding)
        {
            var fragments = new NodeRenderFragment[2];
            string sortTooltip = I18n.tran("Analysis.SortBy", Array.Empty<object>());
            var labelAttr = new AttrRenderFragment(new LabelAttributeBuilder(sortTooltip).Invoke);
            var selectAttrs = new AttrRenderFragment(new SortByValueBuilder(sortBy, setSortBy, labelAttr).Invoke);
            var items = new NodeRenderFragment(new AnalysisItems(yFields).Invoke);
            fragments[0] = new NodeRenderFragment(new SelectBuilder(selectAttrs, items).Invoke);
            fragments[1] = new NodeRenderFragment(new SortSelectFragment(I18n, sortBy, sortBinding).Invoke);
            return AValModule.constant(new NodeRenderFragment(new NodeSequence(fragments).Invoke));
        }
    }

    internal sealed class SortByBinder : FSharpFunc<Tuple<FSharpOption<Guid>, FSharpFunc<FSharpOption<Guid>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public AdaptiveForm<AnalysisSettings, string> settingsForm;
        public I18n i18n;
        public FSharpList<AnalysisYDefinition> yFields;

        internal SortByBinder(AdaptiveForm<AnalysisSettings, string> settingsForm, I18n i18n, FSharpList<AnalysisYDefinition> yFields)
        {
            this.settingsForm = settingsForm;
            this.i18n = i18n;
            this.yFields = yFields;
        }

        /// <summary>
        /// Splits the binding into the current SortBy value and its setter and gives both to a new
        /// SortHeaderFactory. A change to Sort therefore re-runs only that factory, while a change
        /// to SortBy builds a new factory and a new Sort subscription.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<Guid>, FSharpFunc<FSharpOption<Guid>, Unit>> sortByBinding)
        {
            FSharpOption<Guid> sortBy = sortByBinding.Item1;
            FSharpFunc<FSharpOption<Guid>, Unit> setSortBy = sortByBinding.Item2;
            return AValModule.bind(
                new SortHeaderFactory(i18n, yFields, sortBy, setSortBy),
                settingsForm.UseField(x => x.Sort));
        }
    }

    internal sealed class YFieldsBinder : FSharpFunc<FSharpList<AnalysisYDefinition>, IAdaptiveValue<NodeRenderFragment>>
    {
        public AdaptiveForm<AnalysisSettings, string> settingsForm;
        public I18n i18n;

        internal YFieldsBinder(AdaptiveForm<AnalysisSettings, string> settingsForm, I18n i18n)
        {
            this.settingsForm = settingsForm;
            this.i18n = i18n;
        }

        /// <summary>
        /// Passes the current y-field list down so that the SortBy and Sort levels render options
        /// from the same list.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<AnalysisYDefinition> yFields)
        {
            return AValModule.bind(
                new SortByBinder(settingsForm, i18n, yFields),
                settingsForm.UseField(x => x.SortBy));
        }
    }

    internal sealed class FlexDivRenderer
    {
        public AdaptiveForm<AnalysisSettings, string> settingsForm;
        public I18n i18n;

        public FlexDivRenderer(AdaptiveForm<AnalysisSettings, string> settingsForm, I18n i18n)
        {
            this.settingsForm = settingsForm;
            this.i18n = i18n;
        }

        /// <summary>
        /// Uses three sequence slots from index: the div element, its style attribute, and the
        /// adaptive content at index + 2. For example, index 10 gives 10, 11 and 12.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            int styleIndex = index + 1;
            // The pooled builder goes back to the pool in the finally block even if AddAttribute
            // throws. ToString copies the text before the builder is returned.
            var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                // Formatting with the invariant culture keeps the CSS value as "4px" in every
                // locale.
                string gap = 4.ToString(null, CultureInfo.InvariantCulture) + "px";
                builder.AddAttribute(styleIndex, "style",
                    sb.Append("display").Append(": ").Append("flex").Append("; ")
                      .Append("align-items").Append(": ").Append("center").Append("; ")
                      .Append("gap").Append(": ").Append(gap).Append("; ")
                      .ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
            }
            int contentIndex = styleIndex + 1;
            // The returned index comes from the adaptive content, so the caller continues
            // numbering after whatever that content wrote. It is returned only after the div is
            // closed.
            int result = DslAdaptive.adapt.Run(
                    AValModule.bind(
                        new YFieldsBinder(settingsForm, i18n),
                        settingsForm.UseFieldValue(x => x.YFields)))
                .Invoke(comp, builder, contentIndex);
            builder.CloseElement();
            return result;
        }
    }

    internal static class GridColumnAttributes
    {
        /// <summary>
        /// Writes three attributes on consecutive slots; with index 5 they go to 5, 6 and 7, and 8
        /// is returned.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "xs", 12);
            int next = index + 1;
            builder.AddAttribute(next, "md", 6);
            next = next + 1;
            builder.AddAttribute(next, "lg", 8);
            return next + 1;
        }
    }

    internal static class LabelAttributes
    {
        /// <summary>
        /// Uses two slots; with index 5 the attributes land on 5 and 6, and 7 is returned.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Label", "X");
            int next = index + 1;
            builder.AddAttribute(next, "InnerPadding", false);
            return next + 1;
        }
    }

    internal sealed class FieldInequality : FSharpFunc<string, bool>
    {
        public string field;

        internal FieldInequality(string field)
        {
            this.field = field;
        }

        /// <summary>
        /// This is an ordinal comparison. Used with ListModule.Filter, it removes every entry equal
        /// to field, so duplicates go as well.
        /// </summary>
        public override bool Invoke(string y)
        {
            return !string.Equals(field, y);
        }
    }

    internal sealed class ChipCloseHandler<T>
    {
        public AnalysisSource<T> source;
        public FSharpFunc<FSharpList<string>, Unit> setFields;
        public FSharpList<string> fields;
        public FSharpFunc<bool, Unit> setTimeSequence;
        public string field;

        public ChipCloseHandler(AnalysisSource<T> source, FSharpFunc<FSharpList<string>, Unit> setFields, FSharpList<string> fields, FSharpFunc<bool, Unit> setTimeSequence, string field)
        {
            this.source = source;
            this.setFields = setFields;
            this.fields = fields;
            this.setTimeSequence = setTimeSequence;
            this.field = field;
        }

        /// <summary>
        /// The chip argument is ignored. The filter works on the list captured at render time and
        /// builds a new list, leaving the captured one unchanged. For example, fields [a; b; a]
        /// with field a become [b].
        /// </summary>
        internal void Invoke(MudBlazor.MudChip<string> chip)
        {
            ApplyFieldSelection<T>(source, setFields, setTimeSequence, ListModule.Filter(new FieldInequality(field), fields));
        }
    }

    internal sealed class ChipCloseRenderer<T>
    {
        public AnalysisSource<T> source;
        public FSharpFunc<FSharpList<string>, Unit> setFields;
        public FSharpList<string> fields;
        public FSharpFunc<bool, Unit> setTimeSequence;
        public string field;

        public ChipCloseRenderer(AnalysisSource<T> source, FSharpFunc<FSharpList<string>, Unit> setFields, FSharpList<string> fields, FSharpFunc<bool, Unit> setTimeSequence, string field)
        {
            this.source = source;
            this.setFields = setFields;
            this.fields = fields;
            this.setTimeSequence = setTimeSequence;
            this.field = field;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The component is the receiver of the callback, so Blazor dispatches the close event
            // through it. Only this one slot is used.
            builder.AddAttribute(index, "OnClose",
                EventCallback.Factory.Create<MudBlazor.MudChip<string>>(comp,
                    new Action<MudBlazor.MudChip<string>>(new ChipCloseHandler<T>(source, setFields, fields, setTimeSequence, field).Invoke)));
            return index + 1;
        }
    }

    internal sealed class FieldMatcher : FSharpFunc<Tuple<string, string>, bool>
    {
        public string field;

        internal FieldMatcher(string field)
        {
            this.field = field;
        }

        /// <summary>
        /// Only the first item of the pair is compared, also ordinally; the second item plays no
        /// part in the match.
        /// </summary>
        public override bool Invoke(Tuple<string, string> x)
        {
            return string.Equals(field, x.Item1);
        }
    }

    internal sealed class TextContentRenderer
    {
        public string Text;

        public TextContentRenderer(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Takes a single sequence slot for the text node.
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class FragmentRenderAction
    {
        public IComponent comp;
        public NodeRenderFragment fragment;

        public FragmentRenderAction(IComponent comp, NodeRenderFragment fragment)
        {
            this.comp = comp;
            this.fragment = fragment;
        }

        /// <summary>
        /// Numbering starts at 0 and the returned next index is discarded, since nothing follows
        /// this fragment in the builder.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class XFieldSelectionState<T>
    {
        /// <summary>
        /// Holds the same captures as the chip renderer, plus the list of x-field pairs, so that
        /// one selection state can feed every chip built from it.
        /// </summary>
        public AnalysisSource<T> source;
        public FSharpList<Tuple<string, string>> availableXFields;
        public FSharpFunc<FSharpList<string>, Unit> setFields;
        public FSharpList<string> fields;
        public FSharpFunc<bool, Unit> setTimeSequence;

        public XFieldSelectionState(AnalysisSource<T> source, FSharpList<Tuple<string, string>> availableXFields, FSharpFunc<FSharpList<string>, Unit> setFields, FSharpList<string> fields, FSharpFunc<bool, Unit> setTimeSequence)
        {
            this.source = source;
            this.availableXFields = availableXFields;
            this.setFields = setFields;
            this.fields = fields;
            this.setTimeSequence = setTimeSequence;
        }
    }
}
