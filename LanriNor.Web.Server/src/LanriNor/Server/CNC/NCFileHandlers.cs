/*
 * Declares the MediatR handler types for NC file and folder requests. They cover deleting,
 * updating and uploading NC files, uploading their tool lists, updating folders and running the
 * CNC interface. Each answers with an FSharpResult whose Ok carries Unit and whose Error carries a
 * ResponseError with a string message. The classes are partial. Their fields hold each handler's
 * dependencies: a WTDataContext, an I18n translator for messages and the CNCPermissionService. The
 * folder update also gets an IHttpContextAccessor for the HTTP request being served.
 */
using System;
using static LanriNor.Server.ControllerExtensions;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.CNC
{
    [Serializable]
    public partial class DeleteNCFileHandler : IRequestHandler<DeleteNCFile, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext db;
        internal CNCPermissionService cncPermissionService;
    }

    [Serializable]
    public partial class RunCNCInterfaceHandler : IRequestHandler<RunCNCInterface, FSharpResult<Unit, ResponseError<string>>>
    {
        internal I18n i18n;
        internal WTDataContext db;
    }

    [Serializable]
    public partial class UpdateNCFileHandler : IRequestHandler<UpdateNCFile, FSharpResult<Unit, ResponseError<string>>>
    {
        internal I18n i18n;
        internal WTDataContext db;
        internal CNCPermissionService cncPermissionService;
    }

    [Serializable]
    public partial class UpdateNCFolderHandler : IRequestHandler<UpdateNCFolder, FSharpResult<Unit, ResponseError<string>>>
    {
        internal I18n i18n;
        /// <summary>
        /// Gives the folder update access to the current request's HttpContext.
        /// </summary>
        internal IHttpContextAccessor httpContextAccessor;
        internal WTDataContext db;
        internal CNCPermissionService cncPermissionService;
    }

    [Serializable]
    public partial class UploadNCFileHandler : IRequestHandler<UploadNCFile, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal CNCPermissionService cncPermissionService;
    }

    [Serializable]
    public partial class UploadNCFileToolListHandler : IRequestHandler<UploadNCFileToolList, FSharpResult<Unit, ResponseError<string>>>
    {
        internal WTDataContext toolDb;
        internal I18n i18n;
        internal CNCPermissionService cncPermissionService;
    }
}
