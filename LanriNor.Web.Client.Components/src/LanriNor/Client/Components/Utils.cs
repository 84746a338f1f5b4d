/*
 * Declares the contracts for tool-level and system-level UI components, plus API classes that are
 * built around one client type. Both interfaces return Fun.Blazor NodeRenderFragment values, which
 * callers place into render trees. Choices come back through F# function callbacks or through
 * adaptive bindings. Most parameters are F# options marked OptionalArgument, so F# callers may
 * leave them out. Each API class here takes an AppHttpClient in its constructor and keeps it in an
 * internal field.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share;
using static LanriNor.Share.Reports;

namespace LanriNor.Client.Components;

/// <summary>
/// Covers part, tool and tool-list widgets: selectors, selector dialogs, the buttons that open
/// them, detail dialogs, and a tool-list quick search and detail view.
/// </summary>
public interface IToolComponent
{
    /// <summary>
    /// binding is an adaptive pair made of the current optional type id and a function that accepts
    /// the next optional id. The caller passes the value together with the way to change it.
    /// </summary>
    NodeRenderFragment TypeSelectorBtn(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding, [OptionalArgument] FSharpOption<bool> autoSelect, [OptionalArgument] FSharpOption<bool> disabled, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<Size> size);
    /// <summary>
    /// onSelected receives one int id per call. onClose takes unit.
    /// </summary>
    NodeRenderFragment PartSelectorDialog(FSharpFunc<int, Unit> onSelected, FSharpFunc<Unit, Unit> onClose, [OptionalArgument] FSharpOption<bool> enableMutiSelect, [OptionalArgument] FSharpOption<bool> autoSelect);
    /// <summary>
    /// Button form of the part selector. Here onSelected is optional and there is no onClose
    /// parameter.
    /// </summary>
    NodeRenderFragment PartSelectorDialogBtn([OptionalArgument] FSharpOption<FSharpFunc<int, Unit>> onSelected, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<bool> enableMutiSelect, [OptionalArgument] FSharpOption<bool> autoSelect, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<bool> fullwidth);
    /// <summary>
    /// partId is optional. noIcon and vertical are further optional display flags.
    /// </summary>
    NodeRenderFragment PartDetailDialogBtn([OptionalArgument] FSharpOption<int> partId, [OptionalArgument] FSharpOption<string> label, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<bool> noIcon, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<bool> vertical);
    /// <summary>
    /// Has the same parameter shape as PartSelectorDialog, but for tools.
    /// </summary>
    NodeRenderFragment ToolSelectorDialog(FSharpFunc<int, Unit> onSelected, FSharpFunc<Unit, Unit> onClose, [OptionalArgument] FSharpOption<bool> enableMutiSelect, [OptionalArgument] FSharpOption<bool> autoSelect);
    NodeRenderFragment ToolSelectorDialogBtn([OptionalArgument] FSharpOption<FSharpFunc<int, Unit>> onSelected, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<bool> enableMutiSelect, [OptionalArgument] FSharpOption<bool> autoSelect, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<bool> fullwidth);
    /// <summary>
    /// Keyed by toolNr rather than partId. Otherwise it takes the same optional parameters as
    /// PartDetailDialogBtn.
    /// </summary>
    NodeRenderFragment ToolDetailDialogBtn([OptionalArgument] FSharpOption<int> toolNr, [OptionalArgument] FSharpOption<string> label, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<bool> noIcon, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<bool> vertical);
    NodeRenderFragment ToolListSelectorDialog(FSharpFunc<int, Unit> onSelected, FSharpFunc<Unit, Unit> onClose, [OptionalArgument] FSharpOption<bool> enableMutiSelect, [OptionalArgument] FSharpOption<bool> autoSelect);
    /// <summary>
    /// Unlike the other selector buttons, this one has no fullwidth option, and icon comes before
    /// the selection flags. Positional callers must follow this order.
    /// </summary>
    NodeRenderFragment ToolListSelectorDialogBtn([OptionalArgument] FSharpOption<FSharpFunc<int, Unit>> onSelected, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<bool> enableMutiSelect, [OptionalArgument] FSharpOption<bool> autoSelect);
    /// <summary>
    /// toolListNr is optional. onSelect receives an int id.
    /// </summary>
    NodeRenderFragment ToolListQuickSearch([OptionalArgument] FSharpOption<int> toolListNr, [OptionalArgument] FSharpOption<FSharpFunc<int, Unit>> onSelect, [OptionalArgument] FSharpOption<bool> disabled, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<bool> fullwidth, [OptionalArgument] FSharpOption<Margin> margin);
    /// <summary>
    /// onSaved and onDelete are optional callbacks that take unit. showDeleteBtn is an optional
    /// flag.
    /// </summary>
    NodeRenderFragment ToolListDetail([OptionalArgument] FSharpOption<int> toolListNr, [OptionalArgument] FSharpOption<string> actionsSectionName, [OptionalArgument] FSharpOption<bool> showDeleteBtn, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onDelete);
    NodeRenderFragment ToolListDetailDialogBtn([OptionalArgument] FSharpOption<int> toolListNr, [OptionalArgument] FSharpOption<string> label, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<bool> noIcon, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<bool> vertical);
}

/// <summary>
/// Covers reports, RC state display and editing, STL and DXF file dialogs, machine selectors and
/// rich document editors.
/// </summary>
public interface ISystemComponent
{
    /// <summary>
    /// Takes the template as a string and the ids as a plain F# list, so the set of ids is fixed
    /// when the dialog is built.
    /// </summary>
    NodeRenderFragment ReportDialog(string template, FSharpList<int> ids, FSharpFunc<Unit, Unit> onClose, [OptionalArgument] FSharpOption<Guid> guid, [OptionalArgument] FSharpOption<string> reportType);
    /// <summary>
    /// Here ids is an adaptive list, so the ids used can change after the button has been rendered.
    /// </summary>
    NodeRenderFragment ReportPrinterBtn(ReportsCategory category, IAdaptiveValue<FSharpList<int>> ids, [OptionalArgument] FSharpOption<Guid> guid, [OptionalArgument] FSharpOption<ReportsSubCategory> subCategory, [OptionalArgument] FSharpOption<string> label, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<bool> vertical);
    /// <summary>
    /// Runs asynchronously and completes with unit. It needs the caller's component hook. filter is
    /// a predicate over strings.
    /// </summary>
    Task<Unit> PrintReport(IComponentHook hook, FSharpList<int> ids, ReportsCategory category, FSharpFunc<string, bool> filter);
    /// <summary>
    /// The state id is a short here. That matches RCStateIdentifier, RCStateStyle and
    /// onStateChanged in RCStateEditorDialog.
    /// </summary>
    NodeRenderFragment RCStateSelector(IAdaptiveValue<Tuple<FSharpOption<short>, FSharpFunc<FSharpOption<short>, Unit>>> binding, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<bool> noLabel, [OptionalArgument] FSharpOption<bool> clearable, [OptionalArgument] FSharpOption<Margin> p4);
    NodeRenderFragment RCStateIdentifier(short id);
    /// <summary>
    /// Returns a Fun.Css key-value combination instead of a fragment, so the result goes into style
    /// settings, not into the render tree.
    /// </summary>
    Fun.Css.Internal.CombineKeyValue RCStateStyle(short id);
    /// <summary>
    /// onStateChanged, when given, receives the new short state id.
    /// </summary>
    NodeRenderFragment RCStateEditorDialog(RCStateTarget target, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<bool> noLabel, [OptionalArgument] FSharpOption<FSharpFunc<short, Unit>> onStateChanged);
    NodeRenderFragment STLDialogBtn(string stlFile, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<string> title);
    NodeRenderFragment DxfDialogBtn(string dxfFile, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<string> title);
    /// <summary>
    /// Uses the same adaptive binding shape as TypeSelectorBtn, with int machine ids.
    /// </summary>
    NodeRenderFragment MachineSelector(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Margin> margin);
    NodeRenderFragment MachineSelectorBtn(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding, [OptionalArgument] FSharpOption<bool> autoSelect, [OptionalArgument] FSharpOption<bool> fullwidth, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<bool> disabled, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<Color> color);
    /// <summary>
    /// getApi and setApi are plain strings here.
    /// </summary>
    NodeRenderFragment RichDoc([OptionalArgument] FSharpOption<string> getApi, [OptionalArgument] FSharpOption<string> setApi, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onRichDocSaved, [OptionalArgument] FSharpOption<FSharpFunc<string, Unit>> onRichDocSaveFailed, [OptionalArgument] FSharpOption<string> method, [OptionalArgument] FSharpOption<AttrRenderFragment> attrs);
    /// <summary>
    /// setApi is a function from string to string, unlike the plain string in RichDoc.
    /// </summary>
    NodeRenderFragment RichDocBtn(string title, [OptionalArgument] FSharpOption<string> getApi, [OptionalArgument] FSharpOption<FSharpFunc<string, string>> setApi, [OptionalArgument] FSharpOption<bool> canEdit, [OptionalArgument] FSharpOption<bool> canEditLabel, [OptionalArgument] FSharpOption<string> method, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved, [OptionalArgument] FSharpOption<string> label, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<bool> iconOnly);
}

public partial class SystemApi
{
    /// <summary>
    /// Holds the client passed to the constructor, kept for members of this partial class.
    /// </summary>
    internal AppHttpClientExtensions.AppHttpClient http;
    /// <summary>
    /// Stores the given client exactly as passed.
    /// </summary>
    public SystemApi(AppHttpClientExtensions.AppHttpClient http) => this.http = http;
}

public partial class SiteApi
{
    /// <summary>
    /// Holds the client passed to the constructor.
    /// </summary>
    internal AppHttpClientExtensions.AppHttpClient http;
    public SiteApi(AppHttpClientExtensions.AppHttpClient http) => this.http = http;
}

public partial class MachineApi
{
    /// <summary>
    /// Holds the client passed to the constructor.
    /// </summary>
    internal AppHttpClientExtensions.AppHttpClient http;
    public MachineApi(AppHttpClientExtensions.AppHttpClient http) => this.http = http;
}

public partial class CNCApi
{
    /// <summary>
    /// Holds the client passed to the constructor.
    /// </summary>
    internal AppHttpClientExtensions.AppHttpClient http;
    public CNCApi(AppHttpClientExtensions.AppHttpClient http) => this.http = http;
}
