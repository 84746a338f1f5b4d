/*
 * Holds a required note text for the ToolLists entry reached through NrNavigation.
 */
namespace LanriNor.Data;

public partial class NoteToolLists
{
    public int Nr { get; set; }

    public string NoteText { get; set; } = null!;

    public virtual ToolLists NrNavigation { get; set; } = null!;
}
