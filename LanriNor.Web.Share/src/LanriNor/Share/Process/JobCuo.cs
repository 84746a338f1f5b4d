/*
 * Holds one job as an immutable F# record: the constructor sets eleven fields once and read-only
 * properties expose them. Ordering and comparer-based equality check the id and then the order
 * number locally. Anything left undecided goes to the shared Comparers.RecordComparers helpers,
 * which receive this instance, the other instance and, where given, the caller's comparer. Hashing
 * is delegated wholly to the same helper set. DefaultValue builds a fresh placeholder job on each
 * read, and ToString renders the record with F# structured formatting.
 */
namespace LanriNor.Share.Process;

using System;
using Microsoft.FSharp.Core;

[System.Serializable]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class JobCuo : System.IEquatable<JobCuo>, System.Collections.IStructuralEquatable, System.IComparable<JobCuo>, System.IComparable, System.Collections.IStructuralComparable
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int jobId;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string orderNumber;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int statusCode;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int quantity;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpOption<string> remark;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int machineLocationId;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpOption<int> toolCartKey;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpOption<int> folderNumber;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int toolListNumber;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal System.DateTime preparationDate;
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal System.DateTime completionDate;

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int Id
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => jobId;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string OrderNo
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => orderNumber;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int Status
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => statusCode;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public int Qty
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => quantity;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public FSharpOption<string> Rem
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => remark;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public int MlocationId
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => machineLocationId;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    public FSharpOption<int> ToolCartId
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => toolCartKey;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
    public FSharpOption<int> NcfolderNr
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => folderNumber;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
    public int ToolListNr
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => toolListNumber;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
    public DateTime PrepDate
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => preparationDate;
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
    public DateTime EndDate
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get => completionDate;
    }

    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(JobCuo))]
    public JobCuo(int id, string orderNo, int status, int qty, FSharpOption<string> rem, int mlocationId, FSharpOption<int> toolCartId, FSharpOption<int> ncfolderNr, int toolListNr, DateTime prepDate, DateTime endDate)
    {
        this.jobId = id;
        this.orderNumber = orderNo;
        this.statusCode = status;
        this.quantity = qty;
        this.remark = rem;
        this.machineLocationId = mlocationId;
        this.toolCartKey = toolCartId;
        this.folderNumber = ncfolderNr;
        this.toolListNumber = toolListNr;
        this.preparationDate = prepDate;
        this.completionDate = endDate;
    }

    /// <summary>
    /// Builds a new instance on every read, so callers never share one object. The prep date is the
    /// current local time and the end date a second clock read plus one hour; status is 10,
    /// quantity 100, the order number empty, and remark, tool cart and folder are all None.
    /// </summary>
    public static JobCuo DefaultValue =>
        new(0, string.Empty, 10, 100, null, 0, null, null, 0, DateTime.Now, DateTime.Now.AddHours(1));

    public override string ToString()
    {
        // %+A is F#'s structured format, printing each record field by name; the format object is
        // built anew on every call.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<JobCuo, string>>(
            new PrintfFormat<FSharpFunc<JobCuo, string>, Unit, string, string, JobCuo>("%+A")).Invoke(this);
    }

    public int CompareTo(JobCuo obj)
    {
        if (this == null)
        {
            return (object)obj == null ? 0 : -1;
        }
        else
        {
            // Any instance sorts after null, and two nulls compare as equal, matching F#'s rule
            // for records.
            if ((object)obj == null)
                return 1;
            // Ids decide first: ids 3 and 5 give a negative result whatever the other fields hold.
            int result = LanguagePrimitives.GenericComparer.Compare(jobId, obj.jobId);
            if (result == 0)
            {
                // The order number decides only when ids are equal, compared ordinally by UTF-16
                // code. "A100" sorts before "a100" because 'A' (65) is below 'a' (97), and a null
                // order number sorts before any non-null one.
                result = string.CompareOrdinal(orderNumber, obj.orderNumber);
                if (result == 0)
                {
                    // Ties on both keys go to the shared deep comparison with no comparer; the
                    // order of the remaining fields is set there.
                    result = Comparers.RecordComparers.CompareJobDeep(this, obj, null);
                }
            }

            return result;
        }
    }

    public int CompareTo(object obj)
    {
        // The cast lets a null argument through, which then gets 1 from the typed overload; an
        // object of another type throws InvalidCastException.
        return CompareTo((JobCuo)obj);
    }

    /// <summary>
    /// Same key order as the typed overload, but the caller's comparer reaches only the deep step;
    /// id and order number still use the generic comparer and ordinal string order.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        JobCuo obj2 = (JobCuo)obj;
        if (this == null)
        {
            return (object)((JobCuo)obj) == null ? 0 : -1;
        }
        else
        {
            if ((JobCuo)obj == null)
                return 1;
            int result = LanguagePrimitives.GenericComparer.Compare(jobId, obj2.jobId);
            if (result == 0)
            {
                result = string.CompareOrdinal(orderNumber, obj2.orderNumber);
                if (result == 0)
                {
                    result = Comparers.RecordComparers.CompareJobDeepWithComparer(comp, this, obj2, null);
                }
            }

            return result;
        }
    }

    /// <summary>
    /// The hash comes wholly from HashJob with the given comparer. Jobs that compare equal must
    /// hash alike, so any change to the equality helpers needs a matching change there.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        return this == null
            ? 0
            : Comparers.RecordComparers.HashJob(comp, this, null);
    }

    public override int GetHashCode()
    {
        // Uses F#'s generic equality comparer, so plain hashing follows the same path as
        // structural hashing.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Cheap keys come first: a differing id, or an order number that differs under ordinal
    /// equality (null equals only null), returns false before the helper runs with the caller's
    /// comparer.
    /// </summary>
    public bool Equals(JobCuo obj, System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return (object)obj == null;
        }
        else
        {
            if ((object)obj == null)
                return false;
            return jobId == obj.jobId
                   && string.Equals(orderNumber, obj.orderNumber)
                   && Comparers.RecordComparers.JobEqualsWithComparer(this, obj, comp, null);
        }
    }

    /// <summary>
    /// Any object that is not a JobCuo, null included, is unequal; otherwise the typed comparer
    /// overload decides.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        JobCuo obj2 = this;
        return obj is JobCuo && obj2.Equals((JobCuo)obj, comp);
    }

    public bool Equals(JobCuo obj)
    {
        if (this == null)
        {
            return (object)obj == null;
        }
        else
        {
            if ((object)obj == null)
                return false;
            // Returns false on a differing id, and otherwise leaves every other field, order
            // number included, to JobValueEquals.
            return jobId == obj.jobId && Comparers.RecordComparers.JobValueEquals(this, obj, null);
        }
    }

    public override bool Equals(object obj)
    {
        // A null or foreign-typed argument gives false instead of throwing.
        return obj is JobCuo && this.Equals((JobCuo)obj);
    }
}
