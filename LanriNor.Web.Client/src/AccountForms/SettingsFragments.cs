/*
 * Builds the render fragments for a Fun.Blazor and MudBlazor settings dialog out of small closure
 * classes, each holding captured values and exposing an Invoke that writes into a
 * RenderTreeBuilder and returns the next free sequence number. DiHostComponent hosts a DI
 * component whose RenderFn, SettingsPageFactory, resolves the hook, share store and dialog
 * service, then creates a fresh hasChanges flag and a saveForm reference for one page.
 * GeneralSettingsMapper turns each config state into a notifications form, feeds that form's
 * change state into hasChanges and points saveForm at a handler bound to the form.
 * SaveButtonMapper enables the save button from hasChanges and hands saveForm and onClose to the
 * click handler, so the mapper has to run before a save does anything beyond the initial completed
 * task.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Channels;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

namespace AccountForms
{
  internal static partial class SettingsFragments
  {
    /// <summary>
    /// Returns a button fragment that flips the theme: isDark picks the icon markup, and the click
    /// handler asks for the opposite mode. The attributes go in a fixed order. Size and StartIcon
    /// come from StartIconAttributes, and OnClick comes after them. The label text is translated
    /// once, when the fragment is built.
    /// </summary>
    internal static NodeRenderFragment ThemeSwitchFragment(Fun.Blazor.I18n.I18n i18n, IComponentHook hook, bool isDark)
    {
      string icon;
      // isDark chooses which of the two icon strings is passed as StartIcon. Neither string is
      // parsed here. Each is handed to MudBlazor unchanged as SVG markup.
      if (isDark)
      {
        icon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 2c-1.82 0-3.53.5-5 1.35C7.99 5.08 10 8.3 10 12s-2.01 6.92-5 8.65C6.47 21.5 8.18 22 10 22c5.52 0 10-4.48 10-10S15.52 2 10 2z\"/>";
      }
      else
      {
        icon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 8.69V4h-4.69L12 .69 8.69 4H4v4.69L.69 12 4 15.31V20h4.69L12 23.31 15.31 20H20v-4.69L23.31 12 20 8.69zM12 18c-.89 0-1.74-.2-2.5-.55C11.56 16.5 13 14.42 13 12s-1.44-4.5-3.5-5.45C10.26 6.2 11.11 6 12 6c3.31 0 6 2.69 6 6s-2.69 6-6 6z\"/>";
      }
      AttrRenderFragment iconAttributes = new AttrRenderFragment(new StartIconAttributes(icon).Invoke);
      // ClickableAttributes runs the icon attributes first and writes OnClick at the index they
      // return, so the sequence numbers stay consecutive.
      AttrRenderFragment attributes = new AttrRenderFragment(new ClickableAttributes(hook, isDark, iconAttributes).Invoke);
      string text = i18n.tran("Settings.General.SwitchTheme", Array.Empty<object>());
      NodeRenderFragment content = new NodeRenderFragment(new TextContent(text).Invoke);
      return new NodeRenderFragment(new FragmentPair(attributes, content).Invoke);
    }

    /// <summary>
    /// A disposable that clears a shared F# ref flag when it is disposed. Wrapping work in a using
    /// block therefore sets continueNormalQuue.contents to false on exit, even when that work
    /// throws.
    /// </summary>
    internal sealed class QueueFlagReset : IDisposable
    {
      public FSharpRef<bool> continueNormalQuue;

      void IDisposable.Dispose()
      {
        continueNormalQuue.contents = false;
      }
    }

    internal sealed partial class QueueHandler : FSharpFunc<FSharpFunc<Unit, Task<Unit>>, Task<Unit>>
    {
      /// <summary>
      /// The channel this handler was built with. Functions of the form unit to Task&lt;unit&gt;
      /// are the item type it carries.
      /// </summary>
      public Channel<FSharpFunc<Unit, Task<Unit>>> normalChannel;

      internal QueueHandler(Channel<FSharpFunc<Unit, Task<Unit>>> normalChannel)
      {
        this.normalChannel = normalChannel;
      }
    }

    internal sealed class KeyedAttribute
    {
      public string key;

      public KeyedAttribute(string key)
      {
        this.key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(key);
        return index;
      }
    }

    /// <summary>
    /// An F# unit to Task&lt;unit&gt; function that finishes at once. F# represents unit as null,
    /// which explains the (Unit)null result.
    /// </summary>
    internal sealed class CompletedUnitTask : FSharpFunc<Unit, Task<Unit>>
    {
      internal CompletedUnitTask()
      {
      }

      public override Task<Unit> Invoke(Unit unitVar0)
      {
        return Task.FromResult<Unit>((Unit)null);
      }

      /// <summary>
      /// One shared instance. SettingsPageFactory uses it to seed saveForm, so saving before any
      /// form is mapped resolves immediately and does nothing.
      /// </summary>
      internal static readonly CompletedUnitTask Instance = new CompletedUnitTask();
    }

    internal sealed class StartIconAttributes
    {
      public string iconName;

      public StartIconAttributes(string iconName)
      {
        this.iconName = iconName;
      }

      /// <summary>
      /// Writes Size at index and StartIcon at index+1, then returns index+2. For example, index 0
      /// uses slots 0 and 1 and returns 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Size", Size.Small);
        int num = index + 1;
        builder.AddAttribute(num, "StartIcon", iconName);
        return num + 1;
      }
    }

    internal sealed class ToggleThemeHandler
    {
      public IComponentHook hook;

      public bool isDark;

      public ToggleThemeHandler(IComponentHook hook, bool isDark)
      {
        this.hook = hook;
        this.isDark = isDark;
      }

      /// <summary>
      /// The button's current isDark was captured when the fragment was built, and the call passes
      /// its negation. A click on a dark-mode button therefore requests light mode.
      /// </summary>
      internal Task Invoke(MouseEventArgs args)
      {
        return LanriNor.Client.Components.Hooks_Config.SetDarkMode(hook, !isDark);
      }
    }

    internal sealed class ClickableAttributes
    {
      public IComponentHook hook;

      public bool isDark;

      public AttrRenderFragment render;

      public ClickableAttributes(IComponentHook hook, bool isDark, AttrRenderFragment render)
      {
        this.hook = hook;
        this.isDark = isDark;
        this.render = render;
      }

      /// <summary>
      /// Appends OnClick after whatever the wrapped render wrote. If render starts at 0 and returns
      /// 2, OnClick takes 2 and the method returns 3. EventCallback.Factory.Create binds the
      /// callback to comp so the owning component handles the event.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute<MouseEventArgs>(num, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new ToggleThemeHandler(hook, isDark).Invoke)));
        return num + 1;
      }
    }

    internal sealed class TextContent
    {
      public string text;

      public TextContent(string text)
      {
        this.text = text;
      }

      /// <summary>
      /// Emits one text node at index and uses one sequence slot.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, text);
        return index + 1;
      }
    }

    internal sealed class ComponentRootFragment
    {
      public NodeRenderFragment fragment;

      public IComponent comp;

      public ComponentRootFragment(NodeRenderFragment fragment, IComponent comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Renders the wrapped fragment as a root with the captured component, starting sequence
      /// numbering at 0.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        fragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed partial class FragmentPair
    {
      public AttrRenderFragment attributes;

      public NodeRenderFragment content;

      public FragmentPair(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }
    }

    internal sealed class CloseHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseHandler(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      /// <summary>
      /// Ignores the mouse event arguments and calls the F# close function with unit.
      /// </summary>
      internal void Invoke(MouseEventArgs args)
      {
        onClose.Invoke((Unit)null);
      }
    }

    internal sealed class CloseIconButton
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseIconButton(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      /// <summary>
      /// Opens a MudIconButton at index and fills its slots in order: style at index+1, Icon at
      /// index+2, OnClick at index+3. It returns index+4, and CloseComponent must come after all
      /// attributes are written.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int styleIndex = index + 1;
        // A pooled StringBuilder is used for the inline style. It goes back to the pool in the
        // finally block after ToString has copied the text, so a throw while building still
        // returns it. The resulting style is "position: absolute; top: 0px; right: 0px;
        // background-color: var(--mud-palette-background); ".
        StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          builder.AddAttribute(styleIndex, "style", styleBuilder.Append("position").Append(": ").Append("absolute").Append("; ")
            .Append("top").Append(": ").Append(0).Append("px; ")
            .Append("right").Append(": ").Append(0).Append("px; ")
            .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ")
            .ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        int iconIndex = styleIndex + 1;
        // The icon markup is passed through unchanged as the button's Icon parameter.
        builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int clickIndex = iconIndex + 1;
        builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandler(onClose).Invoke)));
        int result = clickIndex + 1;
        builder.CloseComponent();
        return result;
      }
    }

    internal sealed class OptionalComponentFragment
    {
      public NodeRenderFragment fragment;

      public FSharpOption<IComponent> comp;

      public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// DefaultArg turns a None component into null. The fragment then runs with no owning
      /// component and starts at sequence 0.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    internal sealed class FragmentHolder
    {
      public NodeRenderFragment fragment;

      public FragmentHolder(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }
    }

    internal sealed class RenderPassThrough
    {
      public AttrRenderFragment render;

      public RenderPassThrough(AttrRenderFragment render)
      {
        this.render = render;
      }

      /// <summary>
      /// Forwards to the wrapped attribute fragment and returns its next index unchanged.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return render.Invoke(comp, builder, index);
      }
    }

    internal sealed class ObjectContent
    {
      public object content;

      public ObjectContent(object content)
      {
        this.content = content;
      }

      /// <summary>
      /// Like the string variant, but AddContent takes an object here, so Blazor converts the value
      /// to text when it renders.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, content);
        return index + 1;
      }
    }

    internal sealed class CloseHandlerWithTitle
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseHandlerWithTitle(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      internal void Invoke(MouseEventArgs args)
      {
        onClose.Invoke((Unit)null);
      }
    }

    internal sealed class DialogTitleFragment
    {
      public FSharpFunc<Unit, Unit> onClose;

      public NodeRenderFragment title;

      public DialogTitleFragment(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
      {
        this.onClose = onClose;
        this.title = title;
      }

      /// <summary>
      /// Wraps the whole title bar in a region. Numbering inside the region restarts at 0: div 0,
      /// class 1, title from 2. The caller always gets sequence+1 back, however many slots the
      /// title used. For example, sequence 5 gives a region at 5, and the method returns 6.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
        builder.AddAttribute(1, "class", "dialog-title");
        // The title fragment fills the div from slot 2, and the index it returns becomes the
        // sequence of the close button that follows the div.
        int next = title.Invoke(comp, builder, 2);
        builder.CloseElement();
        // The close button is a sibling of the title div, not a child, because the div is already
        // closed. Its absolute positioning places it at the top right of the nearest positioned
        // ancestor.
        builder.OpenComponent<MudIconButton>(next);
        int styleIndex = next + 1;
        StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          builder.AddAttribute(styleIndex, "style", styleBuilder.Append("position").Append(": ").Append("absolute").Append("; ")
            .Append("top").Append(": ").Append(0).Append("px; ")
            .Append("right").Append(": ").Append(0).Append("px; ")
            .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ")
            .ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }
        int iconIndex = styleIndex + 1;
        builder.AddAttribute(iconIndex, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int clickIndex = iconIndex + 1;
        builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandlerWithTitle(onClose).Invoke)));
        // Both the component and the region must close before returning, or the render tree is
        // left unbalanced.
        builder.CloseComponent();
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    internal sealed class OptionalTitleFragment
    {
      public NodeRenderFragment fragment;

      public FSharpOption<IComponent> comp;

      public OptionalTitleFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    internal sealed class FragmentHolderWithoutInvoke
    {
      public NodeRenderFragment fragment;

      public FragmentHolderWithoutInvoke(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }
    }

    internal sealed class RenderPassThroughAlt
    {
      public AttrRenderFragment render;

      public RenderPassThroughAlt(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return render.Invoke(comp, builder, index);
      }
    }

    internal sealed class HasChangesUpdater : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<bool> hasChanges;

      public bool changed;

      internal HasChangesUpdater(ChangeableValue<bool> hasChanges, bool changed)
      {
        this.hasChanges = hasChanges;
        this.changed = changed;
      }

      /// <summary>
      /// Merges with OR, so once hasChanges is true, a later false from this updater leaves it
      /// true. Current false with changed true gives true. Current true with changed false stays
      /// true.
      /// </summary>
      public override Unit Invoke(Unit unitVar0)
      {
        ChangeableValue<bool> changeableValue = hasChanges;
        bool current = hasChanges.Value;
        changeableValue.Value = current || changed;
        return null;
      }
    }

    internal sealed class HasChangesTransaction : FSharpFunc<bool, Unit>
    {
      public ChangeableValue<bool> hasChanges;

      internal HasChangesTransaction(ChangeableValue<bool> hasChanges)
      {
        this.hasChanges = hasChanges;
      }

      /// <summary>
      /// Runs the update inside transact so adaptive values that depend on hasChanges are marked
      /// out of date and re-evaluate, for example the save button's enabled state.
      /// </summary>
      public override Unit Invoke(bool changed)
      {
        return TransactionModule.transact<Unit>(new HasChangesUpdater(hasChanges, changed));
      }
    }

    internal sealed partial class NotificationSaveHandler : FSharpFunc<Unit, Task<Unit>>
    {
      public IComponentHook hook;

      public AdaptiveForm<NotificationConfig, string> notificationsForm;

      internal NotificationSaveHandler(IComponentHook hook, AdaptiveForm<NotificationConfig, string> notificationsForm)
      {
        this.hook = hook;
        this.notificationsForm = notificationsForm;
      }
    }

    internal sealed class ShareDialogProvider : FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>
    {
      public IShareStore store;

      internal ShareDialogProvider(IShareStore store)
      {
        this.store = store;
      }

      /// <summary>
      /// Builds the user list dialog for the current user: it wraps the user's Name from the store
      /// in an AppUser with the fixed id 1 and passes the dialog context's Close so the list can
      /// dismiss the dialog.
      /// </summary>
      public override NodeRenderFragment Invoke(LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
      {
        return LanriNor.Client.Permission.UserList.Dialog(FSharpOption<LanriNor.Share.Account.AppUser>.Some(new LanriNor.Share.Account.AppUser(1, LanriNor.Client.Components.Stores.GetCurrentUser(store).Name)), ctx.Close, null, FSharpOption<bool>.Some(true));
      }
    }

    internal sealed class ShareDialogOpener
    {
      public IShareStore store;

      public IDialogService dialog;

      public ShareDialogOpener(IShareStore store, IDialogService dialog)
      {
        this.store = store;
        this.dialog = dialog;
      }

      internal void Invoke(MouseEventArgs args)
      {
        // ExtraExtraLarge gives the largest MudBlazor max width, so the user list gets room to lay
        // out; no title bar: the user form draws its own title with its close button.
        DialogOptions options = new DialogOptions();
        options.MaxWidth = MaxWidth.ExtraExtraLarge;
        options.NoHeader = true;
        LanriNor.Client.Share.Dialogs.ShowFunDialog(dialog, options, new ShareDialogProvider(store));
      }
    }

    internal sealed class ShareButton
    {
      public IShareStore store;

      public IDialogService dialog;

      public ShareButton(IShareStore store, IDialogService dialog)
      {
        this.store = store;
        this.dialog = dialog;
      }

      /// <summary>
      /// Writes five button attributes at index through index+4: StartIcon, FullWidth, Variant,
      /// Color and OnClick. It returns index+5. The OnClick handler opens the share dialog through
      /// the captured dialog service.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "StartIcon", "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><g><path d=\"M2,17h20v2H2V17z M3.15,12.95L4,11.47l0.85,1.48l1.3-0.75L5.3,10.72H7v-1.5H5.3l0.85-1.47L4.85,7L4,8.47L3.15,7l-1.3,0.75 L2.7,9.22H1v1.5h1.7L1.85,12.2L3.15,12.95z M9.85,12.2l1.3,0.75L12,11.47l0.85,1.48l1.3-0.75l-0.85-1.48H15v-1.5h-1.7l0.85-1.47 L12.85,7L12,8.47L11.15,7l-1.3,0.75l0.85,1.47H9v1.5h1.7L9.85,12.2z M23,9.22h-1.7l0.85-1.47L20.85,7L20,8.47L19.15,7l-1.3,0.75 l0.85,1.47H17v1.5h1.7l-0.85,1.48l1.3,0.75L20,11.47l0.85,1.48l1.3-0.75l-0.85-1.48H23V9.22z\"/></g></g>");
        int fullWidthIndex = index + 1;
        builder.AddAttribute(fullWidthIndex, "FullWidth", true);
        int variantIndex = fullWidthIndex + 1;
        builder.AddAttribute(variantIndex, "Variant", Variant.Filled);
        int colorIndex = variantIndex + 1;
        builder.AddAttribute(colorIndex, "Color", Color.Warning);
        int clickIndex = colorIndex + 1;
        builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ShareDialogOpener(store, dialog).Invoke)));
        return clickIndex + 1;
      }
    }

    internal sealed class LabelContent
    {
      public string text;

      public LabelContent(string text)
      {
        this.text = text;
      }

      /// <summary>
      /// Emits the label text as a single content node and takes one sequence slot.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, text);
        return index + 1;
      }
    }

    internal sealed class ComponentRootFragmentAlt
    {
      public NodeRenderFragment fragment;

      public IComponent comp;

      public ComponentRootFragmentAlt(NodeRenderFragment fragment, IComponent comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        fragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed class FragmentPairAlt
    {
      public AttrRenderFragment attributes;

      public NodeRenderFragment content;

      public FragmentPairAlt(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }
    }

    internal static class EmptyRenderer
    {
      /// <summary>
      /// Writes nothing and returns index, for places where an attribute fragment is required but
      /// none is wanted.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return index;
      }
    }

    internal sealed partial class LoadingMapper : FSharpFunc<LoadingState<bool>, IAdaptiveValue<NodeRenderFragment>>
    {
      public IComponentHook hook;

      public Fun.Blazor.I18n.I18n i18n;

      internal LoadingMapper(IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
      {
        this.hook = hook;
        this.i18n = i18n;
      }
    }

    internal static class TypoHeaderAttributes
    {
      /// <summary>
      /// Sets Typo to subtitle1 and Color to Primary in two consecutive slots, then returns
      /// index+2.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Typo", Typo.subtitle1);
        int num = index + 1;
        builder.AddAttribute(num, "Color", Color.Primary);
        return num + 1;
      }
    }

    internal sealed class TextContentAlt
    {
      public string text;

      public TextContentAlt(string text)
      {
        this.text = text;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, text);
        return index + 1;
      }
    }

    internal sealed class ComponentRootFragmentSecond
    {
      public NodeRenderFragment fragment;

      public IComponent comp;

      public ComponentRootFragmentSecond(NodeRenderFragment fragment, IComponent comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        fragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed class FragmentPairSecond
    {
      public AttrRenderFragment attributes;

      public NodeRenderFragment content;

      public FragmentPairSecond(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }
    }

    internal sealed class TextAttribute
    {
      public string text;

      public TextAttribute(string text)
      {
        this.text = text;
      }

      /// <summary>
      /// Sets the component's Text parameter in one slot.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Text", text);
        return index + 1;
      }
    }

    internal sealed class LabelAttribute
    {
      public string label;

      public LabelAttribute(string label)
      {
        this.label = label;
      }

      /// <summary>
      /// Sets the component's Label parameter in one slot.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", label);
        return index + 1;
      }
    }

    internal sealed class ColorAttributeWrapper
    {
      public AttrRenderFragment render;

      public ColorAttributeWrapper(AttrRenderFragment render)
      {
        this.render = render;
      }

      /// <summary>
      /// Lets the wrapped render write first, then adds Color Primary at the index it returns, so
      /// the colour always follows the wrapped attributes.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Color", Color.Primary);
        return num + 1;
      }
    }

    internal sealed class BoolCallbackInvoker
    {
      public FSharpFunc<bool, Unit> callback;

      public BoolCallbackInvoker(FSharpFunc<bool, Unit> callback)
      {
        this.callback = callback;
      }

      /// <summary>
      /// Adapts the F# bool callback to an Action&lt;bool&gt; so EventCallback.Factory.Create can
      /// wrap it. The unit result is discarded.
      /// </summary>
      internal void Invoke(bool value)
      {
        callback.Invoke(value);
      }
    }

    internal sealed class NotificationSwitch
    {
      public Fun.Blazor.I18n.I18n i18n;

      public Tuple<bool, FSharpFunc<bool, Unit>> binding;

      public NotificationSwitch(Fun.Blazor.I18n.I18n i18n, Tuple<bool, FSharpFunc<bool, Unit>> binding)
      {
        this.i18n = i18n;
        this.binding = binding;
      }

      /// <summary>
      /// Opens a MudSwitch&lt;bool&gt; and fills its slots in order: Label, Color, Value, then
      /// ValueChanged. Starting at index 0, the component takes 0, Label 1, Color 2, Value 3 and
      /// ValueChanged 4, and the method returns 5. The switch is bound two-way through the tuple:
      /// Item1 is the current value, and Item2 receives each new value.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudSwitch<bool>>(index);
        int num = index + 1;
        // The label is translated each time the switch renders, not when the binding is created.
        string label = i18n.tran("Settings.General.Notifications.ToolRequest", Array.Empty<object>());
        AttrRenderFragment labelAttribute = new AttrRenderFragment(new LabelAttribute(label).Invoke);
        AttrRenderFragment attributes = new AttrRenderFragment(new ColorAttributeWrapper(labelAttribute).Invoke);
        bool isChecked = binding.Item1;
        FSharpFunc<bool, Unit> setChecked = binding.Item2;
        int num2 = attributes.Invoke(comp, builder, num);
        builder.AddAttribute(num2, "Value", isChecked);
        builder.AddAttribute<bool>(num2 + 1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new BoolCallbackInvoker(setChecked).Invoke)));
        int num3 = num2 + 2;
        builder.CloseComponent();
        return num3;
      }
    }

    internal sealed class NotificationSwitchMapper : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public Fun.Blazor.I18n.I18n i18n;

      internal NotificationSwitchMapper(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      /// <summary>
      /// Wraps the current binding in a constant adaptive value. A new value or setter reaches the
      /// switch only when the mapping runs again and builds a new constant.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> binding)
      {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new NotificationSwitch(i18n, binding).Invoke));
      }
    }

    internal sealed class ComponentRootFragmentThird
    {
      public IComponent comp;

      public NodeRenderFragment fragment;

      public ComponentRootFragmentThird(IComponent comp, NodeRenderFragment fragment)
      {
        this.comp = comp;
        this.fragment = fragment;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        fragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed partial class GeneralSettingsEnvironment
    {
      public IComponentHook hook;

      public IShareStore store;

      public IDialogService dialog;

      public Fun.Blazor.I18n.I18n i18n;

      public AdaptiveForm<NotificationConfig, string> notificationsForm;

      public GeneralSettingsEnvironment(IComponentHook hook, IShareStore store, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, AdaptiveForm<NotificationConfig, string> notificationsForm)
      {
        this.hook = hook;
        this.store = store;
        this.dialog = dialog;
        this.i18n = i18n;
        this.notificationsForm = notificationsForm;
      }
    }

    internal sealed class GeneralSettingsMapper : FSharpFunc<Tuple<GeneralUserConfig, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
      public IComponentHook hook;

      public IShareStore store;

      public IDialogService dialog;

      public ChangeableValue<bool> hasChanges;

      public FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm;

      public Fun.Blazor.I18n.I18n i18n;

      internal GeneralSettingsMapper(IComponentHook hook, IShareStore store, IDialogService dialog, ChangeableValue<bool> hasChanges, FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm, Fun.Blazor.I18n.I18n i18n)
      {
        this.hook = hook;
        this.store = store;
        this.dialog = dialog;
        this.hasChanges = hasChanges;
        this.saveForm = saveForm;
        this.i18n = i18n;
      }

      /// <summary>
      /// Each run of this mapping builds a new notifications form from config.Notifications and
      /// registers it for disposal with the hook. It also subscribes the form's change state to
      /// hasChanges and points saveForm at a handler for that new form. All of this happens before
      /// the loading check, so during loading saveForm already targets the form built from the
      /// default or reloading config.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<GeneralUserConfig, bool> configState)
      {
        bool isLoading = configState.Item2;
        GeneralUserConfig config = configState.Item1;
        AdaptiveForm<NotificationConfig, string> notificationsForm = new AdaptiveForm<NotificationConfig, string>(config.Notifications);
        // The callback subscription is registered along with the form, so both are released when
        // the hook disposes. Each form's changes flow through HasChangesTransaction into the
        // shared hasChanges.
        hook.AddDisposes(FSharpList<IDisposable>.Cons(notificationsForm, FSharpList<IDisposable>.Cons(EvaluationCallbackExtensions.AddCallback<bool>(notificationsForm.UseHasChanges(), new HasChangesTransaction(hasChanges)), FSharpList<IDisposable>.Empty)));
        saveForm.contents = new NotificationSaveHandler(hook, notificationsForm);
        if (isLoading)
        {
          // While loading, the content is replaced by a linear loader, and the form built above
          // goes unrendered.
          return AValModule.constant<NodeRenderFragment>(LanriNor.Client.Share.Loader.linearLoader);
        }
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new GeneralSettingsEnvironment(hook, store, dialog, i18n, notificationsForm).Invoke));
      }
    }

    internal sealed class LoadingStateConverter : FSharpFunc<LoadingState<GeneralUserConfig>, Tuple<GeneralUserConfig, bool>>
    {
      public GeneralUserConfig defaultValue;

      internal LoadingStateConverter(GeneralUserConfig defaultValue)
      {
        this.defaultValue = defaultValue;
      }

      /// <summary>
      /// Maps a loading state to a config and an is-loading flag. Tag 0 gives (defaultValue,
      /// false). Tag 1 gives (defaultValue, true). Tag 3 is Reloading and gives its item with true,
      /// so the old data stays visible while a loader shows. Any other tag is cast to Loaded, and
      /// its item comes back with false.
      /// </summary>
      public override Tuple<GeneralUserConfig, bool> Invoke(LoadingState<GeneralUserConfig> state)
      {
        switch (state.Tag)
        {
          case 0:
            return new Tuple<GeneralUserConfig, bool>(defaultValue, false);
          case 1:
            return new Tuple<GeneralUserConfig, bool>(defaultValue, true);
          case 3:
            return new Tuple<GeneralUserConfig, bool>(((LoadingState<GeneralUserConfig>.Reloading)state).Item, true);
          default:
            return new Tuple<GeneralUserConfig, bool>(((LoadingState<GeneralUserConfig>.Loaded)state).Item, false);
        }
      }
    }

    internal sealed class OptionalFragmentHolder
    {
      public NodeRenderFragment fragment;

      public FSharpOption<IComponent> comp;

      public OptionalFragmentHolder(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    internal sealed class RenderFragmentPair
    {
      public AttrRenderFragment render;

      public NodeRenderFragment fragment;

      public RenderFragmentPair(AttrRenderFragment render, NodeRenderFragment fragment)
      {
        this.render = render;
        this.fragment = fragment;
      }
    }

    internal sealed class DisabledButtonAttributes
    {
      public bool disabled;

      public DisabledButtonAttributes(bool disabled)
      {
        this.disabled = disabled;
      }

      /// <summary>
      /// Writes Color Primary, Variant Filled and Disabled in three consecutive slots, then returns
      /// index+3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Color", Color.Primary);
        int variantIndex = index + 1;
        builder.AddAttribute(variantIndex, "Variant", Variant.Filled);
        int disabledIndex = variantIndex + 1;
        builder.AddAttribute(disabledIndex, "Disabled", disabled);
        return disabledIndex + 1;
      }
    }

    internal sealed partial class SaveFormHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm;

      public SaveFormHandler(FSharpFunc<Unit, Unit> onClose, FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm)
      {
        this.onClose = onClose;
        this.saveForm = saveForm;
      }
    }

    internal sealed class SaveButtonAttributes
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm;

      public AttrRenderFragment render;

      public SaveButtonAttributes(FSharpFunc<Unit, Unit> onClose, FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm, AttrRenderFragment render)
      {
        this.onClose = onClose;
        this.saveForm = saveForm;
        this.render = render;
      }

      /// <summary>
      /// Writes OnClick after the wrapped attributes. The click handler receives the saveForm
      /// reference itself, so it sees whatever function the settings mapper stored there most
      /// recently.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute<MouseEventArgs>(num, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new SaveFormHandler(onClose, saveForm).Invoke)));
        return num + 1;
      }
    }

    internal sealed class TextContentSave
    {
      public string text;

      public TextContentSave(string text)
      {
        this.text = text;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, text);
        return index + 1;
      }
    }

    internal sealed class ComponentRootFragmentFourth
    {
      public NodeRenderFragment fragment;

      public IComponent comp;

      public ComponentRootFragmentFourth(NodeRenderFragment fragment, IComponent comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        fragment.Invoke(comp, tb, 0);
      }
    }

    internal sealed partial class FragmentPairThird
    {
      public AttrRenderFragment attributes;

      public NodeRenderFragment content;

      public FragmentPairThird(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }
    }

    internal sealed class SaveButtonMapper : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm;

      public Fun.Blazor.I18n.I18n i18n;

      internal SaveButtonMapper(FSharpFunc<Unit, Unit> onClose, FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm, Fun.Blazor.I18n.I18n i18n)
      {
        this.onClose = onClose;
        this.saveForm = saveForm;
        this.i18n = i18n;
      }

      /// <summary>
      /// The button is disabled exactly when there are no pending changes. hasChanges false gives
      /// Disabled true. Because hasChanges only goes from false to true through the OR updater, the
      /// button stays enabled once any change has been recorded on this page.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
      {
        bool disabled = !hasChanges;
        AttrRenderFragment buttonAttributes = new AttrRenderFragment(new DisabledButtonAttributes(disabled).Invoke);
        AttrRenderFragment attributes = new AttrRenderFragment(new SaveButtonAttributes(onClose, saveForm, buttonAttributes).Invoke);
        string text = i18n.tran("Common.BtnSave", Array.Empty<object>());
        NodeRenderFragment content = new NodeRenderFragment(new TextContentSave(text).Invoke);
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FragmentPairThird(attributes, content).Invoke));
      }
    }

    internal sealed class FragmentList
    {
      public IEnumerable<NodeRenderFragment> fragments;

      public FragmentList(IEnumerable<NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }
    }

    internal sealed class OptionalComponentFragmentAlt
    {
      public NodeRenderFragment fragment;

      public FSharpOption<IComponent> comp;

      public OptionalComponentFragmentAlt(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Same as the other optional-component wrappers: None becomes a null component, and
      /// rendering starts at sequence 0.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }

    internal sealed partial class SettingsPageEnvironment
    {
      public FSharpFunc<Unit, Unit> onClose;

      public IComponentHook hook;

      public IShareStore store;

      public IDialogService dialog;

      public ChangeableValue<bool> hasChanges;

      public FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm;

      public Fun.Blazor.I18n.I18n i18n;

      public SettingsPageEnvironment(FSharpFunc<Unit, Unit> onClose, IComponentHook hook, IShareStore store, IDialogService dialog, ChangeableValue<bool> hasChanges, FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm, Fun.Blazor.I18n.I18n i18n)
      {
        this.onClose = onClose;
        this.hook = hook;
        this.store = store;
        this.dialog = dialog;
        this.hasChanges = hasChanges;
        this.saveForm = saveForm;
        this.i18n = i18n;
      }
    }

    internal sealed class SettingsPageFactory : FSharpFunc<Tuple<IComponentHook, IShareStore, IDialogService>, Task<NodeRenderFragment>>
    {
      public FSharpFunc<Unit, Unit> onClose;

      internal SettingsPageFactory(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      /// <summary>
      /// Runs once per render of the DI host and unpacks the three resolved services. It then
      /// creates page-local state: hasChanges starts false, and saveForm starts at the completed
      /// no-op. The i18n instance is read from the share store's adaptive value at this moment, not
      /// subscribed to. The result is already complete, so the DI component gets it without
      /// waiting.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, IDialogService> services)
      {
        IComponentHook hook = services.Item1;
        IShareStore store = services.Item2;
        IDialogService dialog = services.Item3;
        ChangeableValue<bool> hasChanges = new ChangeableValue<bool>(false);
        FSharpRef<FSharpFunc<Unit, Task<Unit>>> saveForm = new FSharpRef<FSharpFunc<Unit, Task<Unit>>>(CompletedUnitTask.Instance);
        Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new SettingsPageEnvironment(onClose, hook, store, dialog, hasChanges, saveForm, i18n).Invoke));
      }
    }

    internal sealed class DiHostComponent
    {
      public FSharpFunc<Unit, Unit> onClose;

      public DiHostComponent(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      /// <summary>
      /// Opens a DIComponent that resolves the hook, share store and dialog service and then calls
      /// SettingsPageFactory. Slots run component at index, key with no slot, RenderFn at index+1,
      /// IsStatic at index+2, and the method returns index+3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, IDialogService>>>(index);
        int num = index + 1;
        string k = "DIComponent-";
        // Each render creates a new Guid key. Blazor matches components by key, so a different key
        // makes it treat the DIComponent as a new instance rather than updating the existing one.
        Guid newGuid = Guid.NewGuid();
        string key = k + newGuid.ToString();
        AttrRenderFragment keyAttribute = new AttrRenderFragment(new KeyedAttribute(key).Invoke);
        int num2 = keyAttribute.Invoke(comp, builder, num);
        builder.AddAttribute(num2, "RenderFn", new SettingsPageFactory(onClose));
        int num3 = num2 + 1;
        // IsStatic is passed as false to the DI component.
        builder.AddAttribute(num3, "IsStatic", false);
        int num4 = num3 + 1;
        builder.CloseComponent();
        return num4;
      }
    }
  }
}
