using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.CNC.CNCArchiveManager;

// The bodies the file explorer's closures lost (written from the closures beside them): the
// dialog (title "[n/m] name" with the type's icon, the chosen file's viewer, previous/next, the
// editor's save and the viewer's actions), the button that opens it, and the scoped-services
// wrappers.
public static partial class NCFileExplorer
{
    internal static FSharpValueOption<T> aql<T>(FSharpOption<T> x) =>
        x == null ? FSharpValueOption<T>.ValueNone : FSharpValueOption<T>.NewValueSome(x.Value);

    static NodeRenderFragment cascade(NodeRenderFragment node, AttrRenderFragment attrs) => (comp, builder, index) =>
    {
        builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(tb => node.Invoke(comp, tb, 0)));
        builder.CloseComponent();
        return next + 1;
    };

    internal sealed partial class ScopeDisposer
    {
        public override Unit Invoke(Unit unitVar) => new ScopeDisposeAction(scope).Invoke(null);
    }

    internal sealed partial class NodeAttrRenderer
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => cascade(node, attrs)(comp, builder, index);
    }

    internal sealed partial class NodeAttrsRenderer
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => cascade(node, attrs)(comp, builder, index);
    }

    /// <summary>The dialog's title: the chosen file with its place in the list.</summary>
    internal sealed partial class FileListRenderBinder
    {
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpValueOption<NCFolderObjectFile> selected) =>
            AValModule.constant(selected.IsSome
                ? new NodeRenderFragment(new FileItemRenderer(files, selected.Item).Invoke)
                : new NodeRenderFragment(IndexPassthroughRenderer.Invoke));
    }

    internal sealed partial class DialogState
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = new DialogHeaderRenderer(onClose, dialogTitle).Invoke(comp, builder, index);
            // The dialog is a flex column of the window's height: the viewer takes what the header,
            // the arrows and Save leave (it may shrink below its content), so Save stays in view.
            builder.OpenElement(next, "div");
            builder.AddAttribute(next + 1, "style", "flex: 1; min-height: 0; overflow: auto; ");
            next = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<FSharpValueOption<NCFolderObjectFile>, NodeRenderFragment>(file => file.IsSome
                ? BuildFileViewer(sysComp, cncComp, toolComp, i18n, dialog, dialogActionsSectionName, ncFileUpdatorProps, file, null)
                : new NodeRenderFragment(IndexPassthroughRenderer.Invoke)), selectedFile)).Invoke(comp, builder, next + 2);
            builder.CloseElement();
            next = new BackIconButtonRenderer(selectedFile, files).Invoke(comp, builder, next);
            next = new ForwardIconButtonRenderer(selectedFile, files).Invoke(comp, builder, next);
            next = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<bool, NodeRenderFragment>(isChanged => isChanged
                ? new NodeRenderFragment((c, b, i) =>
                {
                    b.OpenComponent<MudButton>(i);
                    int n = new ColorVariantButtonRenderer(new MouseClickHandler(ncFileUpdatorProps.save)).Invoke(c, b, i + 1);
                    b.AddAttribute(n, "ChildContent", new RenderFragment(new ComponentFragmentRenderer(new NodeRenderFragment(new TextContentRenderer(i18n.tran("Common.Save")).Invoke), c).Invoke));
                    b.CloseComponent();
                    return n + 1;
                })
                : new NodeRenderFragment(IndexPassthroughRenderer.Invoke)), ncFileUpdatorProps.isChanged)).Invoke(comp, builder, next);
            return new SectionOutletRenderer(dialogActionsSectionName).Invoke(comp, builder, next);
        }
    }

    /// <summary>The button that opens the explorer on the file, full screen.</summary>
    internal sealed class DIComponentRenderer3
    {
        public NCObjectFile defaultSelectedFile;

        public DIComponentRenderer3(NCObjectFile defaultSelectedFile) => this.defaultSelectedFile = defaultSelectedFile;

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The dialog opens through the app's dialog service: a view with its own service scope
            // (the job's NC folder dialog) has a dialog service that no dialog provider shows. No
            // title bar: the explorer draws its own header with its close button.
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            builder.AddAttribute(index + 1, "RenderFn", FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(hook => Task.FromResult(new NodeRenderFragment((c, b, i) =>
            {
                b.OpenComponent<MudIconButton>(i);
                b.AddAttribute(i + 1, "Icon", Icons.Material.Filled.Preview);
                b.AddAttribute(i + 2, "Size", Size.Small);
                b.AddAttribute(i + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(c, _ =>
                    Dialogs.ShowDialog(hook, new DialogOptions { FullScreen = true, CloseOnEscapeKey = true, NoHeader = true },
                        FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(props => ncFileExplorerDialog(defaultSelectedFile, props.Close)))));
                b.CloseComponent();
                return i + 4;
            }))));
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            return index + 3;
        }
    }
}
