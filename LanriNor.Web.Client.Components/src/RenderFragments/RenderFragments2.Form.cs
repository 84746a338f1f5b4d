using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Tool;
using LanriNor.Share;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using IComponent = Microsoft.AspNetCore.Components.IComponent;

namespace RenderFragments
{
    // The tool dialog's pieces whose Invoke bodies were lost from the first commit: the header of
    // a known tool (its number, its release state editor, its picture), and the delete action.
    internal static partial class RenderFragments2
    {
        internal sealed partial class AdaptiveRenderFactory
        {
            /// <summary>
            /// A new tool (number 0) has no header yet; a known one shows its number, its release
            /// state editor, the button that shows or hides its picture (reloaded when the shape
            /// count changes) and, when editable, the shape upload (its file picks the view and
            /// counts the shape up).
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int, FSharpFunc<int, Unit>> shapeRefresh)
            {
                if (toolNr == 0)
                    return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(EmptyRender.Invoke));
                int refreshCount = shapeRefresh.Item1;
                var parts = new NodeRenderFragment[]
                {
                    new NodeRenderFragment(new SpanValueRenderer(toolNr).Invoke),
                    new NodeRenderFragment(new DiComponentRender(onRCStateChanged, toolNr).Invoke),
                    new NodeRenderFragment(SpacerRender.Invoke),
                    new NodeRenderFragment(new ImageViewState(i18n, setIsViewImage, isViewImage).Invoke),
                    isEditable
                        ? ToolShapeUploader.Btn(toolNr, FSharpOption<FSharpFunc<string, Unit>>.Some(new FileNameHandler(setIsViewImage, refreshCount, shapeRefresh.Item2)), null, null, FSharpOption<Size>.Some(Size.Small), null)
                        : new NodeRenderFragment(EmptyRender.Invoke),
                    isViewImage
                        ? new NodeRenderFragment((comp, builder, index) =>
                        {
                            builder.OpenElement(index, "img");
                            builder.AddAttribute(index + 1, "src", $"/api/v1/Tools/{toolNr}/Image?refresher={refreshCount}");
                            builder.AddAttribute(index + 2, "style", "max-height: 120px; ");
                            builder.CloseElement();
                            return index + 3;
                        })
                        : new NodeRenderFragment(EmptyRender.Invoke),
                };
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FragmentSequence(parts).Invoke));
            }
        }

        internal sealed partial class ImageViewState
        {
            /// <summary>The button that shows the tool's picture, or hides it when shown.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "Icon", isViewImage ? Icons.Material.Filled.HideImage : Icons.Material.Filled.Image);
                builder.AddAttribute(index + 2, "Size", Size.Small);
                builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, () => setIsViewImage.Invoke(!isViewImage)));
                builder.CloseComponent();
                return index + 4;
            }
        }

        internal sealed partial class ToolShapeToolbarFunc
        {
            /// <summary>The shape's toolbar above the shape, built again for each shape count.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int shapeRefreshCount) =>
                AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FragmentSequence(new[] { toolbar, toolShape }).Invoke));
        }

        internal sealed partial class AdaptiveIntRenderFunc
        {
            /// <summary>
            /// A saved tool (number above 0) shows its parts (ToolPartsList, editable with the
            /// form) and when it was made and changed, under a divider.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int toolNr) =>
                AValModule.constant<NodeRenderFragment>(toolNr > 0
                    ? new NodeRenderFragment(new FragmentSequence(new[] { new NodeRenderFragment(DividerRender2.Invoke), ToolPartsList.Create(toolNr, isEditable), toolDbInfo }).Invoke)
                    : new NodeRenderFragment(EmptyRender.Invoke));
        }

        internal sealed partial class ToolFormFactory
        {
            /// <summary>
            /// The delete action of a known tool: enabled for a tool not yet released (state 1 or
            /// lower) with the right to change tools; it asks first, then deletes the tool.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int toolNr)
            {
                if (toolNr == 0)
                    return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(EmptyFragment.Invoke));
                bool canDelete = RowIndex <= 1 && Stores.HasRights(store, new[] { SystemRight.UpdateTool });
                return AValModule.constant<NodeRenderFragment>(DeleteBtn.Create(new SaveToolTask(onClose, onSaved, hook, toolApi, isLoading, toolNr), null, null, FSharpOption<bool>.Some(!canDelete), null, null, null, null, null, null, null));
            }
        }
    }
}

namespace LanriNor.Client.Components.Tool
{
    public partial class ToolDetail
    {
        /// <summary>
        /// The tool form: the header of a known tool, then its texts, number, type and machine,
        /// the cutter's dimensions, its length and start point; for a saved tool its parts and
        /// when it was made and changed.
        /// isEditable makes the fields editable; onRCStateChanged hears of a release state change.
        /// </summary>
        public static NodeRenderFragment Form(Fun.Blazor.AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, FSharpFunc<short, Unit> onRCStateChanged, I18n i18n)
        {
            AttrRenderFragment wide = (comp, builder, index) =>
            {
                builder.AddAttribute(index, "xs", 12);
                builder.AddAttribute(index + 1, "md", 6);
                return index + 2;
            };
            AttrRenderFragment narrow = (comp, builder, index) =>
            {
                builder.AddAttribute(index, "xs", 6);
                builder.AddAttribute(index + 1, "md", 3);
                return index + 2;
            };
            NodeRenderFragment Item(AttrRenderFragment size, NodeRenderFragment content) => new RenderFragments.RenderFragments2.MudItemBlock(size, content).Invoke;
            NodeRenderFragment none = RenderFragments.RenderFragments2.EmptyRender.Invoke;
            var items = new NodeRenderFragment[]
            {
                Item(wide, RenderFragments.RenderFragments2.TextField(toolForm, isEditable, i18n, "WT.Tool.cmtDescript", x => x.Descript)),
                Item(wide, RenderFragments.RenderFragments2.TextField(toolForm, isEditable, i18n, "WT.Tool.cmtDesign", x => x.Design)),
                Item(wide, RenderFragments.RenderFragments2.TextField(toolForm, isEditable, i18n, "WT.Tool.cmtSort", x => x.Sort)),
                Item(wide, RenderFragments.RenderFragments2.TextField(toolForm, isEditable, i18n, "WT.Tool.cmtOldName", x => x.OldName)),
                Item(narrow, RenderFragments.RenderFragments2.RenderBoundField<int>(isEditable, i18n.tran("WT.Tool.cmtTNr", Array.Empty<object>()), RenderFragments.RenderFragments2.BindIntWithDefault(toolForm.UseField(x => x.TNumber)), RenderFragments.RenderFragments2.LabelAttr(i18n.tran("WT.Tool.cmtTNr", Array.Empty<object>())))),
                Item(narrow, new RenderFragments.RenderFragments2.TypeSelectorBlock(toolForm, isEditable).Invoke),
                Item(wide, new RenderFragments.RenderFragments2.MachineNrLabelBlock(toolForm, isEditable, i18n).Invoke),
                new RenderFragments.RenderFragments2.FormLayoutRender(toolForm, isEditable, i18n, narrow, none).Invoke,
                new RenderFragments.RenderFragments2.ToolFormRenderer(toolForm, isEditable, i18n, narrow, none).Invoke,
            };
            var dbInfo = new NodeRenderFragment[]
            {
                Item(wide, new RenderFragments.RenderFragments2.InsertedLabelRenderer(toolForm, i18n).Invoke),
                Item(wide, new RenderFragments.RenderFragments2.ModifiedLabelFragment(toolForm, i18n).Invoke),
            };
            NodeRenderFragment header = new RenderFragments.RenderFragments2.ToolDetailPanel(toolForm, isEditable, onRCStateChanged, i18n, new FSharp.Data.Adaptive.ChangeableValue<bool>(false), new FSharp.Data.Adaptive.ChangeableValue<int>(0)).Invoke;
            NodeRenderFragment grid = new RenderFragments.RenderFragments2.MudGridBlock((comp, builder, index) => { builder.AddAttribute(index, "Spacing", 2); return index + 1; }, new RenderFragments.RenderFragments2.FragmentSequence(items).Invoke).Invoke;
            NodeRenderFragment toolDbInfo = new RenderFragments.RenderFragments2.MudGridBlock((comp, builder, index) => { builder.AddAttribute(index, "Spacing", 2); return index + 1; }, new RenderFragments.RenderFragments2.FragmentSequence(dbInfo).Invoke).Invoke;
            NodeRenderFragment lower = DslAdaptive.adapt.Run(AValModule.bind(new RenderFragments.RenderFragments2.AdaptiveIntRenderFunc(isEditable, toolDbInfo), toolForm.UseFieldValue<int>(x => x.Number)));
            return new RenderFragments.RenderFragments2.FragmentSequence(new[] { header, grid, lower }).Invoke;
        }
    }
}
