namespace LanriNor.Client.Process.Job
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;

    /// <summary>
    /// Brief view-model for a job, containing essential fields and supporting lookups.
    /// </summary>
    [Serializable]
    public sealed class JobBrief : IEquatable<JobBrief>, IStructuralEquatable
    {
        internal readonly int id;
        internal readonly string orderNo;
        internal readonly int status;
        internal readonly Nullable<int> qty;
        internal readonly Nullable<int> ncfolderNr;
        internal readonly Nullable<DateTime> prepDate;
        internal readonly Nullable<DateTime> endDate;
        internal readonly Nullable<DateTime> gdate;
        internal readonly string guser;
        internal readonly Nullable<DateTime> mdate;
        internal readonly string muser;
        internal readonly FSharpOption<MlocationNavigation> mlocation;
        internal readonly FSharpOption<NcfolderNrNavigation> ncfolderNrNavigation;
        internal readonly FSharpOption<ToolListNrNavigation> toolListNrNavigation;

        /// <param name="id">The unique identifier of the job.</param>
        /// <param name="orderNo">The order number associated with the job.</param>
        /// <param name="status">The current status of the job (as an integer code).</param>
        /// <param name="qty">The quantity of items/parts to be processed (nullable).</param>
        /// <param name="ncfolderNr">The NC folder number reference (nullable).</param>
        /// <param name="prepDate">The scheduled preparation date (nullable).</param>
        /// <param name="endDate">The scheduled completion date (nullable).</param>
        /// <param name="gdate">The creation date (nullable).</param>
        /// <param name="guser">The user who created the record (nullable).</param>
        /// <param name="mdate">The last modification date (nullable).</param>
        /// <param name="muser">The user who last modified the record (nullable).</param>
        /// <param name="mlocation">Navigation property to the job location (optional).</param>
        /// <param name="ncfolderNrNavigation">Navigation property to NC folder (optional).</param>
        /// <param name="toolListNrNavigation">Navigation property to tool list (optional).</param>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(JobBrief))]
        public JobBrief(
            int id,
            string orderNo,
            int status,
            Nullable<int> qty,
            Nullable<int> ncfolderNr,
            Nullable<DateTime> prepDate,
            Nullable<DateTime> endDate,
            Nullable<DateTime> gdate,
            string guser,
            Nullable<DateTime> mdate,
            string muser,
            FSharpOption<MlocationNavigation> mlocation,
            FSharpOption<NcfolderNrNavigation> ncfolderNrNavigation,
            FSharpOption<ToolListNrNavigation> toolListNrNavigation)
        {
            // The fields are readonly and set only here. An instance never changes after
            // construction, which keeps its hash stable while it is stored in a set or dictionary.
            this.id = id;
            this.orderNo = orderNo;
            this.status = status;
            this.qty = qty;
            this.ncfolderNr = ncfolderNr;
            this.prepDate = prepDate;
            this.endDate = endDate;
            this.gdate = gdate;
            this.guser = guser;
            this.mdate = mdate;
            this.muser = muser;
            this.mlocation = mlocation;
            this.ncfolderNrNavigation = ncfolderNrNavigation;
            this.toolListNrNavigation = toolListNrNavigation;
        }

        /// <summary>
        /// The unique identifier of the job.
        /// </summary>
        public int Id => id;

        /// <summary>
        /// The order number associated with the job.
        /// </summary>
        public string OrderNo => orderNo;

        /// <summary>
        /// The current status of the job as an integer code.
        /// </summary>
        public int Status => status;

        /// <summary>
        /// The quantity of items/parts to be processed.
        /// </summary>
        public Nullable<int> Qty => qty;

        /// <summary>
        /// The NC folder number reference.
        /// </summary>
        public Nullable<int> NcfolderNr => ncfolderNr;

        /// <summary>
        /// The scheduled preparation date.
        /// </summary>
        public Nullable<DateTime> PrepDate => prepDate;

        /// <summary>
        /// The scheduled completion date.
        /// </summary>
        public Nullable<DateTime> EndDate => endDate;

        /// <summary>
        /// The creation date.
        /// </summary>
        public Nullable<DateTime> Gdate => gdate;

        /// <summary>
        /// The user who created the record.
        /// </summary>
        public string Guser => guser;

        /// <summary>
        /// The last modification date.
        /// </summary>
        public Nullable<DateTime> Mdate => mdate;

        /// <summary>
        /// The user who last modified the record.
        /// </summary>
        public string Muser => muser;

        /// <summary>
        /// Navigation property to the job location.
        /// </summary>
        public FSharpOption<MlocationNavigation> Mlocation => mlocation;

        /// <summary>
        /// Navigation property to NC folder.
        /// </summary>
        public FSharpOption<NcfolderNrNavigation> NcfolderNrNavigation => ncfolderNrNavigation;

        /// <summary>
        /// Navigation property to tool list.
        /// </summary>
        public FSharpOption<ToolListNrNavigation> ToolListNrNavigation => toolListNrNavigation;

        /// <summary>
        /// Returns an F# option containing the job type enumeration from the Mlocation navigation's job master navigation property.
        /// </summary>
        public FSharpOption<LanriNor.Share.Process.JTNrEnum> JobType
        {
            get
            {
                // An F# option that is None is held as null, so a null check is the test for a
                // missing location. Calling .Value on it would throw.
                if (mlocation == null)
                {
                    return null;
                }

                // Both links must be present. A location without a job master gives None, the same
                // as a job without a location.
                FSharpOption<JobMasterNavigation> jobMaster = mlocation.Value.jobMaster;
                if (jobMaster == null)
                {
                    return null;
                }

                // The cast accepts any integer, so a masterJobType with no matching JTNrEnum
                // member still comes back as Some, holding an undefined enum value.
                return FSharpOption<LanriNor.Share.Process.JTNrEnum>.Some((LanriNor.Share.Process.JTNrEnum)jobMaster.Value.masterJobType);
            }
        }

        /// <summary>
        /// Retrieves the NC folder navigation property, using the default if it's None.
        /// </summary>
        public NcfolderNrNavigation NcfolderNrNavigationOrDefault
        {
            get
            {
                // None is null here too. Callers always get an instance, never null, so they need
                // no option handling.
                if (ncfolderNrNavigation == null)
                {
                    return LanriNor.Client.Process.Job.NcfolderNrNavigation.DefaultValue;
                }

                return ncfolderNrNavigation.Value;
            }
        }

        /// <summary>
        /// Retrieves the tool list navigation property, using the default if it's None.
        /// </summary>
        public ToolListNrNavigation ToolListNrNavigationOrDefault
        {
            get
            {
                // The same rule applies to the tool list: a missing link returns the shared
                // default, not null.
                if (toolListNrNavigation == null)
                {
                    return LanriNor.Client.Process.Job.ToolListNrNavigation.DefaultValue;
                }

                return toolListNrNavigation.Value;
            }
        }

        /// <summary>
        /// These are the audit fields and the quantity. The list is rebuilt on every access, so
        /// callers may not rely on reference identity between reads.
        /// </summary>
        public static FSharpList<string> HiddenFields =>
            ListModule.OfArray(new[]
            {
                nameof(Qty),
                nameof(Gdate),
                nameof(Guser),
                nameof(Mdate),
                nameof(Muser)
            });

        /// Returns all required fields including nested navigation properties
        public static FSharpList<string> RequiredFields
        {
            // The list is rebuilt on every access. The order is always Id first, then the
            // location, NC folder and tool list fields.
            get
            {
                var fields = new List<string>();
                fields.Add(nameof(Id));
                // Nested names are prefixed with the navigation property name. A field "Id" from
                // the location list becomes "Mlocation.Id". The prefix must match the property
                // name for path-based queries to resolve.
                fields.AddRange(MlocationNavigation.RequiredFields.Select(@field => "Mlocation." + @field));
                fields.AddRange(LanriNor.Client.Process.Job.NcfolderNrNavigation.RequiredFields.Select(@field => "NcfolderNrNavigation." + @field));
                fields.AddRange(LanriNor.Client.Process.Job.ToolListNrNavigation.RequiredFields.Select(@field => "ToolListNrNavigation." + @field));
                return ListModule.OfSeq(fields);
            }
        }

        public override string ToString()
        {
            // %+A prints every field by name, including the nested options. The output follows the
            // field layout, so renaming a field changes the text.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<JobBrief, string>>(
                new PrintfFormat<FSharpFunc<JobBrief, string>, Unit, string, string, JobBrief>("%+A")).Invoke(this);
        }

        private static int HashOf(IEqualityComparer comp, object value)
        {
            // A null value hashes to 0. This covers None options, null strings and empty
            // nullables, so an absent value and a missing one hash alike.
            return value == null ? 0 : comp.GetHashCode(value);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The multiply-and-add may overflow, and unchecked lets it wrap instead of throwing.
            // Example: with id 2 and orderNo hashing to 5, the hash after two steps is 2*31+5 =
            // 67.
            unchecked
            {
                // Every field that takes part in Equals must be mixed in here, in the same set, so
                // that equal jobs always hash equally.
                int hash = id;
                hash = (hash * 31) + HashOf(comp, orderNo);
                hash = (hash * 31) + status;
                hash = (hash * 31) + HashOf(comp, qty);
                hash = (hash * 31) + HashOf(comp, ncfolderNr);
                hash = (hash * 31) + HashOf(comp, prepDate);
                hash = (hash * 31) + HashOf(comp, endDate);
                hash = (hash * 31) + HashOf(comp, gdate);
                hash = (hash * 31) + HashOf(comp, guser);
                hash = (hash * 31) + HashOf(comp, mdate);
                hash = (hash * 31) + HashOf(comp, muser);
                hash = (hash * 31) + HashOf(comp, mlocation);
                hash = (hash * 31) + HashOf(comp, ncfolderNrNavigation);
                hash = (hash * 31) + HashOf(comp, toolListNrNavigation);
                return hash;
            }
        }

        public override int GetHashCode()
        {
            // The F# generic comparer compares the options and navigation records structurally,
            // matching how Equals(JobBrief) treats them.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        private static bool EqualWith(IEqualityComparer comp, object left, object right)
        {
            // Two nulls count as equal, while exactly one null never does. The comparer is
            // therefore only called with two non-null values.
            if (left == null || right == null)
            {
                return left == null && right == null;
            }

            return comp.Equals(left, right);
        }

        public bool Equals(JobBrief obj, IEqualityComparer comp)
        {
            // A null argument is never equal to an existing instance.
            if (obj == null)
            {
                return false;
            }

            // The checks stop at the first differing field. The cheap integer comparisons come
            // first, before the structural ones.
            return id == obj.id
                && string.Equals(orderNo, obj.orderNo)
                && status == obj.status
                && EqualWith(comp, qty, obj.qty)
                && EqualWith(comp, ncfolderNr, obj.ncfolderNr)
                && EqualWith(comp, prepDate, obj.prepDate)
                && EqualWith(comp, endDate, obj.endDate)
                && EqualWith(comp, gdate, obj.gdate)
                && string.Equals(guser, obj.guser)
                && EqualWith(comp, mdate, obj.mdate)
                && string.Equals(muser, obj.muser)
                && EqualWith(comp, mlocation, obj.mlocation)
                && EqualWith(comp, ncfolderNrNavigation, obj.ncfolderNrNavigation)
                && EqualWith(comp, toolListNrNavigation, obj.toolListNrNavigation);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // The as cast yields null for any other type, so objects of other types compare
            // unequal rather than throwing.
            JobBrief other = obj as JobBrief;
            if (other != null)
            {
                return Equals(other, comp);
            }

            return false;
        }

        public bool Equals(JobBrief obj)
        {
            if (obj == null)
            {
                return false;
            }

            // On nullables, == is true when both are null or both hold the same value. For the
            // options, object.Equals treats two Nones (nulls) as equal.
            return id == obj.id
                && string.Equals(orderNo, obj.orderNo)
                && status == obj.status
                && qty == obj.qty
                && ncfolderNr == obj.ncfolderNr
                && prepDate == obj.prepDate
                && endDate == obj.endDate
                && gdate == obj.gdate
                && string.Equals(guser, obj.guser)
                && mdate == obj.mdate
                && string.Equals(muser, obj.muser)
                && object.Equals(mlocation, obj.mlocation)
                && object.Equals(ncfolderNrNavigation, obj.ncfolderNrNavigation)
                && object.Equals(toolListNrNavigation, obj.toolListNrNavigation);
        }

        /// <summary>
        /// This routes through Equals(JobBrief), so hash-based collections use the same field set
        /// as GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            JobBrief other = obj as JobBrief;
            if (other != null)
            {
                return Equals(other);
            }

            return false;
        }
    }
}
