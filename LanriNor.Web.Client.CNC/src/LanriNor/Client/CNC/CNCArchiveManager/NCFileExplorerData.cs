/*
 * Defines the props for the NC file explorer: an optional initially selected file, the i18n
 * language and a close callback.
 */
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.CNC;
using I18nLanguage = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.CNC.CNCArchiveManager;

public static class NCFileExplorerData
{
    public sealed record NCFileExplorerProps(
        FSharpValueOption<NCFolderObjectFile> DefaultSelectedFile,
        I18nLanguage Language,
        FSharpFunc<Unit, Unit> OnClose);
}
