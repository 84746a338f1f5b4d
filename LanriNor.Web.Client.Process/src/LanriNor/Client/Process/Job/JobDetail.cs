/*
 * Holds one job row as an immutable record: the constructor stores each column value in a field,
 * and read-only properties hand those fields back unchanged. Nullable columns are F# options,
 * where None is represented as null, and three further options carry the related Mlocation,
 * NcfolderNr and ToolListNr navigation objects. Equality, hashing and ordering check the leading
 * columns inline and hand the remaining fields to JobComparers, so any change to the field set has
 * to be matched there. JobType reads through the Mlocation navigation to its jobMaster to get a
 * job type, or gives None when either link is absent.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using ToolDuploColumns;
using LanriNor.Share.Process;

namespace LanriNor.Client.Process.Job
{
    // JOB audit for circle lifecyle
    [Serializable]
    public sealed class JobDetail : IEquatable<JobDetail>, IStructuralEquatable, IComparable<JobDetail>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The fields are internal, so code in the same assembly can read them directly without
        /// going through the properties. This class writes them only in the constructor.
        /// </summary>
        internal int storedId;
        internal string storedOrderNo;
        internal int storedStatus;
        internal int storedQty;
        internal FSharpOption<string> storedRem;
        internal FSharpOption<int> storedMlocationId;
        internal FSharpOption<int> storedToolCartId;
        internal FSharpOption<int> storedNcfolderNr;
        internal FSharpOption<int> storedToolListNr;
        internal FSharpOption<DateTime> storedPrepDate;
        internal FSharpOption<DateTime> storedEndDate;
        internal FSharpOption<DateTime> storedGdate;
        internal string storedGuser;
        internal FSharpOption<DateTime> storedMdate;
        internal string storedMuser;
        /// <summary>
        /// There are nine date and user pairs, one for each step from 00 to 80 in steps of ten.
        /// Each half of a pair is a separate option, so a step can have a date without a user, or a
        /// user without a date.
        /// </summary>
        internal FSharpOption<DateTime> storedStep00Date;
        internal FSharpOption<string> storedStep00User;
        internal FSharpOption<DateTime> storedStep10Date;
        internal FSharpOption<string> storedStep10User;
        internal FSharpOption<DateTime> storedStep20Date;
        internal FSharpOption<string> storedStep20User;
        internal FSharpOption<DateTime> storedStep30Date;
        internal FSharpOption<string> storedStep30User;
        internal FSharpOption<DateTime> storedStep40Date;
        internal FSharpOption<string> storedStep40User;
        internal FSharpOption<DateTime> storedStep50Date;
        internal FSharpOption<string> storedStep50User;
        internal FSharpOption<DateTime> storedStep60Date;
        internal FSharpOption<string> storedStep60User;
        internal FSharpOption<DateTime> storedStep70Date;
        internal FSharpOption<string> storedStep70User;
        internal FSharpOption<DateTime> storedStep80Date;
        internal FSharpOption<string> storedStep80User;
        /// <summary>
        /// These options hold the related objects themselves, next to the plain id options above.
        /// Nothing here checks that a navigation agrees with its matching id field.
        /// </summary>
        internal FSharpOption<MlocationNavigation> storedMlocation;
        internal FSharpOption<NcfolderNrNavigation> storedNcfolderNrNavigation;
        internal FSharpOption<ToolListNrNavigation> storedToolListNrNavigation;

        /// <summary>
        /// Each property returns the stored reference as it is, so an option or string passed to
        /// the constructor comes back as that same instance.
        /// </summary>
        public int Id => storedId;
        public string OrderNo => storedOrderNo;
        public int Status => storedStatus;
        public int Qty => storedQty;
        public FSharpOption<string> Rem => storedRem;
        public FSharpOption<int> MlocationId => storedMlocationId;
        public FSharpOption<int> ToolCartId => storedToolCartId;
        public FSharpOption<int> NcfolderNr => storedNcfolderNr;
        public FSharpOption<int> ToolListNr => storedToolListNr;
        public FSharpOption<DateTime> PrepDate => storedPrepDate;
        public FSharpOption<DateTime> EndDate => storedEndDate;
        public FSharpOption<DateTime> Gdate => storedGdate;
        public string Guser => storedGuser;
        public FSharpOption<DateTime> Mdate => storedMdate;
        public string Muser => storedMuser;
        /// <summary>
        /// The step properties use the short column names S00date to S80user, while their backing
        /// fields spell out Step. Both names refer to the same value.
        /// </summary>
        public FSharpOption<DateTime> S00date => storedStep00Date;
        public FSharpOption<string> S00user => storedStep00User;
        public FSharpOption<DateTime> S10date => storedStep10Date;
        public FSharpOption<string> S10user => storedStep10User;
        public FSharpOption<DateTime> S20date => storedStep20Date;
        public FSharpOption<string> S20user => storedStep20User;
        public FSharpOption<DateTime> S30date => storedStep30Date;
        public FSharpOption<string> S30user => storedStep30User;
        public FSharpOption<DateTime> S40date => storedStep40Date;
        public FSharpOption<string> S40user => storedStep40User;
        public FSharpOption<DateTime> S50date => storedStep50Date;
        public FSharpOption<string> S50user => storedStep50User;
        public FSharpOption<DateTime> S60date => storedStep60Date;
        public FSharpOption<string> S60user => storedStep60User;
        public FSharpOption<DateTime> S70date => storedStep70Date;
        public FSharpOption<string> S70user => storedStep70User;
        public FSharpOption<DateTime> S80date => storedStep80Date;
        public FSharpOption<string> S80user => storedStep80User;
        public FSharpOption<MlocationNavigation> Mlocation => storedMlocation;
        public FSharpOption<NcfolderNrNavigation> NcfolderNrNavigation => storedNcfolderNrNavigation;
        public FSharpOption<ToolListNrNavigation> ToolListNrNavigation => storedToolListNrNavigation;

        /// <summary>
        /// Every argument is stored without any check, so the NOT NULL notes on the parameters are
        /// kept only by the callers. For example, a null orderNo is accepted and later compares
        /// equal to another null order number.
        /// </summary>
        public JobDetail(
            int id, // ID  int         Not NULL (PK)
            string orderNo, // OrderNo  string    NOT NULL
            int status, // Status  int       NOT NULL
            int qty, // Qty  int       NOT NULL
            FSharpOption<string> rem, // Rem  string    NULL
            FSharpOption<int> mlocationId, // MlocationId    int    NULL (FK)
            FSharpOption<int> toolCartId, // ToolCartId     int   NULL (FK)
            FSharpOption<int> ncfolderNr, // NcfolderNr     int   NULL (FK)
            FSharpOption<int> toolListNr, // ToolListNr     int   NULL (FK)
            FSharpOption<DateTime> prepDate, // PrepDate       datetime      NULL
            FSharpOption<DateTime> endDate, // EndDate        datetime      NULL
            FSharpOption<DateTime> gdate, // Gdate        datetime    NULL
            string guser, // Guser        char        NOT NULL
            FSharpOption<DateTime> mdate, // Mdate        datetime    NULL
            string muser, // Muser        char        NOT NULL
            FSharpOption<DateTime> s00date, // S00date      datetime     NULL
            FSharpOption<string> s00user, // S00user      char        NULL
            FSharpOption<DateTime> s10date, // S10date      datetime     NULL
            FSharpOption<string> s10user, // S10user      char        NULL
            FSharpOption<DateTime> s20date, // S20date      datetime     NULL
            FSharpOption<string> s20user, // S20user      char        NULL
            FSharpOption<DateTime> s30date, // S30date      datetime     NULL
            FSharpOption<string> s30user, // S30user      char        NULL
            FSharpOption<DateTime> s40date, // S40date      datetime     NULL
            FSharpOption<string> s40user, // S40user      char        NULL
            FSharpOption<DateTime> s50date, // S50date      datetime     NULL
            FSharpOption<string> s50user, // S50user      char        NULL
            FSharpOption<DateTime> s60date, // S60date      datetime     NULL
            FSharpOption<string> s60user, // S60user      char        NULL
            FSharpOption<DateTime> s70date, // S70date      datetime     NULL
            FSharpOption<string> s70user, // S70user      char        NULL
            FSharpOption<DateTime> s80date, // S80date      datetime     NULL
            FSharpOption<string> s80user, // S80user      char        NULL
            // foreign reference
            FSharpOption<MlocationNavigation> mlocation,
            FSharpOption<NcfolderNrNavigation> ncfolderNrNavigation,
            FSharpOption<ToolListNrNavigation> toolListNrNavigation)
        {
            storedId = id;
            storedOrderNo = orderNo;
            storedStatus = status;
            storedQty = qty;
            storedRem = rem;
            storedMlocationId = mlocationId;
            storedToolCartId = toolCartId;
            storedNcfolderNr = ncfolderNr;
            storedToolListNr = toolListNr;
            storedPrepDate = prepDate;
            storedEndDate = endDate;
            storedGdate = gdate;
            storedGuser = guser;
            storedMdate = mdate;
            storedMuser = muser;
            storedStep00Date = s00date;
            storedStep00User = s00user;
            storedStep10Date = s10date;
            storedStep10User = s10user;
            storedStep20Date = s20date;
            storedStep20User = s20user;
            storedStep30Date = s30date;
            storedStep30User = s30user;
            storedStep40Date = s40date;
            storedStep40User = s40user;
            storedStep50Date = s50date;
            storedStep50User = s50user;
            storedStep60Date = s60date;
            storedStep60User = s60user;
            storedStep70Date = s70date;
            storedStep70User = s70user;
            storedStep80Date = s80date;
            storedStep80User = s80user;
            storedMlocation = mlocation;
            storedNcfolderNrNavigation = ncfolderNrNavigation;
            storedToolListNrNavigation = toolListNrNavigation;
        }

        /// <summary>
        /// Formats the record with the F# %+A pattern, which prints each field with its value. A
        /// new format object is built on every call.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<JobDetail, string>>(
                new PrintfFormat<FSharpFunc<JobDetail, string>, Unit, string, string, JobDetail>("%+A")).Invoke(this);

        /// <summary>
        /// Ordering of two instances comes entirely from JobComparers.CompareJobDetailsHeader. A
        /// null argument returns 1, so null sorts before any job detail; the remaining branches
        /// cover a null receiver.
        /// </summary>
        public int CompareTo(JobDetail obj)
        {
            if (this != null)
            {
                if (obj != null) return JobComparers.CompareJobDetailsHeader(this, obj, null);
                return 1;
            }

            if (obj != null) return -1;
            return 0;
        }

        /// <summary>
        /// A non-null argument of another type throws InvalidCastException at the cast. A null
        /// argument passes the cast and returns 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((JobDetail)obj);

        /// <summary>
        /// Follows the same null rules as CompareTo(JobDetail), but passes the supplied comparer on
        /// to JobComparers so that comparisons of inner values use it.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            var other = (JobDetail)obj;
            if (this != null)
            {
                if ((JobDetail)obj != null) return JobComparers.CompareJobDetailsHeaderWithComparer(comp, this, other, null);
                return 1;
            }

            if ((JobDetail)obj != null) return -1;
            return 0;
        }

        /// <summary>
        /// The hash comes entirely from JobComparers using the given comparer. Keep it in step with
        /// the Equals overloads, so that details which compare equal produce the same hash.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null) return JobComparers.GetJobDetailHashCode(comp, this, null);
            return 0;
        }

        /// <summary>
        /// Passes the F# generic equality comparer, so the parameterless hash follows the same
        /// structural rules as the comparer overload.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Checks Id, OrderNo, Status and Qty in that order and returns false at the first
        /// mismatch. Only when all four match does it call JobComparers.JobDetailsEqualCodes with
        /// the given comparer for the remaining fields. For example, two details with Id 7 but Qty
        /// 3 and 4 return false without reaching JobComparers.
        /// </summary>
        public bool Equals(JobDetail obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (storedId == obj.storedId)
                    {
                        // Static string.Equals compares ordinally and treats two null order
                        // numbers as equal.
                        if (string.Equals(storedOrderNo, obj.storedOrderNo))
                        {
                            if (storedStatus == obj.storedStatus)
                            {
                                if (storedQty == obj.storedQty) return JobComparers.JobDetailsEqualCodes(this, obj, comp, null);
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

            // This line is reached only for a null receiver, and the result is true only when the
            // argument is null as well.
            return obj == null;
        }

        /// <summary>
        /// The as cast turns an object of another type into null, which then compares unequal to
        /// this instance.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj as JobDetail, comp);

        /// <summary>
        /// Follows Mlocation to its jobMaster and casts masterJobType to JTNrEnum. If the location
        /// is missing, or the location has no master, the result is None (null).
        /// </summary>
        public FSharpOption<JTNrEnum> JobType
        {
            get
            {
                var location = storedMlocation;
                if (location != null)
                {
                    // Value is read only after the null test, because a None option is null and
                    // has no Value to read.
                    var locationValue = location.Value;
                    var master = locationValue.jobMaster;

                    if (master != null)
                    {
                        var masterValue = master.Value;
                        var jobTypeCode = masterValue.masterJobType;
                        return FSharpOption<JTNrEnum>.Some((JTNrEnum)jobTypeCode);
                    }

                    return null;
                }

                return null;
            }
        }

        /// <summary>
        /// Compares the four leading fields, then Rem, MlocationId, ToolCartId and NcfolderNr using
        /// F# generic equality, under which two None options are equal and two Some values compare
        /// by content. Any remaining fields are left to JobComparers.JobDetailsEqualStrictRecords.
        /// This differs from the comparer overload, which hands over to JobComparers straight after
        /// Qty.
        /// </summary>
        public bool Equals(JobDetail obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (storedId == obj.storedId)
                    {
                        if (string.Equals(storedOrderNo, obj.storedOrderNo))
                        {
                            if (storedStatus == obj.storedStatus)
                            {
                                if (storedQty == obj.storedQty)
                                {
                                    // Each option test runs only if the earlier fields matched, so
                                    // a mismatch on an early field skips every later comparison,
                                    // including the call to JobComparers.
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(storedRem, obj.storedRem))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(storedMlocationId, obj.storedMlocationId))
                                        {
                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(storedToolCartId, obj.storedToolCartId))
                                            {
                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(storedNcfolderNr, obj.storedNcfolderNr)) return JobComparers.JobDetailsEqualStrictRecords(this, obj, null);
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

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Goes through the as cast, so for an existing instance Equals(null) and arguments of
        /// other types both return false.
        /// </summary>
        public sealed override bool Equals(object obj) => Equals(obj as JobDetail);
    }
}
