using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Css.Internal;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace RenderFragments
{
  // The part shape upload's bodies lost from the first commit (its closures keep their fields):
  // the dialog's content, the selected file's name, the upload itself and the button that opens
  // the dialog.
  internal static partial class UploadDialogBuilders
  {
    /// <summary>The largest shape file read from the browser (100 MB).</summary>
    internal const long MaxShapeFileSize = 100L * 1024 * 1024;

    /// <summary>
    /// Sends the chosen file as the part's shape (see UploadShape).
    /// </summary>
    internal static Task UploadShapeFileAsync(int partId, FSharpOption<FSharpFunc<string, Unit>> onUploaded, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, ToolApi toolApi, ISnackbar snack, ChangeableValue<FSharpOption<IBrowserFile>> file, FSharpOption<bool> _arg8) =>
      UploadShape(content => toolApi.UpdatePartShape(partId, content), onUploaded, onClose, hook, snack, file);

    /// <summary>
    /// Sends the chosen file (multipart, field "file") through send; on success the saved message
    /// shows, onUploaded gets the file name and the dialog closes, on failure the error shows.
    /// Without a file, nothing.
    /// </summary>
    internal static async Task UploadShape(Func<MultipartFormDataContent, Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>> send, FSharpOption<FSharpFunc<string, Unit>> onUploaded, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, ISnackbar snack, ChangeableValue<FSharpOption<IBrowserFile>> file)
    {
      FSharpOption<IBrowserFile> chosen = file.Value;
      if (chosen == null)
        return;
      IBrowserFile browserFile = chosen.Value;
      using var content = new MultipartFormDataContent();
      using var stream = browserFile.OpenReadStream(MaxShapeFileSize);
      content.Add(new StreamContent(stream), "file", browserFile.Name);
      FSharpResult<Unit, AppHttpClientExtensions.HttpError> result = await send(content);
      if (result.IsError)
      {
        hook.ServiceProvider.GetRequiredService<Notification>().DisplayError(result.ErrorValue.ToString(), null);
        return;
      }
      I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
      snack.Add(i18n.tran("Common.SaveSuccess"), Severity.Success);
      if (onUploaded != null)
        onUploaded.Value.Invoke(browserFile.Name);
      onClose.Invoke(null);
    }

    internal sealed partial class AdaptiveFragmentSelector
    {
      /// <summary>The chosen file's name in the info colour; nothing before a file is chosen.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<IBrowserFile> file)
      {
        if (file == null)
          return AValModule.constant(new NodeRenderFragment(IdentityRenderer.Invoke));
        var text = new NodeRenderFragment(new TextContent(file.Value.Name).Invoke);
        return AValModule.constant(new NodeRenderFragment(new TextComponent(new AttrRenderFragment(ColorAttribute.Invoke), text).Invoke));
      }
    }

    internal sealed partial class UploadDialogState
    {
      /// <summary>The dialog's body, centred in a padded column: the file picker, then the chosen file.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
        StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          var style = new CombineKeyValue(new PaddedStyle(new CombineKeyValue(new FlexColumnStyle("10px").Invoke)).Invoke);
          builder.AddAttribute(index + 1, "style", style.Invoke(sb).ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        int next = new FileUploadComponent(i18n, file).Invoke(comp, builder, index + 2);
        next = new FileAdaptiveContainer(file).Invoke(comp, builder, next);
        builder.CloseElement();
        return next;
      }
    }

    internal sealed partial class FragmentList
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        foreach (NodeRenderFragment fragment in fragments)
        {
          builder.OpenRegion(index);
          fragment.Invoke(comp, builder, 0);
          builder.CloseRegion();
        }
        return index + 1;
      }
    }

    internal sealed partial class DialogOpenFactory
    {
      /// <summary>
      /// The button that opens the upload dialog: an icon button, or with label a button with the
      /// icon and the upload text (small, outlined unless given).
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IDialogService, IShareStore> services)
      {
        IDialogService dialog = services.Item1;
        I18n i18n = ShareStore.GetI18n(services.Item2).Value;
        string iconName = Operators.DefaultArg(icon, Icons.Material.Filled.Upload);
        var shared = new AttrRenderFragment(new SizeVariantAttributes(Operators.DefaultArg(size, Size.Small), Operators.DefaultArg(variant, Variant.Outlined), false).Invoke);
        shared = new AttrRenderFragment(new OpenDialogButton(partId, onUploaded, dialog, shared).Invoke);
        NodeRenderFragment button = label == null
          ? new NodeRenderFragment(new IconButtonRenderer(iconName, shared).Invoke)
          : new NodeRenderFragment(new ButtonWithContent(new AttrRenderFragment(new StartIconButtonAttributes(iconName, shared).Invoke), new NodeRenderFragment(new ButtonLabelContent(i18n.tran("Common.BtnUploadFile")).Invoke)).Invoke);
        return Task.FromResult(button);
      }
    }
  }
}
