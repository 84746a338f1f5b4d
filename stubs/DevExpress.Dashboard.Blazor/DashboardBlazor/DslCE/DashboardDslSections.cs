// Stand-in for the computation-expression builders of Fun.Blazor's generated DevExpress dashboard
// bindings (not served here). The project builds one of each (d.n.DashboardBlazor.Section*) and hands
// them out through DevExpress.DashboardBlazor.DslCEInstances as the global DslCE.*BuilderCe types, so
// each section is that builder type under its binding name. Their operations were inlined by the F#
// compiler; nothing else of them is used.
using System;

namespace DevExpress.DashboardBlazor.DslCE
{
    [Serializable] public class DashboardDslSectionOne : global::DslCE.DashboardBuilderCe { }
    [Serializable] public class DashboardDslSectionTwo : global::DslCE.DataSourceBuilderCe { }
    [Serializable] public class DashboardDslSectionThree : global::DslCE.PanelBuilderCe { }
    [Serializable] public class DashboardDslSectionFour : global::DslCE.ChartBuilderCe { }
    [Serializable] public class DashboardDslSectionFive : global::DslCE.GridBuilderCe { }
    [Serializable] public class DashboardDslSectionSix : global::DslCE.GaugeBuilderCe { }
    [Serializable] public class DashboardDslSectionSeven : global::DslCE.MapBuilderCe { }
    [Serializable] public class DashboardDslSectionEight : global::DslCE.PivotBuilderCe { }
    [Serializable] public class DashboardDslSectionNine : global::DslCE.TextBuilderCe { }
    [Serializable] public class DashboardDslSectionTen : global::DslCE.ImageBuilderCe { }
    [Serializable] public class DashboardDslSectionEleven : global::DslCE.FilterBuilderCe { }
    [Serializable] public class DashboardDslSectionTwelve : global::DslCE.ParameterBuilderCe { }
    [Serializable] public class DashboardDslSectionThirteen : global::DslCE.LayoutBuilderCe { }
    [Serializable] public class DashboardDslSectionFourteen : global::DslCE.ColumnBuilderCe { }
    [Serializable] public class DashboardDslSectionFifteen : global::DslCE.SeriesBuilderCe { }
    [Serializable] public class DashboardDslSectionSixteen : global::DslCE.AxisBuilderCe { }
    [Serializable] public class DashboardDslSectionSeventeen : global::DslCE.LegendBuilderCe { }
    [Serializable] public class DashboardDslSectionEighteen : global::DslCE.TooltipBuilderCe { }
}
