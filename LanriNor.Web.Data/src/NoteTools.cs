/*
 * Holds a required note text for the Tools entry reached through NrNavigation.
 */
namespace LanriNor.Data;

public partial class NoteTools
{
    public int Nr { get; set; }

    public string NoteText { get; set; } = null!;

    public virtual Tools NrNavigation { get; set; } = null!;
}
