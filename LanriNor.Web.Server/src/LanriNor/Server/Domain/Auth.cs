/*
 * Declares two service contracts in the domain namespace: one hands out services by type, and one
 * checks an RCStateTarget, answering a yes/no for editing or an F# Result carrying an error.
 */
using System.Threading.Tasks;
using static LanriNor.Server.ControllerExtensions;
using Microsoft.FSharp.Core;
using LanriNor.Share;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Domain
{
    /// Integration operation factory.
    public interface IIntegrationFactory
    {
        T GetService<T>() where T : class;
    }

    public interface IRCStateService
    {
        Task<bool> CanEdit(RCStateTarget rcStateTarget);

        Task<FSharpResult<Unit, ResponseError<string>>> CheckRCState(RCStateTarget rcStateTarget);
    }
}
