/*
 * Defines MediatR request messages for changing a machine's RC state, creating or updating a
 * machine, and deleting a machine. Each one carries its input in an internal field and exposes it
 * through a read-only property. Its IRequest type argument fixes the reply as an FSharpResult:
 * Unit or an int on success, and a ResponseError on failure.
 */
using MediatR;
using Microsoft.FSharp.Core;
using LanriNor.Share;
using LanriNor.Share.Machine;
using ResponseError = LanriNor.Server.ControllerExtensions.ResponseError<string>;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Domain
{
    /// change machine status
    public class ChangeRCState : IRequest<FSharpResult<Unit, ResponseError>>
    {
        /// <summary>
        /// Internal fields can be set from inside the assembly, while callers elsewhere get only
        /// the read-only properties.
        /// </summary>
        internal string user;
        internal RCStateChangeDto data;

        public ChangeRCState(RCStateChangeDto data, string user)
        {
            this.data = data;
            this.user = user;
        }

        public RCStateChangeDto Data => data;

        public string User => user;
    }

    /// create or update machine
    public class CreateOrUpdateMachine : IRequest<FSharpResult<int, ResponseError>>
    {
        internal MachineCuo data;

        public CreateOrUpdateMachine(MachineCuo data)
        {
            this.data = data;
        }

        public MachineCuo Data => data;
    }

    /// delete machine
    public class DeleteMachine : IRequest<FSharpResult<Unit, ResponseError>>
    {
        /// <summary>
        /// The machine number to delete.
        /// </summary>
        internal int nr;

        public DeleteMachine(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }
}
