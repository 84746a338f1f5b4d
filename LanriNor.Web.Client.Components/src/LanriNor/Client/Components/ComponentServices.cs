using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components;

// The services the CNC (004), process (006) and logistics (012) parts give each other through DI
// (missing from the first commit; their members are written from the implementers and callers:
// CNCComponent in 004, ProcessComponent's renderers in 006, the error dialog of 006's Utils).

/// <summary>The CNC part's pieces other parts show: machine and folder-status selectors, the NC folder detail.</summary>
public interface ICNCComponent
{
    NodeRenderFragment MachineSelector(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Margin> margin);
    NodeRenderFragment MachineSelectorBtn(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding, [OptionalArgument] FSharpOption<bool> fullwidth, [OptionalArgument] FSharpOption<Variant> variant);
    NodeRenderFragment NCFolderStatusSelector(IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> binding, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<bool> noLabel, [OptionalArgument] FSharpOption<bool> clearable, [OptionalArgument] FSharpOption<Margin> margin, [OptionalArgument] FSharpOption<bool> isDisabled);
    /// <summary>The NC archive narrowed to the jobs' and the folder's entries.</summary>
    NodeRenderFragment NCFolderDetail([OptionalArgument] FSharpOption<FSharpList<int>> jobIds, [OptionalArgument] FSharpOption<int> ncFolderNr, [OptionalArgument] FSharpOption<bool> hideJobBtn);
    NodeRenderFragment NCFolderDetailDialog(FSharpFunc<Unit, Unit> onClose, [OptionalArgument] FSharpOption<FSharpList<int>> jobIds, [OptionalArgument] FSharpOption<int> ncFolderNr, [OptionalArgument] FSharpOption<bool> hideJobBtn);
    NodeRenderFragment NCFolderDetailDialogBtn([OptionalArgument] FSharpOption<FSharpList<int>> jobIds, [OptionalArgument] FSharpOption<int> ncFolderNr, [OptionalArgument] FSharpOption<bool> hideJobBtn, [OptionalArgument] FSharpOption<string> label, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<string> icon, [OptionalArgument] FSharpOption<bool> iconOnly, [OptionalArgument] FSharpOption<bool> vertical, [OptionalArgument] FSharpOption<bool> disabled);
}

/// <summary>The process part's job table, in a dialog and behind a button (as the CNC archive shows it).</summary>
public interface IProcessComponent
{
    NodeRenderFragment JobTableDialog(FSharpFunc<Unit, Unit> onClose, [OptionalArgument] FSharpOption<int> ncFolderNr, [OptionalArgument] FSharpOption<int> toolListNr, [OptionalArgument] FSharpOption<bool> hideNCFolderBtn);
    NodeRenderFragment JobTableDialogBtn([OptionalArgument] FSharpOption<int> ncFolderNr, [OptionalArgument] FSharpOption<int> toolListNr, [OptionalArgument] FSharpOption<bool> hideNCFolderBtn, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color);
}

/// <summary>The logistics part's view of one booking log line (the process part's booking error dialog lists them).</summary>
public interface ILogisticsComponent
{
    NodeRenderFragment TransactLog(LanriNor.Share.LogisticsTransaction.TransactLog log);
}
