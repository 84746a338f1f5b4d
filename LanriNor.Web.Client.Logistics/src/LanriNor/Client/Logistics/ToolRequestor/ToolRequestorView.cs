/*
 * Builds a tool-request screen from Blazor render fragments. A toolbar holds a cost-center picker
 * fed from booking data, a notes field, part and tool dialog buttons and a create-request button,
 * and a table of chosen articles with photo, type, detail, amount and delete columns sits below
 * it. Most types are small objects that hold captured values and expose an Invoke, and the
 * rendering ones write frames into a RenderTreeBuilder and return the next free sequence number,
 * so nested wrappers each start where the previous one stopped. RequestorHost mounts a DIComponent
 * whose render function, RequestorViewFactory, places ToolRequestorPanel above the adaptive
 * article table inside ToolbarTableLayout. Shared state lives in changeable values reached through
 * the hook and the share store: the selected machine, the article list, the amounts, the notes and
 * the loading flag. Writes go through transact, and FSharp.Data.Adaptive map and bind chains
 * rebuild the fragments that depend on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LanriNor.Client.Logistics.ToolRequestor
{

    public static partial class ToolRequestorView
    {
        // Filter function
        internal static IEnumerable<LanriNor.Share.Logistics.CostCenter> FilterCostCenters(Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> costCenters, string search)
        {
            // Returns the cost centers whose caption contains search, ignoring case, or the whole
            // list when search is null or empty. The string is first wrapped in an F# two-case
            // choice, case 1 standing for no search and case 2 carrying the text, and that choice
            // is then matched. Only null and the empty string count as no search, so a search made
            // of a single space still filters and keeps only captions that contain a space.
            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string> parsed;
            if (string.IsNullOrEmpty(search))
            {
                parsed = Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice1Of2((Microsoft.FSharp.Core.Unit)null);
            }
            else
            {
                parsed = Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice2Of2(search);
            }

            Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string> choice = parsed;
            // The filtered result is lazy: SeqModule.Filter runs CaptionContainsFilter only when
            // the sequence is enumerated, and again on every enumeration. For example, search "ab"
            // over captions "Lab 1" and "Mill" yields only "Lab 1", because "ab" is found inside
            // "Lab" regardless of case, while "Mill" has no such run of letters.
            if (choice.IsChoice2Of2)
            {
                string text = ((Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, string>.Choice2Of2)choice).Item;
                return Microsoft.FSharp.Collections.SeqModule.Filter<LanriNor.Share.Logistics.CostCenter>((Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Logistics.CostCenter, bool>)new ToolRequestorView.CaptionContainsFilter(text), (IEnumerable<LanriNor.Share.Logistics.CostCenter>)costCenters);
            }

            // In the no-search case the F# list itself is returned, typed as IEnumerable, so the
            // caller sees every cost center in the list's own order, which TransactionsViewFactory
            // has already sorted by caption.
            return costCenters;
        }

        /// <summary>
        /// Attribute fragment that only sets the component key on the frame opened just before it.
        /// RequestorHost builds one around a new key string each time it renders, and invokes it
        /// right after opening the DIComponent so the key lands on that component.
        /// </summary>
        [Serializable()]
        internal sealed class KeySetter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Key;

            public KeySetter(string key)
            {
                this.Key = key;
            }
            /// <summary>
            /// The key is written without using a sequence number, so the index passes through
            /// unchanged.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }
        /// <summary>
        /// F# function object that RequestorViewFactory subscribes to the hook's first-after-render
        /// observable. Each time it is called it hands the hook to the SmartBooker
        /// Hooks.WatchValidity, which is not the Hooks type that the unqualified calls elsewhere in
        /// this view resolve to. Returning null is how a C# body returns the F# unit value.
        /// </summary>
        [Serializable()]
        internal sealed class FirstRenderHandler : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            public Fun.Blazor.IComponentHook hook;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal FirstRenderHandler(Fun.Blazor.IComponentHook hook) : base()
            {
                this.hook = hook;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                LanriNor.Client.Logistics.SmartBooker.Hooks.WatchValidity(hook);
                return null;
            }
        }
        /// <summary>
        /// CSS step for a wrapping flex row with vertically centered items. The gap value is
        /// appended verbatim, so the caller must include the unit; ToolRequestorPanel passes "8px",
        /// which gives "display: flex; flex-wrap: wrap; align-items: center; gap: 8px; ". It
        /// appends into the StringBuilder it receives and returns that same builder, so later steps
        /// can keep appending to it.
        /// </summary>
        [Serializable()]
        internal sealed class FlexGapStyle
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string value;

            public FlexGapStyle(string value)
            {
                this.value = value;
            }
            internal System.Text.StringBuilder Invoke(System.Text.StringBuilder sb)
            {
                return sb.Append("display").Append(": ").Append("flex").Append("; ").Append("flex-wrap").Append(": ").
                    Append("wrap").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("gap").Append(": ").
                    Append(value).Append("; ");
            }
        }
        /// <summary>
        /// CSS step that runs the wrapped step first and only then appends padding-left, so
        /// declarations come out in the order the steps were nested. The 8 px amount is fixed in
        /// the body rather than taken from a field, so only the wrapped step's output can vary
        /// between instances.
        /// </summary>
        [Serializable()]
        internal sealed class PaddingLeftStyle
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public PaddingLeftStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }
            internal System.Text.StringBuilder Invoke(System.Text.StringBuilder sb)
            {
                System.Text.StringBuilder a = comb.Invoke(sb);
                return a.Append("padding-left").Append(": ").Append(8).Append("px; ");
            }
        }
        /// <summary>
        /// Stateless F# function used as the sort key when TransactionsViewFactory orders the
        /// target machines by caption. It captures nothing, so the single shared instance in
        /// CaptionSelector serves every call and no new object is made per render.
        /// </summary>
        [Serializable()]
        internal sealed class CostCenterCaptionSelector : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Logistics.CostCenter, string>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal CostCenterCaptionSelector() : base()
            {
            }
            public override string Invoke(LanriNor.Share.Logistics.CostCenter x)
            {
                return x.Caption;
            }
            internal static readonly CostCenterCaptionSelector CaptionSelector = new CostCenterCaptionSelector();
        }
        /// <summary>
        /// Projects a booking detail onto its accountTo cost center, the only part of a booking
        /// that the machine picker uses. Like the caption selector it captures nothing, so one
        /// shared instance, CostCenterSelector, is reused by every TransactionsViewFactory call.
        /// </summary>
        [Serializable()]
        internal sealed class AccountCostCenterSelector : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail, LanriNor.Share.Logistics.CostCenter>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal AccountCostCenterSelector() : base()
            {
            }
            public override LanriNor.Share.Logistics.CostCenter Invoke(LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail x)
            {
                return x.accountTo;
            }
            internal static readonly AccountCostCenterSelector CostCenterSelector = new AccountCostCenterSelector();
        }
        /// <summary>
        /// Innermost link of the autocomplete's attribute chain. It writes Label at the index it
        /// receives and returns the next index without calling any earlier fragment, so every other
        /// wrapper in MachineAutocomplete builds on the number it hands back. With index 1 it
        /// writes Label at 1 and returns 2.
        /// </summary>
        [Serializable()]
        internal sealed class LabelAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Label;

            public LabelAttribute(string label)
            {
                this.Label = label;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", (object)Label);
                return index + 1;
            }
        }
        [Serializable()]
        internal sealed class PlaceholderAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Placeholder;

            public PlaceholderAttribute(Fun.Blazor.AttrRenderFragment render, string placeholder)
            {
                this.render = render;
                this.Placeholder = placeholder;
            }
            /// <summary>
            /// Attribute wrappers like this one first run the inner fragment, then add their own
            /// attribute at the returned index, then move one slot on.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Worked step: with index 1, the inner Label writes at 1 and returns 2, so
                // Placeholder lands at 2 and 3 is returned for the next wrapper. The inner
                // fragment must run first, otherwise both attributes would claim the same sequence
                // number.
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Placeholder", (object)Placeholder);
                return a + 1;
            }
        }
        /// <summary>
        /// Places the adornment at the start of the input, passing MudBlazor's Adornment enum value
        /// boxed as an object. It follows the same run-inner, write, advance pattern as
        /// PlaceholderAttribute, taking exactly one slot after whatever the wrapped fragment wrote.
        /// </summary>
        [Serializable()]
        internal sealed class AdornmentAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public AdornmentAttribute(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Adornment", (object)MudBlazor.Adornment.Start);
                return a + 1;
            }
        }
        /// <summary>
        /// Supplies the adornment icon as inline SVG path markup, the string form MudBlazor uses
        /// for icons. The markup is a constant, so every machine picker shows the same icon, and it
        /// takes one slot right after the Adornment attribute.
        /// </summary>
        [Serializable()]
        internal sealed class AdornmentIconAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public AdornmentIconAttribute(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "AdornmentIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
                return a + 1;
            }
        }
        /// <summary>
        /// Sets the adornment icon to MudBlazor's small size. The order of these wrappers decides
        /// only which sequence number each attribute gets, not which attributes are present, so
        /// reordering them changes numbering but not appearance.
        /// </summary>
        [Serializable()]
        internal sealed class IconSizeAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public IconSizeAttribute(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "IconSize", (object)MudBlazor.Size.Small);
                return a + 1;
            }
        }
        /// <summary>
        /// Sets the Text variant on the autocomplete. Its body matches VariantAttributeWrapper
        /// further down, which the notes field uses instead; keeping them apart means a change to
        /// one field's look does not touch the other.
        /// </summary>
        [Serializable()]
        internal sealed class VariantAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public VariantAttribute(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Variant", (object)MudBlazor.Variant.Text);
                return a + 1;
            }
        }
        /// <summary>
        /// Sets dense margins on the autocomplete. In MachineAutocomplete it is the outermost
        /// wrapper of the first chain, so it writes the seventh attribute, one slot after Variant,
        /// and the index it returns is where SearchFunc goes.
        /// </summary>
        [Serializable()]
        internal sealed class MarginAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public MarginAttribute(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Margin", (object)MudBlazor.Margin.Dense);
                return a + 1;
            }
        }
        /// <summary>
        /// The match uses an ordinal, case-insensitive comparison, so culture rules play no part. A
        /// CostCenter with a null Caption would throw here.
        /// </summary>
        [Serializable()]
        internal sealed class CaptionContainsFilter : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Logistics.CostCenter, bool>
        {
            /// <summary>
            /// The search text captured when the filter is made. FilterCostCenters passes only
            /// non-empty text here, so every Contains call has a real string to look for.
            /// </summary>
            public string Text;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal CaptionContainsFilter(string text) : base()
            {
                this.Text = text;
            }
            public override bool Invoke(LanriNor.Share.Logistics.CostCenter x)
            {
                return x.Caption.Contains(Text, StringComparison.OrdinalIgnoreCase);
            }
        }
        /// <summary>
        /// Search function handed to the autocomplete as SearchFunc. It closes over the list the
        /// picker was built with, so typing searches only that list, and a newer list takes effect
        /// only once a new picker is built. The work is synchronous: Task.FromResult returns an
        /// already completed task holding the lazy filtered sequence, which is enumerated by
        /// whoever reads the result.
        /// </summary>
        [Serializable()]
        internal sealed class CostCenterSearch : Microsoft.FSharp.Core.FSharpFunc<string, Task<IEnumerable<LanriNor.Share.Logistics.CostCenter>>>
        {
            public Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> costCenters;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal CostCenterSearch(Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> costCenters) : base()
            {
                this.costCenters = costCenters;
            }
            public override Task<IEnumerable<LanriNor.Share.Logistics.CostCenter>> Invoke(string x)
            {
                return Task.FromResult<IEnumerable<LanriNor.Share.Logistics.CostCenter>>(ToolRequestorView.FilterCostCenters(costCenters, x));
            }
        }
        /// <summary>
        /// Writes the search function as the SearchFunc attribute after the wrapped chain. The F#
        /// function object is passed as is, without converting it to a .NET delegate, so the
        /// Autocomplete component opened in MachineAutocomplete receives exactly this type.
        /// </summary>
        [Serializable()]
        internal sealed class SearchFuncAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Task<IEnumerable<LanriNor.Share.Logistics.CostCenter>>> SearchFunc;

            public SearchFuncAttribute(Fun.Blazor.AttrRenderFragment render, Microsoft.FSharp.Core.FSharpFunc<string, Task<IEnumerable<LanriNor.Share.Logistics.CostCenter>>> searchFunc)
            {
                this.render = render;
                this.SearchFunc = searchFunc;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "SearchFunc", (object)SearchFunc);
                return a + 1;
            }
        }
        /// <summary>
        /// Bridges an F# function to the void-returning .NET delegate that
        /// EventCallback.Factory.Create expects. Invoke forwards the new option and drops the unit
        /// result; clearing the selection arrives here as null, the runtime form of F# None.
        /// </summary>
        [Serializable()]
        internal sealed class OptionCallbackAdapter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit> Callback;

            public OptionCallbackAdapter(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit> callback)
            {
                this.Callback = callback;
            }
            internal void Invoke(Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter> value)
            {
                Callback.Invoke(value);
            }
        }
        /// <summary>
        /// Writes the bound selection and its change callback. It does not call any earlier
        /// fragment and starts at the index it is given, which is why MachineAutocomplete joins it
        /// to the search chain through ComposedFragment instead of nesting it.
        /// </summary>
        [Serializable()]
        internal sealed class SelectedValueAttributes
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter> value;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit> Callback;

            public SelectedValueAttributes(Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter> value, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit> callback)
            {
                this.value = value;
                this.Callback = callback;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // With index 9, Value goes to 9, ValueChanged to 10, and 11 is returned. A null
                // value here is F# None, meaning no machine is selected yet, and the autocomplete
                // then starts empty.
                builder.AddAttribute(index, "Value", (object)value);
                // Value and ValueChanged are set as a pair for two-way binding. The callback is
                // created against the component so that Blazor re-renders it after the event.
                builder.AddAttribute(index + 1, string.Concat("Value", "Changed"), Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>>(comp, new ToolRequestorView.OptionCallbackAdapter(Callback).Invoke));
                return index + 2;
            }
        }
        [Serializable()]
        internal sealed class ComposedFragment
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render2;

            public ComposedFragment(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            /// <summary>
            /// Runs the first fragment and then the second, passing along the sequence number
            /// returned in between.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Tells the autocomplete how to show an item as text: it returns the Caption. It does the
        /// same work as CostCenterCaptionSelector but is a separate type with its own shared
        /// instance, CaptionFormatter2, passed as ToStringFunc.
        /// </summary>
        [Serializable()]
        internal sealed class CaptionFormatter : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Logistics.CostCenter, string>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal CaptionFormatter() : base()
            {
            }
            public override string Invoke(LanriNor.Share.Logistics.CostCenter x)
            {
                return x.Caption;
            }
            internal static readonly CaptionFormatter CaptionFormatter2 = new CaptionFormatter();
        }
        /// <summary>
        /// Renders the Autocomplete. The attribute fragments are chained so that each one writes at
        /// the index returned by the one before it. The Label and the Placeholder both use the same
        /// translated "Target" text.
        /// </summary>
        [Serializable()]
        internal sealed class MachineAutocomplete
        {
            public Fun.Blazor.I18n.I18n i18n;
            public Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> costCenters;
            public System.Tuple<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>> selectedMachine;

            public MachineAutocomplete(Fun.Blazor.I18n.I18n i18n, Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> costCenters, System.Tuple<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>> selectedMachine)
            {
                this.i18n = i18n;
                this.costCenters = costCenters;
                this.selectedMachine = selectedMachine;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<LanriNor.Client.Share.Autocomplete<LanriNor.Share.Logistics.CostCenter>>(index);
                int a;
                int b = index + 1;
                Fun.Blazor.AttrRenderFragment c;
                Fun.Blazor.AttrRenderFragment e;
                Fun.Blazor.AttrRenderFragment f;
                Fun.Blazor.AttrRenderFragment i;
                Fun.Blazor.AttrRenderFragment k;
                Fun.Blazor.AttrRenderFragment n;
                Fun.Blazor.AttrRenderFragment p;
                Fun.Blazor.AttrRenderFragment q;
                Fun.Blazor.AttrRenderFragment r;
                // The wrappers are built from the inside out: r, the Label, is made first and each
                // later fragment wraps the one before. When invoked, the innermost writes first,
                // so Label gets the lowest number of the chain and Margin the highest. Opening the
                // component at 0, the chain writes Label 1, Placeholder 2, Adornment 3,
                // AdornmentIcon 4, IconSize 5, Variant 6 and Margin 7.
                string s = i18n.tran("Widgets.ToolRequestor.Target");
                r = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.LabelAttribute(s).Invoke);
                s = i18n.tran("Widgets.ToolRequestor.Target");
                q = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.PlaceholderAttribute(r, s).Invoke);
                p = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.AdornmentAttribute(q).Invoke);
                n = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.AdornmentIconAttribute(p).Invoke);
                k = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.IconSizeAttribute(n).Invoke);
                i = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.VariantAttribute(k).Invoke);
                f = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.MarginAttribute(i).Invoke);
                // The search function closes over the same costCenters this object was built with,
                // so the suggestions offered while typing always match the list that the
                // surrounding panel received for this render.
                Microsoft.FSharp.Core.FSharpFunc<string, Task<IEnumerable<LanriNor.Share.Logistics.CostCenter>>> t = new ToolRequestorView.CostCenterSearch(costCenters);
                e = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.SearchFuncAttribute(f, t).Invoke);
                Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter> u = selectedMachine.Item1;
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit> v = selectedMachine.Item2;
                // f is reused here for the selection pair. e already holds the margin chain inside
                // its SearchFuncAttribute, so reassigning f does not alter e; it only sets the
                // second half of the composition made just below.
                f = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.SelectedValueAttributes(u, v).Invoke);
                c = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.ComposedFragment(e, f).Invoke);
                Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Logistics.CostCenter, string> x = ToolRequestorView.CaptionFormatter.CaptionFormatter2;
                // Attribute sequence numbers begin one after the component's own index, and
                // ToStringFunc takes the slot right after the last chained attribute.
                int y = c.Invoke(comp, builder, b);
                // Continuing the trace from index 0: SearchFunc takes 8, Value 9 and ValueChanged
                // 10, so y is 11, ToStringFunc is written at 11, and 12 is returned once the
                // component is closed.
                builder.AddAttribute(y, "ToStringFunc", (object)x);
                a = y + 1;
                builder.CloseComponent();
                return a;
            }
        }
        /// <summary>
        /// Called through AVal.bind in MachineSelectorPanel with each new (selection, setter) pair.
        /// It wraps a new MachineAutocomplete in a constant adaptive value, so a new picker
        /// fragment is produced whenever the pair changes, and Blazor diffs its output against the
        /// previous render.
        /// </summary>
        [Serializable()]
        internal sealed class MachineAutocompleteFactory : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;
            public Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> costCenters;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal MachineAutocompleteFactory(Fun.Blazor.I18n.I18n i18n, Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> costCenters) : base()
            {
                this.i18n = i18n;
                this.costCenters = costCenters;
            }
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(System.Tuple<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>> selectedMachine)
            {
                // The Autocomplete builder created here is not passed on to anything.
                LanriNor.Client.Share.AutocompleteBuilder<LanriNor.Share.Logistics.CostCenter> autocompleteBuilder = new LanriNor.Client.Share.AutocompleteBuilder<LanriNor.Share.Logistics.CostCenter>();
                return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.MachineAutocomplete(i18n, costCenters, selectedMachine).Invoke));
            }
        }
        /// <summary>
        /// The body of the transaction. Assigning Value on a ChangeableValue is allowed only inside
        /// transact.
        /// </summary>
        [Serializable()]
        internal sealed partial class SetValueTransaction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>> @this;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter> Selected;

            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                this.@this.Value = Selected;
                return null;
            }
        }
        [Serializable()]
        internal sealed partial class TransactSetter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>> @this;

            /// <summary>
            /// Each call opens its own transaction and assigns the new selection inside it, so
            /// dependants see one change per call. Choosing nothing writes None, which is null,
            /// through the same path as choosing a machine, and the create button's disabled flag
            /// follows either way.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter> x)
            {
                return FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new ToolRequestorView.SetValueTransaction(this.@this, x));
            }
        }
        /// <summary>
        /// Mapping step for the selected-machine cell: each new value is paired with the same
        /// setter object, so the autocomplete always receives the current value together with the
        /// way to write it back. A new Tuple is created on every change and is what the bind in
        /// MachineSelectorPanel passes on to MachineAutocompleteFactory.
        /// </summary>
        [Serializable()]
        internal sealed class SelectionTupleFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, System.Tuple<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit> setValue;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal SelectionTupleFactory(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit> setValue) : base()
            {
                this.setValue = setValue;
            }
            public override System.Tuple<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>> Invoke(Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter> x)
            {
                return new System.Tuple<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>>(x, setValue);
            }
        }
        /// <summary>
        /// A 200 px wide box holding the machine autocomplete. The selected machine lives in a
        /// changeable value from the hook. Each change produces a new (value, setter) pair, which
        /// rebuilds the autocomplete.
        /// </summary>
        [Serializable()]
        internal sealed class MachineSelectorPanel
        {
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> costCenters;

            public MachineSelectorPanel(Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> costCenters)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.costCenters = costCenters;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The style is built in a pooled StringBuilder, which is returned in finally so it
                // goes back to the pool even if AddAttribute throws.
                builder.OpenElement(index, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int a;
                int b = index + 1;
                int c;
                System.Text.StringBuilder e = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(b, "style", e.Append("width").Append(": ").Append(200).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(e);
                }
                // Trace with index 0: the div opens at 0, its style "width: 200px; " is written at
                // 1, and the adaptive picker starts at 2, which is c.
                c = b + 1;
                // Not static: the targets come from the rules, loaded after the first render, and
                // each new list the parent passes replaces the one the picker was first built with.
                Fun.Blazor.DslAdaptive.AdaptiviewBuilder k = new Fun.Blazor.DslAdaptive.AdaptiviewBuilder(null, Microsoft.FSharp.Core.FSharpOption<bool>.Some(false), null);
                ToolRequestorView.MachineAutocompleteFactory n = new ToolRequestorView.MachineAutocompleteFactory(i18n, costCenters);
                FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>> f = Hooks.UseSelectedMachine(hook);
                // Selection changes are written inside a transaction, so the adaptive graph
                // notices them and re-renders dependants such as the create button.
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit> i = new ToolRequestorView.TransactSetter(f);
                // Data flows from the cell f through map, giving the (value, setter) pair, then
                // through bind into MachineAutocompleteFactory, giving an adaptive fragment. k.Run
                // turns that into a plain fragment, which is invoked at c, and the index it
                // returns is what this panel hands back after closing the div.
                a = k.Run(FSharp.Data.Adaptive.AValModule.bind<System.Tuple<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>>, Fun.Blazor.NodeRenderFragment>(n, FSharp.Data.Adaptive.AValModule.map<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, System.Tuple<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>>>(new ToolRequestorView.SelectionTupleFactory(i), f))).Invoke(comp, builder, c);
                builder.CloseElement();
                return a;
            }
        }
        /// <summary>
        /// Shows the circular loader for tags 1 and 3, tag 3 being Reloading, and nothing
        /// otherwise. The content is wrapped in a region with its own sequence numbering, so the
        /// loader's numbers start at 0. The caller always advances by exactly one, whether or not
        /// the loader is drawn.
        /// </summary>
        [Serializable()]
        internal sealed class LoadingRegion
        {
            public Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>> transactions;

            public LoadingRegion(Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>> transactions)
            {
                this.transactions = transactions;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                int b;
                // Only the numeric tag of the load state is checked. Tag 2, which
                // TransactionsViewFactory reads as Loaded, falls to the default branch, so a
                // finished load draws no loader, while tag 3 shows the loader even though its data
                // is already present.
                switch (transactions.Tag)
                {
                    case 1:
                    case 3:
                        b = 1;
                        break;
                    default:
                        b = 0;
                        break;
                }

                int c;
                if ((b != 0))
                {
                    c = LanriNor.Client.Share.Loader.circularLoader.Invoke(comp, builder, 0);
                }
                else
                {
                    c = 0;
                }
                int a = c;
                builder.CloseRegion();
                // Only one sequence slot is consumed outside the region. The region's inner
                // counter is deliberately not passed back to the caller.
                return (sequence + 1);
            }
        }
        [Serializable()]
        internal sealed class ComposedNodeFragment
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render2;

            public ComposedNodeFragment(Fun.Blazor.NodeRenderFragment render1, Fun.Blazor.NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }
            /// <summary>
            /// Same chaining as for attribute fragments, but for node fragments.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }
        /// <summary>
        /// Curried composition helper: it fixes the first node fragment and, once given a second,
        /// returns a fragment that renders the first and then the second. ComposeAdaptiveFunc uses
        /// it to put a fixed fragment in front of every value of an adaptive fragment.
        /// </summary>
        [Serializable()]
        internal sealed class ComposeNodeFunc : Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render1;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ComposeNodeFunc(Fun.Blazor.NodeRenderFragment render1) : base()
            {
                this.render1 = render1;
            }
            public override Fun.Blazor.NodeRenderFragment Invoke(Fun.Blazor.NodeRenderFragment render2)
            {
                return new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.ComposedNodeFragment(render1, render2).Invoke);
            }
        }
        /// <summary>
        /// Given a fragment render1, maps Source so that each of Source's values is rendered after
        /// render1. In TransactionsViewFactory both render1 and Source are constants, so the
        /// composed fragment changes only when the load state changes and that factory runs again
        /// with new constants.
        /// </summary>
        [Serializable()]
        internal sealed class ComposeAdaptiveFunc : Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.NodeRenderFragment, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Source;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ComposeAdaptiveFunc(FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> source) : base()
            {
                this.Source = source;
            }
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Fun.Blazor.NodeRenderFragment render1)
            {
                return FSharp.Data.Adaptive.AValModule.map<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment>(new ToolRequestorView.ComposeNodeFunc(render1), Source);
            }
        }
        /// <summary>
        /// Turns the booking load state into the machine picker followed by the loading indicator.
        /// Only the Loaded (tag 2) and Reloading (tag 3) states carry data. Any other state yields
        /// an empty machine list, so the picker stays usable but offers nothing.
        /// </summary>
        [Serializable()]
        internal sealed class TransactionsViewFactory : Microsoft.FSharp.Core.FSharpFunc<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal TransactionsViewFactory(Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n) : base()
            {
                this.hook = hook;
                this.i18n = i18n;
            }
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>> transactions)
            {
                ToolRequestorView.CostCenterCaptionSelector captionSelector = ToolRequestorView.CostCenterCaptionSelector.CaptionSelector;
                Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Logistics.CostCenter> a;
                Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail> b;
                Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>> c;
                // Only the tag is switched on, and each cast to Loaded or Reloading is made under
                // its own tag, so it cannot fail. For example, a Reloading state still offers the
                // earlier bookings' machines in the picker while LoadingRegion draws the loader
                // next to it.
                switch (transactions.Tag)
                {
                    case 2:
                        c = Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.Some(((Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.Loaded)transactions).Item);
                        break;
                    case 3:
                        c = Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.Some(((Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>.Reloading)transactions).Item);
                        break;
                    default:
                        c = null;
                        break;
                }

                // c is an F# option whose None is null, so this test takes the bookings when the
                // state carried them and an empty list otherwise, which leads to an empty machine
                // list in the picker.
                if (c != null)
                {
                    b = c.Value;
                }
                else
                {
                    b = Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>.Empty;
                }
                // Target machines are the accountTo cost centers of the bookings, sorted by
                // caption and then de-duplicated. Distinct keeps the first occurrence, so the
                // sorted order survives. For example, bookings to B, A, B give [A; B].
                a = Microsoft.FSharp.Collections.SeqModule.ToList<LanriNor.Share.Logistics.CostCenter>(Microsoft.FSharp.Collections.SeqModule.Distinct<LanriNor.Share.Logistics.CostCenter>(Microsoft.FSharp.Collections.SeqModule.SortBy<LanriNor.Share.Logistics.CostCenter, string>((Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Logistics.CostCenter, string>)captionSelector, Microsoft.FSharp.Collections.SeqModule.Map<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail, LanriNor.Share.Logistics.CostCenter>((Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail, LanriNor.Share.Logistics.CostCenter>)ToolRequestorView.AccountCostCenterSelector.CostCenterSelector, (IEnumerable<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>)b))));
                // The panel gets the freshly computed machine list a, so each new load state
                // builds a new panel over the current machines, together with the same hook and
                // translations.
                FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> f = FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.MachineSelectorPanel(hook, i18n, a).Invoke));
                FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> i = FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.LoadingRegion(transactions).Invoke));
                // The picker is rendered first and the loader region after it. ComposeAdaptiveFunc
                // appends the loader fragment behind the picker fragment.
                return FSharp.Data.Adaptive.AValModule.bind<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment>(new ToolRequestorView.ComposeAdaptiveFunc(i), f);
            }
        }
        /// <summary>
        /// String counterpart of OptionCallbackAdapter: it turns the F# setter into the void
        /// delegate that EventCallback.Factory.Create needs, for the notes field's ValueChanged.
        /// The unit result of the setter is dropped.
        /// </summary>
        [Serializable()]
        internal sealed class StringChangedAdapter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Callback;

            public StringChangedAdapter(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> callback)
            {
                this.Callback = callback;
            }
            internal void Invoke(string value)
            {
                Callback.Invoke(value);
            }
        }
        [Serializable()]
        internal sealed class TextValueAttributes
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string value;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Callback;

            public TextValueAttributes(string value, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> callback)
            {
                this.value = value;
                this.Callback = callback;
            }
            /// <summary>
            /// Two-way binding for the notes text field, set up the same way as the machine
            /// selection but for a string.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Slots index and index + 1 are used and index + 2 is returned; with index 1 that
                // is Value at 1, ValueChanged at 2, and 3 returned to the wrapper around it.
                builder.AddAttribute(index, "Value", (object)value);
                builder.AddAttribute(index + 1, string.Concat("Value", "Changed"), Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(comp, new ToolRequestorView.StringChangedAdapter(Callback).Invoke));
                return index + 2;
            }
        }
        /// <summary>
        /// Calls the wrapped fragment with the same index and returns its result unchanged, adding
        /// no attribute and using no sequence number. In the notes field it sits between the value
        /// pair and the margin wrapper, so removing it would not shift any numbers.
        /// </summary>
        [Serializable()]
        internal sealed class PassThroughFragment
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render2;

            public PassThroughFragment(Fun.Blazor.AttrRenderFragment render2)
            {
                this.render2 = render2;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }
        /// <summary>
        /// Same body as MarginAttribute, used in the notes field's chain. Dense margin is written
        /// in the slot right after whatever the wrapped fragment wrote, and one more slot is
        /// consumed.
        /// </summary>
        [Serializable()]
        internal sealed class MarginAttributeWrapper
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public MarginAttributeWrapper(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Margin", (object)MudBlazor.Margin.Dense);
                return a + 1;
            }
        }
        /// <summary>
        /// Same body as VariantAttribute, used as the outermost wrapper of the notes field's chain,
        /// so Variant is the last attribute of that chain and Label follows it.
        /// </summary>
        [Serializable()]
        internal sealed class VariantAttributeWrapper
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public VariantAttributeWrapper(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Variant", (object)MudBlazor.Variant.Text);
                return a + 1;
            }
        }
        /// <summary>
        /// The notes text field. Its Label is translated on every render, while the bound value and
        /// setter arrive through the binding tuple.
        /// </summary>
        [Serializable()]
        internal sealed class TransactionNotesField
        {
            public Fun.Blazor.I18n.I18n i18n;
            public System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> binding;

            public TransactionNotesField(Fun.Blazor.I18n.I18n i18n, System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> binding)
            {
                this.i18n = i18n;
                this.binding = binding;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTextField<string>>(index);
                int a;
                int b = index + 1;
                Fun.Blazor.AttrRenderFragment c;
                Fun.Blazor.AttrRenderFragment e;
                Fun.Blazor.AttrRenderFragment f;
                Fun.Blazor.AttrRenderFragment i;
                // k first holds the bound text and is captured by TextValueAttributes on the next
                // step. It is reused further down for the translated label, which does not change
                // the text already captured.
                string k = binding.Item1;
                Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> n = binding.Item2;
                i = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.TextValueAttributes(k, n).Invoke);
                f = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.PassThroughFragment(i).Invoke);
                e = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.MarginAttributeWrapper(f).Invoke);
                c = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.VariantAttributeWrapper(e).Invoke);
                k = i18n.tran("Widgets.ToolRequestor.TransactionNotes");
                // Trace from index 0: the component opens at 0, Value goes to 1, ValueChanged to
                // 2, PassThrough adds nothing, Margin takes 3 and Variant 4, so p is 5, Label goes
                // to 5 and 6 is returned.
                int p = c.Invoke(comp, builder, b);
                builder.AddAttribute(p, "Label", (object)k);
                a = p + 1;
                builder.CloseComponent();
                return a;
            }
        }
        /// <summary>
        /// Bound to the (text, setter) pair of the notes cell. Each new pair yields a constant
        /// fragment holding a new TransactionNotesField, so each change of the stored text produces
        /// a field fragment that carries the latest value.
        /// </summary>
        [Serializable()]
        internal sealed class TransactionNotesFactory : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal TransactionNotesFactory(Fun.Blazor.I18n.I18n i18n) : base()
            {
                this.i18n = i18n;
            }
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> binding)
            {
                MudBlazor.DslCE.DslFormBuilder<string> formBuilder = new MudBlazor.DslCE.DslFormBuilder<string>();
                return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.TransactionNotesField(i18n, binding).Invoke));
            }
        }
        [Serializable()]
        internal sealed partial class SetTextValueTransaction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharp.Data.Adaptive.ChangeableValue<string> @this;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;

            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                this.@this.Value = Text;
                return null;
            }
        }
        [Serializable()]
        internal sealed partial class TextValueSetter : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharp.Data.Adaptive.ChangeableValue<string> @this;

            /// <summary>
            /// Each text change reported by the field opens one transaction that writes the string
            /// into the notes cell. That change makes the map in ToolRequestorPanel produce a new
            /// (text, setter) pair, which rebuilds the field with the new value.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(string x)
            {
                return FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>)new ToolRequestorView.SetTextValueTransaction(this.@this, x));
            }
        }
        /// <summary>
        /// Pairs each notes value with the single setter created in ToolRequestorPanel, in the same
        /// way SelectionTupleFactory pairs the selected machine with its setter.
        /// </summary>
        [Serializable()]
        internal sealed class TextBindingTupler : Microsoft.FSharp.Core.FSharpFunc<string, System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> setValue;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal TextBindingTupler(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> setValue) : base()
            {
                this.setValue = setValue;
            }
            public override System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> Invoke(string x)
            {
                return new System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>(x, setValue);
            }
        }
        /// <summary>
        /// Invoked with the id picked in the part dialog. The task from AddPartById is not awaited,
        /// so the dialog callback returns straight away and any failure surfaces only inside that
        /// task.
        /// </summary>
        [Serializable()]
        internal sealed class PartSelectorHandler : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>
        {
            public Fun.Blazor.IComponentHook hook;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal PartSelectorHandler(Fun.Blazor.IComponentHook hook) : base()
            {
                this.hook = hook;
            }
            public override Microsoft.FSharp.Core.Unit Invoke(int x)
            {
                System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit> a = Hooks.AddPartById(hook, x);
                return null;
            }
        }
        /// <summary>
        /// Invoked with the id picked in the tool dialog. The returned task is not awaited, just as
        /// for parts.
        /// </summary>
        [Serializable()]
        internal sealed class ToolSelectorHandler : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>
        {
            public Fun.Blazor.IComponentHook hook;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ToolSelectorHandler(Fun.Blazor.IComponentHook hook) : base()
            {
                this.hook = hook;
            }
            public override Microsoft.FSharp.Core.Unit Invoke(int x)
            {
                System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit> a = Hooks.AddToolById(hook, x);
                return null;
            }
        }
        /// <summary>
        /// Node fragment over a sequence of fragments. It delegates to LoadingFragments.Sequence
        /// with the starting index and returns whatever index that call returns. ToolRequestorPanel
        /// uses it for the part and tool dialog buttons inside the button group.
        /// </summary>
        [Serializable()]
        internal sealed class RenderList
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerable<Fun.Blazor.NodeRenderFragment> renders;

            public RenderList(IEnumerable<Fun.Blazor.NodeRenderFragment> renders)
            {
                this.renders = renders;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(renders, comp, builder, index);
        }
        /// <summary>
        /// Adapts a node fragment to Blazor's RenderFragment delegate for ChildContent. The child
        /// tree is built in its own frame, so the fragment starts at 0 and the index it returns is
        /// not needed by anyone.
        /// </summary>
        [Serializable()]
        internal sealed class OptionalComponentRender
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment fragment;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public OptionalComponentRender(Fun.Blazor.NodeRenderFragment fragment, Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, (Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
            }
        }
        [Serializable()]
        internal sealed class ClickHandler
        {
            public Fun.Blazor.IComponentHook hook;

            public ClickHandler(Fun.Blazor.IComponentHook hook)
            {
                this.hook = hook;
            }
            /// <summary>
            /// A click starts the request submission. Its task is returned to Blazor, which awaits
            /// it and re-renders afterwards.
            /// </summary>
            internal Task Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs x)
            {
                return Hooks.SubmitRequest(hook);
            }
        }
        [Serializable()]
        internal sealed class CreateRequestButtonAttributes
        {
            public Fun.Blazor.IComponentHook hook;
            public bool isDisabled;

            public CreateRequestButtonAttributes(Fun.Blazor.IComponentHook hook, bool isDisabled)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
            }
            /// <summary>
            /// Colour, variant, disabled flag and click handler take four consecutive sequence
            /// numbers, starting at index.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", (object)MudBlazor.Color.Primary);
                int a, b;
                int c = index + 1;
                builder.AddAttribute(c, "Variant", (object)MudBlazor.Variant.Filled);
                b = c + 1;
                // Disabled is a bool captured when this object was built, and it holds until
                // CreateRequestButtonFactory builds a new one. With index 1: Color 1, Variant 2,
                // Disabled 3, OnClick 4, and 5 is returned.
                builder.AddAttribute(b, "Disabled", isDisabled);
                a = b + 1;
                builder.AddAttribute(a, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new ToolRequestorView.ClickHandler(hook).Invoke));
                return a + 1;
            }
        }
        /// <summary>
        /// Writes a fixed string as text content in one slot. The button caption is translated
        /// before this object is made, so it holds the text of that moment until the button is
        /// rebuilt.
        /// </summary>
        [Serializable()]
        internal sealed class TextContent
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;

            public TextContent(string text)
            {
                this.Text = text;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }
        /// <summary>
        /// RenderFragment body for the button's ChildContent. Like the other child-content bodies
        /// here it numbers from 0, because it writes into a separate frame, and it drops the index
        /// it gets back.
        /// </summary>
        [Serializable()]
        internal sealed class ButtonChildRender
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment content;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.AspNetCore.Components.IComponent comp;

            public ButtonChildRender(Fun.Blazor.NodeRenderFragment content, Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a = content.Invoke(comp, tb, 0);
            }
        }
        [Serializable()]
        internal sealed class ButtonWithChildContent
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment attrs;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment content;

            public ButtonWithChildContent(Fun.Blazor.AttrRenderFragment attrs, Fun.Blazor.NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }
            /// <summary>
            /// Opens a MudButton at index, runs the attribute fragment from index + 1 and puts
            /// ChildContent in the slot after the attributes. With CreateRequestButtonAttributes
            /// and index 4: button 4, attributes 5 to 8, ChildContent 9, and 10 returned.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudButton>(index);
                int a = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(a, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ToolRequestorView.ButtonChildRender(content, comp).Invoke));
                builder.CloseComponent();
                return a + 1;
            }
        }
        /// <summary>
        /// Bound to the disabled flag derived from the machine and the articles. It gives a
        /// constant fragment per flag value, so the button is rebuilt each time the flag changes,
        /// keeping the same hook for its click.
        /// </summary>
        [Serializable()]
        internal sealed class CreateRequestButtonFactory : Microsoft.FSharp.Core.FSharpFunc<bool, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal CreateRequestButtonFactory(Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n) : base()
            {
                this.hook = hook;
                this.i18n = i18n;
            }
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(bool isDisabled)
            {
                // The button is rebuilt each time the disabled flag changes. Its label is
                // translated at that moment.
                Fun.Blazor.AttrRenderFragment a = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.CreateRequestButtonAttributes(hook, isDisabled).Invoke);
                Fun.Blazor.NodeRenderFragment b;
                string c = i18n.tran("Widgets.ToolRequestor.CreateRequest");
                b = new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.TextContent(c).Invoke);
                return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.ButtonWithChildContent(a, b).Invoke));
            }
        }
        /// <summary>
        /// Maps "has articles" to "button disabled". The button is enabled only when articles are
        /// present and a machine is selected. With no articles it is always disabled, whatever the
        /// machine state.
        /// </summary>
        [Serializable()]
        internal sealed class IsDisabledPredicate : Microsoft.FSharp.Core.FSharpFunc<bool, bool>
        {
            public bool hasSelectedMachine;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal IsDisabledPredicate(bool hasSelectedMachine) : base()
            {
                this.hasSelectedMachine = hasSelectedMachine;
            }
            public override bool Invoke(bool hasRequest)
            {
                // Truth table: articles and a machine give false, so the button is enabled;
                // articles without a machine give true; no articles give true in both machine
                // cases.
                if (hasRequest)
                {
                    return !hasSelectedMachine;
                }
                return true;
            }
        }
        [Serializable()]
        internal sealed class HasArticlesPredicate : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<RequestArticle>, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal HasArticlesPredicate() : base()
            {
            }
            public override bool Invoke(Microsoft.FSharp.Collections.FSharpList<RequestArticle> x)
            {
                // For an F# list, the empty list is the only node whose TailOrNull is null. So
                // this returns true as soon as there is at least one article.
                return !((object)(x.TailOrNull) == null);
            }
            internal static readonly HasArticlesPredicate Instance = new HasArticlesPredicate();
        }
        /// <summary>
        /// The article list is read through the hook each time the machine flag changes. The result
        /// is true when the create button must be disabled.
        /// </summary>
        [Serializable()]
        internal sealed class CanRequestFactory : Microsoft.FSharp.Core.FSharpFunc<bool, FSharp.Data.Adaptive.IAdaptiveValue<bool>>
        {
            public Fun.Blazor.IComponentHook hook;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal CanRequestFactory(Fun.Blazor.IComponentHook hook) : base()
            {
                this.hook = hook;
            }
            public override FSharp.Data.Adaptive.IAdaptiveValue<bool> Invoke(bool hasSelectedMachine)
            {
                ToolRequestorView.IsDisabledPredicate isDisabled = new ToolRequestorView.IsDisabledPredicate(hasSelectedMachine);
                // This is the same article cell that the table reads, so adding or removing a row
                // updates the button state.
                FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Collections.FSharpList<RequestArticle>> articles = Hooks.UseSelectedArticles(hook);
                // Two maps run in sequence: the article list becomes a has-articles flag, then
                // that flag is combined with the captured machine flag. The whole chain is created
                // anew each time the bind above it delivers a new machine flag.
                return FSharp.Data.Adaptive.AValModule.map<bool, bool>(isDisabled, FSharp.Data.Adaptive.AValModule.map<Microsoft.FSharp.Collections.FSharpList<RequestArticle>, bool>(ToolRequestorView.HasArticlesPredicate.Instance, articles));
            }
        }
        [Serializable()]
        internal sealed class HasValuePredicate : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal HasValuePredicate() : base()
            {
            }
            public override bool Invoke(Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter> option)
            {
                // An F# None is represented as null, so a non-null option means a machine is
                // chosen.
                return ((object)(option) != null);
            }
            internal static readonly HasValuePredicate Instance = new HasValuePredicate();
        }
        [Serializable()]
        internal sealed class ToolRequestorPanel
        {
            public Fun.Blazor.IComponentHook hook;
            public LanriNor.Client.Components.IToolComponent toolComponent;
            public Fun.Blazor.I18n.I18n i18n;

            public ToolRequestorPanel(Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.IToolComponent toolComponent, Fun.Blazor.I18n.I18n i18n)
            {
                this.hook = hook;
                this.toolComponent = toolComponent;
                this.i18n = i18n;
            }
            /// <summary>
            /// The top toolbar: the machine picker, the notes field, a button group for adding
            /// parts and tools, a spacer, and the create-request button. The toolbar row is a
            /// wrapping flex row with an 8 px gap and 8 px padding on the left and right.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int a;
                int b = index + 1;
                int c;
                System.Text.StringBuilder e = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                Fun.Css.Internal.CombineKeyValue f;
                Fun.Css.Internal.CombineKeyValue i;
                string k;
                System.Text.StringBuilder n;
                try
                {
                    Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder fn = builder;
                    int id = b;
                    string @if = "style";
                    // The gap becomes "8px". The FlexGapStyle, PaddingLeftStyle and padding-right
                    // pieces are appended in order into the single pooled StringBuilder.
                    k = 8.ToString() + "px";
                    i = new Fun.Css.Internal.CombineKeyValue(new ToolRequestorView.FlexGapStyle(k).Invoke);
                    f = new Fun.Css.Internal.CombineKeyValue(new ToolRequestorView.PaddingLeftStyle(i).Invoke);
                    n = f.Invoke(e);
                    // The resulting style is "display: flex; flex-wrap: wrap; align-items: center;
                    // gap: 8px; padding-left: 8px; padding-right: 8px; ". FlexGapStyle writes
                    // first, PaddingLeftStyle next, and padding-right is appended here last.
                    fn.AddAttribute(id, @if, n.Append("padding-right").Append(": ").Append(8).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(e);
                }
                // Trace with index 0: the row div opens at 0 and its style takes 1, so the picker
                // and loader start at 2.
                c = b + 1;
                // The booking load state from Hooks.UseTransactions is bound through
                // TransactionsViewFactory, so the machine picker and the loader region are rebuilt
                // for every change of that state, and their combined fragment is invoked at c.
                Fun.Blazor.NodeRenderFragment p = Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>>, Fun.Blazor.NodeRenderFragment>(new ToolRequestorView.TransactionsViewFactory(hook, i18n), Hooks.UseTransactions(hook, null)));
                int q = p.Invoke(comp, builder, c);
                // The notes field gets its own 200 px wide div, opened at the index that the
                // picker and loader returned, so the two never share sequence numbers.
                builder.OpenElement(q, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int r, s;
                int t = q + 1;
                // The pooled StringBuilder is taken again for the second style, because the first
                // one went back to the pool in the earlier finally block.
                e = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(t, "style", e.Append("width").Append(": ").Append(200).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(e);
                }
                int u = t + 1;
                Fun.Blazor.DslAdaptive.AdaptiviewBuilder @in = Fun.Blazor.DslAdaptive.adapt;
                ToolRequestorView.TransactionNotesFactory @is = new ToolRequestorView.TransactionNotesFactory(i18n);
                // The notes persist in the store under a fixed key. They survive re-creation of
                // this component as long as the store does, and they start empty.
                FSharp.Data.Adaptive.ChangeableValue<string> v = ((Fun.Blazor.IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<string>("too-requester-" + "RequestNotes", "");
                Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> x = new ToolRequestorView.TextValueSetter(v);
                s = @in.Run(FSharp.Data.Adaptive.AValModule.bind<System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>, Fun.Blazor.NodeRenderFragment>(@is, FSharp.Data.Adaptive.AValModule.map<string, System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>>(new ToolRequestorView.TextBindingTupler(x), v))).Invoke(comp, builder, u);
                builder.CloseElement();
                r = s;
                // The button group opens at the index the notes div ended on. Within it, Variant
                // takes r + 1 and ChildContent r + 2, and the spacer follows at r + 3.
                builder.OpenComponent<MudBlazor.MudButtonGroup>(r);
                u = r + 1;
                // Both dialog buttons receive a handler that adds the picked item by id through
                // the hook. The fifth argument, set to false, is passed the same way to both.
                IEnumerable<Fun.Blazor.NodeRenderFragment> y = Microsoft.FSharp.Collections.FSharpList<Fun.Blazor.NodeRenderFragment>.Cons(toolComponent.PartSelectorDialogBtn(Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>.Some((Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>)new ToolRequestorView.PartSelectorHandler(hook)), (Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant>)null, (Microsoft.FSharp.Core.FSharpOption<MudBlazor.Color>)null, (Microsoft.FSharp.Core.FSharpOption<MudBlazor.Size>)null, Microsoft.FSharp.Core.FSharpOption<bool>.Some(false), (Microsoft.FSharp.Core.FSharpOption<bool>)null, (Microsoft.FSharp.Core.FSharpOption<string>)null, (Microsoft.FSharp.Core.FSharpOption<bool>)null), Microsoft.FSharp.Collections.FSharpList<Fun.Blazor.NodeRenderFragment>.Cons(toolComponent.ToolSelectorDialogBtn(Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>.Some((Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>)new ToolRequestorView.ToolSelectorHandler(hook)), (Microsoft.FSharp.Core.FSharpOption<MudBlazor.Variant>)null, (Microsoft.FSharp.Core.FSharpOption<MudBlazor.Color>)null, (Microsoft.FSharp.Core.FSharpOption<MudBlazor.Size>)null, Microsoft.FSharp.Core.FSharpOption<bool>.Some(false), (Microsoft.FSharp.Core.FSharpOption<bool>)null, (Microsoft.FSharp.Core.FSharpOption<string>)null, (Microsoft.FSharp.Core.FSharpOption<bool>)null), Microsoft.FSharp.Collections.FSharpList<Fun.Blazor.NodeRenderFragment>.Empty));
                Fun.Blazor.NodeRenderFragment @as = new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.RenderList(y).Invoke);
                builder.AddAttribute(u, "Variant", (object)MudBlazor.Variant.Outlined);
                int by = u + 1;
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder js = builder;
                int ls = by;
                string nr = "ChildContent";
                Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> ct = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                // ChildContent renders the button list through the component held in the option,
                // defaulting to null if that option were None.
                js.AddAttribute(ls, nr, new Microsoft.AspNetCore.Components.RenderFragment(new ToolRequestorView.OptionalComponentRender(@as, ct).Invoke));
                t = by + 1;
                builder.CloseComponent();
                s = t;
                // MudSpacer has no attributes and takes a single slot; it fills the free width of
                // the flex row, so the create button lands at the far end.
                builder.OpenComponent<MudBlazor.MudSpacer>(s);
                builder.CloseComponent();
                t = s + 1;
                Fun.Blazor.DslAdaptive.AdaptiviewBuilder on = Fun.Blazor.DslAdaptive.adapt;
                ToolRequestorView.CreateRequestButtonFactory @or = new ToolRequestorView.CreateRequestButtonFactory(hook, i18n);
                ToolRequestorView.CanRequestFactory pc = new ToolRequestorView.CanRequestFactory(hook);
                // This is the same selected-machine cell that MachineSelectorPanel writes to.
                // Sharing it is what lets choosing a machine enable the button.
                FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>> @do = Hooks.UseSelectedMachine(hook);
                // The chain runs in this order: selected machine, then "has value", then the
                // disabled flag, then the button. The button is rebuilt whenever either the
                // machine or the article list changes.
                a = on.Run(FSharp.Data.Adaptive.AValModule.bind<bool, Fun.Blazor.NodeRenderFragment>(@or, FSharp.Data.Adaptive.AValModule.bind<bool, bool>(pc, FSharp.Data.Adaptive.AValModule.map<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Logistics.CostCenter>, bool>(ToolRequestorView.HasValuePredicate.Instance, @do)))).Invoke(comp, builder, t);
                // The outer row div closes after the create button, and the index the button chain
                // returned is passed on to the caller as the next free number.
                builder.CloseElement();
                return a;
            }
        }
        [Serializable()]
        internal sealed class ArticleTable
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerable<Tuple<RequestArticle, int>> x;

            public ArticleTable(IEnumerable<Tuple<RequestArticle, int>> x)
            {
                this.x = x;
            }
            /// <summary>
            /// Attributes for the article table. They make it fill and scroll inside its flex
            /// parent, with a fixed header and horizontal scrolling. Breakpoint is written twice at
            /// consecutive sequence numbers.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a, b, c, e, f, i;
                System.Text.StringBuilder k = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", k.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").
                        Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").
                        Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").
                        Append("auto").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(k);
                }
                // Trace with index 0: style 0, Height 1, FixedHeader 2, Breakpoint 3,
                // HorizontalScrollbar 4, Breakpoint again 5, Items 6, and 7 returned. Items is the
                // row sequence this object was built with.
                i = index + 1;
                builder.AddAttribute(i, "Height", (object)"100%");
                f = i + 1;
                builder.AddAttribute(f, "FixedHeader", true);
                e = f + 1;
                builder.AddAttribute(e, "Breakpoint", (object)MudBlazor.Breakpoint.None);
                c = e + 1;
                builder.AddAttribute(c, "HorizontalScrollbar", true);
                b = c + 1;
                builder.AddAttribute(b, "Breakpoint", (object)MudBlazor.Breakpoint.None);
                a = b + 1;
                builder.AddAttribute(a, "Items", (object)x);
                return a + 1;
            }
        }
        /// <summary>
        /// Turns on row hover highlighting after the wrapped attributes, taking one slot in the
        /// table's chain.
        /// </summary>
        [Serializable()]
        internal sealed class HoverAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public HoverAttribute(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Hover", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Sets Elevation to 0, passed as a boxed int, after the wrapped attributes, so the table
        /// is drawn without a shadow.
        /// </summary>
        [Serializable()]
        internal sealed class ElevationAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public ElevationAttribute(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Elevation", (object)0);
                return a + 1;
            }
        }
        /// <summary>
        /// Sets Dense to true after the wrapped attributes, using the bool overload of
        /// AddAttribute, which makes rows more compact.
        /// </summary>
        [Serializable()]
        internal sealed class DenseAttribute
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public DenseAttribute(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Dense", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Passes the article-loading flag captured at construction as the table's Loading
        /// attribute. ArticleTableBinder rebuilds the table for each flag value, so this always
        /// holds the flag of that rebuild.
        /// </summary>
        [Serializable()]
        internal sealed class LoadingAttribute
        {
            public bool isLoadingArticle;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public LoadingAttribute(bool isLoadingArticle, Fun.Blazor.AttrRenderFragment render)
            {
                this.isLoadingArticle = isLoadingArticle;
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Loading", isLoadingArticle);
                return a + 1;
            }
        }
        /// <summary>
        /// Empty header cell. It needs no captured state, so it is a static method rather than an
        /// object; it opens and closes a MudTh and uses one slot.
        /// </summary>
        internal static class BlankHeaderCell
        {
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTh>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }
        /// <summary>
        /// Writes "display: flex; align-items: center; " as a style attribute in one slot. The
        /// pooled builder is returned in finally, so it goes back even when AddAttribute throws.
        /// </summary>
        internal static class CenteredFlexStyle
        {
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                System.Text.StringBuilder a = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", a.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(a);
                }
                return index + 1;
            }
        }
        [Serializable()]
        internal sealed class ArticlePhoto
        {
            public RequestArticle row;

            public ArticlePhoto(RequestArticle row)
            {
                this.row = row;
            }
            /// <summary>
            /// Picks the image endpoint by article kind. A tool assembly uses its NrValue and a
            /// part uses its id. Any row that is not an Assembly is cast to Part.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent c, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder b, int i)
            {
                string url;
                if (row is RequestArticle.Assembly)
                {
                    LanriNor.Client.Logistics.SmartBooker.AssemblyArticle assembly = ((RequestArticle.Assembly)row).item;
                    // The number replaces %P() in the path, so an assembly with NrValue 42 gives
                    // "/api/v1/Tools/42/Image".
                    url = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, int>("/api/v1/Tools/%P()/Image", new object[] { assembly.NrValue }, (Type[])null));
                }
                else
                {
                    // A part with id 7 gives "/api/v1/Parts/7/Image".
                    LanriNor.Client.Logistics.SmartBooker.PartArticle part = ((RequestArticle.Part)row).item;
                    url = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, int>("/api/v1/Parts/%P()/Image", new object[] { part.id }, (Type[])null));
                }
                // The thumbnail is 60×60, and 720×720 is passed as the larger size.
                return LanriNor.Client.Share.Photo.Viewer(url, 60, 60, Microsoft.FSharp.Core.FSharpOption<int>.Some(720), Microsoft.FSharp.Core.FSharpOption<int>.Some(720), (Microsoft.FSharp.Core.FSharpOption<int>)null, (Microsoft.FSharp.Core.FSharpOption<string>)null, (Microsoft.FSharp.Core.FSharpOption<string>)null).Invoke(c, b, i);
            }
        }
        /// <summary>
        /// RenderFragment body for a cell's ChildContent. It numbers from 0 in its own frame and
        /// drops the index it gets back.
        /// </summary>
        [Serializable()]
        internal sealed class TableCellChildRender
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment content;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.AspNetCore.Components.IComponent comp;

            public TableCellChildRender(Fun.Blazor.NodeRenderFragment content, Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a = content.Invoke(comp, tb, 0);
            }
        }
        /// <summary>
        /// Generic table cell: opens MudTd at index, runs the attributes from index + 1 and adds
        /// ChildContent at the index they return. With index 2 and one attribute: cell 2, attribute
        /// 3, ChildContent 4, and 5 returned.
        /// </summary>
        [Serializable()]
        internal sealed class TableCellWithChild
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment attrs;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment content;

            public TableCellWithChild(Fun.Blazor.AttrRenderFragment attrs, Fun.Blazor.NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTd>(index);
                int a = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(a, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ToolRequestorView.TableCellChildRender(content, comp).Invoke));
                builder.CloseComponent();
                return a + 1;
            }
        }
        [Serializable()]
        internal sealed partial class ArticleRowFallback : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<RequestArticle, int>, Fun.Blazor.NodeRenderFragment>
        {
            /// <summary>
            /// Shared stateless instance of a function from an (article, amount) pair to a node
            /// fragment, held in Instance.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ArticleRowFallback() : base()
            {
            }
            internal static readonly ArticleRowFallback Instance = new ArticleRowFallback();
        }
        [Serializable()]
        internal sealed class TypeHeaderContent
        {
            public Fun.Blazor.I18n.I18n i18n;

            public TypeHeaderContent(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
            /// <summary>
            /// The Type heading is translated each time the header renders and written at 0 within
            /// the header cell's own child frame.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                string b = i18n.tran("Widgets.ToolRequestor.Type");
                tb.AddContent(0, b);
                a = 1;
            }
        }
        [Serializable()]
        internal sealed class TypeHeaderCell
        {
            public Fun.Blazor.I18n.I18n i18n;

            public TypeHeaderCell(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
            /// <summary>
            /// Header cell pattern shared by the Type, Detail and Amount headers: MudTh at index,
            /// ChildContent at index + 1, and index + 2 returned.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTh>(index);
                builder.AddAttribute(index + 1, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ToolRequestorView.TypeHeaderContent(i18n).Invoke));
                builder.CloseComponent();
                return index + 2;
            }
        }
        [Serializable()]
        internal sealed class RowTitleContent
        {
            public Fun.Blazor.I18n.I18n i18n;
            public RequestArticle row;

            public RowTitleContent(Fun.Blazor.I18n.I18n i18n, RequestArticle row)
            {
                this.i18n = i18n;
                this.row = row;
            }
            /// <summary>
            /// The type column shows the translated tool title for assemblies and the part title
            /// for everything else.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                string title;
                if (row is RequestArticle.Assembly)
                {
                    title = i18n.tran("Domain.Tool.Title");
                    tb.AddContent(0, title);
                    a = 1;
                }
                else
                {
                    title = i18n.tran("Domain.Part.Title");
                    tb.AddContent(0, title);
                    a = 1;
                }
            }
        }
        [Serializable()]
        internal sealed class RowTitleCell
        {
            public Fun.Blazor.I18n.I18n i18n;
            public RequestArticle row;

            public RowTitleCell(Fun.Blazor.I18n.I18n i18n, RequestArticle row)
            {
                this.i18n = i18n;
                this.row = row;
            }
            /// <summary>
            /// Same two-slot pattern as the header cells, using MudTd with the row's title as its
            /// content.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTd>(index);
                builder.AddAttribute(index + 1, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ToolRequestorView.RowTitleContent(i18n, row).Invoke));
                builder.CloseComponent();
                return index + 2;
            }
        }
        [Serializable()]
        internal sealed class RowTitleRenderer : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<RequestArticle, int>, Fun.Blazor.NodeRenderFragment>
        {
            public Fun.Blazor.I18n.I18n i18n;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal RowTitleRenderer(Fun.Blazor.I18n.I18n i18n) : base()
            {
                this.i18n = i18n;
            }
            /// <summary>
            /// Column function over (article, amount) pairs. The title depends only on the
            /// article's kind, so the amount has no effect on this cell.
            /// </summary>
            public override Fun.Blazor.NodeRenderFragment Invoke(System.Tuple<RequestArticle, int> tupledArg)
            {
                RequestArticle a = tupledArg.Item1;
                int b = tupledArg.Item2;
                return new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.RowTitleCell(i18n, a).Invoke);
            }
        }
        [Serializable()]
        internal sealed class DetailHeaderContent
        {
            public Fun.Blazor.I18n.I18n i18n;

            public DetailHeaderContent(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                // The Detail heading is translated on each render of the header, in the same way
                // as the Type heading.
                string b = i18n.tran("Widgets.ToolRequestor.Detail");
                tb.AddContent(0, b);
                a = 1;
            }
        }
        [Serializable()]
        internal sealed class DetailHeaderCell
        {
            public Fun.Blazor.I18n.I18n i18n;

            public DetailHeaderCell(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
            /// <summary>
            /// Two slots: MudTh at index and ChildContent at index + 1.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTh>(index);
                builder.AddAttribute(index + 1, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ToolRequestorView.DetailHeaderContent(i18n).Invoke));
                builder.CloseComponent();
                return index + 2;
            }
        }
        [Serializable()]
        internal sealed class RowDetailContent
        {
            public RequestArticle row;

            public RowDetailContent(RequestArticle row)
            {
                this.row = row;
            }
            /// <summary>
            /// The detail column shows an assembly's number, or a part's mid.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                if (row is RequestArticle.Assembly)
                {
                    LanriNor.Client.Logistics.SmartBooker.AssemblyArticle assembly = ((RequestArticle.Assembly)row).item;
                    int nr = assembly.NrValue;
                    // The number is passed as object, so Blazor renders its string form, for
                    // example 42 as "42".
                    tb.AddContent(0, (object)nr);
                    a = 1;
                }
                else
                {
                    LanriNor.Client.Logistics.SmartBooker.PartArticle part = ((RequestArticle.Part)row).item;
                    string mid = part.mid;
                    tb.AddContent(0, mid);
                    a = 1;
                }
            }
        }
        [Serializable()]
        internal sealed class RowDetailCell
        {
            public RequestArticle row;

            public RowDetailCell(RequestArticle row)
            {
                this.row = row;
            }
            /// <summary>
            /// Two-slot MudTd carrying the detail text for this row.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTd>(index);
                builder.AddAttribute(index + 1, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ToolRequestorView.RowDetailContent(row).Invoke));
                builder.CloseComponent();
                return index + 2;
            }
        }
        [Serializable()]
        internal sealed class RowDetailRenderer : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<RequestArticle, int>, Fun.Blazor.NodeRenderFragment>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal RowDetailRenderer() : base()
            {
            }
            /// <summary>
            /// Column function for the detail column. It captures nothing, so one shared Instance
            /// serves every row.
            /// </summary>
            public override Fun.Blazor.NodeRenderFragment Invoke(System.Tuple<RequestArticle, int> tupledArg)
            {
                RequestArticle a = tupledArg.Item1;
                int b = tupledArg.Item2;
                return new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.RowDetailCell(a).Invoke);
            }
            internal static readonly RowDetailRenderer Instance = new RowDetailRenderer();
        }
        [Serializable()]
        internal sealed class AmountHeaderContent
        {
            public Fun.Blazor.I18n.I18n i18n;

            public AmountHeaderContent(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                // The Amount heading is translated on each render of the header cell.
                string b = i18n.tran("Widgets.ToolRequestor.Amount");
                tb.AddContent(0, b);
                a = 1;
            }
        }
        [Serializable()]
        internal sealed class AmountHeaderCell
        {
            public Fun.Blazor.I18n.I18n i18n;

            public AmountHeaderCell(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
            /// <summary>
            /// Two slots: MudTh at index and ChildContent at index + 1.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTh>(index);
                builder.AddAttribute(index + 1, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ToolRequestorView.AmountHeaderContent(i18n).Invoke));
                builder.CloseComponent();
                return index + 2;
            }
        }
        [Serializable()]
        internal sealed class AmountChangedHandler
        {
            public Fun.Blazor.IComponentHook hook;
            public RequestArticle row;

            public AmountChangedHandler(Fun.Blazor.IComponentHook hook, RequestArticle row)
            {
                this.hook = hook;
                this.row = row;
            }
            /// <summary>
            /// Every edit in the amount field passes the new amount to AddArticle for this row.
            /// </summary>
            internal void Invoke(int amount)
            {
                Hooks.AddArticle(hook, row, amount);
            }
        }
        [Serializable()]
        internal sealed class AmountInputContent
        {
            public Fun.Blazor.IComponentHook hook;
            public RequestArticle row;
            public int amount;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.AspNetCore.Components.IComponent comp;

            public AmountInputContent(Fun.Blazor.IComponentHook hook, RequestArticle row, int amount, Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.hook = hook;
                this.row = row;
                this.amount = amount;
                this.comp = comp;
            }
            /// <summary>
            /// Each cell renders inside its own RenderFragment, so its sequence numbers start again
            /// at 0.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int a;
                MudBlazor.DslCE.MudInputBuilder<int> inputBuilder = new MudBlazor.DslCE.MudInputBuilder<int>();
                tb.OpenComponent<MudBlazor.MudInput<int>>(0);
                // A numeric input numbered from 0: component 0, InputType 1, Value 2, ValueChanged
                // 3. Value is the amount from the row pair, which is 0 when the article has no
                // entry in the amount map.
                tb.AddAttribute(1, "InputType", (object)MudBlazor.InputType.Number);
                int c, e;
                int f = 2;
                tb.AddAttribute(f, "Value", amount);
                e = f + 1;
                tb.AddAttribute(e, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(comp, new ToolRequestorView.AmountChangedHandler(hook, row).Invoke));
                c = e + 1;
                tb.CloseComponent();
                a = c;
            }
        }
        [Serializable()]
        internal sealed class AmountCell
        {
            public Fun.Blazor.IComponentHook hook;
            public RequestArticle row;
            public int amount;

            public AmountCell(Fun.Blazor.IComponentHook hook, RequestArticle row, int amount)
            {
                this.hook = hook;
                this.row = row;
                this.amount = amount;
            }
            /// <summary>
            /// Cell for the amount column. It hands comp to the input so the change callback
            /// targets the component that owns this render.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTd>(index);
                builder.AddAttribute(index + 1, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ToolRequestorView.AmountInputContent(hook, row, amount, comp).Invoke));
                builder.CloseComponent();
                return index + 2;
            }
        }
        [Serializable()]
        internal sealed class AmountRenderer : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<RequestArticle, int>, Fun.Blazor.NodeRenderFragment>
        {
            public Fun.Blazor.IComponentHook hook;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal AmountRenderer(Fun.Blazor.IComponentHook hook) : base()
            {
                this.hook = hook;
            }
            /// <summary>
            /// Unlike the title and detail columns, this one uses both halves of the pair: the
            /// article to know which row to update and the amount to show in the input.
            /// </summary>
            public override Fun.Blazor.NodeRenderFragment Invoke(System.Tuple<RequestArticle, int> tupledArg)
            {
                RequestArticle a = tupledArg.Item1;
                int b = tupledArg.Item2;
                return new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.AmountCell(hook, a, b).Invoke);
            }
        }
        internal static class PlaceholderHeaderCell
        {
            /// <summary>
            /// Same body as BlankHeaderCell: an empty MudTh in one slot.
            /// </summary>
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTh>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }
        [Serializable()]
        internal sealed class DeleteClickHandler
        {
            public Fun.Blazor.IComponentHook hook;
            public RequestArticle row;

            public DeleteClickHandler(Fun.Blazor.IComponentHook hook, RequestArticle row)
            {
                this.hook = hook;
                this.row = row;
            }
            /// <summary>
            /// Removes this row's article through the hook.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
            {
                Hooks.RemoveArticle(hook, row);
            }
        }
        [Serializable()]
        internal sealed class DeleteIconButton
        {
            public Fun.Blazor.IComponentHook hook;
            public RequestArticle row;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.AspNetCore.Components.IComponent comp;

            public DeleteIconButton(Fun.Blazor.IComponentHook hook, RequestArticle row, Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.hook = hook;
                this.row = row;
                this.comp = comp;
            }
            /// <summary>
            /// A trash icon button wired to remove this row.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                tb.OpenComponent<MudBlazor.MudIconButton>(0);
                tb.AddAttribute(1, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>");
                int a, b;
                int c = 2;
                // Slots run 0 for the button, 1 for Icon and 2 for OnClick. The callback is
                // created against comp, so the owning component re-renders after the row is
                // removed.
                tb.AddAttribute(c, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new ToolRequestorView.DeleteClickHandler(hook, row).Invoke));
                b = c + 1;
                tb.CloseComponent();
                a = b;
            }
        }
        [Serializable()]
        internal sealed class DeleteCell
        {
            public Fun.Blazor.IComponentHook hook;
            public RequestArticle row;

            public DeleteCell(Fun.Blazor.IComponentHook hook, RequestArticle row)
            {
                this.hook = hook;
                this.row = row;
            }
            /// <summary>
            /// Two-slot MudTd holding the delete button for this row.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTd>(index);
                builder.AddAttribute(index + 1, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ToolRequestorView.DeleteIconButton(hook, row, comp).Invoke));
                builder.CloseComponent();
                return index + 2;
            }
        }
        [Serializable()]
        internal sealed class DeleteCellRenderer : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<RequestArticle, int>, Fun.Blazor.NodeRenderFragment>
        {
            public Fun.Blazor.IComponentHook hook;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal DeleteCellRenderer(Fun.Blazor.IComponentHook hook) : base()
            {
                this.hook = hook;
            }
            /// <summary>
            /// Column function for the delete column. It keeps the hook so each button can remove
            /// its own article.
            /// </summary>
            public override Fun.Blazor.NodeRenderFragment Invoke(System.Tuple<RequestArticle, int> tupledArg)
            {
                RequestArticle a = tupledArg.Item1;
                int b = tupledArg.Item2;
                return new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.DeleteCell(hook, a).Invoke);
            }
        }
        [Serializable()]
        internal sealed partial class ArticleTableRender
        {
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public bool isLoadingArticle;
            public Microsoft.FSharp.Collections.FSharpList<Tuple<RequestArticle, int>> datas;

            /// <summary>
            /// Holds everything one table render needs: the hook for row actions, translations for
            /// headings, the loading flag, the rows and the table builder kept in TableBuilder.
            /// </summary>
            public ArticleTableRender(Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool isLoadingArticle, Microsoft.FSharp.Collections.FSharpList<System.Tuple<LanriNor.Client.Logistics.ToolRequestor.RequestArticle, int>> datas, MudBlazor.DslCE.DraftsBuilder<System.Tuple<RequestArticle, int>> tableBuilder)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.isLoadingArticle = isLoadingArticle;
                this.datas = datas;
                TableBuilder = tableBuilder;
            }
        }
        [Serializable()]
        internal sealed class ArticleTableFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tuple<RequestArticle, int>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public bool isLoadingArticle;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ArticleTableFactory(Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool isLoadingArticle) : base()
            {
                this.hook = hook;
                this.i18n = i18n;
                this.isLoadingArticle = isLoadingArticle;
            }
            /// <summary>
            /// Called with each new list of (article, amount) rows. A new table builder and render
            /// object are made per call and wrapped as a constant, so the table fragment is rebuilt
            /// when the rows change, using the loading flag captured when this factory was made.
            /// </summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Microsoft.FSharp.Collections.FSharpList<Tuple<RequestArticle, int>> datas)
            {
                MudBlazor.DslCE.DraftsBuilder<System.Tuple<RequestArticle, int>> tableBuilder = new MudBlazor.DslCE.DraftsBuilder<System.Tuple<RequestArticle, int>>();
                return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.ArticleTableRender(hook, i18n, isLoadingArticle, datas, tableBuilder).Invoke));
            }
        }
        [Serializable()]
        internal sealed class ArticleAmountTupler : Microsoft.FSharp.Core.FSharpFunc<RequestArticle, System.Tuple<RequestArticle, int>>
        {
            public Microsoft.FSharp.Collections.FSharpMap<RequestArticle, int> amounts;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ArticleAmountTupler(Microsoft.FSharp.Collections.FSharpMap<RequestArticle, int> amounts) : base()
            {
                this.amounts = amounts;
            }
            /// <summary>
            /// Pairs each article with its amount. An article missing from the amount map is shown
            /// with 0.
            /// </summary>
            public override System.Tuple<RequestArticle, int> Invoke(RequestArticle article)
            {
                RequestArticle current = article;
                // With amounts {A: 3}, article A gives (A, 3) and article B gives (B, 0). TryFind
                // returns None, which is null, when the key is absent.
                Microsoft.FSharp.Core.FSharpOption<int> opt = Microsoft.FSharp.Collections.MapModule.TryFind<RequestArticle, int>(article, amounts);
                int amount;
                if (opt != null)
                {
                    amount = opt.Value;
                }
                else
                {
                    amount = 0;
                }
                return new System.Tuple<RequestArticle, int>(current, amount);
            }
        }
        [Serializable()]
        internal sealed class ArticleAmountsMapper : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpMap<RequestArticle, int>, Microsoft.FSharp.Collections.FSharpList<Tuple<RequestArticle, int>>>
        {
            public Microsoft.FSharp.Collections.FSharpList<RequestArticle> requestArticles;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ArticleAmountsMapper(Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Logistics.ToolRequestor.RequestArticle> requestArticles) : base()
            {
                this.requestArticles = requestArticles;
            }
            /// <summary>
            /// Keeps the order of the selected article list. The amount map only supplies numbers
            /// and never adds or drops rows.
            /// </summary>
            public override Microsoft.FSharp.Collections.FSharpList<Tuple<RequestArticle, int>> Invoke(Microsoft.FSharp.Collections.FSharpMap<RequestArticle, int> amounts)
            {
                // For articles [A; B] and amounts {A: 3, C: 5}, the rows are [(A, 3); (B, 0)]. C
                // gets no row because it is not in the article list.
                return Microsoft.FSharp.Collections.ListModule.Map<RequestArticle, System.Tuple<RequestArticle, int>>(new ToolRequestorView.ArticleAmountTupler(amounts), requestArticles);
            }
        }
        [Serializable()]
        internal sealed class ArticleAmountsAdaptive : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<RequestArticle>, FSharp.Data.Adaptive.IAdaptiveValue<Microsoft.FSharp.Collections.FSharpList<Tuple<RequestArticle, int>>>>
        {
            public Fun.Blazor.IComponentHook hook;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ArticleAmountsAdaptive(Fun.Blazor.IComponentHook hook) : base()
            {
                this.hook = hook;
            }
            /// <summary>
            /// For a fixed article list this maps the amount cell from
            /// Hooks.UseSelectedArticleAmounts. A change in amounts alone recomputes the rows over
            /// the same list, while a new list leads to a new mapping through the bind above.
            /// </summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<Microsoft.FSharp.Collections.FSharpList<Tuple<RequestArticle, int>>> Invoke(Microsoft.FSharp.Collections.FSharpList<RequestArticle> requestArticles)
            {
                return FSharp.Data.Adaptive.AValModule.map<Microsoft.FSharp.Collections.FSharpMap<RequestArticle, int>, Microsoft.FSharp.Collections.FSharpList<Tuple<RequestArticle, int>>>(new ToolRequestorView.ArticleAmountsMapper(requestArticles), Hooks.UseSelectedArticleAmounts(hook));
            }
        }
        /// <summary>
        /// The table depends on three things: the loading flag, the article list and the amount
        /// map. A change to any one of them rebuilds the table fragment.
        /// </summary>
        [Serializable()]
        internal sealed class ArticleTableBinder : Microsoft.FSharp.Core.FSharpFunc<bool, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ArticleTableBinder(Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n) : base()
            {
                this.hook = hook;
                this.i18n = i18n;
            }
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(bool isLoadingArticle)
            {
                // The binds nest the inputs with the loading flag outermost, then the article
                // list, then the amounts. A flag change rebuilds the whole inner chain, a list
                // change rebuilds the amount mapping, and an amount change only recomputes the
                // rows.
                return FSharp.Data.Adaptive.AValModule.bind<Microsoft.FSharp.Collections.FSharpList<Tuple<RequestArticle, int>>, Fun.Blazor.NodeRenderFragment>(new ToolRequestorView.ArticleTableFactory(hook, i18n, isLoadingArticle), FSharp.Data.Adaptive.AValModule.bind<Microsoft.FSharp.Collections.FSharpList<RequestArticle>, Microsoft.FSharp.Collections.FSharpList<Tuple<RequestArticle, int>>>(new ToolRequestorView.ArticleAmountsAdaptive(hook), Hooks.UseSelectedArticles(hook)));
            }
        }
        [Serializable()]
        internal sealed class ToolbarTableLayout
        {
            public Fun.Blazor.NodeRenderFragment toolbar;
            public Fun.Blazor.NodeRenderFragment table;

            public ToolbarTableLayout(Fun.Blazor.NodeRenderFragment toolbar, Fun.Blazor.NodeRenderFragment table)
            {
                this.toolbar = toolbar;
                this.table = table;
            }
            /// <summary>
            /// A full-height column with the toolbar in a padded top box and the table beneath it.
            /// The outer div hides overflow, so scrolling happens only inside the table.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int a;
                int b = index + 1;
                int c;
                System.Text.StringBuilder e = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(b, "style", e.Append("height").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").
                        Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("align-items").
                        Append(": ").Append("stretch").Append("; ").Append("overflow").Append(": ").Append("hidden").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(e);
                }
                c = b + 1;
                builder.OpenElement(c, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int f, i;
                int k = c + 1;
                e = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(k, "style", e.Append("padding: ").Append(4).Append("px ").Append(8).Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(e);
                }
                // Trace with index 0: outer div 0, its style 1, inner div 2, and its style
                // "padding: 4px 8px; " at 3, which is 4 px top and bottom and 8 px left and right.
                // The toolbar starts at 4.
                int n = k + 1;
                i = toolbar.Invoke(comp, builder, n);
                builder.CloseElement();
                f = i;
                // The table continues from the sequence number that the toolbar returned, after
                // the inner div has been closed.
                a = table.Invoke(comp, builder, f);
                builder.CloseElement();
                return a;
            }
        }
        /// <summary>
        /// Builds the whole screen from the hook and the tool component. The toolbar panel sits on
        /// top and the adaptive article table below it.
        /// </summary>
        [Serializable()]
        internal sealed class RequestorViewFactory : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<Fun.Blazor.IComponentHook, LanriNor.Client.Components.IToolComponent>, System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment>>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal RequestorViewFactory() : base()
            {
            }
            public override System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment> Invoke(System.Tuple<Fun.Blazor.IComponentHook, LanriNor.Client.Components.IToolComponent> x)
            {
                Fun.Blazor.IComponentHook a = x.Item1;
                LanriNor.Client.Components.IToolComponent b = x.Item2;
                // Validity watching is started only after the first render, once the component
                // exists in the DOM. The subscription is tied to the hook's OnFirstAfterRender
                // observable.
                Microsoft.FSharp.Control.CommonExtensions.AddToObservable<Microsoft.FSharp.Core.Unit>((System.IObservable<Microsoft.FSharp.Core.Unit>)a.OnFirstAfterRender, new ToolRequestorView.FirstRenderHandler(a));
                // The translations are read once here, and the same instance goes to both the
                // panel and the table.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(a)).Value;
                Fun.Blazor.NodeRenderFragment render1 = new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.ToolRequestorPanel(a, b, i18n).Invoke);
                // Store values are looked up by key, so the "too-requester-" prefix must match
                // every other place that reads the article-loading flag. The initial value of
                // false shows the table as not loading.
                Fun.Blazor.NodeRenderFragment render2 = Fun.Blazor.DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.bind<bool, Fun.Blazor.NodeRenderFragment>(new ToolRequestorView.ArticleTableBinder(a, i18n), ((Fun.Blazor.IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(a)).CreateCVal<bool>("too-requester-" + "IsLoadingArticle", false)));
                // The view is built synchronously, so the returned task is already complete. The
                // toolbar panel is the first fragment and the adaptive table the second.
                return Task.FromResult<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new ToolRequestorView.ToolbarTableLayout(render1, render2).Invoke));
            }
            /// <summary>
            /// Stateless, so this one shared instance is passed as RenderFn on every render of
            /// RequestorHost.
            /// </summary>
            internal static readonly RequestorViewFactory Instance = new RequestorViewFactory();
        }
        /// <summary>
        /// Entry point of the screen. It mounts a DIComponent that supplies the component hook and
        /// the tool component, and hands it RequestorViewFactory as the render function.
        /// </summary>
        internal static class RequestorHost
        {
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<Fun.Blazor.DIComponent<Tuple<Fun.Blazor.IComponentHook, LanriNor.Client.Components.IToolComponent>>>(index);
                int a;
                int b = index + 1;
                Fun.Blazor.AttrRenderFragment c;
                // A fresh Guid is taken on every render, so the key never matches the previous
                // one. Blazor therefore throws away the DIComponent and builds a new instance each
                // time this host renders, instead of updating the existing one.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                c = new Fun.Blazor.AttrRenderFragment(new ToolRequestorView.KeySetter(key).Invoke);
                // Trace with index 0: the DIComponent opens at 0, and KeySetter uses no slot, so i
                // is 1. RenderFn goes to 1, IsStatic to 2, and 3 is returned.
                int i = c.Invoke(comp, builder, b);
                builder.AddAttribute(i, "RenderFn", ToolRequestorView.RequestorViewFactory.Instance);
                int k = i + 1;
                // With IsStatic set to false, the DIComponent re-renders when its inputs change
                // rather than rendering only once.
                builder.AddAttribute(k, "IsStatic", false);
                a = k + 1;
                builder.CloseComponent();
                return a;
            }
        }
    }
}
