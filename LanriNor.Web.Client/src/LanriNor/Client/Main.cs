using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.Account;

namespace LanriNor.Client
{
  /// <summary>
  /// The client's main page (missing from the first commit, where only the slots of g.n.Client.Main
  /// name it: the content, the layout with the hook, share store and user component, the footer):
  /// the login view until a user is signed in, then the menu beside the routed page and the user's
  /// button in the bar.
  /// </summary>
  public static partial class Main
  {
    /// <summary>A page at a path of the client (with or without a query string).</summary>
    internal sealed class PageRoute : FSharpFunc<string, FSharpOption<NodeRenderFragment>>
    {
      public string path;
      public FSharpFunc<Unit, NodeRenderFragment> page;

      internal PageRoute(string path, FSharpFunc<Unit, NodeRenderFragment> page)
      {
        this.path = path;
        this.page = page;
      }

      public override FSharpOption<NodeRenderFragment> Invoke(string url)
      {
        var main = Fun.Blazor.Router.GiraffeDsl.Internal.getUrlMainPath(url).TrimEnd('/');
        return string.Equals(main, path, StringComparison.OrdinalIgnoreCase) ? FSharpOption<NodeRenderFragment>.Some(page.Invoke(null)) : null;
      }
    }

    /// <summary>A page at a path ending in a number (the dashboard's id).</summary>
    internal sealed class IdPageRoute : FSharpFunc<string, FSharpOption<NodeRenderFragment>>
    {
      public string prefix;
      public FSharpFunc<int, NodeRenderFragment> page;

      internal IdPageRoute(string prefix, FSharpFunc<int, NodeRenderFragment> page)
      {
        this.prefix = prefix;
        this.page = page;
      }

      public override FSharpOption<NodeRenderFragment> Invoke(string url)
      {
        var id = Fun.Blazor.Router.Giraffe.FormatExpressions.tryMatchInput<int>(prefix + "/%i",
          new Fun.Blazor.Router.Giraffe.FormatExpressions.MatchOptions(true, Fun.Blazor.Router.Giraffe.FormatExpressions.MatchMode.Exact),
          Fun.Blazor.Router.GiraffeDsl.Internal.getUrlMainPath(url).TrimEnd('/'));
        return id == null ? null : FSharpOption<NodeRenderFragment>.Some(page.Invoke(id.Value));
      }
    }

    static FSharpFunc<string, FSharpOption<NodeRenderFragment>> route(string path, Func<NodeRenderFragment> page) =>
      new PageRoute(path, FuncConvert.FromFunc<Unit, NodeRenderFragment>(_ => page()));

    /// <summary>The pages the menu and the dashboards link to.</summary>
    internal static readonly List<FSharpFunc<string, FSharpOption<NodeRenderFragment>>> routes =
      new List<FSharpFunc<string, FSharpOption<NodeRenderFragment>>>
      {
        route("/permission", () => AccountForms.TabFragments.manager),
        route("/dashboard-category", () => Dashboard.DashboardCategoryTree.categoriesPage),
        new IdPageRoute("/dashboard", FuncConvert.FromFunc<int, NodeRenderFragment>(Dashboard.Dashboard.dashboard)),
        route("/wt-dashboards", () => Components.WTDashboard.WTDashboardManager.Instance(FSharpOption<bool>.Some(true), null, null)),
      };

    /// <summary>The page for a path no route answers (the start page): the program's name.</summary>
    static NodeRenderFragment notFound => (comp, builder, index) =>
    {
      builder.OpenComponent<MudAlert>(index);
      builder.AddAttribute(index + 1, "Severity", Severity.Info);
      builder.AddAttribute(index + 2, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, "LanriNor WebApp")));
      builder.CloseComponent();
      return index + 3;
    };

    static void set<T>(ChangeableValue<T> cval, T value) =>
      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { cval.Value = value; return null; }));

    /// <summary>
    /// The user's background checks (the tool request notifications the settings switch on), run
    /// one after another from a queue until the page goes.
    /// </summary>
    static void startBackgroundChecks(IComponentHook hook)
    {
      var queue = System.Threading.Channels.Channel.CreateUnbounded<FSharpFunc<Unit, System.Threading.Tasks.Task<Unit>>>();
      _ = System.Threading.Tasks.Task.Run(async () =>
      {
        await foreach (var job in queue.Reader.ReadAllAsync())
          await job.Invoke(null);
      });
      hook.AddDisposes(new IDisposable[]
      {
        GeneralConfig.Hooks.UseToolRequestChecks(hook, new AccountForms.SettingsFragments.QueueHandler(queue)),
        new QueueCloser(queue),
      });
    }

    sealed class QueueCloser : IDisposable
    {
      readonly System.Threading.Channels.Channel<FSharpFunc<Unit, System.Threading.Tasks.Task<Unit>>> queue;
      internal QueueCloser(System.Threading.Channels.Channel<FSharpFunc<Unit, System.Threading.Tasks.Task<Unit>>> queue) => this.queue = queue;
      public void Dispose() => queue.Writer.TryComplete();
    }

    /// <summary>The menu in a drawer, the bar with the drawer's button, the site selector (over the user's sites) and the user's button, the routed page.</summary>
    static NodeRenderFragment layout(IComponentHook hook, IShareStore store, IUserComponent user)
    {
      startBackgroundChecks(hook);
      Components.Site.SiteSelector.UserSitesHook(hook);
      var drawerOpen = new ChangeableValue<bool>(true);
      return DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<bool, NodeRenderFragment>(open => (comp, builder, index) =>
      {
        builder.OpenComponent<MudLayout>(index);
        builder.AddAttribute(index + 1, "ChildContent", (RenderFragment)(tb =>
        {
          tb.OpenComponent<MudAppBar>(0);
          tb.AddAttribute(1, "Elevation", 1);
          tb.AddAttribute(2, "Dense", true);
          tb.AddAttribute(3, "ChildContent", (RenderFragment)(bar =>
          {
            bar.OpenComponent<MudIconButton>(0);
            bar.AddAttribute(1, "Icon", Icons.Material.Filled.Menu);
            bar.AddAttribute(2, "Color", Color.Inherit);
            bar.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, () => set(drawerOpen, !drawerOpen.Value)));
            bar.CloseComponent();
            bar.OpenComponent<MudSpacer>(4);
            bar.CloseComponent();
            int next = Components.Site.SiteSelector.siteSelector.Invoke(comp, bar, 5);
            user.UserConfigBtn(null, FSharpOption<Color>.Some(Color.Inherit), null, null).Invoke(comp, bar, next);
          }));
          tb.CloseComponent();
          tb.OpenComponent<MudDrawer>(4);
          tb.AddAttribute(5, "Open", open);
          tb.AddAttribute(6, "Elevation", 1);
          tb.AddAttribute(7, "ClipMode", DrawerClipMode.Always);
          tb.AddAttribute(8, "ChildContent", (RenderFragment)(tb2 => Navmenu.navmenus.Invoke(comp, tb2, 0)));
          tb.CloseComponent();
          tb.OpenComponent<MudMainContent>(9);
          tb.AddAttribute(10, "ChildContent", (RenderFragment)(tb2 => html.route(routes, notFound).Invoke(comp, tb2, 0)));
          tb.CloseComponent();
        }));
        builder.CloseComponent();
        return index + 2;
      }), drawerOpen));
    }

    /// <summary>The login view until the share store holds the signed-in user, then the layout.</summary>
    public static NodeRenderFragment mainPage =>
      html.inject(FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore, IUserComponent>, NodeRenderFragment>(x =>
      {
        var (hook, store, user) = (x.Item1, x.Item2, x.Item3);
        var currentUser = ((IStoreManager)store).CreateCVal<LoadingState<AccountResp>>("CurrentUser", LoadingState<AccountResp>.Loading);
        return DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<LoadingState<AccountResp>, NodeRenderFragment>(state =>
          state.IsLoaded || state.IsReloading ? layout(hook, store, user) : AccountForms.LoginViewFragments.loginView), currentUser));
      }));
  }
}
