/*
 * Renders a folder view as a Blazor component whose content is built from injected services.
 * FolderComponentBuilder writes a DIComponent into the render tree and hands it an
 * AsyncFolderRenderer as its render function, along with the folder and the optional job-button
 * flag. When the DI component calls that function with its service tuple, the renderer creates
 * fresh upload-click state and schedules ApplyFolderAction for the first render. It then returns a
 * fragment that is rebuilt through I18nFilesRenderer whenever the shared i18n value changes.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using static Fun.Blazor.DslAdaptive;
using Fun.Blazor.I18n;
using LanriNor.Client.CNC;
using CNCArchiveManager = LanriNor.Client.CNC.CNCArchiveManager;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace ArchiveComparison
{
  internal static partial class CncFileRenderers
  {
    [Serializable]
    internal sealed class AsyncFolderRenderer : FSharpFunc<Tuple<IShareStore, IComponentHook, CNCApi, ISystemComponent, IProcessComponent>, Task<NodeRenderFragment>>
    {
      public CNCArchiveManager.NCFolderDetail ncFolder;

      public FSharpOption<bool> hideJobBtn;

      internal AsyncFolderRenderer(CNCArchiveManager.NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn)
      {
        this.ncFolder = ncFolder;
        this.hideJobBtn = hideJobBtn;
      }

      public override Task<NodeRenderFragment> Invoke(Tuple<IShareStore, IComponentHook, CNCApi, ISystemComponent, IProcessComponent> x)
      {
        IShareStore shareStore = x.Item1;
        IComponentHook hook = x.Item2;
        CNCApi api = x.Item3;
        ISystemComponent _SystemComponent = x.Item4;
        IProcessComponent _processComponent = x.Item5;
        // A new map is created on each call, so every rendered instance has its own state, and it
        // is passed only to I18nFilesRenderer.
        ChangeableHashMap<int, bool> clickUpload = new ChangeableHashMap<int, bool>();
        CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new ApplyFolderAction(ncFolder, hook));
        // Task.FromResult returns an already completed task, so nothing here is awaited.
        // AValModule.bind re-runs I18nFilesRenderer each time the store's i18n value changes.
        return Task.FromResult((NodeRenderFragment)adapt.Run(AValModule.bind((FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>)new I18nFilesRenderer(ncFolder, hideJobBtn, hook, api, _SystemComponent, _processComponent, clickUpload), ShareStore.GetI18n(shareStore))));
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FolderComponentBuilder
    {
      public CNCArchiveManager.NCFolderDetail ncFolder;

      public FSharpOption<bool> hideJobBtn;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;

      public FolderComponentBuilder(CNCArchiveManager.NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn, string Key)
      {
        this.ncFolder = ncFolder;
        this.hideJobBtn = hideJobBtn;
        this.Key = Key;
      }

      /// <summary>
      /// The component takes sequence number index, RenderFn takes index+1 and IsStatic takes
      /// index+2, and the method returns index+3. For example, index 5 uses 5, 6 and 7 and returns
      /// 8 for the next caller. SetKey consumes no sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IShareStore, IComponentHook, CNCApi, ISystemComponent, IProcessComponent>>>(index);
        int seqNum;
        int num = index + 1;
        builder.SetKey(Key);
        int num2 = num;
        builder.AddAttribute(num2, "RenderFn", new AsyncFolderRenderer(ncFolder, hideJobBtn));
        int num3 = num2 + 1;
        builder.AddAttribute(num3, "IsStatic", (object)true);
        seqNum = num3 + 1;
        builder.CloseComponent();
        return seqNum;
      }
    }
  }
}
