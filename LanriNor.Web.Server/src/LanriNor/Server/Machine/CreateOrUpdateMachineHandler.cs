/*
 * Holds the data context and translation lookup used when handling CreateOrUpdateMachine requests
 * through the mediator, plus a helper that copies a request's name and remark onto a Machines
 * entity.
 */
using System;
using Microsoft.FSharp.Core;
using Serilog;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share.Machine;
using static LanriNor.Server.ControllerExtensions;
using Fun.Blazor.I18n;
using MediatR;


namespace LanriNor.Server.Machine;

[Serializable]
public partial class CreateOrUpdateMachineHandler : IRequestHandler<CreateOrUpdateMachine, FSharpResult<int, ResponseError<string>>>
{
    internal WTDataContext toolDb;
    internal I18n i18n;

    internal void updateMachineFields(Machines m, MachineCuo data)
    {
        m.Name = data.Name;
        // A null Rem becomes an empty string, so the entity's remark is never set to null here.
        m.Rem = data.Rem != null ? data.Rem.Value : "";
    }
}
