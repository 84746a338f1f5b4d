/*
 * Stores one TextLine under a Wtguid, together with a number Nr and a timestamp, with no
 * navigation properties.
 */
using System;

namespace LanriNor.Data;

public class WtdnctextFile
{
    public string Wtguid { get; set; } = null!;

    public int Nr { get; set; }

    public DateTime Pts { get; set; }

    public string TextLine { get; set; } = null!;
}
