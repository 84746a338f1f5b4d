/*
 * Builds the pieces of an NC file explorer dialog's render tree and event wiring as small function
 * objects, each holding the values it needs. Most renderers share one contract: given the owning
 * component, a RenderTreeBuilder and a starting sequence number, they emit frames at consecutive
 * numbers and return the next free one. That contract lets SequentialRenderer and
 * RenderChainFunction join renderers end to end, and lets AdaptiveRenderMapper rejoin them when an
 * adaptive value changes. The two icon buttons share a selected-file cell and an adaptive file
 * list, and their click handlers move the selection through SelectPreviousFile and SelectNextFile.
 * DialogState and DialogLoader hold the services, callbacks and state the dialog is built from.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

namespace LanriNor.Client.CNC.CNCArchiveManager;

public static partial class NCFileExplorer
{
    /// <summary>
    /// Returns the given flag paired with the stored setter, so a caller gets both the value and
    /// the function that changes it in one tuple.
    /// </summary>
    internal sealed class FlagSetterFunction : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
    {
        internal readonly FSharpFunc<bool, Unit> setValue;

        internal FlagSetterFunction(FSharpFunc<bool, Unit> setValue)
        {
            this.setValue = setValue;
        }

        public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(bool value) =>
            Tuple.Create(value, setValue);
    }

    internal sealed class MouseClickHandler : FSharpFunc<MouseEventArgs, Task<Unit>>
    {
        internal readonly FSharpFunc<Unit, Task<Unit>> handler;

        internal MouseClickHandler(FSharpFunc<Unit, Task<Unit>> handler)
        {
            this.handler = handler;
        }

        /// <summary>
        /// The mouse arguments are dropped, and null is the F# unit value, so the wrapped handler
        /// runs with no input.
        /// </summary>
        public override Task<Unit> Invoke(MouseEventArgs args) => handler.Invoke(null);
    }

    internal sealed class ClickTaskHandler
    {
        internal readonly FSharpFunc<MouseEventArgs, Task<Unit>> clickHandler;

        public ClickTaskHandler(FSharpFunc<MouseEventArgs, Task<Unit>> clickHandler)
        {
            this.clickHandler = clickHandler;
        }

        /// <summary>
        /// The Task&lt;Unit&gt; is returned as a plain Task, which is the delegate shape
        /// EventCallback.Factory.Create accepts for an async handler.
        /// </summary>
        internal Task Invoke(MouseEventArgs args) => clickHandler.Invoke(args);
    }

    internal sealed class ColorVariantButtonRenderer
    {
        internal readonly FSharpFunc<MouseEventArgs, Task<Unit>> clickHandler;

        public ColorVariantButtonRenderer(FSharpFunc<MouseEventArgs, Task<Unit>> clickHandler)
        {
            this.clickHandler = clickHandler;
        }

        /// <summary>
        /// Writes Color, Variant and OnClick at index, index+1 and index+2 and returns index+3; a
        /// start of 5 uses 5, 6 and 7 and returns 8, so the next renderer in a chain continues
        /// without reusing a sequence number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Color", Color.Primary);
            builder.AddAttribute(index + 1, "Variant", Variant.Filled);
            // The callback is created against comp, so Blazor dispatches the click to that
            // component and re-renders it once the returned task completes.
            builder.AddAttribute(
                index + 2,
                "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(
                    comp,
                    new Func<MouseEventArgs, Task>(new ClickTaskHandler(clickHandler).Invoke)));
            return index + 3;
        }
    }

    internal sealed class TextContentRenderer
    {
        internal readonly string text;

        public TextContentRenderer(string text)
        {
            this.text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Text content takes a single sequence number, so the next free one is index+1.
            builder.AddContent(index, text);
            return index + 1;
        }
    }

    internal sealed class ComponentFragmentRenderer
    {
        internal readonly NodeRenderFragment fragment;
        internal readonly IComponent comp;

        public ComponentFragmentRenderer(NodeRenderFragment fragment, IComponent comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to a builder-only delegate by fixing the component and
        /// starting the sequence at 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder builder)
        {
            fragment.Invoke(comp, builder, 0);
        }
    }

    internal sealed class AttrAndNodeRenderPair
    {
        internal readonly AttrRenderFragment attrs;
        internal readonly NodeRenderFragment node;

        public AttrAndNodeRenderPair(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    internal sealed class SequentialRenderer
    {
        internal readonly NodeRenderFragment render1;
        internal readonly NodeRenderFragment render2;

        public SequentialRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
        {
            this.render1 = render1;
            this.render2 = render2;
        }

        /// <summary>
        /// render1 runs first, and the index it returns becomes render2's start; with a start of 0
        /// and render1 emitting two frames, render2 begins at 2, and the result is whatever index
        /// render2 returns.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
            render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
    }

    internal sealed class RenderChainFunction : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
        internal readonly NodeRenderFragment render1;

        internal RenderChainFunction(NodeRenderFragment render1)
        {
            this.render1 = render1;
        }

        /// <summary>
        /// With render1 fixed, each call yields a fragment that renders render1 and then the given
        /// render2.
        /// </summary>
        public override NodeRenderFragment Invoke(NodeRenderFragment render2) =>
            new NodeRenderFragment(new SequentialRenderer(render1, render2).Invoke);
    }

    internal sealed class AdaptiveRenderMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
        internal readonly IAdaptiveValue<NodeRenderFragment> adaptiveRender;

        internal AdaptiveRenderMapper(IAdaptiveValue<NodeRenderFragment> adaptiveRender)
        {
            this.adaptiveRender = adaptiveRender;
        }

        /// <summary>
        /// AValModule.map yields an adaptive value that recomputes whenever adaptiveRender changes,
        /// each time putting render1 in front of its current fragment.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1) =>
            AValModule.map<NodeRenderFragment, NodeRenderFragment>(new RenderChainFunction(render1), adaptiveRender);
    }

    internal static class IndexPassthroughRenderer
    {
        /// <summary>
        /// Emits nothing and hands the index back unchanged, so it serves as the empty element when
        /// fragments are chained.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => index;
    }

    internal sealed class FileUpdatorDialogFactory
    {
        public Fun.Blazor.I18n.I18n i18n;
        public NCFileUpdator.NCFileUpdatorProps ncFileUpdatorProps;

        internal FileUpdatorDialogFactory(Fun.Blazor.I18n.I18n i18n, NCFileUpdator.NCFileUpdatorProps ncFileUpdatorProps)
        {
            this.i18n = i18n;
            this.ncFileUpdatorProps = ncFileUpdatorProps;
        }
    }

    internal sealed class SectionOutletRenderer
    {
        internal readonly string dialogActionsSectionName;

        public SectionOutletRenderer(string dialogActionsSectionName)
        {
            this.dialogActionsSectionName = dialogActionsSectionName;
        }

        /// <summary>
        /// SectionOutlet shows whatever content a SectionContent with the same SectionName supplies
        /// elsewhere in the tree; the outlet and its one attribute use two sequence numbers, so
        /// index+2 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<SectionOutlet>(index);
            builder.AddAttribute(index + 1, "SectionName", dialogActionsSectionName);
            builder.CloseComponent();
            return index + 2;
        }
    }

    internal sealed class SelectFileClickHandler
    {
        internal readonly ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        internal readonly IAdaptiveValue<FSharpList<NCFolderObjectFile>> files;

        public SelectFileClickHandler(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, IAdaptiveValue<FSharpList<NCFolderObjectFile>> files)
        {
            this.selectedFile = selectedFile;
            this.files = files;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // Ignores the mouse arguments and moves the shared selection through
            // SelectPreviousFile over the current file list.
            SelectPreviousFile(selectedFile, files, null);
        }
    }

    internal sealed class BackIconButtonRenderer
    {
        internal readonly ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        internal readonly IAdaptiveValue<FSharpList<NCFolderObjectFile>> files;

        public BackIconButtonRenderer(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, IAdaptiveValue<FSharpList<NCFolderObjectFile>> files)
        {
            this.selectedFile = selectedFile;
            this.files = files;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Opens the icon button at index, sets Icon and OnClick at the next two numbers,
            // closes it and returns index+3.
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M11.67 3.87L9.9 2.1 0 12l9.9 9.9 1.77-1.77L3.54 12z\"/>");
            // A new SelectFileClickHandler is built on each render, holding the same selectedFile
            // cell and file list this renderer holds.
            builder.AddAttribute(
                index + 2,
                "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(
                    comp,
                    new Action<MouseEventArgs>(new SelectFileClickHandler(selectedFile, files).Invoke)));
            builder.CloseComponent();
            return index + 3;
        }
    }

    internal sealed class ClearFileClickHandler
    {
        internal readonly ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        internal readonly IAdaptiveValue<FSharpList<NCFolderObjectFile>> files;

        public ClearFileClickHandler(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, IAdaptiveValue<FSharpList<NCFolderObjectFile>> files)
        {
            this.selectedFile = selectedFile;
            this.files = files;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // Moves the shared selection through SelectNextFile over the current file list; the
            // mouse arguments are not used.
            SelectNextFile(selectedFile, files, null);
        }
    }

    internal sealed class ForwardIconButtonRenderer
    {
        internal readonly ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        internal readonly IAdaptiveValue<FSharpList<NCFolderObjectFile>> files;

        public ForwardIconButtonRenderer(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, IAdaptiveValue<FSharpList<NCFolderObjectFile>> files)
        {
            this.selectedFile = selectedFile;
            this.files = files;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Same frame layout as BackIconButtonRenderer: component at index, Icon and OnClick at
            // the next two numbers, and index+3 returned.
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "Icon", "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><polygon points=\"6.23,20.23 8,22 18,12 8,2 6.23,3.77 14.46,12\"/></g>");
            builder.AddAttribute(
                index + 2,
                "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(
                    comp,
                    new Action<MouseEventArgs>(new ClearFileClickHandler(selectedFile, files).Invoke)));
            builder.CloseComponent();
            return index + 3;
        }
    }

    internal sealed class RenderListHolder
    {
        internal readonly IEnumerable<NodeRenderFragment> renders;

        public RenderListHolder(IEnumerable<NodeRenderFragment> renders)
        {
            this.renders = renders;
        }
    }

    internal sealed class OptionalComponentRender
    {
        internal readonly NodeRenderFragment fragment;
        internal readonly FSharpOption<IComponent> comp;

        public OptionalComponentRender(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// When comp is None, DefaultArg passes null as the component, so the fragment renders with
        /// no owning component; numbering starts at 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder builder)
        {
            fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), builder, 0);
        }
    }

    /// <summary>
    /// Keeps the selection cell and the file list together so both can be passed as one value.
    /// </summary>
    internal sealed class FileSelectionState
    {
        public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        public IAdaptiveValue<FSharpList<NCFolderObjectFile>> files;

        public FileSelectionState(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, IAdaptiveValue<FSharpList<NCFolderObjectFile>> files)
        {
            this.selectedFile = selectedFile;
            this.files = files;
        }
    }

    internal sealed class FragmentListHolder
    {
        internal readonly IEnumerable<NodeRenderFragment> fragments;

        public FragmentListHolder(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    internal sealed class DefaultComponentRender
    {
        internal readonly NodeRenderFragment fragment;
        internal readonly FSharpOption<IComponent> comp;

        public DefaultComponentRender(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Same as OptionalComponentRender: a None component becomes null, and the sequence starts
        /// at 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder builder)
        {
            fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), builder, 0);
        }
    }

    internal sealed partial class DialogState
    {
        public FSharpFunc<Unit, Unit> onClose;
        public IComponentHook hook;
        public ISystemComponent sysComp;
        public ICNCComponent cncComp;
        public IToolComponent toolComp;
        public Fun.Blazor.I18n.I18n i18n;
        public IDialogService dialog;
        /// <summary>
        /// Changeable cell for the current selection; setting it marks every adaptive value derived
        /// from it as out of date.
        /// </summary>
        public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        public string dialogActionsSectionName;
        public NCFileUpdator.NCFileUpdatorProps ncFileUpdatorProps;
        /// <summary>
        /// Adaptive file list that the previous and next handlers step through.
        /// </summary>
        public IAdaptiveValue<FSharpList<NCFolderObjectFile>> files;
        public NodeRenderFragment dialogTitle;

        public DialogState(
            FSharpFunc<Unit, Unit> onClose,
            IComponentHook hook,
            ISystemComponent sysComp,
            ICNCComponent cncComp,
            IToolComponent toolComp,
            Fun.Blazor.I18n.I18n i18n,
            IDialogService dialog,
            ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile,
            string dialogActionsSectionName,
            NCFileUpdator.NCFileUpdatorProps ncFileUpdatorProps,
            IAdaptiveValue<FSharpList<NCFolderObjectFile>> files,
            NodeRenderFragment dialogTitle)
        {
            this.onClose = onClose;
            this.hook = hook;
            this.sysComp = sysComp;
            this.cncComp = cncComp;
            this.toolComp = toolComp;
            this.i18n = i18n;
            this.dialog = dialog;
            this.selectedFile = selectedFile;
            this.dialogActionsSectionName = dialogActionsSectionName;
            this.ncFileUpdatorProps = ncFileUpdatorProps;
            this.files = files;
            this.dialogTitle = dialogTitle;
        }
    }

    internal sealed partial class DialogLoader : FSharpFunc<Tuple<IComponentHook, IShareStore, ISystemComponent, ICNCComponent, IToolComponent>, Task<NodeRenderFragment>>
    {
        /// <summary>
        /// File and close callback stored with the loader for use when it is invoked with the hook,
        /// share store and components.
        /// </summary>
        public NCObjectFile defaultSelectedFile;
        public FSharpFunc<Unit, Unit> onClose;
    }
}
