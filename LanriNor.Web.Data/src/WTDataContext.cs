/*
 * Defines the Entity Framework Core context through which the application queries and saves its
 * data, with one DbSet property per entity type: accounts and user rights, parts, tools, jobs, NC
 * folders and many lookup tables. An instance gets its options from the caller, usually dependency
 * injection, because OnConfiguring adds nothing of its own. When EF Core first builds the model
 * for this context type, ConfigureConventions registers BlankTriggerAddingConvention alongside the
 * default conventions, so it applies to every entity type here. By default the built model is
 * cached and reused by later instances, so the convention runs once per model rather than once per
 * context.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;

namespace LanriNor.Data;

public partial class WTDataContext : DbContext
{
    /// <summary>
    /// EF Core calls this before it builds the model. Changes made here reach every entity type
    /// found from the DbSet properties below, because conventions act while the model is built
    /// rather than on each query.
    /// </summary>
    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        // Calling the base first keeps whatever conventions the base class sets up. The extra
        // convention is then added to that set rather than replacing any default.
        base.ConfigureConventions(configurationBuilder);
        // Conventions.Add takes a factory that receives a service provider. The lambda ignores it
        // and returns a new BlankTriggerAddingConvention, so the convention needs no injected
        // services.
        configurationBuilder.Conventions.Add(_ => new BlankTriggerAddingConvention());
    }
    /// <summary>
    /// Nothing is added to the options here, so the database provider and connection must already
    /// be set in the options passed to the constructor. A context built with options that name no
    /// provider fails when it is first used.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        base.OnConfiguring(optionsBuilder);
    }
    /// <summary>
    /// Taking the generic DbContextOptions&lt;WTDataContext&gt; rather than the non-generic type
    /// ties the options to this context. An application that registers several contexts with
    /// AddDbContext therefore hands each one its own configuration.
    /// </summary>
    public WTDataContext(DbContextOptions<WTDataContext> options) : base(options) { }

    /// <summary>
    /// EF Core assigns each of these DbSet properties when the context is constructed, which is why
    /// they keep public setters. Every entity type listed is included in the model, and by default
    /// its table takes the property's name. The properties are virtual so test code can substitute
    /// them, for example with a mocking library.
    /// </summary>
    public virtual DbSet<AccountTypes> AccountTypes { get; set; }

    public virtual DbSet<Accounts> Accounts { get; set; }

    public virtual DbSet<ActionTypes> ActionTypes { get; set; }

    public virtual DbSet<Actions> Actions { get; set; }

    public virtual DbSet<Addresses> Addresses { get; set; }

    public virtual DbSet<AppRoleRightLinks> AppRoleRightLinks { get; set; }

    public virtual DbSet<AppSettings> AppSettings { get; set; }

    public virtual DbSet<AppUserRights> AppUserRights { get; set; }

    public virtual DbSet<AppUserRoleLinks> AppUserRoleLinks { get; set; }

    public virtual DbSet<AppUserRoles> AppUserRoles { get; set; }

    public virtual DbSet<AppUserSelections> AppUserSelections { get; set; }

    public virtual DbSet<AppUserSettings> AppUserSettings { get; set; }

    public virtual DbSet<AppUsers> AppUsers { get; set; }

    public virtual DbSet<Cams> Cams { get; set; }

    public virtual DbSet<Camtools> Camtools { get; set; }

    public virtual DbSet<ClassGroups1> ClassGroups1 { get; set; }

    public virtual DbSet<ClassGroups2> ClassGroups2 { get; set; }

    public virtual DbSet<Classes> Classes { get; set; }

    public virtual DbSet<Commissions> Commissions { get; set; }

    public virtual DbSet<CoolentTypes> CoolentTypes { get; set; }

    public virtual DbSet<CoordinateAttachment> CoordinateAttachment { get; set; }

    public virtual DbSet<CoordinateTypes> CoordinateTypes { get; set; }

    public virtual DbSet<CoordinatesBase> CoordinatesBase { get; set; }

    public virtual DbSet<CustomData> CustomData { get; set; }

    public virtual DbSet<CutData> CutData { get; set; }

    public virtual DbSet<DataPaths> DataPaths { get; set; }

    public virtual DbSet<EntityLog> EntityLog { get; set; }

    public virtual DbSet<Filters> Filters { get; set; }

    public virtual DbSet<FiltersOrder> FiltersOrder { get; set; }

    public virtual DbSet<Groups> Groups { get; set; }

    public virtual DbSet<JobAddOn> JobAddOn { get; set; }

    public virtual DbSet<JobDuplos> JobDuplos { get; set; }

    public virtual DbSet<JobMaster> JobMaster { get; set; }

    public virtual DbSet<JobStatus> JobStatus { get; set; }

    public virtual DbSet<JobSteps> JobSteps { get; set; }

    public virtual DbSet<Jobs> Jobs { get; set; }

    public virtual DbSet<Licenses> Licenses { get; set; }

    public virtual DbSet<LocationPlaces> LocationPlaces { get; set; }

    public virtual DbSet<LocationTypes> LocationTypes { get; set; }

    public virtual DbSet<Locations> Locations { get; set; }

    public virtual DbSet<Machines> Machines { get; set; }

    public virtual DbSet<Masks> Masks { get; set; }

    public virtual DbSet<MasksSub> MasksSub { get; set; }

    public virtual DbSet<MatClasses> MatClasses { get; set; }

    public virtual DbSet<MatGroups1> MatGroups1 { get; set; }

    public virtual DbSet<MatGroups2> MatGroups2 { get; set; }

    public virtual DbSet<MatchCodes> MatchCodes { get; set; }

    public virtual DbSet<Materials> Materials { get; set; }

    public virtual DbSet<NcfolderStati> NcfolderStati { get; set; }

    public virtual DbSet<Ncfolders> Ncfolders { get; set; }

    public virtual DbSet<NcfoldersObjectsFiles> NcfoldersObjectsFiles { get; set; }

    public virtual DbSet<NcmachineEditors> NcmachineEditors { get; set; }

    public virtual DbSet<NcmachinePath> NcmachinePath { get; set; }

    public virtual DbSet<Ncmachines> Ncmachines { get; set; }

    public virtual DbSet<NcobjectTypeVerbs> NcobjectTypeVerbs { get; set; }

    public virtual DbSet<NcobjectTypes> NcobjectTypes { get; set; }

    public virtual DbSet<NcobjectVerbs> NcobjectVerbs { get; set; }

    public virtual DbSet<NcobjectsFiles> NcobjectsFiles { get; set; }

    public virtual DbSet<Ncports> Ncports { get; set; }

    public virtual DbSet<NcroleFolderStati> NcroleFolderStati { get; set; }

    public virtual DbSet<NcroleMachines> NcroleMachines { get; set; }

    public virtual DbSet<NcroleObjectTypeVerbs> NcroleObjectTypeVerbs { get; set; }

    public virtual DbSet<NcroleObjectTypes> NcroleObjectTypes { get; set; }

    public virtual DbSet<NoteNcfolders> NoteNcfolders { get; set; }

    public virtual DbSet<NoteParts> NoteParts { get; set; }

    public virtual DbSet<NoteToolLists> NoteToolLists { get; set; }

    public virtual DbSet<NoteTools> NoteTools { get; set; }

    /// <summary>
    /// Owner, like EntityLog and CutData, is singular. Under default naming the table name follows
    /// the property name exactly as written, so renaming a property here without other
    /// configuration also renames the mapped table.
    /// </summary>
    public virtual DbSet<Owner> Owner { get; set; }

    public virtual DbSet<PartAddOn> PartAddOn { get; set; }

    public virtual DbSet<PartCoordinateSystems> PartCoordinateSystems { get; set; }

    public virtual DbSet<PartPics> PartPics { get; set; }

    public virtual DbSet<Parts> Parts { get; set; }

    public virtual DbSet<PartsDefaults> PartsDefaults { get; set; }

    public virtual DbSet<PartsDimming> PartsDimming { get; set; }

    public virtual DbSet<PartsValidation> PartsValidation { get; set; }

    public virtual DbSet<Rcncfolders> Rcncfolders { get; set; }

    public virtual DbSet<RcncobjectsFiles> RcncobjectsFiles { get; set; }

    public virtual DbSet<Rcparts> Rcparts { get; set; }

    public virtual DbSet<Rcstates> Rcstates { get; set; }

    public virtual DbSet<RctoolLists> RctoolLists { get; set; }

    public virtual DbSet<Rctools> Rctools { get; set; }

    public virtual DbSet<RoleActionAccounts> RoleActionAccounts { get; set; }

    public virtual DbSet<SiteParts> SiteParts { get; set; }

    public virtual DbSet<SiteUserRoleLinks> SiteUserRoleLinks { get; set; }

    public virtual DbSet<Sites> Sites { get; set; }

    public virtual DbSet<Standards> Standards { get; set; }

    public virtual DbSet<ToolAddOn> ToolAddOn { get; set; }

    public virtual DbSet<ToolCoordinateSystems> ToolCoordinateSystems { get; set; }

    public virtual DbSet<ToolDuplos> ToolDuplos { get; set; }

    public virtual DbSet<ToolList> ToolList { get; set; }

    public virtual DbSet<ToolListAddOn> ToolListAddOn { get; set; }

    public virtual DbSet<ToolListCoordinateSystems> ToolListCoordinateSystems { get; set; }

    public virtual DbSet<ToolLists> ToolLists { get; set; }

    public virtual DbSet<ToolMulti> ToolMulti { get; set; }

    public virtual DbSet<ToolPartCoordinateSystems> ToolPartCoordinateSystems { get; set; }

    public virtual DbSet<ToolParts> ToolParts { get; set; }

    public virtual DbSet<Tools> Tools { get; set; }

    public virtual DbSet<TypeOfAssemblyState> TypeOfAssemblyState { get; set; }

    public virtual DbSet<TypeOfAxisOrder> TypeOfAxisOrder { get; set; }

    public virtual DbSet<TypeOfCsiso> TypeOfCsiso { get; set; }

    public virtual DbSet<TypeOfCut> TypeOfCut { get; set; }

    public virtual DbSet<TypeOfJobMaster> TypeOfJobMaster { get; set; }

    public virtual DbSet<TypeOfLogisticsState> TypeOfLogisticsState { get; set; }

    public virtual DbSet<TypeOfMatchMode> TypeOfMatchMode { get; set; }

    public virtual DbSet<TypeOfRotation> TypeOfRotation { get; set; }

    public virtual DbSet<TypeOfWearPart> TypeOfWearPart { get; set; }

    public virtual DbSet<Workstations> Workstations { get; set; }

    public virtual DbSet<Wtdata> Wtdata { get; set; }

    public virtual DbSet<Wtdidlist> Wtdidlist { get; set; }

    /// <summary>
    /// Adding another DbSet property like these is enough for EF Core to include a new entity type
    /// in the model. With default naming, that type maps to a table named after the property.
    /// </summary>
    public virtual DbSet<WtdnctextFile> WtdnctextFile { get; set; }
}
