/*
 * Fluent configuration for the WTDataContext model, covering links and table options that
 * conventions do not infer: two account links on Actions, a self-referencing location tree, a
 * one-to-one shape for LocationPlaceDuplo and a save option for ToolDuplos.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;

namespace LanriNor.Data;

public partial class WTDataContext : DbContext
{
    private void OnModelCreatingPartial(ModelBuilder modelBuilder)
    {
        // Actions points to the account type twice, so each foreign key gets its own navigation
        // and inverse collection; NoAction keeps the database from cascading deletes, avoiding two
        // cascade paths into one table, which SQL Server rejects.
        modelBuilder.Entity<Actions>()
            .HasOne(e => e.AccountNrFromNavigation)
            .WithMany(e => e.ActionsFrom)
            .OnDelete(DeleteBehavior.NoAction)
            .HasForeignKey(e => e.AccountNrFrom)
            ;
        
        modelBuilder.Entity<Actions>()
            .HasOne(e => e.AccountNrToNavigation)
            .WithMany(e => e.ActionsTo)
            .OnDelete(DeleteBehavior.NoAction)
            .HasForeignKey(e => e.AccountNrTo)
            ;
        
        modelBuilder.Entity<Actions>()
            .HasOne(e => e.CommissionNrNavigation)
            .WithMany(e => e.Actions)
            .OnDelete(DeleteBehavior.NoAction)
            .HasForeignKey(e => e.CommissionNr)
            ;
        
        modelBuilder.Entity<Actions>()
            .HasOne(e => e.AddressNrNavigation)
            .WithMany(e => e.Actions)
            .OnDelete(DeleteBehavior.NoAction)
            .HasForeignKey(e => e.AddressNr)
            ;
        
        modelBuilder.Entity<Locations>(entity =>
        {
            entity.Property(x => x.LocationId).UseIdentityColumn(1);
            entity.Property(x => x.LocationId).ValueGeneratedOnAdd();
            // Has no inverse collection; Restrict blocks deleting a location that still has child
            // locations.
            entity.HasOne(e => e.UpLocation)
                .WithMany()
                .HasForeignKey(l => l.UpLocationId)
                .OnDelete(DeleteBehavior.Restrict);
        });
        
        modelBuilder.Entity<LocationPlaceDuplo>(entity =>
        {
            entity.ToView(null);
            // LocationId is both key and foreign key to Locations, so each location has at most
            // one such row.
            entity.HasKey(x => x.LocationId);
            entity.HasOne(x => x.Location).WithOne().HasForeignKey<LocationPlaceDuplo>(x => x.LocationId);
            entity.HasOne(x => x.Place).WithOne(p => p.LocationPlaceDuplo).HasPrincipalKey<LocationPlaces>(x => x.Id);
            entity.HasOne(x => x.ToolDuplo).WithOne(p => p.LocationPlaceDuplo).HasPrincipalKey<ToolDuplos>(x => x.Id);
        });
        modelBuilder.Entity<ToolDuplos>(entity =>
        {
            // Stops EF from using an OUTPUT clause when saving ToolDuplos rows; SQL Server refuses
            // a plain OUTPUT clause on tables that have triggers.
            entity.ToTable(t => t.UseSqlOutputClause(false));
        });
    }
}
