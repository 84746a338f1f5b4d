/*
 * Maps the tool database's entity classes to their tables for EF Core. EF Core calls
 * OnModelCreating once when it first builds the model for this context type and then reuses that
 * model, so changes here take effect at the next start, not per query. Each Entity<T> block sets
 * the primary key and the table, then declares each reference from that entity with its foreign
 * key property and the collection it fills on the other side. Lookup tables whose keys come with
 * the data are marked ValueGeneratedNever, and Wtdata is mapped without a key.
 */
using Microsoft.EntityFrameworkCore;

namespace LanriNor.Data;

public partial class WTDataContext : DbContext
{
    /// <summary>
    /// Keys, table names and relations of the tool database. Key columns are named Nr, Id or
    /// XxxId, link tables have composite keys, and every reference navigation names its foreign key
    /// column (XxxNr for XxxNrNavigation) and its collection on the other side, so no shadow keys
    /// or join tables are made. Deletes are left to the database (NO ACTION), as SQL Server rejects
    /// several cascade paths into one table. OnModelCreatingPartial adds the hand-written parts last.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Lookup table whose Nr is supplied: with ValueGeneratedNever, EF Core inserts whatever Nr
        // the entity holds (e.g. 0 if it was never set) and does not wait for the database to
        // create one.
        modelBuilder.Entity<AccountTypes>(entity =>
        {
            entity.HasKey(e => e.Nr);

            // The explicit name fixes the table. Without ToTable, EF Core would use the DbSet
            // property name, or else the class name, so renaming a DbSet would move the mapping.
            entity.ToTable("AccountTypes");

            entity.Property(e => e.Nr).ValueGeneratedNever();
        });

        // Accounts refers through AccountTypeNr and SiteNr; each HasOne/WithMany pair also fills
        // the principal's Accounts collection.
        modelBuilder.Entity<Accounts>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Accounts");

            // ClientSetNull: when a principal is deleted, EF Core sets this foreign key to null
            // only on dependents it has loaded, and leaves other rows to the database; if the key
            // property cannot hold null, SaveChanges throws instead. Every reference in this
            // method uses the same rule.
            entity.HasOne(d => d.AccountTypeNrNavigation).WithMany(p => p.Accounts)
                .HasForeignKey(d => d.AccountTypeNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.SiteNrNavigation).WithMany(p => p.Accounts)
                .HasForeignKey(d => d.SiteNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Same lookup pattern as AccountTypes: Nr values are supplied, never generated.
        modelBuilder.Entity<ActionTypes>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("ActionTypes");

            entity.Property(e => e.Nr).ValueGeneratedNever();
        });

        // An action refers through PartId and through State; the foreign key here is State itself,
        // while the navigation is StateNavigation.
        modelBuilder.Entity<Actions>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Actions");

            entity.HasOne(d => d.Part).WithMany(p => p.Actions)
                .HasForeignKey(d => d.PartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.StateNavigation).WithMany(p => p.Actions)
                .HasForeignKey(d => d.State)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Key and table only: every relation in this method is declared on its dependent entity,
        // so an entity that others point at needs no relation setup of its own.
        modelBuilder.Entity<Addresses>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Addresses");
        });

        // A role-right pair can be stored once, and the key order (UserRoleId, AppRightId) is the
        // order DbSet.Find expects, e.g. Find(roleId, rightId).
        modelBuilder.Entity<AppRoleRightLinks>(entity =>
        {
            entity.HasKey(e => new { e.UserRoleId, e.AppRightId });

            entity.ToTable("AppRoleRightLinks");

            // Both navigations of a link row point outward, and each principal lists its links in
            // an AppRoleRightLinks collection; no direct role-to-right collection is mapped, so
            // queries go through the link rows.
            entity.HasOne(d => d.AppRight).WithMany(p => p.AppRoleRightLinks)
                .HasForeignKey(d => d.AppRightId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.UserRole).WithMany(p => p.AppRoleRightLinks)
                .HasForeignKey(d => d.UserRoleId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Keyed by the Setting value itself: a second row with the same Setting is a key conflict,
        // not a new row.
        modelBuilder.Entity<AppSettings>(entity =>
        {
            entity.HasKey(e => e.Setting);

            entity.ToTable("AppSettings");
        });

        // Keyed by AppRightId, the same property name the role-right links use as their foreign
        // key.
        modelBuilder.Entity<AppUserRights>(entity =>
        {
            entity.HasKey(e => e.AppRightId);

            entity.ToTable("AppUserRights");
        });

        // Key order here is user first, (AppUserId, UserRoleId), the reverse of the role-first
        // links above, so Find takes the user id first. AppUserRoleLinks and AppUser are the
        // navigation names the client's role query expands.
        modelBuilder.Entity<AppUserRoleLinks>(entity =>
        {
            entity.HasKey(e => new { e.AppUserId, e.UserRoleId });

            entity.ToTable("AppUserRoleLinks");

            entity.HasOne(d => d.AppUser).WithMany(p => p.AppUserRoleLinks)
                .HasForeignKey(d => d.AppUserId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.UserRole).WithMany(p => p.AppUserRoleLinks)
                .HasForeignKey(d => d.UserRoleId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Roles are keyed by UserRoleId, the name the client's Role type uses for its id and in
        // its OData filter.
        modelBuilder.Entity<AppUserRoles>(entity =>
        {
            entity.HasKey(e => e.UserRoleId);

            entity.ToTable("AppUserRoles");
        });

        // One row per user and Selection value; saving the same pair twice is a key conflict.
        modelBuilder.Entity<AppUserSelections>(entity =>
        {
            entity.HasKey(e => new { e.AppUserId, e.Selection });

            entity.ToTable("AppUserSelections");

            entity.HasOne(d => d.AppUser).WithMany(p => p.AppUserSelections)
                .HasForeignKey(d => d.AppUserId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Per-user settings, one row per (AppUserId, Setting), listed on the principal side in
        // AppUserSettings.
        modelBuilder.Entity<AppUserSettings>(entity =>
        {
            entity.HasKey(e => new { e.AppUserId, e.Setting });

            entity.ToTable("AppUserSettings");

            entity.HasOne(d => d.AppUser).WithMany(p => p.AppUserSettings)
                .HasForeignKey(d => d.AppUserId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Users are keyed by AppUserId; several blocks below have a foreign key of that name.
        modelBuilder.Entity<AppUsers>(entity =>
        {
            entity.HasKey(e => e.AppUserId);

            entity.ToTable("AppUsers");
        });

        modelBuilder.Entity<Cams>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Cams");
        });

        // Camtools has its own Id key rather than a composite one, so the mapping does not stop
        // the same CamId and ToolNr pair from being stored twice.
        modelBuilder.Entity<Camtools>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Camtools");

            entity.HasOne(d => d.Cam).WithMany(p => p.Camtools)
                .HasForeignKey(d => d.CamId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolNrNavigation).WithMany(p => p.Camtools)
                .HasForeignKey(d => d.ToolNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<ClassGroups1>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("ClassGroups1");
        });

        // ClassGroups2 refers on through ClassGroup1Nr, and Classes below through ClassGroup2Nr,
        // each listed back in a collection named after the dependent table.
        modelBuilder.Entity<ClassGroups2>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("ClassGroups2");

            entity.HasOne(d => d.ClassGroup1NrNavigation).WithMany(p => p.ClassGroups2)
                .HasForeignKey(d => d.ClassGroup1Nr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<Classes>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Classes");

            entity.HasOne(d => d.ClassGroup2NrNavigation).WithMany(p => p.Classes)
                .HasForeignKey(d => d.ClassGroup2Nr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // A commission refers through AddressNr and State, and both principals list it in a
        // Commissions collection.
        modelBuilder.Entity<Commissions>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Commissions");

            entity.HasOne(d => d.AddressNrNavigation).WithMany(p => p.Commissions)
                .HasForeignKey(d => d.AddressNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.StateNavigation).WithMany(p => p.Commissions)
                .HasForeignKey(d => d.State)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<CoolentTypes>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("CoolentTypes");
        });

        // Keyed by AttachmentId rather than Nr or Id. Its three references (Coordinate, MatchMode,
        // Match) each name a navigation of their own, so they stay three separate relations even
        // where two end on the same type.
        modelBuilder.Entity<CoordinateAttachment>(entity =>
        {
            entity.HasKey(e => e.AttachmentId);

            entity.ToTable("CoordinateAttachment");

            entity.HasOne(d => d.CoordinateNavigation).WithMany(p => p.CoordinateAttachment)
                .HasForeignKey(d => d.Coordinate)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchModeNavigation).WithMany(p => p.CoordinateAttachment)
                .HasForeignKey(d => d.MatchMode)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchNavigation).WithMany(p => p.CoordinateAttachment)
                .HasForeignKey(d => d.Match)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Three references, through Csisotype, MasksSubNr and OwnerNr, each listed back in a
        // CoordinateTypes collection.
        modelBuilder.Entity<CoordinateTypes>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("CoordinateTypes");

            entity.HasOne(d => d.CsisotypeNavigation).WithMany(p => p.CoordinateTypes)
                .HasForeignKey(d => d.Csisotype)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MasksSubNrNavigation).WithMany(p => p.CoordinateTypes)
                .HasForeignKey(d => d.MasksSubNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.OwnerNrNavigation).WithMany(p => p.CoordinateTypes)
                .HasForeignKey(d => d.OwnerNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Four references; the one through Origin is collected on the other side in
        // InverseOriginNavigation, not in a CoordinatesBase collection.
        modelBuilder.Entity<CoordinatesBase>(entity =>
        {
            entity.HasKey(e => e.CoordinateId);

            entity.ToTable("CoordinatesBase");

            entity.HasOne(d => d.ClassNavigation).WithMany(p => p.CoordinatesBase)
                .HasForeignKey(d => d.Class)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.CoordinateTypeNavigation).WithMany(p => p.CoordinatesBase)
                .HasForeignKey(d => d.CoordinateType)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.OriginNavigation).WithMany(p => p.InverseOriginNavigation)
                .HasForeignKey(d => d.Origin)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.RaxisOrderTypeNavigation).WithMany(p => p.CoordinatesBase)
                .HasForeignKey(d => d.RaxisOrderType)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Ten references, each with its own foreign key. Nothing in this mapping makes them
        // exclusive, so one row can fill several at once.
        modelBuilder.Entity<CustomData>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("CustomData");

            entity.HasOne(d => d.CutDataNrNavigation).WithMany(p => p.CustomData)
                .HasForeignKey(d => d.CutDataNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Job).WithMany(p => p.CustomData)
                .HasForeignKey(d => d.JobId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.JobDuplos).WithMany(p => p.CustomData)
                .HasForeignKey(d => d.JobDuplosId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcfolderNrNavigation).WithMany(p => p.CustomData)
                .HasForeignKey(d => d.NcfolderNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcobjectsFilesNrNavigation).WithMany(p => p.CustomData)
                .HasForeignKey(d => d.NcobjectsFilesNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Part).WithMany(p => p.CustomData)
                .HasForeignKey(d => d.PartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolDuplo).WithMany(p => p.CustomData)
                .HasForeignKey(d => d.ToolDuploId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolListNrNavigation).WithMany(p => p.CustomData)
                .HasForeignKey(d => d.ToolListNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolListToolNrNavigation).WithMany(p => p.CustomData)
                .HasForeignKey(d => d.ToolListToolNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolNrNavigation).WithMany(p => p.CustomData)
                .HasForeignKey(d => d.ToolNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Six references, from CoolentType to TypeOfCut, each listed back in a CutData collection.
        modelBuilder.Entity<CutData>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("CutData");

            entity.HasOne(d => d.CoolentTypeNavigation).WithMany(p => p.CutData)
                .HasForeignKey(d => d.CoolentType)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatClassNrNavigation).WithMany(p => p.CutData)
                .HasForeignKey(d => d.MatClassNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MaterialNrNavigation).WithMany(p => p.CutData)
                .HasForeignKey(d => d.MaterialNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Part).WithMany(p => p.CutData)
                .HasForeignKey(d => d.PartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolNrNavigation).WithMany(p => p.CutData)
                .HasForeignKey(d => d.ToolNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.TypeOfCutNavigation).WithMany(p => p.CutData)
                .HasForeignKey(d => d.TypeOfCut)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Two references: UpNr, collected on the other side in InverseUpNrNavigation, and
        // WorkstationId.
        modelBuilder.Entity<DataPaths>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("DataPaths");

            entity.HasOne(d => d.UpNrNavigation).WithMany(p => p.InverseUpNrNavigation)
                .HasForeignKey(d => d.UpNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Workstation).WithMany(p => p.DataPaths)
                .HasForeignKey(d => d.WorkstationId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Log rows refer through AppUserId and WorkstationId; under ClientSetNull, deleting a user
        // changes AppUserId only on the log rows EF Core has loaded.
        modelBuilder.Entity<EntityLog>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("EntityLog");

            entity.HasOne(d => d.AppUser).WithMany(p => p.EntityLog)
                .HasForeignKey(d => d.AppUserId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Workstation).WithMany(p => p.EntityLog)
                .HasForeignKey(d => d.WorkstationId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Filters refer to a user through AppUserId.
        modelBuilder.Entity<Filters>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Filters");

            entity.HasOne(d => d.AppUser).WithMany(p => p.Filters)
                .HasForeignKey(d => d.AppUserId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // One row per (AppUserId, FilterId); both parts of the key are also foreign keys, so every
        // row names one user and one filter.
        modelBuilder.Entity<FiltersOrder>(entity =>
        {
            entity.HasKey(e => new { e.AppUserId, e.FilterId });

            entity.ToTable("FiltersOrder");

            entity.HasOne(d => d.AppUser).WithMany(p => p.FiltersOrder)
                .HasForeignKey(d => d.AppUserId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Filter).WithMany(p => p.FiltersOrder)
                .HasForeignKey(d => d.FilterId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Groups refer through GroupId, whose principal collects its dependents in InverseGroup,
        // and through OwnerNr.
        modelBuilder.Entity<Groups>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Groups");

            entity.HasOne(d => d.Group).WithMany(p => p.InverseGroup)
                .HasForeignKey(d => d.GroupId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.OwnerNrNavigation).WithMany(p => p.Groups)
                .HasForeignKey(d => d.OwnerNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Three references (ApartId, JobId, JobDuploId), each listed back in a JobAddOn
        // collection.
        modelBuilder.Entity<JobAddOn>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("JobAddOn");

            entity.HasOne(d => d.Apart).WithMany(p => p.JobAddOn)
                .HasForeignKey(d => d.ApartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Job).WithMany(p => p.JobAddOn)
                .HasForeignKey(d => d.JobId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.JobDuplo).WithMany(p => p.JobAddOn)
                .HasForeignKey(d => d.JobDuploId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Five references (DuploId, JobId, PlanLoc, PlanPlace, ToolListTool), each listed back in
        // a JobDuplos collection.
        modelBuilder.Entity<JobDuplos>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("JobDuplos");

            entity.HasOne(d => d.Duplo).WithMany(p => p.JobDuplos)
                .HasForeignKey(d => d.DuploId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Job).WithMany(p => p.JobDuplos)
                .HasForeignKey(d => d.JobId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.PlanLocNavigation).WithMany(p => p.JobDuplos)
                .HasForeignKey(d => d.PlanLoc)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.PlanPlaceNavigation).WithMany(p => p.JobDuplos)
                .HasForeignKey(d => d.PlanPlace)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolListToolNavigation).WithMany(p => p.JobDuplos)
                .HasForeignKey(d => d.ToolListTool)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // JobMaster refers through JobType.
        modelBuilder.Entity<JobMaster>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("JobMaster");

            entity.HasOne(d => d.JobTypeNavigation).WithMany(p => p.JobMaster)
                .HasForeignKey(d => d.JobType)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Status ids are supplied, never generated.
        modelBuilder.Entity<JobStatus>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("JobStatus");

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        // Steps refer to a job master through JobMasterId.
        modelBuilder.Entity<JobSteps>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("JobSteps");

            entity.HasOne(d => d.JobMaster).WithMany(p => p.JobSteps)
                .HasForeignKey(d => d.JobMasterId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Five references. MlocationId and ToolCartId land in JobsMlocation and JobsToolCart;
        // because each pair names its own collection, EF Core keeps them as separate relations
        // even if both point to the same type.
        modelBuilder.Entity<Jobs>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Jobs");

            entity.HasOne(d => d.Mlocation).WithMany(p => p.JobsMlocation)
                .HasForeignKey(d => d.MlocationId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcfolderNrNavigation).WithMany(p => p.Jobs)
                .HasForeignKey(d => d.NcfolderNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.StatusNavigation).WithMany(p => p.Jobs)
                .HasForeignKey(d => d.Status)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolCart).WithMany(p => p.JobsToolCart)
                .HasForeignKey(d => d.ToolCartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolListNrNavigation).WithMany(p => p.Jobs)
                .HasForeignKey(d => d.ToolListNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<Licenses>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Licenses");
        });

        modelBuilder.Entity<LocationPlaceDuplo>(entity =>
        {
            // No key is set here, so EF Core falls back to its conventions (a property named Id or
            // LocationPlaceDuploId), to attributes, or to OnModelCreatingPartial; without one of
            // these the model fails to build.
            entity.ToTable("LocationPlaceDuplo");
        });

        // Places refer to a location through LocationId.
        modelBuilder.Entity<LocationPlaces>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("LocationPlaces");

            entity.HasOne(d => d.Location).WithMany(p => p.LocationPlaces)
                .HasForeignKey(d => d.LocationId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Keyed by LocationTypeId, with supplied values that are never generated.
        modelBuilder.Entity<LocationTypes>(entity =>
        {
            entity.HasKey(e => e.LocationTypeId);

            entity.ToTable("LocationTypes");

            entity.Property(e => e.LocationTypeId).ValueGeneratedNever();
        });

        // Seven references. ToolCart and ToolCrib are collected on the other side in
        // InverseToolCart and InverseToolCrib, and those separate names keep the two relations
        // apart.
        modelBuilder.Entity<Locations>(entity =>
        {
            entity.HasKey(e => e.LocationId);

            entity.ToTable("Locations");

            entity.HasOne(d => d.AccountNrNavigation).WithMany(p => p.Locations)
                .HasForeignKey(d => d.AccountNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.JobMaster).WithMany(p => p.Locations)
                .HasForeignKey(d => d.JobMasterId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.LocationType).WithMany(p => p.Locations)
                .HasForeignKey(d => d.LocationTypeId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MachineTypeNavigation).WithMany(p => p.Locations)
                .HasForeignKey(d => d.MachineType)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcmachineNrNavigation).WithMany(p => p.Locations)
                .HasForeignKey(d => d.NcmachineNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolCart).WithMany(p => p.InverseToolCart)
                .HasForeignKey(d => d.ToolCartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolCrib).WithMany(p => p.InverseToolCrib)
                .HasForeignKey(d => d.ToolCribId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Two references, through Clutch and MatchC, each listed back in a Machines collection.
        modelBuilder.Entity<Machines>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Machines");

            entity.HasOne(d => d.ClutchNavigation).WithMany(p => p.Machines)
                .HasForeignKey(d => d.Clutch)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchCNavigation).WithMany(p => p.Machines)
                .HasForeignKey(d => d.MatchC)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Masks and MasksSub both take supplied Nr values; a MasksSub row refers through MaskNr.
        modelBuilder.Entity<Masks>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Masks");

            entity.Property(e => e.Nr).ValueGeneratedNever();
        });

        modelBuilder.Entity<MasksSub>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("MasksSub");

            entity.Property(e => e.Nr).ValueGeneratedNever();

            entity.HasOne(d => d.MaskNrNavigation).WithMany(p => p.MasksSub)
                .HasForeignKey(d => d.MaskNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // MatClasses refers through MatGroup2Nr, MatGroups2 through MatGroup1Nr and MatGroups1
        // through StandardNr, so the chain runs through these three keys.
        modelBuilder.Entity<MatClasses>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("MatClasses");

            entity.HasOne(d => d.MatGroup2NrNavigation).WithMany(p => p.MatClasses)
                .HasForeignKey(d => d.MatGroup2Nr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<MatGroups1>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("MatGroups1");

            entity.HasOne(d => d.StandardNrNavigation).WithMany(p => p.MatGroups1)
                .HasForeignKey(d => d.StandardNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<MatGroups2>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("MatGroups2");

            entity.HasOne(d => d.MatGroup1NrNavigation).WithMany(p => p.MatGroups2)
                .HasForeignKey(d => d.MatGroup1Nr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<MatchCodes>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("MatchCodes");

            entity.HasOne(d => d.OwnerNrNavigation).WithMany(p => p.MatchCodes)
                .HasForeignKey(d => d.OwnerNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Materials refer through MatClassNr, the key name that CutData and ToolLists use as well.
        modelBuilder.Entity<Materials>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Materials");

            entity.HasOne(d => d.MatClassNrNavigation).WithMany(p => p.Materials)
                .HasForeignKey(d => d.MatClassNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<NcfolderStati>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NcfolderStati");
        });

        // Folders refer through NcfolderStatusNr and NcmachineNr.
        modelBuilder.Entity<Ncfolders>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Ncfolders");

            entity.HasOne(d => d.NcfolderStatusNrNavigation).WithMany(p => p.Ncfolders)
                .HasForeignKey(d => d.NcfolderStatusNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcmachineNrNavigation).WithMany(p => p.Ncfolders)
                .HasForeignKey(d => d.NcmachineNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Rows linking folders to files have their own Nr key, so a repeated (NcfolderNr,
        // NcobjectsFilesNr) pair is not a key conflict.
        modelBuilder.Entity<NcfoldersObjectsFiles>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NcfoldersObjectsFiles");

            entity.HasOne(d => d.NcfolderNrNavigation).WithMany(p => p.NcfoldersObjectsFiles)
                .HasForeignKey(d => d.NcfolderNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcobjectsFilesNrNavigation).WithMany(p => p.NcfoldersObjectsFiles)
                .HasForeignKey(d => d.NcobjectsFilesNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Composite key (NcmachineNr, NcobjectTypeNr): one editor row per machine and object type.
        modelBuilder.Entity<NcmachineEditors>(entity =>
        {
            entity.HasKey(e => new { e.NcmachineNr, e.NcobjectTypeNr });

            entity.ToTable("NcmachineEditors");

            entity.HasOne(d => d.NcmachineNrNavigation).WithMany(p => p.NcmachineEditors)
                .HasForeignKey(d => d.NcmachineNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcobjectTypeNrNavigation).WithMany(p => p.NcmachineEditors)
                .HasForeignKey(d => d.NcobjectTypeNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Same two references as the editors but with its own Nr key, so one machine and object
        // type may have several path rows.
        modelBuilder.Entity<NcmachinePath>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NcmachinePath");

            entity.HasOne(d => d.NcmachineNrNavigation).WithMany(p => p.NcmachinePath)
                .HasForeignKey(d => d.NcmachineNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcobjectTypeNrNavigation).WithMany(p => p.NcmachinePath)
                .HasForeignKey(d => d.NcobjectTypeNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<Ncmachines>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Ncmachines");
        });

        // Pairs an object type with a verb under its own Nr; NcroleObjectTypeVerbs below refers to
        // that Nr, not to the pair.
        modelBuilder.Entity<NcobjectTypeVerbs>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NcobjectTypeVerbs");

            entity.HasOne(d => d.NcobjectTypeNrNavigation).WithMany(p => p.NcobjectTypeVerbs)
                .HasForeignKey(d => d.NcobjectTypeNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcobjectVerbNrNavigation).WithMany(p => p.NcobjectTypeVerbs)
                .HasForeignKey(d => d.NcobjectVerbNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<NcobjectTypes>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NcobjectTypes");
        });

        // Verb ids are supplied, never generated.
        modelBuilder.Entity<NcobjectVerbs>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NcobjectVerbs");

            entity.Property(e => e.Nr).ValueGeneratedNever();
        });

        // Three references; NcfolderAsObject ends in the principal's NcobjectsFiles collection.
        modelBuilder.Entity<NcobjectsFiles>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NcobjectsFiles");

            entity.HasOne(d => d.NcfolderAsObjectNavigation).WithMany(p => p.NcobjectsFiles)
                .HasForeignKey(d => d.NcfolderAsObject)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcobjectTypeNrNavigation).WithMany(p => p.NcobjectsFiles)
                .HasForeignKey(d => d.NcobjectTypeNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolListNrNavigation).WithMany(p => p.NcobjectsFiles)
                .HasForeignKey(d => d.ToolListNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Ports refer through NcmachineNr, NcobjectTypeNr and WorkstationId.
        modelBuilder.Entity<Ncports>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Ncports");

            entity.HasOne(d => d.NcmachineNrNavigation).WithMany(p => p.Ncports)
                .HasForeignKey(d => d.NcmachineNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcobjectTypeNrNavigation).WithMany(p => p.Ncports)
                .HasForeignKey(d => d.NcobjectTypeNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Workstation).WithMany(p => p.Ncports)
                .HasForeignKey(d => d.WorkstationId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // The four Ncrole tables share one shape: a key of UserRoleId first, then the granted
        // item, so each grant exists once per role; the role and the item each list the grant in a
        // collection named after the table.
        modelBuilder.Entity<NcroleFolderStati>(entity =>
        {
            entity.HasKey(e => new { e.UserRoleId, e.NcfolderStatusNr });

            entity.ToTable("NcroleFolderStati");

            entity.HasOne(d => d.NcfolderStatusNrNavigation).WithMany(p => p.NcroleFolderStati)
                .HasForeignKey(d => d.NcfolderStatusNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.UserRole).WithMany(p => p.NcroleFolderStati)
                .HasForeignKey(d => d.UserRoleId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<NcroleMachines>(entity =>
        {
            entity.HasKey(e => new { e.UserRoleId, e.NcmachineNr });

            entity.ToTable("NcroleMachines");

            entity.HasOne(d => d.NcmachineNrNavigation).WithMany(p => p.NcroleMachines)
                .HasForeignKey(d => d.NcmachineNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.UserRole).WithMany(p => p.NcroleMachines)
                .HasForeignKey(d => d.UserRoleId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<NcroleObjectTypeVerbs>(entity =>
        {
            entity.HasKey(e => new { e.UserRoleId, e.NcobjectTypeVerbNr });

            entity.ToTable("NcroleObjectTypeVerbs");

            entity.HasOne(d => d.NcobjectTypeVerbNrNavigation).WithMany(p => p.NcroleObjectTypeVerbs)
                .HasForeignKey(d => d.NcobjectTypeVerbNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.UserRole).WithMany(p => p.NcroleObjectTypeVerbs)
                .HasForeignKey(d => d.UserRoleId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<NcroleObjectTypes>(entity =>
        {
            entity.HasKey(e => new { e.UserRoleId, e.NcobjectTypeNr });

            entity.ToTable("NcroleObjectTypes");

            entity.HasOne(d => d.NcobjectTypeNrNavigation).WithMany(p => p.NcroleObjectTypes)
                .HasForeignKey(d => d.NcobjectTypeNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.UserRole).WithMany(p => p.NcroleObjectTypes)
                .HasForeignKey(d => d.UserRoleId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // One-to-one on a shared key: Nr is both primary key and foreign key, so a note row has
        // the same Nr as its principal, and each principal has at most one note.
        modelBuilder.Entity<NoteNcfolders>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NoteNcfolders");

            // WithOne needs the dependent named in HasForeignKey<NoteNcfolders>, since either side
            // of a one-to-one could hold the key.
            entity.HasOne(d => d.NrNavigation).WithOne(p => p.NoteNcfolders)
                .HasForeignKey<NoteNcfolders>(d => d.Nr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Same shared-key one-to-one as NoteNcfolders.
        modelBuilder.Entity<NoteParts>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NoteParts");

            entity.HasOne(d => d.NrNavigation).WithOne(p => p.NoteParts)
                .HasForeignKey<NoteParts>(d => d.Nr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Same shared-key one-to-one again.
        modelBuilder.Entity<NoteToolLists>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NoteToolLists");

            entity.HasOne(d => d.NrNavigation).WithOne(p => p.NoteToolLists)
                .HasForeignKey<NoteToolLists>(d => d.Nr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Same shared-key one-to-one again.
        modelBuilder.Entity<NoteTools>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("NoteTools");

            entity.HasOne(d => d.NrNavigation).WithOne(p => p.NoteTools)
                .HasForeignKey<NoteTools>(d => d.Nr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Owner ids are supplied, never generated.
        modelBuilder.Entity<Owner>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Owner");

            entity.Property(e => e.Nr).ValueGeneratedNever();
        });

        // ApartId and PartId land in PartAddOnApart and PartAddOnPart, so the two stay separate
        // relations.
        modelBuilder.Entity<PartAddOn>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("PartAddOn");

            entity.HasOne(d => d.Apart).WithMany(p => p.PartAddOnApart)
                .HasForeignKey(d => d.ApartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Part).WithMany(p => p.PartAddOnPart)
                .HasForeignKey(d => d.PartId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Key (Part, Coordinate): these are the foreign key properties themselves, while the
        // navigations carry the Navigation suffix.
        modelBuilder.Entity<PartCoordinateSystems>(entity =>
        {
            entity.HasKey(e => new { e.Part, e.Coordinate });

            entity.ToTable("PartCoordinateSystems");

            entity.HasOne(d => d.CoordinateNavigation).WithMany(p => p.PartCoordinateSystems)
                .HasForeignKey(d => d.Coordinate)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.PartNavigation).WithMany(p => p.PartCoordinateSystems)
                .HasForeignKey(d => d.Part)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<PartPics>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("PartPics");

            entity.HasOne(d => d.OwnerNrNavigation).WithMany(p => p.PartPics)
                .HasForeignKey(d => d.OwnerNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Sixteen references. The MatchC, MatchCmode, MatchM, Sense and SpinDir references each
        // name their own collection (e.g. PartsMatchC1Navigation), which keeps every reference a
        // separate relation even where several end on the same type.
        modelBuilder.Entity<Parts>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Parts");

            entity.HasOne(d => d.Group).WithMany(p => p.Parts)
                .HasForeignKey(d => d.GroupId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MaskNrNavigation).WithMany(p => p.Parts)
                .HasForeignKey(d => d.MaskNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchC1Navigation).WithMany(p => p.PartsMatchC1Navigation)
                .HasForeignKey(d => d.MatchC1)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchC2Navigation).WithMany(p => p.PartsMatchC2Navigation)
                .HasForeignKey(d => d.MatchC2)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchC3Navigation).WithMany(p => p.PartsMatchC3Navigation)
                .HasForeignKey(d => d.MatchC3)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchCmode1Navigation).WithMany(p => p.PartsMatchCmode1Navigation)
                .HasForeignKey(d => d.MatchCmode1)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchCmode2Navigation).WithMany(p => p.PartsMatchCmode2Navigation)
                .HasForeignKey(d => d.MatchCmode2)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchCmode3Navigation).WithMany(p => p.PartsMatchCmode3Navigation)
                .HasForeignKey(d => d.MatchCmode3)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchM1Navigation).WithMany(p => p.PartsMatchM1Navigation)
                .HasForeignKey(d => d.MatchM1)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatchMmode1Navigation).WithMany(p => p.PartsMatchMmode1Navigation)
                .HasForeignKey(d => d.MatchMmode1)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.OwnerNrNavigation).WithMany(p => p.Parts)
                .HasForeignKey(d => d.OwnerNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.PartPic).WithMany(p => p.Parts)
                .HasForeignKey(d => d.PartPicId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.SenseNavigation).WithMany(p => p.PartsSenseNavigation)
                .HasForeignKey(d => d.Sense)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.SpinDirNavigation).WithMany(p => p.PartsSpinDirNavigation)
                .HasForeignKey(d => d.SpinDir)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.UclassNavigation).WithMany(p => p.Parts)
                .HasForeignKey(d => d.Uclass)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.WearPartNavigation).WithMany(p => p.Parts)
                .HasForeignKey(d => d.WearPart)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Defaults refer through MaskNr and MasksSubNr.
        modelBuilder.Entity<PartsDefaults>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("PartsDefaults");

            entity.HasOne(d => d.MaskNrNavigation).WithMany(p => p.PartsDefaults)
                .HasForeignKey(d => d.MaskNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MasksSubNrNavigation).WithMany(p => p.PartsDefaults)
                .HasForeignKey(d => d.MasksSubNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Keyed by (FieldName, MasksSubNr): one row per field name within a MasksSub entry.
        modelBuilder.Entity<PartsDimming>(entity =>
        {
            entity.HasKey(e => new { e.FieldName, e.MasksSubNr });

            entity.ToTable("PartsDimming");

            entity.HasOne(d => d.MasksSubNrNavigation).WithMany(p => p.PartsDimming)
                .HasForeignKey(d => d.MasksSubNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Same two references as PartsDefaults, with its own Nr key.
        modelBuilder.Entity<PartsValidation>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("PartsValidation");

            entity.HasOne(d => d.MaskNrNavigation).WithMany(p => p.PartsValidation)
                .HasForeignKey(d => d.MaskNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MasksSubNrNavigation).WithMany(p => p.PartsValidation)
                .HasForeignKey(d => d.MasksSubNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // The Rc tables share one shape: an Id key, ChangeFromState and ChangeToState, and a
        // reference to the changed row. The two state references land in separate collections
        // (ending in ChangeFromStateNavigation and ChangeToStateNavigation), which keeps them
        // apart.
        modelBuilder.Entity<Rcncfolders>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Rcncfolders");

            entity.HasOne(d => d.ChangeFromStateNavigation).WithMany(p => p.RcncfoldersChangeFromStateNavigation)
                .HasForeignKey(d => d.ChangeFromState)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ChangeToStateNavigation).WithMany(p => p.RcncfoldersChangeToStateNavigation)
                .HasForeignKey(d => d.ChangeToState)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcfoldersNrNavigation).WithMany(p => p.Rcncfolders)
                .HasForeignKey(d => d.NcfoldersNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<RcncobjectsFiles>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("RcncobjectsFiles");

            entity.HasOne(d => d.ChangeFromStateNavigation).WithMany(p => p.RcncobjectsFilesChangeFromStateNavigation)
                .HasForeignKey(d => d.ChangeFromState)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ChangeToStateNavigation).WithMany(p => p.RcncobjectsFilesChangeToStateNavigation)
                .HasForeignKey(d => d.ChangeToState)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.NcobjectsFilesNrNavigation).WithMany(p => p.RcncobjectsFiles)
                .HasForeignKey(d => d.NcobjectsFilesNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<Rcparts>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Rcparts");

            entity.HasOne(d => d.ChangeFromStateNavigation).WithMany(p => p.RcpartsChangeFromStateNavigation)
                .HasForeignKey(d => d.ChangeFromState)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ChangeToStateNavigation).WithMany(p => p.RcpartsChangeToStateNavigation)
                .HasForeignKey(d => d.ChangeToState)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.Part).WithMany(p => p.Rcparts)
                .HasForeignKey(d => d.PartId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // State ids are supplied, never generated.
        modelBuilder.Entity<Rcstates>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Rcstates");

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        modelBuilder.Entity<RctoolLists>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("RctoolLists");

            entity.HasOne(d => d.ChangeFromStateNavigation).WithMany(p => p.RctoolListsChangeFromStateNavigation)
                .HasForeignKey(d => d.ChangeFromState)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ChangeToStateNavigation).WithMany(p => p.RctoolListsChangeToStateNavigation)
                .HasForeignKey(d => d.ChangeToState)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolListsNrNavigation).WithMany(p => p.RctoolLists)
                .HasForeignKey(d => d.ToolListsNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<Rctools>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Rctools");

            entity.HasOne(d => d.ChangeFromStateNavigation).WithMany(p => p.RctoolsChangeFromStateNavigation)
                .HasForeignKey(d => d.ChangeFromState)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ChangeToStateNavigation).WithMany(p => p.RctoolsChangeToStateNavigation)
                .HasForeignKey(d => d.ChangeToState)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolsNrNavigation).WithMany(p => p.Rctools)
                .HasForeignKey(d => d.ToolsNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Four references; AccountNrFrom and AccountNrTo land in separately named collections, so
        // they stay two relations.
        modelBuilder.Entity<RoleActionAccounts>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("RoleActionAccounts");

            entity.HasOne(d => d.AccountNrFromNavigation).WithMany(p => p.RoleActionAccountsAccountNrFromNavigation)
                .HasForeignKey(d => d.AccountNrFrom)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.AccountNrToNavigation).WithMany(p => p.RoleActionAccountsAccountNrToNavigation)
                .HasForeignKey(d => d.AccountNrTo)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ActionTypeNrNavigation).WithMany(p => p.RoleActionAccounts)
                .HasForeignKey(d => d.ActionTypeNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.UserRole).WithMany(p => p.RoleActionAccounts)
                .HasForeignKey(d => d.UserRoleId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Key (SiteNr, PartId): a part is linked to a site once.
        modelBuilder.Entity<SiteParts>(entity =>
        {
            entity.HasKey(e => new { e.SiteNr, e.PartId });

            entity.ToTable("SiteParts");

            entity.HasOne(d => d.Part).WithMany(p => p.SiteParts)
                .HasForeignKey(d => d.PartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.SiteNrNavigation).WithMany(p => p.SiteParts)
                .HasForeignKey(d => d.SiteNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Key (SiteNr, UserRoleId): a role is linked to a site once.
        modelBuilder.Entity<SiteUserRoleLinks>(entity =>
        {
            entity.HasKey(e => new { e.SiteNr, e.UserRoleId });

            entity.ToTable("SiteUserRoleLinks");

            entity.HasOne(d => d.SiteNrNavigation).WithMany(p => p.SiteUserRoleLinks)
                .HasForeignKey(d => d.SiteNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.UserRole).WithMany(p => p.SiteUserRoleLinks)
                .HasForeignKey(d => d.UserRoleId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<Sites>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Sites");
        });

        modelBuilder.Entity<Standards>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Standards");
        });

        // Add-on rows refer through ApartId and ToolNr.
        modelBuilder.Entity<ToolAddOn>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("ToolAddOn");

            entity.HasOne(d => d.Apart).WithMany(p => p.ToolAddOn)
                .HasForeignKey(d => d.ApartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolNrNavigation).WithMany(p => p.ToolAddOn)
                .HasForeignKey(d => d.ToolNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Key (Tool, Coordinate): both are the foreign key properties themselves.
        modelBuilder.Entity<ToolCoordinateSystems>(entity =>
        {
            entity.HasKey(e => new { e.Tool, e.Coordinate });

            entity.ToTable("ToolCoordinateSystems");

            entity.HasOne(d => d.CoordinateNavigation).WithMany(p => p.ToolCoordinateSystems)
                .HasForeignKey(d => d.Coordinate)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolNavigation).WithMany(p => p.ToolCoordinateSystems)
                .HasForeignKey(d => d.Tool)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Six references (CurLoc, CurPlace, DefPlace, PrevLoc, PrevPlace, ToolNr); the first five
        // each have their own collection name, such as ToolDuplosCurLocNavigation.
        modelBuilder.Entity<ToolDuplos>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("ToolDuplos");

            entity.HasOne(d => d.CurLocNavigation).WithMany(p => p.ToolDuplosCurLocNavigation)
                .HasForeignKey(d => d.CurLoc)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.CurPlaceNavigation).WithMany(p => p.ToolDuplosCurPlaceNavigation)
                .HasForeignKey(d => d.CurPlace)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.DefPlaceNavigation).WithMany(p => p.ToolDuplosDefPlaceNavigation)
                .HasForeignKey(d => d.DefPlace)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.PrevLocNavigation).WithMany(p => p.ToolDuplosPrevLocNavigation)
                .HasForeignKey(d => d.PrevLoc)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.PrevPlaceNavigation).WithMany(p => p.ToolDuplosPrevPlaceNavigation)
                .HasForeignKey(d => d.PrevPlace)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolNrNavigation).WithMany(p => p.ToolDuplos)
                .HasForeignKey(d => d.ToolNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // ToolList rows refer through ToolListNr and ToolNr, and both principals list them in
        // collections named ToolList.
        modelBuilder.Entity<ToolList>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("ToolList");

            entity.HasOne(d => d.ToolListNrNavigation).WithMany(p => p.ToolList)
                .HasForeignKey(d => d.ToolListNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolNrNavigation).WithMany(p => p.ToolList)
                .HasForeignKey(d => d.ToolNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<ToolListAddOn>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("ToolListAddOn");

            entity.HasOne(d => d.Apart).WithMany(p => p.ToolListAddOn)
                .HasForeignKey(d => d.ApartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolListNrNavigation).WithMany(p => p.ToolListAddOn)
                .HasForeignKey(d => d.ToolListNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Key (ToolListTool, Coordinate); ToolListTool is also the foreign key of its reference.
        modelBuilder.Entity<ToolListCoordinateSystems>(entity =>
        {
            entity.HasKey(e => new { e.ToolListTool, e.Coordinate });

            entity.ToTable("ToolListCoordinateSystems");

            entity.HasOne(d => d.CoordinateNavigation).WithMany(p => p.ToolListCoordinateSystems)
                .HasForeignKey(d => d.Coordinate)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolListToolNavigation).WithMany(p => p.ToolListCoordinateSystems)
                .HasForeignKey(d => d.ToolListTool)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Tool lists refer through MachineNr and MatClassNr.
        modelBuilder.Entity<ToolLists>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("ToolLists");

            entity.HasOne(d => d.MachineNrNavigation).WithMany(p => p.ToolLists)
                .HasForeignKey(d => d.MachineNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MatClassNrNavigation).WithMany(p => p.ToolLists)
                .HasForeignKey(d => d.MatClassNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Key (MasterNr, SubNr): a sub entry appears once under a master. The two references name
        // separate collections, so the master side and the sub side stay distinct relations.
        modelBuilder.Entity<ToolMulti>(entity =>
        {
            entity.HasKey(e => new { e.MasterNr, e.SubNr });

            entity.ToTable("ToolMulti");

            entity.HasOne(d => d.MasterNrNavigation).WithMany(p => p.ToolMultiMasterNrNavigation)
                .HasForeignKey(d => d.MasterNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.SubNrNavigation).WithMany(p => p.ToolMultiSubNrNavigation)
                .HasForeignKey(d => d.SubNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Key (Tool, Pos, Coordinate): one coordinate row per tool position and coordinate.
        modelBuilder.Entity<ToolPartCoordinateSystems>(entity =>
        {
            entity.HasKey(e => new { e.Tool, e.Pos, e.Coordinate });

            entity.ToTable("ToolPartCoordinateSystems");

            entity.HasOne(d => d.CoordinateNavigation).WithMany(p => p.ToolPartCoordinateSystems)
                .HasForeignKey(d => d.Coordinate)
                .OnDelete(DeleteBehavior.ClientSetNull);

            // The composite foreign key is matched by position to the ToolParts key: Tool goes to
            // ToolNr and Pos to Pos, so the order here must follow the order of HasKey in
            // ToolParts.
            entity.HasOne(d => d.ToolParts).WithMany(p => p.ToolPartCoordinateSystems)
                .HasForeignKey(d => new { d.Tool, d.Pos })
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Key (ToolNr, Pos): one row per position on a tool, e.g. tool 12 holds at most one row at
        // Pos 1; this is also the principal key for the composite key above.
        modelBuilder.Entity<ToolParts>(entity =>
        {
            entity.HasKey(e => new { e.ToolNr, e.Pos });

            entity.ToTable("ToolParts");

            entity.HasOne(d => d.Part).WithMany(p => p.ToolParts)
                .HasForeignKey(d => d.PartId)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.ToolNrNavigation).WithMany(p => p.ToolParts)
                .HasForeignKey(d => d.ToolNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Five references from Tools, through ClassNr, CoolentType, MachineNr, MaskNr and
        // StockState.
        modelBuilder.Entity<Tools>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("Tools");

            entity.HasOne(d => d.ClassNrNavigation).WithMany(p => p.Tools)
                .HasForeignKey(d => d.ClassNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.CoolentTypeNavigation).WithMany(p => p.Tools)
                .HasForeignKey(d => d.CoolentType)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MachineNrNavigation).WithMany(p => p.Tools)
                .HasForeignKey(d => d.MachineNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.MaskNrNavigation).WithMany(p => p.Tools)
                .HasForeignKey(d => d.MaskNr)
                .OnDelete(DeleteBehavior.ClientSetNull);

            entity.HasOne(d => d.StockStateNavigation).WithMany(p => p.Tools)
                .HasForeignKey(d => d.StockState)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // The TypeOf tables are lookups with supplied ids that are never generated.
        modelBuilder.Entity<TypeOfAssemblyState>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("TypeOfAssemblyState");

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        modelBuilder.Entity<TypeOfAxisOrder>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("TypeOfAxisOrder");

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        modelBuilder.Entity<TypeOfCsiso>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("TypeOfCsiso");

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        modelBuilder.Entity<TypeOfCut>(entity =>
        {
            entity.HasKey(e => e.Nr);

            entity.ToTable("TypeOfCut");

            entity.Property(e => e.Nr).ValueGeneratedNever();

            // C# does not let a member share the name of its class, so the property is TypeOfCut1
            // and this line maps it back to the TypeOfCut column.
            entity.Property(e => e.TypeOfCut1).HasColumnName("TypeOfCut");
        });

        modelBuilder.Entity<TypeOfJobMaster>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("TypeOfJobMaster");

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        modelBuilder.Entity<TypeOfLogisticsState>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("TypeOfLogisticsState");

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        modelBuilder.Entity<TypeOfMatchMode>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("TypeOfMatchMode");

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        modelBuilder.Entity<TypeOfRotation>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("TypeOfRotation");

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        modelBuilder.Entity<TypeOfWearPart>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("TypeOfWearPart");

            entity.Property(e => e.Id).ValueGeneratedNever();
        });

        // Workstations refer through SiteNr.
        modelBuilder.Entity<Workstations>(entity =>
        {
            entity.HasKey(e => e.WorkstationId);

            entity.ToTable("Workstations");

            entity.HasOne(d => d.SiteNrNavigation).WithMany(p => p.Workstations)
                .HasForeignKey(d => d.SiteNr)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        modelBuilder.Entity<Wtdata>(entity =>
        {
            // Keyless: rows can be queried but are not tracked, so EF Core cannot update or delete
            // them.
            entity.HasNoKey();

            entity.ToTable("Wtdata");
        });

        // Key (Wtguid, Id); rows refer through AppUserId.
        modelBuilder.Entity<Wtdidlist>(entity =>
        {
            entity.HasKey(e => new { e.Wtguid, e.Id });

            entity.ToTable("Wtdidlist");

            entity.HasOne(d => d.AppUser).WithMany(p => p.Wtdidlist)
                .HasForeignKey(d => d.AppUserId)
                .OnDelete(DeleteBehavior.ClientSetNull);
        });

        // Key (Wtguid, Nr), with no relations.
        modelBuilder.Entity<WtdnctextFile>(entity =>
        {
            entity.HasKey(e => new { e.Wtguid, e.Nr });

            entity.ToTable("WtdnctextFile");
        });

        // Runs after every block above, so a setting made there replaces the same setting made
        // here, because Fluent API calls keep the last value set.
        OnModelCreatingPartial(modelBuilder);
    }
}
