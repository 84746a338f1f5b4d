/*
 * Holds the client-side state and actions for cost centers: a selected cost center and a saving
 * flag kept in the shared store under keys built from one prefix, a validated edit form, and the
 * delete flow. ConfirmDelete opens a dialog whose confirm action sets the saving flag in one
 * transaction, sends an HTTP DELETE, and then applies the result in a second transaction. That
 * second step, like the save step in SaveCostCenterAction, rewrites the shared cost center list
 * from CostCentersHook, resets the saving flag and updates the selection. The small sealed classes
 * are F# function objects that carry the captured values for these steps.
 */
namespace LanriNor.Client.Logistics.CostCenter;

using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using static AppHttpClientExtensions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

[AutoOpen]
public static partial class Hooks
{
    /// <summary>
    /// Prefix shared by every store key here; for example SavingFlag uses
    /// "logistics-cost-center-IsSaving". The save and delete actions rebuild the IsSaving key from
    /// this prefix, so they reset the same flag that SavingFlag returns.
    /// </summary>
    internal static string storeKey => "logistics-cost-center-";

    /// <summary>
    /// The selection starts as None, which F# stores as null. Form creation, the save action and
    /// the delete action all read and write the selection through this one key.
    /// </summary>
    public static ChangeableValue<FSharpOption<CostCenter>> SelectedCostCenter(IComponentHook a)
    {
        return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(a)).CreateCVal<FSharpOption<CostCenter>>($"{storeKey}SelectedCostCenter", null);
    }

    /// <summary>
    /// An adaptive view of the selected Nr that follows the selection cval. None stays None, and a
    /// selected cost center with Nr 7 gives Some 7.
    /// </summary>
    public static IAdaptiveValue<FSharpOption<int>> SelectedCostCenterNr(IComponentHook a)
    {
        ChangeableValue<FSharpOption<CostCenter>> x = SelectedCostCenter(a);
        FSharpFunc<FSharpOption<CostCenter>, FSharpOption<int>> func = Hooks.SelectedNrMapper.Instance;
        return AValModule.map<FSharpOption<CostCenter>, FSharpOption<int>>(func, (IAdaptiveValue<FSharpOption<CostCenter>>)x);
    }

    /// <summary>
    /// Starts as false. MarkSaving sets it to true before a delete request, and
    /// SaveCostCenterAction and DeleteCostCenterAction set it back to false whatever the server
    /// result.
    /// </summary>
    public static ChangeableValue<bool> SavingFlag(IComponentHook a)
    {
        return ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(a)).CreateCVal<bool>($"{storeKey}IsSaving", false);
    }

    /// <summary>
    /// This also makes x the selected cost center, so opening a form changes the selection seen
    /// elsewhere. Caption must be present and at most 30 characters long, and SiteNr and
    /// AccountTypeNr must each be at least 1. The I18n instance is read once here, so the messages
    /// stay in the language that was active when the form was built.
    /// </summary>
    public static AdaptiveForm<CostCenter, string> CreateCostCenterForm(IComponentHook hook, CostCenter x)
    {
        I18n _value3 = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        ChangeableValue<FSharpOption<CostCenter>> _arg = SelectedCostCenter(hook);
        FSharpOption<CostCenter> x_mut = FSharpOption<CostCenter>.Some(x);
        // The selection is written inside a transaction so that adaptive dependents such as
        // SelectedCostCenterNr see the change as one update.
        TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new Hooks.SetSelectedCostCenter(_arg, x_mut));
        AdaptiveForm<CostCenter, string> _form = hook.UseAdaptiveForm<CostCenter, string>(x);
        string _value2_mut = _value3.tran("Validation.Required", new object[0]);
        // Each AddValidators call receives an F# list built with Cons, and its validators appear
        // in list order: required comes before maxLength for Caption.
        return _form.AddValidators<string>(c => c.Caption, false, (FSharpList<FSharpFunc<AdaptiveForm<CostCenter, string>, FSharpFunc<string, FSharpList<string>>>>.Cons(new Hooks.RequiredValidator(_value2_mut), FSharpList<FSharpFunc<AdaptiveForm<CostCenter, string>, FSharpFunc<string, FSharpList<string>>>>.Cons(new Hooks.MaxLengthValidator(new Hooks.MaxLengthMessage(_value3)), FSharpList<FSharpFunc<AdaptiveForm<CostCenter, string>, FSharpFunc<string, FSharpList<string>>>>.Empty))))
            .AddValidators<int>(c => c.SiteNr, false, FSharpList<FSharpFunc<AdaptiveForm<CostCenter, string>, FSharpFunc<int, FSharpList<string>>>>.Cons(new Hooks.MinValueValidator(new Hooks.RequiredMessage(_value3)), FSharpList<FSharpFunc<AdaptiveForm<CostCenter, string>, FSharpFunc<int, FSharpList<string>>>>.Empty))
            .AddValidators<int>(c => c.AccountTypeNr, false, FSharpList<FSharpFunc<AdaptiveForm<CostCenter, string>, FSharpFunc<int, FSharpList<string>>>>.Cons(new Hooks.MinValueFallbackValidator(new Hooks.RequiredIntMessage(_value3)), FSharpList<FSharpFunc<AdaptiveForm<CostCenter, string>, FSharpFunc<int, FSharpList<string>>>>.Empty));
    }

    /// <summary>
    /// The prompt text is translated when the dialog is opened. The deletion itself runs only
    /// through ConfirmDeleteAction, which the dialog receives along with the Nr.
    /// </summary>
    public static void ConfirmDelete(IComponentHook hook, int nr)
    {
        I18n _value2 = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        string _arg = _value2.tran("Common.ConfirmDelete", new object[0]);
        LanriNor.Client.Logistics.ConfirmDialogs.DeleteDlg(hook, _arg, new Hooks.ConfirmDeleteAction(hook, nr));
    }

    /// <summary>
    /// Stateless, so one shared Instance serves every SelectedCostCenterNr call.
    /// </summary>
    [Serializable]
    internal sealed class SelectedNrMapper : FSharpFunc<FSharpOption<CostCenter>, FSharpOption<int>>
    {
        internal SelectedNrMapper()
        {
        }

        public override FSharpOption<int> Invoke(FSharpOption<CostCenter> option)
        {
            // F# represents None as null, so this branch is the "nothing selected" case.
            if (option == null)
            {
                return null;
            }
            FSharpOption<CostCenter> _value = option;
            CostCenter _value2 = _value.Value;
            return FSharpOption<int>.Some(_value2.Nr);
        }

        internal static readonly Hooks.SelectedNrMapper Instance = new Hooks.SelectedNrMapper();
    }

    [Serializable]
    internal sealed partial class SetSelectedCostCenter : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public ChangeableValue<FSharpOption<CostCenter>> @this;

        public FSharpOption<CostCenter> x;

        /// <summary>
        /// Captures the target cval and the new value so that transact can run the assignment
        /// later.
        /// </summary>
        internal SetSelectedCostCenter(ChangeableValue<FSharpOption<CostCenter>> thisArg, FSharpOption<CostCenter> xArg)
        {
            this.@this = thisArg;
            this.x = xArg;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            this.@this.Value = x;
            return null;
        }
    }

    /// <summary>
    /// Captures the already translated Required message, so Invoke does no translation.
    /// </summary>
    [Serializable]
    internal sealed class RequiredValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<CostCenter, string>, string, FSharpList<string>>
    {
        public string error;

        [DebuggerNonUserCode]
        internal RequiredValidator(string error)
        {
            this.error = error;
        }

        public override FSharpList<string> Invoke(AdaptiveForm<CostCenter, string> a, string value)
        {
            return Validators.@required<string, CostCenter>(error, a, value);
        }
    }

    /// <summary>
    /// Turns a length limit into the translated "Validation.MaxLength" text, passing the limit as
    /// its single format argument.
    /// </summary>
    [Serializable]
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
            return i18n.tran("Validation.MaxLength", new object[]
            {
                x
            });
        }
    }

    [Serializable]
    internal sealed class MaxLengthValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<CostCenter, string>, string, FSharpList<string>>
    {
        public FSharpFunc<int, string> error;

        [DebuggerNonUserCode]
        internal MaxLengthValidator(FSharpFunc<int, string> error)
        {
            this.error = error;
        }

        public override FSharpList<string> Invoke(AdaptiveForm<CostCenter, string> a, string value)
        {
            // 30 is the Caption limit. The message is a function of an int, so the text can
            // include the limit instead of being fixed at form creation.
            return Validators.maxLength<string, CostCenter>(30, error, a, value);
        }
    }

    /// <summary>
    /// The int argument is ignored, and the result is always the Required text. For SiteNr, a value
    /// below 1 is reported as missing.
    /// </summary>
    [Serializable]
    internal sealed class RequiredMessage : FSharpFunc<int, string>
    {
        public I18n i18n;

        [DebuggerNonUserCode]
        internal RequiredMessage(I18n i18n)
        {
            this.i18n = i18n;
        }

        public override string Invoke(int _arg1)
        {
            return i18n.tran("Validation.Required", new object[0]);
        }
    }

    [Serializable]
    internal sealed class MinValueValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<CostCenter, string>, int, FSharpList<string>>
    {
        public FSharpFunc<int, string> error;

        [DebuggerNonUserCode]
        internal MinValueValidator(FSharpFunc<int, string> error)
        {
            this.error = error;
        }

        /// <summary>
        /// A minimum of 1 rejects 0 and negative numbers. A new cost center whose SiteNr is still 0
        /// therefore fails with the Required message.
        /// </summary>
        public override FSharpList<string> Invoke(AdaptiveForm<CostCenter, string> a, int value)
        {
            return Validators.minValue<int, string, CostCenter>(1, error, a, value);
        }
    }

    /// <summary>
    /// Same text as RequiredMessage, used for AccountTypeNr.
    /// </summary>
    [Serializable]
    internal sealed class RequiredIntMessage : FSharpFunc<int, string>
    {
        public I18n i18n;

        [DebuggerNonUserCode]
        internal RequiredIntMessage(I18n i18n)
        {
            this.i18n = i18n;
        }

        public override string Invoke(int _arg2)
        {
            return i18n.tran("Validation.Required", new object[0]);
        }
    }

    [Serializable]
    internal sealed class MinValueFallbackValidator : OptimizedClosures.FSharpFunc<AdaptiveForm<CostCenter, string>, int, FSharpList<string>>
    {
        public FSharpFunc<int, string> error;

        [DebuggerNonUserCode]
        internal MinValueFallbackValidator(FSharpFunc<int, string> error)
        {
            this.error = error;
        }

        /// <summary>
        /// Same rule as MinValueValidator: AccountTypeNr must be 1 or higher.
        /// </summary>
        public override FSharpList<string> Invoke(AdaptiveForm<CostCenter, string> a, int value)
        {
            return Validators.minValue<int, string, CostCenter>(1, error, a, value);
        }
    }

    /// <summary>
    /// There is no constructor, so the target flag is set with an object initializer, as MarkSaving
    /// is in ConfirmDeleteAction.
    /// </summary>
    [Serializable]
    internal sealed class SavingStarted : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public ChangeableValue<bool> @this;

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            this.@this.Value = true;
            return null;
        }
    }

    /// <summary>
    /// Keeps every cost center whose Nr differs from the saved one, so the save step can drop the
    /// old copy before adding the new one.
    /// </summary>
    [Serializable]
    internal sealed class OtherThanNrFilter : FSharpFunc<CostCenter, bool>
    {
        public int nr;

        [DebuggerNonUserCode]
        internal OtherThanNrFilter(int nr)
        {
            this.nr = nr;
        }

        public override bool Invoke(CostCenter x)
        {
            return x.Nr != nr;
        }
    }

    /// <summary>
    /// Applies the outcome of a save. On success, result holds the Nr returned by the server, and
    /// the flag reset runs on both success and error.
    /// </summary>
    [Serializable]
    internal sealed class SaveCostCenterAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public IComponentHook hook;

        public CostCenter data;

        public FSharpResult<int, HttpError> result;

        [DebuggerNonUserCode]
        internal SaveCostCenterAction(IComponentHook hook, CostCenter data, FSharpResult<int, HttpError> result)
        {
            this.hook = hook;
            this.data = data;
            this.result = result;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg3)
        {
            // On an error the list and the selection are left unchanged.
            if (result.IsOk)
            {
                int _value = result.ResultValue;
                // The saved entry is rebuilt with the returned Nr. For example, a new entry sent
                // with Nr 0 that comes back as 17 becomes CostCenter(17, AccountTypeNr, Caption,
                // SiteNr).
                CostCenter a = new CostCenter(_value, data.AccountTypeNr, data.Caption, data.SiteNr);
                ChangeableValue<LoadingState<FSharpList<CostCenter>>> _arg2 = LanriNor.Client.Components.Hooks_AppBasic.CostCentersHook(hook, null);
                FSharpList<CostCenter> _added = FSharpList<CostCenter>.Cons(a, FSharpList<CostCenter>.Empty);
                Hooks.OtherThanNrFilter filter_arg_mut = new Hooks.OtherThanNrFilter(_value);
                LoadingState<FSharpList<CostCenter>> _value2 = LanriNor.Client.Components.Hooks_AppBasic.CostCentersHook(hook, null).Value;
                FSharpList<CostCenter> _value3;
                // Only Loaded and Reloading carry a list; any other state is treated as an empty
                // list. The result is always stored as Loaded.
                if (_value2 is LoadingState<FSharpList<CostCenter>>.Loaded loaded)
                {
                    _value3 = loaded.Item;
                }
                else if (_value2 is LoadingState<FSharpList<CostCenter>>.Reloading reloading)
                {
                    _value3 = reloading.Item;
                }
                else
                {
                    _value3 = FSharpList<CostCenter>.Empty;
                }
                // The saved entry goes first, and any older entry with the same Nr is filtered
                // out. With a list of Nr 5, 17 and 9 and a save returning 17, the new list is 17,
                // 5, 9, with no duplicate.
                _arg2.Value = LoadingState<FSharpList<CostCenter>>.NewLoaded(Microsoft.FSharp.Core.Operators.op_Append<CostCenter>(_added, ListModule.Filter<CostCenter>(filter_arg_mut, _value3)));
                // The selection points at the rebuilt entry, so it carries the Nr returned by the
                // server.
                Hooks.SelectedCostCenter(hook).Value = FSharpOption<CostCenter>.Some(a);
            }
            IStoreManager _value11 = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            bool _value12 = false;
            // The flag is created or looked up by the same key SavingFlag uses and is set to
            // false.
            _value11.CreateCVal<bool>($"{storeKey}IsSaving", _value12).Value = _value12;
            return null;
        }
    }

    /// <summary>
    /// Written to the saving flag inside the first transaction of ConfirmDeleteAction.
    /// </summary>
    [Serializable]
    internal sealed class MarkSaving : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public ChangeableValue<bool> @this;

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            this.@this.Value = true;
            return null;
        }
    }

    /// <summary>
    /// Keeps every cost center except the deleted Nr.
    /// </summary>
    [Serializable]
    internal sealed class NotDeletedNrFilter : FSharpFunc<CostCenter, bool>
    {
        public int nr;

        [DebuggerNonUserCode]
        internal NotDeletedNrFilter(int nr)
        {
            this.nr = nr;
        }

        public override bool Invoke(CostCenter x)
        {
            return x.Nr != nr;
        }
    }

    /// <summary>
    /// Applies the outcome of a delete inside a transaction. It removes the entry from the list,
    /// resets the saving flag and clears a selection that pointed at the deleted entry.
    /// </summary>
    [Serializable]
    internal sealed class DeleteCostCenterAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public IComponentHook hook;

        public int nr;

        public FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result;

        [DebuggerNonUserCode]
        internal DeleteCostCenterAction(IComponentHook hook, int nr, FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result)
        {
            this.hook = hook;
            this.nr = nr;
            this.result = result;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg4)
        {
            // The list changes only when the server call succeeded. On an error the entry stays in
            // the list.
            if (!result.IsError)
            {
                ChangeableValue<LoadingState<FSharpList<CostCenter>>> _arg2 = LanriNor.Client.Components.Hooks_AppBasic.CostCentersHook(hook, null);
                Hooks.NotDeletedNrFilter filter_arg_mut = new Hooks.NotDeletedNrFilter(nr);
                LoadingState<FSharpList<CostCenter>> _value = LanriNor.Client.Components.Hooks_AppBasic.CostCentersHook(hook, null).Value;
                FSharpList<CostCenter> option;
                // As in the save step, only Loaded and Reloading provide a list to filter, and the
                // list ends up Loaded, possibly empty.
                if (_value is LoadingState<FSharpList<CostCenter>>.Loaded loaded)
                {
                    option = loaded.Item;
                }
                else if (_value is LoadingState<FSharpList<CostCenter>>.Reloading reloading)
                {
                    option = reloading.Item;
                }
                else
                {
                    option = FSharpList<CostCenter>.Empty;
                }
                _arg2.Value = LoadingState<FSharpList<CostCenter>>.NewLoaded(ListModule.Filter<CostCenter>(filter_arg_mut, option));
            }
            IStoreManager _value6 = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            bool _value7 = false;
            // The saving flag is reset whether or not the delete succeeded.
            _value6.CreateCVal<bool>($"{storeKey}IsSaving", _value7).Value = _value7;
            // The selection is cleared only when it is the deleted Nr, and this check runs even
            // after a failed call. With 5 selected, deleting 5 clears the selection, while
            // deleting 9 leaves it alone.
            FSharpOption<CostCenter> _value8 = Hooks.SelectedCostCenter(hook).Value;
            if (_value8 != null)
            {
                FSharpOption<CostCenter> option_1 = _value8;
                CostCenter x = option_1.Value;
                if (x.Nr == nr)
                {
                    Hooks.SelectedCostCenter(hook).Value = null;
                }
            }
            return null;
        }
    }

    [Serializable]
    internal sealed partial class ConfirmDeleteAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Captured when the dialog is built and used after the await to reach services and shared
        /// state.
        /// </summary>
        public IComponentHook hook;

        public int nr;

        [DebuggerNonUserCode]
        internal ConfirmDeleteAction(IComponentHook hook, int nr)
        {
            this.hook = hook;
            this.nr = nr;
        }

        /// <summary>
        /// Marks the list as saving, deletes the cost centre on the server, then applies the
        /// outcome to the list and the selection in one transaction.
        /// </summary>
        public override async Task<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg)
        {
            // The flag is set in its own transaction, which finishes before the request starts, so
            // observers see it as true while the request is in progress.
            TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new Hooks.MarkSaving { @this = SavingFlag(hook) });
            AppHttpClient http = Fun.Blazor.DIComponentExtensions.GetMultipleServices<AppHttpClient>(hook.ServiceProvider);
            // The request goes to the URL for this Nr. Success or failure comes back as an F#
            // Result that DeleteCostCenterAction inspects.
            FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result = await http.Delete($"/api/v1/CostCenters/{nr}", null, null);
            // A second transaction applies the list filter, the flag reset and the selection
            // update together.
            return TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new Hooks.DeleteCostCenterAction(hook, nr, result));
        }
    }
}
