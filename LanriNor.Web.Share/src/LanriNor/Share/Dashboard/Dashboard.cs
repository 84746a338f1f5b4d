/*
 * Defines two mutable records for stored dashboards: a Dashboard carries its widget items, and a
 * DashboardCategory carries its Dashboards, so equality on a category descends into each nested
 * dashboard and its items in list order. Both records have settable properties and an empty
 * constructor next to the full one, and both implement structural equality, hashing and ordering.
 * Equality compares every field in declaration order. Ordering checks the id (and, for categories,
 * the name) itself and hands ties to the functions in Comparers.DashboardComparers, which also
 * supply the hashes. The comparer-taking overloads pass the caller's comparer through.
 */
namespace LanriNor.Share.Dashboard
{
    /// <summary>
    /// A stored dashboard with its widget items. Ordering after the id and hashing are
    /// Comparers.DashboardComparers.CompareDashboards and HashDashboard.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CLIMutable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class Dashboard : global::System.IEquatable<global::LanriNor.Share.Dashboard.Dashboard>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Dashboard.Dashboard>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Backing fields for the six properties below; the setters write them directly, so a
      /// Dashboard can change after it is built or after it is placed in a collection.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int dashboardId;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string dashboardName;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string dashboardDescription;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string dashboardConfiguration;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int dashboardOrder;
      /// <summary>
      /// Null rather than an empty list after the parameterless constructor, until DashboardItems
      /// is set.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> dashboardItems;
      /// <summary>
      /// The Field indices 0 to 5 fix the record's field order, which is also the order the full
      /// constructor takes and the order Equals compares in.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int Id { get { return this.dashboardId; } set { this.dashboardId = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public string Name { get { return this.dashboardName; } set { this.dashboardName = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public string Description { get { return this.dashboardDescription; } set { this.dashboardDescription = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public string Configuration { get { return this.dashboardConfiguration; } set { this.dashboardConfiguration = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
      public int Order { get { return this.dashboardOrder; } set { this.dashboardOrder = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
      public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> DashboardItems { get { return this.dashboardItems; } set { this.dashboardItems = value; } }
      /// <summary>
      /// Stores each argument as given with no checks, so null strings or a null item list are kept
      /// as they are.
      /// </summary>
      public Dashboard(int id, string name, string description, string configuration, int order, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> dashboardItems)
      {
        this.dashboardId = id;
        this.dashboardName = name;
        this.dashboardDescription = description;
        this.dashboardConfiguration = configuration;
        this.dashboardOrder = order;
        this.dashboardItems = dashboardItems;
      }
      /// <summary>
      /// Leaves every field at its default: Id and Order are 0, the three strings are null and
      /// DashboardItems is null, until the properties are set.
      /// </summary>
      public Dashboard()
      {
      }
      public override string ToString()
      {
        // The %+A format prints the record with each field's name, including the nested item list.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Dashboard.Dashboard, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Dashboard.Dashboard, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Dashboard.Dashboard>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Id is the first key, so when dashboards are sorted with this comparison Id takes
      /// precedence over the Order property; for ids 2 and 7, c0 is negative and CompareDashboards
      /// is never called.
      /// </summary>
      public int CompareTo(global::LanriNor.Share.Dashboard.Dashboard obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        int c0 = this.dashboardId.CompareTo(obj.dashboardId);
        if (c0 != 0) return c0;
        // Reached only for equal ids; the tie-break is left to CompareDashboards, which gets null
        // as its last argument here.
        return global::Comparers.DashboardComparers.CompareDashboards(this, obj, null);
      }
      public int CompareTo(object obj)
      {
        // A null argument passes the cast and gets 1; an object of any other type throws
        // InvalidCastException.
        return this.CompareTo((global::LanriNor.Share.Dashboard.Dashboard)obj);
      }
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // Same id-first rule as the typed CompareTo, except that the caller's comparer is handed
        // to CompareDashboardsWithComparer for the tie-break.
        global::LanriNor.Share.Dashboard.Dashboard other = (global::LanriNor.Share.Dashboard.Dashboard)obj;
        if (other == null) return 1;
        int c0 = this.dashboardId.CompareTo(other.dashboardId);
        if (c0 != 0) return c0;
        return global::Comparers.DashboardComparers.CompareDashboardsWithComparer(comp, this, other, null);
      }
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        // Dictionary and HashSet lookups need records that are Equals to get equal hashes, so the
        // value from HashDashboard has to stay consistent with the six-field Equals below.
        return global::Comparers.DashboardComparers.HashDashboard(comp, this, null);
      }
      public sealed override int GetHashCode()
      {
        // Routes through the structural overload with the F# generic equality comparer, so both
        // hash paths give the same value for the same record.
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(global::LanriNor.Share.Dashboard.Dashboard obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        // Fields are compared in declaration order and && stops at the first mismatch, so a
        // differing id or name settles the result without walking the item list; strings compare
        // ordinally and case-sensitively.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.dashboardId, obj.dashboardId)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.dashboardName, obj.dashboardName)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.dashboardDescription, obj.dashboardDescription)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.dashboardConfiguration, obj.dashboardConfiguration)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.dashboardOrder, obj.dashboardOrder)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem>>(comp, this.dashboardItems, obj.dashboardItems);
      }
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        // The as-cast yields null for a non-Dashboard argument, so this returns false rather than
        // throwing as CompareTo(object) does.
        global::LanriNor.Share.Dashboard.Dashboard that = obj as global::LanriNor.Share.Dashboard.Dashboard;
        return that != null && this.Equals(that, comp);
      }
      public bool Equals(global::LanriNor.Share.Dashboard.Dashboard obj)
      {
        if (obj == null) return false;
        // ER equality is the kind .NET Equals needs for collections; the item lists are equal only
        // when they have the same length with pairwise equal items in the same order, and two null
        // lists also count as equal.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.dashboardId, obj.dashboardId)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.dashboardName, obj.dashboardName)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.dashboardDescription, obj.dashboardDescription)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.dashboardConfiguration, obj.dashboardConfiguration)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.dashboardOrder, obj.dashboardOrder)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem>>(this.dashboardItems, obj.dashboardItems);
      }
      public sealed override bool Equals(object obj)
      {
        global::LanriNor.Share.Dashboard.Dashboard that = obj as global::LanriNor.Share.Dashboard.Dashboard;
        return that != null && this.Equals(that);
      }
    }

    /// <summary>
    /// A dashboard category with its dashboards. Ordering after id and name, and hashing, are
    /// Comparers.DashboardComparers.CompareCategories and HashCategory.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CLIMutable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class DashboardCategory : global::System.IEquatable<global::LanriNor.Share.Dashboard.DashboardCategory>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Dashboard.DashboardCategory>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Id and name are the two keys CompareTo checks itself before falling back to the external
      /// comparer.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int categoryId;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string categoryName;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string categoryDescription;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string categoryColor;
      /// <summary>
      /// None is stored as null, so a category built with the parameterless constructor has no
      /// default dashboard; Some 4 and Some 4 are equal structurally, not by reference.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<int> defaultDashboardId;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int categoryOrder;
      /// <summary>
      /// Holds whole Dashboard records, so equality and ToString on a category descend into every
      /// dashboard and its items.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.Dashboard> categoryDashboards;
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int Id { get { return this.categoryId; } set { this.categoryId = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public string Name { get { return this.categoryName; } set { this.categoryName = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public string Description { get { return this.categoryDescription; } set { this.categoryDescription = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public string Color { get { return this.categoryColor; } set { this.categoryColor = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
      public global::Microsoft.FSharp.Core.FSharpOption<int> DefaultDashboardId { get { return this.defaultDashboardId; } set { this.defaultDashboardId = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
      public int Order { get { return this.categoryOrder; } set { this.categoryOrder = value; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
      public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.Dashboard> Dashboards { get { return this.categoryDashboards; } set { this.categoryDashboards = value; } }
      /// <summary>
      /// Stores the arguments unchecked; a None default dashboard id arrives as null and is kept
      /// that way.
      /// </summary>
      public DashboardCategory(int id, string name, string description, string color, global::Microsoft.FSharp.Core.FSharpOption<int> defaultDashboardId, int order, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.Dashboard> dashboards)
      {
        this.categoryId = id;
        this.categoryName = name;
        this.categoryDescription = description;
        this.categoryColor = color;
        this.defaultDashboardId = defaultDashboardId;
        this.categoryOrder = order;
        this.categoryDashboards = dashboards;
      }
      /// <summary>
      /// Leaves Id and Order at 0, the strings and Dashboards null, and DefaultDashboardId as None.
      /// </summary>
      public DashboardCategory()
      {
      }
      public override string ToString()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Dashboard.DashboardCategory, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Dashboard.DashboardCategory, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Dashboard.DashboardCategory>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Ordering goes by Id, then Name, then CompareCategories, so Order is not the leading key.
      /// Names compare ordinally by char code: for equal ids "Zone" sorts before "alpha" because
      /// 'Z' is 90 and 'a' is 97, and a null name sorts before any non-null one.
      /// </summary>
      public int CompareTo(global::LanriNor.Share.Dashboard.DashboardCategory obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        int c0 = this.categoryId.CompareTo(obj.categoryId);
        if (c0 != 0) return c0;
        int c1 = string.CompareOrdinal(this.categoryName, obj.categoryName);
        if (c1 != 0) return c1;
        // Reached only when both id and name tie.
        return global::Comparers.DashboardComparers.CompareCategories(this, obj, null);
      }
      public int CompareTo(object obj)
      {
        // As with Dashboard, null passes the cast and sorts first, while an object of another type
        // throws InvalidCastException.
        return this.CompareTo((global::LanriNor.Share.Dashboard.DashboardCategory)obj);
      }
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // Uses the same id and ordinal name keys, then hands the caller's comparer to
        // CompareCategoriesWithComparer.
        global::LanriNor.Share.Dashboard.DashboardCategory other = (global::LanriNor.Share.Dashboard.DashboardCategory)obj;
        if (other == null) return 1;
        int c0 = this.categoryId.CompareTo(other.categoryId);
        if (c0 != 0) return c0;
        int c1 = string.CompareOrdinal(this.categoryName, other.categoryName);
        if (c1 != 0) return c1;
        return global::Comparers.DashboardComparers.CompareCategoriesWithComparer(comp, this, other, null);
      }
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        // HashCategory gets the caller's comparer; whatever it folds in has to agree with the
        // seven-field Equals, or equal categories could land in different hash buckets.
        return global::Comparers.DashboardComparers.HashCategory(comp, this, null);
      }
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(global::LanriNor.Share.Dashboard.DashboardCategory obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        // The option field is compared structurally, with None equal to None, and the dashboards
        // list comes last; the caller's comparer decides how the nested dashboards compare.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.categoryId, obj.categoryId)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.categoryName, obj.categoryName)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.categoryDescription, obj.categoryDescription)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.categoryColor, obj.categoryColor)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.defaultDashboardId, obj.defaultDashboardId)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.categoryOrder, obj.categoryOrder)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.Dashboard>>(comp, this.categoryDashboards, obj.categoryDashboards);
      }
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        // Non-category arguments become null here and give false instead of an exception.
        global::LanriNor.Share.Dashboard.DashboardCategory that = obj as global::LanriNor.Share.Dashboard.DashboardCategory;
        return that != null && this.Equals(that, comp);
      }
      public bool Equals(global::LanriNor.Share.Dashboard.DashboardCategory obj)
      {
        if (obj == null) return false;
        // Two categories are equal only when their dashboard lists have the same length and order
        // and each pair of dashboards is equal field by field, items included; the same dashboards
        // in another order make the categories unequal.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.categoryId, obj.categoryId)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.categoryName, obj.categoryName)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.categoryDescription, obj.categoryDescription)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.categoryColor, obj.categoryColor)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(this.defaultDashboardId, obj.defaultDashboardId)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.categoryOrder, obj.categoryOrder)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.Dashboard>>(this.categoryDashboards, obj.categoryDashboards);
      }
      public sealed override bool Equals(object obj)
      {
        global::LanriNor.Share.Dashboard.DashboardCategory that = obj as global::LanriNor.Share.Dashboard.DashboardCategory;
        return that != null && this.Equals(that);
      }
    }
}
