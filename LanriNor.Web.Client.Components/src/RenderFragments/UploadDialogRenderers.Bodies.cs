using System;
using System.Net.Http;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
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
  // The tool shape upload's bodies lost from the first commit, as the part shape upload's
  // (UploadDialogBuilders): the dialog's content, the chosen file's name, the upload and the
  // button that opens the dialog.
  internal static partial class UploadDialogRenderers
  {
    /// <summary>Sends the chosen file as the tool's shape (see UploadDialogBuilders.UploadShape).</summary>
    internal static Task UploadSelectedFile(FSharpOption<FSharpFunc<string, Unit>> onUploaded, FSharpFunc<Unit, Unit> onClose, int toolNr, IComponentHook hook, ToolApi toolApi, ISnackbar snack, ChangeableValue<FSharpOption<IBrowserFile>> file, FSharpOption<bool> _arg8) =>
      UploadDialogBuilders.UploadShape(content => toolApi.UpdateToolShape(toolNr, content), onUploaded, onClose, hook, snack, file);

    internal sealed partial class AdaptiveNodeSelector
    {
      /// <summary>The chosen file's name in the info colour; nothing before a file is chosen.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<IBrowserFile> file)
      {
        if (file == null)
          return AValModule.constant(new NodeRenderFragment(PassThroughRender.Invoke));
        var text = new NodeRenderFragment(new TextContentAdder(file.Value.Name).Invoke);
        return AValModule.constant(new NodeRenderFragment(new TextBuilder(new AttrRenderFragment(ColorAttrBuilder.Invoke), text).Invoke));
      }
    }

    internal sealed partial class UploadContext
    {
      /// <summary>The dialog's body, centred in a padded column: the file picker, then the chosen file.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
        var style = new Fun.Css.Internal.CombineKeyValue(new PaddedStyle(new Fun.Css.Internal.CombineKeyValue(new FlexColumnStyle("10px").Invoke)).Invoke);
        builder.AddAttribute(index + 1, "style", style.Invoke(new System.Text.StringBuilder()).ToString());
        int next = new FileUploadBuilder(Localizer, file).Invoke(comp, builder, index + 2);
        next = new AdaptiveFileView(file).Invoke(comp, builder, next);
        builder.CloseElement();
        return next;
      }
    }

    internal sealed partial class DIRenderFactory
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
        var shared = new AttrRenderFragment(new SizeVariantBuilder(Operators.DefaultArg(size, Size.Small), Operators.DefaultArg(variant, Variant.Outlined), false).Invoke);
        shared = new AttrRenderFragment(new OpenDialogButtonBuilder(toolNr, onUploaded, dialog, shared).Invoke);
        NodeRenderFragment button = label == null
          ? new NodeRenderFragment(new IconButtonBuilder(iconName, shared).Invoke)
          : new NodeRenderFragment(new ButtonChildBuilder(new AttrRenderFragment(new StartIconBuilder(iconName, shared).Invoke), new NodeRenderFragment(new TextContentAdder(i18n.tran("Common.BtnUploadFile")).Invoke)).Invoke);
        return Task.FromResult(button);
      }
    }
  }
}
