using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;

namespace LanriNor.Data;

/// <summary>
/// Declares a blank trigger on every mapped table that declares none yet, so EF treats the table
/// as triggered and avoids the OUTPUT clause on save.
/// </summary>
public class BlankTriggerAddingConvention : IModelFinalizingConvention
{
    public virtual void ProcessModelFinalizing(IConventionModelBuilder modelBuilder, IConventionContext<IConventionModelBuilder> context)
    {
        var entityTypes = modelBuilder.Metadata.GetEntityTypes();
        foreach (var entityType in entityTypes)
        {
            // Null for entities without a table mapping, such as those mapped to views only; these
            // are skipped.
            var table = StoreObjectIdentifier.Create(entityType, StoreObjectType.Table);
            if (table != null 
                && entityType.GetDeclaredTriggers().All(t => t.GetDatabaseName(table.Value) == null))
            {
                // In TPH derived types share the base table, so only the base type or a non-TPH
                // type adds the trigger, avoiding duplicates.
                if (entityType.BaseType == null
                    || entityType.GetMappingStrategy() != "TPH")
                    entityType.Builder.HasTrigger(table.Value.Name + "_Trigger", false);
            }

            // Entity splitting maps one entity to several tables; each fragment table gets its own
            // trigger when none is declared there.
            foreach (var fragment in entityType.GetMappingFragments(StoreObjectType.Table))
            {
                if (entityType.GetDeclaredTriggers().All(
                        t => t.GetDatabaseName(fragment.StoreObject) == null))
                    entityType.Builder.HasTrigger(fragment.StoreObject.Name + "_Trigger", false);
            }
        }
    }
}
