/*
 * Renders a searchable location tree with MudBlazor: a text field whose text decides which
 * locations appear, an optional add button, a loading bar and a tree that expands on demand.
 * LocationTreeComponent mounts a DI component. That component's render task creates per-hook state
 * (a filter cell, translations, a one-shot flag) and subscribes to the selected id.
 * TreeNodesBuilder and the two bind layers under it rebuild the node list when the loaded
 * locations, the filter text or the selected id change. Most nested classes are small render
 * steps: each calls the step it wraps, adds one attribute at the returned sequence number and
 * returns the next number, so attribute order follows the wrapping order.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using LanriNor.Client;
using Fun.Blazor;
using LanriNor.Client.Share;
using Fun.Result;
using LanriNor.Client.Process.Location;
using MudBlazor;
using MudBlazor.DslCE;
using static LanriNor.Client.Share.BasicControls;

namespace ToolDuploColumns
{
    internal static partial class LocationTreeBuilder
    {
        /// <summary>
        /// Copies the name of the location with the given id into the filter cell, so the search
        /// box shows that location. It reads the list the locations hook holds right now. If no
        /// list is loaded or no location has that id, the filter is left unchanged. Example: the
        /// list holds a location with id 4 named "Hall" and id is 4, so the filter becomes "Hall";
        /// with id 99 nothing changes.
        /// </summary>
        internal static void ApplySelectedLocation(Fun.Blazor.IComponentHook hook, FSharp.Data.Adaptive.ChangeableValue<string> filterStr, int id)
        {
            FSharpOption<LanriNor.Share.Process.MlocationDetail> FSharpOption_locationDetail_;
            FSharpOption<FSharpList<LanriNor.Share.Process.MlocationDetail>> _this;
            // Passes null as the second argument, unlike AddButtonHandler, which passes
            // Some(true). Only the current value is read here and nothing is subscribed.
            var loadingState = LanriNor.Client.Components.Hooks_AppBasic.LocationsHook(hook, null).Value;

            // Tag 2 is the Loaded case and tag 3 the Reloading case, as the casts below show. Both
            // carry a list, so a match can still be found in the previous data while a reload
            // runs. Any other tag falls to null, which is F# None.
            switch (loadingState.Tag)
            {
                case 2:
                    var loaded = (Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>.Loaded)loadingState;
                    _this = FSharpOption<FSharpList<LanriNor.Share.Process.MlocationDetail>>.Some(loaded.Item);
                    break;
                case 3:
                    var reloading = (Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>.Reloading)loadingState;
                    _this = FSharpOption<FSharpList<LanriNor.Share.Process.MlocationDetail>>.Some(reloading.Item);
                    break;
                default:
                    {
                        _this = null;
                        break;
                    }
            }
            // A missing list is treated as an empty list, so TryFind below always gets a sequence.
            // On an empty list TryFind returns None and the method returns early.
            FSharpList<LanriNor.Share.Process.MlocationDetail> _this_1 = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.MlocationDetail>.Empty;
            FSharpList<LanriNor.Share.Process.MlocationDetail> flat_this = 
                (_this != null) ? _this.Value : _this_1;
            // TryFind returns the first location whose LocationId equals id. If ids repeat, only
            // the first one in list order is used.
            FSharpOption_locationDetail_  = Microsoft.FSharp.Collections.SeqModule.TryFind<LanriNor.Share.Process.MlocationDetail>(new LocationIdMatcher(id), 
                flat_this);
            if (FSharpOption_locationDetail_ == null)
                {
                    return;
                }
                LanriNor.Share.Process.MlocationDetail FSharpOption_locationDetail_2 = FSharpOption_locationDetail_.Value;
                string name = FSharpOption_locationDetail_2.Name;
                // The write is wrapped in transact because a ChangeableValue must change inside a
                // transaction for its dependents, such as the bound filter text, to be marked out
                // of date and evaluated again.
                FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new FilterTextSetter(filterStr, name));
        }

        /// <summary>
        /// Builds the render fragment for one tree item by capturing every argument in a
        /// TreeItemRenderer. The selection flag is fixed here. It is true only when selectedId is
        /// Some and equals the item's LocationId: selectedId Some 7 marks item 7 as selected, while
        /// None marks no item. unitVar0 is ignored.
        /// </summary>
        internal static Fun.Blazor.NodeRenderFragment BuildTreeItem(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem, Microsoft.FSharp.Core.FSharpOption<bool> allowEdit, Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr, Microsoft.FSharp.Core.FSharpOption<int> selectedId, LanriNor.Share.Process.MlocationDetail item, Microsoft.FSharp.Core.FSharpRef<bool> isAutoLoadedSelectedIdFirstTime, Microsoft.FSharp.Core.Unit unitVar0)
        {
                return new Fun.Blazor.NodeRenderFragment(new TreeItemRenderer(onSelect, canExpandItem, allowEdit, hook, i18n, rootLocation, setFilterStr, item, isAutoLoadedSelectedIdFirstTime, (selectedId != null) && (selectedId.Value == item.LocationId)).Invoke);
        }

        /// <summary>
        /// Predicate for the TryFind in ApplySelectedLocation. It holds the id to look for.
        /// </summary>
        [Serializable]
        internal sealed class LocationIdMatcher : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>
        {
            /// <summary>
            /// Id compared against each location's LocationId.
            /// </summary>
            public int TargetLocationId;

            [DebuggerNonUserCode]
            internal LocationIdMatcher(int id)
            {
                this.TargetLocationId = id;
            }

            /// <summary>
            /// Exact integer comparison; no other field of the location is looked at.
            /// </summary>
            public override bool Invoke(LanriNor.Share.Process.MlocationDetail x)
            {
                return x.LocationId == this.TargetLocationId;
            }
        }

        /// <summary>
        /// Deferred action that ApplySelectedLocation runs inside transact. It sets the filter cell
        /// to the captured location name when the transaction runs, not when the object is built.
        /// </summary>
        [Serializable]
        internal sealed class FilterTextSetter : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Adaptive cell shared with the search field binding, so a write here changes the text
            /// shown in the box.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<string> filterStr;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string FilterText;

            [DebuggerNonUserCode]
            internal FilterTextSetter(FSharp.Data.Adaptive.ChangeableValue<string> filterStr, string x)
            {
                this.filterStr = filterStr;
                this.FilterText = x;
            }

            /// <summary>
            /// Returns null, the F# unit value, as the FSharpFunc signature requires.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                this.filterStr.Value = this.FilterText;
                return null;
            }
        }

        /// <summary>
        /// Callback that TreeRenderTask attaches to the selected-id adaptive value. It shares the
        /// one-shot flag with ItemClickHandler through the same FSharpRef instance.
        /// </summary>
        [Serializable]
        internal sealed class SelectedIdHandler : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// The hook gives ApplySelectedLocation access to the locations hook.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;
            public FSharp.Data.Adaptive.ChangeableValue<string> filterStr;
            public Microsoft.FSharp.Core.FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;

            [DebuggerNonUserCode]
            internal SelectedIdHandler(Fun.Blazor.IComponentHook hook, FSharp.Data.Adaptive.ChangeableValue<string> filterStr, Microsoft.FSharp.Core.FSharpRef<bool> isAutoLoadedSelectedIdFirstTime)
            {
                this.hook = hook;
                this.filterStr = filterStr;
                this.isAutoLoadedSelectedIdFirstTime = isAutoLoadedSelectedIdFirstTime;
            }

            /// <summary>
            /// Acts only the first time a Some id arrives while the flag is still true. The flag is
            /// cleared before the filter is set, so later id changes leave the user's filter text
            /// alone. None values do nothing, and so do calls after the flag is cleared, including
            /// after any item click. Example: a first callback with Some 12 sets the filter to
            /// location 12's name; a second callback with Some 15 does nothing.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpOption<int> x)
            {
                if (x != null)
                {
                    FSharpOption<int> FSharpOption_int_ = x;
                    if (this.isAutoLoadedSelectedIdFirstTime.contents)
                    {
                        int value = FSharpOption_int_.Value;
                        this.isAutoLoadedSelectedIdFirstTime.contents = false;
                        LocationTreeBuilder.ApplySelectedLocation(this.hook, this.filterStr, value);
                        return null;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Singleton predicate that picks the location with LocationId 1. TreeNodesBuilder uses the
        /// match as the tree's root item and as rootLocation. When nothing matches, the tree starts
        /// empty and the add button appears.
        /// </summary>
        [Serializable]
        internal sealed class RootLocationPredicate : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>
        {
            internal static readonly LocationTreeBuilder.RootLocationPredicate Instance;

            [DebuggerNonUserCode]
            internal RootLocationPredicate()
            {
            }

            public override bool Invoke(LanriNor.Share.Process.MlocationDetail x)
            {
                return x.LocationId == 1;
            }

            /// <summary>
            /// The static constructor builds one shared instance, so callers use Instance instead
            /// of allocating a new predicate each time.
            /// </summary>
            static RootLocationPredicate()
            {
                LocationTreeBuilder.RootLocationPredicate.Instance = new RootLocationPredicate();
            }
        }

        /// <summary>
        /// Render step that adds the text field's Label attribute. It wraps no other step, so it
        /// starts FindLocationField's chain and writes at the index it is given.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LabelAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string LabelText;

            public LabelAttribute(string x)
            {
                this.LabelText = x;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", (object)this.LabelText);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapter that turns the F# setter into a plain Action&lt;string&gt; for
        /// EventCallback.Factory.Create.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FilterChangedHandler
        {
            public FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr;

            public FilterChangedHandler(FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr)
            {
                this.setFilterStr = setFilterStr;
            }

            internal void Invoke(string delegateArg0)
            {
                this.setFilterStr.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Render step that binds the text field both ways. Value carries the filter text captured
        /// at this render, and ValueChanged sends each edit back through the setter.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueBinding
        {
            public FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr;
            public string filterStr;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public ValueBinding(FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr, string filterStr, Fun.Blazor.AttrRenderFragment render)
            {
                this.setFilterStr = setFilterStr;
                this.filterStr = filterStr;
                this.render = render;
            }

            /// <summary>
            /// Uses two sequence numbers after the inner step. Example: if the Label step is given
            /// 2, it returns 3, Value goes at 3, ValueChanged at 4, and 5 is returned. The callback
            /// gets comp as its receiver, so Blazor renders that component again after the handler
            /// runs.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Value", (object)this.filterStr);
                // "Value" and "Changed" are joined into the ValueChanged parameter name that pairs
                // with Value.
                builder.AddAttribute<string>(num + 1, string.Concat("Value", "Changed"), Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(comp, new Action<string>(new FilterChangedHandler(this.setFilterStr).Invoke)));
                return num + 2;
            }
        }

        /// <summary>
        /// Render step that puts the text field's adornment at the start position.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AdornmentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public AdornmentRenderer(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Adornment", (object)MudBlazor.Adornment.Start);
                return num + 1;
            }
        }

        /// <summary>
        /// Render step that sets the adornment icon to a fixed SVG markup string, passed through
        /// unchanged.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AdornmentIconRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public AdornmentIconRenderer(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "AdornmentIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
                return num + 1;
            }
        }

        /// <summary>
        /// Render step that gives the text field dense margins.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MarginRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public MarginRenderer(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Margin", (object)MudBlazor.Margin.Dense);
                return num + 1;
            }
        }

        /// <summary>
        /// Render step that gives the text field the outlined variant.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class VariantRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public VariantRenderer(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Variant", (object)MudBlazor.Variant.Outlined);
                return num + 1;
            }
        }

        /// <summary>
        /// Render step that adds DebounceInterval. MudTextField reads it in milliseconds, so with
        /// the 500 that FindLocationField passes, the setter fires only after typing pauses for
        /// half a second, not on every key.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DebounceIntervalRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double DebounceValue;

            public DebounceIntervalRenderer(Fun.Blazor.AttrRenderFragment render, double x)
            {
                this.render = render;
                this.DebounceValue = x;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "DebounceInterval", (object)this.DebounceValue);
                return num + 1;
            }
        }

        /// <summary>
        /// Render step that turns on the field's clear button; ClearClickHandler handles its click.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClearableRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public ClearableRenderer(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Clearable", true);
                return num + 1;
            }
        }

        /// <summary>
        /// Handler for the clear button. It first reports no selection to the caller, then empties
        /// the filter text, so the tree returns to its unfiltered state with nothing selected.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClearClickHandler
        {
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr;

            public ClearClickHandler(FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr)
            {
                this.onSelect = onSelect;
                this.setFilterStr = setFilterStr;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0)
            {
                // Passing null sends None to onSelect.
                this.onSelect.Invoke(null);
                FSharpFunc<string, Microsoft.FSharp.Core.Unit> _arg = this.setFilterStr;
                _arg.Invoke(string.Empty);
            }
        }

        /// <summary>
        /// Render fragment for the search box: a div holding a MudTextField&lt;string&gt; whose
        /// attributes come from a chain of wrapping steps.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FindLocationField
        {
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public Fun.Blazor.I18n.I18n i18n;
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr;
            public string filterStr;

            public FindLocationField(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, Fun.Blazor.I18n.I18n i18n, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr, string filterStr)
            {
                this.onSelect = onSelect;
                this.i18n = i18n;
                this.setFilterStr = setFilterStr;
                this.filterStr = filterStr;
            }

            /// <summary>
            /// Sequence trace with index 0: div at 0, text field at 1, then Label 2, Value 3,
            /// ValueChanged 4, Adornment 5, AdornmentIcon 6, Margin 7, Variant 8, DebounceInterval
            /// 9, Clearable 10, OnClearButtonClick 11, and 12 is returned. Each wrapper runs its
            /// inner step first, so the innermost step writes first.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                builder.OpenElement(index, 
                    ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int num2;
                num2 = index + 1;
                builder.OpenComponent<MudBlazor.MudTextField<string>>(num2);
                int num3;
                num3 = num2 + 1;
                // The label is looked up through i18n on every render, so a language change
                // appears on the next render.
                string label = this.i18n.tran("PCS.FindLocation.FindLocation");
                Fun.Blazor.AttrRenderFragment attrs = new Fun.Blazor.AttrRenderFragment(new LabelAttribute(label).Invoke);
                attrs = new Fun.Blazor.AttrRenderFragment(new ValueBinding(this.setFilterStr, this.filterStr, attrs).Invoke);
                attrs = new Fun.Blazor.AttrRenderFragment(new AdornmentRenderer(attrs).Invoke);
                attrs = new Fun.Blazor.AttrRenderFragment(new AdornmentIconRenderer(attrs).Invoke);
                attrs = new Fun.Blazor.AttrRenderFragment(new MarginRenderer(attrs).Invoke);
                attrs = new Fun.Blazor.AttrRenderFragment(new VariantRenderer(attrs).Invoke);
                // 500 is passed as a double because this step stores the interval as a double.
                attrs = new Fun.Blazor.AttrRenderFragment(new DebounceIntervalRenderer(attrs, 500).Invoke);
                attrs = new Fun.Blazor.AttrRenderFragment(new ClearableRenderer(attrs).Invoke);
                int next = attrs.Invoke(comp, builder, num3);
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(next, "OnClearButtonClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new ClearClickHandler(this.onSelect, this.setFilterStr).Invoke)));
                num = next + 1;
                // The component is closed before the div so the frames nest correctly; closing
                // them in the other order would break the render tree.
                builder.CloseComponent();
                builder.CloseElement();
                return num;
            }
        }

        /// <summary>
        /// Handler passed to the add dialog button. It ignores its boolean argument and only calls
        /// the locations hook with Some(true).
        /// </summary>
        [Serializable]
        internal sealed class AddButtonHandler : Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.Unit>
        {
            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal AddButtonHandler(Fun.Blazor.IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(bool _arg2)
            {
                LanriNor.Client.Components.Hooks_AppBasic.LocationsHook(this.hook, FSharpOption<bool>.Some(true));
                return null;
            }
        }

        /// <summary>
        /// Region for the add button. The button is drawn only when the loaded list has no root
        /// location.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AddButtonRegion
        {
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation;

            public AddButtonRegion(Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.rootLocation = rootLocation;
            }

            /// <summary>
            /// OpenRegion gives the region its own sequence numbering. The inner button starts at
            /// 0, and the outer count always moves on by exactly one whether or not the button is
            /// drawn. Without the region, the conditional frames would shift the outer numbers
            /// between renders.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                int num;
                if (this.rootLocation == null)
                {
                    // Arguments given: the handler, Some 0, an SVG icon string and the translated
                    // "Common.BtnAdd" label. The other optional arguments are None (null).
                    num = LocationDetail.DialogBtn(FSharpOption<FSharpFunc<bool, Microsoft.FSharp.Core.Unit>>.Some(new AddButtonHandler(this.hook)), FSharpOption<int>.Some(0), 
                               null, 
                               null, FSharpOption<string>.Some(
                                   "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>"), 
                               null, FSharpOption<string>.Some(this.i18n.tran("Common.BtnAdd")), null, null, null)
                               .Invoke(comp, builder, 0);
                }
                else
                {
                    num = 0;
                }
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Region that draws the linear loader only while isLoading is true. It uses the same
        /// fixed-width region pattern as AddButtonRegion, so the tree after it keeps its sequence
        /// numbers.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LoadingRegion
        {
            public bool isLoading;

            public LoadingRegion(bool isLoading)
            {
                this.isLoading = isLoading;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                int num;
                if (this.isLoading)
                {
                    num = Loader.linearLoader.Invoke(comp, builder, 0);
                }
                else
                {
                    num = 0;
                }
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// First step of the tree view's attribute chain. It writes the style attribute and then
        /// sets the component key.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TreeStyleRenderer
        {
            /// <summary>
            /// Pair of the initial item set and the filter text, used as the Blazor key of the tree
            /// component.
            /// </summary>
            public System.Tuple<HashSet<LanriNor.Share.Process.MlocationDetail>, string> TreeKey;

            public TreeStyleRenderer(System.Tuple<HashSet<LanriNor.Share.Process.MlocationDetail>, string> k)
            {
                this.TreeKey = k;
            }

            /// <summary>
            /// The StringBuilder comes from a shared pool and is returned in finally, so it goes
            /// back to the pool even if AddAttribute throws. The style is "flex: 1; height: 100%;
            /// width: 100%; position: relative; overflow-x: hidden; overflow-y: auto; ". It makes
            /// the tree fill its container and scroll vertically.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                System.Text.StringBuilder stringBuilder = 
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", 
                        stringBuilder
                        .Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ")
                        .ToString());
                }
                finally
                {
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                num = index + 1;
                // Tuple equality compares its items with Equals, and HashSet uses reference
                // equality. So the key changes whenever TreeNodesBuilder makes a new set or the
                // filter text changes. Blazor then replaces the tree component instead of updating
                // it, so loaded children and expanded state start over.
                builder.SetKey(this.TreeKey);
                return num;
            }
        }

        /// <summary>
        /// Adds the "location-tree" CSS class after the style step.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TreeClassRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public TreeClassRenderer(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, 
                    "class", "location-tree");
                return num + 1;
            }
        }

        /// <summary>
        /// Supplies the top-level items from the initial set, which holds the root location or is
        /// empty.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ItemsRenderer
        {
            public HashSet<LanriNor.Share.Process.MlocationDetail> initialItem;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public ItemsRenderer(HashSet<LanriNor.Share.Process.MlocationDetail> initialItem, Fun.Blazor.AttrRenderFragment render)
            {
                this.initialItem = initialItem;
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                // MudBlazor 7 takes the tree's items as TreeItemData.
                builder.AddAttribute(num, "Items", 
                    (object)(IReadOnlyCollection<TreeItemData<LanriNor.Share.Process.MlocationDetail>>)System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(this.initialItem, x => new TreeItemData<LanriNor.Share.Process.MlocationDetail> { Value = x })));
                // A new list is built on each render, so it shows the set as it is at that moment;
                // an empty set gives an empty tree.
                return num + 1;
            }
        }

        /// <summary>
        /// Filter rule for child lists. It searches when four things hold: the filter is not empty,
        /// the root is known, the current item is the root, and the root's name differs from the
        /// filter. Then it returns every location whose name contains the filter, ignoring case,
        /// except the current item, so a search from the root can match at any depth. Otherwise it
        /// returns the current item's direct children.
        /// </summary>
        [Serializable]
        internal sealed class LocationFilterPredicate : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>
        {
            public FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation;
            public string filterStr;
            public LanriNor.Share.Process.MlocationDetail currentItem;

            [DebuggerNonUserCode]
            internal LocationFilterPredicate(FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation, string filterStr, LanriNor.Share.Process.MlocationDetail currentItem)
            {
                this.rootLocation = rootLocation;
                this.filterStr = filterStr;
                this.currentItem = currentItem;
            }

            public override bool Invoke(LanriNor.Share.Process.MlocationDetail location)
            {
                // The Choice encodes an empty or null filter as Choice1 and real filter text as
                // Choice2.
                FSharpChoice<Microsoft.FSharp.Core.Unit, string> _arg1 = 
                    (!System.String.IsNullOrEmpty(this.filterStr)) ? 
                        FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice2Of2(this.filterStr) : 
                        FSharpChoice<Microsoft.FSharp.Core.Unit, string>.NewChoice1Of2(null);
                if (_arg1 is FSharpChoice<Microsoft.FSharp.Core.Unit, string>.Choice2Of2 
                    && this.rootLocation != null)
                {
                    var locationDetail = this.rootLocation.Value;
                    // Example: root id 1 named "Site", current item id 1, filter "lab". A location
                    // "Lab A" with id 9 matches wherever it sits in the hierarchy. If the filter
                    // is exactly "Site", as after ApplySelectedLocation picks the root, the name
                    // test fails and the direct-child rule applies.
                    if (locationDetail.LocationId == this.currentItem.LocationId 
                        && !System.String.Equals(locationDetail.Name, 
                             ((FSharpChoice<Microsoft.FSharp.Core.Unit, string>.Choice2Of2)_arg1).Item))
                    {
                        // Contains with OrdinalIgnoreCase compares characters without culture
                        // rules, so "LAB" matches "Lab A".
                        return location.Name.Contains(this.filterStr, StringComparison.OrdinalIgnoreCase) 
                               && location.LocationId != this.currentItem.LocationId;
                    }
                }
                // Excluding the current item stops a location whose UpLocationId equals its own
                // LocationId from being listed as its own child. Example: with current id 3, a
                // location with id 8 and UpLocationId 3 matches; one with UpLocationId 5 does not.
                return location.LocationId != this.currentItem.LocationId 
                       && location.UpLocationId == this.currentItem.LocationId;
            }
        }

        /// <summary>
        /// Predicate matching the parent of the captured item, meaning the location whose
        /// LocationId equals the item's UpLocationId.
        /// </summary>
        [Serializable]
        internal sealed class ParentLocationMatcher : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>
        {
            public LanriNor.Share.Process.MlocationDetail item;

            [DebuggerNonUserCode]
            internal ParentLocationMatcher(LanriNor.Share.Process.MlocationDetail item)
            {
                this.item = item;
            }

            public override bool Invoke(LanriNor.Share.Process.MlocationDetail x)
            {
                return x.LocationId == this.item.UpLocationId;
            }
        }

        /// <summary>
        /// Singleton projection from a location to its Name, created once in the static
        /// constructor.
        /// </summary>
        [Serializable]
        internal sealed class LocationNameSelector : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Share.Process.MlocationDetail, string>
        {
            internal static readonly LocationTreeBuilder.LocationNameSelector Instance;

            [DebuggerNonUserCode]
            internal LocationNameSelector()
            {
            }

            public override string Invoke(LanriNor.Share.Process.MlocationDetail x)
            {
                return x.Name;
            }

            static LocationNameSelector()
            {
                LocationTreeBuilder.LocationNameSelector.Instance = new LocationNameSelector();
            }
        }

        /// <summary>
        /// Captures what the child loader needs, so the tree can ask for a parent's children later,
        /// after this render has finished.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildrenLoader
        {
            public FSharpList<LanriNor.Share.Process.MlocationDetail> locations;
            public FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation;
            public string filterStr;

            public ChildrenLoader(FSharpList<LanriNor.Share.Process.MlocationDetail> locations, FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation, string filterStr)
            {
                this.locations = locations;
                this.rootLocation = rootLocation;
                this.filterStr = filterStr;
            }

            /// <summary>
            /// Forwards the parent, with the captured list, root and filter text, to
            /// LoadChildrenAsync. The filter text is the value at render time, so a new filter
            /// takes effect only through the new loader made on the next render.
            /// </summary>
            internal System.Threading.Tasks.Task<HashSet<LanriNor.Share.Process.MlocationDetail>> Invoke(LanriNor.Share.Process.MlocationDetail delegateArg0)
            {
                return LocationTreeBuilder.LoadChildrenAsync(this.locations, this.rootLocation, this.filterStr, delegateArg0);
            }
        }

        /// <summary>
        /// Adds the ServerData attribute, the callback MudTreeView uses to fetch a node's children
        /// when the node is expanded.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ServerDataRenderer
        {
            public System.Func<LanriNor.Share.Process.MlocationDetail, System.Threading.Tasks.Task<HashSet<LanriNor.Share.Process.MlocationDetail>>> value;

            public ServerDataRenderer(System.Func<LanriNor.Share.Process.MlocationDetail, System.Threading.Tasks.Task<HashSet<LanriNor.Share.Process.MlocationDetail>>> value)
            {
                this.value = value;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent _arg1, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // MudBlazor 7 takes the children as TreeItemData.
                var load = this.value;
                // The async lambda awaits the loader's set and wraps each location in
                // TreeItemData. If the loader faults, the await rethrows into the tree's load.
                builder.AddAttribute(index, "ServerData", (object)new Func<LanriNor.Share.Process.MlocationDetail, Task<IReadOnlyCollection<TreeItemData<LanriNor.Share.Process.MlocationDetail>>>>(async parent =>
                    System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(await load(parent), x => new TreeItemData<LanriNor.Share.Process.MlocationDetail> { Value = x }))));
                return index + 1;
            }
        }

        /// <summary>
        /// Runs two attribute steps in order and passes the first step's returned index to the
        /// second, so two chains built apart are joined without renumbering.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SequentialRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render2;

            public SequentialRenderer(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Example: given 5, if render writes three attributes and returns 8, render2
                // starts at 8.
                return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Turns off hover highlighting on the tree.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class HoverRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public HoverRenderer(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Hover", false);
                return num + 1;
            }
        }

        /// <summary>
        /// Sets the tree's color to Primary.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColorRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public ColorRenderer(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Color", (object)MudBlazor.Color.Primary);
                return num + 1;
            }
        }

        /// <summary>
        /// Start of a tree item's attribute chain. It writes Value and CanExpand at consecutive
        /// indexes and returns the next one.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ItemCanExpandRenderer
        {
            public LanriNor.Share.Process.MlocationDetail item;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool CanExpandFlag;

            public ItemCanExpandRenderer(LanriNor.Share.Process.MlocationDetail item, bool x)
            {
                this.item = item;
                this.CanExpandFlag = x;
            }

            /// <summary>
            /// Example with index 10: Value at 10, CanExpand at 11, and 12 is returned.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", 
                    (object)this.item);
                int num;
                num = index + 1;
                builder.AddAttribute(num, 
                    "CanExpand", this.CanExpandFlag);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds the Selected flag computed in BuildTreeItem.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectedRenderer
        {
            public bool isSelected;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public SelectedRenderer(bool isSelected, Fun.Blazor.AttrRenderFragment render)
            {
                this.isSelected = isSelected;
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Selected", this.isSelected);
                return num + 1;
            }
        }

        /// <summary>
        /// Click handler for a tree item. It clears the shared one-shot flag before reporting the
        /// selection, so any later selected-id callback leaves the filter text alone.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ItemClickHandler
        {
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public LanriNor.Share.Process.MlocationDetail item;
            public Microsoft.FSharp.Core.FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;

            public ItemClickHandler(FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, LanriNor.Share.Process.MlocationDetail item, Microsoft.FSharp.Core.FSharpRef<bool> isAutoLoadedSelectedIdFirstTime)
            {
                this.onSelect = onSelect;
                this.item = item;
                this.isAutoLoadedSelectedIdFirstTime = isAutoLoadedSelectedIdFirstTime;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0)
            {
                this.isAutoLoadedSelectedIdFirstTime.contents = false;
                this.onSelect.Invoke(FSharpOption<LanriNor.Share.Process.MlocationDetail>.Some(this.item));
            }
        }

        /// <summary>
        /// Adds OnClick with a new ItemClickHandler bound to this item. comp is the callback
        /// receiver, so that component renders again after the click.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ItemClickRenderer
        {
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public LanriNor.Share.Process.MlocationDetail item;
            public Microsoft.FSharp.Core.FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public ItemClickRenderer(FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, LanriNor.Share.Process.MlocationDetail item, Microsoft.FSharp.Core.FSharpRef<bool> isAutoLoadedSelectedIdFirstTime, Fun.Blazor.AttrRenderFragment render)
            {
                this.onSelect = onSelect;
                this.item = item;
                this.isAutoLoadedSelectedIdFirstTime = isAutoLoadedSelectedIdFirstTime;
                this.render = render;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int num;
                num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(num, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new ItemClickHandler(this.onSelect, this.item, this.isAutoLoadedSelectedIdFirstTime).Invoke)));
                return num + 1;
            }
        }

        /// <summary>
        /// Callback that takes a deleted flag for one tree item. When the flag is true, it empties
        /// the filter and reports no selection. When it is false, it selects the same item again.
        /// In both cases it then asks the item to reload.
        /// </summary>
        [Serializable]
        internal sealed class DeletedReloadHandler : Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.Unit>
        {
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr;
            public LanriNor.Share.Process.MlocationDetail item;
            public MudTreeViewItem<LanriNor.Share.Process.MlocationDetail> ctx;

            [DebuggerNonUserCode]
            internal DeletedReloadHandler(FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr, LanriNor.Share.Process.MlocationDetail item, MudTreeViewItem<LanriNor.Share.Process.MlocationDetail> ctx)
            {
                this.onSelect = onSelect;
                this.setFilterStr = setFilterStr;
                this.item = item;
                this.ctx = ctx;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(bool isDeleted)
            {
                if (isDeleted)
                {
                    this.setFilterStr.Invoke(string.Empty);
                    this.onSelect.Invoke(null);
                }
                else
                {
                    this.onSelect.Invoke(FSharpOption<LanriNor.Share.Process.MlocationDetail>.Some(this.item));
                }
                // The returned task is not awaited, so this returns before the reload finishes.
                this.ctx.ReloadAsync();
                return null;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to the one-argument Action&lt;RenderTreeBuilder&gt; shape.
        /// It starts at sequence 0 and passes the captured component, or null when that is None.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentRenderInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public ComponentRenderInvoker(Fun.Blazor.NodeRenderFragment render, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                this.render.Invoke(
                    Microsoft.FSharp.Core.Operators.DefaultArg<
                    Microsoft.AspNetCore.Components.IComponent>(this.comp, 
                    null), tb, 0);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ItemBodyData
        {
            /// <summary>
            /// Values captured for a tree item's body content, including its selection state. comp
            /// is Some of the component that rendered the item and owns its callbacks.
            /// </summary>
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpOption<bool> allowEdit;
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation;
            public FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr;
            public LanriNor.Share.Process.MlocationDetail item;
            public bool isSelected;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public ItemBodyData(FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpOption<bool> allowEdit, Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation, FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr, LanriNor.Share.Process.MlocationDetail item, bool isSelected, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.onSelect = onSelect;
                this.allowEdit = allowEdit;
                this.hook = hook;
                this.i18n = i18n;
                this.rootLocation = rootLocation;
                this.setFilterStr = setFilterStr;
                this.item = item;
                this.isSelected = isSelected;
                this.comp = comp;
            }
        }

        /// <summary>
        /// Render fragment for one MudTreeViewItem, with the shared one-shot flag and the
        /// precomputed selection state.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TreeItemRenderer
        {
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem;
            public FSharpOption<bool> allowEdit;
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation;
            public FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr;
            public LanriNor.Share.Process.MlocationDetail item;
            /// <summary>
            /// The same FSharpRef travels from TreeRenderTask down to every item, so a click on any
            /// item clears the flag for all of them.
            /// </summary>
            public FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;
            public bool isSelected;

            public TreeItemRenderer(FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem, FSharpOption<bool> allowEdit, Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation, FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr, LanriNor.Share.Process.MlocationDetail item, FSharpRef<bool> isAutoLoadedSelectedIdFirstTime, bool isSelected)
            {
                this.onSelect = onSelect;
                this.canExpandItem = canExpandItem;
                this.allowEdit = allowEdit;
                this.hook = hook;
                this.i18n = i18n;
                this.rootLocation = rootLocation;
                this.setFilterStr = setFilterStr;
                this.item = item;
                this.isAutoLoadedSelectedIdFirstTime = isAutoLoadedSelectedIdFirstTime;
                this.isSelected = isSelected;
            }

            /// <summary>
            /// Sequence trace with index 20: item component at 20, Value 21, CanExpand 22, Selected
            /// 23, OnClick 24, BodyContent 25, and 26 is returned.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTreeViewItem<
                    LanriNor.Share.Process.MlocationDetail>>(index);
                int num;
                num = index + 1;
                // Items with LocationTypeId 5 can never expand. Other items expand unless
                // canExpandItem is given and returns false. Example: type 5 gives false even if
                // canExpandItem would return true; type 3 with no canExpandItem gives true.
                bool canExpand = (this.item.LocationTypeId != 5) && 
                                 ((this.canExpandItem == null) || this.canExpandItem.Value.Invoke(this.item));
                Fun.Blazor.AttrRenderFragment attrs = new Fun.Blazor.AttrRenderFragment(new ItemCanExpandRenderer(this.item, canExpand).Invoke);
                attrs = new Fun.Blazor.AttrRenderFragment(new SelectedRenderer(this.isSelected, attrs).Invoke);
                attrs = new Fun.Blazor.AttrRenderFragment(new ItemClickRenderer(this.onSelect, this.item, this.isAutoLoadedSelectedIdFirstTime, attrs).Invoke);
                int next = attrs.Invoke(comp, builder, num);
                // BodyContent is a RenderFragment that takes the item component; it is built from
                // ItemBodyData with the same values and Some(comp).
                builder.AddAttribute(next, 
                    "BodyContent", (object)new Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.MudTreeViewItem<
                        LanriNor.Share.Process.MlocationDetail>>(
                            new ItemBodyData(this.onSelect, this.allowEdit, this.hook, this.i18n, 
                                this.rootLocation, this.setFilterStr, this.item, this.isSelected, 
                                    FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
                num = next + 1;
                builder.CloseComponent();
                return num;
            }
        }

        /// <summary>
        /// Render step that writes nothing and returns the index it was given, so it can serve as
        /// an empty start or end of a chain.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class IdentityRenderer
        {
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent _arg2, 
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i)
            {
                return i;
            }
        }

        /// <summary>
        /// Same adaptation as ComponentRenderInvoker: it runs the fragment at sequence 0 with the
        /// captured component, or null.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class RootRenderInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public RootRenderInvoker(Fun.Blazor.NodeRenderFragment render, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class ItemTemplateRenderer
        {
            /// <summary>
            /// Values the tree's ItemTemplate needs for each item, copied from TreeViewRenderer
            /// together with the component that renders the tree.
            /// </summary>
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem;
            public FSharpOption<bool> allowEdit;
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;
            public FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation;
            public FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr;
            public FSharpOption<int> selectedId;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public ItemTemplateRenderer(FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem, FSharpOption<bool> allowEdit, Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpRef<bool> isAutoLoadedSelectedIdFirstTime, FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation, FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr, FSharpOption<int> selectedId, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.onSelect = onSelect;
                this.filterItem = filterItem;
                this.canExpandItem = canExpandItem;
                this.allowEdit = allowEdit;
                this.hook = hook;
                this.i18n = i18n;
                this.isAutoLoadedSelectedIdFirstTime = isAutoLoadedSelectedIdFirstTime;
                this.rootLocation = rootLocation;
                this.setFilterStr = setFilterStr;
                this.selectedId = selectedId;
                this.comp = comp;
            }
        }

        /// <summary>
        /// Renders the MudTreeView itself from the values captured by TreeNodesProvider.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TreeViewRenderer
        {
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem;
            public FSharpOption<bool> allowEdit;
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;
            public FSharpList<LanriNor.Share.Process.MlocationDetail> locations;
            public FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation;
            /// <summary>
            /// The set given to Items and used in the tree key. Its reference identity, not its
            /// contents, decides whether the key changes.
            /// </summary>
            public HashSet<LanriNor.Share.Process.MlocationDetail> initialItem;
            public FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr;
            /// <summary>
            /// Filter text captured at this render; it is used both for the tree key and for the
            /// child loader.
            /// </summary>
            public string filterStr;
            public FSharpOption<int> selectedId;

            public TreeViewRenderer(FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem, FSharpOption<bool> allowEdit, Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpRef<bool> isAutoLoadedSelectedIdFirstTime, FSharpList<LanriNor.Share.Process.MlocationDetail> locations, FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation, HashSet<LanriNor.Share.Process.MlocationDetail> initialItem, FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr, string filterStr, FSharpOption<int> selectedId)
            {
                this.onSelect = onSelect;
                this.filterItem = filterItem;
                this.canExpandItem = canExpandItem;
                this.allowEdit = allowEdit;
                this.hook = hook;
                this.i18n = i18n;
                this.isAutoLoadedSelectedIdFirstTime = isAutoLoadedSelectedIdFirstTime;
                this.locations = locations;
                this.rootLocation = rootLocation;
                this.initialItem = initialItem;
                this.setFilterStr = setFilterStr;
                this.filterStr = filterStr;
                this.selectedId = selectedId;
            }

            /// <summary>
            /// Sequence trace with index 40: tree component at 40, style 41 and then the key, class
            /// 42, Items 43, ServerData 44, Hover 45, Color 46, ItemTemplate 47, and 48 is
            /// returned. Items and ServerData come from separate chains that SequentialRenderer
            /// joins.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTreeView<LanriNor.Share.Process.MlocationDetail>>(index);
                int num;
                num = index + 1;
                var treeKey = new System.Tuple<HashSet<LanriNor.Share.Process.MlocationDetail>, string>(this.initialItem, this.filterStr);
                Fun.Blazor.AttrRenderFragment styleAttrs = new Fun.Blazor.AttrRenderFragment(new TreeStyleRenderer(treeKey).Invoke);
                styleAttrs = new Fun.Blazor.AttrRenderFragment(new TreeClassRenderer(styleAttrs).Invoke);
                Fun.Blazor.AttrRenderFragment itemsAttrs = new Fun.Blazor.AttrRenderFragment(new ItemsRenderer(this.initialItem, styleAttrs).Invoke);
                // A new loader is made on each render and captures this render's locations, root
                // and filter.
                var serverData = new Func<LanriNor.Share.Process.MlocationDetail, 
                                    Task<HashSet<LanriNor.Share.Process.MlocationDetail>>>(
                                        new ChildrenLoader(this.locations, 
                                            this.rootLocation, this.filterStr).Invoke);
                Fun.Blazor.AttrRenderFragment serverDataAttrs = new Fun.Blazor.AttrRenderFragment(new ServerDataRenderer(serverData).Invoke);
                Fun.Blazor.AttrRenderFragment attrs = new Fun.Blazor.AttrRenderFragment(new SequentialRenderer(itemsAttrs, serverDataAttrs).Invoke);
                attrs = new Fun.Blazor.AttrRenderFragment(new HoverRenderer(attrs).Invoke);
                attrs = new Fun.Blazor.AttrRenderFragment(new ColorRenderer(attrs).Invoke);
                int next = attrs.Invoke(comp, builder, num);
                // ItemTemplate receives each TreeItemData and renders it through
                // ItemTemplateRenderer with Some(comp).
                builder.AddAttribute(next, 
                    "ItemTemplate", 
                    (object)new Microsoft.AspNetCore.Components.RenderFragment<TreeItemData<LanriNor.Share.Process.MlocationDetail>>(
                        new ItemTemplateRenderer(this.onSelect, this.filterItem, this.canExpandItem, this.allowEdit, 
                            this.hook, this.i18n, this.isAutoLoadedSelectedIdFirstTime, this.rootLocation, 
                                this.setFilterStr, this.selectedId, 
                                    FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
                num = next + 1;
                builder.CloseComponent();
                return num;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class NodesHolder
        {
            /// <summary>
            /// Holds the six node fragments that TreeNodesProvider builds.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<NodeRenderFragment> nodes;

            public NodesHolder(System.Collections.Generic.IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
        }

        /// <summary>
        /// Innermost bind layer: given the current selected id, it builds the node list.
        /// </summary>
        [Serializable]
        internal sealed class TreeNodesProvider : Microsoft.FSharp.Core.FSharpFunc<FSharpOption<int>, 
            FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem;
            public FSharpOption<bool> allowEdit;
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;
            public FSharpList<LanriNor.Share.Process.MlocationDetail> locations;
            /// <summary>
            /// Second item of the unpacked loading state; it decides whether LoadingRegion draws
            /// the loader.
            /// </summary>
            public bool isLoading;
            public FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation;
            public HashSet<LanriNor.Share.Process.MlocationDetail> initialItem;
            public FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr;
            public string filterStr;

            [DebuggerNonUserCode]
            internal TreeNodesProvider(FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem, FSharpOption<bool> allowEdit, Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpRef<bool> isAutoLoadedSelectedIdFirstTime, FSharpList<LanriNor.Share.Process.MlocationDetail> locations, bool isLoading, FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation, HashSet<LanriNor.Share.Process.MlocationDetail> initialItem, FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr, string filterStr)
            {
                this.onSelect = onSelect;
                this.filterItem = filterItem;
                this.canExpandItem = canExpandItem;
                this.allowEdit = allowEdit;
                this.hook = hook;
                this.i18n = i18n;
                this.isAutoLoadedSelectedIdFirstTime = isAutoLoadedSelectedIdFirstTime;
                this.locations = locations;
                this.isLoading = isLoading;
                this.rootLocation = rootLocation;
                this.initialItem = initialItem;
                this.setFilterStr = setFilterStr;
                this.filterStr = filterStr;
            }

            /// <summary>
            /// The order is fixed: spacer, search field, spacer, add-button region, loading region,
            /// tree. The result is a constant adaptive value, so it changes only when an outer bind
            /// runs this function again with a new id, filter or location list.
            /// </summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> selectedId)
            {
                NodeRenderFragment[] NodeRenderFragment_;
                NodeRenderFragment_ = new NodeRenderFragment[6];
                // spaceV3 comes from BasicControls through the static using.
                NodeRenderFragment_[0] = spaceV3;
                NodeRenderFragment_[1] = new NodeRenderFragment(
                    new FindLocationField(this.onSelect, this.i18n, this.setFilterStr, this.filterStr).Invoke);
                NodeRenderFragment_[2] = spaceV3;
                NodeRenderFragment_[3] = new NodeRenderFragment(
                    new AddButtonRegion(this.hook, this.i18n, this.rootLocation).Invoke);
                NodeRenderFragment_[4] = new NodeRenderFragment(
                    new LoadingRegion(this.isLoading).Invoke);
                NodeRenderFragment_[5] = new NodeRenderFragment(
                    new TreeViewRenderer(this.onSelect, this.filterItem, this.canExpandItem, this.allowEdit, this.hook, 
                        this.i18n, this.isAutoLoadedSelectedIdFirstTime, this.locations, this.rootLocation, 
                            this.initialItem, this.setFilterStr, this.filterStr, selectedId).Invoke);
                System.Collections.Generic.IEnumerable<NodeRenderFragment> nodes;
                nodes = NodeRenderFragment_;
                return FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new NodesHolder(nodes).Invoke));
            }
        }

        /// <summary>
        /// Middle bind layer. It receives the filter text with its setter and binds the selected id
        /// to TreeNodesProvider, so a new selected id rebuilds the nodes without reading the
        /// locations again.
        /// </summary>
        [Serializable]
        internal sealed class TreeBindingProvider : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<string, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>, 
            FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> selectedId;
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem;
            public FSharpOption<bool> allowEdit;
            public Fun.Blazor.IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;
            public FSharpList<LanriNor.Share.Process.MlocationDetail> locations;
            public bool isLoading;
            public FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation;
            public HashSet<LanriNor.Share.Process.MlocationDetail> initialItem;

            [DebuggerNonUserCode]
            internal TreeBindingProvider(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> selectedId, FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem, FSharpOption<bool> allowEdit, Fun.Blazor.IComponentHook hook, Fun.Blazor.I18n.I18n i18n, FSharpRef<bool> isAutoLoadedSelectedIdFirstTime, FSharpList<LanriNor.Share.Process.MlocationDetail> locations, bool isLoading, FSharpOption<LanriNor.Share.Process.MlocationDetail> rootLocation, HashSet<LanriNor.Share.Process.MlocationDetail> initialItem)
            {
                this.selectedId = selectedId;
                this.onSelect = onSelect;
                this.filterItem = filterItem;
                this.canExpandItem = canExpandItem;
                this.allowEdit = allowEdit;
                this.hook = hook;
                this.i18n = i18n;
                this.isAutoLoadedSelectedIdFirstTime = isAutoLoadedSelectedIdFirstTime;
                this.locations = locations;
                this.isLoading = isLoading;
                this.rootLocation = rootLocation;
                this.initialItem = initialItem;
            }

            public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(System.Tuple<string, FSharpFunc<string, Microsoft.FSharp.Core.Unit>> _arg3)
            {
                // Tuple made by FilterTupleMaker: Item1 is the current text and Item2 the setter.
                FSharpFunc<string, Microsoft.FSharp.Core.Unit> setFilterStr = _arg3.Item2;
                var filterStr = _arg3.Item1;
                return FSharp.Data.Adaptive.AValModule.bind<FSharpOption<int>, NodeRenderFragment>(
                    new TreeNodesProvider(this.onSelect, this.filterItem, 
                        this.canExpandItem, this.allowEdit, this.hook, this.i18n, 
                            this.isAutoLoadedSelectedIdFirstTime, this.locations, this.isLoading, 
                                this.rootLocation, this.initialItem, setFilterStr, filterStr), this.selectedId);
            }
        }

        /// <summary>
        /// Deferred write that FilterStringSetter runs inside transact.
        /// </summary>
        [Serializable]
        internal sealed class FilterTransaction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            public FSharp.Data.Adaptive.ChangeableValue<string> filterStr;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string x;

            [DebuggerNonUserCode]
            internal FilterTransaction(FSharp.Data.Adaptive.ChangeableValue<string> filterStr, string x)
            {
                this.filterStr = filterStr;
                this.x = x;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                this.filterStr.Value = this.x;
                return null;
            }
        }

        /// <summary>
        /// Setter handed to render code. Each call opens its own transaction and sets the filter
        /// cell, so event handlers that call it need no transaction of their own.
        /// </summary>
        [Serializable]
        internal sealed class FilterStringSetter : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>
        {
            public FSharp.Data.Adaptive.ChangeableValue<string> filterStr;

            [DebuggerNonUserCode]
            internal FilterStringSetter(FSharp.Data.Adaptive.ChangeableValue<string> filterStr)
            {
                this.filterStr = filterStr;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(string x)
            {
                return FSharp.Data.Adaptive.TransactionModule.transact<Microsoft.FSharp.Core.Unit>(
                    new FilterTransaction(this.filterStr, x));
            }
        }

        /// <summary>
        /// Pairs the current filter text with one fixed setter, so the bind below sees text and
        /// setter together. A new tuple is made each time the text changes.
        /// </summary>
        [Serializable]
        internal sealed class FilterTupleMaker : Microsoft.FSharp.Core.FSharpFunc<string, System.Tuple<string, 
            FSharpFunc<string, Microsoft.FSharp.Core.Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> setValue;

            [DebuggerNonUserCode]
            internal FilterTupleMaker(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override System.Tuple<string, 
                FSharpFunc<string, Microsoft.FSharp.Core.Unit>> 
                    Invoke(string x)
            {
                return new System.Tuple<string, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>(
                    x, this.setValue);
            }
        }

        /// <summary>
        /// Outer layer of the adaptive pipeline; it runs with the locations and the loading flag.
        /// </summary>
        [Serializable]
        internal sealed class TreeNodesBuilder : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<
            FSharpList<LanriNor.Share.Process.MlocationDetail>, 
                bool>, FSharp.Data.Adaptive.IAdaptiveValue<
                    NodeRenderFragment>>
        {
            public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> selectedId;
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem;
            public FSharpOption<bool> allowEdit;
            public Fun.Blazor.IComponentHook hook;
            /// <summary>
            /// The per-hook filter cell. It is mapped for the bind below and written by
            /// ApplySelectedLocation.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<string> filterStr;
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;

            [DebuggerNonUserCode]
            internal TreeNodesBuilder(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> selectedId, FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem, FSharpOption<bool> allowEdit, Fun.Blazor.IComponentHook hook, FSharp.Data.Adaptive.ChangeableValue<string> filterStr, Fun.Blazor.I18n.I18n i18n, FSharpRef<bool> isAutoLoadedSelectedIdFirstTime)
            {
                this.selectedId = selectedId;
                this.onSelect = onSelect;
                this.filterItem = filterItem;
                this.canExpandItem = canExpandItem;
                this.allowEdit = allowEdit;
                this.hook = hook;
                this.filterStr = filterStr;
                this.i18n = i18n;
                this.isAutoLoadedSelectedIdFirstTime = isAutoLoadedSelectedIdFirstTime;
            }

            /// <summary>
            /// Steps: read the current selected id without registering a dependency, copy its
            /// location's name into the filter if an id is present, find the root (id 1), build the
            /// initial item set, then bind the filter cell through TreeBindingProvider. The set is
            /// new on every call, which changes the tree key.
            /// </summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool> _arg2)
            {
                FSharpList<LanriNor.Share.Process.MlocationDetail> locations = _arg2.Item1;
                bool isLoading = _arg2.Item2;
                // GetValue with AdaptiveToken.Top reads outside dependency tracking, so a later
                // change of selectedId does not run this function again; the bind in
                // TreeBindingProvider handles id changes.
                FSharpOption<int> FSharpOption_int_ = 
                    this.selectedId.GetValue(FSharp.Data.Adaptive.AdaptiveToken.Top);
                if (FSharpOption_int_ != null)
                {
                    // This step is not gated by the one-shot flag, so each time this runs with a
                    // present id, the filter is set to that location's name again. The name is
                    // looked up in the hook's current list, not in the locations argument.
                    LocationTreeBuilder.ApplySelectedLocation(this.hook, this.filterStr, 
                        FSharpOption_int_.Value);
                }
                // If two locations have id 1, the first in list order is used. If none has it, the
                // root is None, the initial set stays empty and the add button is shown.
                FSharpOption<LanriNor.Share.Process.MlocationDetail> FSharpOption_locationDetail_ = 
                    Microsoft.FSharp.Collections.SeqModule.TryFind<LanriNor.Share.Process.MlocationDetail>(LocationTreeBuilder.RootLocationPredicate.Instance, locations);
                HashSet<LanriNor.Share.Process.MlocationDetail> initialItem;
                initialItem = new HashSet<LanriNor.Share.Process.MlocationDetail>();
                if (FSharpOption_locationDetail_ != null)
                {
                    initialItem.Add(FSharpOption_locationDetail_.Value);
                }
                // The map turns each filter text into a (text, setter) pair, and the bind then
                // rebuilds the node list for each new pair.
                return FSharp.Data.Adaptive.AValModule.bind<
                    System.Tuple<string, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>, 
                        NodeRenderFragment>(
                            new TreeBindingProvider(this.selectedId, this.onSelect, 
                                this.filterItem, this.canExpandItem, this.allowEdit, 
                                    this.hook, this.i18n, this.isAutoLoadedSelectedIdFirstTime, 
                                        locations, isLoading, FSharpOption_locationDetail_, initialItem), 
                                            FSharp.Data.Adaptive.AValModule.map<string, 
                                                System.Tuple<string, 
                                                    FSharpFunc<string, Microsoft.FSharp.Core.Unit>>>(
                                                        new FilterTupleMaker(
                                                            new FilterStringSetter(this.filterStr)), this.filterStr));
            }
        }

        /// <summary>
        /// Turns a loading state into a pair of the list and a loading flag.
        /// </summary>
        [Serializable]
        internal sealed class LoadingStateUnpacker : Microsoft.FSharp.Core.FSharpFunc<Fun.Result.LoadingState<
            FSharpList<LanriNor.Share.Process.MlocationDetail>>, System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, 
                bool>>
        {
            /// <summary>
            /// List used when the state carries none; the caller supplies it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<LanriNor.Share.Process.MlocationDetail> defaultValue;

            [DebuggerNonUserCode]
            internal LoadingStateUnpacker(FSharpList<LanriNor.Share.Process.MlocationDetail> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            public override System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool> Invoke(Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>> x)
            {
                // Example: tag 2 (Loaded) gives (items, false), and tag 3 (Reloading) gives
                // (items, true), so a reload keeps showing the old list with the loader. Tag 0
                // gives (defaultValue, false). Any other tag falls through to (defaultValue,
                // true), which shows the loader with the default list.
                switch(x.Tag)
                {
                case 2:
                    var loaded = ((Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>.Loaded)x);
                    return new System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>(
                               loaded.Item, false);
                case 3:
                    var reloading = ((Fun.Result.LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>.Reloading)x);
                    
                    return new System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>(
                               reloading.Item, true);
                case 0:
                    return new System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>(
                               defaultValue, false);
                }
                return new System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>(
                           defaultValue, true);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class TreeRenderState
        {
            /// <summary>
            /// Per-hook state handed to the tree's render fragment: the caller's inputs plus the
            /// filter cell, translations and one-shot flag that TreeRenderTask creates.
            /// </summary>
            public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> selectedId;
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem;
            public FSharpOption<bool> allowEdit;
            public Fun.Blazor.IComponentHook hook;
            public FSharp.Data.Adaptive.ChangeableValue<string> filterStr;
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;

            public TreeRenderState(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> selectedId, FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem, FSharpOption<bool> allowEdit, Fun.Blazor.IComponentHook hook, FSharp.Data.Adaptive.ChangeableValue<string> filterStr, Fun.Blazor.I18n.I18n i18n, FSharpRef<bool> isAutoLoadedSelectedIdFirstTime)
            {
                this.selectedId = selectedId;
                this.onSelect = onSelect;
                this.filterItem = filterItem;
                this.canExpandItem = canExpandItem;
                this.allowEdit = allowEdit;
                this.hook = hook;
                this.filterStr = filterStr;
                this.i18n = i18n;
                this.isAutoLoadedSelectedIdFirstTime = isAutoLoadedSelectedIdFirstTime;
            }
        }

        /// <summary>
        /// Render function given to the DI component; it runs per hook to set up the tree's state.
        /// </summary>
        [Serializable]
        internal sealed class TreeRenderTask : 
            Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.IComponentHook, 
                System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment>>
        {
            public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> selectedId;
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem;
            public FSharpOption<bool> allowEdit;

            [DebuggerNonUserCode]
            internal TreeRenderTask(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> selectedId, FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem, FSharpOption<bool> allowEdit)
            {
                this.selectedId = selectedId;
                this.onSelect = onSelect;
                this.filterItem = filterItem;
                this.canExpandItem = canExpandItem;
                this.allowEdit = allowEdit;
            }

            /// <summary>
            /// Creates the filter cell empty, takes i18n from the share store and starts the
            /// one-shot flag at true. The selected-id callback is registered through AddDispose, so
            /// it is removed when the hook is disposed and does not outlive the component. The work
            /// is synchronous, so Task.FromResult returns an already completed task.
            /// </summary>
            public override System.Threading.Tasks.Task<Fun.Blazor.NodeRenderFragment> Invoke(Fun.Blazor.IComponentHook hook)
            {
                FSharp.Data.Adaptive.ChangeableValue<string> filterStr;
                filterStr = new FSharp.Data.Adaptive.ChangeableValue<string>(string.Empty);
                Fun.Blazor.I18n.I18n i18n;
                i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                Microsoft.FSharp.Core.FSharpRef<bool> isAutoLoadedSelectedIdFirstTime;
                isAutoLoadedSelectedIdFirstTime = new Microsoft.FSharp.Core.FSharpRef<bool>(true);
                // The subscription is made before the fragment exists, so a selected id that is
                // present at startup can fill the filter once.
                hook.AddDispose(
                    FSharp.Data.Adaptive.EvaluationCallbackExtensions.AddEvaluationCallback<FSharpOption<int>>(this.selectedId, new SelectedIdHandler(hook, filterStr, isAutoLoadedSelectedIdFirstTime)));
                return System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(
                    new NodeRenderFragment(new TreeRenderState(this.selectedId, this.onSelect, 
                        this.filterItem, this.canExpandItem, this.allowEdit, hook, 
                            filterStr, i18n, isAutoLoadedSelectedIdFirstTime).Invoke));
            }
        }

        /// <summary>
        /// Entry fragment that mounts a DIComponent keyed "LocationTree" and hands it the render
        /// task.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LocationTreeComponent
        {
            /// <summary>
            /// Adaptive selected id supplied by the caller. Both SelectedIdHandler and the bind in
            /// TreeBindingProvider observe it.
            /// </summary>
            public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> selectedId;
            public FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem;
            public FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem;
            public FSharpOption<bool> allowEdit;

            public LocationTreeComponent(FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> selectedId, FSharpFunc<FSharpOption<LanriNor.Share.Process.MlocationDetail>, Microsoft.FSharp.Core.Unit> onSelect, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> filterItem, FSharpOption<FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>> canExpandItem, FSharpOption<bool> allowEdit)
            {
                this.selectedId = selectedId;
                this.onSelect = onSelect;
                this.filterItem = filterItem;
                this.canExpandItem = canExpandItem;
                this.allowEdit = allowEdit;
            }

            /// <summary>
            /// Sequence trace with index 0: component at 0, then the key, RenderFn at 1, IsStatic
            /// at 2, and 3 is returned. The constant key lets Blazor match this component to the
            /// same instance across parent renders.
            /// </summary>
            internal int Invoke(
                 Microsoft.AspNetCore.Components.IComponent comp, 
                 Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<Fun.Blazor.DIComponent<
                    Fun.Blazor.IComponentHook>>(index);
                int num;
                num = index + 1;
                builder.SetKey(
                    (object)"LocationTree");
                
                int num2;
                var numx = num;
                builder.AddAttribute(numx, "RenderFn", 
                    (object)new TreeRenderTask(this.selectedId, this.onSelect, 
                        this.filterItem, this.canExpandItem, this.allowEdit));
                num2 = numx + 1;
                builder.AddAttribute(num2, "IsStatic", true);
                num = num2 + 1;
                builder.CloseComponent();
                return num;
            }
        }
    }
}
