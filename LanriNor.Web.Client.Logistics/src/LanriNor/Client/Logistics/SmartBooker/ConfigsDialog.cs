/*
 * Builds, as Fun.Blazor NodeRenderFragment delegates, a MudBlazor dialog for editing two
 * configuration sets: a general one and a per-user one. configDialog resolves the component hook
 * and the share store through a keyed DIComponent, works out the update permission and creates two
 * adaptive forms. It hands them down through configDialogView, configContainer and configTabs to
 * the two tab fragments. Each tab loads its config through Hooks and turns the LoadingState into a
 * value plus a reloading flag before rendering it adaptively. The Save button is rebuilt from both
 * forms' change flags and writes back only the forms that changed. Every fragment takes a starting
 * sequence index and returns the next free one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using FSharp.Data.Adaptive;
using MudBlazor;
using Fun.Result;
using Fun.Blazor;
using Fun.Blazor.I18n;
using LanriNor.Client.Share;
using static Fun.Blazor.DslAdaptive;
using Permission = LanriNor.Share.Permission;

namespace LanriNor.Client.Logistics.SmartBooker
{
    [AutoOpen]
    public static partial class ConfigsDialog
    {
        /// <summary>
        /// With a None dashboardContext the user gets no update permission. The returned fragment
        /// does all its work only when Blazor renders it.
        /// </summary>
        public static NodeRenderFragment configDialog(FSharpOption<LanriNor.Client.Components.DashboardContext> dashboardContext, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onClose)
        {
            // Uses three sequence numbers. For index 0 the component opens at 0, the key is set on
            // it, RenderFn goes at 1, IsStatic at 2, and 3 is returned for the next sibling.
            NodeRenderFragment f = (comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                // A stable key lets Blazor keep the same component across parent re-renders, so
                // the hook state and both forms survive them.
                builder.SetKey("DIComponent-ConfigsDialog");
                var next = index + 1;
                // RenderFn receives the hook and store injected by DIComponent. It builds the
                // whole dialog body synchronously, so the Task is already complete when returned.
                builder.AddAttribute(next, "RenderFn", FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>.FromConverter(x =>
                {
                    var hook = x.Item1;
                    var store = x.Item2;
                    // Reads the current value of the store's i18n cell once per RenderFn call, so
                    // the translations reflect the value at that moment.
                    var i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
                    bool hasPermission;
                    // An F# None option is represented as null in .NET, so this test separates
                    // Some from None.
                    if (dashboardContext != null)
                    {
                        var dashboard = dashboardContext.Value;
                        // GetValue with AdaptiveToken.Top reads the permission outside any
                        // dependency tracking. hasPermission is therefore a plain snapshot taken
                        // when RenderFn runs, not a live value.
                        hasPermission = LanriNor.Client.Components.Stores.HasPermission(store, LanriNor.Share.Permission.PermissionTarget.NewDashboard(dashboard.DashboardId), Permission.Right.Update).GetValue(AdaptiveToken.Top);
                    }
                    else
                    {
                        hasPermission = false;
                    }
                    // Both forms start from their DefaultValue. Each is wrapped in an FSharpRef so
                    // that every child fragment shares the same form instance and the Save button
                    // reads what the tabs edit.
                    var generalConfigForm = new Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<GeneralConfig, string>>(hook.UseAdaptiveForm<GeneralConfig, string>(GeneralConfig.DefaultValue));
                    var userConfigForm = new Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<UserConfig, string>>(hook.UseAdaptiveForm<UserConfig, string>(UserConfig.DefaultValue));
                    // No awaiting happens here; the view fragment is wrapped in an already
                    // completed Task.
                    return Task.FromResult(configDialogView(hook, i18n, hasPermission, generalConfigForm, userConfigForm, onClose));
                }));
                builder.AddAttribute(next + 1, "IsStatic", false);
                builder.CloseComponent();
                return next + 2;
            };
            return f;
        }

        /// <summary>
        /// Composes the MudDialog from three slots: a title holding the close button, content
        /// holding the tabs, and actions holding the Save button.
        /// </summary>
        static NodeRenderFragment configDialogView(IComponentHook hook, I18n i18n, bool hasPermission, Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<GeneralConfig, string>> generalConfigForm, Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<UserConfig, string>> userConfigForm, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onClose)
        {
            NodeRenderFragment f = (comp, builder, index) =>
            {
                builder.OpenComponent<MudDialog>(index);
                NodeRenderFragment titleContent = closeButton(onClose);
                // The content is wrapped as a constant adaptive value. The container itself never
                // re-renders on its own; only the adaptive views nested inside the tabs react to
                // changes.
                NodeRenderFragment dialogContent = new AdaptiviewBuilder(null, FSharpOption<bool>.Some(true), null)
                    .Run(AValModule.constant<NodeRenderFragment>(configContainer(hook, i18n, hasPermission, generalConfigForm, userConfigForm)));
                // The nested binds re-run saveButton whenever either form's has-changes flag
                // flips, so the button always sees the current pair of flags. For example, general
                // true and user false gives an enabled button that saves only the general config.
                IEnumerable<NodeRenderFragment> fragments = new NodeRenderFragment[]
                {
                    adapt.Run(AValModule.bind<bool, NodeRenderFragment>(
                        FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>.FromConverter(hasGeneralConfigChanges =>
                            AValModule.bind<bool, NodeRenderFragment>(
                                FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>.FromConverter(hasUserConfigChanges =>
                                    saveButton(hook, i18n, generalConfigForm, userConfigForm, hasGeneralConfigChanges, hasUserConfigChanges)),
                                userConfigForm.Value.UseHasChanges())),
                        generalConfigForm.Value.UseHasChanges()))
                };
                // NodeListCapture runs the listed fragments in order, passing each one's returned
                // index on to the next.
                NodeRenderFragment dialogActions = new NodeListCapture(fragments).Invoke;
                // Each slot is a separate RenderFragment with its own sequence space, so its
                // fragment starts again at 0.
                builder.AddAttribute(index + 1, "TitleContent", new RenderFragment(tb => titleContent(comp, tb, 0)));
                builder.AddAttribute(index + 2, "DialogContent", new RenderFragment(tb => dialogContent(comp, tb, 0)));
                builder.AddAttribute(index + 3, "DialogActions", new RenderFragment(tb => dialogActions(comp, tb, 0)));
                builder.CloseComponent();
                // The dialog takes index and its three slot attributes take index+1 to index+3, so
                // index+4 is the next free number.
                return index + 4;
            };
            return f;
        }

        static NodeRenderFragment closeButton(FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onClose)
        {
            NodeRenderFragment f = (comp, builder, index) =>
            {
                builder.OpenComponent<MudIconButton>(index);
                var next = index + 1;
                // Positions the button absolutely at the top-right corner and gives it the palette
                // background colour.
                builder.AddAttribute(next, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
                builder.AddAttribute(next + 1, "Icon", @"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z""/>");
                // The F# unit value is represented as null, so onClose is invoked with null as its
                // unit argument.
                builder.AddAttribute(next + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, (MouseEventArgs _) => { onClose.Invoke(null); }));
                builder.CloseComponent();
                return next + 3;
            };
            return f;
        }

        static NodeRenderFragment configContainer(IComponentHook hook, I18n i18n, bool hasPermission, Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<GeneralConfig, string>> generalConfigForm, Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<UserConfig, string>> userConfigForm)
        {
            NodeRenderFragment f = (comp, builder, index) =>
            {
                // Gives the content a fixed 500px height with vertical scrolling, so long tab
                // content scrolls inside the dialog.
                builder.OpenComponent<MudContainer>(index);
                var next = index + 1;
                IEnumerable<NodeRenderFragment> renders = new NodeRenderFragment[] { configTabs(hook, i18n, hasPermission, generalConfigForm, userConfigForm) };
                NodeRenderFragment content = new NodeListCapture(renders).Invoke;
                builder.AddAttribute(next, "style", "overflow-y: auto; height: 500px; ");
                builder.AddAttribute(next + 1, "ChildContent", new RenderFragment(tb => content(comp, tb, 0)));
                builder.CloseComponent();
                return next + 2;
            };
            return f;
        }

        static NodeRenderFragment configTabs(IComponentHook hook, I18n i18n, bool hasPermission, Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<GeneralConfig, string>> generalConfigForm, Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<UserConfig, string>> userConfigForm)
        {
            NodeRenderFragment f = (comp, builder, index) =>
            {
                builder.OpenComponent<MudTabs>(index);
                var next = index + 1;
                // The general tab's title is translated here and passed in, while the user tab
                // translates its own label inside its fragment.
                var title = i18n.tran("Widgets.Logistics.GeneralConfig.Title", Array.Empty<object>());
                IEnumerable<NodeRenderFragment> tabs = new NodeRenderFragment[]
                {
                    generalConfigTab(hook, i18n, hasPermission, generalConfigForm, title),
                    userConfigView(hook, i18n, userConfigForm)
                };
                NodeRenderFragment content = new NodeListCapture(tabs).Invoke;
                builder.AddAttribute(next, "Centered", true);
                builder.AddAttribute(next + 1, "Outlined", true);
                builder.AddAttribute(next + 2, "ChildContent", new RenderFragment(tb => content(comp, tb, 0)));
                builder.CloseComponent();
                return next + 3;
            };
            return f;
        }

        /// <summary>
        /// Builds a tab panel whose body is a spacer followed by an adaptive view of the loaded
        /// general config.
        /// </summary>
        static NodeRenderFragment generalConfigTab(IComponentHook hook, I18n i18n, bool hasPermission, Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<GeneralConfig, string>> generalConfigForm, string title)
        {
            NodeRenderFragment content = (comp, builder, index) =>
            {
                // The spacer renders first, and the index it returns becomes the start of the
                // adaptive view.
                var next = BasicControls.spaceV3.Invoke(comp, builder, index);
                // The key "general-config" identifies this adaptive view. It re-renders whenever
                // HasSites changes or the loading state changes.
                return new AdaptiviewBuilder(FSharpOption<object>.Some("general-config"), FSharpOption<bool>.Some(true), null)
                    .Run(AValModule.bind<bool, NodeRenderFragment>(
                        FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>.FromConverter(isConfigValid =>
                        {
                            // LoadGeneralConfig runs inside the bind lambda, so it is called again
                            // each time the HasSites value changes.
                            var loadedGeneralConfig = Hooks.LoadGeneralConfig(hook, null, null);
                            var defaultValue = GeneralConfig.DefaultValue;
                            // GeneralConfigViewMapper receives the HasSites value as
                            // isConfigValid, along with the permission snapshot and the shared
                            // form.
                            return AValModule.bind<Tuple<GeneralConfig, bool>, NodeRenderFragment>(
                                new GeneralConfigViewMapper(i18n, hasPermission, generalConfigForm, isConfigValid),
                                AValModule.map<LoadingState<GeneralConfig>, Tuple<GeneralConfig, bool>>(
                                    FSharpFunc<LoadingState<GeneralConfig>, Tuple<GeneralConfig, bool>>.FromConverter(x =>
                                    {
                                        // Maps the loading state to a config and a reloading flag.
                                        // Loaded gives (item, false). Reloading keeps showing the
                                        // previous item with true. Loading gives (DefaultValue,
                                        // true). Any other state gives (DefaultValue, false).
                                        var (generalConfig, generalConfigReloading) = x switch
                                        {
                                            LoadingState<GeneralConfig>.Loaded z => (z.Item, false),
                                            LoadingState<GeneralConfig>.Reloading z => (z.Item, true),
                                            _ when x.IsLoading => (defaultValue, true),
                                            _ => (defaultValue, false),
                                        };
                                        return new Tuple<GeneralConfig, bool>(generalConfig, generalConfigReloading);
                                    }),
                                    loadedGeneralConfig));
                        }),
                        Hooks.HasSites(hook)))
                    .Invoke(comp, builder, next);
            };
            NodeRenderFragment f = (comp, builder, index) =>
            {
                // The panel takes index, its Text takes index+1 and its ChildContent takes
                // index+2, so index+3 is returned.
                builder.OpenComponent<MudTabPanel>(index);
                builder.AddAttribute(index + 1, "Text", title);
                builder.AddAttribute(index + 2, "ChildContent", new RenderFragment(tb => content(comp, tb, 0)));
                builder.CloseComponent();
                return index + 3;
            };
            return f;
        }

        static NodeRenderFragment userConfigView(IComponentHook hook, I18n i18n, Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<UserConfig, string>> userConfigForm)
        {
            NodeRenderFragment f = (comp, builder, index) =>
            {
                builder.OpenComponent<MudTabPanel>(index);
                var next = index + 1;
                var text = i18n.tran("Widgets.Logistics.UserConfig.ConfigPerUser", Array.Empty<object>());
                // LoadUserConfig is called inside the render delegate, so it runs on every render
                // of this panel.
                var loadedUserConfig = Hooks.LoadUserConfig(hook, null);
                var defaultValue = UserConfig.DefaultValue;
                IEnumerable<NodeRenderFragment> renders = new NodeRenderFragment[]
                {
                    BasicControls.spaceV3,
                    new AdaptiviewBuilder(FSharpOption<object>.Some("user-config"), FSharpOption<bool>.Some(true), null)
                        .Run(AValModule.bind<Tuple<UserConfig, bool>, NodeRenderFragment>(
                            FSharpFunc<Tuple<UserConfig, bool>, IAdaptiveValue<NodeRenderFragment>>.FromConverter(state =>
                            {
                                var userConfigReloading = state.Item2;
                                var userConfig = state.Item1;
                                // The shared form is overwritten each time the mapped state
                                // changes. While loading it holds DefaultValue; once loaded it
                                // holds the stored user config.
                                userConfigForm.Value.SetValue(userConfig);
                                // The linear loader is added above the user config view only while
                                // a reload is in progress.
                                var fragments = new ListCollector<NodeRenderFragment>();
                                if (userConfigReloading)
                                {
                                    fragments.Add(Loader.linearLoader);
                                }
                                fragments.Add(UserConfigView.userConfigView(userConfigForm.Value));
                                IEnumerable<NodeRenderFragment> nodes = fragments.Close();
                                // The list is already fixed for this state, so it is wrapped as a
                                // constant. Only a new state produces new content.
                                return AValModule.constant<NodeRenderFragment>(new NodeListCapture(nodes).Invoke);
                            }),
                            AValModule.map<LoadingState<UserConfig>, Tuple<UserConfig, bool>>(
                                FSharpFunc<LoadingState<UserConfig>, Tuple<UserConfig, bool>>.FromConverter(x =>
                                {
                                    // Uses the same LoadingState mapping as the general tab, with
                                    // UserConfig.DefaultValue as the fallback.
                                    var (userConfig, userConfigReloading) = x switch
                                    {
                                        LoadingState<UserConfig>.Loaded z => (z.Item, false),
                                        LoadingState<UserConfig>.Reloading z => (z.Item, true),
                                        _ when x.IsLoading => (defaultValue, true),
                                        _ => (defaultValue, false),
                                    };
                                    return new Tuple<UserConfig, bool>(userConfig, userConfigReloading);
                                }),
                                loadedUserConfig)))
                };
                NodeRenderFragment content = new NodeListCapture(renders).Invoke;
                builder.AddAttribute(next, "Text", text);
                builder.AddAttribute(next + 1, "ChildContent", new RenderFragment(tb => content(comp, tb, 0)));
                builder.CloseComponent();
                return next + 2;
            };
            return f;
        }

        /// <summary>
        /// The two change flags are already resolved by the caller's binds. The button is therefore
        /// built as a constant, and a new one is produced whenever either flag changes.
        /// </summary>
        static IAdaptiveValue<NodeRenderFragment> saveButton(IComponentHook hook, I18n i18n, Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<GeneralConfig, string>> generalConfigForm, Microsoft.FSharp.Core.FSharpRef<AdaptiveForm<UserConfig, string>> userConfigForm, bool hasGeneralConfigChanges, bool hasUserConfigChanges)
        {
            // The button is disabled only when neither form has changes.
            var isDisabled = !hasGeneralConfigChanges && !hasUserConfigChanges;
            var text = i18n.tran("Common.BtnSave", Array.Empty<object>());
            NodeRenderFragment f = (comp, builder, index) =>
            {
                builder.OpenComponent<MudButton>(index);
                // The click handler uses the flags captured when the button was built. It reads
                // each form's value at click time and sends an update only for a form that
                // changed.
                builder.AddAttribute(index + 1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, (MouseEventArgs _) =>
                {
                    if (hasGeneralConfigChanges)
                    {
                        Hooks.UpdateGeneralConfig(hook, generalConfigForm.Value.GetValue());
                    }
                    if (hasUserConfigChanges)
                    {
                        Hooks.UpdateUserConfig(hook, userConfigForm.Value.GetValue());
                    }
                }));
                builder.AddAttribute(index + 2, "Variant", Variant.Filled);
                builder.AddAttribute(index + 3, "Color", Color.Primary);
                builder.AddAttribute(index + 4, "Disabled", isDisabled);
                builder.AddAttribute(index + 5, "ChildContent", new RenderFragment(tb => tb.AddContent(0, text)));
                builder.CloseComponent();
                // The button uses index through index+5: the component plus five attributes.
                return index + 6;
            };
            return AValModule.constant<NodeRenderFragment>(f);
        }

        /// <summary>
        /// Attribute fragment that adds Severity.Error at the given index and returns index+1. It
        /// can fill the Attrs slot of the alert renderers below.
        /// </summary>
        internal static class ErrorSeverityAttribute
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Severity", Severity.Error);
                return index + 1;
            }
        }

        /// <summary>
        /// Behaves the same way: it adds Severity.Error at index and returns index+1.
        /// </summary>
        internal static class ErrorSeverityAttributeValue
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Severity", Severity.Error);
                return index + 1;
            }
        }

        /// <summary>
        /// Holds a string and writes it as a text node at the given sequence number, returning the
        /// next one.
        /// </summary>
        internal sealed class ContentText
        {
            public string Text;

            public ContentText(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes its stored string as a text node at index and returns index+1.
        /// </summary>
        internal sealed class ContentTextRenderer
        {
            public string Text;

            public ContentTextRenderer(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to the RenderTreeBuilder-only shape of a Blazor
        /// RenderFragment by storing the component. The content always starts at sequence 0 of the
        /// child builder.
        /// </summary>
        internal sealed class ComponentBodyRenderer
        {
            public NodeRenderFragment Content;
            public IComponent Comp;

            public ComponentBodyRenderer(NodeRenderFragment content, IComponent comp)
            {
                Content = content;
                Comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                Content(Comp, tb, 0);
            }
        }

        /// <summary>
        /// Binds a content fragment to a component in the same way, so it can be used as a
        /// ChildContent RenderFragment starting at sequence 0.
        /// </summary>
        internal sealed class ComponentBodyFragment
        {
            public NodeRenderFragment Content;
            public IComponent Comp;

            public ComponentBodyFragment(NodeRenderFragment content, IComponent comp)
            {
                Content = content;
                Comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                Content(Comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudAlert. Attrs fills numbers from index+1, and ChildContent takes whatever
        /// number Attrs returns. For index 5 with ErrorSeverityAttribute: the alert is at 5,
        /// Severity at 6, ChildContent at 7, and 8 is returned.
        /// </summary>
        internal sealed class AlertRenderer
        {
            public AttrRenderFragment Attrs;
            public NodeRenderFragment Content;

            public AlertRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                Attrs = attrs;
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudAlert>(index);
                var next = Attrs(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentBodyRenderer(Content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Renders a MudAlert in the same order as AlertRenderer: attributes start at index+1, then
        /// ChildContent takes the number returned by Attrs, wrapped through ComponentBodyFragment.
        /// </summary>
        internal sealed class AlertRendererWithHeader
        {
            public AttrRenderFragment Attrs;
            public NodeRenderFragment Content;

            public AlertRendererWithHeader(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                Attrs = attrs;
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudAlert>(index);
                var next = Attrs(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentBodyFragment(Content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
    }
}
