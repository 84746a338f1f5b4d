/*
 * Holds the state for the machine-deleting MediatR handler: the data context and translator that
 * its Handle method and constructor, in the other partial half, use.
 */
using System;
using static LanriNor.Server.ControllerExtensions;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Machine
{
    [Serializable]
    public partial class DeleteMachineHandler : IRequestHandler<DeleteMachine, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;
    }
}
