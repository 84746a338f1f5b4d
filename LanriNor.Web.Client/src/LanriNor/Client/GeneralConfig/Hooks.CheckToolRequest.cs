using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Fun.Blazor;
using Fun.OData.Query;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.GeneralConfig
{
    // The tool request check that the notification setting switches on (lost from the first commit;
    // written from its callers in Hooks.g.cs): the newest tool request draft is looked up; one newer
    // than the last seen is told in a snackbar that stays; while the setting is on, the check is
    // queued again a minute later.
    public static partial class Hooks
    {
        internal const string ToolRequestSeenKey = "toolrequest-seen";

        internal static async Task<Unit> CheckToolRequest<TTask>(IComponentHook hook, FSharpFunc<FSharpFunc<Unit, Task<Unit>>, TTask> addToQueue, ISnackbar snackbar,
            ILocalStorageService localStorage, UserDataApi configApi, FSharpRef<bool> shouldContinueCheckToolRequest, Unit unitVar0)
            where TTask : Task<Unit>
        {
            if (!shouldContinueCheckToolRequest.Value) return null;
            // The filter's text without the " and " its first clause is written with.
            var filter = new Fun.OData.Query.DslCE.OdataAndQuery<UserDataBrief>().Run(
                new ToolRequestFilterBuilder(new Fun.OData.Query.DslCE.ODataAndFilterBuilder<UserDataBrief>()).Invoke);
            var result = await configApi.GetUserDatas<UserDataBrief>(ListModule.OfArray(new[] { Query.NewFilter(filter), Query.NewOrderBy("UpdatedTime desc"), Query.NewTake(1) }));
            if (result.IsOk && !result.ResultValue.Value.IsEmpty)
            {
                var newest = result.ResultValue.Value.Head;
                var seen = await localStorage.GetItemAsync<string>(ToolRequestSeenKey);
                var stamp = newest.UpdatedTime.ToString("O");
                if (seen != stamp)
                {
                    var i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                    snackbar.Add(i18n.tran("Settings.General.Notifications.NewToolRequest", Array.Empty<object>()), Severity.Info, SnackbarOptionsConfigurator.Invoke);
                    await localStorage.SetItemAsync(ToolRequestSeenKey, stamp);
                }
            }
            await Task.Delay(TimeSpan.FromMinutes(1));
            if (shouldContinueCheckToolRequest.Value)
                addToQueue.Invoke(new CheckToolRequestRunner<TTask>(hook, addToQueue, snackbar, localStorage, configApi, shouldContinueCheckToolRequest));
            return null;
        }
    }
}
