/*
 * Names a site by its integer Nr and lists its accounts, per-site part records, role links and
 * workstations; each list starts empty, so it can be added to at once.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Sites
{
    public int Nr { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<Accounts> Accounts { get; set; } = new List<Accounts>();

    public virtual ICollection<SiteParts> SiteParts { get; set; } = new List<SiteParts>();

    public virtual ICollection<SiteUserRoleLinks> SiteUserRoleLinks { get; set; } = new List<SiteUserRoleLinks>();

    public virtual ICollection<Workstations> Workstations { get; set; } = new List<Workstations>();
}
