/*
 * Builds the Blazor render tree for an analysis chart out of small closure objects. Each object
 * has an Invoke that writes frames or attributes into a RenderTreeBuilder at a given sequence
 * index and returns the next free index. Attribute fragments wrap an inner AttrRenderFragment, run
 * it first and then append their own attribute, so chaining them threads the sequence number
 * through each attribute in order. AnalysisChartFragment assembles such a chain (key, Height,
 * Options) inside a white div and opens an ApexChart component over tuples of an x value and a
 * Guid-to-decimal map. F# function objects turn a chart item into an x value or into the decimal
 * stored under one Guid, and invoker classes wrap them in methods that can be bound to .NET
 * delegates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ApexCharts;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components.Analysis;
using ChartItem = System.Tuple<object, Microsoft.FSharp.Collections.FSharpMap<System.Guid, decimal>>;

namespace RenderFragments
{
    internal static partial class AnalysisFragments
    {
        internal sealed partial class ChartContainerBinding
        {
            /// <summary>
            /// Writes three attributes onto whatever element the caller has open (id, inline style,
            /// element reference capture), so it uses index, index+1 and index+2 and returns
            /// index+3 for the next fragment.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "id", chartContainerId);
                int head = index + 1;
                // The builder comes from a shared pool and must go back to it; the finally block
                // returns it even if building the string or adding the attribute throws.
                StringBuilder str = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Builds a single inline CSS string of "name: value; " pairs in the order
                    // appended; min-height is the only numeric entry and gets a "px" suffix.
                    string value = str.Append("flex").Append(": ").Append("1").Append("; ")
                        .Append("height").Append(": ").Append("100%").Append("; ")
                        .Append("width").Append(": ").Append("100%").Append("; ")
                        .Append("position").Append(": ").Append("relative").Append("; ")
                        .Append("overflow-x").Append(": ").Append("hidden").Append("; ")
                        .Append("overflow-y").Append(": ").Append("auto").Append("; ")
                        .Append("height").Append(": ").Append("100%").Append("; ")
                        .Append("min-height").Append(": ").Append(428).Append("px; ")
                        .Append("position").Append(": ").Append("relative").Append("; ")
                        .Append("overflow").Append(": ").Append("hidden").Append("; ")
                        .ToString();
                    builder.AddAttribute(head, "style", value);
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(str);
                }
                int captureIndex = head + 1;
                // The capture callback goes through ElementReferenceHandlerWrapper, so the
                // container's ElementReference reaches ElementReferenceCallback once Blazor has
                // rendered the element.
                builder.AddElementReferenceCapture(captureIndex, new Action<ElementReference>(new ElementReferenceHandlerWrapper(ElementReferenceCallback).Invoke));
                return captureIndex + 1;
            }
        }

        [Serializable]
        internal sealed class SkeletonOverlayFragment
        {
            public NodeRenderFragment skeleton;

            public SkeletonOverlayFragment(NodeRenderFragment skeleton)
            {
                this.skeleton = skeleton;
            }

            /// <summary>
            /// Opens its own div, styles it and renders the wrapped skeleton inside it before
            /// closing, so the skeleton's frames start at index+2 and the skeleton's returned index
            /// is passed straight back.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                int styleIndex = index + 1;
                StringBuilder str = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Absolute positioning pinned to top, left and right, with a negative z-index,
                    // stacks this overlay behind sibling content in the positioned container.
                    string value = str.Append("top").Append(": ").Append(0).Append("px; ")
                        .Append("left").Append(": ").Append(0).Append("px; ")
                        .Append("right").Append(": ").Append(0).Append("px; ")
                        .Append("z-index").Append(": ").Append(-1).Append("; ")
                        .Append("position").Append(": ").Append("absolute").Append("; ")
                        .ToString();
                    builder.AddAttribute(styleIndex, "style", value);
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(str);
                }
                int result = skeleton.Invoke(comp, builder, styleIndex + 1);
                builder.CloseElement();
                return result;
            }
        }

        [Serializable]
        internal sealed class KeyedSettingsFragment
        {
            /// <summary>
            /// The tuple of element height, item list and settings serves as the render key, so all
            /// three are compared together.
            /// </summary>
            public Tuple<double, FSharpList<ChartItem>, AnalysisSettings> SettingsTuple;

            public KeyedSettingsFragment(Tuple<double, FSharpList<ChartItem>, AnalysisSettings> settingsTuple)
            {
                SettingsTuple = settingsTuple;
            }

            /// <summary>
            /// SetKey attaches the key to the frame currently open and consumes no sequence number,
            /// so the incoming index is returned unchanged. Tuple equality compares its components,
            /// so a change in any of height, items or settings makes Blazor treat the chart as a
            /// new component instead of diffing it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(SettingsTuple);
                return index;
            }
        }

        [Serializable]
        internal sealed class HeightAttributeFragment
        {
            public AttrRenderFragment render;

            public object HeightValue;

            public HeightAttributeFragment(AttrRenderFragment render, object heightValue)
            {
                this.render = render;
                HeightValue = heightValue;
            }

            /// <summary>
            /// Runs the wrapped fragment first and adds Height at the index it returns, so earlier
            /// attributes (here the key) are written before this one.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Height", HeightValue);
                return next + 1;
            }
        }

        [Serializable]
        internal sealed class OptionsAttributeFragment
        {
            public AttrRenderFragment render;

            public ApexChartOptions<ChartItem> Options;

            public OptionsAttributeFragment(AttrRenderFragment render, ApexChartOptions<ChartItem> options)
            {
                this.render = render;
                Options = options;
            }

            /// <summary>
            /// Same chaining as the Height fragment: the inner chain runs first and Options takes
            /// the next index.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Options", Options);
                return next + 1;
            }
        }

        [Serializable]
        internal sealed class SeriesTypeAttributeFragment
        {
            public SeriesType SeriesType;

            public SeriesTypeAttributeFragment(SeriesType seriesType)
            {
                SeriesType = seriesType;
            }

            /// <summary>
            /// Adds SeriesType directly at the incoming index without wrapping another fragment, so
            /// it can only start a chain or be combined by SequenceFragment.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "SeriesType", SeriesType);
                return index + 1;
            }
        }

        [Serializable]
        internal sealed class NameAttributeFragment
        {
            public AttrRenderFragment render;

            public string NameValue;

            public NameAttributeFragment(AttrRenderFragment render, string nameValue)
            {
                this.render = render;
                NameValue = nameValue;
            }

            /// <summary>
            /// Appends the Name attribute after the wrapped chain and returns one past it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Name", NameValue);
                return next + 1;
            }
        }

        [Serializable]
        internal sealed class ItemsAttributeFragment
        {
            public AttrRenderFragment render;

            public IEnumerable<ChartItem> Items;

            public ItemsAttributeFragment(AttrRenderFragment render, IEnumerable<ChartItem> items)
            {
                this.render = render;
                Items = items;
            }

            /// <summary>
            /// Appends the Items collection after the wrapped chain; the sequence is passed by
            /// reference, not enumerated here.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Items", Items);
                return next + 1;
            }
        }

        [Serializable]
        internal sealed class ItemSelector : FSharpFunc<ChartItem, object>
        {
            /// <summary>
            /// Stateless, so one shared instance is enough for every chart.
            /// </summary>
            internal static readonly ItemSelector Instance = new ItemSelector();

            internal ItemSelector()
            {
            }

            /// <summary>
            /// The x value of a chart item is its first tuple element run through FormatDateTime;
            /// the Guid map in the second element is ignored.
            /// </summary>
            public override object Invoke(ChartItem x)
            {
                return FormatDateTime(x.Item1);
            }
        }

        [Serializable]
        internal sealed class DelegateInvoker
        {
            public FSharpFunc<ChartItem, object> Function;

            public DelegateInvoker(FSharpFunc<ChartItem, object> function)
            {
                Function = function;
            }

            /// <summary>
            /// Wraps the F# function in an instance method so it can be bound to a
            /// Func&lt;ChartItem, object&gt; delegate.
            /// </summary>
            internal object Invoke(ChartItem delegateArg0)
            {
                return Function.Invoke(delegateArg0);
            }
        }

        [Serializable]
        internal sealed class XValueAttributeFragment
        {
            public Func<ChartItem, object> value;

            public XValueAttributeFragment(Func<ChartItem, object> value)
            {
                this.value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Unlike the wrapping fragments, this adds XValue at the incoming index and does
                // not call an inner fragment.
                builder.AddAttribute(index, "XValue", value);
                return index + 1;
            }
        }

        [Serializable]
        internal sealed class SequenceFragment
        {
            public AttrRenderFragment render;

            public AttrRenderFragment render2;

            public SequenceFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// Threads the index through both fragments: the second starts where the first stopped,
            /// so attributes from render always precede those from render2.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        [Serializable]
        internal sealed class KeyLookup : FSharpFunc<FSharpMap<Guid, decimal>, FSharpOption<decimal>>
        {
            public Guid key;

            internal KeyLookup(Guid key)
            {
                this.key = key;
            }

            /// <summary>
            /// TryFind returns None when the key is absent, so a series whose Guid is missing from
            /// an item's map yields no value for that point instead of throwing.
            /// </summary>
            public override FSharpOption<decimal> Invoke(FSharpMap<Guid, decimal> table)
            {
                return MapModule.TryFind<Guid, decimal>(key, table);
            }
        }

        [Serializable]
        internal sealed class SecondItemLookup : FSharpFunc<ChartItem, FSharpOption<decimal>>
        {
            public FSharpFunc<FSharpMap<Guid, decimal>, FSharpOption<decimal>> func2;

            internal SecondItemLookup(FSharpFunc<FSharpMap<Guid, decimal>, FSharpOption<decimal>> func2)
            {
                this.func2 = func2;
            }

            /// <summary>
            /// Applies the lookup to the map in the item's second element; for example, with key k
            /// and an item whose map holds k → 3.5, the result is Some 3.5.
            /// </summary>
            public override FSharpOption<decimal> Invoke(ChartItem x)
            {
                return func2.Invoke(x.Item2);
            }
        }

        [Serializable]
        internal sealed class NullableValueSelector : FSharpFunc<ChartItem, decimal?>
        {
            public FSharpFunc<ChartItem, FSharpOption<decimal>> func1;

            internal NullableValueSelector(FSharpFunc<ChartItem, FSharpOption<decimal>> func1)
            {
                this.func1 = func1;
            }

            /// <summary>
            /// Composes the item lookup with ToNullableDecimal, so the result of the F# option
            /// chain comes out as a .NET decimal?.
            /// </summary>
            public override decimal? Invoke(ChartItem x)
            {
                return ToNullableDecimal(func1.Invoke(x));
            }
        }

        [Serializable]
        internal sealed class NullableDelegateInvoker
        {
            public FSharpFunc<ChartItem, decimal?> Function;

            public NullableDelegateInvoker(FSharpFunc<ChartItem, decimal?> function)
            {
                Function = function;
            }

            /// <summary>
            /// Same adapter role as DelegateInvoker, but for the nullable-decimal lookup.
            /// </summary>
            internal decimal? Invoke(ChartItem delegateArg0)
            {
                return Function.Invoke(delegateArg0);
            }
        }

        [Serializable]
        internal sealed partial class AnalysisDataHolder
        {
            public FSharpList<ChartItem> items;

            public AnalysisSettings settings;

            /// <summary>
            /// Holds the y definitions taken from settings, kept next to the items they are applied
            /// to.
            /// </summary>
            public IEnumerable<AnalysisYDefinition> items0;

            public AnalysisDataHolder(FSharpList<ChartItem> items, AnalysisSettings settings, IEnumerable<AnalysisYDefinition> items0)
            {
                this.items = items;
                this.settings = settings;
                this.items0 = items0;
            }
        }

        [Serializable]
        internal sealed class ChildContentRenderer2
        {
            public IComponent comp;

            public NodeRenderFragment content;

            public ChildContentRenderer2(IComponent comp, NodeRenderFragment content)
            {
                this.comp = comp;
                this.content = content;
            }

            /// <summary>
            /// RenderFragment returns nothing, so the index returned by the content is dropped;
            /// child content gets its own sequence numbering starting at 0.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        [Serializable]
        internal sealed class AnalysisChartFragment
        {
            public FSharpList<ChartItem> items;

            public double elementHeight;

            public AnalysisSettings settings;

            public AnalysisChartFragment(FSharpList<ChartItem> items, double elementHeight, AnalysisSettings settings)
            {
                this.items = items;
                this.elementHeight = elementHeight;
                this.settings = settings;
            }

            /// <summary>
            /// Opens a white-background div, then the ApexChart component inside it. The key,
            /// Height and Options chain starts at chartIndex+1 and ChildContent goes at the index
            /// the chain returns. CloseComponent and CloseElement take no sequence number, so the
            /// result is one past ChildContent.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                int styleIndex = index + 1;
                StringBuilder str = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(styleIndex, "style", str.Append("background-color").Append(": ").Append("white").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(str);
                }
                int chartIndex = styleIndex + 1;

                // The key is built from the same values passed to this fragment, so rebuilding
                // with identical height, items and settings keeps the existing chart instance.
                Tuple<double, FSharpList<ChartItem>, AnalysisSettings> key = new Tuple<double, FSharpList<ChartItem>, AnalysisSettings>(elementHeight, items, settings);
                // The key fragment is the innermost link of the chain, so SetKey runs first, right
                // after OpenComponent and before any attribute is added.
                AttrRenderFragment render = new AttrRenderFragment(new KeyedSettingsFragment(key).Invoke);
                // The double height is truncated to int before subtracting 28; for example, an
                // element height of 500.9 gives 500 - 28 = 472, passed as a boxed int.
                AttrRenderFragment heightRender = new AttrRenderFragment(new HeightAttributeFragment(render, (int)elementHeight - 28).Invoke);

                ApexChartOptions<ChartItem> options = new ApexChartOptions<ChartItem>();
                // Fixed chart appearance: dark theme mode with Palette8. X-axis labels are
                // trimmed, and overlapping labels are not hidden.
                options.Theme = new Theme { Mode = Mode.Dark, Palette = PaletteType.Palette8 };
                options.Xaxis = new XAxis { Labels = new XAxisLabels { HideOverlappingLabels = false, Trim = true } };
                AttrRenderFragment optionsRender = new AttrRenderFragment(new OptionsAttributeFragment(heightRender, options).Invoke);

                IEnumerable<AnalysisYDefinition> items0 = settings.yDefinitions;
                // Items, settings and their y definitions are captured here so the series content
                // rendered inside the chart uses the same data as the key.
                NodeRenderFragment content = new NodeRenderFragment(new AnalysisDataHolder(items, settings, items0).Invoke);

                builder.OpenComponent<ApexChart<ChartItem>>(chartIndex);
                // Runs the whole key, Height and Options chain in one call; attrIndex is the first
                // free sequence number after Options.
                int attrIndex = optionsRender.Invoke(comp, builder, chartIndex + 1);
                builder.AddAttribute(attrIndex, "ChildContent", new RenderFragment(new ChildContentRenderer2(comp, content).Invoke));
                builder.CloseComponent();
                int result = attrIndex + 1;
                builder.CloseElement();
                return result;
            }
        }

        [Serializable]
        internal static class IdentityFragment
        {
            /// <summary>
            /// No-op fragment: writes nothing and returns the index unchanged, so it can stand in
            /// wherever a fragment is required but nothing should render.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }

        [Serializable]
        internal sealed partial class LoadingFormSelector : FSharpFunc<LoadingState<double>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Captured form holding the current analysis settings, with string-typed error values.
            /// </summary>
            public AdaptiveForm<AnalysisSettings, string> settingsForm;

            /// <summary>
            /// Captured loading state of the chart items; the function maps a loading state of the
            /// element height to an adaptive value of the chart content.
            /// </summary>
            public LoadingState<FSharpList<ChartItem>> loadedData;

            internal LoadingFormSelector(AdaptiveForm<AnalysisSettings, string> settingsForm, LoadingState<FSharpList<ChartItem>> loadedData)
            {
                this.settingsForm = settingsForm;
                this.loadedData = loadedData;
            }
        }
    }
}
