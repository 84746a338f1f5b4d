/*
 * Keeps the scanner's flow state in a shared store that is looked up per hook by string keys such
 * as "smart-booker-Steps", and reacts to changes in that state. ResetScanner runs one transaction
 * that puts Steps back to a fresh start for the current user and empties the article, log and
 * selection stores. BindSteps subscribes two callbacks to the shared Steps value. One picks the
 * loaded transaction detail whose from and to accounts match the two ready cost centers. The other
 * reopens the to-cost-center step when the from cost center changes and the current to value is
 * not among the allowed cost centers. The small FSharpFunc classes carry captured values into
 * these callbacks and transactions, and the subscriptions are handed to the hook for disposal.
 */
namespace LanriNor.Client.Logistics.SmartBooker.SimpleScanner
{
  using FSharp.Data.Adaptive;
  using Fun.Blazor;
  using Fun.Result;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using System;
  using System.Diagnostics;
  using LanriNor.Client.Logistics.SmartBooker;

  [global::Microsoft.FSharp.Core.AutoOpen]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class Hooks
  {
    /// <summary>
    /// Gets the bool under key "simple-scanner-IsCheckingArticles" with false as the initial value.
    /// ResetStateAction writes false to the same key.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
    public static ChangeableValue<bool> CheckingArticlesValue(IComponentHook hook)
    {
      return ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(string.Concat("simple-scanner-", "IsCheckingArticles"), false);
    }
    /// <summary>
    /// DateTime.Now is computed on every call and passed as the initial value for key
    /// "simple-scanner-LastQRCodeHandled".
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
    public static ChangeableValue<global::System.DateTime> LastQRCodeHandledValue(IComponentHook hook)
    {
      return ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::System.DateTime>(string.Concat("simple-scanner-", "LastQRCodeHandled"), global::System.DateTime.Now);
    }
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
    public static void ResetScanner(IComponentHook hook)
    {
      // The store is looked up here and captured by the action because the action reads the
      // current user from it.
      IShareStore store = global::LanriNor.Client.Share.Hooks.GetShareStore(hook);
      // All resets run inside one transact call, so adaptive dependents see a single change rather
      // than each store write separately.
      TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.ResetStateAction(hook, store));
    }
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
    public static void BindSteps(IComponentHook hook)
    {
      IComponentHook componentHook =
        hook;
      // First subscription: StepsChangedHandler receives each new Steps value published under
      // "smart-booker-Steps".
      global::System.IDisposable stepsSubscription =
        global::FSharp.Data.Adaptive.EvaluationCallbackExtensions.AddCallback<global::LanriNor.Client.Logistics.SmartBooker.Steps>(
            ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::LanriNor.Client.Logistics.SmartBooker.Steps>(string.Concat("smart-booker-", "Steps"), global::LanriNor.Client.Logistics.SmartBooker.Steps.@DefaultValue),
            new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.StepsChangedHandler(hook)
            );
      // The same key is read a second time to get the Steps value that the from-cost-center
      // projection below is built on.
      ChangeableValue<Steps>
        steps =
        ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::LanriNor.Client.Logistics.SmartBooker.Steps>(string.Concat("smart-booker-", "Steps"), global::LanriNor.Client.Logistics.SmartBooker.Steps.@DefaultValue);
      // Both subscriptions are registered with the hook, so they are disposed together with it.
      // The second watches only the projected from cost center (via FirstCostCenterSelector), not
      // the whole Steps value.
      componentHook.AddDisposes(
          FSharpList<global::System.IDisposable>.Cons(
              stepsSubscription,
              FSharpList<global::System.IDisposable>.Cons(
                  global::FSharp.Data.Adaptive.EvaluationCallbackExtensions.AddCallback<FSharpOption<global::LanriNor.Share.Logistics.CostCenter>>(
                      global::FSharp.Data.Adaptive.AValModule.map<global::LanriNor.Client.Logistics.SmartBooker.Steps, FSharpOption<global::LanriNor.Share.Logistics.CostCenter>>(
                          FirstCostCenterSelector.@Instance,
                          steps
                          ),
                      new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.CostCenterSelectedHandler(hook)
                      ),
                  FSharpList<global::System.IDisposable>.Empty
                  )
              )
          );
    }
    /// <summary>
    /// Invoke builds a new Steps value. The user step is Ready with the current user's name as both
    /// values. Both cost-center steps and the reason step are Editing with empty text. The command
    /// step is Disabled. Each non-disabled step gets a fresh number from Random.Shared. The action
    /// then resets the checking flag and the article and log stores.
    /// </summary>
    [Serializable]
    internal sealed class ResetStateAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Used for every store lookup inside Invoke.
      /// </summary>
      public IComponentHook hook;
      /// <summary>
      /// Used only to read the current user's name for the user step.
      /// </summary>
      public IShareStore store;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ResetStateAction(IComponentHook hook, IShareStore store)
      {
        this.hook = hook;
        this.store = store;
      }
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::LanriNor.Client.Logistics.SmartBooker.Steps>(string.Concat("smart-booker-", "Steps"), global::LanriNor.Client.Logistics.SmartBooker.Steps.@DefaultValue).Value =
          new global::LanriNor.Client.Logistics.SmartBooker.Steps(
              global::LanriNor.Client.Share.Step<string, string>.NewReady(global::LanriNor.Client.Components.Stores.GetCurrentUser(store).Name, global::LanriNor.Client.Components.Stores.GetCurrentUser(store).Name, global::System.Random.Shared.Next()),
              global::LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter>.NewEditing("", global::System.Random.Shared.Next()), global::LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter>.NewEditing("", global::System.Random.Shared.Next()),
              global::LanriNor.Client.Share.Step<string, string>.NewEditing("", global::System.Random.Shared.Next()),
              global::LanriNor.Client.Share.Step<string, string>.NewDisabled("")
              );
        ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(string.Concat("simple-scanner-", "IsCheckingArticles"), false).Value =
          false;
        // The transaction log, article, assembly-article, tool-list and excluded-item lists are
        // all set to empty lists, not removed.
        Stores.TransactLogsStore(hook).Value = FSharpList<global::LanriNor.Share.LogisticsTransaction.TransactLog>.@Empty;
        ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpList<global::LanriNor.Client.Logistics.SmartBooker.Article>>(string.Concat("smart-booker-", "Articles"), FSharpList<global::LanriNor.Client.Logistics.SmartBooker.Article>.@Empty).Value =
          FSharpList<global::LanriNor.Client.Logistics.SmartBooker.Article>.@Empty;
        Stores.AssemblyArticlesStore(hook).Value = FSharpList<AssemblyArticle>.@Empty;
        Stores.ToolListArticlesStore(hook).Value = FSharpList<global::LanriNor.Client.Logistics.SmartBooker.ToolListArticle>.@Empty;
        Stores.ExcludedBookingItemsStore(hook).Value = FSharpList<int>.@Empty;
        Stores.SelectedArticleStore(hook).Value = null;
        // SelectedTransactionStore holds an F# option, so null here is None.
        Stores.
            SelectedTransactionStore(hook)
            .Value = null;
        // Returning null is how these FSharpFunc classes return the F# unit value.
        return null;
      }
    }
    /// <summary>
    /// Matches a detail only when both account numbers line up in direction. With from Nr 10 and to
    /// Nr 20, a detail 10→20 matches; 20→10 and 10→30 do not.
    /// </summary>
    [Serializable]
    internal sealed class TransferMatchPredicate : FSharpFunc<RoleActionAccountDetail, bool>
    {
      public global::LanriNor.Share.Logistics.CostCenter toCostCenter;
      public global::LanriNor.Share.Logistics.CostCenter fromCostCenter;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TransferMatchPredicate(global::LanriNor.Share.Logistics.CostCenter toCostCenter, global::LanriNor.Share.Logistics.CostCenter fromCostCenter)
      {
        this.toCostCenter = toCostCenter;
        this.fromCostCenter = fromCostCenter;
      }
      public override bool Invoke(RoleActionAccountDetail t)
      {
        if (t.accountFrom.Nr == fromCostCenter.Nr)
          return t.accountTo.Nr == toCostCenter.Nr;

        return false;
      }
    }
    /// <summary>
    /// Maps a loading state to its list for tag 2 (Loaded) and tag 3 (Reloading), so data already
    /// loaded stays usable during a reload. Every other tag yields null, which is None.
    /// </summary>
    [Serializable]
    internal sealed class LoadedItemsSelector : FSharpFunc<LoadingState<FSharpList<RoleActionAccountDetail>>, FSharpOption<FSharpList<RoleActionAccountDetail>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal LoadedItemsSelector()
      {
      }
      public override FSharpOption<FSharpList<RoleActionAccountDetail>> Invoke(LoadingState<FSharpList<RoleActionAccountDetail>> x)
      {
        switch (x.Tag)
        {
          case 2:
            {
              FSharpList<RoleActionAccountDetail> details = ((LoadingState<FSharpList<RoleActionAccountDetail>>.Loaded)x).Item;
              return FSharpOption<FSharpList<RoleActionAccountDetail>>.Some(details);
            }
          case 3:
            {
              FSharpList<RoleActionAccountDetail> details = ((LoadingState<FSharpList<RoleActionAccountDetail>>.Reloading)x).Item;
              return FSharpOption<FSharpList<RoleActionAccountDetail>>.Some(details);
            }
        }
        return null;
      }
      /// <summary>
      /// The selector holds no state, so one shared instance is used.
      /// </summary>
      internal static readonly global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.LoadedItemsSelector Instance = new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.LoadedItemsSelector();
    }
    /// <summary>
    /// Writes the captured option into the captured changeable value. It is meant to run inside
    /// transact.
    /// </summary>
    [Serializable]
    internal sealed class AssignOptionAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<RoleActionAccountDetail> arg;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<FSharpOption<RoleActionAccountDetail>> objectArg;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AssignOptionAction(FSharpOption<RoleActionAccountDetail> arg, ChangeableValue<FSharpOption<RoleActionAccountDetail>> objectArg)
      {
        this.arg = arg;
        this.objectArg = objectArg;
      }
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        objectArg.Value = arg;
        return null;
      }
    }
    /// <summary>
    /// Acts only when both the from and the to cost-center steps are Ready. If either is not, it
    /// returns without touching SelectedTransactionStore, so an earlier selection stays in place.
    /// </summary>
    [Serializable]
    internal sealed class StepsChangedHandler : FSharpFunc<Steps, Microsoft.FSharp.Core.Unit>
    {
      public IComponentHook hook;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StepsChangedHandler(IComponentHook hook)
      {
        this.hook = hook;
      }
      public override Microsoft.FSharp.Core.Unit Invoke(Steps steps)
      {
        global::LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter> fromStep = steps.@fromCostCenter;
        global::LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter> toStep = steps.@toCostCenter;
        if (fromStep.IsReady)
          if (toStep.IsReady)
          {
            global::LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter>.Ready fromReady = (global::LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter>.Ready)fromStep;
            global::LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter>.Ready toReady = (global::LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter>.Ready)toStep;
            global::LanriNor.Share.Logistics.CostCenter toCostCenter = toReady.Item2;
            global::LanriNor.Share.Logistics.CostCenter fromCostCenter = fromReady.Item2;
            global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.TransferMatchPredicate predicate = new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.TransferMatchPredicate(toCostCenter, fromCostCenter);
            FSharpOption<RoleActionAccountDetail> selected;
            // GetValue with AdaptiveToken.Top reads the current transactions once without
            // registering a dependency. Transactions that finish loading later do not re-run this
            // handler by themselves.
            FSharpOption<FSharpList<RoleActionAccountDetail>> loadedDetails =
              AValModule.map<LoadingState<FSharpList<RoleActionAccountDetail>>, FSharpOption<FSharpList<RoleActionAccountDetail>>>(
                  LoadedItemsSelector.Instance,
                  global::LanriNor.Client.Logistics.SmartBooker.Hooks.LoadTransactions(hook, null)
                  ).@GetValue(AdaptiveToken.@Top);
            FSharpList<RoleActionAccountDetail>
              details = loadedDetails != null ? loadedDetails.Value : FSharpList<RoleActionAccountDetail>.Empty;
            // TryFind returns the first matching detail in list order. The result, Some or None,
            // is always written back to the store.
            selected = ListModule.TryFind<RoleActionAccountDetail>(predicate, details);
            return TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.AssignOptionAction(selected, Stores.SelectedTransactionStore(hook)));
          }
        return null;
      }
    }
    /// <summary>
    /// Projects Steps to the Value2 of its from-cost-center step, an optional cost center.
    /// BindSteps watches this projection.
    /// </summary>
    [Serializable]
    internal sealed class FirstCostCenterSelector : FSharpFunc<Steps, FSharpOption<global::LanriNor.Share.Logistics.CostCenter>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FirstCostCenterSelector()
      {
      }
      public override FSharpOption<global::LanriNor.Share.Logistics.CostCenter> Invoke(Steps x)
      {
        return x.@fromCostCenter.Value2;
      }
      internal static readonly global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.FirstCostCenterSelector Instance = new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.FirstCostCenterSelector();
    }
    /// <summary>
    /// Reads the current Steps from the store on each call. It compares Some(x) to the to step's
    /// Value2 with F# structural equality, so it is false whenever that Value2 is None.
    /// </summary>
    [Serializable]
    internal sealed class MatchesSecondCostCenter : FSharpFunc<global::LanriNor.Share.Logistics.CostCenter, bool>
    {
      public IComponentHook hook;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MatchesSecondCostCenter(IComponentHook hook)
      {
        this.hook = hook;
      }
      public override bool Invoke(global::LanriNor.Share.Logistics.CostCenter x)
      {
        return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<global::LanriNor.Share.Logistics.CostCenter>>(FSharpOption<global::LanriNor.Share.Logistics.CostCenter>.Some(x), ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::LanriNor.Client.Logistics.SmartBooker.Steps>(string.Concat("smart-booker-", "Steps"), global::LanriNor.Client.Logistics.SmartBooker.Steps.@DefaultValue).Value.toCostCenter.Value2);
      }
    }
    [Serializable]
    internal sealed partial class ClearFirstStepAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// The Steps changeable value that Invoke rewrites.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<Steps> @this;
      /// <summary>
      /// Rebuilds Steps, keeping user, from cost center, reason and command. The third argument,
      /// the to-cost-center step, is replaced with an empty Editing step carrying a new random
      /// number.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        ChangeableValue<Steps> stepsValue = @this;
        Steps current = @this.Value;
        stepsValue.Value =
          new Steps(
              current.user, current.fromCostCenter, global::LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter>.NewEditing("", global::System.Random.Shared.Next()), current.reason,
              current.command
              );

        return null;
      }
    }
    /// <summary>
    /// Runs when the projected from cost center changes. None is ignored. For Some, it keeps the
    /// current to step if that step's value appears in ToCostCenters. Otherwise it reopens that
    /// step through ClearFirstStepAction inside a transaction.
    /// </summary>
    [Serializable]
    internal sealed class CostCenterSelectedHandler : FSharpFunc<FSharpOption<global::LanriNor.Share.Logistics.CostCenter>, Microsoft.FSharp.Core.Unit>
    {
      public IComponentHook hook;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CostCenterSelectedHandler(IComponentHook hook)
      {
        this.hook = hook;
      }
      public override Microsoft.FSharp.Core.Unit Invoke(FSharpOption<global::LanriNor.Share.Logistics.CostCenter> x)
      {
        if (x != null)
        {
          FSharpList<global::LanriNor.Share.Logistics.CostCenter>
            costCenters = Hooks_Steps.ToCostCenters(hook).GetValue(AdaptiveToken.@Top);
          if (
              SeqModule.Exists<global::LanriNor.Share.Logistics.CostCenter>(
                  new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.MatchesSecondCostCenter(hook), costCenters
                  )
              )
            return null;

          ChangeableValue<Steps> steps = ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<global::LanriNor.Client.Logistics.SmartBooker.Steps>(string.Concat("smart-booker-", "Steps"), global::LanriNor.Client.Logistics.SmartBooker.Steps.@DefaultValue);
          return TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.ClearFirstStepAction(steps));
        }
        return null;
      }
    }
    /// <summary>
    /// Writes NewValue into the captured DateTime value. Both fields are assigned directly because
    /// the class has no constructor of its own.
    /// </summary>
    [Serializable]
    internal sealed class SetDateTimeAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<global::System.DateTime> @this;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::System.DateTime NewValue;
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        this.@this.Value = NewValue;
        return null;
      }
    }
    /// <summary>
    /// Caption test with ordinal, case-insensitive comparison: code "ab-1" matches caption "AB-1",
    /// but not "ab-01". A null code gives false.
    /// </summary>
    [Serializable]
    internal sealed class CaptionMatchPredicate : FSharpFunc<global::LanriNor.Share.Logistics.CostCenter, bool>
    {
      public string code;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CaptionMatchPredicate(string code)
      {
        this.code = code;
      }
      public override bool Invoke(global::LanriNor.Share.Logistics.CostCenter c)
      {
        return c.Caption.Equals(code, StringComparison.@OrdinalIgnoreCase);
      }
    }
    /// <summary>
    /// Replaces the captured Steps value wholesale with NewSteps. It is meant to run inside
    /// transact.
    /// </summary>
    [Serializable]
    internal sealed class SetStepsAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<Steps> @this;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Steps NewSteps;
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        this.@this.Value = NewSteps;
        return null;
      }
    }
    /// <summary>
    /// Returns the entryAcceptedSound field of Sounds.
    /// </summary>
    [Serializable]
    internal sealed class SoundNameSelector : FSharpFunc<Sounds, string>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SoundNameSelector()
      {
      }
      public override string Invoke(global::LanriNor.Client.Logistics.SmartBooker.Sounds x)
      {
        return x.@entryAcceptedSound;
      }
      internal static readonly global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.SoundNameSelector Instance = new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.SoundNameSelector();
    }
    /// <summary>
    /// Same ordinal, case-insensitive caption comparison as CaptionMatchPredicate.
    /// </summary>
    [Serializable]
    internal sealed class CaptionEqualsPredicate : FSharpFunc<global::LanriNor.Share.Logistics.CostCenter, bool>
    {
      public string code;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CaptionEqualsPredicate(string code)
      {
        this.code = code;
      }
      public override bool Invoke(global::LanriNor.Share.Logistics.CostCenter c)
      {
        return c.Caption.Equals(code, StringComparison.@OrdinalIgnoreCase);
      }
    }
    /// <summary>
    /// Writes NewSteps into the captured Steps value, with the same effect as SetStepsAction.
    /// </summary>
    [Serializable]
    internal sealed class ResetStepsAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<Steps> @this;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Steps NewSteps;
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        this.@this.Value = NewSteps;
        return null;
      }
    }
    /// <summary>
    /// Returns entryAcceptedSound, like SoundNameSelector.
    /// </summary>
    [Serializable]
    internal sealed class SoundFileSelector : FSharpFunc<Sounds, string>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SoundFileSelector()
      {
      }
      public override string Invoke(global::LanriNor.Client.Logistics.SmartBooker.Sounds x)
      {
        return x.@entryAcceptedSound;
      }
      internal static readonly global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.SoundFileSelector Instance = new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.SoundFileSelector();
    }
    /// <summary>
    /// Compares plain strings ordinally, ignoring case. "A1" equals "a1", and a null code gives
    /// false.
    /// </summary>
    [Serializable]
    internal sealed class CodeEqualsPredicate : FSharpFunc<string, bool>
    {
      public string code;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CodeEqualsPredicate(string code)
      {
        this.code = code;
      }
      public override bool Invoke(string c)
      {
        return c.Equals(code, StringComparison.@OrdinalIgnoreCase);
      }
    }
    /// <summary>
    /// Also assigns NewSteps to the captured Steps value in one write.
    /// </summary>
    [Serializable]
    internal sealed class ApplyStepsAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<Steps> @this;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Steps NewSteps;
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        this.@this.Value = NewSteps;
        return null;
      }
    }
    /// <summary>
    /// Returns entryAcceptedSound, like the other two sound selectors.
    /// </summary>
    [Serializable]
    internal sealed class SoundKeySelector : FSharpFunc<Sounds, string>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SoundKeySelector()
      {
      }
      public override string Invoke(global::LanriNor.Client.Logistics.SmartBooker.Sounds x)
      {
        return x.@entryAcceptedSound;
      }
      internal static readonly global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.SoundKeySelector Instance = new global::LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Hooks.SoundKeySelector();
    }
  }
}
