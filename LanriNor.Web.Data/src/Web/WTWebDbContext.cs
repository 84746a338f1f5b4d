using Microsoft.EntityFrameworkCore;

namespace LanriNor.Data.Web;

/// <summary>
/// The web app's own database (dashboards, their permissions and stored user configs), beside
/// the tool database WTDataContext. Provider and connection string come from the options.
/// </summary>
public partial class WTWebDbContext : DbContext
{
    public WTWebDbContext(DbContextOptions<WTWebDbContext> options) : base(options) { }

    public virtual DbSet<UserData> UserDatas { get; set; }

    public virtual DbSet<Permission> Permissions { get; set; }

    public virtual DbSet<Dashboard> Dashboards { get; set; }

    public virtual DbSet<DashboardItem> DashboardItems { get; set; }

    public virtual DbSet<DashboardCategory> DashboardCategories { get; set; }

    /// <summary>
    /// The set of any entity of this context, for callers generic over the entity type.
    /// </summary>
    public DbSet<T> DbSet<T>() where T : class => Set<T>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<UserData>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("UserDatas");
        });

        modelBuilder.Entity<Permission>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Permissions");
        });

        modelBuilder.Entity<DashboardCategory>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("DashboardCategories");
        });

        modelBuilder.Entity<Dashboard>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("Dashboards");

            entity.HasMany(d => d.Categories).WithMany(p => p.Dashboards)
                .UsingEntity(j => j.ToTable("DashboardCategoryDashboards"));
        });

        modelBuilder.Entity<DashboardItem>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.ToTable("DashboardItems");

            entity.HasOne(d => d.Dashboard).WithMany(p => p.Items)
                .HasForeignKey(d => d.DashboardId)
                .OnDelete(DeleteBehavior.Cascade);
        });
    }
}
