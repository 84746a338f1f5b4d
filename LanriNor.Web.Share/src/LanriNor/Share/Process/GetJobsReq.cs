/*
 * GetJobsReq is a mutable F# record with three optional parts, each of which may be null: a short
 * RCState, an int array NCFolderNrs and an int LocationId. CLIMutable supplies the parameterless
 * constructor and the property setters so serializers and model binders can fill it by property,
 * while the three-argument constructor sets all fields at once. Equality and hashing treat the
 * array by content through F# generic equality, so two requests built from separate arrays holding
 * the same elements are equal and hash alike.
 */
using System;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Process;

[global::System.Serializable]
[global::Microsoft.FSharp.Core.CLIMutableAttribute]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class GetJobsReq : global::System.IEquatable<GetJobsReq>, global::System.Collections.IStructuralEquatable
{
    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::System.Nullable<short> rcState;

    /// <summary>
    /// The array is stored by reference, not copied: a caller who changes its elements after
    /// building the request also changes this request's equality and hash, which breaks lookups if
    /// the request is already a dictionary key.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int[] ncFolderNrs;

    [field: global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::System.Nullable<int> locationId;

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public global::System.Nullable<short> RCState
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return rcState;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            rcState = value;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int[] NCFolderNrs
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return ncFolderNrs;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            ncFolderNrs = value;
        }
    }

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public global::System.Nullable<int> LocationId
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return locationId;
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            locationId = value;
        }
    }

    /// <summary>
    /// The parameters rCState and nCFolderNrs differ in casing from the fields. Values are stored
    /// as given: the array by reference, and null is allowed for every part.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.Process.GetJobsReq))]
    public GetJobsReq(global::System.Nullable<short> rCState, int[] nCFolderNrs, global::System.Nullable<int> locationId)
    {
        rcState = rCState;
        ncFolderNrs = nCFolderNrs;
        this.locationId = locationId;
    }

    /// <summary>
    /// All three fields start null, so any two instances built this way are equal.
    /// </summary>
    public GetJobsReq()
    {
    }

    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<GetJobsReq, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<GetJobsReq, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Process.GetJobsReq>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Folds LocationId, then the array, then RCState, using the shared constant-plus-shift mixing.
    /// The array hash comes from the F# generic hasher, which works from element values and so
    /// matches content-based equality; a null array is accepted.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return 0;
        }

        int num = 0;
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Nullable<int>>(comp, locationId) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int[]>(comp, ncFolderNrs) + ((num << 6) + (num >> 2)));
        return -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Nullable<short>>(comp, rcState) + ((num << 6) + (num >> 2)));
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks RCState, then the array under the given comparer, then LocationId, and stops at the
    /// first mismatch. A null array equals only another null array, and arrays of different lengths
    /// are unequal.
    /// </summary>
    public bool Equals(GetJobsReq obj, global::System.Collections.IEqualityComparer comp)
    {
        if (this == null)
        {
            return (obj == null) ? true : false;
        }

        if (obj == null)
        {
            return false;
        }

        if (!global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Nullable<short>>(comp, rcState, obj.rcState))
        {
            return false;
        }

        if (!global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int[]>(comp, ncFolderNrs, obj.ncFolderNrs))
        {
            return false;
        }

        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Nullable<int>>(comp, locationId, obj.locationId);
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        GetJobsReq getJobsReq = this;
        return (((object)(obj as GetJobsReq)) is GetJobsReq obj2) ? getJobsReq.Equals(obj2, comp) : false;
    }

    /// <summary>
    /// Gives the same result as the comparer overload for these field types. F# equality on int
    /// arrays compares length and then each element in order, so {1,2} and {2,1} are unequal.
    /// </summary>
    public bool Equals(GetJobsReq obj)
    {
        if (this == null)
        {
            return (obj == null) ? true : false;
        }

        if (obj == null)
        {
            return false;
        }

        if (!global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Nullable<short>>(rcState, obj.rcState))
        {
            return false;
        }

        if (!global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int[]>(ncFolderNrs, obj.ncFolderNrs))
        {
            return false;
        }

        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Nullable<int>>(locationId, obj.locationId);
    }

    /// <summary>
    /// Null or another type gives false; otherwise the typed overload decides.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        return (((object)(obj as GetJobsReq)) is GetJobsReq obj2) ? Equals(obj2) : false;
    }
}
