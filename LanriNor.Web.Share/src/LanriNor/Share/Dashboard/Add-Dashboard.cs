/*
 * Defines three serializable dashboard records (an item, a category and a dashboard holding a list
 * of items), each with value equality, hashing, ordering and text formatting built from its
 * fields. HashHelper holds the shared steps: it folds each field's hash into a running int and
 * compares values that may implement IStructuralEquatable, such as the F# option and list fields.
 * Ordering is passed to the DashboardComparers methods, while equality and hashing are written
 * inline in each class. A DashboardCuo's hash and equality reach into its DashboardItem list, so
 * they depend on DashboardItem's own Equals and GetHashCode.
 */
using System;
using System.Collections;
using Comparers;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Dashboard
{
    /// <summary>
    /// Hash and equality steps shared by the three record classes below; each GetHashCode starts
    /// from 0 and calls Mix once per field.
    /// </summary>
    internal static class HashHelper
    {
        /// <summary>
        /// Combines the running hash with one field's hash: the hash shifted left 6 plus the hash
        /// shifted right 2 (arithmetic, so the sign is kept), plus the value, plus a fixed
        /// constant. For example, Mix(0, 5) gives -1640531527 + 5 = -1640531522, and Mix(4, 0)
        /// gives 256 + 1 + 0 - 1640531527 = -1640531270. Outside a checked context, sums that pass
        /// int range wrap around.
        /// </summary>
        internal static int Mix(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// A null string hashes to 0, so a null field and a field whose own hash is 0 feed the same
        /// value into Mix; string.GetHashCode is not guaranteed to be stable across processes, so
        /// these hashes should not be stored.
        /// </summary>
        internal static int StringHash(string value)
        {
            return value == null ? 0 : value.GetHashCode();
        }

        /// <summary>
        /// Used for the option and list fields, so that their elements are hashed through the
        /// supplied comparer rather than by their default GetHashCode.
        /// </summary>
        internal static int StructuralHash(object value, IEqualityComparer comp)
        {
            IStructuralEquatable structural = value as IStructuralEquatable;
            if (structural != null)
            {
                return structural.GetHashCode(comp);
            }
            // Null gives 0, which also covers an F# None option, since None is represented by null
            // at runtime.
            return value == null ? 0 : value.GetHashCode();
        }

        /// <summary>
        /// Equality for the option and list fields; the structural check runs only on the left
        /// operand, so an asymmetric Equals on the right side is never consulted.
        /// </summary>
        internal static bool StructuralEquals(object left, object right, IEqualityComparer comp)
        {
            // Two nulls are equal; a null left against a non-null right is not, and left.Equals is
            // never called on null.
            if (left == null)
            {
                return right == null;
            }
            IStructuralEquatable structural = left as IStructuralEquatable;
            if (structural != null)
            {
                return structural.Equals(right, comp);
            }
            // Plain Equals, with the comparer ignored, when the left value has no structural
            // equality.
            return left.Equals(right);
        }
    }

    /// <summary>
    /// Value record for one widget on a dashboard; two items are equal only when all five fields
    /// match, with strings compared ordinally and case-sensitively.
    /// </summary>
    [Serializable]
    public sealed class DashboardItem : IEquatable<DashboardItem>, IStructuralEquatable, IComparable<DashboardItem>, IComparable, IStructuralComparable
    {
        internal int id;
        internal string name;
        internal string configuration;
        internal Guid widgetGuid;
        internal string widgetConfiguration;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Configuration
        {
            get { return configuration; }
            set { configuration = value; }
        }

        public Guid WidgetGuid
        {
            get { return widgetGuid; }
            set { widgetGuid = value; }
        }

        public string WidgetConfiguration
        {
            get { return widgetConfiguration; }
            set { widgetConfiguration = value; }
        }

        /// <summary>
        /// Sets all five fields as given; no argument is checked, so null strings are stored as
        /// they are.
        /// </summary>
        public DashboardItem(int id, string name, string configuration, Guid widgetGuid, string widgetConfiguration)
        {
            this.id = id;
            this.name = name;
            this.configuration = configuration;
            this.widgetGuid = widgetGuid;
            this.widgetConfiguration = widgetConfiguration;
        }

        /// <summary>
        /// Leaves every field at its default: id 0, null strings and Guid.Empty.
        /// </summary>
        public DashboardItem()
        {
        }

        /// <summary>
        /// Formats the record with the F# "%+A" structured printer, which writes the field names
        /// along with their values.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DashboardItem, string>>(
                new PrintfFormat<FSharpFunc<DashboardItem, string>, Unit, string, string, DashboardItem>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Any instance sorts after null; the field-by-field order comes from
        /// DashboardComparers.CompareItems.
        /// </summary>
        public int CompareTo(DashboardItem obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return DashboardComparers.CompareItems(this, obj, null);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any non-DashboardItem argument; a null argument
        /// casts to null and returns 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((DashboardItem)obj);
        }

        /// <summary>
        /// Same null rule as the typed overload, but the supplied comparer is passed on to
        /// DashboardComparers.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            DashboardItem other = (DashboardItem)obj;
            if (other == null)
            {
                return 1;
            }
            return DashboardComparers.CompareItemsWithComparer(comp, this, other, null);
        }

        /// <summary>
        /// Mixes the fields in reverse declaration order, ending with id; changing the order
        /// changes every hash value. The comparer is not used, because none of these fields is
        /// structural.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = HashHelper.Mix(hash, HashHelper.StringHash(widgetConfiguration));
            hash = HashHelper.Mix(hash, widgetGuid.GetHashCode());
            hash = HashHelper.Mix(hash, HashHelper.StringHash(configuration));
            hash = HashHelper.Mix(hash, HashHelper.StringHash(name));
            hash = HashHelper.Mix(hash, id);
            return hash;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, so GetHashCode() and GetHashCode(comp) agree for
        /// the usual comparers.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Ignores the comparer and performs the same field checks as Equals(DashboardItem), so
        /// both equality paths agree with GetHashCode.
        /// </summary>
        public bool Equals(DashboardItem obj, IEqualityComparer comp)
        {
            return obj != null
                && id == obj.id
                && string.Equals(name, obj.name)
                && string.Equals(configuration, obj.configuration)
                && widgetGuid.Equals(obj.widgetGuid)
                && string.Equals(widgetConfiguration, obj.widgetConfiguration);
        }

        /// <summary>
        /// Any object that is not a DashboardItem, null included, is unequal, and no exception is
        /// thrown.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            DashboardItem other = obj as DashboardItem;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(DashboardItem obj)
        {
            return obj != null
                && id == obj.id
                && string.Equals(name, obj.name)
                && string.Equals(configuration, obj.configuration)
                && widgetGuid.Equals(obj.widgetGuid)
                && string.Equals(widgetConfiguration, obj.widgetConfiguration);
        }

        /// <summary>
        /// Returns false when obj is null or of another type.
        /// </summary>
        public override bool Equals(object obj)
        {
            DashboardItem other = obj as DashboardItem;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }

    /// <summary>
    /// Value record for a dashboard category, with an optional default dashboard id and an order
    /// number; it follows the same equality, hashing and ordering pattern as DashboardItem.
    /// </summary>
    [Serializable]
    public sealed class DashboardCategoryCuo : IEquatable<DashboardCategoryCuo>, IStructuralEquatable, IComparable<DashboardCategoryCuo>, IComparable, IStructuralComparable
    {
        internal string name;
        internal string description;
        internal string color;
        /// <summary>
        /// An F# option: None is stored as null, so the hash and equality helpers treat it as a
        /// null value.
        /// </summary>
        internal FSharpOption<int> defaultDashboardId;
        internal int order;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Color
        {
            get { return color; }
            set { color = value; }
        }

        public FSharpOption<int> DefaultDashboardId
        {
            get { return defaultDashboardId; }
            set { defaultDashboardId = value; }
        }

        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        public DashboardCategoryCuo(string name, string description, string color, FSharpOption<int> defaultDashboardId, int order)
        {
            this.name = name;
            this.description = description;
            this.color = color;
            this.defaultDashboardId = defaultDashboardId;
            this.order = order;
        }

        /// <summary>
        /// Leaves the strings null, the default dashboard id None (null) and order 0.
        /// </summary>
        public DashboardCategoryCuo()
        {
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DashboardCategoryCuo, string>>(
                new PrintfFormat<FSharpFunc<DashboardCategoryCuo, string>, Unit, string, string, DashboardCategoryCuo>("%+A")).Invoke(this);
        }

        public int CompareTo(DashboardCategoryCuo obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return DashboardComparers.CompareCategoryCuos(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((DashboardCategoryCuo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            DashboardCategoryCuo other = (DashboardCategoryCuo)obj;
            if (other == null)
            {
                return 1;
            }
            return DashboardComparers.CompareCategoryCuosWithComparer(comp, this, other, null);
        }

        /// <summary>
        /// Hashes order first and name last; the option goes through StructuralHash, so None adds 0
        /// and Some(n) adds the option's own structural hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = HashHelper.Mix(hash, order);
            hash = HashHelper.Mix(hash, HashHelper.StructuralHash(defaultDashboardId, comp));
            hash = HashHelper.Mix(hash, HashHelper.StringHash(color));
            hash = HashHelper.Mix(hash, HashHelper.StringHash(description));
            hash = HashHelper.Mix(hash, HashHelper.StringHash(name));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Differs from the IEquatable overload only for the option field, which is compared
        /// through StructuralEquals with the supplied comparer.
        /// </summary>
        public bool Equals(DashboardCategoryCuo obj, IEqualityComparer comp)
        {
            return obj != null
                && string.Equals(name, obj.name)
                && string.Equals(description, obj.description)
                && string.Equals(color, obj.color)
                && HashHelper.StructuralEquals(defaultDashboardId, obj.defaultDashboardId, comp)
                && order == obj.order;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            DashboardCategoryCuo other = obj as DashboardCategoryCuo;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        /// <summary>
        /// Compares the option with object.Equals, which treats two Nones (both null) as equal and
        /// otherwise calls FSharpOption's own Equals.
        /// </summary>
        public bool Equals(DashboardCategoryCuo obj)
        {
            return obj != null
                && string.Equals(name, obj.name)
                && string.Equals(description, obj.description)
                && string.Equals(color, obj.color)
                && object.Equals(defaultDashboardId, obj.defaultDashboardId)
                && order == obj.order;
        }

        public override bool Equals(object obj)
        {
            DashboardCategoryCuo other = obj as DashboardCategoryCuo;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }

    /// <summary>
    /// Value record for a whole dashboard that carries its widget list; CategoryId is not a
    /// constructor argument and is not used by Equals, GetHashCode or ToString's field-based
    /// comparisons, so two dashboards that differ only in CategoryId compare equal.
    /// </summary>
    [Serializable]
    public sealed class DashboardCuo : IEquatable<DashboardCuo>, IStructuralEquatable, IComparable<DashboardCuo>, IComparable, IStructuralComparable
    {
        internal string name;
        internal string description;
        internal string configuration;
        internal int order;
        /// <summary>
        /// An F# immutable list; a null list (the default after the parameterless constructor) is
        /// not equal to FSharpList.Empty, and only the null list hashes to 0.
        /// </summary>
        internal FSharpList<DashboardItem> dashboardItems;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Configuration
        {
            get { return configuration; }
            set { configuration = value; }
        }

        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        public FSharpList<DashboardItem> DashboardItems
        {
            get { return dashboardItems; }
            set { dashboardItems = value; }
        }

        /// <summary>The category the dashboard is created in (the server's handler reads it).</summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Leaves CategoryId at 0; callers that need a category must set the property after
        /// construction.
        /// </summary>
        public DashboardCuo(string name, string description, string configuration, int order, FSharpList<DashboardItem> dashboardItems)
        {
            this.name = name;
            this.description = description;
            this.configuration = configuration;
            this.order = order;
            this.dashboardItems = dashboardItems;
        }

        /// <summary>
        /// Leaves the strings and the item list null and order 0.
        /// </summary>
        public DashboardCuo()
        {
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DashboardCuo, string>>(
                new PrintfFormat<FSharpFunc<DashboardCuo, string>, Unit, string, string, DashboardCuo>("%+A")).Invoke(this);
        }

        public int CompareTo(DashboardCuo obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return DashboardComparers.CompareCuos(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((DashboardCuo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            DashboardCuo other = (DashboardCuo)obj;
            if (other == null)
            {
                return 1;
            }
            return DashboardComparers.CompareCuosWithComparer(comp, this, other, null);
        }

        /// <summary>
        /// Hashes the item list first through StructuralHash, which, when the list is structural,
        /// hashes its items through comp, so the cost grows with the number of items.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = HashHelper.Mix(hash, HashHelper.StructuralHash(dashboardItems, comp));
            hash = HashHelper.Mix(hash, order);
            hash = HashHelper.Mix(hash, HashHelper.StringHash(configuration));
            hash = HashHelper.Mix(hash, HashHelper.StringHash(description));
            hash = HashHelper.Mix(hash, HashHelper.StringHash(name));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the item lists last, which keeps the cheaper string and int checks in front of
        /// the element-by-element list comparison.
        /// </summary>
        public bool Equals(DashboardCuo obj, IEqualityComparer comp)
        {
            return obj != null
                && string.Equals(name, obj.name)
                && string.Equals(description, obj.description)
                && string.Equals(configuration, obj.configuration)
                && order == obj.order
                && HashHelper.StructuralEquals(dashboardItems, obj.dashboardItems, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            DashboardCuo other = obj as DashboardCuo;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        /// <summary>
        /// object.Equals on the lists first treats two nulls as equal and otherwise uses the list's
        /// own Equals, which compares the items with DashboardItem equality.
        /// </summary>
        public bool Equals(DashboardCuo obj)
        {
            return obj != null
                && string.Equals(name, obj.name)
                && string.Equals(description, obj.description)
                && string.Equals(configuration, obj.configuration)
                && order == obj.order
                && object.Equals(dashboardItems, obj.dashboardItems);
        }

        /// <summary>
        /// Returns false for null or another type before the field checks run.
        /// </summary>
        public override bool Equals(object obj)
        {
            DashboardCuo other = obj as DashboardCuo;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
