/*
 * Models a host choice as a closed two-case value: a self-host case carrying a SelfHostSetting
 * (one AutoStart flag) or an IIS case carrying an IISHostSetting (site name, account and password
 * strings). All three types give structural equality, hashing and total ordering, so values can be
 * compared, sorted or used as keys by content rather than by reference. HostSetting first
 * separates the cases by a 0/1 tag and then hands the wrapped item to that item's own Equals,
 * CompareTo or GetHashCode, so the union's behaviour is built from the two setting types below.
 * Values are built through NewSelfHost or NewIISHost or the setting constructors, and each type's
 * DefaultValue returns a fresh instance on every read.
 */
using System;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Starter.UI
{
/// <summary>
/// Abstract base for the two cases; because its constructor is internal, code outside this assembly
/// can only obtain the nested SelfHost and IISHost through the static factories. Equals(object) and
/// GetHashCode() are sealed, so every case shares one equality and hash scheme, keyed first on the
/// case and then on the wrapped settings.
/// </summary>
[Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
[System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public abstract class HostSetting : System.IEquatable<HostSetting>, System.Collections.IStructuralEquatable, System.IComparable<HostSetting>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// Internal so that outside code cannot add further cases; create values with NewSelfHost or
    /// NewIISHost.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(HostSetting))]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal HostSetting() { }
    
    /// <summary>
    /// Wraps the given settings without checking them; a null item is stored as is, and later
    /// Equals, CompareTo or GetHashCode calls that reach it throw NullReferenceException.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static HostSetting NewSelfHost(SelfHostSetting item)
    {
        return new HostSetting.SelfHost(item);
    }
    /// <summary>
    /// Type test on the runtime case; for the two cases here it is true exactly when Tag is 0.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsSelfHost
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get { return this is HostSetting.SelfHost; }
    }
    /// <summary>
    /// Same as NewSelfHost for the IIS case: no argument check, and a null item fails later when
    /// compared, equated or hashed.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static HostSetting NewIISHost(IISHostSetting item)
    {
        return new HostSetting.IISHost(item);
    }
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsIISHost
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get { return this is HostSetting.IISHost; }
    }
    /// <summary>
    /// Case number used for ordering: IISHost gives 1 and anything else gives 0, so a SelfHost
    /// reads 0.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Tag
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get { return this is HostSetting.IISHost ? 1 : 0; }
    }
    
    /// <summary>
    /// Backs the DebuggerDisplay string "{__DebugDisplay(),nq}", where nq drops the surrounding
    /// quotes; the text comes from F# structured %A printing, so the debugger shows the case name
    /// and its fields.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialNameAttribute]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal object __DebugDisplay()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<HostSetting, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<HostSetting, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    /// <summary>
    /// Prints with F# %+A structured formatting, which writes the case name followed by the wrapped
    /// record and its fields.
    /// </summary>
    public override string ToString()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<HostSetting, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<HostSetting, string>, Microsoft.FSharp.Core.Unit, string, string, HostSetting>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders first by case tag and then, within the same case, by the wrapped record's own
    /// ordering, using F#'s GenericComparer as the comparer passed down. A null argument sorts
    /// below any value, so a non-null instance compared to null returns 1.
    /// </summary>
    public int CompareTo(HostSetting obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                // Tags are recomputed inline with the same rule as the Tag property, IISHost 1 and
                // otherwise 0.
                int num = this is HostSetting.IISHost ? 1 : 0;
                int num2 = obj is HostSetting.IISHost ? 1 : 0;
                if (num == num2)
                {
                    // Equal tags mean, given the two cases here, that obj is the same case as
                    // this, so the casts of both sides to that case do not fail.
                    if (this is HostSetting.SelfHost)
                    {
                        HostSetting.SelfHost selfHost = (HostSetting.SelfHost)this;
                        HostSetting.SelfHost selfHost2 = (HostSetting.SelfHost)obj;
                        System.Collections.IComparer gC = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        SelfHostSetting s = selfHost.item;
                        SelfHostSetting v = selfHost2.item;
                        return s.CompareTo(v, gC);
                    }
                    HostSetting.IISHost iISHost = (HostSetting.IISHost)this;
                    HostSetting.IISHost iISHost2 = (HostSetting.IISHost)obj;
                    System.Collections.IComparer gC2 = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    IISHostSetting s2 = iISHost.item;
                    IISHostSetting v2 = iISHost2.item;
                    return s2.CompareTo(v2, gC2);
                }
                // Different cases: the result is the tag difference, e.g. SelfHost (0) against
                // IISHost (1) gives 0 - 1 = -1, so every SelfHost sorts before every IISHost.
                return num - num2;
            }
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// Non-generic IComparable entry point: a non-null argument that is not a HostSetting throws
    /// InvalidCastException at the cast, while null passes through and sorts below this instance.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((HostSetting)obj);
    }
    /// <summary>
    /// IStructuralComparable form: the same tag-then-item algorithm as the typed overload, except
    /// that the caller's comparer, not GenericComparer, is handed to the item's CompareTo.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        // The cast runs before any test, so a wrong argument type throws InvalidCastException even
        // before the null checks below.
        HostSetting hostSetting = (HostSetting)obj;
        if (this != null)
        {
            if ((HostSetting)obj != null)
            {
                int num = this is HostSetting.IISHost ? 1 : 0;
                int num2 = hostSetting is HostSetting.IISHost ? 1 : 0;
                if (num == num2)
                {
                    if (this is HostSetting.SelfHost)
                    {
                        HostSetting.SelfHost selfHost = (HostSetting.SelfHost)this;
                        HostSetting.SelfHost selfHost2 = (HostSetting.SelfHost)hostSetting;
                        SelfHostSetting s = selfHost.item;
                        SelfHostSetting v = selfHost2.item;
                        return s.CompareTo(v, comp);
                    }
                    HostSetting.IISHost iISHost = (HostSetting.IISHost)this;
                    HostSetting.IISHost iISHost2 = (HostSetting.IISHost)hostSetting;
                    IISHostSetting s2 = iISHost.item;
                    IISHostSetting v2 = iISHost2.item;
                    return s2.CompareTo(v2, comp);
                }
                // Tag difference again: -1 when this is SelfHost and the other is IISHost, 1 the
                // other way round.
                return num - num2;
            }
            return 1;
        }
        if ((HostSetting)obj != null)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// Hash is the item's hash mixed with a per-case seed: seed 0 for SelfHost gives -1640531527 +
    /// itemHash, while seed 1 for IISHost adds (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64, giving
    /// -1640531527 + itemHash + 64. The comparer is passed to the item, which decides whether to
    /// use it.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            if (this is HostSetting.SelfHost)
            {
                HostSetting.SelfHost selfHost = (HostSetting.SelfHost)this;
                num = 0;
                num = -1640531527 + (selfHost.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }
            HostSetting.IISHost iISHost = (HostSetting.IISHost)this;
            num = 1;
            num = -1640531527 + (iISHost.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return num;
        }
        return 0;
    }
    /// <summary>
    /// Default hash goes through F#'s GenericEqualityComparer; being sealed, it stays in step with
    /// the sealed Equals(object) for both cases.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Values of different cases are never equal; values of the same case are equal when their
    /// items are, with the comparer forwarded to the item's Equals. Neither setting type shown
    /// consults that comparer, so it does not change the result here.
    /// </summary>
    public bool Equals(HostSetting obj, System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int num = this is HostSetting.IISHost ? 1 : 0;
                int num2 = obj is HostSetting.IISHost ? 1 : 0;
                if (num == num2)
                {
                    if (this is HostSetting.SelfHost)
                    {
                        HostSetting.SelfHost selfHost = (HostSetting.SelfHost)this;
                        HostSetting.SelfHost selfHost2 = (HostSetting.SelfHost)obj;
                        SelfHostSetting item = selfHost.item;
                        SelfHostSetting item2 = selfHost2.item;
                        return item.Equals(item2, comp);
                    }
                    HostSetting.IISHost iISHost = (HostSetting.IISHost)this;
                    HostSetting.IISHost iISHost2 = (HostSetting.IISHost)obj;
                    IISHostSetting item3 = iISHost.item;
                    IISHostSetting item4 = iISHost2.item;
                    return item3.Equals(item4, comp);
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }
    /// <summary>
    /// IStructuralEquatable entry: a null or non-HostSetting argument gives false before any case
    /// or field is looked at.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        HostSetting hostSetting = this;
        HostSetting hostSetting2 = obj as HostSetting;
        if (hostSetting2 == null)
        {
            return false;
        }
        HostSetting obj2 = hostSetting2;
        return hostSetting.Equals(obj2, comp);
    }
    /// <summary>
    /// IEquatable form: the same case-then-item test as the comparer overload, but it calls the
    /// item's plain Equals, so no comparer is involved.
    /// </summary>
    public bool Equals(HostSetting obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int num = this is HostSetting.IISHost ? 1 : 0;
                int num2 = obj is HostSetting.IISHost ? 1 : 0;
                if (num == num2)
                {
                    if (this is HostSetting.SelfHost)
                    {
                        HostSetting.SelfHost selfHost = (HostSetting.SelfHost)this;
                        HostSetting.SelfHost selfHost2 = (HostSetting.SelfHost)obj;
                        return selfHost.item.Equals(selfHost2.item);
                    }
                    HostSetting.IISHost iISHost = (HostSetting.IISHost)this;
                    HostSetting.IISHost iISHost2 = (HostSetting.IISHost)obj;
                    return iISHost.item.Equals(iISHost2.item);
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }
    /// <summary>
    /// Routes object equality through the typed Equals after an as-cast, so null or a foreign type
    /// compares unequal rather than throwing.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        HostSetting hostSetting = obj as HostSetting;
        if (hostSetting == null)
        {
            return false;
        }
        HostSetting obj2 = hostSetting;
        return this.Equals(obj2);
    }
    /// <summary>
    /// Self-host case: holds one SelfHostSetting, set once by the internal constructor and read
    /// through Item; the DebuggerTypeProxy makes the debugger show that Item instead of the hidden
    /// field.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [System.Diagnostics.DebuggerTypeProxy(typeof(HostSetting.SelfHostDebugView))]
    [System.Runtime.CompilerServices.SpecialNameAttribute]
    public class SelfHost : HostSetting
    {
        /// <summary>
        /// Read directly by HostSetting's comparison, equality and hash code, and by the debug
        /// view, via internal access.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly SelfHostSetting item;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(HostSetting))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SelfHost(SelfHostSetting item)
        {
            this.item = item;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        public SelfHostSetting Item
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get { return this.item; }
        }
    }
    /// <summary>
    /// IIS case: holds one IISHostSetting, set once by the internal constructor and read through
    /// Item, with its own debugger proxy.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [System.Diagnostics.DebuggerTypeProxy(typeof(HostSetting.IISHostDebugView))]
    [System.Runtime.CompilerServices.SpecialNameAttribute]
    public class IISHost : HostSetting
    {
        /// <summary>
        /// Read directly by HostSetting's members and by IISHostDebugView.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly IISHostSetting item;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(HostSetting))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal IISHost(IISHostSetting item)
        {
            this.item = item;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        public IISHostSetting Item
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get { return this.item; }
        }
    }
    /// <summary>
    /// Debugger-only view for SelfHost, named by its DebuggerTypeProxy attribute; it shows the
    /// wrapped settings as Item in place of the field that is hidden from browsing.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialNameAttribute]
    internal class SelfHostDebugView
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal HostSetting.SelfHost _obj;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(HostSetting))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SelfHostDebugView(HostSetting.SelfHost @obj)
        {
            this._obj = @obj;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        public SelfHostSetting Item
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get { return this._obj.item; }
        }
    }
    /// <summary>
    /// Debugger-only view for IISHost, shown in place of the hidden field in the same way as
    /// SelfHostDebugView.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialNameAttribute]
    internal class IISHostDebugView
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal HostSetting.IISHost _obj;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(HostSetting))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public IISHostDebugView(HostSetting.IISHost @obj)
        {
            this._obj = @obj;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        public IISHostSetting Item
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get { return this._obj.item; }
        }
    }
}
/// <summary>
/// Self-host settings record holding a single flag; equality, ordering and hashing all depend on
/// AutoStart alone, and the value is only readable from outside through the getter.
/// </summary>
[Serializable]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class SelfHostSetting : System.IEquatable<SelfHostSetting>, System.Collections.IStructuralEquatable, System.IComparable<SelfHostSetting>, System.IComparable, System.Collections.IStructuralComparable
{
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool autoStart;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public bool AutoStart
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get { return this.autoStart; }
    }
    /// <summary>
    /// Stores the flag as given; any bool is valid, so there is nothing to check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SelfHostSetting))]
    public SelfHostSetting(bool autoStart)
    {
        this.autoStart = autoStart;
    }
    /// <summary>
    /// F# %+A formatting prints the record with its field name and value.
    /// </summary>
    public override string ToString()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<SelfHostSetting, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<SelfHostSetting, string>, Microsoft.FSharp.Core.Unit, string, string, SelfHostSetting>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by AutoStart with false below true, counting the flags as 0/1: true against false
    /// gives 1 - 0 = 1, false against true gives -1 and equal flags give 0. A null argument makes
    /// the result 1.
    /// </summary>
    public int CompareTo(SelfHostSetting obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                System.Collections.IComparer gC = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                bool b = this.autoStart;
                bool b2 = obj.autoStart;
                return (b ? 1 : 0) - (b2 ? 1 : 0);
            }
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// A non-null argument of another type throws InvalidCastException at the cast; null sorts
    /// below this instance.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((SelfHostSetting)obj);
    }
    /// <summary>
    /// The ordering comes from the flag alone, using the same 0/1 subtraction as the typed
    /// overload, so it matches that overload for any comparer passed in.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        SelfHostSetting selfHostSetting = (SelfHostSetting)obj;
        if (this != null)
        {
            if ((SelfHostSetting)obj != null)
            {
                bool b = this.autoStart;
                bool b2 = selfHostSetting.autoStart;
                return (b ? 1 : 0) - (b2 ? 1 : 0);
            }
            return 1;
        }
        if ((SelfHostSetting)obj != null)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// Single-field fold starting from 0: AutoStart true gives -1640531527 + (1 + 0) = -1640531526
    /// and false gives -1640531527, so the only two possible hashes differ by one.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            num = -1640531527 + ((this.autoStart ? 1 : 0) + ((num << 6) + (num >> 2)));
            return num;
        }
        return 0;
    }
    /// <summary>
    /// Default hash uses F#'s GenericEqualityComparer, which this type's hash does not consult, so
    /// both hash overloads return the same value.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Equal exactly when both flags match; a null argument gives false.
    /// </summary>
    public bool Equals(SelfHostSetting obj, System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                return this.autoStart == obj.autoStart;
            }
            return false;
        }
        return !(obj != null);
    }
    /// <summary>
    /// A null or non-SelfHostSetting argument gives false before the flag is compared.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        SelfHostSetting selfHostSetting = this;
        SelfHostSetting selfHostSetting2 = obj as SelfHostSetting;
        if (selfHostSetting2 == null)
        {
            return false;
        }
        SelfHostSetting obj2 = selfHostSetting2;
        return selfHostSetting.Equals(obj2, comp);
    }
    /// <summary>
    /// Builds a new instance with AutoStart false on every read, so two reads are equal by Equals
    /// but are not the same reference.
    /// </summary>
    public static SelfHostSetting DefaultValue
    {
        get { return new SelfHostSetting(false); }
    }
    /// <summary>
    /// Same flag test as the comparer overload, used by HostSetting.Equals(HostSetting) for the
    /// SelfHost case.
    /// </summary>
    public bool Equals(SelfHostSetting obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                return this.autoStart == obj.autoStart;
            }
            return false;
        }
        return !(obj != null);
    }
    /// <summary>
    /// As-cast first, so null or another type yields false instead of an exception.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        SelfHostSetting selfHostSetting = obj as SelfHostSetting;
        if (selfHostSetting == null)
        {
            return false;
        }
        SelfHostSetting obj2 = selfHostSetting;
        return this.Equals(obj2);
    }
}
/// <summary>
/// IIS host settings record of three strings; ordering and equality are ordinal and hashing folds
/// all three fields, so two values match only when every field matches character for character.
/// </summary>
[Serializable]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class IISHostSetting : System.IEquatable<IISHostSetting>, System.Collections.IStructuralEquatable, System.IComparable<IISHostSetting>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// Fields are internal and exposed only through getters; HostSetting and this type's members
    /// read them directly.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string siteName;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string account;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string password;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string SiteName
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get { return this.siteName; }
    }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string Account
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get { return this.account; }
    }
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public string Password
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get { return this.password; }
    }
    /// <summary>
    /// Stores the three strings exactly as given, with no null or empty checks; null fields are
    /// handled later by hashing them as 0 and by ordinal comparison placing null before any string.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IISHostSetting))]
    public IISHostSetting(string siteName, string account, string password)
    {
        this.siteName = siteName;
        this.account = account;
        this.password = password;
    }
    /// <summary>
    /// F# %+A formatting prints the record with every field name and value.
    /// </summary>
    public override string ToString()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<IISHostSetting, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<IISHostSetting, string>, Microsoft.FSharp.Core.Unit, string, string, IISHostSetting>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Lexicographic over the fields: siteName first, then account, then password, returning the
    /// first ordinal difference that is not zero. For example, site names "a" and "b" decide the
    /// result whatever the accounts hold. string.CompareOrdinal can return any signed difference,
    /// not just -1 or 1, so callers should test only the sign. A null argument gives 1.
    /// </summary>
    public int CompareTo(IISHostSetting obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int num;
                System.Collections.IComparer gC = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                // Both the negative and the positive branch return num unchanged; only a tie on
                // siteName falls through to account.
                if ((num = string.CompareOrdinal(this.siteName, obj.siteName)) < 0)
                {
                    return num;
                }
                else if (num > 0)
                {
                    return num;
                }
                gC = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                int num2;
                if ((num2 = string.CompareOrdinal(this.account, obj.account)) < 0)
                {
                    return num2;
                }
                else if (num2 > 0)
                {
                    return num2;
                }
                gC = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                // Reached only when siteName and account both tie, so password alone decides the
                // order, with 0 meaning all three fields are equal.
                return string.CompareOrdinal(this.password, obj.password);
            }
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// A non-null argument of another type throws InvalidCastException at the cast; null sorts
    /// below this instance.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((IISHostSetting)obj);
    }
    /// <summary>
    /// The same siteName, account, password ordinal chain as the typed overload; the comparer is
    /// not consulted, so both overloads order values the same way.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        IISHostSetting iISHostSetting = (IISHostSetting)obj;
        if (this != null)
        {
            if ((IISHostSetting)obj != null)
            {
                int num;
                // The first field that differs decides, as in the typed overload.
                if ((num = string.CompareOrdinal(this.siteName, iISHostSetting.siteName)) < 0)
                {
                    return num;
                }
                else if (num > 0)
                {
                    return num;
                }
                int num2;
                if ((num2 = string.CompareOrdinal(this.account, iISHostSetting.account)) < 0)
                {
                    return num2;
                }
                else if (num2 > 0)
                {
                    return num2;
                }
                return string.CompareOrdinal(this.password, iISHostSetting.password);
            }
            return 1;
        }
        if ((IISHostSetting)obj != null)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// Folds the fields in the order password, account, siteName, each step computing num =
    /// -1640531527 + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)), with a null field hashing
    /// as 0. For example, a null password with num starting at 0 leaves num = -1640531527 after the
    /// first step. Both hashing and Equals use ordinal string semantics, so equal values always
    /// hash equally.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            // Password is mixed first, so its hash is shifted through the two later steps.
            num = -1640531527 + ((this.password != null ? this.password.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((this.account != null ? this.account.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            // siteName is mixed last and so has the least shifting applied before the result is
            // returned.
            num = -1640531527 + ((this.siteName != null ? this.siteName.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            return num;
        }
        return 0;
    }
    /// <summary>
    /// Default hash uses F#'s GenericEqualityComparer, which the field fold ignores, so both hash
    /// overloads agree.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Ordinal equality checked in the order siteName, account, password, stopping at the first
    /// mismatch. Two null fields count as equal, but null and an empty string do not. A null
    /// argument gives false.
    /// </summary>
    public bool Equals(IISHostSetting obj, System.Collections.IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (string.Equals(this.siteName, obj.siteName))
                {
                    if (string.Equals(this.account, obj.account))
                    {
                        return string.Equals(this.password, obj.password);
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }
    /// <summary>
    /// A null or non-IISHostSetting argument gives false before any field is compared.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        IISHostSetting iISHostSetting = this;
        IISHostSetting iISHostSetting2 = obj as IISHostSetting;
        if (iISHostSetting2 == null)
        {
            return false;
        }
        IISHostSetting obj2 = iISHostSetting2;
        return iISHostSetting.Equals(obj2, comp);
    }
    /// <summary>
    /// Returns a new instance on every read: the site name is built by F# sprintf, which fills the
    /// two %P() holes in order with 25 and 1, and the account and password are empty strings rather
    /// than null.
    /// </summary>
    public static IISHostSetting DefaultValue
    {
        get { return new IISHostSetting(Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<string>(new Microsoft.FSharp.Core.PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, System.Tuple<int, int>>("LanriNorWebApp_20%P()_%P()", new object[] { 25, 1 }, null)), "", ""); }
    }
    /// <summary>
    /// Same ordinal three-field test as the comparer overload; HostSetting.Equals(HostSetting)
    /// calls this overload for the IIS case.
    /// </summary>
    public bool Equals(IISHostSetting obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (string.Equals(this.siteName, obj.siteName))
                {
                    if (string.Equals(this.account, obj.account))
                    {
                        return string.Equals(this.password, obj.password);
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return !(obj != null);
    }
    /// <summary>
    /// As-cast first, so null or a foreign type returns false instead of throwing.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        IISHostSetting iISHostSetting = obj as IISHostSetting;
        if (iISHostSetting == null)
        {
            return false;
        }
        IISHostSetting obj2 = iISHostSetting;
        return this.Equals(obj2);
    }
}
}
