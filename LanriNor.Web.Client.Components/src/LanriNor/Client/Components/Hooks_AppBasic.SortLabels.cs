using System;
using Microsoft.FSharp.Collections;

namespace LanriNor.Client.Components
{
    // The wear-part types a part can be (the TypeOfWearPart lookup: 1 consumable, 2 return,
    // 3 inspect), as the parts grid names them in its wear-part column and filter (lost from the
    // first commit; its callers pass the page's translator).
    public static partial class Hooks_AppBasic
    {
        /// <summary>The wear-part types as (id, translated name), in id order.</summary>
        public static FSharpList<Tuple<int, string>> SortLabels(Fun.Blazor.I18n.I18n i18n) =>
            ListModule.OfArray(new[]
            {
                Tuple.Create(1, i18n.tran("WT.Part.WearPartConsumable")),
                Tuple.Create(2, i18n.tran("WT.Part.WearPartReturn")),
                Tuple.Create(3, i18n.tran("WT.Part.WearPartInspect")),
            });
    }
}
