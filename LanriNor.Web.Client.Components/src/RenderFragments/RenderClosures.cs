/*
 * Closure objects that render a reports panel with Fun.Blazor and MudBlazor; most keep captured
 * values in public fields and expose an Invoke that writes into a RenderTreeBuilder. Every
 * Invoke(comp, builder, index) follows one contract: it writes frames or attributes starting at
 * sequence number index and returns the first number it did not use, so callers can chain
 * fragments one after another. Runner classes turn a node fragment into a Blazor RenderFragment
 * that starts numbering again at 0 in its own child builder. A category is rendered through a DI
 * component whose task binds an adaptive reports-tree loading state to a node. The print button
 * opens a full-screen dialog that runs onPrint and then shows the report.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using FSharp.Data.Adaptive;

using Fun.Blazor;
using Fun.Result;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using MudBlazor;

using LanriNor.Client.Components.Report;
using LanriNor.Client.Share;
using static LanriNor.Share.Reports;

using FSharpOperators = Microsoft.FSharp.Core.Operators;

namespace RenderFragments;

internal static partial class RenderClosures
{
    /// <summary>
    /// Attribute-only fragment. It opens no element and only sets the Value parameter on the
    /// component or element that is currently open, using one sequence number.
    /// </summary>
    internal sealed class ValueAttrFragment
    {
        public string Value;

        public ValueAttrFragment(string value)
        {
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Value", Value);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute fragment and appends an Icon parameter after it, so the inner
    /// attributes keep their numbers and the icon takes the next free one. With index 5 and an
    /// inner fragment that writes one attribute, the inner call returns 6, Icon goes to 6 and 7 is
    /// returned.
    /// </summary>
    internal sealed class IconAfterAttrFragment
    {
        public AttrRenderFragment render;

        public IconAfterAttrFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            // The icon is given as inline SVG path markup, which MudBlazor icon parameters accept
            // as a string.
            builder.AddAttribute(next, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.73 3H8.27L3 8.27v7.46L8.27 21h7.46L21 15.73V8.27L15.73 3zM12 17.3c-.72 0-1.3-.58-1.3-1.3 0-.72.58-1.3 1.3-1.3.72 0 1.3.58 1.3 1.3 0 .72-.58 1.3-1.3 1.3zm1-4.3h-2V7h2v6z\"/>");
            return next + 1;
        }
    }

    /// <summary>
    /// Renders an empty div with a fixed width of 28px, which can serve as horizontal filler. The
    /// element uses index and its style attribute uses index + 1, so index + 2 is returned.
    /// </summary>
    internal static class DivWidthStyle
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "width: 28px; ");
            builder.CloseElement();
            return index + 2;
        }
    }

    /// <summary>
    /// Emits one content frame for an arbitrary object, which Blazor renders as text.
    /// </summary>
    internal sealed class ContentFragment
    {
        public object Content;

        public ContentFragment(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// Places a MudSpacer with no parameters, so one sequence number is enough.
    /// </summary>
    internal static class SpacerComponent
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSpacer>(index);
            builder.CloseComponent();
            return index + 1;
        }
    }

    /// <summary>
    /// Dialog body factory for Dialogs.ShowDialog. Given the dialog props, it produces the node
    /// shown inside the dialog.
    /// </summary>
    internal sealed class PrintAndOpenReportDialog : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
    {
        public FSharpFunc<Unit, Unit> onPrint;
        public FSharpList<int> ids;
        public FSharpOption<Guid> guid;
        public FileData File;

        internal PrintAndOpenReportDialog(FSharpFunc<Unit, Unit> onPrint, FSharpList<int> ids, FSharpOption<Guid> guid, FileData file)
        {
            this.onPrint = onPrint;
            this.ids = ids;
            this.guid = guid;
            File = file;
        }

        public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
        {
            // onPrint runs as a side effect before the report node is built. It runs each time
            // this function is invoked, not when the dialog closes.
            onPrint.Invoke(null);
            // ctx.Close is handed to the report dialog so its content can close the dialog that
            // surrounds it. The format is fixed to pdf, and the file's full path, ids and guid are
            // passed through unchanged.
            return ReportDialog.Create("pdf", File.FullPath.Value, ids, guid, ctx.Close);
        }
    }

    /// <summary>
    /// Click handler behind the print icon. It carries the captured values so that each click
    /// builds a fresh dialog content function from them.
    /// </summary>
    internal sealed class OpenReportDialogHandler
    {
        public FSharpFunc<Unit, Unit> onPrint;
        public FSharpList<int> ids;
        public FSharpOption<Guid> guid;
        public IComponentHook hook;
        public FileData File;

        public OpenReportDialogHandler(FSharpFunc<Unit, Unit> onPrint, FSharpList<int> ids, FSharpOption<Guid> guid, IComponentHook hook, FileData file)
        {
            this.onPrint = onPrint;
            this.ids = ids;
            this.guid = guid;
            this.hook = hook;
            File = file;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // Only full screen and closing with Escape are set; every other option keeps the
            // MudBlazor default.
            var options = new DialogOptions
            {
                FullScreen = true,
                CloseOnEscapeKey = true
            };

            Dialogs.ShowDialog(hook, options, new PrintAndOpenReportDialog(onPrint, ids, guid, File));
        }
    }

    /// <summary>
    /// Renders a small MudIconButton whose click opens the report dialog. The component and its
    /// three parameters use index through index + 3, and index + 4 is returned.
    /// </summary>
    internal sealed class PrintIconButton
    {
        public FSharpFunc<Unit, Unit> onPrint;
        public FSharpList<int> ids;
        public FSharpOption<Guid> guid;
        public IComponentHook hook;
        public FileData File;

        public PrintIconButton(FSharpFunc<Unit, Unit> onPrint, FSharpList<int> ids, FSharpOption<Guid> guid, IComponentHook hook, FileData file)
        {
            this.onPrint = onPrint;
            this.ids = ids;
            this.guid = guid;
            this.hook = hook;
            File = file;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "Size", Size.Small);
            builder.AddAttribute(index + 2, "Icon", "<path d=\"M12.96 9.12h5.28l-5.28-5.28v5.28zM6.24 2.4h7.68l5.76 5.76v11.52c0 1.060-0.86 1.92-1.92 1.92v0h-11.52c-1.060 0-1.92-0.86-1.92-1.92v0-15.36c0-1.060 0.86-1.92 1.92-1.92v0zM10.176 11.424c-0.019 0.038-0.278 1.69-2.016 4.502 0 0-3.36 1.747-2.563 3.053 0.643 1.037 2.227-0.038 3.59-2.573 0 0 1.747-0.614 4.070-0.787 0 0 3.706 1.661 4.214-0.106 0.499-1.786-2.938-1.382-3.552-1.2 0 0-1.92-1.296-2.4-3.082 0 0 1.094-3.792-0.586-3.744s-1.046 3.005-0.758 3.936zM10.954 12.423c0.029 0.010 0.451 1.162 1.814 2.362 0 0-2.237 0.442-3.254 0.864 0 0 0.96-1.661 1.44-3.226zM14.726 15.034c0.557-0.154 2.237 0.144 2.17 0.461-0.058 0.317-2.17-0.461-2.17-0.461zM7.939 16.8c-0.509 1.19-1.382 1.92-1.603 1.92s0.672-1.536 1.603-1.92zM10.954 10.147c0-0.067-0.346-2.112 0-2.064 0.518 0.077 0 1.997 0 2.064z\"/>");
            // comp is passed as the event receiver, so Blazor dispatches the click through that
            // component; for a ComponentBase this also triggers a re-render afterwards. A new
            // handler object is created each time this button renders.
            builder.AddAttribute<MouseEventArgs>(
                index + 3,
                "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new OpenReportDialogHandler(onPrint, ids, guid, hook, File).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    internal sealed partial class FragmentList
    {
        /// <summary>
        /// Fragments rendered by this list. ButtonGroupComponent supplies a single print button
        /// here.
        /// </summary>
        public IEnumerable<NodeRenderFragment> renders;

        public FragmentList(IEnumerable<NodeRenderFragment> renders)
        {
            this.renders = renders;
        }
    }

    /// <summary>
    /// Bridges a Fun.Blazor node fragment to Blazor's RenderFragment delegate so it can be passed
    /// as a ChildContent parameter.
    /// </summary>
    internal sealed class ChildContentRunner
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ChildContentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Child content gets its own builder, so numbering restarts at 0. A None component
            // becomes null, and the fragment receives that null as its comp argument.
            fragment.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Wraps the print button in a small MudButtonGroup that uses the text variant.
    /// </summary>
    internal sealed class ButtonGroupComponent
    {
        public FSharpFunc<Unit, Unit> onPrint;
        public FSharpList<int> ids;
        public FSharpOption<Guid> guid;
        public IComponentHook hook;
        public FileData File;

        public ButtonGroupComponent(FSharpFunc<Unit, Unit> onPrint, FSharpList<int> ids, FSharpOption<Guid> guid, IComponentHook hook, FileData file)
        {
            this.onPrint = onPrint;
            this.ids = ids;
            this.guid = guid;
            this.hook = hook;
            File = file;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButtonGroup>(index);

            // The child fragments are built before the parameters are added, but they only run
            // later, when the group renders its ChildContent in its own builder.
            IEnumerable<NodeRenderFragment> renders = new[]
            {
                new NodeRenderFragment(new PrintIconButton(onPrint, ids, guid, hook, File).Invoke)
            };
            var content = new NodeRenderFragment(new FragmentList(renders).Invoke);

            builder.AddAttribute(index + 1, "Size", Size.Small);
            builder.AddAttribute(index + 2, "Variant", Variant.Text);
            // ChildContent takes index + 3, the last number used, so the method returns index + 4.
            // comp is wrapped in Some, so the child fragments see the same component as the group.
            builder.AddAttribute(
                index + 3,
                "ChildContent",
                new RenderFragment(new ChildContentRunner(content, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return index + 4;
        }
    }

    internal sealed partial class NodeList
    {
        /// <summary>
        /// Node fragments held by this list.
        /// </summary>
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeList(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    /// <summary>
    /// Same bridging as ChildContentRunner: an optional component defaults to null, and numbering
    /// restarts at 0 for the child builder.
    /// </summary>
    internal sealed class ComponentFragmentRunner
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ComponentFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class ReportPrintContext
    {
        /// <summary>
        /// Holds one FileData together with the print-related values and a localizer.
        /// </summary>
        public FSharpFunc<Unit, Unit> onPrint;
        public FSharpList<int> ids;
        public FSharpOption<Guid> guid;
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n Localizer;
        public FileData File;

        public ReportPrintContext(FSharpFunc<Unit, Unit> onPrint, FSharpList<int> ids, FSharpOption<Guid> guid, IComponentHook hook, Fun.Blazor.I18n.I18n localizer, FileData file)
        {
            this.onPrint = onPrint;
            this.ids = ids;
            this.guid = guid;
            this.hook = hook;
            Localizer = localizer;
            File = file;
        }
    }

    /// <summary>
    /// Sets the Expanded parameter of the component that is currently open, using one sequence
    /// number.
    /// </summary>
    internal sealed class ExpandedAttr
    {
        public bool Expanded;

        public ExpandedAttr(bool expanded)
        {
            Expanded = expanded;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Expanded", Expanded);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs an inner attribute fragment first and then adds Value at the number it returned. With
    /// index 3 and an inner fragment that writes Expanded at 3, Value lands at 4 and 5 is returned.
    /// </summary>
    internal sealed class RenderThenValue
    {
        public AttrRenderFragment render;
        public string Value;

        public RenderThenValue(AttrRenderFragment render, string value)
        {
            this.render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Value", Value);
            return next + 1;
        }
    }

    internal sealed partial class ReportTreeState
    {
        /// <summary>
        /// templateFilter is curried: it takes an int, then a FileData, and returns whether that
        /// file passes. depth and defaultName are kept alongside the items being rendered.
        /// </summary>
        public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
        public FSharpFunc<Unit, Unit> onPrint;
        public FSharpList<int> ids;
        public FSharpOption<Guid> guid;
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n Localizer;
        public int depth;
        public string defaultName;
        public IEnumerable<ReportTreeItem> items;

        public ReportTreeState(FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpFunc<Unit, Unit> onPrint, FSharpList<int> ids, FSharpOption<Guid> guid, IComponentHook hook, Fun.Blazor.I18n.I18n localizer, int depth, string defaultName, IEnumerable<ReportTreeItem> items)
        {
            this.templateFilter = templateFilter;
            this.onPrint = onPrint;
            this.ids = ids;
            this.guid = guid;
            this.hook = hook;
            Localizer = localizer;
            this.depth = depth;
            this.defaultName = defaultName;
            this.items = items;
        }
    }

    /// <summary>
    /// Bridge like ChildContentRunner, but it holds a plain component reference, so the child
    /// fragment receives exactly comp, possibly null, and starts at sequence 0.
    /// </summary>
    internal sealed class NodeFragmentRunner
    {
        public NodeRenderFragment fragment;
        public IComponent comp;

        public NodeFragmentRunner(NodeRenderFragment fragment, IComponent comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Renders a MudTreeViewItem&lt;string&gt; with attributes and child content supplied by the
    /// caller.
    /// </summary>
    internal sealed class TreeViewItemComponent
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public TreeViewItemComponent(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTreeViewItem<string>>(index);
            // Attributes start right after the component frame, at index + 1, and their fragment
            // reports where it stopped. For index 10 and a RenderThenValue over an ExpandedAttr,
            // Expanded goes to 11, Value to 12, and next is 13.
            var next = attrs.Invoke(comp, builder, index + 1);
            // ChildContent takes the number that attrs returned, so the method returns next + 1,
            // which is 14 in that example. The child content is rendered with the same comp.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeFragmentRunner(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Writes nothing and returns index unchanged, so it can fill a slot in a chain without
    /// shifting later sequence numbers.
    /// </summary>
    internal static class NoOpFragment
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    /// <summary>
    /// Places a MudDivider with no parameters, using one sequence number.
    /// </summary>
    internal static class DividerComponent
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDivider>(index);
            builder.CloseComponent();
            return index + 1;
        }
    }

    internal sealed partial class RenderListHolder
    {
        /// <summary>
        /// Node fragments held together for rendering as a group.
        /// </summary>
        public IEnumerable<NodeRenderFragment> renders;

        public RenderListHolder(IEnumerable<NodeRenderFragment> renders)
        {
            this.renders = renders;
        }
    }

    /// <summary>
    /// Another bridge to RenderFragment that behaves like ChildContentRunner: None becomes null and
    /// numbering restarts at 0.
    /// </summary>
    internal sealed class ComponentRunnerB
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ComponentRunnerB(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(FSharpOperators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class ReportsTreeContext
    {
        /// <summary>
        /// Bundle is a ReportsTreeBundle, the type carried by the loading state that
        /// LoadingTreeSelector receives. The other fields are the same inputs passed down from the
        /// category.
        /// </summary>
        public FSharpList<int> ids;
        public FSharpOption<Guid> guid;
        public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
        public FSharpFunc<Unit, Unit> onPrint;
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n Localizer;
        public ReportsTreeBundle Bundle;

        public ReportsTreeContext(FSharpList<int> ids, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpFunc<Unit, Unit> onPrint, IComponentHook hook, Fun.Blazor.I18n.I18n localizer, ReportsTreeBundle bundle)
        {
            this.ids = ids;
            this.guid = guid;
            this.templateFilter = templateFilter;
            this.onPrint = onPrint;
            this.hook = hook;
            Localizer = localizer;
            Bundle = bundle;
        }
    }

    /// <summary>
    /// Places a MudProgressLinear with no parameters, using one sequence number.
    /// </summary>
    internal static class ProgressLinearComponent
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudProgressLinear>(index);
            builder.CloseComponent();
            return index + 1;
        }
    }

    internal sealed partial class LoadingTreeSelector : FSharpFunc<LoadingState<ReportsTreeBundle>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// F# function from the tree's loading state to an adaptive node. CategoryRenderTask passes
        /// it to AValModule.bind, so it runs again whenever the loading state changes, and the
        /// adaptive value it returns becomes the current output.
        /// </summary>
        public FSharpList<int> ids;
        public FSharpOption<Guid> guid;
        public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
        public FSharpFunc<Unit, Unit> onPrint;
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n Localizer;

        internal LoadingTreeSelector(FSharpList<int> ids, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpFunc<Unit, Unit> onPrint, IComponentHook hook, Fun.Blazor.I18n.I18n localizer)
        {
            this.ids = ids;
            this.guid = guid;
            this.templateFilter = templateFilter;
            this.onPrint = onPrint;
            this.hook = hook;
            Localizer = localizer;
        }
    }

    /// <summary>
    /// Render function for the DI component. It receives that component's hook and produces the
    /// node to show.
    /// </summary>
    internal sealed class CategoryRenderTask : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        public ReportsCategory category;
        public FSharpList<int> ids;
        public FSharpOption<Guid> guid;
        public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
        public FSharpFunc<Unit, Unit> onPrint;

        internal CategoryRenderTask(ReportsCategory category, FSharpList<int> ids, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpFunc<Unit, Unit> onPrint)
        {
            this.category = category;
            this.ids = ids;
            this.guid = guid;
            this.templateFilter = templateFilter;
            this.onPrint = onPrint;
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // The localizer is read from the share store once per call. That value is then
            // captured by the selector rather than tracked for later changes.
            var i18n = ShareStore.GetI18n(Hooks.GetShareStore(hook)).Value;

            // BuildReportsTree yields an adaptive loading state for the category. Binding it to
            // the selector gives an adaptive node, and adapt.Run turns that into a node fragment
            // that follows later changes. The task is already completed when it is returned,
            // because nothing here is awaited.
            return Task.FromResult(
                DslAdaptive.adapt.Run(
                    AValModule.bind<LoadingState<ReportsTreeBundle>, NodeRenderFragment>(
                        new LoadingTreeSelector(ids, guid, templateFilter, onPrint, hook, i18n),
                        StoreAndHooks.BuildReportsTree(hook, category))));
        }
    }

    /// <summary>
    /// Hosts a category's report tree inside a DIComponent so the tree gets its own IComponentHook.
    /// </summary>
    internal sealed class CategoryComponent
    {
        public ReportsCategory category;
        public FSharpList<int> ids;
        public FSharpOption<Guid> guid;
        public FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter;
        public FSharpFunc<Unit, Unit> onPrint;

        public CategoryComponent(ReportsCategory category, FSharpList<int> ids, FSharpOption<Guid> guid, FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter, FSharpFunc<Unit, Unit> onPrint)
        {
            this.category = category;
            this.ids = ids;
            this.guid = guid;
            this.templateFilter = templateFilter;
            this.onPrint = onPrint;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // The key applies to the component frame that was just opened. Because the key is ids,
            // a different ids list makes Blazor discard and recreate this component instead of
            // updating it. F# lists compare by content, so an equal list keeps the existing
            // instance.
            builder.SetKey(ids);
            // RenderFn and IsStatic take index + 1 and index + 2, so the method returns index + 3.
            builder.AddAttribute(index + 1, "RenderFn", new CategoryRenderTask(category, ids, guid, templateFilter, onPrint));
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            return index + 3;
        }
    }
}
