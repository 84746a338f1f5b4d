/*
 * Two F# function objects that a handler chains after a database read. Each awaits the read's
 * task, checks what it found and returns an F# Result whose error is a 400 response with a
 * translated message. Both keep the CreateOrUpdateToolDuploHandler they were built with, to reach
 * its i18n translator. The unique check also reaches its dbContext, so the handler must be set
 * before Invoke runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Process;
using static LanriNor.Server.ControllerExtensions;

namespace StateMachines
{
    /// <summary>The checks CreateOrUpdateToolDuploHandler chains after a pending read.</summary>
    internal static class ToolDuploTaskBridges
    {
        /// <summary>
        /// Awaits the read and fails, naming the tool number, when it found nothing; else hands
        /// the record on.
        /// </summary>
        [Serializable]
        internal sealed class ToolNrTaskContinuation<T> : FSharpFunc<Task<T>, Task<FSharpResult<T, ResponseError<string>>>> where T : class
        {
            /// <summary>
            /// Supplies i18n for the not-found message and is read only inside Invoke.
            /// </summary>
            public CreateOrUpdateToolDuploHandler handler;
            /// <summary>
            /// Becomes the single format argument of the not-found message.
            /// </summary>
            public int toolNr;

            internal ToolNrTaskContinuation(CreateOrUpdateToolDuploHandler handler, int toolNr)
            {
                this.handler = handler;
                this.toolNr = toolNr;
            }

            public override async Task<FSharpResult<T, ResponseError<string>>> Invoke(Task<T> task)
            {
                // A faulted read rethrows here, so only a completed read reaches the null check.
                var value = await task;
                // A null record for, say, tool 12 becomes Error400 with a message built from 12;
                // any other record passes on unchanged as Ok.
                if (value == null)
                    return FSharpResult<T, ResponseError<string>>.NewError(
                        ResponseError<string>.NewError400(handler.i18n.tran("Process.Duplo.NotExist", new object[] { toolNr })));
                return FSharpResult<T, ResponseError<string>>.NewOk(value);
            }
        }

        /// <summary>
        /// Fails when another duplo of the same tool already has the record's duplo number.
        /// </summary>
        [Serializable]
        internal sealed class ToolDuploUniqueCheck : FSharpFunc<Task<ToolDuplos>, Task<FSharpResult<Unit, ResponseError<string>>>>
        {
            public CreateOrUpdateToolDuploHandler handler;

            internal ToolDuploUniqueCheck(CreateOrUpdateToolDuploHandler handler)
            {
                this.handler = handler;
            }

            public override async Task<FSharpResult<Unit, ResponseError<string>>> Invoke(Task<ToolDuplos> task)
            {
                var duplo = await task;
                // The record's own Id is left out, so updating a duplo without changing its
                // numbers does not clash with itself. For example, Id 5 with ToolNr 3 and DuploNr
                // 2 fails only if a row with another Id also has 3 and 2.
                var clash = await handler.dbContext.ToolDuplos.AnyAsync(x => x.Id != duplo.Id && x.ToolNr == duplo.ToolNr && x.DuploNr == duplo.DuploNr);
                if (clash)
                    return FSharpResult<Unit, ResponseError<string>>.NewError(
                        ResponseError<string>.NewError400(handler.i18n.tran("Process.Duplo.DuploNrExists", new object[] { duplo.ToolNr, duplo.DuploNr })));
                // Null is the F# unit value, so this Ok carries no data.
                return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
            }
        }
    }
}
