using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

namespace AccountForms
{
  // The bodies of the settings dialog's closures that the first commit lost (written from the
  // closures beside them in SettingsFragments.cs): the title with its close button, the theme
  // switch, the notification settings from the user's general config, the own profile button,
  // and the save button that saves the notifications and closes the dialog.
  internal static partial class SettingsFragments
  {
    internal sealed partial class QueueHandler
    {
      /// <summary>Queues the job on the channel; it runs when the queue's reader takes it.</summary>
      public override Task<Unit> Invoke(FSharpFunc<Unit, Task<Unit>> job)
      {
        return normalChannel.Writer.WriteAsync(job).AsTask().ContinueWith(_ => (Unit)null, TaskScheduler.Default);
      }
    }

    internal sealed partial class NotificationSaveHandler
    {
      /// <summary>Saves the notification settings as the user's general config.</summary>
      public override async Task<Unit> Invoke(Unit unitVar0)
      {
        await Hooks_Config.SaveGeneralUserConfig(hook, new GeneralUserConfig(notificationsForm.GetValue()));
        return null;
      }
    }

    internal sealed partial class LoadingMapper
    {
      /// <summary>The theme switch for the loaded theme; a loader while the theme loads.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<bool> state)
      {
        if (state.IsLoading) return AValModule.constant(LanriNor.Client.Share.Loader.linearLoader);
        bool isDark = state is LoadingState<bool>.Loaded loaded ? loaded.Item : state is LoadingState<bool>.Reloading reloading && reloading.Item;
        return AValModule.constant(ThemeSwitchFragment(i18n, hook, isDark));
      }
    }

    internal sealed partial class FragmentPair
    {
      /// <summary>The theme switch button.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButton>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentRootFragment(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal sealed partial class FragmentPairThird
    {
      /// <summary>The save button.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButton>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentRootFragmentFourth(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal sealed partial class SaveFormHandler
    {
      /// <summary>Saves what the form holds, then closes the dialog.</summary>
      internal async Task Invoke(MouseEventArgs args)
      {
        await saveForm.contents.Invoke(null);
        onClose.Invoke(null);
      }
    }

    /// <summary>A subtitle line.</summary>
    static NodeRenderFragment header(string text) => (comp, builder, index) =>
    {
      builder.OpenComponent<MudText>(index);
      int next = TypoHeaderAttributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentRootFragmentSecond(new TextContentAlt(text).Invoke, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    };

    internal sealed partial class GeneralSettingsEnvironment
    {
      /// <summary>The notification settings and the button to the user's own profile.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = header(i18n.tran("Settings.General.Notifications", Array.Empty<object>())).Invoke(comp, builder, index);
        next = DslAdaptive.adapt.Run(AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(
          new NotificationSwitchMapper(i18n), notificationsForm.UseField(x => x.ToolRequest))).Invoke(comp, builder, next);
        next = LanriNor.Client.Share.BasicControls.spaceV2.Invoke(comp, builder, next);
        next = header(i18n.tran("Settings.Profile.Title", Array.Empty<object>())).Invoke(comp, builder, next);
        builder.OpenComponent<MudButton>(next);
        int n = new ShareButton(store, dialog).Invoke(comp, builder, next + 1);
        builder.AddAttribute(n, "ChildContent", new RenderFragment(new ComponentRootFragmentAlt(new LabelContent(i18n.tran("Settings.Profile.Edit", Array.Empty<object>())).Invoke, comp).Invoke));
        builder.CloseComponent();
        return n + 1;
      }
    }

    internal sealed partial class SettingsPageEnvironment
    {
      /// <summary>
      /// The settings dialog: its title and close button, the theme switch, the general settings
      /// (loaded from the user's config), and the save button, enabled once something changed.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var title = new NodeRenderFragment(new ObjectContent(i18n.tran("Settings.Title", Array.Empty<object>())).Invoke);
        int next = new DialogTitleFragment(onClose, title).Invoke(comp, builder, index);
        next = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<bool>, NodeRenderFragment>(new LoadingMapper(hook, i18n), Hooks_Config.UseThemeIsDark(hook)))
          .Invoke(comp, builder, next);
        next = LanriNor.Client.Share.BasicControls.spaceV2.Invoke(comp, builder, next);
        var defaultConfig = new GeneralUserConfig(new NotificationConfig(false));
        next = DslAdaptive.adapt.Run(AValModule.bind<Tuple<GeneralUserConfig, bool>, NodeRenderFragment>(
          new GeneralSettingsMapper(hook, store, dialog, hasChanges, saveForm, i18n),
          AValModule.map<LoadingState<GeneralUserConfig>, Tuple<GeneralUserConfig, bool>>(new LoadingStateConverter(defaultConfig), Hooks_Config.UseGeneralUserConfig(hook))))
          .Invoke(comp, builder, next);
        next = LanriNor.Client.Share.BasicControls.spaceV2.Invoke(comp, builder, next);
        return DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new SaveButtonMapper(onClose, saveForm, i18n), hasChanges))
          .Invoke(comp, builder, next);
      }
    }
  }
}
