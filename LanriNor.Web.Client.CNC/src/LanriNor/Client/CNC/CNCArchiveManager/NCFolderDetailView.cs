/*
 * Builds the Blazor detail panel for one NC folder: a photo preview, label rows of the folder's
 * fields, and a status and remark form with reset and save buttons. ncFolderDetail emits a keyed
 * DIComponent whose RenderFn receives the services tuple and calls DetailComponentFactory. That
 * factory creates the form state and binds i18n, app settings and the brief-view flag into an
 * adaptive render. Markup is composed from small delegates that take a builder and a sequence
 * index and return the next free index, chained through Concat, RenderComponent and RenderDiv. One
 * saving flag is shared by the status selector, remark field and buttons, which all go read-only
 * or disabled while it is true.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Css.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share;
using LanriNor.Share.CNC;
using I18n = Fun.Blazor.I18n.I18n;
using DetailServices = System.Tuple<Fun.Blazor.IComponentHook, Fun.Blazor.IShareStore, LanriNor.Client.Components.CNCApi, LanriNor.Client.Components.ICNCComponent, LanriNor.Client.Components.ISystemComponent>;

namespace LanriNor.Client.CNC.CNCArchiveManager;

[AutoOpen]
public static partial class NCFolderDetailView
{
    /// <summary>
    /// Writes nothing and hands the index back unchanged, so it can stand in where no markup is
    /// wanted, such as the hidden button row.
    /// </summary>
    private static readonly NodeRenderFragment emptyRender = (comp, builder, index) => index;

    private static readonly AttrRenderFragment emptyAttrs = (comp, builder, index) => index;

    /// <summary>
    /// Each attribute consumes one sequence number, so the returned index is one past the last
    /// attribute written.
    /// </summary>
    private static readonly AttrRenderFragment spacingZero = (comp, builder, index) =>
    {
        builder.AddAttribute(index, "Spacing", 0);
        return index + 1;
    };

    /// <summary>
    /// Paired with breakpointAttrs on two MudHidden wrappers in DetailComponentFactory, so exactly
    /// one of the two photo columns is shown depending on whether the Sm breakpoint matches.
    /// </summary>
    private static readonly AttrRenderFragment breakpointInvertAttrs = (comp, builder, index) =>
    {
        builder.AddAttribute(index, "Breakpoint", Breakpoint.Sm);
        builder.AddAttribute(index + 1, "Invert", true);
        return index + 2;
    };

    private static readonly AttrRenderFragment breakpointAttrs = (comp, builder, index) =>
    {
        builder.AddAttribute(index, "Breakpoint", Breakpoint.Sm);
        return index + 1;
    };

    /// <summary>
    /// The css callback appends to a builder that already holds "display: flex; ", so passing
    /// "justify-content: center; " gives "display: flex; justify-content: center; ". The item spans
    /// the full row on xs and sm and 4 of 12 columns on md.
    /// </summary>
    internal static NodeRenderFragment PhotoColumn(NCFolderDetail ncFolder, CombineKeyValue css)
    {
        AttrRenderFragment attrs = (comp, builder, index) =>
        {
            builder.AddAttribute(index, "style", css(new StringBuilder().Append("display: flex; ")).ToString());
            builder.AddAttribute(index + 1, "xs", 12);
            builder.AddAttribute(index + 2, "sm", 12);
            builder.AddAttribute(index + 3, "md", 4);
            return index + 4;
        };
        var imagPreviewer = Photo.Viewer($"/api/v1/NCFolders/{ncFolder.NrValue}/Image", 150, 150, FSharpOption<int>.Some(720), FSharpOption<int>.Some(720), null, null, null);
        return RenderComponent<MudItem>(attrs, imagPreviewer);
    }

    /// <summary>
    /// Sequence numbering starts at 0 because DetailView calls this inside its own region, where
    /// numbers are local. The four Info labels can be overridden by app settings through
    /// FieldLabel, while the two stamp labels always come from translation.
    /// </summary>
    internal static int InfoFields(NCFolderDetail ncFolder, IComponentHook hook, I18n i18n, NodeRenderFragment ncFolderFormView, IComponent comp, RenderTreeBuilder builder)
    {
        var index = LabelRow(FieldLabel(hook, i18n, "NCFInfo1H", "NC.NCFolder.cmtInfo1"), OptionText(ncFolder.Info1Value)).Invoke(comp, builder, 0);
        index = LabelRow(FieldLabel(hook, i18n, "NCFInfo2H", "NC.NCFolder.cmtInfo2"), OptionText(ncFolder.Info2Value)).Invoke(comp, builder, index);
        index = LabelRow(FieldLabel(hook, i18n, "NCFInfo3H", "NC.NCFolder.cmtInfo3"), OptionText(ncFolder.Info3Value)).Invoke(comp, builder, index);
        index = LabelRow(FieldLabel(hook, i18n, "NCFInfo4H", "NC.NCFolder.cmtInfo4"), OptionText(ncFolder.Info4Value)).Invoke(comp, builder, index);
        index = LabelRow(Tran(i18n, "NC.NCFolder.cmtDateInserted"), StampText(ncFolder.DateInsertedValue, ncFolder.UserIdinsertedValue)).Invoke(comp, builder, index);
        index = LabelRow(Tran(i18n, "NC.NCFolder.cmtDateModified"), StampText(ncFolder.DateModifiedValue, ncFolder.UserIdmodifiedValue)).Invoke(comp, builder, index);
        return oneColumnField(ncFolderFormView).Invoke(comp, builder, index);
    }

    public static NodeRenderFragment ncFolderDetail(NCFolderDetail ncFolder)
    {
        // The key includes the folder number, so switching to another folder replaces the
        // component instead of reusing its state.
        var k = $"ncfolder-detail-{ncFolder.NrValue}";

        return (comp, builder, index) =>
        {
            // SetKey takes no sequence number, so the component and its two attributes use index,
            // index+1 and index+2, and index+3 is returned.
            builder.OpenComponent<DIComponent<DetailServices>>(index);
            builder.SetKey(k);
            builder.AddAttribute(index + 1, "RenderFn", FSharpFunc<DetailServices, Task<NodeRenderFragment>>.FromConverter(services => DetailComponentFactory(ncFolder, services)));
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            return index + 3;
        };
    }

    /// <summary>
    /// The saving flag, the initial form values and the adaptive form are created once per call,
    /// outside the binds, so they survive every re-render caused by i18n or brief-view changes. The
    /// initial form is what the reset button restores.
    /// </summary>
    private static Task<NodeRenderFragment> DetailComponentFactory(NCFolderDetail ncFolder, DetailServices services)
    {
        var hook = services.Item1;
        var store = services.Item2;
        var cncApi = services.Item3;
        var cncComp = services.Item4;
        var coreComp = services.Item5;

        var isSavingNCFolderFormState = new ChangeableValue<bool>(false);
        var initForm = new NCFolderUpdateDto(ncFolder.NcfolderStatusNrValue, ncFolder.RemValue);
        var ncFolderForm = AdaptiveFormExtensions.UseAdaptiveForm<NCFolderUpdateDto, string>(hook, initForm);

        var imagPreviewer = Concat(
            RenderComponent<MudHidden>(breakpointInvertAttrs, PhotoColumn(ncFolder, sb => sb.Append("justify-content: flex-end; "))),
            RenderComponent<MudHidden>(breakpointAttrs, PhotoColumn(ncFolder, sb => sb.Append("justify-content: center; "))));

        return Task.FromResult(DslAdaptive.adapt.Run(
            Bind(ShareStore.GetI18n(store), i18n =>
                Bind(Hooks_AppBasic.AppSettingsHook(hook, null), settings =>
                {
                    // Only the innermost bind depends on the brief-view flag, so toggling it
                    // rebuilds FormView and DetailView but not the i18n or settings layers.
                    var isBriefViewState = Hooks.CreateIsBriefView(hook);
                    // Setting a changeable value in FSharp.Data.Adaptive must happen inside a
                    // transaction, which also tells dependent adaptive values that they are out of
                    // date.
                    var setIsBriefView = FSharpFunc<bool, Unit>.FromConverter(x =>
                        TransactionModule.transact(FSharpFunc<Unit, Unit>.FromConverter(unitVar =>
                        {
                            isBriefViewState.Value = x;
                            return null;
                        })));

                    return Bind(isBriefViewState, isBriefView =>
                    {
                        var ncFolderFormView = FormView(ncFolder, hook, cncApi, cncComp, coreComp, isSavingNCFolderFormState, initForm, ncFolderForm, i18n);
                        return AValModule.constant(DetailView(ncFolder, hook, imagPreviewer, i18n, setIsBriefView, isBriefView, ncFolderFormView));
                    });
                }))));
    }

    private static NodeRenderFragment FormView(
        NCFolderDetail ncFolder,
        IComponentHook hook,
        CNCApi cncApi,
        ICNCComponent cncComp,
        ISystemComponent coreComp,
        ChangeableValue<bool> isSavingNCFolderFormState,
        NCFolderUpdateDto initForm,
        AdaptiveForm<NCFolderUpdateDto, string> ncFolderForm,
        I18n i18n)
    {
        // Re-rendered whenever the saving flag changes. The selector becomes read-only while
        // saving or when the folder is not editable.
        var render1 = DslAdaptive.adapt.Run(Bind(isSavingNCFolderFormState, isSaving =>
            AValModule.constant(twoColumnField(cncComp.NCFolderStatusSelector(
                ncFolderForm.UseField(d => d.NcfolderStatusNr),
                FSharpOption<Variant>.Some(Variant.Text),
                null,
                FSharpOption<bool>.Some(false),
                FSharpOption<Margin>.Some(Margin.Dense),
                FSharpOption<bool>.Some(isSaving || !ncFolder.RCNCFolderEditable))))));

        // When the state editor reports a new state, ReloadOnStateChange decides whether the
        // folder must be reloaded.
        NodeRenderFragment stateDialog = (c, b, i) =>
            coreComp.RCStateEditorDialog(
                    RCStateTarget.NewNCFolder(ncFolder.NrValue),
                    null,
                    null,
                    null,
                    FSharpOption<FSharpFunc<short, Unit>>.Some(FSharpFunc<short, Unit>.FromConverter(x => ReloadOnStateChange(ncFolder, hook, x))))
                .Invoke(c, b, i);

        // The status row holds the selector and a 6-column item for the state dialog, with padding
        // that lines the dialog up beside the selector.
        var statusRow = RenderComponent<MudGrid>(spacingZero, Concat(
            render1,
            RenderComponent<MudItem>(ColumnAttrs(StyleAttr(sb => sb.Append("padding-top: 10px; padding-left: 12px; ")), 6), stateDialog)));

        // The field arrives as a pair of the current optional value and its setter.
        var remarkField = Bind(ncFolderForm.UseField(d => d.Rem), field =>
        {
            var f = field.Item1;
            var setF = field.Item2;
            return Bind(isSavingNCFolderFormState, isSaving =>
                AValModule.constant<NodeRenderFragment>((comp, builder, index) =>
                {
                    builder.OpenComponent<MudTextField<string>>(index);
                    builder.AddAttribute(index + 1, "Label", Tran(i18n, "NC.NCFolder.cmtRem"));
                    builder.AddAttribute(index + 2, "Lines", 3);
                    builder.AddAttribute(index + 3, "FullWidth", true);
                    builder.AddAttribute(index + 4, "Margin", Margin.Dense);
                    builder.AddAttribute(index + 5, "Immediate", true);
                    // An unset remark is shown as an empty string rather than passing null to the
                    // text field.
                    builder.AddAttribute(index + 6, "Value", f != null ? f.Value : "");
                    builder.AddAttribute(index + 7, "ValueChanged", EventCallback.Factory.Create<string>(comp, x =>
                    {
                        // A null input clears the field. Otherwise line feeds are widened, so
                        // "a\nb" is stored as "a\r\nb".
                        if (x == null)
                            setF.Invoke(null);
                        else
                            setF.Invoke(FSharpOption<string>.Some(x.Replace("\n", "\r\n")));
                    }));
                    builder.AddAttribute(index + 8, "ReadOnly", isSaving || !ncFolder.RCNCFolderEditable);
                    builder.CloseComponent();
                    return index + 9;
                }));
        });

        // The buttons appear only when the form differs from its initial values. Both are disabled
        // while saving, so a second save cannot start from this row.
        var buttons = Bind(ncFolderForm.UseHasChanges(), hasChanges =>
            Bind(isSavingNCFolderFormState, isSaving =>
            {
                if (!hasChanges)
                    return AValModule.constant(emptyRender);

                AttrRenderFragment resetAttrs = (comp, builder, index) =>
                {
                    builder.AddAttribute(index, "Disabled", isSaving);
                    // Reset puts back the values captured at creation, not the values from the
                    // last successful save.
                    builder.AddAttribute(index + 1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, args => { ncFolderForm.SetValue(initForm); }));
                    return index + 2;
                };

                AttrRenderFragment saveAttrs = (comp, builder, index) =>
                {
                    builder.AddAttribute(index, "Variant", Variant.Filled);
                    builder.AddAttribute(index + 1, "Color", Color.Primary);
                    builder.AddAttribute(index + 2, "Disabled", isSaving);
                    builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, args =>
                    {
                        // The save task is not awaited, so the click handler returns right away
                        // while the saving flag drives the UI.
                        _ = SaveNCFolderForm(ncFolder, hook, cncApi, isSavingNCFolderFormState, ncFolderForm, null);
                    }));
                    return index + 4;
                };

                return AValModule.constant(Concat(
                    RenderComponent<MudButton>(resetAttrs, ContentText(Tran(i18n, "Common.Reset"))),
                    RenderComponent<MudButton>(saveAttrs, ContentText(Tran(i18n, "Common.Save")))));
            }));

        // The remark field and the button row are combined so that either one changing yields a
        // new fragment.
        var remarkAndButtons = Bind(remarkField, remark =>
            AValModule.map(FSharpFunc<NodeRenderFragment, NodeRenderFragment>.FromConverter(buttonRow => Concat(remark, buttonRow)), buttons));

        return Concat(statusRow, DslAdaptive.adapt.Run(remarkAndButtons));
    }

    private static NodeRenderFragment DetailView(
        NCFolderDetail ncFolder,
        IComponentHook hook,
        NodeRenderFragment imagPreviewer,
        I18n i18n,
        FSharpFunc<bool, Unit> setIsBriefView,
        bool isBriefView,
        NodeRenderFragment ncFolderFormView)
    {
        // The switch shows the current brief-view flag and writes changes back through the
        // transactional setter.
        AttrRenderFragment switchAttrs = (comp, builder, index) =>
        {
            builder.AddAttribute(index, "Value", isBriefView);
            builder.AddAttribute(index + 1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, x => { setIsBriefView.Invoke(x); }));
            builder.AddAttribute(index + 2, "Color", Color.Info);
            return index + 3;
        };

        var render1 = RenderComponent<MudGrid>(spacingZero,
            RenderDiv(StyleAttr(sb => sb.Append("display: flex; flex-direction: column; justify-content: center; ")),
                RenderComponent<MudSwitch<bool>>(switchAttrs, ContentText(Tran(i18n, "NC.NCFolder.cmtBriefView")))));

        // Each optional block sits in its own region, so it always uses exactly one sequence
        // number whether or not it renders. This keeps the numbers of later rows stable when brief
        // view is toggled.
        NodeRenderFragment detailBody = (comp, builder, index) =>
        {
            var next = render1(comp, builder, index);
            next = LabelRow(FieldLabel(hook, i18n, "NCFDescript1H", "NC.NCFolder.cmtDescript1"), OptionText(ncFolder.Descript1Value)).Invoke(comp, builder, next);

            builder.OpenRegion(next);
            if (!isBriefView)
                LabelRow(Tran(i18n, "NC.NCFolder.cmtDrawingIdx"), OptionText(ncFolder.DrawingIdxValue)).Invoke(comp, builder, 0);
            builder.CloseRegion();
            next = next + 1;

            next = LabelRow(FieldLabel(hook, i18n, "NCFDescript2H", "NC.NCFolder.cmtDescript2"), OptionText(ncFolder.Descript2Value)).Invoke(comp, builder, next);

            builder.OpenRegion(next);
            if (!isBriefView)
                LabelRow(Tran(i18n, "NC.NCFolder.cmtWorkSeq"), OptionText(ncFolder.WorkSeqValue)).Invoke(comp, builder, 0);
            builder.CloseRegion();
            next = next + 1;

            next = LabelRow(FieldLabel(hook, i18n, "NCFDescript3H", "NC.NCFolder.cmtDescript3"), OptionText(ncFolder.Descript3Value)).Invoke(comp, builder, next);

            var machine = ncFolder.NcmachineNrNavigationValue;
            // If the folder has no machine, the row shows an empty value.
            next = LabelRow(Tran(i18n, "NC.NCFolder.cmtNCMachineNr"), machine != null ? machine.Value.NameValue : "").Invoke(comp, builder, next);

            builder.OpenRegion(next);
            if (!isBriefView)
                InfoFields(ncFolder, hook, i18n, ncFolderFormView, comp, builder);
            builder.CloseRegion();
            return next + 1;
        };

        // The photo column comes first, followed by an 8-column item with the details, which fills
        // the row beside the 4-column photo on md.
        return RenderComponent<MudGrid>(emptyAttrs, Concat(
            imagPreviewer,
            RenderComponent<MudItem>(ColumnAttrs(emptyAttrs, 8), detailBody)));
    }

    /// <summary>
    /// A reload is requested only when the newest revision has a target state that differs from the
    /// reported state. For example, a head target of 2 with x of 3 reloads, while x of 2, an empty
    /// revision list or a missing target does nothing.
    /// </summary>
    private static Unit ReloadOnStateChange(NCFolderDetail ncFolder, IComponentHook hook, short x)
    {
        var revisions = ncFolder.RcncfoldersValue;
        if (!revisions.IsEmpty && revisions.Head.changeToState != null && x != revisions.Head.changeToState.Value)
        {
            _ = Hooks.ReloadNCFolder(hook, ncFolder.NrValue);
        }
        return null;
    }

    /// <summary>
    /// This adapts a C# lambda to AValModule.bind, so the render output follows whichever adaptive
    /// value is bound.
    /// </summary>
    private static IAdaptiveValue<NodeRenderFragment> Bind<T>(IAdaptiveValue<T> value, Func<T, IAdaptiveValue<NodeRenderFragment>> mapping) =>
        AValModule.bind(FSharpFunc<T, IAdaptiveValue<NodeRenderFragment>>.FromConverter(x => mapping(x)), value);

    /// <summary>
    /// Attributes start at index+1 and ChildContent takes the next number, so with index 5 and one
    /// attribute the attribute is at 6, ChildContent at 7, and 8 is returned. The child renders
    /// into its own fragment starting at 0.
    /// </summary>
    private static NodeRenderFragment RenderComponent<TComponent>(AttrRenderFragment attrs, NodeRenderFragment child)
        where TComponent : notnull, IComponent
    {
        return (comp, builder, index) =>
        {
            builder.OpenComponent<TComponent>(index);
            var next = attrs(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", (RenderFragment)(tb => child(comp, tb, 0)));
            builder.CloseComponent();
            return next + 1;
        };
    }

    /// <summary>
    /// Unlike RenderComponent, the child is written directly into the div in the same sequence
    /// space, so the child's returned index is passed on unchanged.
    /// </summary>
    private static NodeRenderFragment RenderDiv(AttrRenderFragment attrs, NodeRenderFragment child)
    {
        return (comp, builder, index) =>
        {
            builder.OpenElement(index, "div");
            var next = child(comp, builder, attrs(comp, builder, index + 1));
            builder.CloseElement();
            return next;
        };
    }

    /// <summary>
    /// Threads one index through every fragment in order, so each one starts where the previous
    /// stopped. With no fragments, the index is returned as is.
    /// </summary>
    private static NodeRenderFragment Concat(params NodeRenderFragment[] renders)
    {
        return (comp, builder, index) =>
        {
            foreach (var render in renders)
                index = render(comp, builder, index);
            return index;
        };
    }

    private static NodeRenderFragment ContentText(string text)
    {
        return (comp, builder, index) =>
        {
            builder.AddContent(index, text);
            return index + 1;
        };
    }

    private static AttrRenderFragment StyleAttr(CombineKeyValue css)
    {
        return (comp, builder, index) =>
        {
            builder.AddAttribute(index, "style", css(new StringBuilder()).ToString());
            return index + 1;
        };
    }

    /// <summary>
    /// The caller's attributes are written first, and the breakpoint columns follow at whatever
    /// index they return.
    /// </summary>
    private static AttrRenderFragment ColumnAttrs(AttrRenderFragment attrs, int md)
    {
        return (comp, builder, index) =>
        {
            var next = attrs(comp, builder, index);
            builder.AddAttribute(next, "xs", 12);
            builder.AddAttribute(next + 1, "sm", 12);
            builder.AddAttribute(next + 2, "md", md);
            return next + 3;
        };
    }

    private static NodeRenderFragment LabelRow(string label, string value) =>
        twoColumnField(LabelField.Create(FSharpOption<string>.Some(label), null, FSharpOption<object>.Some(value), null, null, null, null, null, null, null));

    /// <summary>
    /// The setting is read once at the top adaptive token, so this returns a snapshot. A configured
    /// custom label wins, and otherwise the translation of the i18n key is used.
    /// </summary>
    private static string FieldLabel(IComponentHook hook, I18n i18n, string settingKey, string i18nKey)
    {
        var custom = Hooks_AppBasic.AppSettingValueHook(hook, settingKey).GetValue(AdaptiveToken.Top);
        return custom != null ? custom.Value : Tran(i18n, i18nKey);
    }

    private static string Tran(I18n i18n, string key) => i18n.tran(key, Array.Empty<object>());

    private static string OptionText(FSharpOption<string> value) => value != null ? value.Value : "";

    /// <summary>
    /// With no date the result is empty. A date without a user still has a trailing space after the
    /// timestamp.
    /// </summary>
    private static string StampText(FSharpOption<DateTime> date, FSharpOption<string> user) =>
        date != null ? date.Value.ToString("yyyy-MM-dd HH:mm:ss") + " " + (user != null ? user.Value : "") : "";
}
