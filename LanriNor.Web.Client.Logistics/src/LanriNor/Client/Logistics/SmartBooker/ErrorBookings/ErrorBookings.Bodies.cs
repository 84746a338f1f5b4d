using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor.DslCE;
using LanriNor.Client.Share;
using LanriNor.Client.Components;
using I18n = Fun.Blazor.I18n;

namespace LanriNor.Client.Logistics.SmartBooker.ErrorBookings
{
  // The error bookings view's lost bodies: the notice while sites lack their cost centres, the
  // "analysis not completed" notice with its analyse-all / cancel button, and the table of the
  // failed transactions with its pagination.
  public static partial class ErrorBookings
  {
    internal sealed partial class HookLoadingMapper
    {
      /// <summary>Nothing while every site has its cost centres, else an error notice.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasSites)
      {
        if (hasSites)
          return AValModule.constant(new NodeRenderFragment(IdentityFragment.Invoke));
        return AValModule.constant(new NodeRenderFragment(new AlertWithChildFragment(new AttrRenderFragment(SeverityAttrFragment.Invoke),
          new NodeRenderFragment(new TextContentFragment(i18n.tran("Widgets.Logistics.GeneralConfig.NotAllSitesAreConfiguredWithMustCostCenter", Array.Empty<object>())).Invoke)).Invoke));
      }
    }

    internal sealed partial class HookCompletedMapper
    {
      /// <summary>Nothing once all briefs are loaded, else the notice with its own cancel token.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool completed)
      {
        if (completed)
          return AValModule.constant(new NodeRenderFragment(IdentityNodeFragment.Invoke));
        var tokenCell = new ChangeableValue<FSharpOption<CancellationTokenSource>>(null);
        var setter = new TokenSetter { tokenCell = tokenCell };
        return AValModule.bind(new HookTupleMapper(hook, i18n), AValModule.map(new TokenSetterPair(setter), tokenCell));
      }
    }

    internal sealed partial class HookTupleMapper
    {
      public override IAdaptiveValue<NodeRenderFragment> Invoke(
        Tuple<FSharpOption<CancellationTokenSource>, FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>> state) =>
        AValModule.constant(new NodeRenderFragment(new AlertListRenderer(hook, i18n, state.Item1, state.Item2,
          new AttrRenderFragment(ButtonStyleFragment.Invoke)).Invoke));
    }

    internal sealed partial class CancelHandlerState
    {
      /// <summary>Analyses all bookings, cancellable through the token shown meanwhile.</summary>
      internal async Task Invoke(MouseEventArgs args)
      {
        var tokenSource = new CancellationTokenSource();
        setCancelToken.Invoke(FSharpOption<CancellationTokenSource>.Some(tokenSource));
        try
        {
          await Hooks.AnalyseAll(hook, tokenSource.Token);
        }
        finally
        {
          setCancelToken.Invoke(null);
        }
      }
    }

    internal sealed partial class TokenSetAction
    {
      internal TokenSetAction(ChangeableValue<FSharpOption<CancellationTokenSource>> tokenCell, FSharpOption<CancellationTokenSource> newValue)
      {
        this.tokenCell = tokenCell;
        this.NewValue = newValue;
      }
    }

    internal sealed partial class FilterSetAction
    {
      internal FilterSetAction(ChangeableValue<ErrorBookingFilter> filterCell, ErrorBookingFilter newFilter)
      {
        this.filterCell = filterCell;
        this.NewFilter = newFilter;
      }
    }

    internal sealed partial class MainFlagHolder
    {
      /// <summary>The failed rows of a transaction are set in bold, its other rows plain.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        if (!isMain)
          return index;
        builder.AddAttribute(index, "Style", "font-weight: bold; ");
        return index + 1;
      }
    }

    internal sealed partial class ErrorTableRenderer
    {
      public DraftsBuilder<FSharpOption<Tuple<bool, HistoryWithPart>>> TableBuilder;
    }

    internal sealed partial class TableStateHolder
    {
      /// <summary>A loader while the users load, else the table of the loaded page and the pagination.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        if (isLoading)
          return CenteredLoaderFragment.Invoke(comp, builder, index);
        FSharpList<Tuple<int, string>> bookingTypes = Hooks_AppBasic.SortLabels(i18n);
        NodeRenderFragment table = DslAdaptive.adapt.Run(AValModule.bind(new LoadedItemsMapper(i18n, spliterTd, bookingTypes),
          AValModule.map(new LoadingStateSplitter(FSharpList<TransactHistoryBundle>.Empty), Hooks.CreateErrorBookingsState(hook))));
        NodeRenderFragment pagination = Pagination.Create(AValModule.map(new FilterPaginationMapper(hook), Hooks.CreateFilterState(hook)));
        int next = table.Invoke(comp, builder, index);
        return pagination.Invoke(comp, builder, next);
      }
    }

    internal sealed partial class HookI18nMapper
    {
      /// <summary>
      /// One block of the widget's size (the dashboard card lays its content in a row): the
      /// notices, then the table (rows of one transaction end in an empty separator row) and its
      /// pagination below it.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n.I18n i18n)
      {
        NodeRenderFragment spliterTd = new NodeRenderFragment(SpliterCell);
        NodeRenderFragment table = DslAdaptive.adapt.Run(AValModule.bind(new TableStateMapper(hook, i18n, spliterTd),
          LanriNor.Client.Logistics.SmartBooker.Hooks.AreUsersLoaded(hook)));
        IEnumerable<NodeRenderFragment> nodes = ListModule.OfArray(new[] { errorHooksHead, table });
        return AValModule.constant(LanriNor.Client.Logistics.LoadingFragments.CardBlock(new NodeRenderFragment(new NodeListHolder(nodes).Invoke)));
      }

      private static int SpliterCell(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, "td");
        builder.CloseElement();
        return index + 1;
      }
    }
  }
}
