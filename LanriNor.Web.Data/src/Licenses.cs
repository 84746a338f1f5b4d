/*
 * Plain record with a number, a display name, two strings, a byte array and an integer V; it has
 * no logic and no navigations.
 */
namespace LanriNor.Data;

public partial class Licenses
{
    public int Nr { get; set; }

    public string DisplayName { get; set; }

    public string Lic { get; set; }

    public string Hlid { get; set; }

    public byte[] Eclic { get; set; }

    public int V { get; set; }
}
