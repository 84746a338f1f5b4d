using System;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;

namespace LanriNor.Client.Process.Job;

// The render body of JobManager's list/detail layout (lost from the first commit; written from the
// attribute closures beside it in JobManager.cs: ListOnLeftRenderer, SelectedItemRenderer,
// UnSelectRenderer with ClearSelectionHandler, the go-back title, JobListRenderer and JobTableFactory).
public static partial class JobManager
{
    internal sealed partial class SelectionState
    {
        public ListDetailBuilder<Unit> ehs;

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<ListDetail<Unit>>(index);
            AttrRenderFragment onLeft = new AttrRenderFragment(ListOnLeftRenderer.Invoke);
            AttrRenderFragment selected = new AttrRenderFragment(new SelectedItemRenderer(selectedItem, onLeft).Invoke);
            AttrRenderFragment unSelect = new AttrRenderFragment(new UnSelectRenderer(selected, new ClearSelectionHandler(setSelectedItem)).Invoke);
            AttrRenderFragment title = ehs.TitleStr(unSelect, new GoBackLabel(i18n));
            AttrRenderFragment list = new AttrRenderFragment(new JobListRenderer(title).Invoke);
            int next = list.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Detail", (object)JobTableFactory.Instance);
            builder.CloseComponent();
            return next + 1;
        }
    }
}
