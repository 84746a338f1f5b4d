/*
 * Holds the supplier screen's shared state and actions on top of the shared store and
 * FSharp.Data.Adaptive changeable values. The current selection and a saving flag live in the
 * shared store under prefixed keys, so components using the same store see the same values.
 * CreateSupplierForm sets the selection and builds a validated form. SaveSupplier and the
 * confirmed delete handler raise the saving flag, call the suppliers API, and then apply the
 * outcome in one transaction through a continuation object. That object patches the cached
 * supplier list, the selection and the flag, and LoadedSuppliers supplies the list to patch.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using ShareHooks = LanriNor.Client.Share.Hooks;
using SupplierFieldValidator = Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.AdaptiveForm<LanriNor.Share.Logistics.SupplierCuo, string>, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Collections.FSharpList<string>>>;
using SupplierOptionalFieldValidator = Microsoft.FSharp.Core.FSharpFunc<Fun.Blazor.AdaptiveForm<LanriNor.Share.Logistics.SupplierCuo, string>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Collections.FSharpList<string>>>;

namespace LanriNor.Client.Logistics.Supplier
{
    /// 专用于这个功能模块的hooks
    public static partial class Hooks
    {
        /// <summary>
        /// Prefix for every store key in this module, giving keys such as
        /// "logistics-supplier-IsSaving" that stay apart from other entries in the shared store.
        /// </summary>
        internal static string storeKey => "logistics-supplier-";

        // 列表中当前选择
        public static ChangeableValue<FSharpOption<SupplierCuo>> SelectedSupplierState(IComponentHook hook)
        {
            // Starts as None, meaning no supplier is selected.
            return ShareHooks.GetShareStore(hook).CreateCVal(storeKey + "SelectedSupplier", FSharpOption<SupplierCuo>.None);
        }

        // 正在编辑时，是否处理保存中
        public static ChangeableValue<bool> IsSavingState(IComponentHook hook)
        {
            return ShareHooks.GetShareStore(hook).CreateCVal(storeKey + "IsSaving", false);
        }

        // 创建用于编辑的表单
        public static AdaptiveForm<SupplierCuo, string> CreateSupplierForm(IComponentHook hook, SupplierCuo x)
        {
            // The translator is read once here, so the validation messages below keep the language
            // that was active when the form was created.
            var i18n = ShareStore.GetI18n(ShareHooks.GetShareStore(hook)).Value;
            var selected = SelectedSupplierState(hook);
            // 初始化
            TransactionModule.transact(FuncConvert.FromAction(() => { selected.Value = FSharpOption<SupplierCuo>.Some(x); }));

            var requiredMessage = i18n.tran("Validation.Required", Array.Empty<object>());
            // The limit is passed as the format argument, so maxLength(30) yields the MaxLength
            // text filled with 30.
            var maxLengthMessage = FuncConvert.FromFunc<int, string>(length => i18n.tran("Validation.MaxLength", new object[] { length }));

            SupplierFieldValidator required =
                FuncConvert.FromFunc<AdaptiveForm<SupplierCuo, string>, string, FSharpList<string>>(
                    (form, value) => Validators.@required<string, SupplierCuo>(requiredMessage, form, value));

            SupplierFieldValidator maxLength(int length) =>
                FuncConvert.FromFunc<AdaptiveForm<SupplierCuo, string>, string, FSharpList<string>>(
                    (form, value) => Validators.maxLength<string, SupplierCuo>(length, maxLengthMessage, form, value));

            // A None field is checked as an empty string, so a missing Tel, Fax or Email always
            // passes the length check.
            SupplierOptionalFieldValidator optionalMaxLength(int length) =>
                FuncConvert.FromFunc<AdaptiveForm<SupplierCuo, string>, FSharpOption<string>, FSharpList<string>>(
                    (form, field) => Validators.maxLength<string, SupplierCuo>(length, maxLengthMessage, form, Operators.DefaultArg(field, "")));

            // Caption is required and holds at most 30 characters; Tel and Fax hold at most 20,
            // Email at most 30; Address, Text and Rem get no validators.
            return AdaptiveFormExtensions.UseAdaptiveForm<SupplierCuo, string>(hook, x)
                .AddValidators<string>(s => s.Caption, false, ListModule.OfArray(new[] { required, maxLength(30) }))
                .AddValidators<FSharpOption<string>>(s => s.Tel, false, ListModule.Singleton(optionalMaxLength(20)))
                .AddValidators<FSharpOption<string>>(s => s.Fax, false, ListModule.Singleton(optionalMaxLength(20)))
                .AddValidators<FSharpOption<string>>(s => s.Email, false, ListModule.Singleton(optionalMaxLength(30)));
        }

        public static void ConfirmDeleteSupplier(IComponentHook hook, int nr)
        {
            var i18n = ShareStore.GetI18n(ShareHooks.GetShareStore(hook)).Value;
            // The handler is handed to the dialog, and the delete request runs only when the
            // dialog invokes it.
            LanriNor.Client.Logistics.ConfirmDialogs.DeleteDlg(hook, i18n.tran("Common.ConfirmDelete", Array.Empty<object>()), DeleteConfirmedHandler(hook, nr));
        }

        /// <summary>
        /// Creates the supplier (Nr 0) or updates it; the outcome goes to the list, the selection
        /// and the saving flag in one transaction.
        /// </summary>
        public static async void SaveSupplier(IComponentHook hook, SupplierCuo data)
        {
            // The flag is committed in its own transaction before the request is awaited, so the
            // saving state is visible while the call is pending.
            TransactionModule.transact(FuncConvert.FromAction(() => { IsSavingState(hook).Value = true; }));
            var http = DIComponentExtensions.GetMultipleServices<AppHttpClientExtensions.AppHttpClient>(hook.ServiceProvider);
            // Nr 0 marks a new supplier and is POSTed; any other Nr is PUT to its own URL. In both
            // cases the int result is the supplier number the rest of the code uses.
            var result = data.Nr == 0
                ? await http.Post<SupplierCuo, int>("/api/v1/Suppliers", data, null, null)
                : await http.Put<SupplierCuo, int>($"/api/v1/Suppliers/{data.Nr}", data, null, null);
            // The continuation applies the list, selection and flag changes together after the
            // request finishes.
            TransactionModule.transact(new SaveSupplierContinuation(hook, data, result));
        }

        /// <summary>The confirmed delete: marks saving, deletes on the server, applies the outcome.</summary>
        private static FSharpFunc<Unit, System.Threading.Tasks.Task<Unit>> DeleteConfirmedHandler(IComponentHook hook, int nr) =>
            FuncConvert.FromFunc<Unit, System.Threading.Tasks.Task<Unit>>(async _ =>
            {
                TransactionModule.transact(FuncConvert.FromAction(() => { IsSavingState(hook).Value = true; }));
                var http = DIComponentExtensions.GetMultipleServices<AppHttpClientExtensions.AppHttpClient>(hook.ServiceProvider);
                var result = await http.Delete($"/api/v1/Suppliers/{nr}", null, null);
                // The Unit from the transaction becomes the task's result.
                return TransactionModule.transact(new DeleteSupplierContinuation(hook, nr, result));
            });

        private static FSharpList<SupplierCuo> LoadedSuppliers(LoadingState<FSharpList<SupplierCuo>> state)
        {
            // Only Loaded and Reloading carry a list; any other state counts as empty, so saving
            // before the list has loaded leaves a list holding just the saved supplier.
            return state switch
            {
                LoadingState<FSharpList<SupplierCuo>>.Loaded loaded => loaded.Item,
                LoadingState<FSharpList<SupplierCuo>>.Reloading reloading => reloading.Item,
                _ => FSharpList<SupplierCuo>.Empty
            };
        }

        /// <summary>
        /// Captures the inputs so Invoke can run as the body of a single transaction.
        /// </summary>
        internal sealed class SaveSupplierContinuation : FSharpFunc<Unit, Unit>
        {
            private readonly IComponentHook hook;
            private readonly SupplierCuo data;
            private readonly FSharpResult<int, AppHttpClientExtensions.HttpError> result;

            internal SaveSupplierContinuation(IComponentHook hook, SupplierCuo data, FSharpResult<int, AppHttpClientExtensions.HttpError> result)
            {
                this.hook = hook;
                this.data = data;
                this.result = result;
            }

            public override Unit Invoke(Unit unitVar)
            {
                if (result.IsOk)
                {
                    var nr = result.ResultValue;
                    // Rebuilt with the number the server returned: a new supplier sent with Nr 0
                    // that comes back as 17 is stored with Nr 17, and every other field is taken
                    // from data.
                    var saved = new SupplierCuo(nr, data.Caption, data.Address, data.Tel, data.Fax, data.Email, data.Text, data.Rem);
                    var list = Hooks_AppBasic.SuppliersHook(hook, FSharpOption<bool>.None);
                    // Any old entry with the same Nr is dropped before the saved one is put at the
                    // head, so an update replaces its row instead of adding a second one.
                    var others = ListModule.Filter(FuncConvert.FromFunc<SupplierCuo, bool>(s => s.Nr != nr), LoadedSuppliers(list.Value));
                    list.Value = LoadingState<FSharpList<SupplierCuo>>.NewLoaded(FSharpList<SupplierCuo>.Cons(saved, others));
                    SelectedSupplierState(hook).Value = FSharpOption<SupplierCuo>.Some(saved);
                }

                // Cleared on success and on error; an error result changes nothing else here.
                IsSavingState(hook).Value = false;
                // F# represents the unit value as null.
                return null;
            }
        }

        internal sealed class DeleteSupplierContinuation : FSharpFunc<Unit, Unit>
        {
            private readonly IComponentHook hook;
            private readonly int nr;
            private readonly FSharpResult<Unit, AppHttpClientExtensions.HttpError> result;

            internal DeleteSupplierContinuation(IComponentHook hook, int nr, FSharpResult<Unit, AppHttpClientExtensions.HttpError> result)
            {
                this.hook = hook;
                this.nr = nr;
                this.result = result;
            }

            public override Unit Invoke(Unit unitVar)
            {
                if (result.IsOk)
                {
                    var list = Hooks_AppBasic.SuppliersHook(hook, FSharpOption<bool>.None);
                    var remaining = ListModule.Filter(FuncConvert.FromFunc<SupplierCuo, bool>(s => s.Nr != nr), LoadedSuppliers(list.Value));
                    list.Value = LoadingState<FSharpList<SupplierCuo>>.NewLoaded(remaining);
                }

                IsSavingState(hook).Value = false;

                var selected = SelectedSupplierState(hook).Value;
                // A None option is null here, so the null check guards the Nr read. The selection
                // is cleared when it points at the deleted number, whether or not the request
                // succeeded.
                if (selected != null && selected.Value.Nr == nr)
                {
                    SelectedSupplierState(hook).Value = FSharpOption<SupplierCuo>.None;
                }

                return null;
            }
        }
    }
}
