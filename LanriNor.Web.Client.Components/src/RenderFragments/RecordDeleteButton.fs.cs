/*
 * Renders a delete button that asks for confirmation before running the caller's delete action.
 * DeleteButtonFragment opens a DIComponent keyed with a fresh Guid and gives it a
 * DeleteButtonFactory. The factory receives the dialog service and share store, resolves the
 * translator and builds an IconButton, filling in a default for every option left as None. The
 * button's click handler is a DeleteAction that calls ShowDeleteConfirmation, so onDelete is
 * handed to a yes/no message box instead of running on click. Every text comes from the translator
 * except a caller-supplied label.
 */
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.BasicControls;

namespace RenderFragments
{
  internal static class DeleteConfirmation
  {
    /// <summary>
    /// The message is itself used as a translation key and falls back to "Common.Confirm" when
    /// None. onDelete is passed to Dialogs.ShowMessageBox together with a second callback and a
    /// severity, both given as None (null).
    /// </summary>
    internal static void ShowDeleteConfirmation(FSharpFunc<Unit, Task<Unit>> onDelete, FSharpOption<string> message, IDialogService dialog, I18n i18n, Unit unitVar0)
    {
      Dialogs.ShowMessageBox(dialog, i18n.tran("Common.Msg.Warning", Array.Empty<object>()), i18n.tran(Operators.DefaultArg(message, "Common.Confirm"), Array.Empty<object>()), i18n.tran("Common.BtnYes", Array.Empty<object>()), i18n.tran("Common.BtnNo", Array.Empty<object>()), onDelete, (FSharpOption<FSharpFunc<Unit, Unit>>) null, (FSharpOption<Severity>) null);
    }

    /// <summary>
    /// Sets the DIComponent key without consuming a sequence number, so Invoke hands back index
    /// unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class DeleteKeyFragment
    {
      public string Key;

      public DeleteKeyFragment(string key)
      {
        this.Key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(this.Key);
        return index;
      }
    }

    /// <summary>
    /// Click handler for the button. It only opens the confirmation and returns null (F# unit)
    /// without waiting for the dialog or for onDelete.
    /// </summary>
    [Serializable]
    internal sealed class DeleteAction : FSharpFunc<Unit, Unit>
    {
      public FSharpFunc<Unit, Task<Unit>> onDelete;
      public FSharpOption<string> message;
      public IDialogService dialog;
      public I18n Translator;

      [DebuggerNonUserCode]
      internal DeleteAction(FSharpFunc<Unit, Task<Unit>> onDelete, FSharpOption<string> message, IDialogService dialog, I18n i18n)
      {
        this.onDelete = onDelete;
        this.message = message;
        this.dialog = dialog;
        this.Translator = i18n;
      }

      public override Unit Invoke(Unit x)
      {
        DeleteConfirmation.ShowDeleteConfirmation(this.onDelete, this.message, this.dialog, this.Translator, null);
        return null;
      }
    }

    /// <summary>
    /// The fields hold the caller's options as F# options, where null means None. Invoke turns each
    /// option into Some with a default.
    /// </summary>
    [Serializable]
    internal sealed class DeleteButtonFactory : FSharpFunc<Tuple<IDialogService, IShareStore>, Task<NodeRenderFragment>>
    {
      public FSharpFunc<Unit, Task<Unit>> onDelete;
      public FSharpOption<string> message;
      public FSharpOption<Size> size;
      public FSharpOption<bool> isDisabled;
      public FSharpOption<bool> iconOnly;
      public FSharpOption<Color> color;
      public FSharpOption<string> icon;
      public FSharpOption<Variant> variant;
      public FSharpOption<bool> noIcon;
      public FSharpOption<bool> vertical;
      public FSharpOption<string> label;

      [DebuggerNonUserCode]
      internal DeleteButtonFactory(FSharpFunc<Unit, Task<Unit>> onDelete, FSharpOption<string> message, FSharpOption<Size> size, FSharpOption<bool> isDisabled, FSharpOption<bool> iconOnly, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Variant> variant, FSharpOption<bool> noIcon, FSharpOption<bool> vertical, FSharpOption<string> label)
      {
        this.onDelete = onDelete;
        this.message = message;
        this.size = size;
        this.isDisabled = isDisabled;
        this.iconOnly = iconOnly;
        this.color = color;
        this.icon = icon;
        this.variant = variant;
        this.noIcon = noIcon;
        this.vertical = vertical;
        this.label = label;
      }

      public override Task<NodeRenderFragment> Invoke(Tuple<IDialogService, IShareStore> x)
      {
        IDialogService dialog = x.Item1;
        I18n i18n = ShareStore.GetI18n(x.Item2).Value;
        DeleteConfirmation.DeleteAction deleteAction = new DeleteConfirmation.DeleteAction(this.onDelete, this.message, dialog, i18n);
        // A supplied label is shown as given, untranslated. Otherwise the translated
        // "Common.BtnDelete" text is used.
        string caption = this.label != null ? this.label.Value : i18n.tran("Common.BtnDelete", Array.Empty<object>());
        // Defaults when an option is None: Text variant, Warning color, the built-in icon markup,
        // Medium size, and false for vertical, disabled, noIcon and iconOnly. Every option reaches
        // IconButton.Create as Some.
        return Task.FromResult<NodeRenderFragment>(IconButton.Create(deleteAction, FSharpOption<string>.Some(caption), FSharpOption<Variant>.Some(Operators.DefaultArg(this.variant, Variant.Text)), FSharpOption<Color>.Some(Operators.DefaultArg(this.color, Color.Warning)), FSharpOption<string>.Some(Operators.DefaultArg(this.icon, "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>")), FSharpOption<Size>.Some(Operators.DefaultArg(this.size, Size.Medium)), FSharpOption<bool>.Some(Operators.DefaultArg(this.vertical, false)), FSharpOption<bool>.Some(Operators.DefaultArg(this.isDisabled, false)), FSharpOption<bool>.Some(Operators.DefaultArg(this.noIcon, false)), FSharpOption<bool>.Some(Operators.DefaultArg(this.iconOnly, false))));
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class DeleteButtonFragment
    {
      public FSharpFunc<Unit, Task<Unit>> onDelete;
      public FSharpOption<string> message;
      public FSharpOption<Size> size;
      public FSharpOption<bool> isDisabled;
      public FSharpOption<bool> iconOnly;
      public FSharpOption<Color> color;
      public FSharpOption<string> icon;
      public FSharpOption<Variant> variant;
      public FSharpOption<bool> noIcon;
      public FSharpOption<bool> vertical;
      public FSharpOption<string> label;

      public DeleteButtonFragment(FSharpFunc<Unit, Task<Unit>> onDelete, FSharpOption<string> message, FSharpOption<Size> size, FSharpOption<bool> isDisabled, FSharpOption<bool> iconOnly, FSharpOption<Color> color, FSharpOption<string> icon, FSharpOption<Variant> variant, FSharpOption<bool> noIcon, FSharpOption<bool> vertical, FSharpOption<string> label)
      {
        this.onDelete = onDelete;
        this.message = message;
        this.size = size;
        this.isDisabled = isDisabled;
        this.iconOnly = iconOnly;
        this.color = color;
        this.icon = icon;
        this.variant = variant;
        this.noIcon = noIcon;
        this.vertical = vertical;
        this.label = label;
      }

      /// <summary>
      /// From index 0: the DIComponent opens at 0, the key step leaves 1 free, RenderFn takes 1,
      /// IsStatic takes 2 and 3 is returned for the next sibling.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IDialogService, IShareStore>>>(index);
        int code = index + 1;
        string keyPrefix = "DIComponent-";
        AttrRenderFragment attrRenderFragment;
        string key;
        // A new key on every call, so each render of this fragment yields a new DIComponent
        // instance. That instance gets a fresh DeleteButtonFactory holding the current options.
        Guid guid = Guid.NewGuid();
        key = keyPrefix + guid.ToString();
        attrRenderFragment = new AttrRenderFragment(new DeleteConfirmation.DeleteKeyFragment(key).Invoke);
        int index2 = attrRenderFragment.Invoke(comp, builder, code);
        builder.AddAttribute(index2, "RenderFn", (object) new DeleteConfirmation.DeleteButtonFactory(this.onDelete, this.message, this.size, this.isDisabled, this.iconOnly, this.color, this.icon, this.variant, this.noIcon, this.vertical, this.label));
        builder.AddAttribute(index2 + 1, "IsStatic", (object) false);
        int next = index2 + 1 + 1;
        builder.CloseComponent();
        return next;
      }
    }
  }
}
