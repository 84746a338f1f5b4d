/*
 * Helpers behind the revision-control state dialogs: they load a target's state history into a
 * shared changeable LoadingState and render state badges and history tables as
 * NodeRenderFragments. ReloadRcHistories first marks the cell Loading or Reloading. It then
 * queries the API with an OData filter built by RcStateFilterClause and writes the Loaded list
 * back through ApplyHistoryResult and SetHistories, so each write to the cell in this file runs
 * inside a transaction. BuildRcStateView turns the adaptive state list into an (items, isLoading)
 * pair and binds it to a badge followed by a loader. The nested classes are closures handed to
 * Fun.Blazor and FSharp.Data.Adaptive, and the render ones pass Blazor sequence numbers from one
 * fragment to the next.
 */
using static AppHttpClientExtensions;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.DslCE;
using System;
using System.Globalization;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using LanriNor.Client.Components;
using LanriNor.Share;

namespace RenderFragments {
  internal static partial class DialogFragmentFactory {
    /// <summary>
    /// An Ok result yields the ODataResult's Value list; an error yields an empty list rather than
    /// failing, so callers cannot tell an error from a target with no history.
    /// </summary>
    internal static FSharpList<RCHistory> ToHistoryList(FSharpResult<ODataResult<RCHistory>, HttpError> result) {
      if ( !result.IsError ) {
        return result.ResultValue.Value;
      };
      return FSharpList<RCHistory>.Empty;
    }

    /// <summary>
    /// Changeable values are written inside transact so that adaptive dependents such as the dialog
    /// views see the new state once the transaction ends.
    /// </summary>
    internal static void SetHistories(ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, LoadingState<FSharpList<RCHistory>> fn) {
      TransactionModule.transact<Unit>(new SetHistoriesAction(rcHistories, fn));
    }

    /// <summary>
    /// The hook supplies the shared RC state list. It is mapped to a (states, isLoading) pair and
    /// then bound to LoadingRenderBinder, so the badge re-renders whenever the list or its loading
    /// flag changes.
    /// </summary>
    internal static NodeRenderFragment BuildRcStateView(IComponentHook hook, short state, bool noLabel) {
      Fun.Blazor.DslAdaptive.AdaptiviewBuilder adaptive = Fun.Blazor.DslAdaptive.adapt;
      var binder = new LoadingRenderBinder(state, noLabel);
      ChangeableValue<LoadingState<FSharpList<Rcstate>>> rcStates;
      rcStates = Hooks_AppBasic.RCStatesHook(hook, null);
      FSharpList<Rcstate> emptyItems;
      emptyItems = FSharpList<Rcstate>.Empty;
      return adaptive.Run(AValModule.bind<Tuple<FSharpList<Rcstate>, bool>, NodeRenderFragment>(binder, AValModule.map<LoadingState<FSharpList<Rcstate>>, Tuple<FSharpList<Rcstate>, bool>>(new LoadingStateToStates(emptyItems), rcStates)));
    }

    /// <summary>
    /// The table is built by RevisionHistoryTable from the given rows and loading flag; a fresh
    /// MudTableBuilder is made for each call.
    /// </summary>
    internal static NodeRenderFragment RenderHistoryList(I18n i18n, FSharpList<RCHistory> histories, bool isLoading) {
      var comp = new MudTableBuilder<RCHistory>();
      return new NodeRenderFragment(new RevisionHistoryTable(i18n, histories, isLoading, comp).Invoke);
    }

    /// <summary>
    /// The dialog content comes from renderChangeRCStateDialog, and the options let the Escape key
    /// close it.
    /// </summary>
    internal static void OpenRcStateDialog(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IDialogService dialog, I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView, short changeToState, FSharpFunc<Unit, Unit> onClose) {
      LanriNor.Client.Share.Dialogs.ShowFunDialog(dialog, new DialogOptions { CloseOnEscapeKey = true }, renderChangeRCStateDialog(rcStateTarget, rcStateApi, i18n, rcHistories, isCommentRequired, dialogTitle, rcTargetView, changeToState, onClose));
    }

    /// <summary>
    /// Loads the target's state history, newest change first. keepItems shows the rows already
    /// there while loading (Reloading); otherwise the loader shows (Loading). A failed load ends
    /// as an empty history.
    /// </summary>
    internal static async Task<Unit> ReloadRcHistories(RCStateTarget rcStateTarget, RCStateApi rcStateApi, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, bool keepItems) {
      // The rows currently shown, or None while nothing has loaded yet.
      FSharpOption<FSharpList<RCHistory>> old = GetLoadedHistories(rcHistories.Value);
      // Reloading is used only when keepItems is set and rows exist, so a first load with
      // keepItems still shows the plain Loading state.
      SetHistories(rcHistories, keepItems && old != null ? LoadingState<FSharpList<RCHistory>>.NewReloading(old.Value) : LoadingState<FSharpList<RCHistory>>.Loading);
      // The filter restricts rows to the one target, for example a Tool with key 12 gives the
      // clause ToolsNr eq 12.
      var filter = new Fun.OData.Query.DslCE.Internal.FilterCombinator(new RcStateFilterClause(rcStateTarget, new Fun.OData.Query.DslCE.ODataAndFilterBuilder<object>()).Invoke);
      // The query sends the filter and sorts by ChangeDate descending, which puts the newest
      // change at the head of the list.
      var query = new Fun.OData.Query.DslCE.ODataQueryContext<RCHistory>(ListModule.OfArray(new[] {
        Fun.OData.Query.Query.NewFilter(new Fun.OData.Query.DslCE.OdataAndQuery<object>().Run(filter)),
        Fun.OData.Query.Query.NewOrderBy("ChangeDate desc")
      }));
      FSharpResult<ODataResult<RCHistory>, HttpError> result = await rcStateApi.GetRCStatesFor<RCHistory>(rcStateTarget, FSharpOption<Fun.OData.Query.DslCE.ODataQueryContext<RCHistory>>.Some(query), FSharpOption<bool>.Some(true), null);
      // The result is mapped to Loaded and written in a transaction; the returned Unit is null.
      return new ApplyHistoryResult(rcHistories, HistoryResultToLoaded.Instance).Invoke(result);
    }

    internal static NodeRenderFragment RenderRcTargetDialog(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IComponentHook hook, IDialogService dialog, I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, bool canEdit, IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView, FSharpFunc<Unit, Unit> close) {
      return new NodeRenderFragment(new RevisionDialogRenderer(rcStateTarget, rcStateApi, hook, dialog, i18n, rcHistories, canEdit, isCommentRequired, dialogTitle, rcTargetView, close).Invoke);
    }

    /// <summary>
    /// Only Reloading and Loaded carry rows. Every other state, including Loading, returns null,
    /// which is the F# None option.
    /// </summary>
    internal static FSharpOption<FSharpList<RCHistory>> GetLoadedHistories(LoadingState<FSharpList<RCHistory>> x) {
      if ( x is LoadingState<FSharpList<RCHistory>>.Reloading reloading ) {
        return FSharpOption<FSharpList<RCHistory>>.Some(reloading.Item);
      };
      if ( x is LoadingState<FSharpList<RCHistory>>.Loaded loaded ) {
        return FSharpOption<FSharpList<RCHistory>>.Some(loaded.Item);
      };
      return null;
    }

    /// <summary>
    /// The callback runs only when there is a loaded and non-empty list, and it gets the head's
    /// ChangeToState. With lists from ReloadRcHistories that head is the newest change. For a None
    /// or an empty list nothing happens.
    /// </summary>
    internal static void NotifyChangeToState(FSharpFunc<short, Unit> onStateChanged, FSharpOption<FSharpList<RCHistory>> histories) {
      if (!( histories is null )) {
        // An empty F# list has a null TailOrNull, so this check means the list has at least one
        // element before HeadOrDefault is read.
        if (!( histories.Value.TailOrNull is null )) {
          RCHistory x;
          x = histories.Value.HeadOrDefault;
          onStateChanged.Invoke(x.ChangeToState);
          return;
        };
      };
    }

    /// <summary>
    /// Turns the loading state of the comment-required setting into a bool. Only Loaded with Some
    /// true yields true; Loaded None and any state that is not loaded yet yield false.
    /// </summary>
    internal sealed class CommentMandatoryMapper : FSharpFunc<LoadingState<FSharpOption<bool>>, bool> {
      internal CommentMandatoryMapper() {
      }

      public override bool Invoke(LoadingState<FSharpOption<bool>> state) {
        if ( state is LoadingState<FSharpOption<bool>>.Loaded f_Loaded ) {
          FSharpOption<bool> v;
          v = f_Loaded.Item;
          if ( v is null ) {
            return false;
          };
          return v.Value;
        };
        return false;
      }

      /// <summary>
      /// The mapper holds no state, so one shared instance serves every caller.
      /// </summary>
      internal static readonly CommentMandatoryMapper Instance = new CommentMandatoryMapper();
    }

    internal sealed class RcStateFilterClause {
      public RCStateTarget rcStateTarget;
      public Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> FilterBuilder;

      public RcStateFilterClause(RCStateTarget rcStateTarget, Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> filterBuilder) {
        this.rcStateTarget = rcStateTarget;
        FilterBuilder = filterBuilder;
      }

      /// <summary>
      /// Each known target case becomes one equality clause on its key column, appended as the
      /// builder's Operator followed by the parenthesised clause. Any other case appends nothing
      /// further and is handed to the empty filter combinator.
      /// </summary>
      internal StringBuilder Invoke(StringBuilder sb) {
        var clause = rcStateTarget switch {
          RCStateTarget.Part part => $"PartID eq {part.Item}",
          RCStateTarget.Tool tool => $"ToolsNr eq {tool.Item}",
          RCStateTarget.ToolList toolList => $"ToolListsNr eq {toolList.Item}",
          RCStateTarget.NCFolder ncFolder => $"NcfoldersNr eq {ncFolder.Item}",
          RCStateTarget.NCFile ncFile => $"NcobjectsFilesNr eq {ncFile.Item}",
          _ => string.Empty
        };
        if (!string.IsNullOrEmpty(clause)) {
          return sb.Append(FilterBuilder.Operator).Append("(").Append(clause).Append(")");
        }
        return Fun.OData.Query.DslCE.Internal.emptyFilterCombinator.Invoke(sb);
      }
    }

    /// <summary>
    /// Every result, including an error, becomes Loaded, so a failed load does not leave the cell
    /// in Loading or Reloading.
    /// </summary>
    internal sealed class HistoryResultToLoaded : FSharpFunc<FSharpResult<ODataResult<RCHistory>, HttpError>, LoadingState<FSharpList<RCHistory>>> {
      internal HistoryResultToLoaded() {
      }

      public override LoadingState<FSharpList<RCHistory>> Invoke(FSharpResult<ODataResult<RCHistory>, HttpError> x) {
        return LoadingState<FSharpList<RCHistory>>.NewLoaded(ToHistoryList(x));
      }

      internal static readonly HistoryResultToLoaded Instance = new HistoryResultToLoaded();
    }

    internal sealed class SetHistoriesAction : FSharpFunc<Unit, Unit> {
      public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
      public LoadingState<FSharpList<RCHistory>> NewState;

      internal SetHistoriesAction(ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, LoadingState<FSharpList<RCHistory>> newState) {
        this.rcHistories = rcHistories;
        NewState = newState;
      }

      /// <summary>
      /// Runs inside the transaction started by SetHistories; F# unit is represented as null.
      /// </summary>
      public override Unit Invoke(Unit unitVar0) {
        rcHistories.Value = NewState;
        return null;
      }
    }

    /// <summary>
    /// Chains the result mapping and the transactional write, so ReloadRcHistories can apply the
    /// awaited result in one call.
    /// </summary>
    internal sealed class ApplyHistoryResult : FSharpFunc<FSharpResult<ODataResult<RCHistory>, HttpError>, Unit> {
      public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
      public FSharpFunc<FSharpResult<ODataResult<RCHistory>, HttpError>, LoadingState<FSharpList<RCHistory>>> mapResult;

      internal ApplyHistoryResult(ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, FSharpFunc<FSharpResult<ODataResult<RCHistory>, HttpError>, LoadingState<FSharpList<RCHistory>>> mapResult) {
        this.rcHistories = rcHistories;
        this.mapResult = mapResult;
      }

      public override Unit Invoke(FSharpResult<ODataResult<RCHistory>, HttpError> x) {
        SetHistories(rcHistories, mapResult.Invoke(x));
        return null;
      }
    }

    internal sealed class LoadingIndicatorRenderer {
      public bool isLoadingItems;

      public LoadingIndicatorRenderer(bool isLoadingItems) {
        this.isLoadingItems = isLoadingItems;
      }

      /// <summary>
      /// The region takes one sequence number in the parent whatever it contains, and the loader
      /// inside it numbers from 0. The returned value is therefore always sequence + 1, whether or
      /// not the loader is drawn.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence) {
        builder.OpenRegion(sequence);
        if (isLoadingItems) {
          LanriNor.Client.Share.Loader.circularLoader.Invoke(comp, builder, 0);
        }
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    internal sealed class FlexGapStyle {
      public string value;

      public FlexGapStyle(string value) {
        this.value = value;
      }

      internal StringBuilder Invoke(StringBuilder sb) {
        // With value "4px" this writes display: flex; align-items: center; gap: 4px; followed by a
        // trailing space.
        return sb.Append("display").Append(": ").Append("flex").Append("; ")
          .Append("align-items").Append(": ").Append("center").Append("; ")
          .Append("gap").Append(": ").Append(value).Append("; ");
      }
    }

    internal sealed class RcStateIdMatcher : FSharpFunc<Rcstate, bool> {
      public short state;

      internal RcStateIdMatcher(short state) {
        this.state = state;
      }

      /// <summary>
      /// A state matches by Id equality with the badge's state number.
      /// </summary>
      public override bool Invoke(Rcstate x) {
        return x.Id == state;
      }
    }

    internal sealed class RcStateBadgeRenderer {
      public short state;
      public bool noLabel;
      public FSharpList<Rcstate> items;

      public RcStateBadgeRenderer(short state, bool noLabel, FSharpList<Rcstate> items) {
        this.state = state;
        this.noLabel = noLabel;
        this.items = items;
      }

      /// <summary>
      /// The outer div takes index and the style attribute index + 1. The identifier starts at
      /// index + 2 and reports its own next number, and the label div and its text use the two
      /// numbers after that. For example, if the identifier returns 3, the label uses 3 and 4 and
      /// the method returns 5.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
        var styleSeq = index + 1;
        // The builder comes from a shared pool and is returned in the finally block, so it must
        // not be used after the attribute string has been produced.
        var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          var gap = string.Concat(4.ToString(null, CultureInfo.InvariantCulture), "px");
          var comb = new Fun.Css.Internal.CombineKeyValue(new FlexGapStyle(gap).Invoke);
          // The resulting style is the flex and gap rule with a 4px gap, followed by
          // text-transform: uppercase;.
          builder.AddAttribute(styleSeq, "style", comb.Invoke(sb).Append("text-transform").Append(": ").Append("uppercase").Append("; ").ToString());
        } finally {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        var identifierSeq = styleSeq + 1;
        var seq1 = RCStateViewUtils.Identifier(state).Invoke(comp, builder, identifierSeq);
        int seq;
        if (!( noLabel )) {
          builder.OpenElement(seq1, ((IElementBuilder)DslElements_generated.div).Name);
          var labelSeq = seq1 + 1;
          var found = SeqModule.TryFind<Rcstate>(new RcStateIdMatcher(state), items);
          // When the state number is not in the loaded list, for example before the list arrives,
          // the label shows a dash.
          var name = found is null ? "-" : found.Value.Name;
          builder.AddContent(labelSeq, name);
          builder.CloseElement();
          seq = labelSeq + 1;
        } else {
          // Without a label, no numbers are used after the identifier's, so its returned value
          // becomes the result.
          seq = seq1;
        };
        builder.CloseElement();
        return seq;
      }
    }

    internal sealed class SequentialRenderFragment {
      public NodeRenderFragment render1;
      public NodeRenderFragment render2;

      public SequentialRenderFragment(NodeRenderFragment render1, NodeRenderFragment render2) {
        this.render1 = render1;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        // The sequence number returned by render1 becomes the start for render2, so the two
        // fragments never reuse a number.
        return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
      }
    }

    internal sealed class ComposeRenderFragment : FSharpFunc<NodeRenderFragment, NodeRenderFragment> {
      public NodeRenderFragment render1;

      internal ComposeRenderFragment(NodeRenderFragment render1) {
        this.render1 = render1;
      }

      /// <summary>
      /// Given the second fragment, this returns one that renders render1 first and then render2.
      /// </summary>
      public override NodeRenderFragment Invoke(NodeRenderFragment render2) {
        return new NodeRenderFragment(new SequentialRenderFragment(render1, render2).Invoke);
      }
    }

    internal sealed class MapRenderFragmentAdaptive : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>> {
      public IAdaptiveValue<NodeRenderFragment> Source;

      internal MapRenderFragmentAdaptive(IAdaptiveValue<NodeRenderFragment> source) {
        Source = source;
      }

      /// <summary>
      /// Each value of Source is prefixed with render1, and the mapped value updates whenever
      /// Source changes.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1) {
        return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new ComposeRenderFragment(render1), Source);
      }
    }

    internal sealed partial class LoadingRenderBinder : FSharpFunc<Tuple<FSharpList<Rcstate>, bool>, IAdaptiveValue<NodeRenderFragment>> {
      public short state;
      public bool noLabel;

      internal LoadingRenderBinder(short state, bool noLabel) {
        this.state = state;
        this.noLabel = noLabel;
      }

      /// <summary>The state's badge, with a small loader beside it while the states load.</summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<Rcstate>, bool> x) {
        // Item1 is the loaded state list, which is empty while nothing has arrived, and Item2 is
        // the loading flag.
        NodeRenderFragment badge = new NodeRenderFragment(new RcStateBadgeRenderer(state, noLabel, x.Item1).Invoke);
        NodeRenderFragment loader = new NodeRenderFragment(new LoadingIndicatorRenderer(x.Item2).Invoke);
        // A constant is enough here because the surrounding bind calls this again whenever the
        // pair changes.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SequentialRenderFragment(badge, loader).Invoke));
      }
    }
  }
}
