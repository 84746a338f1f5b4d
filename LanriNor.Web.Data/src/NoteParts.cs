/*
 * Holds a required note text for a part; Parts exposes it as a single optional NoteParts
 * reference.
 */
namespace LanriNor.Data;

public partial class NoteParts
{
    public int Nr { get; set; }

    public string NoteText { get; set; } = null!;

    public virtual Parts NrNavigation { get; set; } = null!;
}
