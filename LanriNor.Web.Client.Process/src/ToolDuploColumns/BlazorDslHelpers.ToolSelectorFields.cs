/*
 * Builds the render-tree pieces of a tool-duplicate column in a Blazor form: a centered cell
 * showing a view for the current tool number, and a paper card holding a numeric tool-number field
 * plus, for new entries without a tool, a tool-selector dialog button. Each renderer captures its
 * inputs in public fields and exposes an Invoke that writes frames to a RenderTreeBuilder from a
 * given sequence number and returns the next free one, so callers can chain them. Form fields are
 * bound through AValModule.bind and DslAdaptive.adapt, so nested fragments are rebuilt when the
 * form's ToolNr changes. Edits to the numeric field go through ToolSelectionHandler to
 * ApplyPlaceToToolDuplo with the target place and location.
 */
using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Process;

namespace ToolDuploColumns;

internal static partial class BlazorDslHelpers
{
    internal sealed partial class FlexCellRenderer
    {
        /// <summary>
        /// Opens a flex div that centers its content, then renders the fragment
        /// ToolImageViewFactory builds from the form's ToolNr value; because the value is bound
        /// adaptively, that fragment is rebuilt whenever ToolNr changes.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; justify-content: center; ");

            var toolNr = toolDuploForm.UseFieldValue<int>(dto => dto.ToolNr);
            // The adaptive fragment starts after the div and its style attribute, and the sequence
            // it returns is handed back so the caller keeps numbering after it.
            var next = DslAdaptive.adapt
                .Run(AValModule.bind<int, NodeRenderFragment>(ToolImageViewFactory.Instance, toolNr))
                .Invoke(comp, builder, index + 2);

            // The div is closed only after the nested fragment has written its frames, so the
            // image view ends up as the div's child.
            builder.CloseElement();
            return next;
        }
    }

    /// <summary>
    /// Turns a numeric-field change into a call to ApplyPlaceToToolDuplo with the captured target
    /// place, location, API and form, passing the new tool number as the last argument.
    /// </summary>
    internal sealed class ToolSelectionHandler
    {
        public FSharpOption<int> targetPlaceId;
        public FSharpOption<int> targetLocationId;
        public ProcessApi processApi;
        public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

        public ToolSelectionHandler(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, ProcessApi processApi, AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
        {
            this.targetPlaceId = targetPlaceId;
            this.targetLocationId = targetLocationId;
            this.processApi = processApi;
            this.toolDuploForm = toolDuploForm;
        }

        internal void Invoke(int value)
        {
            ApplyPlaceToToolDuplo(targetPlaceId, targetLocationId, processApi, toolDuploForm, value);
        }
    }

    internal sealed class NumericFieldRenderer
    {
        public FSharpOption<int> toolNr;
        public FSharpOption<int> targetPlaceId;
        public FSharpOption<int> targetLocationId;
        public ProcessApi processApi;
        public bool isNew;
        public bool hasAllWriteRight;
        public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;
        public int Value;

        public NumericFieldRenderer(FSharpOption<int> toolNr, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, ProcessApi processApi, bool isNew, bool hasAllWriteRight, AdaptiveForm<ToolDuploCuo, string> toolDuploForm, int value)
        {
            this.toolNr = toolNr;
            this.targetPlaceId = targetPlaceId;
            this.targetLocationId = targetLocationId;
            this.processApi = processApi;
            this.isNew = isNew;
            this.hasAllWriteRight = hasAllWriteRight;
            this.toolDuploForm = toolDuploForm;
            this.Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudNumericField<int>>(index);

            // The field is editable only when all three hold: the entry is new, no tool number was
            // passed in (an F# None is null here), and the user has full write rights. For example
            // isNew=true, toolNr=None, hasAllWriteRight=true gives editable; the same with
            // toolNr=Some 5 gives read-only.
            var readOnly = !isNew || toolNr is not null || !hasAllWriteRight;

            builder.AddAttribute(index + 1, "HideSpinButtons", true);
            builder.AddAttribute(index + 2, "Value", Value);
            // ValueChanged is bound to a new ToolSelectionHandler, so an entered number is applied
            // through ApplyPlaceToToolDuplo rather than written straight into the form field;
            // creating the callback with comp as receiver lets that component re-render after the
            // handler runs.
            builder.AddAttribute(index + 3, "ValueChanged",
                EventCallback.Factory.Create<int>(comp, new Action<int>(new ToolSelectionHandler(targetPlaceId, targetLocationId, processApi, toolDuploForm).Invoke)));
            builder.AddAttribute(index + 4, "ReadOnly", readOnly);

            builder.CloseComponent();
            // Five sequence numbers are used: one for the component and four for its attributes.
            return index + 5;
        }
    }

    /// <summary>
    /// Maps the (value, setter) pair from the form's ToolNr field to a constant fragment holding a
    /// NumericFieldRenderer. Only Item1 is read, so changes reach the form through
    /// ToolSelectionHandler, not through the pair's setter. Bind calls this again on each ToolNr
    /// change, building a fresh renderer with the new value.
    /// </summary>
    internal sealed class ToolNumericFieldMapper : FSharpFunc<Tuple<int, FSharpFunc<int, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpOption<int> toolNr;
        public FSharpOption<int> targetPlaceId;
        public FSharpOption<int> targetLocationId;
        public ProcessApi processApi;
        public bool isNew;
        public bool hasAllWriteRight;
        public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

        internal ToolNumericFieldMapper(FSharpOption<int> toolNr, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, ProcessApi processApi, bool isNew, bool hasAllWriteRight, AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
        {
            this.toolNr = toolNr;
            this.targetPlaceId = targetPlaceId;
            this.targetLocationId = targetLocationId;
            this.processApi = processApi;
            this.isNew = isNew;
            this.hasAllWriteRight = hasAllWriteRight;
            this.toolDuploForm = toolDuploForm;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<int, FSharpFunc<int, Unit>> field)
        {
            var value = field.Item1;
            return AValModule.constant(new NodeRenderFragment(
                new NumericFieldRenderer(toolNr, targetPlaceId, targetLocationId, processApi, isNew, hasAllWriteRight, toolDuploForm, value).Invoke));
        }
    }

    internal sealed class WidthBoxRenderer
    {
        public FSharpOption<int> toolNr;
        public FSharpOption<int> targetPlaceId;
        public FSharpOption<int> targetLocationId;
        public ProcessApi processApi;
        public bool isNew;
        public bool hasAllWriteRight;
        public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

        public WidthBoxRenderer(FSharpOption<int> toolNr, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, ProcessApi processApi, bool isNew, bool hasAllWriteRight, AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
        {
            this.toolNr = toolNr;
            this.targetPlaceId = targetPlaceId;
            this.targetLocationId = targetLocationId;
            this.processApi = processApi;
            this.isNew = isNew;
            this.hasAllWriteRight = hasAllWriteRight;
            this.toolDuploForm = toolDuploForm;
        }

        /// <summary>
        /// Wraps the numeric field in an 80px-wide div; UseField supplies the adaptive
        /// value-and-setter pair, and binding it to ToolNumericFieldMapper regenerates the field
        /// whenever ToolNr changes. The sequence the adaptive fragment returns is passed back after
        /// the div is closed.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "width: 80px; ");

            var field = toolDuploForm.UseField<int>(dto => dto.ToolNr);
            var mapper = new ToolNumericFieldMapper(toolNr, targetPlaceId, targetLocationId, processApi, isNew, hasAllWriteRight, toolDuploForm);
            var next = DslAdaptive.adapt
                .Run(AValModule.bind<Tuple<int, FSharpFunc<int, Unit>>, NodeRenderFragment>(mapper, field))
                .Invoke(comp, builder, index + 2);

            builder.CloseElement();
            return next;
        }
    }

    internal sealed class ToolSelectorRenderer
    {
        public FSharpOption<int> toolNr;
        public IToolComponent toolComp;
        public bool isNew;
        public FSharpFunc<int, Unit> selectNewTool;

        public ToolSelectorRenderer(FSharpOption<int> toolNr, IToolComponent toolComp, bool isNew, FSharpFunc<int, Unit> selectNewTool)
        {
            this.toolNr = toolNr;
            this.toolComp = toolComp;
            this.isNew = isNew;
            this.selectNewTool = selectNewTool;
        }

        /// <summary>
        /// The output sits in a region so the inner frames can number from 0 without clashing with
        /// the caller's numbers; the region takes exactly one number, so sequence + 1 is returned
        /// whether or not the button is shown.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            // The selector button appears only for a new entry with no tool number yet; otherwise
            // the region stays empty.
            if (isNew && toolNr is null)
            {
                // The spacer writes first at 0 and returns the next number, where the dialog
                // button then starts; picking a tool in the dialog calls selectNewTool with its
                // number, and the button uses the text variant and small size.
                var next = BasicControls.spaceH4.Invoke(comp, builder, 0);
                toolComp.ToolSelectorDialogBtn(
                        FSharpOption<FSharpFunc<int, Unit>>.Some(selectNewTool),
                        FSharpOption<Variant>.Some(Variant.Text),
                        null,
                        FSharpOption<Size>.Some(Size.Small),
                        null,
                        null,
                        null,
                        null)
                    .Invoke(comp, builder, next);
            }
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    internal sealed partial class RenderFragmentList
    {
        /// <summary>
        /// Fragments to render in order; ToolDuploPaperRenderer passes the width box first and the
        /// selector second.
        /// </summary>
        public IEnumerable<NodeRenderFragment> renders;

        public RenderFragmentList(IEnumerable<NodeRenderFragment> renders)
        {
            this.renders = renders;
        }
    }

    internal sealed class FragmentRenderer
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate, which only gets a
        /// builder: the captured component is unwrapped with DefaultArg (null when None), and
        /// numbering restarts at 0 because child content has its own sequence space.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
        }
    }

    internal sealed class ToolDuploPaperRenderer
    {
        public FSharpOption<int> toolNr;
        public FSharpOption<int> targetPlaceId;
        public FSharpOption<int> targetLocationId;
        public IToolComponent toolComp;
        public ProcessApi processApi;
        public bool isNew;
        public bool hasAllWriteRight;
        public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;
        public FSharpFunc<int, Unit> selectNewTool;

        public ToolDuploPaperRenderer(FSharpOption<int> toolNr, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, IToolComponent toolComp, ProcessApi processApi, bool isNew, bool hasAllWriteRight, AdaptiveForm<ToolDuploCuo, string> toolDuploForm, FSharpFunc<int, Unit> selectNewTool)
        {
            this.toolNr = toolNr;
            this.targetPlaceId = targetPlaceId;
            this.targetLocationId = targetLocationId;
            this.toolComp = toolComp;
            this.processApi = processApi;
            this.isNew = isNew;
            this.hasAllWriteRight = hasAllWriteRight;
            this.toolDuploForm = toolDuploForm;
            this.selectNewTool = selectNewTool;
        }

        /// <summary>
        /// Renders a centered div holding an elevated MudPaper whose child content is the
        /// numeric-field box followed by the selector button.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; justify-content: center; ");

            builder.OpenComponent<MudPaper>(index + 2);

            // Array order is the visual order inside the paper: numeric field box, then selector
            // button.
            IEnumerable<NodeRenderFragment> renders = new[]
            {
                new NodeRenderFragment(new WidthBoxRenderer(toolNr, targetPlaceId, targetLocationId, processApi, isNew, hasAllWriteRight, toolDuploForm).Invoke),
                new NodeRenderFragment(new ToolSelectorRenderer(toolNr, toolComp, isNew, selectNewTool).Invoke)
            };
            var content = new NodeRenderFragment(new RenderFragmentList(renders).Invoke);

            // Component attributes must be added after OpenComponent and before CloseComponent, so
            // the paper's style, Elevation and ChildContent take the numbers right after the
            // component's own.
            builder.AddAttribute(index + 3, "style", "display: flex; align-items: flex-end; justify-content: center; padding: 0px 20px 20px 20px; ");
            builder.AddAttribute(index + 4, "Elevation", 2);
            // FragmentRenderer carries the current comp into the nested fragments, since
            // RenderFragment itself does not pass a component.
            builder.AddAttribute(index + 5, "ChildContent", new RenderFragment(new FragmentRenderer(content, FSharpOption<IComponent>.Some(comp)).Invoke));

            builder.CloseComponent();
            builder.CloseElement();
            // Six numbers are used: div, its style, the paper and its three attributes.
            return index + 6;
        }
    }

    internal static class GridColumnRenderer
    {
        /// <summary>
        /// Adds xs=6 to whatever component the caller has open without opening anything, so it must
        /// run while that component is open and before its children; it uses one sequence number.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "xs", 6);
            return index + 1;
        }
    }

    internal sealed class ValueSpanRenderer
    {
        public int Value;

        public ValueSpanRenderer(int value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Writes the value as text inside a span, using two sequence numbers.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "span");
            builder.AddContent(index + 1, Value);
            builder.CloseElement();
            return index + 2;
        }
    }

    /// <summary>
    /// Maps an int to a constant fragment showing it in a span; the mapper captures no state, so
    /// the one shared Instance serves every call.
    /// </summary>
    internal sealed class ValueSpanMapper : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
        internal static readonly ValueSpanMapper Instance = new ValueSpanMapper();

        internal ValueSpanMapper()
        {
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(int value)
        {
            return AValModule.constant(new NodeRenderFragment(new ValueSpanRenderer(value).Invoke));
        }
    }

    /// <summary>
    /// Wraps an F# int-to-unit function as something usable as an Action&lt;int&gt;; Invoke
    /// forwards the value and drops the Unit result.
    /// </summary>
    internal sealed class CallbackInvoker
    {
        public FSharpFunc<int, Unit> Callback;

        public CallbackInvoker(FSharpFunc<int, Unit> callback)
        {
            this.Callback = callback;
        }

        internal void Invoke(int value)
        {
            Callback.Invoke(value);
        }
    }
}
