/*
 * Holds main and minor version numbers, an optional release date, a language string and a second
 * pair of version numbers, with no navigation properties.
 */
using System;

namespace LanriNor.Data;

public class Wtdata
{
    public short MainVersion { get; set; }

    public short Version { get; set; }

    public DateTime? Release { get; set; }

    public string? Language { get; set; }

    public short CatDownCompMainVersion { get; set; }

    public short CatDownCompVersion { get; set; }
}
