/*
 * Implements ICNCComponent on top of an injected share store and MudBlazor dialog service. The
 * selector members delegate straight to the NCMachine and NCFolderStatusSelector modules. The
 * folder detail members pass a filter transformer that keeps the incoming paging and search fields
 * but replaces the job ids and folder numbers with the caller's values. The dialog member wraps
 * that detail in a DIComponent that owns its own service scope, and the button member opens that
 * dialog full screen on click.
 */
using System;
using System.Threading.Tasks;
using ArchiveComparison;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.CNC.CNCArchiveManager;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.BasicControls;

namespace LanriNor.Client.Components;

public class CNCComponent : ICNCComponent
{
    /// <summary>
    /// In this class the store only supplies the translator for the button label.
    /// </summary>
    internal IShareStore store;
    /// <summary>
    /// Used by NCFolderDetailDialogBtn to open the detail dialog.
    /// </summary>
    internal IDialogService dialog;

    public CNCComponent(IShareStore store, IDialogService dialog)
    {
        this.store = store;
        this.dialog = dialog;
    }

    NodeRenderFragment ICNCComponent.MachineSelector(
        IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding,
        FSharpOption<Variant> variant,
        FSharpOption<Margin> margin)
        => LanriNor.Client.CNC.NCMachine.Selector.create(binding, variant, margin);

    NodeRenderFragment ICNCComponent.MachineSelectorBtn(
        IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding,
        FSharpOption<bool> fullwidth,
        FSharpOption<Variant> variant)
        => LanriNor.Client.CNC.NCMachine.SelectorBtn.create(binding, fullwidth, variant);

    NodeRenderFragment ICNCComponent.NCFolderStatusSelector(
        IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding,
        FSharpOption<Variant> variant,
        FSharpOption<bool> noLabel,
        FSharpOption<bool> clearable,
        FSharpOption<Margin> margin,
        FSharpOption<bool> isDisabled)
        => LanriNor.Client.CNC.NCFolderStatusSelector.create(binding, variant, noLabel, clearable, margin, Operators.DefaultArg(isDisabled, false));


    NodeRenderFragment ICNCComponent.NCFolderDetail(
        FSharpOption<FSharpList<int>> jobIds,
        FSharpOption<int> ncFolderNr,
        FSharpOption<bool> hideJobBtn)
        => CNCArchiveDetail.Create(FSharpOption<FSharpFunc<NCFolderFilter, NCFolderFilter>>.Some(FSharpFunc<NCFolderFilter, NCFolderFilter>.FromConverter(f =>
        {
            var pageNumber = f.PageNumber;
            var rowsPerPage = f.RowsPerPage;
            var classificationFilter = f.ClassificationFilter;
            var rcStateFilter = f.RcStateFilter;
            var machineFilter = f.MachineFilter;
            var searchText = f.SearchText;
            var specifyFilter = f.SpecifyFilter;

            // The constructor is positional, so the argument order must match NCFolderFilter's
            // field order.
            return new NCFolderFilter(
                pageNumber,
                rowsPerPage,
                classificationFilter,
                rcStateFilter,
                machineFilter,
                searchText,
                specifyFilter,
                Operators.DefaultArg(jobIds, FSharpList<int>.Empty),
                OptionModule.ToList(ncFolderNr));
        })), hideJobBtn);


    NodeRenderFragment ICNCComponent.NCFolderDetailDialog(
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<FSharpList<int>> jobIds,
        FSharpOption<int> ncFolderNr,
        FSharpOption<bool> hideJobBtn)
    {
        // Same transformer as in NCFolderDetail, passed along with the close callback.
        var node = CNCArchiveDetail.Dialog(onClose, FSharpOption<FSharpFunc<NCFolderFilter, NCFolderFilter>>.Some(FSharpFunc<NCFolderFilter, NCFolderFilter>.FromConverter(f =>
                    {
                        var pageNumber = f.PageNumber;
                        var rowsPerPage = f.RowsPerPage;
                        var classificationFilter = f.ClassificationFilter;
                        var rcStateFilter = f.RcStateFilter;
                        var machineFilter = f.MachineFilter;
                        var searchText = f.SearchText;
                        var specifyFilter = f.SpecifyFilter;

                        return new NCFolderFilter(
                            pageNumber,
                            rowsPerPage,
                            classificationFilter,
                            rcStateFilter,
                            machineFilter,
                            searchText,
                            specifyFilter,
                            Operators.DefaultArg(jobIds, FSharpList<int>.Empty),
                            OptionModule.ToList(ncFolderNr));
                    })), hideJobBtn);

        // Sequence trace for index 0: the component opens at 0, the key consumes no number so next
        // is 1, RenderFn takes 1, IsStatic takes 2, and 3 is returned for the caller's next frame.
        return new NodeRenderFragment((comp, builder, index) =>
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // The key is generated inside the fragment, so each render produces a new key and
            // Blazor's diffing treats the DIComponent as a new instance.
            var key = "DIComponent-" + Guid.NewGuid().ToString();
            var keyAttr = new AttrRenderFragment((_, b, i) =>
            {
                b.SetKey(key);
                return i;
            });
            // keyAttr returns the index it was given, so next is index + 1.
            var next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", FSharpFunc<IComponentHook, Task<NodeRenderFragment>>.FromConverter(hook =>
            {
                // Each rendered instance gets its own DI scope, so scoped services resolved inside
                // the dialog are separate from those of the surrounding page.
                var scope = hook.ServiceProvider.GetService<IServiceScopeFactory>().CreateScope();
                // Ties the scope's lifetime to the hook: the scope is disposed when the component
                // is disposed. Returning null stands for F# Unit.
                CommonExtensions.AddToObservable(hook.OnDispose, FSharpFunc<Unit, Unit>.FromConverter(_ =>
                {
                    scope.Dispose();
                    return null;
                }));
                var services = scope.ServiceProvider;
                // These three attributes take sequence numbers i to i+2, so the fragment returns
                // i+3 for whatever follows it.
                var servicesAttr = new AttrRenderFragment((_, b, i) =>
                {
                    b.AddAttribute(i, "Name", "fun-blazor-scoped-services");
                    b.AddAttribute(i + 1, "IsFixed", true);
                    b.AddAttribute(i + 2, "Value", services);
                    return i + 3;
                });
                // No asynchronous work is needed, so the node is wrapped in a completed task.
                return Task.FromResult(new NodeRenderFragment(new CNCComponentClosures.NodeAttrWrapper(node, servicesAttr).Invoke));
            }));
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            return next + 2;
        });
    }

    NodeRenderFragment ICNCComponent.NCFolderDetailDialogBtn(
        FSharpOption<FSharpList<int>> jobIds,
        FSharpOption<int> ncFolderNr,
        FSharpOption<bool> hideJobBtn,
        FSharpOption<string> label,
        FSharpOption<Variant> variant,
        FSharpOption<Color> color,
        FSharpOption<Size> size,
        FSharpOption<string> icon,
        FSharpOption<bool> iconOnly,
        FSharpOption<bool> vertical,
        FSharpOption<bool> disabled
        )
    {
        // The translator is resolved once, when the button is built, not on each click.
        var i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
        var onClick = FSharpFunc<Unit, Unit>.FromConverter(_ =>
        {
            // The detail opens full screen and Escape closes it; the dialog's own close function
            // becomes the content's onClose. No title bar: the detail draws its own header with
            // its close button.
            var options = new DialogOptions
            {
                FullScreen = true,
                CloseOnEscapeKey = true,
                NoHeader = true
            };
            // The cast is needed because NCFolderDetailDialog is an explicit interface
            // implementation and cannot be called through this directly.
            Dialogs.ShowFunDialog(dialog, options, FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>.FromConverter(ctx =>
                ((ICNCComponent)this).NCFolderDetailDialog(ctx.Close, jobIds, ncFolderNr, hideJobBtn)));
            return null;
        });
        // A caller-supplied label wins; otherwise the translated text for key
        // PCS.frmJobs.lblNCFolder is used.
        var text = label != null ? label.Value : i18n.tran("PCS.frmJobs.lblNCFolder", Array.Empty<object>());
        // Text is always Some; the variant falls back to Filled and the icon to the inline SVG
        // path markup below, while color and size pass through unchanged.
        return IconButton.Create(onClick,
                                 FSharpOption<string>.Some(text),
                                 FSharpOption<Variant>.Some(Operators.DefaultArg(variant, Variant.Filled)),
                                 color,
                                 FSharpOption<string>.Some(Operators.DefaultArg(icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V8c0-1.1-.9-2-2-2h-8l-2-2z\"/>")),
                                 size,
                                 vertical, disabled, default, iconOnly);
    }
}
