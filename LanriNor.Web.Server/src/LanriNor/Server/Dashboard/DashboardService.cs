/*
 * Holds an I18n translator and a WTWebDbContext for dashboard work.
 */
using System;
using Fun.Blazor.I18n;
using LanriNor.Data.Web;

namespace LanriNor.Server.Dashboard
{
    [Serializable]
    public class DashboardService
    {
        internal I18n i18n;
        internal WTWebDbContext db;
    }
}
