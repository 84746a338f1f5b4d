/*
 * Answers a CreateOrUpdateToolDuplo request through MediatR with either an int or a ResponseError
 * of string. The request's data Id picks the path, and the request's user and data are passed on.
 * The mediator, I18n, database context and a uniqueness check are held as fields.
 */
namespace LanriNor.Server.Process
{
    using global::System;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    using static global::LanriNor.Server.ControllerExtensions;
    using global::LanriNor.Data;
    using global::LanriNor.Server.Domain;
    using global::Fun.Blazor.I18n;
    using global::MediatR;
    using global::Microsoft.EntityFrameworkCore;
    using global::Microsoft.FSharp.Core;

    [global::System.Serializable]
    public partial class CreateOrUpdateToolDuploHandler : global::MediatR.IRequestHandler<global::LanriNor.Server.Domain.CreateOrUpdateToolDuplo, global::Microsoft.FSharp.Core.FSharpResult<int, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>>
    {
        internal global::MediatR.IMediator mediator;

        internal global::Fun.Blazor.I18n.I18n i18n;

        internal global::LanriNor.Data.WTDataContext dbContext;

        /// <summary>
        /// Maps a pending ToolDuplos to a pending Result whose success carries only Unit, so it
        /// reports pass or ResponseError and nothing else.
        /// </summary>
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.Tasks.Task<global::LanriNor.Data.ToolDuplos>, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Core.Unit, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>>> ensureToolDuploUnique;

        global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpResult<int, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>> global::MediatR.IRequestHandler<global::LanriNor.Server.Domain.CreateOrUpdateToolDuplo, global::Microsoft.FSharp.Core.FSharpResult<int, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>>.Handle(global::LanriNor.Server.Domain.CreateOrUpdateToolDuplo request, global::System.Threading.CancellationToken cancellationToken)
        {
            CreateOrUpdateToolDuploHandler handler = this;
            // An Id of 0 or below, such as -1, counts as new and is created. An Id of 1 or more is
            // updated.
            if (request.data.Id <= 0L)
            {
                return handler.createToolDuplo(request.user, request.data);
            }
            return handler.updateToolDuplo(request.user, request.data);
        }

        /// <summary>
        /// Binds this handler and toolNr into a function that turns a Task of T into a Task of a
        /// Result holding T or a ResponseError.
        /// </summary>
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.Tasks.Task<T>, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpResult<T, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>>> ensureToolDuploExist<T>(int toolNr) where T : class
        {
            return new global::StateMachines.ToolDuploTaskBridges.ToolNrTaskContinuation<T>(this, toolNr);
        }
    }
}
