/*
 * Holds a required note text for the Ncfolders entry reached through NrNavigation.
 */
namespace LanriNor.Data;

public partial class NoteNcfolders
{
    public int Nr { get; set; }

    public string NoteText { get; set; } = null!;

    public virtual Ncfolders NrNavigation { get; set; } = null!;
}
