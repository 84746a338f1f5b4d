using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace RenderFragments
{
  // The rich document editor as a component fragment, and the dialog content that shows it: the
  // Invoke of RichDocDialogContext was lost in the first commit.
  internal static partial class RenderFragments4
  {
    internal sealed class RichDocAttributes {
      public FSharpOption<string> getApi;
      public FSharpOption<string> setApi;
      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
      public FSharpOption<FSharpFunc<string, Unit>> onSaveFailed;
      public string method;
      public AttrRenderFragment attrs;
      public RichDocAttributes(FSharpOption<string> getApi, FSharpOption<string> setApi, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<FSharpFunc<string, Unit>> onSaveFailed, string method, AttrRenderFragment attrs) {
        this.getApi = getApi;
        this.setApi = setApi;
        this.onSaved = onSaved;
        this.onSaveFailed = onSaveFailed;
        this.method = method;
        this.attrs = attrs;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "GetApi", getApi);
        builder.AddAttribute(index + 1, "SetApi", setApi);
        builder.AddAttribute(index + 2, "Method", method);
        builder.AddAttribute(index + 3, "Attributes", attrs);
        builder.AddAttribute(index + 4, "OnRichDocSaved", new Func<Unit, Unit>(new RichDocSavedHandler(onSaved).Invoke));
        builder.AddAttribute(index + 5, "OnRichDocSaveFailed", new Func<string, Unit>(new RichDocSaveFailedHandler(onSaveFailed).Invoke));
        return index + 6;
      }
    }

    /// <summary>
    /// The RichDoc component with the given endpoints and callbacks; method defaults to "POST" and
    /// attrs to none.
    /// </summary>
    internal static NodeRenderFragment RichDocNode(FSharpOption<string> getApi, FSharpOption<string> setApi, FSharpOption<FSharpFunc<Unit, Unit>> onSaved, FSharpOption<FSharpFunc<string, Unit>> onSaveFailed, FSharpOption<string> method, FSharpOption<AttrRenderFragment> attrs) {
      var attributes = new RichDocAttributes(getApi, setApi, onSaved, onSaveFailed, method == null ? "POST" : method.Value, attrs == null ? new AttrRenderFragment(PassThroughFragment.Invoke) : attrs.Value);
      return new NodeRenderFragment(new ComponentFragment(typeof(LanriNor.Client.Components.RichDoc), new AttrRenderFragment(attributes.Invoke)).Invoke);
    }

    internal sealed partial class RichDocDialogContext {
      /// <summary>
      /// The editor for the current title: saving goes to setApi(title) when editing is allowed;
      /// a save closes the dialog, a failed save shows the error.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(string title) {
        FSharpOption<string> saveApi = canEdit && setApi != null ? FSharpOption<string>.Some(setApi.Value.Invoke(title)) : null;
        var onSaveAndClose = FSharpOption<FSharpFunc<Unit, Unit>>.Some(new SaveAndCloseAction(onSaved, ctx));
        var onFailed = FSharpOption<FSharpFunc<string, Unit>>.Some(new ErrorDialogHandler(dialog, i18n));
        return AValModule.constant(RichDocNode(getApi, saveApi, onSaveAndClose, onFailed, method, FSharpOption<AttrRenderFragment>.Some(new AttrRenderFragment(FullSizeStyleFragment.Invoke))));
      }
    }
  }
}
