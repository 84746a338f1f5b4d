/*
 * Builds the filter bar for the NC folder list from an AdaptiveForm of NCFolderFilter. Each part
 * binds to one form field through UseField: the general search and the chosen specify filter are
 * rebuilt when their field changes, the menu's items pick the specify case, and the status and
 * machine selectors get their field bindings directly. The parts are joined by concat, and the
 * whole view is keyed by the form object.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using I18n = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.CNC.CNCArchiveManager;

// The filter form NCFolderFilterView binds and no part holds (written from the field builders
// beside it): a dense bar with the general search, the chosen folder field and the menu that
// chooses it, the classification and machine pickers, and the clear button.
public static partial class NCFolderFilterView
{
    /// <summary>
    /// Threads the sequence number through the fragments in order, each starting where the previous
    /// one stopped.
    /// </summary>
    static NodeRenderFragment concat(params NodeRenderFragment[] items) => (comp, builder, index) =>
    {
        foreach (var item in items)
            index = item(comp, builder, index);
        return index;
    };

    static NodeRenderFragment adaptive(IAdaptiveValue<NodeRenderFragment> value) => DslAdaptive.adapt.Run(value);

    internal static IAdaptiveValue<NodeRenderFragment> FilterFormRenderSelector(IComponentHook hook, ICNCComponent cncComp, ISystemComponent sysComp, I18n i18n, AdaptiveForm<NCFolderFilter, string> filter)
    {
        // UseField yields the field's value and its setter as a pair; the view is rebuilt each
        // time that value changes.
        var general = adaptive(AValModule.bind(FuncConvert.FromFunc<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, IAdaptiveValue<NodeRenderFragment>>(
            x => SearchFieldSelector(hook, i18n, x.Item1, x.Item2)), filter.UseField(x => x.GeneralSearch)));
        var specify = adaptive(AValModule.bind(FuncConvert.FromFunc<Tuple<NCFolderSpecifyFilter, FSharpFunc<NCFolderSpecifyFilter, Unit>>, IAdaptiveValue<NodeRenderFragment>>(
            x => SpecifyFilterViewSelector(hook, i18n, x.Item1, x.Item2)), filter.UseField(x => x.Specify)));
        // Each choice is a case with no text plus its menu label; for the id and info fields,
        // AttrOrDefault gets a hook attribute key, e.g. NCFInfo1H, and a function giving the label
        // otherwise.
        var choices = new (NCFolderSpecifyFilter, string)[]
        {
            (NCFolderSpecifyFilter.NewFileName(null), i18n.tran("WTR.NCFolders-FileList.txtFileName")),
            (NCFolderSpecifyFilter.NewPartNumber(null), i18n.tran("NC.NCFolder.cmtDescript1")),
            (NCFolderSpecifyFilter.NewNCFolderId(null), AttrOrDefault(hook, "NCFNameH", () => "ID")),
            (NCFolderSpecifyFilter.NewInfo1(null), AttrOrDefault(hook, "NCFInfo1H", () => i18n.tran("NC.NCFolder.cmtInfo1"))),
            (NCFolderSpecifyFilter.NewInfo2(null), AttrOrDefault(hook, "NCFInfo2H", () => i18n.tran("NC.NCFolder.cmtInfo2"))),
            (NCFolderSpecifyFilter.NewInfo3(null), AttrOrDefault(hook, "NCFInfo3H", () => i18n.tran("NC.NCFolder.cmtInfo3"))),
            (NCFolderSpecifyFilter.NewInfo4(null), AttrOrDefault(hook, "NCFInfo4H", () => i18n.tran("NC.NCFolder.cmtInfo4"))),
        };
        NodeRenderFragment menu = (comp, builder, index) =>
        {
            builder.OpenComponent<MudMenu>(index);
            int next = PopoverIconAttributes(comp, builder, index + 1);
            // Items number from the value the ChildContent frame passes in; each takes its click
            // attributes from SpecifyClickRenderer, then its label as ChildContent.
            builder.AddAttribute(next, "ChildContent", ChildFragmentRunner((c, b, i) =>
            {
                foreach (var (item, label) in choices)
                {
                    b.OpenComponent<MudMenuItem>(i);
                    int n = SpecifyClickRenderer(hook, item)(c, b, i + 1);
                    b.AddAttribute(n, "ChildContent", ChildFragmentRunner(TextContentRenderer(label), c));
                    b.CloseComponent();
                    i = n + 1;
                }
                return i;
            }, comp));
            builder.CloseComponent();
            // The menu took index, its popover attributes and ChildContent, and ends one past
            // them.
            return next + 1;
        };
        // The status and machine selectors get the field bindings themselves, so they read and
        // write the form directly, both dense and in the text variant.
        var status = cncComp.NCFolderStatusSelector(filter.UseField(x => x.NCClassification), FSharpOption<Variant>.Some(Variant.Text), null, FSharpOption<bool>.Some(true), FSharpOption<Margin>.Some(Margin.Dense), null);
        var machine = cncComp.MachineSelector(filter.UseField(x => x.Machine), FSharpOption<Variant>.Some(Variant.Text), FSharpOption<Margin>.Some(Margin.Dense));
        NodeRenderFragment bar = (comp, builder, index) =>
        {
            builder.OpenComponent<MudToolBar>(index);
            int next = DenseElevationAttributes(comp, builder, index + 1);
            // The toolbar holds the icon button, the chosen specify field, the choice menu and the
            // clear button, in that order; the general search, status and machine sit outside it.
            builder.AddAttribute(next, "ChildContent", ChildFragmentRunner(concat(IconButtonRenderer, specify, menu, ClearFilterButtonBuilder(hook, filter)), comp));
            builder.CloseComponent();
            return next + 1;
        };
        // Keyed by the form: a form loaded from the saved filter replaces the fields (their views
        // keep the aval they first got), so typing goes into the form the search reads.
        return AValModule.constant(new DslAdaptive.AdaptiviewBuilder(FSharpOption<object>.Some(filter), null, null).Run(AValModule.constant(concat(general, bar, status, machine))));
    }
}
