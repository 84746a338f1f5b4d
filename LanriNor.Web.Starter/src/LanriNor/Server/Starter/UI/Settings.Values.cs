/*
 * Assembles the settings page from one adaptive form. Each section renders in turn, passing the
 * render-tree sequence index along. The controller at the bottom reads the form through getSetting
 * and is enabled only while the form reports no errors.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using I18nService = Fun.Blazor.I18n.I18n;

namespace LanriNor.Server.Starter.UI;

public static partial class Settings {
  internal sealed partial class HostedStateFactory {
    /// <summary>
    /// The settings page: hosting, http and strict security, the database, the other settings,
    /// then the start/stop controller (enabled while the form has no errors) under the status mask.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(I18nService i18n) {
      AdaptiveForm<Setting, string> form = settingsForm;
      FSharpFunc<Unit, Setting> getSetting = new SettingsValueGetter(form);
      // NonEmptyListPredicate is negated, so enabled is true exactly when the error list is empty.
      // For example, no errors gives true and one error gives false.
      IAdaptiveValue<bool> enabled = AValModule.map<FSharpList<string>, bool>(FuncConvert.FromFunc<FSharpList<string>, bool>(errors => !NonEmptyListPredicate.Instance.Invoke(errors)), form.UseErrors());
      NodeRenderFragment body = new NodeRenderFragment((comp, builder, index) => {
        int next = new TextWrapperRenderer(new AttrRenderFragment(HeadingRenderer.Invoke), new NodeRenderFragment(new FormTextRenderer(i18n.tran("Hosting.Title")).Invoke)).Invoke(comp, builder, index);
        next = Host.hostSetting(i18n, form).Invoke(comp, builder, next);
        next = Host.httpSetting(i18n, form).Invoke(comp, builder, next);
        // Only the strict-security section is bound to its own field. Changing that field rebuilds
        // this one fragment and leaves the rest of the page as built.
        next = DslAdaptive.adapt.Run(AValModule.bind(new StrictSecurityFragmentFactory(i18n), form.UseField<FSharpOption<bool>>(x => x.StrictSecurity))).Invoke(comp, builder, next);
        next = new TextBlockRenderer(new AttrRenderFragment(SubheadingRenderer.Invoke), new NodeRenderFragment(new ContentTextRenderer(i18n.tran("Database.Title")).Invoke)).Invoke(comp, builder, next);
        next = Db.databaseSetting(i18n, form).Invoke(comp, builder, next);
        next = new TextBlockRenderer(new AttrRenderFragment(SubheadingRenderer.Invoke), new NodeRenderFragment(new ContentTextRenderer(i18n.tran("Other.Title")).Invoke)).Invoke(comp, builder, next);
        // The attribute fragment returns its index unchanged, so the panel gets no extra
        // attributes.
        return new Other.SettingsPanelRenderer(i18n, form, new AttrRenderFragment((c, b, i) => i)).Invoke(comp, builder, next);
      });
      NodeRenderFragment controls = new NodeRenderFragment((comp, builder, index) => {
        int next = Controller.controller(enabled, getSetting).Invoke(comp, builder, index);
        return ServerStatusMask.serverStatusMask(true, getSetting).Invoke(comp, builder, next);
      });
      NodeRenderFragment page = new NodeRenderFragment((comp, builder, index) => {
        // The form wraps only the settings sections. The controller and status mask follow in a
        // separate paper, after the form.
        int next = new MudFormRenderer(new AttrRenderFragment((c, b, i) => i), body).Invoke(comp, builder, index);
        return new PaperRenderer(new AttrRenderFragment(CardRenderer.Invoke), controls).Invoke(comp, builder, next);
      });
      // The page's outline never changes, so a constant is enough. The adaptive pieces inside it,
      // such as enabled and the strict-security section, update on their own.
      return AValModule.constant(page);
    }
  }
}
