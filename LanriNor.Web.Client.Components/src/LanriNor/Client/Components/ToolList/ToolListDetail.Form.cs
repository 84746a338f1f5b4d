using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;
using RenderFragments;

namespace LanriNor.Client.Components.ToolList
{
    public partial class ToolListDetail
    {
        /// <summary>
        /// The list's form: release-state bar of a saved list, its fields (editable when allowed)
        /// and when it was made and changed. Called by the detail panel; lost from the first commit.
        /// </summary>
        internal static NodeRenderFragment Form(AdaptiveForm<ToolListCuo, string> toolListForm, bool isEditable, FSharpFunc<short, Unit> onRCStateChanged, Fun.Blazor.I18n.I18n i18n)
        {
            var number = toolListForm.UseFieldValue<int>(x => x.Number);
            var header = DslAdaptive.adapt.Run(AValModule.bind<int, NodeRenderFragment>(new ToolListFragments.ToolStateFunction(onRCStateChanged), number));
            var body = new NodeRenderFragment(new ToolListFragments.ToolListFormState(toolListForm, isEditable, i18n, header).Invoke);
            var dbInfo = new NodeRenderFragment(new ToolListFragments.MudGridFragment(toolListForm, i18n, new AttrRenderFragment(RenderFragments.GridSizeRenderer.Invoke)).Invoke);
            var info = DslAdaptive.adapt.Run(AValModule.bind<int, NodeRenderFragment>(new ToolListFragments.EditableToolInfoFunction(isEditable, dbInfo), number));
            return new NodeRenderFragment(new ToolListFragments.PairedFragment(body, info).Invoke);
        }
    }
}
