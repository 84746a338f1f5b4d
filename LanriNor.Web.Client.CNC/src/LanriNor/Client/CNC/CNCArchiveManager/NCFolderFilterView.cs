/*
 * Builds the NC folder filter bar as Fun.Blazor render fragments that write into Blazor's
 * RenderTreeBuilder. The public `ncFolderFilter` fragment mounts a `DIComponent`, which resolves
 * the hook, share store and two component services and calls `RenderFilterView`. That method
 * subscribes to the shared filter form and renders through two adaptive binds, first on the I18n
 * value and then on the form, so a change in either rebuilds the view. Text fields only write
 * their value into the form; `RefreshFilter` runs when the user presses Enter, clicks the search
 * or clear icon, picks a specify case, or changes any of three watched form fields. Each fragment
 * helper takes a starting sequence number and returns the next free one, so helpers can be
 * chained.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using I18n = Fun.Blazor.I18n.I18n;
using FilterServices = System.Tuple<Fun.Blazor.IComponentHook, Fun.Blazor.IShareStore, LanriNor.Client.Components.ICNCComponent, LanriNor.Client.Components.ISystemComponent>;

namespace LanriNor.Client.CNC.CNCArchiveManager;

public static partial class NCFolderFilterView
{
    /// <summary>
    /// Wraps `RenderFilterView` as an F# function once, so every render passes the same `RenderFn`
    /// value to the `DIComponent`.
    /// </summary>
    private static readonly FSharpFunc<FilterServices, Task<NodeRenderFragment>> DIComponentRenderFunction =
        FuncConvert.FromFunc<FilterServices, Task<NodeRenderFragment>>(RenderFilterView);

    private static readonly NodeRenderFragment FilterViewFragment = new NodeRenderFragment(DIComponentBuilder);

    /// <summary>
    /// Builder for the same `DIComponent` type, exposed through `NcFolderFilterBuilder`.
    /// </summary>
    private static readonly ComponentWithChildBuilder<DIComponent<FilterServices>> FilterViewBuilder =
        new ComponentWithChildBuilder<DIComponent<FilterServices>>();

    /// <summary>
    /// Each factory rebuilds one case of `NCFolderSpecifyFilter` from an optional string. A text
    /// field gets the factory for the case it shows, so edits keep the same case.
    /// </summary>
    private static readonly FSharpFunc<FSharpOption<string>, NCFolderSpecifyFilter> FileNameFilterFactory =
        FuncConvert.FromFunc<FSharpOption<string>, NCFolderSpecifyFilter>(NCFolderSpecifyFilter.NewFileName);

    private static readonly FSharpFunc<FSharpOption<string>, NCFolderSpecifyFilter> PartNumberFilterFactory =
        FuncConvert.FromFunc<FSharpOption<string>, NCFolderSpecifyFilter>(NCFolderSpecifyFilter.NewPartNumber);

    private static readonly FSharpFunc<FSharpOption<string>, NCFolderSpecifyFilter> Info1FilterFactory =
        FuncConvert.FromFunc<FSharpOption<string>, NCFolderSpecifyFilter>(NCFolderSpecifyFilter.NewInfo1);

    private static readonly FSharpFunc<FSharpOption<string>, NCFolderSpecifyFilter> Info2FilterFactory =
        FuncConvert.FromFunc<FSharpOption<string>, NCFolderSpecifyFilter>(NCFolderSpecifyFilter.NewInfo2);

    private static readonly FSharpFunc<FSharpOption<string>, NCFolderSpecifyFilter> Info3FilterFactory =
        FuncConvert.FromFunc<FSharpOption<string>, NCFolderSpecifyFilter>(NCFolderSpecifyFilter.NewInfo3);

    private static readonly FSharpFunc<FSharpOption<string>, NCFolderSpecifyFilter> Info4FilterFactory =
        FuncConvert.FromFunc<FSharpOption<string>, NCFolderSpecifyFilter>(NCFolderSpecifyFilter.NewInfo4);

    private static readonly FSharpFunc<FSharpOption<string>, NCFolderSpecifyFilter> NCFolderIdFilterFactory =
        FuncConvert.FromFunc<FSharpOption<string>, NCFolderSpecifyFilter>(NCFolderSpecifyFilter.NewNCFolderId);

    public static NodeRenderFragment ncFolderFilter => FilterViewFragment;

    internal static ComponentWithChildBuilder<DIComponent<FilterServices>> NcFolderFilterBuilder => FilterViewBuilder;

    /// <summary>
    /// Passes `Some(true)` for the first option and null for the other two; null is how F# `None`
    /// appears in C#. The returned value is discarded.
    /// </summary>
    private static void RefreshFilter(IComponentHook hook) =>
        _ = Hooks.SetFilter(hook, FSharpOption<bool>.Some(true), null, null);

    /// <summary>
    /// Writes the new specify case into the shared form and then refreshes. The order matters: the
    /// refresh must see the updated `Specify` field.
    /// </summary>
    internal static void ApplySpecifyFilter(IComponentHook hook, NCFolderSpecifyFilter x)
    {
        Hooks.CreateFolderFilterForm(hook).Value.UseFieldSetter<NCFolderSpecifyFilter>(f => f.Specify).Invoke(x);
        RefreshFilter(hook);
    }

    /// <summary>
    /// Maps both null and "" to `None` (null), so clearing a field removes that criterion instead
    /// of storing an empty string. For example, "A1" becomes `Some("A1")`.
    /// </summary>
    internal static FSharpOption<string> NonEmptyString(string x) =>
        string.IsNullOrEmpty(x) ? null : FSharpOption<string>.Some(x);

    /// <summary>
    /// Renders one MudTextField for a specify case. `label` goes through `i18n.tran` here. `str`
    /// gives the current value, and `map` turns edited text back into that case. Edits only update
    /// the form; filtering waits for Enter or the search icon.
    /// </summary>
    internal static NodeRenderFragment BuildFilterField(
        IComponentHook hook,
        I18n i18n,
        FSharpFunc<NCFolderSpecifyFilter, Unit> setSpecify,
        string label,
        FSharpOption<string> str,
        FSharpFunc<FSharpOption<string>, NCFolderSpecifyFilter> map) =>
        (comp, builder, index) =>
        {
            // The component takes sequence `index` and its ten attributes take `index+1` through
            // `index+10`. For index 0 the fragment returns 11.
            builder.OpenComponent<MudTextField<string>>(index);
            var seq = index + 1;
            builder.AddAttribute(seq++, "Label", i18n.tran(label));
            builder.AddAttribute(seq++, "Value", str != null ? str.Value : "");
            // With `Immediate` set, this fires on each keystroke. The text goes through
            // `NonEmptyString` and then the case factory, so an emptied field stores the case with
            // `None`.
            builder.AddAttribute(seq++, "ValueChanged",
                EventCallback.Factory.Create<string>(comp, x => { setSpecify.Invoke(map.Invoke(NonEmptyString(x))); }));
            builder.AddAttribute(seq++, "Immediate", true);
            builder.AddAttribute(seq++, "Margin", Margin.Dense);
            builder.AddAttribute(seq++, "OnKeyDown",
                EventCallback.Factory.Create<KeyboardEventArgs>(comp, e =>
                {
                    if (e.Key == "Enter")
                        RefreshFilter(hook);
                }));
            builder.AddAttribute(seq++, "Adornment", Adornment.End);
            builder.AddAttribute(seq++, "AdornmentIcon", Icons.Material.Filled.Search);
            builder.AddAttribute(seq++, "IconSize", Size.Small);
            builder.AddAttribute(seq++, "OnAdornmentClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, _ => RefreshFilter(hook)));
            builder.CloseComponent();
            return seq;
        };

    /// <summary>
    /// Reads the app setting once at `AdaptiveToken.Top`, so later changes to the setting are not
    /// tracked here. `fallback` is a delegate so the default label is computed only when the
    /// setting is `None`.
    /// </summary>
    private static string AttrOrDefault(IComponentHook hook, string key, Func<string> fallback)
    {
        var value = Hooks_AppBasic.AppSettingValueHook(hook, key).GetValue(AdaptiveToken.Top);
        return value != null ? value.Value : fallback();
    }

    /// <summary>
    /// Picks the text field for the current specify case. Each branch is wrapped in a constant
    /// adaptive value; the field re-renders only when an outer bind changes.
    /// </summary>
    internal static IAdaptiveValue<NodeRenderFragment> SpecifyFilterViewSelector(
        IComponentHook hook,
        I18n i18n,
        NCFolderSpecifyFilter specify,
        FSharpFunc<NCFolderSpecifyFilter, Unit> setSpecify)
    {
        switch (specify)
        {
            case NCFolderSpecifyFilter.PartNumber partNumber:
                return AValModule.constant(BuildFilterField(hook, i18n, setSpecify, "NC.NCFolder.cmtDescript1", partNumber.Item, PartNumberFilterFactory));
            case NCFolderSpecifyFilter.NCFolderId folderId:
                // Uses the `NCFNameH` setting as the label when present, otherwise the literal
                // "ID".
                return AValModule.constant(BuildFilterField(hook, i18n, setSpecify, AttrOrDefault(hook, "NCFNameH", () => "ID"), folderId.Item, NCFolderIdFilterFactory));
            case NCFolderSpecifyFilter.Info1 info1:
                // The Info1–Info4 labels come from their own settings, falling back to the
                // translated default. `BuildFilterField` then passes the chosen label through
                // `i18n.tran` again.
                return AValModule.constant(BuildFilterField(hook, i18n, setSpecify, AttrOrDefault(hook, "NCFInfo1H", () => i18n.tran("NC.NCFolder.cmtInfo1")), info1.Item, Info1FilterFactory));
            case NCFolderSpecifyFilter.Info2 info2:
                return AValModule.constant(BuildFilterField(hook, i18n, setSpecify, AttrOrDefault(hook, "NCFInfo2H", () => i18n.tran("NC.NCFolder.cmtInfo2")), info2.Item, Info2FilterFactory));
            case NCFolderSpecifyFilter.Info3 info3:
                return AValModule.constant(BuildFilterField(hook, i18n, setSpecify, AttrOrDefault(hook, "NCFInfo3H", () => i18n.tran("NC.NCFolder.cmtInfo3")), info3.Item, Info3FilterFactory));
            case NCFolderSpecifyFilter.Info4 info4:
                return AValModule.constant(BuildFilterField(hook, i18n, setSpecify, AttrOrDefault(hook, "NCFInfo4H", () => i18n.tran("NC.NCFolder.cmtInfo4")), info4.Item, Info4FilterFactory));
            default:
                // Any case not matched above is cast to `FileName`. The cast throws
                // `InvalidCastException` if `specify` is some other case.
                var fileName = (NCFolderSpecifyFilter.FileName)specify;
                return AValModule.constant(BuildFilterField(hook, i18n, setSpecify, "WTR.NCFolders-FileList.txtFileName", fileName.Item, FileNameFilterFactory));
        }
    }

    /// <summary>
    /// Adds four attributes at `index` through `index+3` for the popover icon and returns
    /// `index+4`. It opens no component, so the caller must have one open.
    /// </summary>
    internal static int PopoverIconAttributes(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.AddAttribute(index, "Icon", Icons.Material.Filled.MoreVert);
        builder.AddAttribute(index + 1, "Size", Size.Small);
        builder.AddAttribute(index + 2, "AnchorOrigin", Origin.BottomLeft);
        builder.AddAttribute(index + 3, "TransformOrigin", Origin.TopRight);
        return index + 4;
    }

    /// <summary>
    /// Produces an `OnClick` attribute that switches the form to the given specify case, with the
    /// value that case carries, and refreshes the filter.
    /// </summary>
    internal static AttrRenderFragment SpecifyClickRenderer(IComponentHook hook, NCFolderSpecifyFilter specify) =>
        (comp, builder, index) =>
        {
            builder.AddAttribute(index, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, _ => ApplySpecifyFilter(hook, specify)));
            return index + 1;
        };

    internal static NodeRenderFragment TextContentRenderer(string text) =>
        (comp, builder, index) =>
        {
            builder.AddContent(index, text);
            return index + 1;
        };

    /// <summary>
    /// Adapts a `NodeRenderFragment` to a plain Blazor `RenderFragment` by starting its sequence at
    /// 0 in the child builder.
    /// </summary>
    internal static RenderFragment ChildFragmentRunner(NodeRenderFragment fragment, IComponent comp) =>
        tb => fragment(comp, tb, 0);

    /// <summary>
    /// Same as `ChildFragmentRunner`, but an absent component (`None`) is passed on as null.
    /// </summary>
    internal static RenderFragment OptionalFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp) =>
        tb => fragment(comp != null ? comp.Value : null, tb, 0);

    internal static IAdaptiveValue<NodeRenderFragment> SearchFieldSelector(
        IComponentHook hook,
        I18n i18n,
        FSharpOption<string> value,
        FSharpFunc<FSharpOption<string>, Unit> setValue) =>
        AValModule.constant(SearchFieldBuilder(hook, i18n, setValue, value));

    /// <summary>
    /// The general search field. Like `BuildFilterField`, it takes the component at `index` and ten
    /// attributes after it, so index 0 returns 11. It also sets `AutoFocus`, and it stores its text
    /// through `setValue` rather than a specify case.
    /// </summary>
    internal static NodeRenderFragment SearchFieldBuilder(
        IComponentHook hook,
        I18n i18n,
        FSharpFunc<FSharpOption<string>, Unit> setValue,
        FSharpOption<string> value) =>
        (comp, builder, index) =>
        {
            builder.OpenComponent<MudTextField<string>>(index);
            var seq = index + 1;
            builder.AddAttribute(seq++, "Label", i18n.tran("Widgets.CNCArchive.SearchGeneral"));
            builder.AddAttribute(seq++, "Value", value != null ? value.Value : "");
            builder.AddAttribute(seq++, "ValueChanged",
                EventCallback.Factory.Create<string>(comp, x =>
                {
                    // An emptied search box stores `None`, not an empty string.
                    if (string.IsNullOrEmpty(x))
                        setValue.Invoke(null);
                    else
                        setValue.Invoke(FSharpOption<string>.Some(x));
                }));
            builder.AddAttribute(seq++, "Immediate", true);
            builder.AddAttribute(seq++, "AutoFocus", true);
            builder.AddAttribute(seq++, "Adornment", Adornment.End);
            builder.AddAttribute(seq++, "AdornmentIcon", Icons.Material.Filled.Search);
            builder.AddAttribute(seq++, "IconSize", Size.Small);
            builder.AddAttribute(seq++, "OnAdornmentClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, _ => RefreshFilter(hook)));
            builder.AddAttribute(seq++, "OnKeyDown",
                EventCallback.Factory.Create<KeyboardEventArgs>(comp, e =>
                {
                    if (e.Key == "Enter")
                        RefreshFilter(hook);
                }));
            builder.CloseComponent();
            return seq;
        };

    /// <summary>
    /// Adds `Dense` and `Elevation` 0 to the open component and returns `index+2`.
    /// </summary>
    internal static int DenseElevationAttributes(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.AddAttribute(index, "Dense", true);
        builder.AddAttribute(index + 1, "Elevation", 0);
        return index + 2;
    }

    /// <summary>
    /// A filter icon button with no click handler; it takes three sequence numbers.
    /// </summary>
    internal static int IconButtonRenderer(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.OpenComponent<MudIconButton>(index);
        builder.AddAttribute(index + 1, "Icon", Icons.Material.Filled.FilterAlt);
        builder.AddAttribute(index + 2, "Size", Size.Small);
        builder.CloseComponent();
        return index + 3;
    }

    /// <summary>
    /// Resets the whole form to `NCFolderFilter.DefaultValue`, including the specify case and the
    /// watched fields, and then refreshes. The button uses four sequence numbers.
    /// </summary>
    internal static NodeRenderFragment ClearFilterButtonBuilder(IComponentHook hook, AdaptiveForm<NCFolderFilter, string> filter) =>
        (comp, builder, index) =>
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "Icon", Icons.Material.Filled.Clear);
            builder.AddAttribute(index + 2, "Size", Size.Small);
            builder.AddAttribute(index + 3, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, _ =>
                {
                    filter.SetValue(NCFolderFilter.DefaultValue);
                    RefreshFilter(hook);
                }));
            builder.CloseComponent();
            return index + 4;
        };

    /// <summary>
    /// Emits nothing and returns `index` unchanged; used where a fragment is required but nothing
    /// should render.
    /// </summary>
    internal static int NoOpRenderer(IComponent comp, RenderTreeBuilder builder, int index) => index;

    /// <summary>
    /// Adds `Dense` at `index`, then lets `render` continue from `index+1`, so the wrapped
    /// attributes follow without a sequence clash.
    /// </summary>
    internal static AttrRenderFragment DenseWrapperRenderer(AttrRenderFragment render) =>
        (comp, builder, index) =>
        {
            builder.AddAttribute(index, "Dense", true);
            return render(comp, builder, index + 1);
        };

    /// <summary>
    /// Watches `NCClassification`, `Machine` and `RCState`. A change to any of them refreshes at
    /// once, unlike the text fields. The subscriptions are registered with the hook, so they are
    /// disposed with it.
    /// </summary>
    private static void FilterFormSubscriber(IComponentHook hook, AdaptiveForm<NCFolderFilter, string> filter)
    {
        hook.AddDisposes(new IDisposable[]
        {
            DslAdaptive.Extensions.AddLazyCallback(
                filter.UseFieldValue<FSharpOption<int>>(x => x.NCClassification),
                FuncConvert.FromAction<FSharpOption<int>>(_ => RefreshFilter(hook))),
            DslAdaptive.Extensions.AddLazyCallback(
                filter.UseFieldValue<FSharpOption<int>>(x => x.Machine),
                FuncConvert.FromAction<FSharpOption<int>>(_ => RefreshFilter(hook))),
            DslAdaptive.Extensions.AddLazyCallback(
                filter.UseFieldValue<FSharpOption<short>>(x => x.RCState),
                FuncConvert.FromAction<FSharpOption<short>>(_ => RefreshFilter(hook))),
        });
    }

    /// <summary>
    /// Binds on the form's adaptive value, so a new form instance re-runs
    /// `FilterFormRenderSelector` with the current translations.
    /// </summary>
    private static IAdaptiveValue<NodeRenderFragment> I18nFilterBinder(
        IComponentHook hook,
        ICNCComponent cncComp,
        ISystemComponent sysComp,
        I18n i18n) =>
        AValModule.bind<AdaptiveForm<NCFolderFilter, string>, NodeRenderFragment>(
            FuncConvert.FromFunc<AdaptiveForm<NCFolderFilter, string>, IAdaptiveValue<NodeRenderFragment>>(
                filter => FilterFormRenderSelector(hook, cncComp, sysComp, i18n, filter)),
            Hooks.CreateFolderFilterForm(hook));

    /// <summary>
    /// Runs once per `DIComponent` instance. The work is synchronous, so the result is wrapped with
    /// `Task.FromResult`.
    /// </summary>
    private static Task<NodeRenderFragment> RenderFilterView(FilterServices services)
    {
        var hook = services.Item1;
        var shareStore = services.Item2;
        var cncComp = services.Item3;
        var sysComp = services.Item4;

        // Each time the form value is evaluated, this callback registers that form's field
        // subscriptions with the hook.
        hook.AddDisposes(new IDisposable[]
        {
            EvaluationCallbackExtensions.AddCallback<AdaptiveForm<NCFolderFilter, string>>(
                Hooks.CreateFolderFilterForm(hook),
                FuncConvert.FromAction<AdaptiveForm<NCFolderFilter, string>>(filter => FilterFormSubscriber(hook, filter))),
        });

        // The outer bind on I18n rebuilds the inner form bind when the language changes.
        // `adapt.Run` turns the adaptive fragment into one that renders.
        return Task.FromResult(DslAdaptive.adapt.Run(
            AValModule.bind<I18n, NodeRenderFragment>(
                FuncConvert.FromFunc<I18n, IAdaptiveValue<NodeRenderFragment>>(i18n => I18nFilterBinder(hook, cncComp, sysComp, i18n)),
                ShareStore.GetI18n(shareStore))));
    }

    /// <summary>
    /// Opens the `DIComponent` host and passes the shared render function with `IsStatic` false.
    /// The component takes sequence `index`, its two attributes follow, and the method returns
    /// `index+3`.
    /// </summary>
    private static int DIComponentBuilder(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.OpenComponent<DIComponent<FilterServices>>(index);
        // A new GUID key on every render means Blazor never matches the previous instance. The
        // component is rebuilt, and `RenderFilterView` runs again.
        builder.SetKey("DIComponent-" + Guid.NewGuid().ToString());
        builder.AddAttribute(index + 1, "RenderFn", DIComponentRenderFunction);
        builder.AddAttribute(index + 2, "IsStatic", false);
        builder.CloseComponent();
        return index + 3;
    }
}
