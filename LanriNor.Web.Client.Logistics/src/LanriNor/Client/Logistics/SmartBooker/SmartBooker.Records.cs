/*
 * Defines four immutable, serializable records that pair an article ident with its tool lists,
 * wrap an assembly article, and tie a transaction detail and part to an ActionBrief of two account
 * numbers and an amount. All four types build equality, hashing and ordering from their fields.
 * Comparison walks the fields in declaration order and returns the first nonzero result. Hashing
 * folds the fields in reverse order with the same shift-and-add step. Nested values are compared
 * and hashed through their own structural implementations, so a ToolListArticle reaches ToolList
 * and then AssemblyArticle through its F# list.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share;
using LanriNor.Share.Logistics;

namespace LanriNor.Client.Logistics.SmartBooker
{
    /// <summary>
    /// Pairs an article ident with its tool lists; two instances are equal only when the ident
    /// matches ordinally and both lists hold equal elements in the same order.
    /// </summary>
    [Serializable]
    public sealed class ToolListArticle : IEquatable<ToolListArticle>, IStructuralEquatable, IComparable<ToolListArticle>, IComparable, IStructuralComparable
    {
        internal readonly string articleIdent;
        internal readonly FSharpList<ToolList> toolLists;

        public ToolListArticle(string ident, FSharpList<ToolList> toolList)
        {
            articleIdent = ident;
            toolLists = toolList;
        }

        public string Ident => articleIdent;

        public FSharpList<ToolList> ToolList => toolLists;

        public override string ToString()
        {
            // The "%+A" format uses F# structured printing, so the output shows the record's
            // fields, including the nested list, and not just the type name.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolListArticle, string>>(
                new PrintfFormat<FSharpFunc<ToolListArticle, string>, Unit, string, string, ToolListArticle>("%+A")).Invoke(this);
        }

        public int CompareTo(ToolListArticle obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// A null argument casts to null and so sorts below this instance; an object of another
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ToolListArticle)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((ToolListArticle)obj, comp);
        }

        /// <summary>
        /// Ordinal comparison of the ident decides the order first. The lists are compared only on
        /// a tie, through F# list comparison element by element with the given comparer. For
        /// example, ident "A" sorts before "B" whatever the lists hold. The toolLists field must be
        /// non-null here and in hashing, because its methods are called directly.
        /// </summary>
        private int CompareTo(ToolListArticle other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }
            int result = string.CompareOrdinal(articleIdent, other.articleIdent);
            if (result != 0)
            {
                return result;
            }
            return toolLists.CompareTo((object)other.toolLists, comp);
        }

        /// <summary>
        /// Starts from zero and folds each field as constant + fieldHash + (hash &lt;&lt; 6) +
        /// (hash &gt;&gt; 2), in reverse field order. With hash at 0 the first step reduces to the
        /// constant plus the list's hash. The ident uses the ordinary string hash, not comp, and a
        /// null ident adds 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (toolLists.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((articleIdent == null ? 0 : articleIdent.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ToolListArticle obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // Equal ordinal idents with unequal lists still make the result false. The list check
            // uses the supplied comparer, which the parameterless overload does not.
            return string.Equals(articleIdent, obj.articleIdent) && toolLists.Equals((object)obj.toolLists, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolListArticle other && Equals(other, comp);
        }

        public bool Equals(ToolListArticle obj)
        {
            if (obj == null)
            {
                return false;
            }
            // F# equality with equivalence-relation semantics is used here, so floating-point NaN
            // values nested anywhere in the lists would count as equal. This can differ from the
            // comparer-based overload above.
            return string.Equals(articleIdent, obj.articleIdent)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(toolLists, obj.toolLists);
        }

        public override bool Equals(object obj)
        {
            return obj is ToolListArticle other && Equals(other);
        }
    }

    /// <summary>
    /// Wraps exactly one AssemblyArticle. Ordering, hashing and equality pass straight through to
    /// that article, so two ToolList values with equal articles are interchangeable as keys.
    /// </summary>
    [Serializable]
    public sealed class ToolList : IEquatable<ToolList>, IStructuralEquatable, IComparable<ToolList>, IComparable, IStructuralComparable
    {
        internal readonly AssemblyArticle assemblyRef;

        public ToolList(AssemblyArticle toolNrNavigation)
        {
            assemblyRef = toolNrNavigation;
        }

        public AssemblyArticle ToolNrNavigation => assemblyRef;

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolList, string>>(
                new PrintfFormat<FSharpFunc<ToolList, string>, Unit, string, string, ToolList>("%+A")).Invoke(this);
        }

        public int CompareTo(ToolList obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ToolList)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((ToolList)obj, comp);
        }

        /// <summary>
        /// Null sorts below any instance. Otherwise the result is whatever AssemblyArticle's
        /// structural comparison returns, and assemblyRef must be non-null.
        /// </summary>
        private int CompareTo(ToolList other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }
            return assemblyRef.CompareTo((object)other.assemblyRef, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // With one field the fold runs once from zero, so the hash is the fixed constant plus
            // the article's hash under comp.
            hash = -1640531527 + (assemblyRef.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ToolList obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            return assemblyRef.Equals(obj.assemblyRef, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolList other && Equals(other, comp);
        }

        public bool Equals(ToolList obj)
        {
            if (obj == null)
            {
                return false;
            }
            // This uses AssemblyArticle's own Equals without a comparer, whereas the overload
            // above passes comp down.
            return assemblyRef.Equals(obj.assemblyRef);
        }

        public override bool Equals(object obj)
        {
            return obj is ToolList other && Equals(other);
        }
    }

    /// <summary>
    /// Ties a role-action account detail and a part article to the ActionBrief the action came
    /// from. All three take part in identity, so the same transaction and part with a different
    /// original action form a distinct value.
    /// </summary>
    [Serializable]
    public sealed class IFHArticle : IEquatable<IFHArticle>, IStructuralEquatable, IComparable<IFHArticle>, IComparable, IStructuralComparable
    {
        internal readonly RoleActionAccountDetail transactionDetail;
        internal readonly PartArticle partArticle;
        internal readonly ActionBrief originalAction;

        public IFHArticle(RoleActionAccountDetail transaction, PartArticle part, ActionBrief originalAction)
        {
            transactionDetail = transaction;
            partArticle = part;
            this.originalAction = originalAction;
        }

        public RoleActionAccountDetail Transaction => transactionDetail;

        public PartArticle Part => partArticle;

        public ActionBrief OriginalAction => originalAction;

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IFHArticle, string>>(
                new PrintfFormat<FSharpFunc<IFHArticle, string>, Unit, string, string, IFHArticle>("%+A")).Invoke(this);
        }

        public int CompareTo(IFHArticle obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((IFHArticle)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((IFHArticle)obj, comp);
        }

        /// <summary>
        /// The transaction detail is compared first, then the part, then the original action. Each
        /// later field only breaks ties left by the earlier ones, and the two object fields must be
        /// non-null.
        /// </summary>
        private int CompareTo(IFHArticle other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }
            int result = transactionDetail.CompareTo((object)other.transactionDetail, comp);
            if (result != 0)
            {
                return result;
            }
            result = partArticle.CompareTo((object)other.partArticle, comp);
            if (result != 0)
            {
                return result;
            }
            return originalAction.CompareTo((object)other.originalAction, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Fields are folded in reverse declaration order: originalAction feeds the zero seed,
            // then part, then transaction. Permuted fields therefore usually give different
            // hashes.
            hash = -1640531527 + (originalAction.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (partArticle.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (transactionDetail.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(IFHArticle obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // The && chain stops at the first unequal field, so the later Equals calls run only
            // while everything before matches.
            return transactionDetail.Equals(obj.transactionDetail, comp)
                && partArticle.Equals(obj.partArticle, comp)
                && originalAction.Equals(obj.originalAction, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is IFHArticle other && Equals(other, comp);
        }

        public bool Equals(IFHArticle obj)
        {
            if (obj == null)
            {
                return false;
            }
            return transactionDetail.Equals(obj.transactionDetail)
                && partArticle.Equals(obj.partArticle)
                && originalAction.Equals(obj.originalAction);
        }

        public override bool Equals(object obj)
        {
            return obj is IFHArticle other && Equals(other);
        }
    }

    /// <summary>
    /// Holds two account numbers and an integer value as plain ints. Its equality, hashing and
    /// ordering read the ints directly and ignore any comparer that is passed in.
    /// </summary>
    [Serializable]
    public sealed class ActionBrief : IEquatable<ActionBrief>, IStructuralEquatable, IComparable<ActionBrief>, IComparable, IStructuralComparable
    {
        internal readonly int toAccountNr;
        internal readonly int fromAccountNr;
        internal readonly int amount;

        public ActionBrief(int accountNrTo, int accountNrFrom, int value)
        {
            toAccountNr = accountNrTo;
            fromAccountNr = accountNrFrom;
            amount = value;
        }

        public int AccountNrTo => toAccountNr;

        public int AccountNrFrom => fromAccountNr;

        public int Value => amount;

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ActionBrief, string>>(
                new PrintfFormat<FSharpFunc<ActionBrief, string>, Unit, string, string, ActionBrief>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Sorts lexicographically by target account, then source account, then value. For example,
        /// (to 1, from 2, value 5) sorts before (to 1, from 3, value 0), because the from field
        /// decides before the value is reached.
        /// </summary>
        public int CompareTo(ActionBrief obj)
        {
            if (obj == null)
            {
                return 1;
            }
            int result = toAccountNr.CompareTo(obj.toAccountNr);
            if (result != 0)
            {
                return result;
            }
            result = fromAccountNr.CompareTo(obj.fromAccountNr);
            if (result != 0)
            {
                return result;
            }
            return amount.CompareTo(obj.amount);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ActionBrief)obj);
        }

        /// <summary>
        /// The comparer is ignored, since int comparison needs none, so this gives the same result
        /// as the generic overload.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((ActionBrief)obj);
        }

        /// <summary>
        /// The int fields are added in directly as their own hashes. For value 5 the first step
        /// gives the constant plus 5, and the next steps mix in fromAccountNr and then toAccountNr
        /// with the shifted running hash. The additions wrap on overflow in the default unchecked
        /// context.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (amount + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (fromAccountNr + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (toAccountNr + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// This ignores comp and uses plain field equality, which keeps it consistent with the
        /// comparer-free hash.
        /// </summary>
        public bool Equals(ActionBrief obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ActionBrief other && Equals(other, comp);
        }

        public bool Equals(ActionBrief obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Two briefs are equal only when all three ints match. This agrees with CompareTo
            // returning 0 for the same three fields.
            return toAccountNr == obj.toAccountNr
                && fromAccountNr == obj.fromAccountNr
                && amount == obj.amount;
        }

        public override bool Equals(object obj)
        {
            return obj is ActionBrief other && Equals(other);
        }
    }
}
