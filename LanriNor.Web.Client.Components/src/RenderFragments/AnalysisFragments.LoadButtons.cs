/*
 * Builds the adaptive render fragments for an analysis view's load and cancel buttons as a chain
 * of function objects. HasChangesRenderer, LoadedDataRenderer and FieldListRenderer each bind one
 * more adaptive input: a changes flag, then the loading-state cell, then the form's X fields and Y
 * fields. Each earlier value is carried down through constructor arguments, so the final fragment
 * is rebuilt whenever any of these inputs changes. The smaller fragment classes write MudBlazor
 * button attributes and content into a RenderTreeBuilder, each taking a starting sequence number
 * and returning the next free one. The load button calls AnalysisFragments.LoadReport, and the
 * cancel button cancels the CancellationTokenSource held in a shared FSharpRef cell and sets the
 * loading state to NotStartYet.
 */
using System;
using System.Diagnostics;
using System.Text.Json;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Analysis;
using LanriNor.Client.Share;

namespace RenderFragments
{
    internal static partial class AnalysisFragments
    {
        internal sealed partial class FieldListRenderer : FSharpFunc<FSharpList<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Innermost step of the chain, run with the current X field list once the changes flag
            /// and loading state are already known.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<string> xFields)
            {
                // AValModule.bind reads the form's YFields value adaptively and hands each new
                // list to YFieldsRenderFactory, together with every value captured so far and this
                // level's xFields. A change to YFields rebuilds only this inner part. A change to
                // XFields makes the enclosing bind call Invoke again with the new list.
                return AValModule.bind<FSharpList<AnalysisYDefinition>, NodeRenderFragment>(
                    new YFieldsRenderFactory(settingsForm, loadData, notification, Translator, loadedData,
                        CancellationSource, hasChanges, loadedData0, xFields),
                    settingsForm.UseFieldValue<FSharpList<AnalysisYDefinition>>(x => x.YFields));
            }
        }

        /// <summary>
        /// Middle step of the chain: it receives the current loading state and binds on the form's
        /// XFields, passing both the state value and the cell it came from down to
        /// FieldListRenderer.
        /// </summary>
        [Serializable]
        internal sealed class LoadedDataRenderer : FSharpFunc<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public AdaptiveForm<AnalysisSettings, string> settingsForm;

            public FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData;

            public Notification notification;

            public I18n i18n;

            /// <summary>
            /// The changeable cell that holds the loading state. The value read from it arrives
            /// separately as the Invoke argument, while the cell itself is passed on so that deeper
            /// fragments can write to it.
            /// </summary>
            public ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>>
                loadedData0;

            /// <summary>
            /// Mutable reference cell that holds the current CancellationTokenSource. The same cell
            /// object is passed down every level, so a source stored by a load is the one a later
            /// cancel click sees.
            /// </summary>
            public FSharpRef<System.Threading.CancellationTokenSource> cts;

            /// <summary>
            /// Changes flag fixed by the enclosing HasChangesRenderer call. It stays constant for
            /// this instance; a new flag produces a new instance.
            /// </summary>
            public bool hasChanges;

            internal LoadedDataRenderer(AdaptiveForm<AnalysisSettings, string> settingsForm,
                FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData,
                Notification notification, I18n i18n,
                ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>>
                    loadedData0,
                FSharpRef<System.Threading.CancellationTokenSource> cts, bool hasChanges)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.i18n = i18n;
                this.loadedData0 = loadedData0;
                this.cts = cts;
                this.hasChanges = hasChanges;
            }

            /// <summary>
            /// Called by the adaptive bind each time the loading state changes. It creates a fresh
            /// FieldListRenderer that captures the new state, so the field-level binds below are
            /// rebuilt for it.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(
                LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>> loadedData)
            {
                // The constructor receives the loadedData0 cell and the loadedData value as
                // separate arguments, so later levels have both the cell and the state read from
                // it.
                return AValModule.bind<FSharpList<string>, NodeRenderFragment>(
                    new FieldListRenderer(settingsForm, loadData, notification, i18n, loadedData0, cts, hasChanges,
                        loadedData),
                    settingsForm.UseFieldValue<FSharpList<string>>(x => x.XFields));
            }
        }

        /// <summary>
        /// Outermost step of the chain: applied to the changes flag, it starts the nested binds
        /// that end in the final button fragment.
        /// </summary>
        [Serializable]
        internal sealed class HasChangesRenderer : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public AdaptiveForm<AnalysisSettings, string> settingsForm;

            public FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData;

            public Notification notification;

            public I18n i18n;

            public ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>>
                loadedData;

            public FSharpRef<System.Threading.CancellationTokenSource> cts;

            internal HasChangesRenderer(AdaptiveForm<AnalysisSettings, string> settingsForm,
                FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData,
                Notification notification, I18n i18n,
                ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>>
                    loadedData,
                FSharpRef<System.Threading.CancellationTokenSource> cts)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.i18n = i18n;
                this.loadedData = loadedData;
                this.cts = cts;
            }

            /// <summary>
            /// Binds on the loadedData cell itself. Setting that cell, for example to NotStartYet
            /// from the cancel handler, re-runs LoadedDataRenderer and rebuilds everything beneath
            /// it.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
            {
                return AValModule.bind<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>
                    , NodeRenderFragment>(
                    new LoadedDataRenderer(settingsForm, loadData, notification, i18n, loadedData,
                        cts,
                        hasChanges), loadedData);
            }
        }

        /// <summary>
        /// Click handler for the cancel button, holding the shared token-source cell and the
        /// callback that stores a new loading state.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,
            CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CancelLoadHandler
        {
            public FSharpRef<System.Threading.CancellationTokenSource> cts;

            public FSharpFunc<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>, Unit> setLoadedData;

            public CancelLoadHandler(FSharpRef<System.Threading.CancellationTokenSource> cts,
                FSharpFunc<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>, Unit> setLoadedData)
            {
                this.cts = cts;
                this.setLoadedData = setLoadedData;
            }

            /// <summary>
            /// The mouse event argument is ignored; the handler only touches the shared cell and
            /// the state callback.
            /// </summary>
            internal void Invoke(MouseEventArgs delegateArg0)
            {
                System.Threading.CancellationTokenSource source = cts.contents;
                // The cell may still hold null, for example before any load has stored a source.
                // Cancel is called only when a source is present.
                if (!LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(source,
                        (System.Threading.CancellationTokenSource)null))
                {
                    cts.contents.Cancel();
                }
                // The state is reset to NotStartYet even when there was no source to cancel, so a
                // click always leaves the view in the not-started state.
                setLoadedData.Invoke(LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>.NotStartYet);
            }
        }


        /// <summary>
        /// Adds the cancel button's attributes: primary colour and a click callback that builds a
        /// CancelLoadHandler.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,
            CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CancelButtonFragment
        {
            public FSharpRef<System.Threading.CancellationTokenSource> cts;

            public FSharpFunc<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>, Unit> setLoadedData;

            public CancelButtonFragment(FSharpRef<System.Threading.CancellationTokenSource> cts,
                FSharpFunc<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>, Unit> setLoadedData)
            {
                this.cts = cts;
                this.setLoadedData = setLoadedData;
            }

            /// <summary>
            /// Uses two sequence numbers and returns the next free one. For example, a start of 3
            /// puts Color at 3 and OnClick at 4, and returns 5.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                int next = index + 1;
                // The component is passed as the callback receiver, so Blazor re-renders that
                // component after the handler runs.
                builder.AddAttribute(next, "OnClick",
                    EventCallback.Factory.Create(comp, new System.Action<MouseEventArgs>(
                        new CancelLoadHandler(cts, setLoadedData)
                            .Invoke)));
                return next + 1;
            }
        }


        /// <summary>
        /// Writes one text node holding the captured string at the given sequence number and
        /// returns the next number.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,
            CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string x;

            public TextFragment(string x)
            {
                this.x = x;
            }

            /// <summary>
            /// The component argument is unused; only the builder and sequence number matter here.
            /// </summary>
            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, x);
                return index + 1;
            }
        }


        /// <summary>
        /// Wraps a NodeRenderFragment as a plain Blazor RenderFragment so that it can be passed as
        /// a component's ChildContent.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,
            CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChildContentFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ChildContentFragment(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            /// <summary>
            /// Sequence numbering restarts at 0 because child content is rendered into its own
            /// builder region, separate from the parent's numbers.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }


        /// <summary>
        /// Renders a MudButton whose attributes come from one fragment and whose inner content
        /// comes from another.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,
            CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ButtonFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;

            public ButtonFragment(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            /// <summary>
            /// For example, with index 10 and an attribute fragment that writes four attributes,
            /// OpenComponent takes 10, the attributes take 11 to 14 and return 15, ChildContent
            /// takes 15, and 16 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                // Attributes must be added after OpenComponent and before CloseComponent, and they
                // must continue the sequence from index + 1.
                int next = attributes.Invoke(comp, builder, index + 1);
                // The content fragment is deferred inside a RenderFragment, so it runs when
                // MudButton renders its child content, not while this builder is being filled.
                builder.AddAttribute(next, "ChildContent",
                    new RenderFragment(new ChildContentFragment(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }


        /// <summary>
        /// Click handler for the load button; it forwards the captured form, loader, notification,
        /// state cell and token-source cell to AnalysisFragments.LoadReport.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,
            CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LoadClickHandler
        {
            public AdaptiveForm<AnalysisSettings, string> settingsForm;

            public FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData;

            public Notification notification;

            public ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData;

            public FSharpRef<System.Threading.CancellationTokenSource> cts;

            public LoadClickHandler(AdaptiveForm<AnalysisSettings, string> settingsForm,
                FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData,
                Notification notification,
                ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData,
                FSharpRef<System.Threading.CancellationTokenSource> cts)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.loadedData = loadedData;
                this.cts = cts;
            }

            /// <summary>
            /// Returns the task from LoadReport unchanged, so the Func-based EventCallback can
            /// await it. The final argument is always null from this button.
            /// </summary>
            internal Task Invoke(MouseEventArgs x)
            {
                return AnalysisFragments.LoadReport(settingsForm, loadData, notification, loadedData, cts,
                    null);
            }
        }


        /// <summary>
        /// Adds the load button's attributes: primary colour, filled variant, a click callback that
        /// starts a load, and the disabled state.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,
            CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class VariantButtonFragment
        {
            public AdaptiveForm<AnalysisSettings, string> settingsForm;

            public FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData;

            public Notification notification;

            public ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData;

            public FSharpRef<System.Threading.CancellationTokenSource> cts;

            /// <summary>
            /// Value written to the button's Disabled attribute; when true, the load button cannot
            /// be clicked.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool x;

            public VariantButtonFragment(AdaptiveForm<AnalysisSettings, string> settingsForm,
                FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData,
                Notification notification,
                ChangeableValue<LoadingState<FSharpList<Tuple<object, FSharpMap<Guid, decimal>>>>> loadedData,
                FSharpRef<System.Threading.CancellationTokenSource> cts, bool x)
            {
                this.settingsForm = settingsForm;
                this.loadData = loadData;
                this.notification = notification;
                this.loadedData = loadedData;
                this.cts = cts;
                this.x = x;
            }

            /// <summary>
            /// Uses four consecutive sequence numbers. For example, a start of 7 writes Color at 7,
            /// Variant at 8, OnClick at 9 and Disabled at 10, and returns 11. The numbers must stay
            /// in the same order on every render for Blazor's diffing to work.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                int disabledIndex, clickIndex, variantIndex;
                variantIndex = index + 1;
                builder.AddAttribute(variantIndex, "Variant", Variant.Filled);
                clickIndex = variantIndex + 1;
                // A new LoadClickHandler is created on every render, and each one captures the
                // same cells. Because it is a Func returning Task, Blazor awaits the load before
                // re-rendering the component.
                builder.AddAttribute(clickIndex, "OnClick",
                    EventCallback.Factory.Create(comp, new System.Func<MouseEventArgs, Task>(
                        new LoadClickHandler(settingsForm, loadData, notification, loadedData, cts)
                            .Invoke)));
                disabledIndex = clickIndex + 1;
                builder.AddAttribute(disabledIndex, "Disabled", x);
                return disabledIndex + 1;
            }
        }


        /// <summary>
        /// Same behaviour as TextFragment: one text node at the given sequence number, with the
        /// next number returned.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,
            CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StringFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string x;

            public StringFragment(string x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, x);
                return index + 1;
            }
        }


        /// <summary>
        /// Same role as ChildContentFragment: it adapts a NodeRenderFragment and its component into
        /// a Blazor RenderFragment.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto,
            CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NodeFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public NodeFragment(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            /// <summary>
            /// Starts the wrapped fragment at sequence 0 and discards the number it returns, since
            /// the RenderFragment delegate returns nothing.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }
    }
}
