/*
 * Builds parts of an analysis screen as Blazor render fragments: a block with a button for adding
 * Y fields, a refresh button inside a positioned overlay, and plain text. Each part is an object
 * that holds its captured values and has an Invoke method. Invoke writes frames into a
 * RenderTreeBuilder, starting at a given sequence number and returning the next free one, so parts
 * can be chained without number clashes. SequencedFragment, FragmentCombiner and
 * FragmentAdaptiveMapper join two fragments in order; the mapper does this over an adaptive value,
 * so the joined fragment follows changes to its source. The refresh button's click handler passes
 * the settings form, load function, notification, loaded-data cell and cancellation reference cell
 * it shares with the renderers on to LoadReport.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace RenderFragments
{
    internal static partial class AnalysisFragments
    {
        /// <summary>
        /// Turns a NodeRenderFragment into a plain RenderFragment, so it can be passed as a
        /// component's ChildContent.
        /// </summary>
        [Serializable]
        internal sealed class ComponentRenderer
        {
            /// <summary>
            /// Component handed to the wrapped fragment; it is the component whose render tree is
            /// being built.
            /// </summary>
            public IComponent comp;

            public NodeRenderFragment fragment;

            public ComponentRenderer(IComponent comp, NodeRenderFragment fragment)
            {
                this.comp = comp;
                this.fragment = fragment;
            }

            /// <summary>
            /// The returned next index is discarded, because child content is a fragment of its own
            /// and needs nothing after it.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                // Numbering starts again at 0 because the child content gets its own builder scope
                // and does not share sequence numbers with the outer frames.
                int index = fragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a div that holds a MudButton whose attributes come from AddYFieldButton and
        /// whose label is the translated "Analysis.AddY" text.
        /// </summary>
        [Serializable]
        internal sealed class AddYFieldBlock
        {
            public I18n Translator;

            /// <summary>
            /// Current list of Y definitions, given to AddYFieldButton together with the setter
            /// that replaces it.
            /// </summary>
            public FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;

            public FSharpFunc<FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, Unit> setYFields;

            public AddYFieldBlock(I18n translator, FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields, FSharpFunc<FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, Unit> setYFields)
            {
                this.Translator = translator;
                this.yFields = yFields;
                this.setYFields = setYFields;
            }

            /// <summary>
            /// Sequence trace for index 0: the div uses 0 and the button uses 1. The button
            /// attributes start at 2, and if they return k, ChildContent uses k and the method
            /// returns k + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                builder.OpenComponent<MudButton>(index + 1);
                // The attribute fragment returns the first sequence number it left unused, so that
                // number is reused for ChildContent below.
                index = new AttrRenderFragment(new AddYFieldButton(yFields, setYFields).Invoke)(comp, builder, index + 2);
                // An empty argument array is passed because the translation key takes no format
                // values.
                builder.AddAttribute(index, "ChildContent", new RenderFragment(new ComponentRenderer(comp, new NodeRenderFragment(new TextContentRender(Translator.tran("Analysis.AddY", new object[0])).Invoke)).Invoke));
                builder.CloseComponent();
                // Moves past the ChildContent number so the caller's next frame does not reuse it.
                index++;
                builder.CloseElement();
                return index;
            }
        }

        /// <summary>
        /// Runs two fragments one after the other, feeding the index returned by the first into the
        /// second.
        /// </summary>
        [Serializable]
        internal sealed class SequencedFragment
        {
            public NodeRenderFragment render1;

            public NodeRenderFragment render2;

            public SequencedFragment(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // For example, if render1 starts at 0 and returns 3, render2 starts at 3, so their
                // sequence numbers never overlap.
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Curried form of SequencedFragment: once built with the first fragment, it takes the
        /// second one and returns the pair run in order.
        /// </summary>
        [Serializable]
        internal sealed class FragmentCombiner : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;

            internal FragmentCombiner(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            /// <summary>
            /// render1 always renders before the render2 passed in here.
            /// </summary>
            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new SequencedFragment(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Takes a fixed fragment and returns an adaptive fragment that is the fixed one followed
        /// by the current value of SourceValue.
        /// </summary>
        [Serializable]
        internal sealed class FragmentAdaptiveMapper : FSharpFunc<NodeRenderFragment, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> SourceValue;

            internal FragmentAdaptiveMapper(FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> sourceValue)
            {
                this.SourceValue = sourceValue;
            }

            public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                // AVal.map recomputes the result whenever SourceValue changes, so the fixed
                // fragment is re-joined with each new source fragment.
                return FSharp.Data.Adaptive.AValModule.map(new FragmentCombiner(render1), SourceValue);
            }
        }

        [Serializable]
        internal sealed partial class YFieldSelectorFactory : FSharpFunc<Tuple<FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, FSharpFunc<FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Translator and the list of string pairs are the captured values used when this
            /// function maps a (Y definitions, setter) tuple to an adaptive fragment.
            /// </summary>
            public I18n Translator;

            public FSharpList<Tuple<string, string>> availableYFields;

            internal YFieldSelectorFactory(I18n translator, FSharpList<Tuple<string, string>> availableYFields)
            {
                this.Translator = translator;
                this.availableYFields = availableYFields;
            }
        }

        /// <summary>
        /// Click handler for the refresh button; it ignores the mouse event arguments and only
        /// forwards the captured state.
        /// </summary>
        [Serializable]
        internal sealed class LoadButtonClickHandler
        {
            public AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;

            public FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData;

            public Notification notification;

            /// <summary>
            /// Adaptive cell holding the loading state of the rows. It is shared by reference, so
            /// every handler built from it updates the same cell.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData;

            /// <summary>
            /// Reference cell for the cancellation source. Handlers created on different renders
            /// read and write the same single slot through it.
            /// </summary>
            public FSharpRef<System.Threading.CancellationTokenSource> CancellationSource;

            public LoadButtonClickHandler(AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData, Notification notification, FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData, FSharpRef<System.Threading.CancellationTokenSource> cancellationSource)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.loadedData = loadedData;
                this.CancellationSource = cancellationSource;
            }

            internal Task Invoke(MouseEventArgs x)
            {
                // The final argument is always null from this handler.
                return LoadReport(settingsForm, loadData, notification, loadedData, CancellationSource, null);
            }
        }

        /// <summary>
        /// Adds the refresh button's attributes: primary colour, filled variant, click handler and
        /// disabled flag.
        /// </summary>
        [Serializable]
        internal sealed class LoadButtonRenderer
        {
            public AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;

            public FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData;

            public Notification notification;

            public FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData;

            public FSharpRef<System.Threading.CancellationTokenSource> CancellationSource;

            /// <summary>
            /// Fixed when the renderer is built; LoadingOverlayRenderer sets it from whether the X
            /// and Y field lists are empty.
            /// </summary>
            public bool IsDisabled;

            public LoadButtonRenderer(AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData, Notification notification, FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData, FSharpRef<System.Threading.CancellationTokenSource> cancellationSource, bool isDisabled)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.loadedData = loadedData;
                this.CancellationSource = cancellationSource;
                this.IsDisabled = isDisabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Enum values are boxed to object because AddAttribute is given them as untyped
                // attribute values.
                builder.AddAttribute(index, "Color", (object)Color.Primary);
                builder.AddAttribute(index + 1, "Variant", (object)Variant.Filled);
                // Creating the callback with comp as receiver makes Blazor re-render that
                // component after the async handler completes.
                builder.AddAttribute(index + 2, "OnClick", EventCallback.Factory.Create(comp, new Func<MouseEventArgs, Task>(new LoadButtonClickHandler(settingsForm, loadData, notification, loadedData, CancellationSource).Invoke)));
                builder.AddAttribute(index + 3, "Disabled", IsDisabled);
                // Exactly four attribute frames are written. For example, starting at 3 uses 3 to
                // 6 and returns 7.
                return index + 4;
            }
        }

        /// <summary>
        /// Writes one text frame and returns the index after it.
        /// </summary>
        [Serializable]
        internal sealed class TextContentRenderer4
        {
            public string Text;

            public TextContentRenderer4(string text)
            {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Has the same shape as ComponentRenderer; it wraps the refresh button's label as child
        /// content.
        /// </summary>
        [Serializable]
        internal sealed class RefreshButtonContent
        {
            public IComponent comp;

            public NodeRenderFragment fragment;

            public RefreshButtonContent(IComponent comp, NodeRenderFragment fragment)
            {
                this.comp = comp;
                this.fragment = fragment;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Numbering restarts at 0 inside the child content's own scope, and the returned
                // index is not needed.
                int index = fragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders an absolutely positioned flex div, 400px high, with a tinted background and
        /// z-index 1, that centres a refresh button.
        /// </summary>
        [Serializable]
        internal sealed class LoadingOverlayRenderer
        {
            public AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;

            public FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData;

            public Notification notification;

            public I18n Translator;

            public FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData;

            public FSharpRef<System.Threading.CancellationTokenSource> CancellationSource;

            /// <summary>
            /// X and Y lists are used only to decide whether the button is disabled.
            /// </summary>
            public FSharpList<string> xFields;

            public FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields;

            public LoadingOverlayRenderer(AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData, Notification notification, I18n translator, FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData, FSharpRef<System.Threading.CancellationTokenSource> cancellationSource, FSharpList<string> xFields, FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition> yFields)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.Translator = translator;
                this.loadedData = loadedData;
                this.CancellationSource = cancellationSource;
                this.xFields = xFields;
                this.yFields = yFields;
            }

            /// <summary>
            /// Sequence trace for index 0: the div uses 0, style 1 and the button 2. The button
            /// attributes use 3 to 6, ChildContent uses 7, and 8 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                // The StringBuilder comes from a shared pool, so it must be returned after use.
                var styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // ToString is taken before the builder goes back to the pool, so the style
                    // string stays intact after the builder is reused.
                    builder.AddAttribute(index + 1, "style", styleBuilder.Append("display").Append(": ").Append("flex")
                        .Append("; ")
                        .Append("flex-direction")
                        .Append(": ")
                        .Append("column")
                        .Append("; ")
                        .Append("align-items")
                        .Append(": ")
                        .Append("center")
                        .Append("; ")
                        .Append("justify-content")
                        .Append(": ")
                        .Append("center")
                        .Append("; ")
                        .Append("position")
                        .Append(": ")
                        .Append("absolute")
                        .Append("; ")
                        .Append("top")
                        .Append(": ")
                        .Append(0)
                        .Append("px; ")
                        .Append("left")
                        .Append(": ")
                        .Append(0)
                        .Append("px; ")
                        .Append("right")
                        .Append(": ")
                        .Append(0)
                        .Append("px; ")
                        .Append("height")
                        .Append(": ")
                        .Append(400)
                        .Append("px; ")
                        .Append("background-color")
                        .Append(": ")
                        .Append("#66666680")
                        .Append("; ")
                        .Append("z-index")
                        .Append(": ")
                        .Append(1)
                        .Append("; ").ToString());
                }
                finally
                {
                    // Runs in finally so the pooled builder is returned even if AddAttribute
                    // throws.
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }
                builder.OpenComponent<MudButton>(index + 2);
                // An F# list has a null tail only when it is empty. The button is therefore
                // disabled if either list is empty; for example, X = ["Date"] and Y = [] gives
                // disabled.
                index = new AttrRenderFragment(new LoadButtonRenderer(settingsForm, loadData, notification, loadedData, CancellationSource, yFields.TailOrNull == null || xFields.TailOrNull == null).Invoke)(comp, builder, index + 3);
                // Uses the index returned by the attribute fragment, which is index + 7 because
                // LoadButtonRenderer always writes four attributes.
                builder.AddAttribute(index, "ChildContent", new RenderFragment(new RefreshButtonContent(comp, new NodeRenderFragment(new TextContentRenderer4(Translator.tran("Common.BtnRefresh", new object[0])).Invoke)).Invoke));
                builder.CloseComponent();
                // Moves past the ChildContent number before returning it as the next free index.
                index++;
                builder.CloseElement();
                return index;
            }
        }

        /// <summary>
        /// A fragment that writes nothing.
        /// </summary>
        [Serializable]
        internal static class EmptyFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                // Returns the start index unchanged, so chaining it with SequencedFragment leaves
                // the numbering as it was.
                return i;
            }
        }

        [Serializable]
        internal sealed partial class YFieldsRenderFactory : FSharpFunc<FSharpList<LanriNor.Client.Components.Analysis.AnalysisYDefinition>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
        {
            public AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;

            public FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData;

            public Notification notification;

            public I18n Translator;

            public FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData;

            public FSharpRef<System.Threading.CancellationTokenSource> CancellationSource;

            /// <summary>
            /// Captured boolean; like the other fields, it is fixed for the life of this function
            /// object.
            /// </summary>
            public bool hasChanges;

            /// <summary>
            /// A plain LoadingState snapshot, kept apart from the changeable loadedData cell that
            /// handlers update.
            /// </summary>
            public LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>> loadedData0;

            /// <summary>
            /// X field list captured together with the load state; this function maps a Y
            /// definition list to an adaptive fragment.
            /// </summary>
            public FSharpList<string> xFields;

            internal YFieldsRenderFactory(AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData, Notification notification, I18n translator, FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData, FSharpRef<System.Threading.CancellationTokenSource> cancellationSource, bool hasChanges, LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>> loadedData0, FSharpList<string> xFields)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.Translator = translator;
                this.loadedData = loadedData;
                this.CancellationSource = cancellationSource;
                this.hasChanges = hasChanges;
                this.loadedData0 = loadedData0;
                this.xFields = xFields;
            }
        }

        [Serializable]
        internal sealed partial class FieldListRenderer : FSharpFunc<FSharpList<string>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Holds the same captured state as YFieldsRenderFactory except the X list, which this
            /// function receives as its string list argument.
            /// </summary>
            public AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;

            public FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData;

            public Notification notification;

            public I18n Translator;

            public FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData;

            public FSharpRef<System.Threading.CancellationTokenSource> CancellationSource;

            public bool hasChanges;

            /// <summary>
            /// Snapshot of the loading state taken when this object was built; later changes to the
            /// cell do not alter it.
            /// </summary>
            public LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>> loadedData0;

            internal FieldListRenderer(AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, FSharpFunc<LanriNor.Client.Components.Analysis.AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData, Notification notification, I18n translator, FSharp.Data.Adaptive.ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData, FSharpRef<System.Threading.CancellationTokenSource> cancellationSource, bool hasChanges, LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>> loadedData0)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.Translator = translator;
                this.loadedData = loadedData;
                this.CancellationSource = cancellationSource;
                this.hasChanges = hasChanges;
                this.loadedData0 = loadedData0;
            }
        }
    }
}
