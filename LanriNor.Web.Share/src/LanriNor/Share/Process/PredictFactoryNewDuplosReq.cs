/*
 * Carries a request of two values, a target time and a root location id, as a mutable F# record.
 * CLIMutable adds the parameterless constructor and the property setters, which serializers and
 * model binders use to create an instance and fill it property by property. Comparison, equality
 * and hashing are written out inline over both fields, ordering by time first and location second.
 */
namespace LanriNor.Share.Process;

using System;
using Microsoft.FSharp.Core;


[Microsoft.FSharp.Core.CLIMutable]
[System.Serializable]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class PredictFactoryNewDuplosReq
    : System.IEquatable<PredictFactoryNewDuplosReq>, System.Collections.IStructuralEquatable,
        System.IComparable<PredictFactoryNewDuplosReq>, System.IComparable, System.Collections.IStructuralComparable
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal DateTime desiredTime;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int rootLocationId;

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public DateTime TargetTime
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => desiredTime;
        [System.Diagnostics.DebuggerNonUserCode]
        set => desiredTime = value;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int RootLocation
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => rootLocationId;
        [System.Diagnostics.DebuggerNonUserCode]
        set => rootLocationId = value;
    }

    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PredictFactoryNewDuplosReq))]
    public PredictFactoryNewDuplosReq(DateTime targetTime, int rootLocation)
    {
        this.desiredTime = targetTime;
        this.rootLocationId = rootLocation;
    }

    /// <summary>
    /// Starts from DateTime ticks 0, which is DateTime.MinValue, and location 0; any property the
    /// caller never sets keeps these values.
    /// </summary>
    public PredictFactoryNewDuplosReq()
      : this(new DateTime(0L), 0)
    {
    }

    public override string ToString()
    {
        // Renders both fields by name through F#'s structured %+A format.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PredictFactoryNewDuplosReq, string>>(
            new PrintfFormat<FSharpFunc<PredictFactoryNewDuplosReq, string>, Unit, string, string, PredictFactoryNewDuplosReq>("%+A")).Invoke(this);
    }

    public int CompareTo(PredictFactoryNewDuplosReq obj)
    {
        if (this == null)
        {
            // Two nulls compare as 0, and a null argument makes this instance sort after it.
            return (object)obj == null ? 0 : -1;
        }
        else
        {
            if ((object)obj == null)
                return 1;
            // Time decides first: an earlier TargetTime sorts before a later one whatever the
            // locations. DateTime comparison looks at ticks only, so Kind plays no part.
            int result = LanguagePrimitives.GenericComparer.Compare(desiredTime, obj.desiredTime);
            if (result == 0)
            {
                // Only equal times fall through here; the same time with locations 2 and 7 gives a
                // negative result.
                result = LanguagePrimitives.GenericComparer.Compare(rootLocationId, obj.rootLocationId);
            }

            return result;
        }
    }

    public int CompareTo(object obj)
    {
        // A null argument passes the cast and gets 1; another type throws InvalidCastException.
        return this.CompareTo((PredictFactoryNewDuplosReq)obj);
    }

    /// <summary>
    /// The caller's comparer is not used; both fields still go through the generic comparer, so the
    /// result matches the typed overload.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        PredictFactoryNewDuplosReq obj2 = (PredictFactoryNewDuplosReq)obj;
        if (this == null)
        {
            return (object)((PredictFactoryNewDuplosReq)obj) == null ? 0 : -1;
        }
        else
        {
            if ((PredictFactoryNewDuplosReq)obj == null)
                return 1;
            int result = LanguagePrimitives.GenericComparer.Compare(desiredTime, obj2.desiredTime);
            if (result == 0)
            {
                result = LanguagePrimitives.GenericComparer.Compare(rootLocationId, obj2.rootLocationId);
            }

            return result;
        }
    }

    /// <summary>
    /// Setters change the fields this hash reads, so an instance mutated while it is a dictionary
    /// key or set member will no longer be found under its old hash.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (this == null)
            return 0;
        int hash = 0;
        // Fields are mixed in reverse declaration order, location first and then time. Starting
        // from 0, location 5 gives -1640531527 + 5 = -1640531522, which the next step shifts and
        // folds into the time's hash.
        hash = -1640531527 + (rootLocationId + ((hash << 6) + (hash >> 2)));
        // The comparer is applied only to the time; the location enters as its raw int.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, desiredTime) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(PredictFactoryNewDuplosReq obj, System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return (object)obj == null;
        }
        else
        {
            // Both fields must match. DateTime.Equals compares ticks, so times with equal ticks
            // but different Kind count as equal, and the comparer is never consulted.
            return (object)obj != null && DateTime.Equals(desiredTime, obj.desiredTime) && rootLocationId == obj.rootLocationId;
        }
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        PredictFactoryNewDuplosReq obj2 = this;
        return obj is PredictFactoryNewDuplosReq &&
               obj2.Equals((PredictFactoryNewDuplosReq)obj, comp);
    }

    public bool Equals(PredictFactoryNewDuplosReq obj)
    {
        if (this == null)
        {
            return (object)obj == null;
        }
        else
        {
            // Same test as the comparer overload, so both equality paths always agree.
            return (object)obj != null && DateTime.Equals(desiredTime, obj.desiredTime) && rootLocationId == obj.rootLocationId;
        }
    }

    public override bool Equals(object obj)
    {
        // A null or foreign-typed argument yields false.
        return obj is PredictFactoryNewDuplosReq && this.Equals((PredictFactoryNewDuplosReq)obj);
    }
}
