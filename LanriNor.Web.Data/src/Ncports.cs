/*
 * Port record tying a workstation, an NC machine and an object type together, with communication
 * settings as bytes, a handling code, and separate In and Out command executables, parameters and
 * usage flags.
 */
using System;

namespace LanriNor.Data;

public partial class Ncports
{
    public int Nr { get; set; }

    public int WorkstationId { get; set; }

    public int NcmachineNr { get; set; }

    public int NcobjectTypeNr { get; set; }

    public string Caption { get; set; }

    public string Descript { get; set; }

    public byte[] CommSettings { get; set; }

    public short CommHandling { get; set; }

    /// <summary>
    /// The In and Out flags and command strings are independent properties; nothing here makes one
    /// depend on another.
    /// </summary>
    public bool UseCmdLineIn { get; set; }

    public bool UseCmdLineOut { get; set; }

    public string CommandExeIn { get; set; }

    public string CommandParamsIn { get; set; }

    public string CommandExeOut { get; set; }

    public string CommandParamsOut { get; set; }

    public DateTime? DummyTs { get; set; }

    public virtual Ncmachines NcmachineNrNavigation { get; set; }

    public virtual NcobjectTypes NcobjectTypeNrNavigation { get; set; }

    public virtual Workstations Workstation { get; set; }
}
