/*
 * Emits a MudBlazor property column over duplo location rows that shows the tool design. It opens
 * the column, passes the selector and translated title through chained attribute fragments, sets a
 * cell template, then closes.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class DesignColumn
        {
            public Fun.Blazor.I18n.I18n i18n;

            public DesignColumn(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, string>>(index);
                Expression<Func<LocationPlaceDuplo, string>> selector =
                    item => item.ToolDuploOrDefault.toolNrNavigation.Design;
                AttrRenderFragment property = new AttrRenderFragment(new DesignPropertyAttr(selector).Invoke);
                string title = i18n.tran("WT.Tool.cmtDesign", Array.Empty<object>());
                AttrRenderFragment titled = new AttrRenderFragment(new TitledDesignAttr(property, title).Invoke);
                // Worked trace with index 5: open at 5, Property 6, Title 7, titled returns 8,
                // CellTemplate uses 8, and Invoke returns 9.
                int next = titled.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate",
                    (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(
                        new DesignCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
    }
}
