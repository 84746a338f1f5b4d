/*
 * Defines three value types for the report viewer that have F#-style structural equality, ordering
 * and hashing: Query holds a list of ids, a site number and a user id; PdfViewerType is a closed
 * set of three viewer modes, kept as shared singletons and told apart by an integer tag;
 * ReportData pairs a report name with a URL. Query and ReportData compare field by field in
 * declaration order. They hash by folding their fields, in reverse order, into a seeded
 * accumulator. Both print through the F# "%+A" formatter, while PdfViewerType prints a fixed case
 * name.
 */
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.Report
{
    [Serializable]
    public sealed class Query : IEquatable<Query>, IStructuralEquatable, IComparable<Query>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Added at every hashing step; with a null userIdentity the first step yields exactly this
        /// value, because the accumulator starts at 0.
        /// </summary>
        private const int HashSeed = -1640531527;

        /// <summary>
        /// These fields are set only in the constructor, and the public properties below expose
        /// them read-only.
        /// </summary>
        internal FSharpList<string> idsList;
        internal int siteNumber;
        internal string userIdentity;

        public Query(FSharpList<string> ids, int siteNr, string userId)
        {
            idsList = ids;
            siteNumber = siteNr;
            userIdentity = userId;
        }

        public FSharpList<string> ids => idsList;

        public int siteNr => siteNumber;

        public string userId => userIdentity;

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Query, string>>(
                new PrintfFormat<FSharpFunc<Query, string>, Unit, string, string, Query>("%+A")).Invoke(this);
        }

        public int CompareTo(Query obj)
        {
            // A null argument sorts first, so every Query compares greater than null.
            if (obj == null)
            {
                return 1;
            }

            // Delegates to the comparer overload, using F#'s generic comparer for the elements of
            // the id list.
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // A non-Query argument throws InvalidCastException at the cast; null passes the cast
            // and ends up returning 1.
            return CompareTo((Query)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var other = (Query)obj;
            if (other == null)
            {
                return 1;
            }

            // The ids decide first; lists compare element by element, so ["a"; "b"] sorts before
            // ["b"] whatever the site numbers are.
            int listResult = ((IStructuralComparable)idsList).CompareTo(other.idsList, comp);
            if (listResult != 0)
            {
                return listResult;
            }

            // Yields -1, 0 or 1 without subtracting, so extreme site numbers cannot overflow; for
            // example, 5 against 3 gives 1 - 0 = 1.
            int siteResult = (siteNumber > other.siteNumber ? 1 : 0) - (siteNumber < other.siteNumber ? 1 : 0);
            if (siteResult != 0)
            {
                return siteResult;
            }

            // Ordinal comparison, under which a null userId sorts before any non-null one.
            return string.CompareOrdinal(userIdentity, other.userIdentity);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // The fields are folded in reverse declaration order (user, site, ids). Each step adds
            // the seed, the field's hash and the previous hash shifted left by 6 and right by 2,
            // and wraps on overflow in the default unchecked context.
            hash = HashSeed + ((userIdentity == null ? 0 : userIdentity.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = HashSeed + (siteNumber + ((hash << 6) + (hash >> 2)));
            // The id list is hashed with the supplied comparer, so its elements are hashed
            // consistently with structural equality.
            hash = HashSeed + (((IStructuralEquatable)idsList).GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Uses F#'s generic equality comparer so that the hash agrees with structural Equals.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(Query obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            // Equal only when all three fields match; string.Equals is ordinal and treats two
            // nulls as equal.
            return ((IStructuralEquatable)idsList).Equals(obj.idsList, comp)
                && siteNumber == obj.siteNumber
                && string.Equals(userIdentity, obj.userIdentity);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is Query other && Equals(other, comp);
        }

        public bool Equals(Query obj)
        {
            if (obj == null)
            {
                return false;
            }

            // FSharpList equality is structural here, comparing the ids element by element.
            return idsList.Equals(obj.idsList)
                && siteNumber == obj.siteNumber
                && string.Equals(userIdentity, obj.userIdentity);
        }

        public override bool Equals(object obj)
        {
            return obj is Query other && Equals(other);
        }
    }

    [Serializable]
    [System.Text.Json.Serialization.JsonConverter(typeof(PdfViewerTypeJsonConverter))]
    internal sealed class PdfViewerType : IEquatable<PdfViewerType>, IStructuralEquatable, IComparable<PdfViewerType>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The tag is 0, 1 or 2 and identifies the case; equality, ordering and hashing look at
        /// nothing else.
        /// </summary>
        internal readonly int _tag;

        /// <summary>
        /// One shared instance per case; the static properties return these instances rather than
        /// new objects.
        /// </summary>
        internal static readonly PdfViewerType _unique_BrowserDefault = new PdfViewerType(0);
        internal static readonly PdfViewerType _unique_PdfJsFull = new PdfViewerType(1);
        internal static readonly PdfViewerType _unique_PdfJsSimple = new PdfViewerType(2);

        internal PdfViewerType(int _tag)
        {
            this._tag = _tag;
        }

        internal static PdfViewerType BrowserDefault => _unique_BrowserDefault;

        internal bool IsBrowserDefault => Tag == 0;

        internal static PdfViewerType PdfJsFull => _unique_PdfJsFull;

        internal bool IsPdfJsFull => Tag == 1;

        internal static PdfViewerType PdfJsSimple => _unique_PdfJsSimple;

        internal bool IsPdfJsSimple => Tag == 2;

        internal int Tag => _tag;

        /// <summary>
        /// The case name, as "%+A" prints a case without fields (the printer, given this class,
        /// called ToString again and never returned).
        /// </summary>
        public override string ToString()
        {
            // Any tag other than 1 or 2 prints as BrowserDefault.
            return IsPdfJsFull ? "PdfJsFull" : IsPdfJsSimple ? "PdfJsSimple" : "BrowserDefault";
        }

        public int CompareTo(PdfViewerType obj)
        {
            if (obj == null)
            {
                return 1;
            }

            // Returns the difference of the tags; for example, PdfJsSimple against BrowserDefault
            // gives 2 - 0 = 2.
            return _tag == obj._tag ? 0 : _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((PdfViewerType)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The comparer is ignored and the tags are compared directly.
            return CompareTo((PdfViewerType)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The tag itself is the hash, so the three cases hash to 0, 1 and 2.
            return _tag;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        internal bool Equals(PdfViewerType obj, IEqualityComparer comp)
        {
            // Equality depends only on the tag, so separately constructed instances with the same
            // tag are equal.
            return obj != null && _tag == obj._tag;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is PdfViewerType other && Equals(other, comp);
        }

        public bool Equals(PdfViewerType obj)
        {
            return obj != null && _tag == obj._tag;
        }

        public override bool Equals(object obj)
        {
            return obj is PdfViewerType other && Equals(other);
        }
    }

    [Serializable]
    public sealed class ReportData : IEquatable<ReportData>, IStructuralEquatable, IComparable<ReportData>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The same seed as Query, used in the same folding scheme.
        /// </summary>
        private const int HashSeed = -1640531527;

        internal string reportName;
        internal string reportUrl;

        public ReportData(string name, string url)
        {
            reportName = name;
            reportUrl = url;
        }

        public string Name => reportName;

        public string Url => reportUrl;

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportData, string>>(
                new PrintfFormat<FSharpFunc<ReportData, string>, Unit, string, string, ReportData>("%+A")).Invoke(this);
        }

        public int CompareTo(ReportData obj)
        {
            if (obj == null)
            {
                return 1;
            }

            // The name decides first, compared ordinally; the URL only breaks ties.
            int nameResult = string.CompareOrdinal(reportName, obj.reportName);
            if (nameResult != 0)
            {
                return nameResult;
            }

            return string.CompareOrdinal(reportUrl, obj.reportUrl);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ReportData)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((ReportData)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Url is hashed before Name, the reverse of declaration order, and a null string
            // contributes 0.
            hash = HashSeed + ((reportUrl == null ? 0 : reportUrl.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = HashSeed + ((reportName == null ? 0 : reportName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ReportData obj, IEqualityComparer comp)
        {
            // The comparer is not used; equality stays ordinal on both strings.
            return Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ReportData other && Equals(other, comp);
        }

        public bool Equals(ReportData obj)
        {
            if (obj == null)
            {
                return false;
            }

            return string.Equals(reportName, obj.reportName) && string.Equals(reportUrl, obj.reportUrl);
        }

        public override bool Equals(object obj)
        {
            return obj is ReportData other && Equals(other);
        }
    }
}
