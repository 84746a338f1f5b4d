/*
 * Links two Tools rows as master and sub, with How as free text on the link; Tools sees each link
 * from both ends, through ToolMultiMasterNrNavigation and ToolMultiSubNrNavigation.
 */
namespace LanriNor.Data;

public class ToolMulti
{
    public int MasterNr { get; set; }

    public int SubNr { get; set; }

    public string? How { get; set; }

    public virtual Tools MasterNrNavigation { get; set; } = null!;

    public virtual Tools SubNrNavigation { get; set; } = null!;
}
