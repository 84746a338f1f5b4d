/*
 * Names one state by a short Id and collects, for each change-record type, the entries whose
 * ChangeFromState or ChangeToState navigation targets it. Rcncfolders, RcncobjectsFiles, Rcparts,
 * RctoolLists and Rctools each carry a from and a to reference, which gives the ten collections
 * here.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Rcstates
{
    public short Id { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Every collection starts as an empty List on a new instance, so callers can add to it
    /// directly.
    /// </summary>
    public virtual ICollection<Rcncfolders> RcncfoldersChangeFromStateNavigation { get; set; } = new List<Rcncfolders>();

    public virtual ICollection<Rcncfolders> RcncfoldersChangeToStateNavigation { get; set; } = new List<Rcncfolders>();

    public virtual ICollection<RcncobjectsFiles> RcncobjectsFilesChangeFromStateNavigation { get; set; } = new List<RcncobjectsFiles>();

    public virtual ICollection<RcncobjectsFiles> RcncobjectsFilesChangeToStateNavigation { get; set; } = new List<RcncobjectsFiles>();

    public virtual ICollection<Rcparts> RcpartsChangeFromStateNavigation { get; set; } = new List<Rcparts>();

    public virtual ICollection<Rcparts> RcpartsChangeToStateNavigation { get; set; } = new List<Rcparts>();

    public virtual ICollection<RctoolLists> RctoolListsChangeFromStateNavigation { get; set; } = new List<RctoolLists>();

    public virtual ICollection<RctoolLists> RctoolListsChangeToStateNavigation { get; set; } = new List<RctoolLists>();

    public virtual ICollection<Rctools> RctoolsChangeFromStateNavigation { get; set; } = new List<Rctools>();

    public virtual ICollection<Rctools> RctoolsChangeToStateNavigation { get; set; } = new List<Rctools>();
}
