using System;
using System.Linq.Expressions;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using MudBlazor;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using LanriNor.Client.Components;
using LanriNor.Client.Process.Location;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Process;
namespace ToolDuploColumns
{
  internal static partial class LocationDetailComponents
  {
    internal sealed partial class LocationDetailRenderer : FSharpFunc<Tuple<IComponentHook, IShareStore, ProcessApi>, global::System.Threading.Tasks.Task<NodeRenderFragment>>
    {
      public override global::System.Threading.Tasks.Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ProcessApi> x)
      {
        IComponentHook hook = x.Item1;
        IShareStore store = x.Item2;
        ProcessApi api = x.Item3;
        Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;
        bool editAllowed = Microsoft.FSharp.Core.Operators.DefaultArg<bool>(allowEdit, true);
        bool canEdit = Stores.HasRights(store, new SystemRight[] { SystemRight.EditLocations }) ? editAllowed : false;
        FSharpOption<int> locationId = id != null && id.Value == 0 ? null : id;
        bool canEditLocation = canEdit && (locationId == null || locationId.Value != 1);
        FSharpRef<bool> isNew = new FSharpRef<bool>(locationId == null);
        ChangeableValue<bool> isLoading = new ChangeableValue<bool>(false);
        LocationCuo defaults = LocationCuo.defaultValue;
        AdaptiveForm<LocationCuo, string> adaptiveForm = AdaptiveFormExtensions.UseAdaptiveForm<LocationCuo, string>(hook, new LocationCuo(defaults.LocationId, Microsoft.FSharp.Core.Operators.DefaultArg<int>(upLocationId, 0), defaults.Name, defaults.Address, defaults.LocationTypeId, defaults.AccountNr, defaults.ToolCribId, defaults.StorageLocationId, defaults.ToolCartId));
        string requiredText = i18n.tran("Validation.Required", Array.Empty<object>());
        AdaptiveForm<LocationCuo, string> form = adaptiveForm.AddValidators<string>((Expression<Func<LocationCuo, string>>)(location => location.Name), false, ListModule.OfArray(new FSharpFunc<AdaptiveForm<LocationCuo, string>, FSharpFunc<string, FSharpList<string>>>[1]
        {
                new RequiredFieldValidator(requiredText)
        })).AddValidators<int>((Expression<Func<LocationCuo, int>>)(location => location.LocationTypeId), false, ListModule.OfArray(new FSharpFunc<AdaptiveForm<LocationCuo, string>, FSharpFunc<int, FSharpList<string>>>[1]
        {
                Fields.AtLeast<int, LocationCuo>(i18n, 1, null)
        }));
        FSharpFunc<Unit, global::System.Threading.Tasks.Task<Unit>> onSubmit = new LocationLoadClosure(onClose, onSave, hook, api, locationId, isLoading);
        CommonExtensions.AddToObservable<Unit>(hook.OnInitialized, new InitializeForm(api, locationId, isLoading, form));
        global::System.Threading.Tasks.Task<NodeRenderFragment> result = global::System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new LocationDetailContent(onClose, onSave, hook, api, i18n, editAllowed, canEdit, locationId, canEditLocation, isNew, isLoading, form, onSubmit).Invoke));
        return result;
      }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LocationDetailHost
    {
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<bool, Unit>> onSave;
      public FSharpOption<int> upLocationId;
      public FSharpOption<int> id;
      public FSharpOption<bool> allowEdit;
      public LocationDetailHost(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<bool, Unit>> onSave, FSharpOption<int> upLocationId, FSharpOption<int> id, FSharpOption<bool> allowEdit)
      {
        this.onClose = onClose;
        this.onSave = onSave;
        this.upLocationId = upLocationId;
        this.id = id;
        this.allowEdit = allowEdit;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ProcessApi>>>(index);
        int keyIndex = index + 1;
        AttrRenderFragment keyFragment = new AttrRenderFragment(new ComponentKeyRenderer("DIComponent-LocationDetail").Invoke);
        int renderFnIndex = keyFragment.Invoke(comp, builder, keyIndex);
        builder.AddAttribute(renderFnIndex, "RenderFn", new LocationDetailRenderer(onClose, onSave, upLocationId, id, allowEdit));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", false);
        int nextIndex = isStaticIndex + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class KeyRenderer
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;
      public KeyRenderer(string key)
      {
        this.Key = key;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.SetKey((object)Key);
        return index;
      }
    }
    [global::System.Serializable]
    internal sealed class NoOpSaveHandler : FSharpFunc<bool, Unit>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal NoOpSaveHandler()
      {
      }
      public override Unit Invoke(bool _arg1)
      {
        return null;
      }
      internal static readonly NoOpSaveHandler NoOpSave = new NoOpSaveHandler();
    }
    [global::System.Serializable]
    internal sealed class LocationDetailDialogRenderer : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
    {
      public FSharpOption<FSharpFunc<bool, Unit>> onSave;
      public FSharpOption<int> upLocationId;
      public int DetailId;
      public bool allowEdit;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LocationDetailDialogRenderer(FSharpOption<FSharpFunc<bool, Unit>> onSave, FSharpOption<int> upLocationId, int detailId, bool allowEdit)
      {
        this.onSave = onSave;
        this.upLocationId = upLocationId;
        DetailId = detailId;
        this.allowEdit = allowEdit;
      }
      public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
      {
        return LocationDetail.Dialog(ctx.Close, FSharpOption<FSharpFunc<bool, Unit>>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<FSharpFunc<bool, Unit>>(onSave, NoOpSaveHandler.NoOpSave)), FSharpOption<int>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<int>(upLocationId, 0)), FSharpOption<int>.Some(DetailId), FSharpOption<bool>.Some(allowEdit));
      }
    }
    [global::System.Serializable]
    internal sealed class OpenLocationDialogAction : FSharpFunc<Unit, Unit>
    {
      public FSharpOption<FSharpFunc<bool, Unit>> onSave;
      public FSharpOption<int> upLocationId;
      public IDialogService dialogService;
      public int DetailId;
      public bool allowEdit;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OpenLocationDialogAction(FSharpOption<FSharpFunc<bool, Unit>> onSave, FSharpOption<int> upLocationId, IDialogService dialogService, int detailId, bool allowEdit)
      {
        this.onSave = onSave;
        this.upLocationId = upLocationId;
        this.dialogService = dialogService;
        DetailId = detailId;
        this.allowEdit = allowEdit;
      }
      public override Unit Invoke(Unit _arg3)
      {
        Dialogs.ShowFunDialog(dialogService, new DialogOptions
        {
          MaxWidth = MaxWidth.Small,
          FullWidth = true
        }, new LocationDetailDialogRenderer(onSave, upLocationId, DetailId, allowEdit));
        return null;
      }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DialogServiceHost
    {
      public FSharpOption<FSharpFunc<bool, Unit>> onSave;
      public FSharpOption<int> upLocationId;
      public FSharpOption<int> id;
      public FSharpOption<Size> size;
      public FSharpOption<string> icon;
      public FSharpOption<bool> noIcon;
      public FSharpOption<string> label;
      public FSharpOption<bool> allowEdit;
      public FSharpOption<Variant> variant;
      public FSharpOption<Color> color;
      public DialogServiceHost(FSharpOption<FSharpFunc<bool, Unit>> onSave, FSharpOption<int> upLocationId, FSharpOption<int> id, FSharpOption<Size> size, FSharpOption<string> icon, FSharpOption<bool> noIcon, FSharpOption<string> label, FSharpOption<bool> allowEdit, FSharpOption<Variant> variant, FSharpOption<Color> color)
      {
        this.onSave = onSave;
        this.upLocationId = upLocationId;
        this.id = id;
        this.size = size;
        this.icon = icon;
        this.noIcon = noIcon;
        this.label = label;
        this.allowEdit = allowEdit;
        this.variant = variant;
        this.color = color;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<DIComponent<IDialogService>>(index);
        int keyIndex = index + 1;
        AttrRenderFragment keyFragment = new AttrRenderFragment(new KeyRenderer($"DIComponent-{Guid.NewGuid()}").Invoke);
        int renderFnIndex = keyFragment.Invoke(comp, builder, keyIndex);
        builder.AddAttribute(renderFnIndex, "RenderFn", new IconButtonRenderer(onSave, upLocationId, id, size, icon, noIcon, label, allowEdit, variant, color));
        int isStaticIndex = renderFnIndex + 1;
        builder.AddAttribute(isStaticIndex, "IsStatic", false);
        int nextIndex = isStaticIndex + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }
    [global::System.Serializable]
    internal sealed class IconButtonRenderer : FSharpFunc<IDialogService, global::System.Threading.Tasks.Task<NodeRenderFragment>>
    {
      public FSharpOption<FSharpFunc<bool, Unit>> onSave;
      public FSharpOption<int> upLocationId;
      public FSharpOption<int> id;
      public FSharpOption<Size> size;
      public FSharpOption<string> icon;
      public FSharpOption<bool> noIcon;
      public FSharpOption<string> label;
      public FSharpOption<bool> allowEdit;
      public FSharpOption<Variant> variant;
      public FSharpOption<Color> color;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal IconButtonRenderer(FSharpOption<FSharpFunc<bool, Unit>> onSave, FSharpOption<int> upLocationId, FSharpOption<int> id, FSharpOption<Size> size, FSharpOption<string> icon, FSharpOption<bool> noIcon, FSharpOption<string> label, FSharpOption<bool> allowEdit, FSharpOption<Variant> variant, FSharpOption<Color> color)
      {
        this.onSave = onSave;
        this.upLocationId = upLocationId;
        this.id = id;
        this.size = size;
        this.icon = icon;
        this.noIcon = noIcon;
        this.label = label;
        this.allowEdit = allowEdit;
        this.variant = variant;
        this.color = color;
      }
      public override global::System.Threading.Tasks.Task<NodeRenderFragment> Invoke(IDialogService dialogService)
      {
        int detailId = Microsoft.FSharp.Core.Operators.DefaultArg<int>(id, 0);
        Size buttonSize = Microsoft.FSharp.Core.Operators.DefaultArg<Size>(size, Size.Medium);
        string buttonIcon = Microsoft.FSharp.Core.Operators.DefaultArg<string>(icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-6h2v6zm0-8h-2V7h2v2z\"/>");
        Variant buttonVariant = Microsoft.FSharp.Core.Operators.DefaultArg<Variant>(variant, Variant.Filled);
        Color buttonColor = Microsoft.FSharp.Core.Operators.DefaultArg<Color>(color, Color.Default);
        bool editAllowed = Microsoft.FSharp.Core.Operators.DefaultArg<bool>(allowEdit, true);
        return global::System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(BasicControls.IconButton.Create(new OpenLocationDialogAction(onSave, upLocationId, dialogService, detailId, editAllowed), label, FSharpOption<Variant>.Some(buttonVariant), FSharpOption<Color>.Some(buttonColor), FSharpOption<string>.Some(buttonIcon), FSharpOption<Size>.Some(buttonSize), null, null, noIcon, null));
      }
    }
  }
}
