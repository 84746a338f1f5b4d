/*
 * Records one entry under a Wtguid string for an application user, with a timestamp and up to
 * three optional string parameters.
 */
using System;

namespace LanriNor.Data;

public class Wtdidlist
{
    public string Wtguid { get; set; } = null!;

    public int Id { get; set; }

    public int AppUserId { get; set; }

    /// <summary>
    /// Non-nullable, so a new instance holds DateTime.MinValue here until it is set.
    /// </summary>
    public DateTime Pts { get; set; }

    public string? Param1 { get; set; }

    public string? Param2 { get; set; }

    public string? Param3 { get; set; }

    public virtual AppUsers AppUser { get; set; } = null!;
}
