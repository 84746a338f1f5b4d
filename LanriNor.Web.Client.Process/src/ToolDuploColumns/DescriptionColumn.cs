/*
 * Emits a MudBlazor property column over duplo location rows that shows the tool description. It
 * opens the column, chains the property selector and translated title through attribute fragments,
 * attaches a cell template, then closes the column.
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
        internal sealed class DescriptionColumn
        {
            public Fun.Blazor.I18n.I18n i18n;

            public DescriptionColumn(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, string>>(index);
                Expression<Func<LocationPlaceDuplo, string>> selector =
                    item => item.ToolDuploOrDefault.toolNrNavigation.Descript;
                AttrRenderFragment property = new AttrRenderFragment(new DescriptionPropertyAttr(selector).Invoke);
                // The title is translated anew on every column render.
                string title = i18n.tran("WT.Tool.cmtDescript", Array.Empty<object>());
                AttrRenderFragment titled = new AttrRenderFragment(new TitledDescriptionAttr(property, title).Invoke);
                // Sequence numbers thread through the chain: with index 0 the column opens at 0,
                // Property takes 1, Title 2, CellTemplate 3, and Invoke returns 4 for the caller's
                // next frame.
                int next = titled.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "CellTemplate",
                    (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(
                        new DescriptionCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
    }
}
