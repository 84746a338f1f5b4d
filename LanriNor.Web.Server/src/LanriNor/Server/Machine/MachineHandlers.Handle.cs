/*
 * Constructors and Handle methods of the two machine handlers. Each loads a Machines row by Nr
 * through the injected WTDataContext and answers with an F# Result. On success that is the saved
 * Nr or unit; on failure it is a translated Machine.NotFound error that carries the request. The
 * create-or-update path fills the row through updateMachineFields before its single
 * SaveChangesAsync.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Machine;

/// The handling halves of the machine handlers.
public partial class CreateOrUpdateMachineHandler
{
    public CreateOrUpdateMachineHandler(WTDataContext toolDb, I18n i18n)
    {
        this.toolDb = toolDb;
        this.i18n = i18n;
    }

    /// Nr 0 adds a machine; another Nr updates that machine.
    public async Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdateMachine request, CancellationToken cancellationToken)
    {
        var data = request.Data;
        Machines m;
        // A new machine is added to the context before its fields are set. The result reads m.Nr
        // only after SaveChangesAsync, so a key assigned on insert is what the caller gets.
        if (data.Nr == 0)
            m = toolDb.Machines.Add(new Machines()).Entity;
        else
        {
            // Any other Nr must already exist; a miss returns the error before anything is changed
            // or saved.
            m = await toolDb.Machines.FirstOrDefaultAsync(x => x.Nr == data.Nr, cancellationToken);
            if (m == null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Machine.NotFound"), request));
        }
        updateMachineFields(m, data);
        await toolDb.SaveChangesAsync(cancellationToken);
        return FSharpResult<int, ResponseError<string>>.NewOk(m.Nr);
    }
}

public partial class DeleteMachineHandler
{
    public DeleteMachineHandler(WTDataContext toolDb, I18n i18n)
    {
        this.toolDb = toolDb;
        this.i18n = i18n;
    }

    public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteMachine request, CancellationToken cancellationToken)
    {
        var m = await toolDb.Machines.FirstOrDefaultAsync(x => x.Nr == request.Nr, cancellationToken);
        if (m == null)
            return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Machine.NotFound"), request));
        toolDb.Machines.Remove(m);
        await toolDb.SaveChangesAsync(cancellationToken);
        // F# unit appears to C# as null, so NewOk(null) is the success value for a deletion.
        return FSharpResult<Unit, ResponseError<string>>.NewOk(null);
    }
}
