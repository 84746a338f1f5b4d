/*
 * Builds the render tree for a location-type select inside a location detail form, using F#
 * function objects, attribute fragments and node fragments. A loading state for the location list
 * is reduced to a (list, isLoading) pair. LocationFormRenderer binds that pair with an integer
 * field of the form to produce an adaptive node fragment. Each writer class adds its attributes or
 * content to a RenderTreeBuilder starting at a given sequence number and returns the next free
 * one, so chained renderers can pass that number along in order. MudSelectRenderer opens a
 * MudSelect<int>, applies such a chain, and then supplies child content.
 */
using System.Runtime.CompilerServices;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Quotations;
using Fun.Result;
using Fun.Blazor;
using Fun.Blazor.I18n;

namespace ToolDuploColumns
{
    internal static partial class LocationDetailComponents
    {
        /// <summary>
        /// Function object taking the (locations, isLoading) pair and returning an adaptive
        /// fragment. It captures the form, localizer and edit flag so that each invocation can hand
        /// them on to LocationFieldBuilder.
        /// </summary>
        [Serializable]
        internal sealed class LocationFormRenderer : FSharpFunc<System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Form whose integer field drives the bind in Invoke; the same instance is also passed
            /// to LocationFieldBuilder.
            /// </summary>
            public AdaptiveForm<LanriNor.Share.Process.LocationCuo, string> locationForm;
            public I18n Localizer;
            /// <summary>
            /// Edit permission, passed through unchanged to LocationFieldBuilder.
            /// </summary>
            public bool canEdit;
            [System.Diagnostics.DebuggerNonUserCode]
            internal LocationFormRenderer(AdaptiveForm<LanriNor.Share.Process.LocationCuo, string> locationForm, I18n localizer, bool canEdit)
            {
                this.locationForm = locationForm;
                this.Localizer = localizer;
                this.canEdit = canEdit;
            }
            /// <summary>
            /// Unpacks the pair and binds it to one integer field of the form. With
            /// AValModule.bind, the result follows the adaptive value that LocationFieldBuilder
            /// returns for the field's current value. When the field changes, a new inner value is
            /// built and tracked.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool> state)
            {
                FSharpList<LanriNor.Share.Process.MlocationDetail> locations;
                bool isLoading;
                locations = state.Item1;
                isLoading = state.Item2;
                // The field selector is held as a serialized F# quotation. On every call it is
                // deserialized, cast and converted to a LINQ lambda so that UseFieldValue<int> can
                // find the field. A new builder object is also allocated on every call.
                return AValModule.bind<int, NodeRenderFragment>(new LocationFieldBuilder(locationForm, Localizer, canEdit, locations, isLoading), locationForm.UseFieldValue<int>(Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<System.Func<LanriNor.Share.Process.LocationCuo, int>>(FSharpExpr.Cast<System.Func<LanriNor.Share.Process.LocationCuo, int>>(FSharpExpr.Deserialize40(typeof(LocationDetailComponents), [typeof(LanriNor.Share.Process.LocationCuo), typeof(System.Func<,>), typeof(int), typeof(System.Tuple<,>), typeof(string), typeof(System.Tuple<,,,,>)], [], [], [1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 10, 76, 111, 99, 97, 116, 105, 111, 110, 73, 100, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 94, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 76, 111, 99, 97, 116, 105, 111, 110, 92, 76, 111, 99, 97, 116, 105, 111, 110, 68, 101, 116, 97, 105, 108, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 128, 164, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 64, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 128, 164, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 87, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0])))));
            }
        }
        /// <summary>
        /// Reduces a LoadingState of the location list to a (list, isLoading) pair. The list falls
        /// back to a captured default when the state carries no data.
        /// </summary>
        [Serializable]
        internal sealed class LoadingStateToTuple : FSharpFunc<LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>, System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>>
        {
            /// <summary>
            /// List returned in the pair for every state other than Loaded and Reloading.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpList<LanriNor.Share.Process.MlocationDetail> defaultValue;
            [System.Diagnostics.DebuggerNonUserCode]
            internal LoadingStateToTuple(FSharpList<LanriNor.Share.Process.MlocationDetail> defaultValue)
            {
                this.defaultValue = defaultValue;
            }
            /// <summary>
            /// Worked cases: Loaded xs gives (xs, false) and Reloading xs gives (xs, true). Any
            /// other state gives (defaultValue, IsLoading). The cases are tested in this order, so
            /// the two states that carry data are handled before the IsLoading flag is read.
            /// </summary>
            public override System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool> Invoke(LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>> x)
            {
                if (x is LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>.Loaded loaded)
                {
                    return new System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>(loaded.Item, false);
                }
                // Reloading keeps showing the previous list but reports isLoading as true.
                if (x is LoadingState<FSharpList<LanriNor.Share.Process.MlocationDetail>>.Reloading reloading)
                {
                    return new System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>(reloading.Item, true);
                }
                // Reached only by states that carry no list; the flag decides between the two
                // default pairs.
                if (x.IsLoading)
                {
                    return new System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>(defaultValue, true);
                }
                return new System.Tuple<FSharpList<LanriNor.Share.Process.MlocationDetail>, bool>(defaultValue, false);
            }
        }
        /// <summary>
        /// Predicate on a location detail: it is true when the detail's own LocationId equals the
        /// captured upLocationId. It compares the detail's id, not a parent field.
        /// </summary>
        [Serializable]
        internal sealed class IsChildLocation : FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>
        {
            public int upLocationId;
            [System.Diagnostics.DebuggerNonUserCode]
            internal IsChildLocation(int upLocationId)
            {
                this.upLocationId = upLocationId;
            }
            /// <summary>
            /// Example: with upLocationId 12, a detail whose LocationId is 12 matches and one whose
            /// LocationId is 7 does not.
            /// </summary>
            public override bool Invoke(LanriNor.Share.Process.MlocationDetail x)
            {
                return x.LocationId == upLocationId;
            }
        }
        /// <summary>
        /// Stateless predicate that is true when a location type's id is 4 or 6; every other id
        /// gives false.
        /// </summary>
        [Serializable]
        internal sealed class IsTypeFourOrSix : FSharpFunc<LanriNor.Share.Process.LocationType, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal IsTypeFourOrSix()
            {
            }
            public override bool Invoke(LanriNor.Share.Process.LocationType x)
            {
                // The id is tested against 4 first, and the second comparison runs only when that
                // first test fails.
                if (x.LocationTypeId == 4)
                {
                    return true;
                }
                return x.LocationTypeId == 6;
            }
            /// <summary>
            /// The predicate holds no state, so one shared instance serves all callers.
            /// </summary>
            internal static readonly IsTypeFourOrSix Instance = new IsTypeFourOrSix();
        }
        /// <summary>
        /// Stateless predicate that is true only for location type id 5; it is shared through
        /// Instance.
        /// </summary>
        [Serializable]
        internal sealed class IsTypeFive : FSharpFunc<LanriNor.Share.Process.LocationType, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal IsTypeFive()
            {
            }
            public override bool Invoke(LanriNor.Share.Process.LocationType x)
            {
                return x.LocationTypeId == 5;
            }
            internal static readonly IsTypeFive Instance = new IsTypeFive();
        }
        /// <summary>
        /// Predicate that matches a location type whose id equals the captured locationTypeId.
        /// </summary>
        [Serializable]
        internal sealed class HasLocationTypeId : FSharpFunc<LanriNor.Share.Process.LocationType, bool>
        {
            /// <summary>
            /// Id to compare against, fixed when the predicate is created.
            /// </summary>
            public int locationTypeId;
            [System.Diagnostics.DebuggerNonUserCode]
            internal HasLocationTypeId(int locationTypeId)
            {
                this.locationTypeId = locationTypeId;
            }
            public override bool Invoke(LanriNor.Share.Process.LocationType x)
            {
                return x.LocationTypeId == locationTypeId;
            }
        }
        /// <summary>
        /// Attribute fragment that writes nothing and returns the index unchanged. It can stand in
        /// a chain without using up a sequence number.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal static class IdentityIndex
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }
        /// <summary>
        /// Behaves the same as IdentityIndex: no output, and the index is returned as given.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal static class NoOpIndex
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }
        /// <summary>
        /// Attribute fragment that writes the boolean Error attribute and uses one sequence number.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ErrorAttributeWriter
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool HasError;
            public ErrorAttributeWriter(bool hasError)
            {
                this.HasError = hasError;
            }
            /// <summary>
            /// Example: index 5 writes Error at 5 and returns 6 for the next writer.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Error", HasError);
                return index + 1;
            }
        }
        /// <summary>
        /// Runs a preceding attribute fragment and then appends ErrorText at the index it returned.
        /// The earlier attributes therefore keep lower sequence numbers.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ErrorTextWriter
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string ErrorText;
            public ErrorTextWriter(AttrRenderFragment render, string errorText)
            {
                this.render = render;
                this.ErrorText = errorText;
            }
            /// <summary>
            /// Example: if render starts at 3 and writes two attributes, it returns 5. ErrorText is
            /// then written at 5, and 6 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render(comp, builder, index);
                builder.AddAttribute(a, "ErrorText", (object)ErrorText);
                return a + 1;
            }
        }
        /// <summary>
        /// Adapts an F# int-to-unit function into a plain method, so it can be passed to
        /// EventCallback.Factory.Create&lt;int&gt;. The unit result is discarded.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LocationTypeIdSetter
        {
            public FSharpFunc<int, Unit> setLocationTypeId;
            public LocationTypeIdSetter(FSharpFunc<int, Unit> setLocationTypeId)
            {
                this.setLocationTypeId = setLocationTypeId;
            }
            internal void Invoke(int value)
            {
                setLocationTypeId.Invoke(value);
            }
        }
        /// <summary>
        /// Attribute fragment for the select's value binding. It keys the frame by locationTypeId,
        /// writes Value and ValueChanged, sets dense margin and the outlined variant, and then
        /// hands on to render2.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LocationTypeOption
        {
            /// <summary>
            /// Setter run by the ValueChanged callback with the newly chosen id.
            /// </summary>
            public FSharpFunc<int, Unit> setLocationTypeId;
            public int locationTypeId;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            public LocationTypeOption(FSharpFunc<int, Unit> setLocationTypeId, int locationTypeId, AttrRenderFragment render2)
            {
                this.setLocationTypeId = setLocationTypeId;
                this.locationTypeId = locationTypeId;
                this.render2 = render2;
            }
            /// <summary>
            /// Uses four sequence numbers before delegating. Example: at index 10, Value goes to
            /// 10, ValueChanged to 11, Margin to 12 and Variant to 13, and render2 starts at 14.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int x, a, b;
                // SetKey applies to the frame that is currently open, so the caller must have just
                // opened the component, before any attributes are added. Keying by the id lets
                // Blazor's diff match the frame by that id.
                builder.SetKey((object)locationTypeId);
                x = index;
                builder.AddAttribute(x, "Value", (object)locationTypeId);
                // The names Value and ValueChanged follow Blazor's two-way binding pattern. Using
                // comp as the callback receiver lets that component handle the event, which by
                // default leads to a re-render after the setter runs.
                builder.AddAttribute<int>(x + 1, "Value" + "Changed", EventCallback.Factory.Create<int>((object)comp, (new LocationTypeIdSetter(setLocationTypeId)).Invoke));
                a = x + 2;
                builder.AddAttribute(a, "Margin", (object)Margin.Dense);
                b = a + 1;
                builder.AddAttribute(b, "Variant", (object)Variant.Outlined);
                return render2(comp, builder, b + 1);
            }
        }
        /// <summary>
        /// Attribute fragment that marks the field Required and supplies the message to show when
        /// it is empty. It uses two sequence numbers.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class RequiredWriter
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string RequiredError;
            public RequiredWriter(string requiredError)
            {
                this.RequiredError = requiredError;
            }
            /// <summary>
            /// Example: at index 8, Required is written at 8 and RequiredError at 9, and 10 is
            /// returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Required", true);
                int a = index + 1;
                builder.AddAttribute(a, "RequiredError", (object)RequiredError);
                return a + 1;
            }
        }
        /// <summary>
        /// Joins two attribute fragments. The second starts at the index the first returned, so
        /// their sequence numbers never overlap and their order is kept.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChainedRenderer
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            public ChainedRenderer(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2(comp, builder, render(comp, builder, index));
            }
        }
        /// <summary>
        /// Writes a single Value attribute holding the captured integer, using one sequence number.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueWriter
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int Value;
            public ValueWriter(int value)
            {
                this.Value = value;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)Value);
                return index + 1;
            }
        }
        /// <summary>
        /// Writes the captured string as text content, using one sequence number.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ContentWriter
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Content;
            public ContentWriter(string content)
            {
                this.Content = content;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }
        /// <summary>
        /// Adapts a node fragment into a Blazor RenderFragment. It always starts numbering at 0,
        /// because each RenderFragment renders into its own sequence space.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentRenderer
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IComponent comp;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;
            public ComponentRenderer(IComponent comp, NodeRenderFragment render)
            {
                this.comp = comp;
                this.render = render;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                // The final index is not needed once the fragment has finished writing, so it is
                // dropped.
                int a = render(comp, tb, 0);
            }
        }
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class LocationTypeOptions
        {
            /// <summary>
            /// Localizer captured alongside the location types.
            /// </summary>
            public I18n Localizer;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<LanriNor.Share.Process.LocationType> items;
            public LocationTypeOptions(I18n localizer, System.Collections.Generic.IEnumerable<LanriNor.Share.Process.LocationType> items)
            {
                this.Localizer = localizer;
                this.items = items;
            }
        }
        /// <summary>
        /// Same adaptation as ComponentRenderer with the constructor arguments swapped.
        /// MudSelectRenderer uses it to build the select's ChildContent.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentBodyRunner
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IComponent comp;
            public ComponentBodyRunner(NodeRenderFragment render, IComponent comp)
            {
                this.render = render;
                this.comp = comp;
            }
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a = render(comp, tb, 0);
            }
        }
        /// <summary>
        /// Node fragment that emits a MudSelect&lt;int&gt; component: the component frame, then its
        /// attributes, then its child content.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MudSelectRenderer
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;
            public MudSelectRenderer(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }
            /// <summary>
            /// Example: at index 0 the component opens at 0 and the attributes start at 1. If they
            /// return 6, ChildContent is written at 6, the component is closed, and 7 is returned.
            /// The child content numbers its own frames from 0.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSelect<int>>(index);
                int a = attributes(comp, builder, index + 1);
                builder.AddAttribute(a, "ChildContent", (RenderFragment)(new ComponentBodyRunner(childContent, comp)).Invoke);
                builder.CloseComponent();
                return a + 1;
            }
        }
        /// <summary>
        /// Runs two node fragments one after the other, passing the index that render1 returns on
        /// to render2.
        /// </summary>
        [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto), CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChainedNodeRenderer
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render2;
            public ChainedNodeRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2(comp, builder, render1(comp, builder, index));
            }
        }
        /// <summary>
        /// Curried form of ChainedNodeRenderer. It holds the first fragment and, given a second,
        /// returns a fragment that renders both in that order.
        /// </summary>
        [Serializable]
        internal sealed class NodeChainFunc : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;
            [System.Diagnostics.DebuggerNonUserCode]
            internal NodeChainFunc(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }
            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new ChainedNodeRenderer(render1, render2).Invoke);
            }
        }
        /// <summary>
        /// Given a leading fragment, maps the adaptive Source so that each value it produces is
        /// rendered after that leading fragment. The result updates whenever Source changes.
        /// </summary>
        [Serializable]
        internal sealed class AdaptiveNodeMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IAdaptiveValue<NodeRenderFragment> Source;
            [System.Diagnostics.DebuggerNonUserCode]
            internal AdaptiveNodeMapper(IAdaptiveValue<NodeRenderFragment> source)
            {
                this.Source = source;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                // A new NodeChainFunc is created for each leading fragment, so each call gives a
                // separate adaptive mapping over the same Source.
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new NodeChainFunc(render1), Source);
            }
        }
        [Serializable]
        internal sealed partial class LocationFormContext : FSharpFunc<System.Tuple<System.Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// State captured for a function that takes a ((value, setter), errors) input and
            /// returns an adaptive fragment. The localizer, edit flag, both lists and upLocationId
            /// are fixed when it is created.
            /// </summary>
            public I18n Localizer;
            public bool canEdit;
            public FSharpList<LanriNor.Share.Process.MlocationDetail> locations;
            public FSharpList<LanriNor.Share.Process.LocationType> locationTypes;
            /// <summary>
            /// Id that IsChildLocation compares against LocationId when this context is used.
            /// </summary>
            public int upLocationId;
            [System.Diagnostics.DebuggerNonUserCode]
            internal LocationFormContext(I18n localizer, bool canEdit, FSharpList<LanriNor.Share.Process.MlocationDetail> locations, FSharpList<LanriNor.Share.Process.LocationType> locationTypes, int upLocationId)
            {
                this.Localizer = localizer;
                this.canEdit = canEdit;
                this.locations = locations;
                this.locationTypes = locationTypes;
                this.upLocationId = upLocationId;
            }
        }
    }
}
