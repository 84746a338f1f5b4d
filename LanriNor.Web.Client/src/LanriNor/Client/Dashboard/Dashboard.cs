/*
 * Records hold dashboard and dashboard-item settings parsed from JSON configuration strings,
 * falling back to fixed defaults when parsing fails. Each record also defines an ordering.
 * LiveDashboard compares by id, then by duration. DashboardConfig compares PageMode, then its two
 * F# options. DashboardItemConfig hands its comparison to AccountForms.DashboardActions.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using LanriNor.Share.Dashboard;
using LanriNor.Client.Components;

namespace LanriNor.Client.Dashboard
{
    [Serializable]
    public sealed record LiveDashboard(int TargetDashboardId, int Duration) : IComparable<LiveDashboard>, IComparable
    {
        public int CompareTo(LiveDashboard other)
        {
            // A null other sorts before any instance, so the result is 1.
            if (other is null) return 1;
            int result = TargetDashboardId.CompareTo(other.TargetDashboardId);
            if (result != 0) return result;
            return Duration.CompareTo(other.Duration);
        }

        /// <summary>
        /// A null obj casts to null and returns 1; any other type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((LiveDashboard)obj);
    }

    [Serializable]
    public sealed record DashboardConfig(
        bool PageMode,
        FSharpOption<bool> IsLiveDashboard,
        FSharpOption<FSharpList<LiveDashboard>> LiveDashboards) : IComparable<DashboardConfig>, IComparable
    {
        /// <summary>
        /// Null is how F# represents None, so both options start empty.
        /// </summary>
        public static DashboardConfig DefaultValue => new DashboardConfig(false, null, null);

        public static DashboardConfig From(global::LanriNor.Share.Dashboard.Dashboard x)
        {
            var result = AppHttpClientExtensions.fromJson<DashboardConfig>(x.Configuration);
            // On any parse error the result has page mode off and both options None, equal to
            // DefaultValue.
            return result.IsOk ? result.ResultValue : new DashboardConfig(false, null, null);
        }

        public int CompareTo(DashboardConfig other)
        {
            if (other is null) return 1;
            int result = PageMode.CompareTo(other.PageMode);
            if (result != 0) return result;
            // F# generic comparison orders None before Some and compares wrapped values
            // structurally.
            result = LanguagePrimitives.GenericComparer.Compare(IsLiveDashboard, other.IsLiveDashboard);
            if (result != 0) return result;
            return LanguagePrimitives.GenericComparer.Compare(LiveDashboards, other.LiveDashboards);
        }

        public int CompareTo(object obj) => CompareTo((DashboardConfig)obj);
    }

    [Serializable]
    public sealed record DashboardItemConfig(int Width, int Height, int Left, int Top) : IComparable<DashboardItemConfig>, IComparable
    {
        public static DashboardItemConfig From(DashboardItem x)
        {
            var result = AppHttpClientExtensions.fromJson<DashboardItemConfig>(x.Configuration);
            // On a parse error the item is 200 by 200 with Left and Top both 0.
            return result.IsOk ? result.ResultValue : new DashboardItemConfig(200, 200, 0, 0);
        }

        public int CompareTo(DashboardItemConfig other)
        {
            if (other is null) return 1;
            return AccountForms.DashboardActions.CompareItemConfigGeneric(this, other, null);
        }

        public int CompareTo(object obj) => CompareTo((DashboardItemConfig)obj);
    }
}
