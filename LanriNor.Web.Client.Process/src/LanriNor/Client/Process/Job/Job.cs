/*
 * Defines three immutable F# record types that carry navigation keys (a folder number and name, a
 * tool list number and ident, and a machine name), plus four module classes that wrap externally
 * defined components as Fun.Blazor render fragments. NcfolderNrNavigation and ToolListNrNavigation
 * each hold an optional MachineNavigation, and their equality, ordering and hashing hand that
 * field to MachineNavigation's own members through the F# generic helpers. All three records give
 * value semantics: instances with equal fields are Equal, hash alike and compare as zero. The
 * module functions keep no state and only forward their arguments into a component whose Invoke
 * becomes the fragment.
 */
namespace LanriNor.Client.Process.Job {

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

/// <summary>
/// Immutable record keyed by Nr, then Name, then the optional machine; every field is set once in
/// the constructor and never changed.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class NcfolderNrNavigation : IEquatable<NcfolderNrNavigation>, IComparable<NcfolderNrNavigation>, IComparable, IStructuralEquatable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int nrValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string nameValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<MachineNavigation> machineNavigation;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr {
        [DebuggerNonUserCode]
        get {
            return this.nrValue;
        }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name {
        [DebuggerNonUserCode]
        get {
            return this.nameValue;
        }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<MachineNavigation> NcmachineNrNavigation {
        [DebuggerNonUserCode]
        get {
            return this.machineNavigation;
        }
    }
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
        | DynamicallyAccessedMemberTypes.NonPublicFields
        | DynamicallyAccessedMemberTypes.PublicProperties
        | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NcfolderNrNavigation))]
    public NcfolderNrNavigation(int nr, string name, FSharpOption<MachineNavigation> ncmachineNrNavigation) {
        this.nrValue = nr;
        this.nameValue = name;
        this.machineNavigation = ncmachineNrNavigation;
    }
    /// <summary>
    /// The "%+A" format prints the record structurally with field names, including the nested
    /// machine record when present.
    /// </summary>
    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NcfolderNrNavigation, string>>(
            new PrintfFormat<FSharpFunc<NcfolderNrNavigation, string>, Unit, string, string, NcfolderNrNavigation>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Lexicographic order over Nr, then Name by ordinal char codes, then the machine option.
    /// Example: (3,"B") against (3,"a") ties on Nr, then 'B' (66) sorts before 'a' (97), so the
    /// result is negative; ordering is case-sensitive. A null argument sorts before any instance,
    /// giving 1.
    /// </summary>
    public int CompareTo(NcfolderNrNavigation obj) {
        if (object.ReferenceEquals(this, null)) {
            if (object.ReferenceEquals(obj, null)) {
                return 0;
            }
            else {
                return -1;
            }
        }
        else {
            if (object.ReferenceEquals(obj, null)) {
                return 1;
            }
            else {
                int num = 0;
                num = Operators.Compare(this.nrValue, obj.nrValue);
                if (num != 0) {
                    return num;
                }
                num = StringComparer.Ordinal.Compare(this.nameValue, obj.nameValue);
                if (num != 0) {
                    return num;
                }
                // Under F# generic comparison None sorts before Some, and two Some values defer to
                // MachineNavigation's ordinal name comparison.
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<MachineNavigation>>(LanguagePrimitives.GenericComparer, this.machineNavigation, obj.machineNavigation);
            }
        }
    }
    /// <summary>
    /// The cast throws InvalidCastException for an object of another type; a null argument casts to
    /// null and reaches the branch that returns 1.
    /// </summary>
    public int CompareTo(object obj) {
        return this.CompareTo((NcfolderNrNavigation)obj);
    }
    /// <summary>
    /// Same ordering as the typed overload, but the supplied comparer is passed into the option
    /// comparison so structural comparison reaches the nested machine record.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
        // The cast happens before the null checks, so a wrongly typed argument throws here even
        // when it would otherwise compare.
        NcfolderNrNavigation nrNavigation = (NcfolderNrNavigation)obj;
        if (object.ReferenceEquals(this, null)) {
            if (object.ReferenceEquals(obj, null)) {
                return 0;
            }
            else {
                return -1;
            }
        }
        else {
            if (object.ReferenceEquals(obj, null)) {
                return 1;
            }
            else {
                int num = 0;
                num = Operators.Compare(this.nrValue, nrNavigation.nrValue);
                if (num != 0) {
                    return num;
                }
                num = StringComparer.Ordinal.Compare(this.nameValue, nrNavigation.nameValue);
                if (num != 0) {
                    return num;
                }
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<MachineNavigation>>(comp, this.machineNavigation, nrNavigation.machineNavigation);
            }
        }
    }
    /// <summary>
    /// Folds the fields in reverse declaration order (machine, name, nr); each step adds the
    /// constant, the field's hash and (num &lt;&lt; 6) + (num &gt;&gt; 2) of the running value.
    /// Example: the first step starts from 0, so its shift term is 0; if the running value were 100
    /// before the Nr step, that step adds 6400 + 25 = 6425. Only the machine option uses comp; name
    /// and nr use generic hashing.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        if (ReferenceEquals(this, null)) {
            return 0;
        }
        int num = 0;
        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<MachineNavigation>>(comp, this.machineNavigation) + ((num << 6) + (num >> 2));
        num = -1640531527 + LanguagePrimitives.GenericHash(this.nameValue) + ((num << 6) + (num >> 2));
        num = -1640531527 + Operators.Hash(this.nrValue) + ((num << 6) + (num >> 2));
        return num;
    }
    /// <summary>
    /// Uses the F# generic equality comparer, so instances equal under Equals(object) give the same
    /// hash and behave as dictionary or set keys.
    /// </summary>
    public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Checks Nr, then Name with ordinal string equality, then the option with comp, stopping at
    /// the first mismatch; two null names count as equal.
    /// </summary>
    public bool Equals(NcfolderNrNavigation obj, IEqualityComparer comp) {
        if (this == null) {
            return obj == null;
        }
        if (obj != null) {
            if (this.nrValue == obj.nrValue) {
                if (this.nameValue == obj.nameValue) {
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<MachineNavigation>>(comp, this.machineNavigation, obj.machineNavigation);
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// An argument of another type or null returns false instead of throwing, unlike
    /// CompareTo(object).
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
        var targetObj = obj as NcfolderNrNavigation ;
        if (targetObj != null) {
            return this.Equals(targetObj, comp);
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// Lists only "Nr"; Name and the machine option are not included, and a new list is built on
    /// each access.
    /// </summary>
    public static FSharpList<string> RequiredFields {
        get {
            return FSharpList<string>.Cons("Nr", FSharpList<string>.Empty);
        }
    }
    /// <summary>
    /// Builds a new instance on every access with Nr 0, an empty Name and no machine; two results
    /// are equal by value but are different references.
    /// </summary>
    public static NcfolderNrNavigation DefaultValue {
        get {
            return new NcfolderNrNavigation(0, string.Empty, null);
        }
    }
    /// <summary>
    /// Same field order as the comparer overload, but the option is compared with the generic
    /// equality helper rather than a supplied comparer.
    /// </summary>
    public bool Equals(NcfolderNrNavigation obj) {
        if (this == null) {
            return obj == null;
        }
        if (obj != null) {
            if (this.nrValue == obj.nrValue) {
                if (this.nameValue == obj.nameValue) {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<MachineNavigation>>(this.machineNavigation, obj.machineNavigation);
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// Routes through the typed Equals, so hash-based collections match on the same field-by-field
    /// rule as GetHashCode.
    /// </summary>
    public sealed override bool Equals(object obj) {
        var targetObj = obj as NcfolderNrNavigation ;
        if (targetObj != null) {
            return this.Equals(targetObj);
        }
        else {
            return false;
        }
    }
}

}
namespace LanriNor.Client.Process.Job {

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

/// <summary>
/// Same shape and rules as NcfolderNrNavigation with Ident as the second key; Equals(object) uses
/// an exact-type cast, so an instance of this type never equals a folder record with the same
/// values.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ToolListNrNavigation : IEquatable<ToolListNrNavigation>, IComparable<ToolListNrNavigation>, IComparable, IStructuralEquatable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int nrValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string identValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<MachineNavigation> machineNavigation;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr {
        [DebuggerNonUserCode]
        get {
            return this.nrValue;
        }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Ident {
        [DebuggerNonUserCode]
        get {
            return this.identValue;
        }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<MachineNavigation> MachineNrNavigation {
        [DebuggerNonUserCode]
        get {
            return this.machineNavigation;
        }
    }
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
        | DynamicallyAccessedMemberTypes.NonPublicFields
        | DynamicallyAccessedMemberTypes.PublicProperties
        | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolListNrNavigation))]
    public ToolListNrNavigation(int nr, string ident, FSharpOption<MachineNavigation> machineNrNavigation) {
        this.nrValue = nr;
        this.identValue = ident;
        this.machineNavigation = machineNrNavigation;
    }
    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolListNrNavigation, string>>(
            new PrintfFormat<FSharpFunc<ToolListNrNavigation, string>, Unit, string, string, ToolListNrNavigation>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Example: (2,"T1",None) against (2,"T1",Some m) ties on Nr and Ident, then None sorts before
    /// Some, so the result is negative.
    /// </summary>
    public int CompareTo(ToolListNrNavigation obj) {
        if (object.ReferenceEquals(this, null)) {
            if (object.ReferenceEquals(obj, null)) {
                return 0;
            }
            else {
                return -1;
            }
        }
        else {
            if (object.ReferenceEquals(obj, null)) {
                return 1;
            }
            else {
                int num = 0;
                num = Operators.Compare(this.nrValue, obj.nrValue);
                if (num != 0) {
                    return num;
                }
                num = StringComparer.Ordinal.Compare(this.identValue, obj.identValue);
                if (num != 0) {
                    return num;
                }
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<MachineNavigation>>(LanguagePrimitives.GenericComparer, this.machineNavigation, obj.machineNavigation);
            }
        }
    }
    public int CompareTo(object obj) {
        return this.CompareTo((ToolListNrNavigation)obj);
    }
    /// <summary>
    /// Passes comp into the option comparison; the cast runs first, so a wrongly typed argument
    /// throws and null returns 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
        ToolListNrNavigation nrNavigation = (ToolListNrNavigation)obj;
        if (object.ReferenceEquals(this, null)) {
            if (object.ReferenceEquals(obj, null)) {
                return 0;
            }
            else {
                return -1;
            }
        }
        else {
            if (object.ReferenceEquals(obj, null)) {
                return 1;
            }
            else {
                int num = 0;
                num = Operators.Compare(this.nrValue, nrNavigation.nrValue);
                if (num != 0) {
                    return num;
                }
                num = StringComparer.Ordinal.Compare(this.identValue, nrNavigation.identValue);
                if (num != 0) {
                    return num;
                }
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<MachineNavigation>>(comp, this.machineNavigation, nrNavigation.machineNavigation);
            }
        }
    }
    /// <summary>
    /// Same combining steps as the folder record, over machine, ident and nr in that order; only
    /// the machine option hash uses comp.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        if (ReferenceEquals(this, null)) {
            return 0;
        }
        int num = 0;
        num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<MachineNavigation>>(comp, this.machineNavigation) + ((num << 6) + (num >> 2));
        num = -1640531527 + LanguagePrimitives.GenericHash(this.identValue) + ((num << 6) + (num >> 2));
        num = -1640531527 + Operators.Hash(this.nrValue) + ((num << 6) + (num >> 2));
        return num;
    }
    public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    public bool Equals(ToolListNrNavigation obj, IEqualityComparer comp) {
        if (this == null) {
            return obj == null;
        }
        if (obj != null) {
            if (this.nrValue == obj.nrValue) {
                if (this.identValue == obj.identValue) {
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<MachineNavigation>>(comp, this.machineNavigation, obj.machineNavigation);
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }
    public bool Equals(object obj, IEqualityComparer comp) {
        var targetObj = obj as ToolListNrNavigation ;
        if (targetObj != null) {
            return this.Equals(targetObj, comp);
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// New instance per call with Nr 0, empty Ident and no machine.
    /// </summary>
    public static ToolListNrNavigation DefaultValue {
        get {
            return new ToolListNrNavigation(0, string.Empty, null);
        }
    }
    /// <summary>
    /// Only "Nr" is listed as required; Ident and the machine option are not.
    /// </summary>
    public static FSharpList<string> RequiredFields {
        get {
            return FSharpList<string>.Cons("Nr", FSharpList<string>.Empty);
        }
    }
    /// <summary>
    /// Short-circuits on Nr, then Ident, before comparing the machine options.
    /// </summary>
    public bool Equals(ToolListNrNavigation obj) {
        if (this == null) {
            return obj == null;
        }
        if (obj != null) {
            if (this.nrValue == obj.nrValue) {
                if (this.identValue == obj.identValue) {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<MachineNavigation>>(this.machineNavigation, obj.machineNavigation);
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }
    public sealed override bool Equals(object obj) {
        var targetObj = obj as ToolListNrNavigation ;
        if (targetObj != null) {
            return this.Equals(targetObj);
        }
        else {
            return false;
        }
    }
}

}
namespace LanriNor.Client.Process.Job {

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

/// <summary>
/// Single-field record whose Name is the only key for equality, ordering and hashing.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class MachineNavigation : IEquatable<MachineNavigation>, IComparable<MachineNavigation>, IComparable, IStructuralEquatable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string nameValue;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Name {
        [DebuggerNonUserCode]
        get {
            return this.nameValue;
        }
    }
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
        | DynamicallyAccessedMemberTypes.NonPublicFields
        | DynamicallyAccessedMemberTypes.PublicProperties
        | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MachineNavigation))]
    public MachineNavigation(string name) {
        this.nameValue = name;
    }
    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MachineNavigation, string>>(
            new PrintfFormat<FSharpFunc<MachineNavigation, string>, Unit, string, string, MachineNavigation>("%+A")).Invoke(this);
    }
    public int CompareTo(MachineNavigation obj) {
        if (object.ReferenceEquals(this, null)) {
            if (object.ReferenceEquals(obj, null)) {
                return 0;
            }
            else {
                return -1;
            }
        }
        else {
            if (object.ReferenceEquals(obj, null)) {
                return 1;
            }
            else {
                // Ordinal comparison works char by char, so "M10" sorts before "M2" because '1'
                // precedes '2' at index 1.
                return StringComparer.Ordinal.Compare(this.nameValue, obj.nameValue);
            }
        }
    }
    public int CompareTo(object obj) {
        return this.CompareTo((MachineNavigation)obj);
    }
    public int CompareTo(object obj, IComparer comp) {
        MachineNavigation nrNavigation = (MachineNavigation)obj;
        if (object.ReferenceEquals(this, null)) {
            if (object.ReferenceEquals(obj, null)) {
                return 0;
            }
            else {
                return -1;
            }
        }
        else {
            if (object.ReferenceEquals(obj, null)) {
                return 1;
            }
            else {
                // Same result as the typed overload; the comparer goes unused because the only
                // field is a string compared ordinally.
                return StringComparer.Ordinal.Compare(this.nameValue, nrNavigation.nameValue);
            }
        }
    }
    /// <summary>
    /// With one field the running value starts at 0, so the result is the constant plus the name's
    /// hash; machines with equal names hash alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        if (ReferenceEquals(this, null)) {
            return 0;
        }
        int num = 0;
        num = -1640531527 + LanguagePrimitives.GenericHash(this.nameValue) + ((num << 6) + (num >> 2));
        return num;
    }
    public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// The comparer is not consulted; equality reduces to ordinal name equality, and two null names
    /// are equal.
    /// </summary>
    public bool Equals(MachineNavigation obj, IEqualityComparer comp) {
        if (this == null) {
            return obj == null;
        }
        if (obj != null) {
            return this.nameValue == obj.nameValue;
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// Returns false for null or another type instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
        var targetObj = obj as MachineNavigation ;
        if (targetObj != null) {
            return this.Equals(targetObj, comp);
        }
        else {
            return false;
        }
    }
    public bool Equals(MachineNavigation obj) {
        if (this == null) {
            return obj == null;
        }
        if (obj != null) {
            return this.nameValue == obj.nameValue;
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// Keeps Equals(object) consistent with GetHashCode, which hashes the same single name.
    /// </summary>
    public sealed override bool Equals(object obj) {
        var targetObj = obj as MachineNavigation ;
        if (targetObj != null) {
            return this.Equals(targetObj);
        }
        else {
            return false;
        }
    }
}

}
namespace LanriNor.Client.Process.Job {

using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;

/// <summary>
/// Module holding one function that turns a step button component into a render fragment.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.Module)]
public class GotoNextStep {
    /// <summary>
    /// jobId and currentStep are required; the seven optional arguments arrive as None when omitted
    /// and are not defaulted here.
    /// </summary>
    public static NodeRenderFragment Btn(
        int jobId,
        int currentStep,
        [OptionalArgument] FSharpOption<global::LanriNor.Share.Process.JTNrEnum> jobType,
        [OptionalArgument] FSharpOption<int> jobMLocationId,
        [OptionalArgument] FSharpOption<string> btnId,
        [OptionalArgument] FSharpOption<bool> disabled,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
        [OptionalArgument] FSharpOption<MudBlazor.Size> size,
        [OptionalArgument] FSharpOption<MudBlazor.Variant> variant
    ) {
        // Forwards all nine arguments in the same order; the fragment's delegate is bound to the
        // single component instance built in this call.
        return new NodeRenderFragment(
            new global::ToolDuploColumns.StepButtonBuilders.StepDIComponent(jobId, currentStep, jobType, jobMLocationId, btnId, disabled, onFinished, size, variant).Invoke);
    }
}

}
namespace LanriNor.Client.Process.Job {

using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;

/// <summary>
/// Module holding one function that renders a job's steps as a fragment.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.Module)]
public class JobSteps {
    /// <summary>
    /// job is required; the reload and deleted callbacks and allowEdit are optional and pass
    /// through unchanged.
    /// </summary>
    public static NodeRenderFragment Create(
        JobDetail job,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> reload,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> deleted,
        [OptionalArgument] FSharpOption<bool> allowEdit
    ) {
        // The delegate is bound to a renderer instance built once per Create call from these four
        // arguments.
        return new NodeRenderFragment(
            new global::AllocationWorkflows.StepRenderers.JobStepComponentRenderer(job, reload, deleted, allowEdit).Invoke);
    }
}

}
namespace LanriNor.Client.Process.Job {

using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;

[Serializable]
[CompilationMapping(SourceConstructFlags.Module)]
public partial class JobDetailDialog {
    /// <summary>
    /// Every argument is optional, so both jobId and locationId may be None when the component
    /// receives them.
    /// </summary>
    public static NodeRenderFragment DialogBtn(
        [OptionalArgument] FSharpOption<int> jobId,
        [OptionalArgument] FSharpOption<int> locationId,
        [OptionalArgument] FSharpOption<string> label,
        [OptionalArgument] FSharpOption<MudBlazor.Variant> variant,
        [OptionalArgument] FSharpOption<MudBlazor.Color> color,
        [OptionalArgument] FSharpOption<string> icon,
        [OptionalArgument] FSharpOption<MudBlazor.Size> size,
        [OptionalArgument] FSharpOption<bool> vertical,
        [OptionalArgument] FSharpOption<bool> allowEdit,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onChanged,
        [OptionalArgument] FSharpOption<bool> useEndIcon
    ) {
        // Pairs the two ids so the component gets them both separately and as one value. Example:
        // jobId Some 12 and locationId None give the tuple (Some 12, None).
        var value = new Tuple<FSharpOption<int>,FSharpOption<int>>(jobId, locationId);
        // Forwards the eleven arguments in declaration order and appends the tuple last.
        return new NodeRenderFragment(
            new global::ToolDuploColumns.FragmentFactory.JobIconButtonComponent(jobId, locationId, label, variant, color, icon, size, vertical, allowEdit, onChanged, useEndIcon, value).Invoke);
    }
}

}
namespace LanriNor.Client.Process.Job {

using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;

/// <summary>
/// 表格 - 工件清單
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.Module)]
public class JobTable {
    /// <summary>
    /// setInitState maps one DataGridState&lt;JobFilter&gt; to another and is forwarded untouched,
    /// as are the two flags.
    /// </summary>
    public static NodeRenderFragment Create(
        [OptionalArgument] FSharpOption<bool> hideNCFolderBtn,
        [OptionalArgument] FSharpOption<bool> useSavedDataGrid,
        [OptionalArgument] FSharpOption<FSharpFunc<global::LanriNor.Client.Share.Table.DataGridState<JobFilter>, global::LanriNor.Client.Share.Table.DataGridState<JobFilter>>> setInitState
    ) {
        // Wraps the renderer's Invoke as the fragment; each Create call builds a new renderer
        // instance.
        return new NodeRenderFragment(
            new global::ToolDuploColumns.JobColumns.JobsTableRenderer(hideNCFolderBtn, useSavedDataGrid, setInitState).Invoke);
    }
}

}
