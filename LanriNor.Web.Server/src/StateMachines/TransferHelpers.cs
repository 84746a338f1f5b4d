/*
 * Small helpers for tool-duplo transfers: one reads a nullable int as zero, and one passes only
 * when a count is zero or below.
 */
using Microsoft.FSharp.Core;
using static LanriNor.Server.ControllerExtensions;
using LanriNor.Server.Process;

namespace StateMachines
{
    internal static class TransferHelpers
    {
        /// <summary>
        /// Null gives 0, so GetValueOrZero(null) is 0.
        /// </summary>
        internal static int GetValueOrZero(int? x)
        {
            if (x.HasValue)
            {
                return x.Value;
            }
            return 0;
        }

        internal static FSharpResult<Unit, ResponseError<string>> ValidateTransferCount(TransferToolDuploHandler handler, int count)
        {
            // A count of 2 gives Error400 with a message that names 2.
            if (count <= 0)
            {
                return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
            }
            return FSharpResult<Unit, ResponseError<string>>.NewError(
                ResponseError<string>.NewError400(
                    handler.i18n.tran("Process.Duplo.CannotTransferPlaceHasDuplo", new object[] { count })));
        }
    }
}
