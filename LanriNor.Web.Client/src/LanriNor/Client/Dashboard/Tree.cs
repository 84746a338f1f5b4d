/*
 * Defines two value-like types for the dashboard client. AndOrEditItem is an item that is either a
 * category, holding an optional DashboardCategory, or a dashboard, holding a category id plus an
 * optional shared Dashboard. DashboardBrief is an id and name pair. Both implement equality,
 * hashing and ordering by hand so that instances compare by content. AndOrEditItem always checks
 * the case first, using Tag, and only then compares payloads; its text output comes from F# %A
 * formatting.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using LanriNor.Share.Dashboard;
using ShareDashboard = LanriNor.Share.Dashboard.Dashboard;

namespace LanriNor.Client.Dashboard;

[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class AndOrEditItem : IEquatable<AndOrEditItem>, IStructuralEquatable, IComparable<AndOrEditItem>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Added at every mixing step of GetHashCode, where each step computes HashSeed + (fieldHash +
    /// ((h &lt;&lt; 6) + (h &gt;&gt; 2))) over the running value h.
    /// </summary>
    private const int HashSeed = -1640531527;

    internal AndOrEditItem()
    {
    }

    /// <summary>
    /// Instances come only from these factories, since the base constructor and the case
    /// constructors are internal.
    /// </summary>
    public static AndOrEditItem NewCategory(FSharpOption<DashboardCategory> item) => new Category(item);

    public static AndOrEditItem NewDashboard(int _categoryId, FSharpOption<ShareDashboard> item2) => new Dashboard(_categoryId, item2);

    public bool IsCategory => this is Category;

    public bool IsDashboard => this is Dashboard;

    /// <summary>
    /// Tag is 0 for Category and 1 for Dashboard; CompareWith subtracts tags, so comparing a
    /// Category with a Dashboard gives 0 - 1 = -1 and categories sort ahead of dashboards.
    /// </summary>
    public int Tag => this is Dashboard ? 1 : 0;

    /// <summary>
    /// Renders the item with F# printf structured formatting; ToString and the debugger display
    /// differ only in the format string.
    /// </summary>
    private static string Format(AndOrEditItem item, string format) =>
        ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<AndOrEditItem, string>, Unit, string, string>(format)).Invoke(item);

    internal object __DebugDisplay() => Format(this, "%+0.8A");

    public override string ToString() => Format(this, "%+A");

    public int CompareTo(AndOrEditItem obj) => CompareWith(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// A non-null argument of another type throws InvalidCastException from the cast; null casts to
    /// null and CompareWith then returns 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((AndOrEditItem)obj);

    public int CompareTo(object obj, IComparer comp) => CompareWith((AndOrEditItem)obj, comp);

    /// <summary>
    /// Orders by case first, then by payload: categories by their optional item through comp, and
    /// dashboards by category id and then by item2. A null other sorts after this item.
    /// </summary>
    private int CompareWith(AndOrEditItem obj, IComparer comp)
    {
        if (obj is null)
        {
            return 1;
        }

        if (Tag != obj.Tag)
        {
            return Tag - obj.Tag;
        }

        if (this is Category category)
        {
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, category.item, ((Category)obj).item);
        }

        // Tags matched above, so both sides are Dashboard here and these casts cannot fail.
        var dashboard = (Dashboard)this;
        var otherDashboard = (Dashboard)obj;
        int byCategory = dashboard._categoryId.CompareTo(otherDashboard._categoryId);
        if (byCategory != 0)
        {
            return byCategory;
        }

        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, dashboard.item2, otherDashboard.item2);
    }

    /// <summary>
    /// The running hash starts at 0 for Category and 1 for Dashboard, and the Dashboard case also
    /// mixes in the category id.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this is Category category)
        {
            int categoryHash = 0;
            // With a start of 0 the shift terms vanish, so the result is HashSeed plus the item
            // hash.
            categoryHash = HashSeed + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, category.item) + ((categoryHash << 6) + (categoryHash >> 2)));
            return categoryHash;
        }

        var dashboard = (Dashboard)this;
        int hash = 1;
        // Starting from 1, (1 << 6) + (1 >> 2) = 64, giving HashSeed + item2Hash + 64; the next
        // line folds in the category id the same way.
        hash = HashSeed + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, dashboard.item2) + ((hash << 6) + (hash >> 2)));
        hash = HashSeed + (dashboard._categoryId + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Mirrors CompareWith: both items must be the same case, then payloads are compared with comp,
    /// and dashboards also need equal category ids.
    /// </summary>
    public bool Equals(AndOrEditItem obj, IEqualityComparer comp)
    {
        if (obj is null || Tag != obj.Tag)
        {
            return false;
        }

        if (this is Category category)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, category.item, ((Category)obj).item);
        }

        var dashboard = (Dashboard)this;
        var otherDashboard = (Dashboard)obj;
        return dashboard._categoryId == otherDashboard._categoryId
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, dashboard.item2, otherDashboard.item2);
    }

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is AndOrEditItem other && Equals(other, comp);

    /// <summary>
    /// Same shape as the comparer overload, but payloads are compared with F# equivalence-relation
    /// equality instead of a caller-supplied comparer.
    /// </summary>
    public bool Equals(AndOrEditItem obj)
    {
        if (obj is null || Tag != obj.Tag)
        {
            return false;
        }

        if (this is Category category)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(category.item, ((Category)obj).item);
        }

        var dashboard = (Dashboard)this;
        var otherDashboard = (Dashboard)obj;
        return dashboard._categoryId == otherDashboard._categoryId
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(dashboard.item2, otherDashboard.item2);
    }

    /// <summary>
    /// Sealed, so Category and Dashboard keep this case-aware equality; any argument that is not an
    /// AndOrEditItem is unequal.
    /// </summary>
    public sealed override bool Equals(object obj) =>
        obj is AndOrEditItem other && Equals(other);

    [Serializable]
    [DebuggerTypeProxy(typeof(CategoryDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Category : AndOrEditItem
    {
        internal readonly FSharpOption<DashboardCategory> item;

        internal Category(FSharpOption<DashboardCategory> item)
        {
            this.item = item;
        }

        public FSharpOption<DashboardCategory> Item => item;
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(DashboardDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Dashboard : AndOrEditItem
    {
        /// <summary>
        /// Read directly by the base class's comparison, hashing and debug view; the public
        /// properties only expose them.
        /// </summary>
        internal readonly int _categoryId;
        internal readonly FSharpOption<ShareDashboard> item2;

        internal Dashboard(int _categoryId, FSharpOption<ShareDashboard> item2)
        {
            this._categoryId = _categoryId;
            this.item2 = item2;
        }

        public int categoryId => _categoryId;

        public FSharpOption<ShareDashboard> Item2 => item2;
    }

    /// <summary>
    /// Debugger proxy that shows only the payload of a Category in place of the full object.
    /// </summary>
    internal class CategoryDebugView
    {
        internal Category _obj;

        public CategoryDebugView(Category obj)
        {
            _obj = obj;
        }

        public FSharpOption<DashboardCategory> Item => _obj.item;
    }

    internal class DashboardDebugView
    {
        internal Dashboard _obj;

        public DashboardDebugView(Dashboard obj)
        {
            _obj = obj;
        }

        public int categoryId => _obj._categoryId;

        public FSharpOption<ShareDashboard> Item2 => _obj.item2;
    }
}

/// <summary>
/// Id and name pair for a dashboard, with value equality, hashing and ordering by id and then by
/// name.
/// </summary>
[Serializable]
public sealed class DashboardBrief : IEquatable<DashboardBrief>, IStructuralEquatable, IComparable<DashboardBrief>, IComparable, IStructuralComparable
{
    private const int HashSeed = -1640531527;

    internal int dashboardId;
    internal string dashboardName;

    public DashboardBrief(int id, string name)
    {
        dashboardId = id;
        dashboardName = name;
    }

    public int Id => dashboardId;

    public string Name => dashboardName;

    public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DashboardBrief, string>, Unit, string, string>("%+A")).Invoke(this);

    /// <summary>
    /// Orders by id first and uses names only to break ties, compared ordinally, so (3, "b") sorts
    /// before (4, "a") and (3, "a") sorts before (3, "b").
    /// </summary>
    public int CompareTo(DashboardBrief obj)
    {
        if (obj is null)
        {
            return 1;
        }

        int byId = dashboardId.CompareTo(obj.dashboardId);
        if (byId != 0)
        {
            return byId;
        }

        return string.CompareOrdinal(dashboardName, obj.dashboardName);
    }

    public int CompareTo(object obj) => CompareTo((DashboardBrief)obj);

    /// <summary>
    /// comp is ignored, so ordering always follows the id-then-ordinal-name rule.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((DashboardBrief)obj);

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // A null name hashes as 0, which matches Equals, where two null names are equal.
        int nameHash = dashboardName == null ? 0 : dashboardName.GetHashCode();
        hash = HashSeed + (nameHash + ((hash << 6) + (hash >> 2)));
        hash = HashSeed + (dashboardId + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The comparer is ignored here, as it is in GetHashCode.
    /// </summary>
    public bool Equals(DashboardBrief obj, IEqualityComparer comp) => Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is DashboardBrief other && Equals(other, comp);

    /// <summary>
    /// Names are compared by string.Equals, ordinal and case-sensitive; a null name equals only
    /// another null name.
    /// </summary>
    public bool Equals(DashboardBrief obj) =>
        obj is not null
        && dashboardId == obj.dashboardId
        && string.Equals(dashboardName, obj.dashboardName);

    public sealed override bool Equals(object obj) =>
        obj is DashboardBrief other && Equals(other);
}
