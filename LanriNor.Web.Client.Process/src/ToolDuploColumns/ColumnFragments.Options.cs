using Microsoft.FSharp.Core;
using LanriNor.Client.Process.ToolDuplo;
using DuploFilterState = LanriNor.Client.Share.Table.DataGridState<LanriNor.Client.Process.ToolDuplo.ToolDuploFilter>;

namespace ToolDuploColumns
{
    // The fields of the duplo table's options (their half of the class was lost from the first
    // commit; the constructor and Invoke in ColumnFragments_57.cs set and read them).
    internal static partial class ColumnFragments
    {
        internal sealed partial class DuploTableOptions
        {
            public FSharpOption<FSharpFunc<DuploFilterState, DuploFilterState>> setInitState;
            public FSharpOption<int> targetPlaceId;
            public FSharpOption<int> targetLocationId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onTransformed;
            public FSharpOption<FSharpFunc<LanriNor.Client.Process.ToolDuplo.ToolDuplo, Unit>> onDuploSelected;
            public FSharpOption<FSharpFunc<Place, Unit>> onPlaceSelected;
            public FSharpOption<FSharpFunc<Location, Unit>> onLocationSelected;
            public FSharpOption<bool> useSavedDataGrid;
        }
    }
}
