/*
 * Defines field-by-field ordering for dashboard categories, dashboards, dashboard items and the
 * two Cuo records, plus hash codes for categories and dashboards. Each record type has a pair of
 * comparers that walk the same fields in the same order and return at the first non-zero result:
 * one always uses F#'s GenericComparer, the other uses the IComparer it receives. That comparer
 * reaches only option, Guid and list fields, while strings are always compared ordinally and ints
 * by sign flags. The hash functions fold fields into a running int in a fixed order.
 */
namespace Comparers;

internal static class DashboardComparers
{
    /// <summary>
    /// Keys in order are categoryDescription, categoryColor, defaultDashboardId, categoryOrder,
    /// then the categoryDashboards list. categoryId and categoryName are not read, so two
    /// categories that differ only in those fields compare as 0.
    /// </summary>
    internal static int CompareCategories(global::LanriNor.Share.Dashboard.DashboardCategory __this, global::LanriNor.Share.Dashboard.DashboardCategory obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        // CompareOrdinal compares UTF-16 code units, so case matters and culture does not; "B"
        // sorts before "a". A null string sorts before any non-null string. The result can be any
        // negative or positive int, not only -1 or 1, so callers should test only its sign.
        int num = string.CompareOrdinal(__this.categoryDescription, obj.categoryDescription);
        if (num < 0) return num;
        if (num > 0) return num;
        int num2 = string.CompareOrdinal(__this.categoryColor, obj.categoryColor);
        if (num2 < 0) return num2;
        if (num2 > 0) return num2;
        // defaultDashboardId is an optional int, so it goes through F# generic comparison with the
        // default GenericComparer rather than the flag test used for plain ints.
        int num3 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, __this.defaultDashboardId, obj.defaultDashboardId);
        if (num3 < 0) return num3;
        if (num3 > 0) return num3;
        int num4 = __this.categoryOrder;
        int num5 = obj.categoryOrder;
        // Example: categoryOrder 2 against 2 gives 0 - 0 = 0, so the decision moves on to the
        // dashboards list.
        int num6 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
        if (num6 < 0) return num6;
        if (num6 > 0) return num6;
        System.Collections.IComparer genericComparer3 = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.Dashboard> y = __this.categoryDashboards;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.Dashboard> y2 = obj.categoryDashboards;
        // The lists are compared last and only when every scalar key ties. The comparer is handed
        // to the list's structural CompareTo.
        return y.CompareTo(y2, genericComparer3);
    }

    /// <summary>
    /// Uses the same key order as CompareCategories. The supplied comp replaces GenericComparer
    /// only for defaultDashboardId and the list; the two strings stay ordinal and categoryOrder
    /// still uses the sign flags.
    /// </summary>
    internal static int CompareCategoriesWithComparer(System.Collections.IComparer comp, global::LanriNor.Share.Dashboard.DashboardCategory __this, global::LanriNor.Share.Dashboard.DashboardCategory objTemp, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = string.CompareOrdinal(__this.categoryDescription, objTemp.categoryDescription);
        if (num < 0) return num;
        if (num > 0) return num;
        int num2 = string.CompareOrdinal(__this.categoryColor, objTemp.categoryColor);
        if (num2 < 0) return num2;
        if (num2 > 0) return num2;
        int num3 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, __this.defaultDashboardId, objTemp.defaultDashboardId);
        if (num3 < 0) return num3;
        if (num3 > 0) return num3;
        int num4 = __this.categoryOrder;
        int num5 = objTemp.categoryOrder;
        int num6 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
        if (num6 < 0) return num6;
        if (num6 > 0) return num6;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.Dashboard> y = __this.categoryDashboards;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.Dashboard> y2 = objTemp.categoryDashboards;
        return y.CompareTo(y2, comp);
    }

    /// <summary>
    /// Folds seven fields into num, starting from 0, in this order: categoryDashboards,
    /// categoryOrder, defaultDashboardId, categoryColor, categoryDescription, categoryName,
    /// categoryId. Each step adds the constant -1640531527 to the field's hash plus (num &lt;&lt;
    /// 6) + (num &gt;&gt; 2), so changing the field order changes the result. A null string
    /// contributes 0, and strings use their own GetHashCode rather than comp.
    /// </summary>
    internal static int HashCategory(System.Collections.IEqualityComparer comp, global::LanriNor.Share.Dashboard.DashboardCategory __this, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = 0;
        // One step worked through: if num were 8, the mix term would be (8 << 6) + (8 >> 2) = 512
        // + 2 = 514, and the new num would be -1640531527 + fieldHash + 514. Here num is 0, so the
        // mix term is 0.
        num = -1640531527 + (__this.categoryDashboards.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        // An int field is added as it stands; categoryOrder serves as its own hash.
        num = -1640531527 + (__this.categoryOrder + ((num << 6) + (num >> 2)));
        num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, __this.defaultDashboardId) + ((num << 6) + (num >> 2)));
        int num2 = -1640531527;
        string value = __this.categoryColor;
        int num3 = (value != null) ? value.GetHashCode() : 0;
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        int num4 = -1640531527;
        value = __this.categoryDescription;
        int num5 = (value != null) ? value.GetHashCode() : 0;
        num = num4 + (num5 + ((num << 6) + (num >> 2)));
        int num6 = -1640531527;
        value = __this.categoryName;
        int num7 = (value != null) ? value.GetHashCode() : 0;
        num = num6 + (num7 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (__this.categoryId + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>
    /// Keys in order are dashboardName, dashboardDescription, dashboardConfiguration,
    /// dashboardOrder, then dashboardItems. dashboardId does not take part, so two dashboards equal
    /// in the other fields compare as 0 even if their ids differ.
    /// </summary>
    internal static int CompareDashboards(global::LanriNor.Share.Dashboard.Dashboard __this, global::LanriNor.Share.Dashboard.Dashboard obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = string.CompareOrdinal(__this.dashboardName, obj.dashboardName);
        if (num < 0) return num;
        if (num > 0) return num;
        int num2 = string.CompareOrdinal(__this.dashboardDescription, obj.dashboardDescription);
        if (num2 < 0) return num2;
        if (num2 > 0) return num2;
        int num3 = string.CompareOrdinal(__this.dashboardConfiguration, obj.dashboardConfiguration);
        if (num3 < 0) return num3;
        if (num3 > 0) return num3;
        int num4 = __this.dashboardOrder;
        int num5 = obj.dashboardOrder;
        // Example: dashboardOrder 1 against 4 gives 0 - 1 = -1, and the items list is never read.
        int num6 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
        if (num6 < 0) return num6;
        if (num6 > 0) return num6;
        System.Collections.IComparer genericComparer4 = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> y = __this.dashboardItems;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> y2 = obj.dashboardItems;
        return y.CompareTo(y2, genericComparer4);
    }
        
    /// <summary>
    /// Follows the same sequence as CompareDashboards. comp reaches only the dashboardItems
    /// comparison, because every other key is a string or an int.
    /// </summary>
    internal static int CompareDashboardsWithComparer(System.Collections.IComparer comp, global::LanriNor.Share.Dashboard.Dashboard __this, global::LanriNor.Share.Dashboard.Dashboard objTemp, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = string.CompareOrdinal(__this.dashboardName, objTemp.dashboardName);
        if (num < 0) return num;
        if (num > 0) return num;
        int num2 = string.CompareOrdinal(__this.dashboardDescription, objTemp.dashboardDescription);
        if (num2 < 0) return num2;
        if (num2 > 0) return num2;
        int num3 = string.CompareOrdinal(__this.dashboardConfiguration, objTemp.dashboardConfiguration);
        if (num3 < 0) return num3;
        if (num3 > 0) return num3;
        int num4 = __this.dashboardOrder;
        int num5 = objTemp.dashboardOrder;
        int num6 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
        if (num6 < 0) return num6;
        if (num6 > 0) return num6;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> y = __this.dashboardItems;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> y2 = objTemp.dashboardItems;
        return y.CompareTo(y2, comp);
    }

    /// <summary>
    /// Uses the same folding as HashCategory over dashboardItems, dashboardOrder,
    /// dashboardConfiguration, dashboardDescription, dashboardName and dashboardId. comp is passed
    /// only to the list's GetHashCode, and a null string counts as 0.
    /// </summary>
    internal static int HashDashboard(System.Collections.IEqualityComparer comp, global::LanriNor.Share.Dashboard.Dashboard __this, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = 0;
        num = -1640531527 + (__this.dashboardItems.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (__this.dashboardOrder + ((num << 6) + (num >> 2)));
        int num2 = -1640531527;
        string value = __this.dashboardConfiguration;
        int num3 = (value != null) ? value.GetHashCode() : 0;
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        int num4 = -1640531527;
        value = __this.dashboardDescription;
        int num5 = (value != null) ? value.GetHashCode() : 0;
        num = num4 + (num5 + ((num << 6) + (num >> 2)));
        int num6 = -1640531527;
        value = __this.dashboardName;
        int num7 = (value != null) ? value.GetHashCode() : 0;
        num = num6 + (num7 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (__this.dashboardId + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>
    /// Unlike the other comparers here, id is the first key, so items sort by id. The remaining
    /// fields (name, configuration, widgetGuid, widgetConfiguration) only break ties between equal
    /// ids.
    /// </summary>
    internal static int CompareItems(global::LanriNor.Share.Dashboard.DashboardItem __this, global::LanriNor.Share.Dashboard.DashboardItem obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = __this.id;
        int num2 = obj.id;
        int num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
        if (num3 < 0) return num3;
        if (num3 > 0) return num3;
        int num4 = string.CompareOrdinal(__this.name, obj.name);
        if (num4 < 0) return num4;
        if (num4 > 0) return num4;
        int num5 = string.CompareOrdinal(__this.configuration, obj.configuration);
        if (num5 < 0) return num5;
        if (num5 > 0) return num5;
        // widgetGuid goes through F# generic comparison, which with the default comparer falls
        // back on Guid's own CompareTo.
        int num6 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Guid>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, __this.widgetGuid, obj.widgetGuid);
        if (num6 < 0) return num6;
        if (num6 > 0) return num6;
        return string.CompareOrdinal(__this.widgetConfiguration, obj.widgetConfiguration);
    }

    /// <summary>
    /// Uses the same key order as CompareItems; comp affects only the widgetGuid step.
    /// </summary>
    internal static int CompareItemsWithComparer(System.Collections.IComparer comp, global::LanriNor.Share.Dashboard.DashboardItem __this, global::LanriNor.Share.Dashboard.DashboardItem objTemp, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = __this.id;
        int num2 = objTemp.id;
        int num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
        if (num3 < 0) return num3;
        if (num3 > 0) return num3;
        int num4 = string.CompareOrdinal(__this.name, objTemp.name);
        if (num4 < 0) return num4;
        if (num4 > 0) return num4;
        int num5 = string.CompareOrdinal(__this.configuration, objTemp.configuration);
        if (num5 < 0) return num5;
        if (num5 > 0) return num5;
        int num6 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Guid>(comp, __this.widgetGuid, objTemp.widgetGuid);
        if (num6 < 0) return num6;
        if (num6 > 0) return num6;
        return string.CompareOrdinal(__this.widgetConfiguration, objTemp.widgetConfiguration);
    }

    /// <summary>
    /// Keys in order are name, description, color, defaultDashboardId, order. There is no list
    /// field, so the order comparison decides the final tie and its -1, 0 or 1 is returned
    /// directly.
    /// </summary>
    internal static int CompareCategoryCuos(global::LanriNor.Share.Dashboard.DashboardCategoryCuo __this, global::LanriNor.Share.Dashboard.DashboardCategoryCuo obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = string.CompareOrdinal(__this.name, obj.name);
        if (num < 0) return num;
        if (num > 0) return num;
        int num2 = string.CompareOrdinal(__this.description, obj.description);
        if (num2 < 0) return num2;
        if (num2 > 0) return num2;
        int num3 = string.CompareOrdinal(__this.color, obj.color);
        if (num3 < 0) return num3;
        if (num3 > 0) return num3;
        int num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, __this.defaultDashboardId, obj.defaultDashboardId);
        if (num4 < 0) return num4;
        if (num4 > 0) return num4;
        int num5 = __this.order;
        int num6 = obj.order;
        return ((num5 > num6) ? 1 : 0) - ((num5 < num6) ? 1 : 0);
    }

    /// <summary>
    /// Mirrors CompareCategoryCuos, with comp used only for defaultDashboardId.
    /// </summary>
    internal static int CompareCategoryCuosWithComparer(System.Collections.IComparer comp, global::LanriNor.Share.Dashboard.DashboardCategoryCuo __this, global::LanriNor.Share.Dashboard.DashboardCategoryCuo objTemp, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = string.CompareOrdinal(__this.name, objTemp.name);
        if (num < 0) return num;
        if (num > 0) return num;
        int num2 = string.CompareOrdinal(__this.description, objTemp.description);
        if (num2 < 0) return num2;
        if (num2 > 0) return num2;
        int num3 = string.CompareOrdinal(__this.color, objTemp.color);
        if (num3 < 0) return num3;
        if (num3 > 0) return num3;
        int num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, __this.defaultDashboardId, objTemp.defaultDashboardId);
        if (num4 < 0) return num4;
        if (num4 > 0) return num4;
        int num5 = __this.order;
        int num6 = objTemp.order;
        return ((num5 > num6) ? 1 : 0) - ((num5 < num6) ? 1 : 0);
    }

    /// <summary>
    /// Keys in order are name, description, configuration, order, then dashboardItems. This is the
    /// same pattern as CompareDashboards, applied to DashboardCuo's field names.
    /// </summary>
    internal static int CompareCuos(global::LanriNor.Share.Dashboard.DashboardCuo __this, global::LanriNor.Share.Dashboard.DashboardCuo obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = string.CompareOrdinal(__this.name, obj.name);
        if (num < 0) return num;
        if (num > 0) return num;
        int num2 = string.CompareOrdinal(__this.description, obj.description);
        if (num2 < 0) return num2;
        if (num2 > 0) return num2;
        int num3 = string.CompareOrdinal(__this.configuration, obj.configuration);
        if (num3 < 0) return num3;
        if (num3 > 0) return num3;
        int num4 = __this.order;
        int num5 = obj.order;
        int num6 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
        if (num6 < 0) return num6;
        if (num6 > 0) return num6;
        System.Collections.IComparer genericComparer4 = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> y = __this.dashboardItems;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> y2 = obj.dashboardItems;
        return y.CompareTo(y2, genericComparer4);
    }

    /// <summary>
    /// Mirrors CompareCuos; comp is passed only to the dashboardItems list comparison.
    /// </summary>
    internal static int CompareCuosWithComparer(System.Collections.IComparer comp, global::LanriNor.Share.Dashboard.DashboardCuo __this, global::LanriNor.Share.Dashboard.DashboardCuo objTemp, Microsoft.FSharp.Core.Unit unitVar)
    {
        int num = string.CompareOrdinal(__this.name, objTemp.name);
        if (num < 0) return num;
        if (num > 0) return num;
        int num2 = string.CompareOrdinal(__this.description, objTemp.description);
        if (num2 < 0) return num2;
        if (num2 > 0) return num2;
        int num3 = string.CompareOrdinal(__this.configuration, objTemp.configuration);
        if (num3 < 0) return num3;
        if (num3 > 0) return num3;
        int num4 = __this.order;
        int num5 = objTemp.order;
        int num6 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
        if (num6 < 0) return num6;
        if (num6 > 0) return num6;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> y = __this.dashboardItems;
        Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Dashboard.DashboardItem> y2 = objTemp.dashboardItems;
        return y.CompareTo(y2, comp);
    }
}
