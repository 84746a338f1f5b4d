/*
 * Renders the cost centre detail form inside a DIComponent and binds caption, site and account
 * type to an adaptive form. It also runs the save against the cost centre API. The form is built
 * once per keyed cost centre instance. The site and account type options come from their loading
 * hooks, and the buttons are enabled from the saving flag, the form's change state and its errors.
 * Saving sets the saving flag before the request and applies the outcome afterwards, each step in
 * its own transaction.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Logistics.CostCenter
{
    using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace hides the record

    /// <summary>
    /// The detail form of the cost centre manager (App.Ordering.CostCenterFragments' detail): caption,
    /// site and account type with the validators of Hooks.CreateCostCenterForm, then cancel (back to
    /// the cost centre shown) and save (create for Nr 0, else update).
    /// </summary>
    public static class CostCenterForm
    {
        /// <summary>
        /// Uses sequence numbers index to index+2 and returns index+3.
        /// </summary>
        public static NodeRenderFragment costCenterFormView(bool isDisabled, CostCenter costCenter) =>
            new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // A new cost centre instance gets a new form.
                builder.SetKey(costCenter);
                // FormView is synchronous, so its fragment is wrapped in an already completed
                // task.
                builder.AddAttribute(index + 1, "RenderFn", FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(hook => Task.FromResult(FormView(hook, isDisabled, costCenter))));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            });

        static NodeRenderFragment FormView(IComponentHook hook, bool isDisabled, CostCenter costCenter)
        {
            // The translator is read once when the form is built.
            Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            // The form starts from the given cost centre, which is also the value that cancel
            // restores.
            AdaptiveForm<CostCenter, string> form = Hooks.CreateCostCenterForm(hook, costCenter);

            // Each field yields ((value, setter), errors). For example, the errors ["Required";
            // "Too long"] mark the field as an error and show "Required, Too long".
            NodeRenderFragment caption = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, NodeRenderFragment>(field =>
                new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenComponent<MudTextField<string>>(index);
                    builder.AddAttribute(index + 1, "Label", i18n.tran("WT.Account.cmtCaption", Array.Empty<object>()));
                    builder.AddAttribute(index + 2, "Value", field.Item1.Item1);
                    builder.AddAttribute(index + 3, "ValueChanged", EventCallback.Factory.Create<string>(comp, (Action<string>)(x => field.Item1.Item2.Invoke(x))));
                    // When disabled, the field shows its value but cannot be edited.
                    builder.AddAttribute(index + 4, "ReadOnly", isDisabled);
                    builder.AddAttribute(index + 5, "Error", !field.Item2.IsEmpty);
                    builder.AddAttribute(index + 6, "ErrorText", string.Join(", ", field.Item2));
                    builder.CloseComponent();
                    return index + 7;
                })), form.UseFieldWithErrors(x => x.Caption)));

            // Sites become (number, name) options. Until data is present, the option list is
            // empty.
            IAdaptiveValue<FSharpList<Tuple<int, string>>> sites = AValModule.map(FuncConvert.FromFunc<LoadingState<FSharpList<SiteBrief>>, FSharpList<Tuple<int, string>>>(state =>
                ListModule.Map(FuncConvert.FromFunc<SiteBrief, Tuple<int, string>>(s => Tuple.Create(s.Nr, s.Name)), Loaded(state))), Hooks_AppBasic.SitesHook(hook, null));
            IAdaptiveValue<FSharpList<Tuple<int, string>>> accountTypes = AValModule.map(FuncConvert.FromFunc<LoadingState<FSharpList<LanriNor.Share.Logistics.CostCenterType>>, FSharpList<Tuple<int, string>>>(state =>
                ListModule.Map(FuncConvert.FromFunc<LanriNor.Share.Logistics.CostCenterType, Tuple<int, string>>(t => Tuple.Create(t.Number, t.Caption)), Loaded(state))), Hooks_AppBasic.CostCenterTypesHook(hook, null));
            NodeRenderFragment site = Select(i18n.tran("WT.Account.cmtSite", Array.Empty<object>()), isDisabled, sites, form.UseFieldWithErrors(x => x.SiteNr));
            NodeRenderFragment accountType = Select(i18n.tran("WT.Account.cmtAccountType", Array.Empty<object>()), isDisabled, accountTypes, form.UseFieldWithErrors(x => x.AccountTypeNr));

            // Nests the saving flag, the form's has-changes state and its errors into one (saving,
            // changed, valid) tuple, which is recomputed when any of the three changes. valid
            // means the error list is empty.
            IAdaptiveValue<Tuple<bool, bool, bool>> state = AValModule.bind(FuncConvert.FromFunc<bool, IAdaptiveValue<Tuple<bool, bool, bool>>>(saving =>
                AValModule.bind(FuncConvert.FromFunc<bool, IAdaptiveValue<Tuple<bool, bool, bool>>>(changed =>
                    AValModule.map(FuncConvert.FromFunc<FSharpList<string>, Tuple<bool, bool, bool>>(errors => Tuple.Create(saving, changed, errors.IsEmpty)), form.UseErrors())),
                    form.UseHasChanges())),
                Hooks.SavingFlag(hook));
            NodeRenderFragment actions = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<Tuple<bool, bool, bool>, NodeRenderFragment>(s =>
                new NodeRenderFragment((comp, builder, index) =>
                {
                    bool saving = s.Item1, changed = s.Item2, valid = s.Item3;
                    builder.OpenElement(index, "div");
                    builder.AddAttribute(index + 1, "style", "display: flex; justify-content: flex-end; gap: 8px; margin-top: 12px;");
                    builder.OpenComponent<MudButton>(index + 2);
                    // Cancel needs unsaved changes and no save in progress. Clicking it resets the
                    // form to the cost centre it was opened with.
                    builder.AddAttribute(index + 3, "Disabled", !changed || saving);
                    builder.AddAttribute(index + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, (Action<MouseEventArgs>)(_ => form.SetValue(costCenter))));
                    builder.AddAttribute(index + 5, "ChildContent", (RenderFragment)(b => b.AddContent(0, i18n.tran("Common.BtnCancel", Array.Empty<object>()))));
                    builder.CloseComponent();
                    builder.OpenComponent<MudButton>(index + 6);
                    builder.AddAttribute(index + 7, "Variant", Variant.Filled);
                    builder.AddAttribute(index + 8, "Color", Color.Primary);
                    // Save also needs an editable form and no validation errors. For example, a
                    // changed but invalid form keeps Save disabled.
                    builder.AddAttribute(index + 9, "Disabled", isDisabled || !changed || !valid || saving);
                    // The form's value is read at click time. The returned Task lets Blazor await
                    // the save before it re-renders.
                    builder.AddAttribute(index + 10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, (Func<MouseEventArgs, Task>)(_ => SaveCostCenter(hook, form.GetValue()))));
                    builder.AddAttribute(index + 11, "ChildContent", (RenderFragment)(b => b.AddContent(0, i18n.tran("Common.BtnSave", Array.Empty<object>()))));
                    builder.CloseComponent();
                    builder.CloseElement();
                    // The buttons and their attributes used index to index+11.
                    return index + 12;
                })), state));

            // The parts render in this order: caption, site, account type, then the buttons.
            NodeRenderFragment[] nodes = { caption, site, accountType, actions };
            return new NodeRenderFragment((comp, builder, index) => LoadingFragments.Sequence(nodes, comp, builder, index));
        }

        /// <summary>
        /// Loaded and Reloading both carry a list, so the options stay visible during a reload.
        /// Every other state gives an empty list.
        /// </summary>
        static FSharpList<T> Loaded<T>(LoadingState<FSharpList<T>> state) =>
            state is LoadingState<FSharpList<T>>.Loaded loaded ? loaded.Item
            : state is LoadingState<FSharpList<T>>.Reloading reloading ? reloading.Item
            : FSharpList<T>.Empty;

        /// <summary>A select of (number, caption) options bound to an int field of the form.</summary>
        static NodeRenderFragment Select(string label, bool isDisabled, IAdaptiveValue<FSharpList<Tuple<int, string>>> options, IAdaptiveValue<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>> field) =>
            DslAdaptive.adapt.Run(AValModule.bind(FuncConvert.FromFunc<FSharpList<Tuple<int, string>>, IAdaptiveValue<NodeRenderFragment>>(items => AValModule.map(FuncConvert.FromFunc<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, NodeRenderFragment>(f =>
                new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenComponent<MudSelect<int>>(index);
                    builder.AddAttribute(index + 1, "Label", label);
                    builder.AddAttribute(index + 2, "Value", f.Item1.Item1);
                    builder.AddAttribute(index + 3, "ValueChanged", EventCallback.Factory.Create<int>(comp, (Action<int>)(x => f.Item1.Item2.Invoke(x))));
                    builder.AddAttribute(index + 4, "ReadOnly", isDisabled);
                    builder.AddAttribute(index + 5, "Error", !f.Item2.IsEmpty);
                    builder.AddAttribute(index + 6, "ErrorText", string.Join(", ", f.Item2));
                    builder.AddAttribute(index + 7, "ChildContent", (RenderFragment)(b =>
                    {
                        // Options are listed in the order the hook delivered them.
                        foreach (Tuple<int, string> item in items)
                        {
                            b.OpenComponent<MudSelectItem<int>>(0);
                            b.AddAttribute(1, "Value", item.Item1);
                            b.AddAttribute(2, "ChildContent", (RenderFragment)(c => c.AddContent(0, item.Item2)));
                            b.CloseComponent();
                        }
                    }));
                    // MudBlazor 7 shows the value through this (the number, else): the option's caption.
                    builder.AddAttribute(index + 8, "ToStringFunc", (Func<int, string>)(x => ListModule.TryFind(FuncConvert.FromFunc<Tuple<int, string>, bool>(o => o.Item1 == x), items)?.Value.Item2 ?? ""));
                    builder.CloseComponent();
                    // The select and its eight attributes used index to index+8.
                    return index + 9;
                })), field)), options));

        /// <summary>
        /// Marks saving, creates (Nr 0) or updates the cost centre on the server and applies the
        /// outcome to the list, the selection and the saving flag in one transaction.
        /// </summary>
        internal static async Task SaveCostCenter(IComponentHook hook, CostCenter data)
        {
            // The saving flag is set in its own transaction before the request, so the buttons are
            // already disabled while the call is awaited.
            TransactionModule.transact(new Hooks.SavingStarted { @this = Hooks.SavingFlag(hook) });
            AppHttpClient http = DIComponentExtensions.GetMultipleServices<AppHttpClient>(hook.ServiceProvider);
            // Nr 0 means the cost centre has not been stored yet, so it is POSTed to the
            // collection. Otherwise it is PUT to its own address, for example Nr 12 goes to
            // "/api/v1/CostCenters/12".
            FSharpResult<int, HttpError> result = data.Nr == 0
                ? await http.Post<CostCenter, int>("/api/v1/CostCenters", data, null, null)
                : await http.Put<CostCenter, int>($"/api/v1/CostCenters/{data.Nr}", data, null, null);
            // The submitted data and the result, success or HttpError, go to SaveCostCenterAction
            // together.
            TransactionModule.transact(new Hooks.SaveCostCenterAction(hook, data, result));
        }
    }
}
