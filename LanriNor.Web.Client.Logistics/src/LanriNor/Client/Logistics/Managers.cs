using Fun.Blazor;

// The three manager views of the logistics configuration tabs, under the one-letter module names
// the tab panels call them by (App.Ordering.PanelFactory): m cost centres, o booking rules per
// role, w suppliers.
namespace LanriNor.Client.Logistics
{
    public static class m
    {
        public static NodeRenderFragment manager() => new NodeRenderFragment(App.Ordering.CostCenterFragments.CostCenterManagerRenderer.Invoke);
    }

    public static class o
    {
        public static NodeRenderFragment manager() => new NodeRenderFragment(App.Ordering.RoleSelectionClosures.TransactionManagerComponent.Invoke);
    }

    public static class w
    {
        public static NodeRenderFragment manager() => new NodeRenderFragment(App.Ordering.SupplierComponents.SupplierManagerView.Invoke);
    }
}
