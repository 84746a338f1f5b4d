namespace LanriNor.Client.Logistics.SmartBooker;

/// <summary>
/// The account type (AccountTypes.Nr) a cost centre of a site must have for its role in the
/// smart booker's site config: tool and rack stores are stock, inspection is availability, the
/// not-bookable source of stock corrections is inflow, spent and scrap are outflow.
/// </summary>
public enum CostCenterTypes
{
    Store = 1,
    Inspection = 2,
    NotBookable = 4,
    Consumption = 5,
}
