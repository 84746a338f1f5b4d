/*
 * Models the smart booker's drafts and gives them value semantics. SimpleDraft is a record holding
 * a draft's timestamp, user, from and to addresses, subject and three F# lists of articles. Draft
 * is a two-case union that holds either a SimpleDraft directly (MyDraft) or a
 * SequenceConfig<SimpleDraft> (ToolRequest). Both types compare, hash and test equality field by
 * field. Draft first checks that both sides are the same case and then hands the work to its
 * payload. TransactLogs supplies two Create overloads that wrap FragmentBuilders invocations as
 * Fun.Blazor NodeRenderFragments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using App.Ordering;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.LogisticsTransaction;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Client.Logistics.SmartBooker
{
    /// <summary>
    /// Record of one draft, marked for F# as a record type. CompareTo, both Equals overloads and
    /// GetHashCode each walk the same eight fields. A field added here but left out of any of them
    /// makes drafts that differ only in that field compare or hash as equal.
    /// </summary>
    [SerializableAttribute]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SimpleDraft : IEquatable<SimpleDraft>, IStructuralEquatable, IComparable<SimpleDraft>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backs DateTime. It is the first field compared, so drafts sort by time before any other
        /// field counts.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DateTime dec;

        /// <summary>
        /// The string fields may be null. A null equals only null, sorts before any non-null string
        /// under CompareOrdinal, and adds 0 to the hash.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string user;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string fromAddress;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string toAddress;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string subject;

        /// <summary>
        /// The three lists are compared and hashed structurally through F# generic comparison,
        /// equality and hashing, so their element types take part in every draft comparison.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<LanriNor.Client.Logistics.SmartBooker.Article> articles;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<LanriNor.Client.Logistics.SmartBooker.AssemblyArticle> assemblyArticles;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<LanriNor.Client.Logistics.SmartBooker.ToolListArticle> toolListArticles;

        /// <summary>
        /// The CompilationMapping index numbers each field from 0 to 7 for F#, in the same order as
        /// the constructor parameters and the comparison chain.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public DateTime DateTime
        {
            [DebuggerNonUserCode]
            get
            {
                return dec;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string User
        {
            [DebuggerNonUserCode]
            get
            {
                return user;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string From
        {
            [DebuggerNonUserCode]
            get
            {
                return fromAddress;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string To
        {
            [DebuggerNonUserCode]
            get
            {
                return toAddress;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public string Subject
        {
            [DebuggerNonUserCode]
            get
            {
                return subject;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpList<Article> Articles
        {
            [DebuggerNonUserCode]
            get
            {
                return articles;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpList<AssemblyArticle> AssemblyArticles
        {
            [DebuggerNonUserCode]
            get
            {
                return assemblyArticles;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpList<ToolListArticle> ToolListArticles
        {
            [DebuggerNonUserCode]
            get
            {
                return toolListArticles;
            }
        }

        /// <summary>
        /// Stores every argument as given, with no null checks. DynamicDependency keeps the fields
        /// and properties from being trimmed, since %A printing reads them through reflection.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SimpleDraft))]
        public SimpleDraft(DateTime dateTime, string user, string from, string to, string subject, FSharpList<Article> articles, FSharpList<AssemblyArticle> assemblyArticles, FSharpList<ToolListArticle> toolListArticles)
        {
            dec = dateTime;
            this.user = user;
            fromAddress = from;
            toAddress = to;
            this.subject = subject;
            this.articles = articles;
            this.assemblyArticles = assemblyArticles;
            this.toolListArticles = toolListArticles;
        }

        /// <summary>
        /// Prints the record structurally with its field values through F#'s %A formatter. Long
        /// article lists therefore produce long output.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SimpleDraft, string>, Unit, string, string, SimpleDraft>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders drafts lexicographically by DateTime, User, From, To, Subject, then the three
        /// lists, and returns the first non-zero result unchanged. Callers should rely only on its
        /// sign. A null argument sorts before a non-null draft.
        /// </summary>
        public int CompareTo(SimpleDraft obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num;
                    // DateTime.Compare looks only at ticks, so two values with equal ticks but
                    // different Kind compare as equal. They also compare equal in Equals, which
                    // likewise ignores Kind.
                    num = DateTime.Compare(dec, obj.dec);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    // Ordinal comparison uses character codes, not culture rules. "a" against "B"
                    // compares 97 to 66 and gives a positive result, so "B" sorts first. A null
                    // user sorts before any non-null one.
                    int num2 = string.CompareOrdinal(user, obj.user);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num3 = string.CompareOrdinal(fromAddress, obj.fromAddress);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    int num4 = string.CompareOrdinal(toAddress, obj.toAddress);
                    if (num4 < 0)
                    {
                        return num4;
                    }
                    if (num4 > 0)
                    {
                        return num4;
                    }
                    int num5 = string.CompareOrdinal(subject, obj.subject);
                    if (num5 < 0)
                    {
                        return num5;
                    }
                    if (num5 > 0)
                    {
                        return num5;
                    }
                    // Generic comparison walks two lists element by element. If one list runs out
                    // first, the shorter one sorts first, so [a] comes before [a; b].
                    int num6 = LanguagePrimitives.GenericComparison(articles, obj.articles);
                    if (num6 < 0)
                    {
                        return num6;
                    }
                    if (num6 > 0)
                    {
                        return num6;
                    }
                    int num7 = LanguagePrimitives.GenericComparison(assemblyArticles, obj.assemblyArticles);
                    if (num7 < 0)
                    {
                        return num7;
                    }
                    if (num7 > 0)
                    {
                        return num7;
                    }
                    // The last field's result is returned as it is, whether negative, zero or
                    // positive. Two drafts equal in every field therefore give 0.
                    int num8 = LanguagePrimitives.GenericComparison(toolListArticles, obj.toolListArticles);
                    if (num8 < 0)
                    {
                        return num8;
                    }
                    return num8;
                }
                // A non-null draft compared with a null argument sorts after it.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The cast means an argument of any other type throws InvalidCastException. A null
        /// argument casts without error and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((SimpleDraft)obj);
        }

        /// <summary>
        /// Structural comparison entry point, which Draft.CompareTo calls for MyDraft payloads. It
        /// follows the same field order and returns the same results as CompareTo(SimpleDraft), so
        /// the two overloads agree.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            SimpleDraft simpleDraft = (SimpleDraft)obj;
            if (this != null)
            {
                if ((SimpleDraft)obj != null)
                {
                    int num = DateTime.Compare(dec, simpleDraft.dec);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    int num2 = string.CompareOrdinal(user, simpleDraft.user);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num3 = string.CompareOrdinal(fromAddress, simpleDraft.fromAddress);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    int num4 = string.CompareOrdinal(toAddress, simpleDraft.toAddress);
                    if (num4 < 0)
                    {
                        return num4;
                    }
                    if (num4 > 0)
                    {
                        return num4;
                    }
                    int num5 = string.CompareOrdinal(subject, simpleDraft.subject);
                    if (num5 < 0)
                    {
                        return num5;
                    }
                    if (num5 > 0)
                    {
                        return num5;
                    }
                    int num6 = LanguagePrimitives.GenericComparison(articles, simpleDraft.articles);
                    if (num6 < 0)
                    {
                        return num6;
                    }
                    if (num6 > 0)
                    {
                        return num6;
                    }
                    int num7 = LanguagePrimitives.GenericComparison(assemblyArticles, simpleDraft.assemblyArticles);
                    if (num7 < 0)
                    {
                        return num7;
                    }
                    if (num7 > 0)
                    {
                        return num7;
                    }
                    int num8 = LanguagePrimitives.GenericComparison(toolListArticles, simpleDraft.toolListArticles);
                    if (num8 < 0)
                    {
                        return num8;
                    }
                    return num8;
                }
                return 1;
            }
            if ((SimpleDraft)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Folds the field hashes from the last field back to the first with num = C + (h + (num
        /// &lt;&lt; 6) + (num &gt;&gt; 2)). Starting from num = 0, the first step gives C +
        /// hash(toolListArticles). Every later step shifts the running value and adds the next
        /// field's hash. Lists are hashed with comp, so lists that are equal under generic equality
        /// hash alike. Under default unchecked arithmetic, overflow simply wraps.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, toolListArticles) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, assemblyArticles) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, articles) + ((num << 6) + (num >> 2)));
                // A null string contributes 0 here instead of throwing.
                num = -1640531527 + ((subject?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((toAddress?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((fromAddress?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((user?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
                return -1640531527 + (dec.GetHashCode() + ((num << 6) + (num >> 2)));
            }
            return 0;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer so the hash stays consistent with
        /// Equals(SimpleDraft). Drafts can therefore serve as Dictionary or HashSet keys.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Applies the same field checks as Equals(SimpleDraft) in one short-circuiting chain,
        /// stopping at the first mismatch. String checks are ordinal and case-sensitive, so "Box"
        /// differs from "box".
        /// </summary>
        public bool Equals(SimpleDraft obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (dec.Equals(obj.dec) && string.Equals(user, obj.user) && string.Equals(fromAddress, obj.fromAddress) && string.Equals(toAddress, obj.toAddress) && string.Equals(subject, obj.subject) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(articles, obj.articles))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(assemblyArticles, obj.assemblyArticles))
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(toolListArticles, obj.toolListArticles);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// An argument that is null or not a SimpleDraft returns false rather than throwing, unlike
        /// CompareTo(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is SimpleDraft simpleDraft)
            {
                return Equals(simpleDraft, comp);
            }
            return false;
        }

        /// <summary>
        /// Routes to the typed Equals, so object-based callers get the same field-by-field result.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is SimpleDraft simpleDraft)
            {
                return Equals(simpleDraft);
            }
            return false;
        }

        /// <summary>
        /// Checks the fields in declaration order and stops at the first difference. The scalar and
        /// string fields come before the lists, so a mismatch there never walks the lists.
        /// </summary>
        public bool Equals(SimpleDraft obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (dec.Equals(obj.dec))
                    {
                        if (string.Equals(user, obj.user))
                        {
                            if (string.Equals(fromAddress, obj.fromAddress))
                            {
                                if (string.Equals(toAddress, obj.toAddress))
                                {
                                    if (string.Equals(subject, obj.subject))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(articles, obj.articles))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(assemblyArticles, obj.assemblyArticles))
                                            {
                                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(toolListArticles, obj.toolListArticles);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }
    }

    /// <summary>
    /// Two-case union of drafts. Tag 0 is MyDraft, carrying a SimpleDraft, and tag 1 is
    /// ToolRequest, carrying a SequenceConfig&lt;SimpleDraft&gt;. Because the constructors are
    /// internal, code in other assemblies can build cases only through NewMyDraft and
    /// NewToolRequest. RequireQualifiedAccess makes F# callers name cases as Draft.MyDraft.
    /// </summary>
    [SerializableAttribute]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class Draft : IEquatable<Draft>, IStructuralEquatable, IComparable<Draft>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case 0: holds the SimpleDraft itself in a readonly field, so the payload cannot be
        /// replaced after construction.
        /// </summary>
        [SerializableAttribute]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerTypeProxy(typeof(MyDraftDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class MyDraft : Draft
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly SimpleDraft item;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Draft))]
            [DebuggerNonUserCode]
            internal MyDraft(SimpleDraft item) : base()
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public SimpleDraft Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Case 1: holds the draft inside a SequenceConfig. The SimpleDraft property reads the
        /// draft back out through that config's Data.
        /// </summary>
        [SerializableAttribute]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerTypeProxy(typeof(ToolRequestDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class ToolRequest : Draft
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly LanriNor.Client.Components.SequenceConfig<SimpleDraft> item;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Draft))]
            [DebuggerNonUserCode]
            internal ToolRequest(LanriNor.Client.Components.SequenceConfig<SimpleDraft> item) : base()
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public LanriNor.Client.Components.SequenceConfig<SimpleDraft> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy named by DebuggerTypeProxy on MyDraft. It shows the payload as Item while
        /// the raw item field stays hidden from the debugger.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class MyDraftDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal MyDraft _obj;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Draft))]
            [DebuggerNonUserCode]
            public MyDraftDebugView(MyDraft obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public SimpleDraft Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for ToolRequest. Like MyDraftDebugView, it exposes the wrapped
        /// SequenceConfig as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ToolRequestDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ToolRequest _obj;

            [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Draft))]
            [DebuggerNonUserCode]
            public ToolRequestDebugView(ToolRequest obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public LanriNor.Client.Components.SequenceConfig<SimpleDraft> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Internal, so only this assembly can derive from Draft. The Tag and case tests, the casts
        /// and the SimpleDraft property all assume that any Draft which is not a ToolRequest is a
        /// MyDraft.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Draft))]
        [DebuggerNonUserCode]
        internal Draft()
        {
        }

        /// <summary>
        /// Builds case 0, typed as Draft. The item is stored as given, even if it is null.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static Draft NewMyDraft(SimpleDraft item)
        {
            return new MyDraft(item);
        }

        /// <summary>
        /// Builds case 1 from an existing SequenceConfig without copying it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static Draft NewToolRequest(LanriNor.Client.Components.SequenceConfig<SimpleDraft> item)
        {
            return new ToolRequest(item);
        }

        /// <summary>
        /// Type test for case 0. It is hidden from the debugger view so only the payload is shown.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsMyDraft => this is MyDraft;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsToolRequest => this is ToolRequest;

        /// <summary>
        /// 1 for ToolRequest and 0 otherwise. This is the same numbering the comparison and hashing
        /// below use, so every MyDraft orders before every ToolRequest.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag => (this is ToolRequest) ? 1 : 0;

        /// <summary>
        /// Supplies the text shown by the DebuggerDisplay attributes on Draft and its cases. It
        /// formats with %+0.8A instead of ToString's %+A.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Draft, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Draft, string>, Unit, string, string, Draft>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Compares the case numbers first. For different cases the result is num - num2, so a
        /// MyDraft against a ToolRequest gives 0 - 1 = -1. Only for the same case are the payloads
        /// compared, using the F# generic comparer. A null argument sorts before a non-null draft.
        /// </summary>
        public int CompareTo(Draft obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = ((!(this is ToolRequest)) ? 0 : 1);
                    int num2 = ((!(obj is ToolRequest)) ? 0 : 1);
                    if (num == num2)
                    {
                        // The cast of obj cannot fail here, because the case numbers were already
                        // found equal.
                        if (this is MyDraft myDraft)
                        {
                            return myDraft.item.CompareTo(((MyDraft)obj).item, LanguagePrimitives.GenericComparer);
                        }
                        // ToolRequest payloads are ordered by SequenceConfig's own structural
                        // CompareTo.
                        return ((ToolRequest)this).item.CompareTo(((ToolRequest)obj).item, LanguagePrimitives.GenericComparer);
                    }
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
        /// Casts without a type check, so a non-Draft argument throws InvalidCastException. A null
        /// argument yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((Draft)obj);
        }

        /// <summary>
        /// Follows the same steps as CompareTo(Draft) but passes the caller's comparer on to the
        /// payload's comparison.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            Draft draft = (Draft)obj;
            if (this != null)
            {
                if ((Draft)obj != null)
                {
                    int num = ((!(this is ToolRequest)) ? 0 : 1);
                    int num2 = ((!(draft is ToolRequest)) ? 0 : 1);
                    if (num == num2)
                    {
                        if (this is MyDraft myDraft)
                        {
                            return myDraft.item.CompareTo(((MyDraft)draft).item, comp);
                        }
                        return ((ToolRequest)this).item.CompareTo(((ToolRequest)draft).item, comp);
                    }
                    return num - num2;
                }
                return 1;
            }
            if ((Draft)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Mixes the case number into the payload hash. For MyDraft, num = 0 gives C + h. For
        /// ToolRequest, num = 1 gives C + h + 64, since 1 &lt;&lt; 6 is 64 and 1 &gt;&gt; 2 is 0.
        /// The same payload hash therefore yields different results for the two cases.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                if (this is MyDraft myDraft)
                {
                    num = 0;
                    return -1640531527 + (myDraft.item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                }
                num = 1;
                return -1640531527 + (((ToolRequest)this).item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            }
            return 0;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, matching the typed Equals so Draft values work as
        /// hash keys.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Drafts of different cases are never equal. For the same case, the payloads are compared
        /// with the given comparer.
        /// </summary>
        public bool Equals(Draft obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = ((!(this is ToolRequest)) ? 0 : 1);
                    int num2 = ((!(obj is ToolRequest)) ? 0 : 1);
                    if (num == num2)
                    {
                        if (this is MyDraft myDraft)
                        {
                            return myDraft.item.Equals(((MyDraft)obj).item, comp);
                        }
                        return ((ToolRequest)this).item.Equals(((ToolRequest)obj).item, comp);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// A null or non-Draft argument returns false instead of throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is Draft draft)
            {
                return Equals(draft, comp);
            }
            return false;
        }

        /// <summary>
        /// Gives one way to reach the draft whatever the case. ToolRequest returns its
        /// SequenceConfig's Data, and anything else is cast to MyDraft and returns its stored item.
        /// </summary>
        public SimpleDraft SimpleDraft
        {
            get
            {
                if (this is ToolRequest toolRequest)
                {
                    return toolRequest.item.Data;
                }
                return ((MyDraft)this).item;
            }
        }

        public sealed override bool Equals(object obj)
        {
            if (obj is Draft draft)
            {
                return Equals(draft);
            }
            return false;
        }

        /// <summary>
        /// Same case check as the comparer overload, then the payload's own Equals. For MyDraft
        /// that is SimpleDraft.Equals(SimpleDraft), which compares field by field.
        /// </summary>
        public bool Equals(Draft obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = ((!(this is ToolRequest)) ? 0 : 1);
                    int num2 = ((!(obj is ToolRequest)) ? 0 : 1);
                    if (num == num2)
                    {
                        if (this is MyDraft myDraft)
                        {
                            return myDraft.item.Equals(((MyDraft)obj).item);
                        }
                        return ((ToolRequest)this).item.Equals(((ToolRequest)obj).item);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }
    }

    /// <summary>
    /// Each Create builds a FragmentBuilders object from its argument and wraps its Invoke in a
    /// NodeRenderFragment. The builder therefore runs when the fragment is rendered, not when
    /// Create is called.
    /// </summary>
    [SerializableAttribute]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class TransactLogs
    {
        /// <summary>
        /// The given TransactLog is captured by the builder and used at render time.
        /// </summary>
        public static NodeRenderFragment Create(LanriNor.Share.LogisticsTransaction.TransactLog status)
        {
            return new NodeRenderFragment(new FragmentBuilders.DIComponentFragment(status).Invoke);
        }

        /// <summary>
        /// OptionalArgument lets F# callers omit desc, which then arrives as None. C# callers must
        /// pass an FSharpOption&lt;bool&gt;, where null stands for None.
        /// </summary>
        public static NodeRenderFragment Create([OptionalArgument] FSharpOption<bool> desc)
        {
            return new NodeRenderFragment(new FragmentBuilders.DIComponentTupleFragment(desc).Invoke);
        }
    }
}
