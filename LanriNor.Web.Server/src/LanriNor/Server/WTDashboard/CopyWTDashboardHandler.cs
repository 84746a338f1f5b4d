using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.FSharp.Core;
using LanriNor.Server.Domain;
using StateMachines;
using static LanriNor.Server.ControllerExtensions;

namespace LanriNor.Server.WTDashboard
{
    /// <summary>
    /// Copies a dashboard's file into the users' folder under the new name, with the new name as
    /// its title; answers the copy's id.
    /// </summary>
    [Serializable]
    public class CopyWTDashboardHandler(DashboardStorage storage, I18n i18n) : IRequestHandler<CopyWTDashboard, FSharpResult<string, ResponseError<string>>>
    {
        public Task<FSharpResult<string, ResponseError<string>>> Handle(CopyWTDashboard request, CancellationToken ct)
        {
            var source = storage.DashboardFile(request.Id);
            if (source == null || !File.Exists(source))
                return Task.FromResult(FSharpResult<string, ResponseError<string>>.NewError(ResponseError.create(i18n.t("WT.Dashboard.NotFound"), request)));
            DashboardCopyHelpers.ReplaceDashboardTitle(request.Name, storage.UserDashboardFile(request.Name), source);
            return DashboardCopyHelpers.CopyDashboardName(request, null);
        }
    }
}
