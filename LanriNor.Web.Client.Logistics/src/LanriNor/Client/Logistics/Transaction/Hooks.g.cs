namespace LanriNor.Client.Logistics.Transaction
{
  using System.Runtime.CompilerServices;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Threading.Tasks;
  using Microsoft.FSharp.Core;
  using System;
  using System.Reflection;
  using Microsoft.FSharp.Control;
  using Fun.Blazor;
  using Microsoft.FSharp.Collections;
  using Fun.Result;
  using FSharp.Data.Adaptive;
  using System.Diagnostics;
  using LanriNor.Share;
  using LanriNor.Share.Account;
  using Fun.Blazor.I18n;
  using Microsoft.FSharp.Quotations;
  using Microsoft.FSharp.Linq;
  using Microsoft.FSharp.Linq.RuntimeHelpers;
  using LanriNor.Share.Logistics;
  using LanriNor.Client.Components;
  using LanriNor.Client.Share;
  
  
  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Hooks
  {
    internal static string storeKey
    {
      [DebuggerNonUserCode]
      get
      {
        return "logistics-transaction-";
      }
    }
    
    [CompilationArgumentCounts(new int[] { 1, 0 })]
    public static ChangeableValue<FSharpOption<Role>> SelectedRole(IComponentHook hook)
    {
      return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpOption<Role>>(Hooks.storeKey + "SelectedRole", null);
    }
    
    [CompilationArgumentCounts(new int[] { 1, 0 })]
    public static ChangeableValue<FSharpOption<RoleActionAccountCuo>> SelectedTransaction(IComponentHook hook)
    {
      return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpOption<RoleActionAccountCuo>>(Hooks.storeKey + "SelectedTransaction", null);
    }
    
    [CompilationArgumentCounts(new int[] { 1, 0 })]
    public static ChangeableValue<bool> IsSaving(IComponentHook hook)
    {
      return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(Hooks.storeKey + "IsSaving", false);
    }
    
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static IAdaptiveValue<LoadingState<FSharpList<TransactionWithCostCenter>>> TransactionsForRole(IComponentHook hook, int roleId)
    {
      ChangeableValue<LoadingState<FSharpList<TransactionWithCostCenter>>> transactions = Hooks_AppBasic.TransactionsHook(hook, (FSharpOption<bool>)null);
      FSharpFunc<FSharpList<TransactionWithCostCenter>, FSharpList<TransactionWithCostCenter>> filterList;
      FSharpFunc<TransactionWithCostCenter, bool> matchesRole = new RoleIdMatcher(roleId);
      filterList = new ListFilter(matchesRole);
      return AValModule.map<LoadingState<FSharpList<TransactionWithCostCenter>>, LoadingState<FSharpList<TransactionWithCostCenter>>>(new LoadingStateMapper(filterList), transactions);
    }
    
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static AdaptiveForm<RoleActionAccountCuo, string> CreateRoleActionForm(IComponentHook hook, RoleActionAccountCuo x)
    {
      I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
      AdaptiveForm<RoleActionAccountCuo, string> form = AdaptiveFormExtensions.UseAdaptiveForm<RoleActionAccountCuo, string>(hook, x); 
      Expression<Func<RoleActionAccountCuo, string>> captionField = LeafExpressionConverter.QuotationToLambdaExpression<Func<RoleActionAccountCuo, string>>(FSharpExpr.Cast<Func<RoleActionAccountCuo, string>>(FSharpExpr.Deserialize40(typeof(LanriNor.Client.Logistics.Transaction.Hooks), new Type[]{typeof(LanriNor.Share.Logistics.RoleActionAccountCuo), typeof(Func<,>), typeof(string), typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int)}, new Type[] {}, new FSharpExpr[] {}, new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 7, 67, 97, 112, 116, 105, 111, 110, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116, 105, 99, 115, 92, 84, 114, 97, 110, 115, 97, 99, 116, 105, 111, 110, 92, 72, 111, 111, 107, 115, 46, 102, 115, 0, 128, 209, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 38, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 16, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 38, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 36, 1, 1, 2, 8, 1, 0, 0, 0, 0, 0, 0})));
      bool captionFlag = false;

      string requiredMessage = i18n.tran("Validation.Required", new object[] {});
      RequiredValidator requiredValidator = new RequiredValidator(requiredMessage);
      
      FSharpFunc<int, string> messageFor = new MaxLengthMessage(i18n);
      
      AdaptiveForm<RoleActionAccountCuo, string> withCaption = form.AddValidators<string>(captionField, captionFlag, FSharpList<FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, FSharpFunc<string, FSharpList<string>>>>.Cons(requiredValidator, FSharpList<FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, FSharpFunc<string, FSharpList<string>>>>.Cons(new MaxLengthValidator(messageFor), FSharpList<FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, FSharpFunc<string, FSharpList<string>>>>.Empty)));
      Expression<Func<RoleActionAccountCuo, int>> actionTypeNrField = LeafExpressionConverter.QuotationToLambdaExpression<Func<RoleActionAccountCuo, int>>(FSharpExpr.Cast<Func<RoleActionAccountCuo, int>>(FSharpExpr.Deserialize40(typeof(LanriNor.Client.Logistics.Transaction.Hooks), new Type[]{typeof(LanriNor.Share.Logistics.RoleActionAccountCuo), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>)}, new Type[] {}, new FSharpExpr[] {}, new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 12, 65, 99, 116, 105, 111, 110, 84, 121, 112, 101, 78, 114, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116, 105, 99, 115, 92, 84, 114, 97, 110, 115, 97, 99, 116, 105, 111, 110, 92, 72, 111, 111, 107, 115, 46, 102, 115, 0, 128, 209, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 42, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 27, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 42, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0})));
      bool actionTypeFlag = false;
      
      messageFor = new RequiredIntMessage(i18n);
      
      AdaptiveForm<RoleActionAccountCuo, string> withActionType = withCaption.AddValidators<int>(actionTypeNrField, actionTypeFlag, FSharpList<FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, FSharpFunc<int, FSharpList<string>>>>.Cons(new MinValueValidator(messageFor), FSharpList<FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, FSharpFunc<int, FSharpList<string>>>>.Empty));
      Expression<Func<RoleActionAccountCuo, int>> accountNrFromField = LeafExpressionConverter.QuotationToLambdaExpression<Func<RoleActionAccountCuo, int>>(FSharpExpr.Cast<Func<RoleActionAccountCuo, int>>(FSharpExpr.Deserialize40(typeof(LanriNor.Client.Logistics.Transaction.Hooks), new Type[]{typeof(LanriNor.Share.Logistics.RoleActionAccountCuo), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>)}, new Type[] {}, new FSharpExpr[] {}, new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 13, 65, 99, 99, 111, 117, 110, 116, 78, 114, 70, 114, 111, 109, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116, 105, 99, 115, 92, 84, 114, 97, 110, 115, 97, 99, 116, 105, 111, 110, 92, 72, 111, 111, 107, 115, 46, 102, 115, 0, 128, 209, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 43, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 27, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 43, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 53, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0})));
      bool accountFromFlag = false;
      
      messageFor = new RequiredIntMessageAlt(i18n);
      
      AdaptiveForm<RoleActionAccountCuo, string> withAccountFrom = withActionType.AddValidators<int>(accountNrFromField, accountFromFlag, FSharpList<FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, FSharpFunc<int, FSharpList<string>>>>.Cons(new MinValueValidatorAlt(messageFor), FSharpList<FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, FSharpFunc<int, FSharpList<string>>>>.Empty));
      Expression<Func<RoleActionAccountCuo, int>> accountNrToField = LeafExpressionConverter.QuotationToLambdaExpression<Func<RoleActionAccountCuo, int>>(FSharpExpr.Cast<Func<RoleActionAccountCuo, int>>(FSharpExpr.Deserialize40(typeof(LanriNor.Client.Logistics.Transaction.Hooks), new Type[]{typeof(LanriNor.Share.Logistics.RoleActionAccountCuo), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>)}, new Type[] {}, new FSharpExpr[] {}, new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 11, 65, 99, 99, 111, 117, 110, 116, 78, 114, 84, 111, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 76, 111, 103, 105, 115, 116, 105, 99, 115, 92, 84, 114, 97, 110, 115, 97, 99, 116, 105, 111, 110, 92, 72, 111, 111, 107, 115, 46, 102, 115, 0, 128, 209, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 27, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 51, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0})));
      bool accountToFlag = false;
      
      messageFor = new RequiredIntMessageExtra(i18n);
      
      return withAccountFrom.AddValidators<int>(accountNrToField, accountToFlag, FSharpList<FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, FSharpFunc<int, FSharpList<string>>>>.Cons(new MinValueValidatorExtra(messageFor), FSharpList<FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, FSharpFunc<int, FSharpList<string>>>>.Empty));
    }
    
    /// <summary>
    /// Creates the rule (Nr 0) or updates it, then reloads the rules and, once they are loaded,
    /// selects the saved one by its number and clears the saving flag. A failed save only
    /// clears the flag.
    /// </summary>
    public static async void SaveTransaction(IComponentHook hook, RoleActionAccountCuo data)
    {
      TransactionModule.transact<Unit>(new SetFlagTrue { @this = Hooks.IsSaving(hook) });
      AppHttpClientExtensions.AppHttpClient http = DIComponentExtensions.GetMultipleServices<AppHttpClientExtensions.AppHttpClient>(hook.ServiceProvider);
      FSharpResult<int, AppHttpClientExtensions.HttpError> result = data.Nr == 0
        ? await http.Post<RoleActionAccountCuo, int>("/api/v1/RoleActionAccounts", data, null, null)
        : await http.Put<RoleActionAccountCuo, int>($"/api/v1/RoleActionAccounts/{data.Nr}", data, null, null);
      if (result.IsError)
      {
        Hooks.IsSaving(hook).Value = false;
        return;
      }
      int nr = data.Nr == 0 ? result.ResultValue : data.Nr;
      FSharpRef<IDisposable> disposable = new FSharpRef<IDisposable>(null);
      ChangeableValue<LoadingState<FSharpList<TransactionWithCostCenter>>> transactions = Hooks_AppBasic.TransactionsHook(hook, FSharpOption<bool>.Some(true));
      disposable.contents = transactions.AddCallback(new LoadedHandler(hook, nr, disposable));
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static void ConfirmDeleteTransaction(IComponentHook hook, int transactionNr)
    {
      I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
      LanriNor.Client.Logistics.ConfirmDialogs.DeleteDlg(hook, i18n.tran("Common.ConfirmDelete", new object[] {}), new ConfirmDeleteCallback(hook, transactionNr));
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoleIdMatcher : FSharpFunc<TransactionWithCostCenter, bool>
    {
      public int roleId;
      
      [DebuggerNonUserCode]
      internal RoleIdMatcher(int roleId)
      {
        this.roleId = roleId;
      }
      
      public override bool Invoke(TransactionWithCostCenter x)
      {
        return x.UserRoleId == roleId;
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ListFilter : FSharpFunc<FSharpList<TransactionWithCostCenter>, FSharpList<TransactionWithCostCenter>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<TransactionWithCostCenter, bool> predicate;
      
      [DebuggerNonUserCode]
      internal ListFilter(FSharpFunc<TransactionWithCostCenter, bool> predicate)
      {
        this.predicate = predicate;
      }
      
      public override FSharpList<TransactionWithCostCenter> Invoke(FSharpList<TransactionWithCostCenter> list)
      {
        return ListModule.Filter<TransactionWithCostCenter>(predicate, list);
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LoadingStateMapper : FSharpFunc<LoadingState<FSharpList<TransactionWithCostCenter>>, LoadingState<FSharpList<TransactionWithCostCenter>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpList<TransactionWithCostCenter>, FSharpList<TransactionWithCostCenter>> Mapper;
      
      [DebuggerNonUserCode]
      internal LoadingStateMapper(FSharpFunc<FSharpList<TransactionWithCostCenter>, FSharpList<TransactionWithCostCenter>> fn)
      {
        this.Mapper = fn;
      }
      
      public override LoadingState<FSharpList<TransactionWithCostCenter>> Invoke(LoadingState<FSharpList<TransactionWithCostCenter>> state)
      {
        switch (state.Tag)
        {
          case 0:
          {
            return LoadingState<FSharpList<TransactionWithCostCenter>>.NotStartYet;
          }
          case 1:
          {
            return LoadingState<FSharpList<TransactionWithCostCenter>>.Loading;
          }
          
          case 2:
          {
            LoadingState<FSharpList<TransactionWithCostCenter>>.Loaded loaded = (LoadingState<FSharpList<TransactionWithCostCenter>>.Loaded)state;
            FSharpList<TransactionWithCostCenter> items = loaded.Item;
            return LoadingState<FSharpList<TransactionWithCostCenter>>.NewLoaded(Mapper.Invoke(items));
          }
          default:
          {
            LoadingState<FSharpList<TransactionWithCostCenter>>.Reloading reloading = (LoadingState<FSharpList<TransactionWithCostCenter>>.Reloading)state;
            FSharpList<TransactionWithCostCenter> items = reloading.Item;
            return LoadingState<FSharpList<TransactionWithCostCenter>>.NewReloading(Mapper.Invoke(items));
          }
        }
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RequiredValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, string, FSharpList<string>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string error;
      
      [DebuggerNonUserCode]
      internal RequiredValidator(string error)
      {
        this.error = error;
      }
      
      public override FSharpList<string> Invoke(AdaptiveForm<RoleActionAccountCuo, string> form, string value)
      {
        return Validators.@required<string, RoleActionAccountCuo>(error, form, value);
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MaxLengthMessage : FSharpFunc<int, string>
    {
      public I18n i18n;
      
      [DebuggerNonUserCode]
      internal MaxLengthMessage(I18n i18n)
      {
        this.i18n = i18n;
      }
      
      public override string Invoke(int x)
      {
        return i18n.tran("Validation.MaxLength", new object[] { x });
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MaxLengthValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, string, FSharpList<string>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, string> error;
      
      [DebuggerNonUserCode]
      internal MaxLengthValidator(FSharpFunc<int, string> error)
      {
        this.error = error;
      }
      
      public override FSharpList<string> Invoke(AdaptiveForm<RoleActionAccountCuo, string> form, string value)
      {
        return Validators.maxLength<string, RoleActionAccountCuo>(50, error, form, value);
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RequiredIntMessage : FSharpFunc<int, string>
    {
      public I18n i18n;
      
      [DebuggerNonUserCode]
      internal RequiredIntMessage(I18n i18n)
      {
        this.i18n = i18n;
      }
      
      public override string Invoke(int value)
      {
        return i18n.tran("Validation.Required", new object[] {});
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MinValueValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, int, FSharpList<string>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, string> error;
      
      [DebuggerNonUserCode]
      internal MinValueValidator(FSharpFunc<int, string> error)
      {
        this.error = error;
      }
      
      public override FSharpList<string> Invoke(AdaptiveForm<RoleActionAccountCuo, string> form, int value)
      {
        return Validators.minValue<int, string, RoleActionAccountCuo>(1, error, form, value);
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RequiredIntMessageAlt : FSharpFunc<int, string>
    {
      public I18n i18n;
      
      [DebuggerNonUserCode]
      internal RequiredIntMessageAlt(I18n i18n)
      {
        this.i18n = i18n;
      }
      
      public override string Invoke(int value)
      {
        return i18n.tran("Validation.Required", new object[] {});
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MinValueValidatorAlt : OptimizedClosures.FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, int, FSharpList<string>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, string> error;
      
      [DebuggerNonUserCode]
      internal MinValueValidatorAlt(FSharpFunc<int, string> error)
      {
        this.error = error;
      }
      
      public override FSharpList<string> Invoke(AdaptiveForm<RoleActionAccountCuo, string> form, int value)
      {
        return Validators.minValue<int, string, RoleActionAccountCuo>(1, error, form, value);
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RequiredIntMessageExtra : FSharpFunc<int, string>
    {
      public I18n i18n;
      
      [DebuggerNonUserCode]
      internal RequiredIntMessageExtra(I18n i18n)
      {
        this.i18n = i18n;
      }
      
      public override string Invoke(int value)
      {
        return i18n.tran("Validation.Required", new object[] {});
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MinValueValidatorExtra : OptimizedClosures.FSharpFunc<AdaptiveForm<RoleActionAccountCuo, string>, int, FSharpList<string>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, string> error;
      
      [DebuggerNonUserCode]
      internal MinValueValidatorExtra(FSharpFunc<int, string> error)
      {
        this.error = error;
      }
      
      public override FSharpList<string> Invoke(AdaptiveForm<RoleActionAccountCuo, string> form, int value)
      {
        return Validators.minValue<int, string, RoleActionAccountCuo>(1, error, form, value);
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SetFlagTrue : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<bool> @this;
      public override Unit Invoke(Unit unit)
      {
        this.@this.Value = true;
        return null;
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TransactionNrMatcher : FSharpFunc<TransactionWithCostCenter, bool>
    {
      public int TransactionNr;
      
      [DebuggerNonUserCode]
      internal TransactionNrMatcher(int nr)
      {
        this.TransactionNr = nr;
      }
      
      public override bool Invoke(TransactionWithCostCenter x)
      {
        return x.Nr == TransactionNr;
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SaveTransactionAction : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;
      public int nr;
      public FSharpList<TransactionWithCostCenter> Transactions;
      
      [DebuggerNonUserCode]
      internal SaveTransactionAction(IComponentHook hook, int nr, FSharpList<TransactionWithCostCenter> ls)
      {
        this.hook = hook;
        this.nr = nr;
        this.Transactions = ls;
      }
      
      public override Unit Invoke(Unit unit)
      {
        ChangeableValue<FSharpOption<RoleActionAccountCuo>> selected = Hooks.SelectedTransaction(hook);
        
        FSharpOption<TransactionWithCostCenter> found = SeqModule.TryFind<TransactionWithCostCenter>(new TransactionNrMatcher(nr), Transactions);
        FSharpOption<RoleActionAccountCuo> selection;
        if (found != null)
        {
          TransactionWithCostCenter match = found.Value;
          selection = FSharpOption<RoleActionAccountCuo>.Some(match.ToTransaction());
        }
        else
        {
          selection = null;
        }
        
        selected.Value = selection;
        ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(Hooks.storeKey + "IsSaving", false).Value = false;
        
        return null;
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LoadedHandler : FSharpFunc<LoadingState<FSharpList<TransactionWithCostCenter>>, Unit>
    {
      public IComponentHook hook;
      public int nr;
      public FSharpRef<IDisposable> disposable;
      
      [DebuggerNonUserCode]
      internal LoadedHandler(IComponentHook hook, int nr, FSharpRef<IDisposable> disposable)
      {
        this.hook = hook;
        this.nr = nr;
        this.disposable = disposable;
      }
      
      public override Unit Invoke(LoadingState<FSharpList<TransactionWithCostCenter>> state)
      {
        if (state.Tag == 2)
        {
          LoadingState<FSharpList<TransactionWithCostCenter>>.Loaded loaded = (LoadingState<FSharpList<TransactionWithCostCenter>>.Loaded)state;
          FSharpList<TransactionWithCostCenter> items = loaded.Item;
          TransactionModule.transact<Unit>(new SaveTransactionAction(hook, nr, items));
          disposable.contents.Dispose();
          return null;
        }
        
        return null;
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SetFlagTrueAlt : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<bool> @this;
      public override Unit Invoke(Unit unit)
      {
        this.@this.Value = true;
        return null;
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TransactionNrNotMatcher : FSharpFunc<TransactionWithCostCenter, bool>
    {
      public int transactionNr;
      
      [DebuggerNonUserCode]
      internal TransactionNrNotMatcher(int transactionNr)
      {
        this.transactionNr = transactionNr;
      }
      
      public override bool Invoke(TransactionWithCostCenter x)
      {
        return !(x.Nr == transactionNr);
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DeleteTransactionAction : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;
      public int transactionNr;
      public FSharpResult<Unit, AppHttpClientExtensions.HttpError> result;
      
      [DebuggerNonUserCode]
      internal DeleteTransactionAction(IComponentHook hook, int transactionNr, FSharpResult<Unit, AppHttpClientExtensions.HttpError> result)
      {
        this.hook = hook;
        this.transactionNr = transactionNr;
        this.result = result;
      }
      
      public override Unit Invoke(Unit unit)
      {
        {
          FSharpOption<FSharpList<TransactionWithCostCenter>> current;
          LoadingState<FSharpList<TransactionWithCostCenter>> state;
          FSharpList<TransactionWithCostCenter> items;
          if (result.Tag != 1)
          {
            ChangeableValue<LoadingState<FSharpList<TransactionWithCostCenter>>> transactions = Hooks_AppBasic.TransactionsHook(hook, (FSharpOption<bool>)null);
            
            TransactionNrNotMatcher notMatching = new TransactionNrNotMatcher(transactionNr);
            state = Hooks_AppBasic.TransactionsHook(hook, (FSharpOption<bool>)null).Value;
            FSharpOption<FSharpList<TransactionWithCostCenter>> loadedItems;
            switch (state.Tag)
            {
              case 2:
              {
                items = ((LoadingState<FSharpList<TransactionWithCostCenter>>.Loaded)state).Item;
                loadedItems = FSharpOption<FSharpList<TransactionWithCostCenter>>.Some(items);
                break;
              }
              
              case 3:
              {
                items = ((LoadingState<FSharpList<TransactionWithCostCenter>>.Reloading)state).Item;
                loadedItems = FSharpOption<FSharpList<TransactionWithCostCenter>>.Some(items);
                break;
              }
              default:
              {
                loadedItems = null;
                break;
              }
            }
            
            current = loadedItems;
            items = FSharpList<TransactionWithCostCenter>.Empty;
            FSharpList<TransactionWithCostCenter> remaining;
            if (current != null)
            {
              remaining = current.Value;
            }
            else
            {
              remaining = items;
            }
            
            transactions.Value = LoadingState<FSharpList<TransactionWithCostCenter>>.NewLoaded(ListModule.Filter<TransactionWithCostCenter>(notMatching, remaining));
          }

          ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(Hooks.storeKey + "IsSaving", false).Value = false;

          FSharpOption<RoleActionAccountCuo> selection = Hooks.SelectedTransaction(hook).Value;
          if (selection != null)
          {
            RoleActionAccountCuo transaction = selection.Value;
            
            if (transaction.Nr == transactionNr)
            {
              Hooks.SelectedTransaction(hook).Value = null;
              return null;
            }
            
          }
          
          return null;
        }
      }
    }
    
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ConfirmDeleteCallback : FSharpFunc<Unit, Task<Unit>>
    {
      public IComponentHook hook;
      public int transactionNr;
      
      [DebuggerNonUserCode]
      internal ConfirmDeleteCallback(IComponentHook hook, int transactionNr)
      {
        this.hook = hook;
        this.transactionNr = transactionNr;
      }

      /// <summary>
      /// Marks saving, deletes the rule on the server and applies the outcome to the list and the
      /// selection in one transaction.
      /// </summary>
      public override async Task<Unit> Invoke(Unit unit)
      {
        TransactionModule.transact<Unit>(new SetFlagTrueAlt { @this = Hooks.IsSaving(hook) });
        AppHttpClientExtensions.AppHttpClient http = DIComponentExtensions.GetMultipleServices<AppHttpClientExtensions.AppHttpClient>(hook.ServiceProvider);
        FSharpResult<Unit, AppHttpClientExtensions.HttpError> result = await http.Delete($"/api/v1/RoleActionAccounts/{transactionNr}", null, null);
        return TransactionModule.transact<Unit>(new DeleteTransactionAction(hook, transactionNr, result));
      }
    }
    
  }
}
