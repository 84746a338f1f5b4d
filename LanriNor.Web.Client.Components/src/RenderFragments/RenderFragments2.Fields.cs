/*
 * Builds the render fragments for the tool form's fields. Each field cell takes the form, whether
 * it is editable and a translator, and renders one input bound to one property of ToolCuo. Numbers
 * go through FloatField and texts through TextField; both translate the label key and hand the
 * bound value to a shared renderer, with the label as an extra attribute. FieldBuilderFactory
 * turns a text binding and its error list into a MudTextField fragment. Every fragment writes at
 * the sequence index it is given and returns the next free one, so fragments chain one after
 * another.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Share.BasicControls;
using IComponent = Microsoft.AspNetCore.Components.IComponent;

namespace RenderFragments
{
    // The tool form's field cells, whose Invoke bodies were lost from the first commit: each holder
    // (the form, its edit mode and the translations) renders one labelled field of the tool. The
    // holders are laid out by FormLayoutRender (the cutter's dimensions) and ToolFormRenderer (the
    // length, the start point and the key word).
    internal static partial class RenderFragments2
    {
        /// <summary>The field's label attribute.</summary>
        internal static AttrRenderFragment LabelAttr(string label) => (comp, builder, index) =>
        {
            // Claims exactly one sequence slot: called with index 5 it writes the Label at 5 and
            // returns 6, which the next fragment in the chain starts from.
            builder.AddAttribute(index, "Label", (object)label);
            return index + 1;
        };

        /// <summary>A number of the tool: editable when the form is, blank read as 0.</summary>
        internal static NodeRenderFragment FloatField(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n, string labelKey, Expression<Func<ToolCuo, FSharpOption<float>>> field) =>
            RenderBoundField<float>(isEditable, i18n.tran(labelKey, Array.Empty<object>()), BindFloatWithDefault(toolForm.UseField(field)), LabelAttr(i18n.tran(labelKey, Array.Empty<object>())));

        /// <summary>A text of the tool, None when cleared.</summary>
        internal static NodeRenderFragment TextField(AdaptiveForm<ToolCuo, string> toolForm, bool isEditable, I18n i18n, string labelKey, Expression<Func<ToolCuo, FSharpOption<string>>> field)
        {
            // Translated once, so the field's caption and its Label attribute show the same text.
            string label = i18n.tran(labelKey, Array.Empty<object>());
            // Adapts the option-typed binding to the plain string a text input needs and keeps the
            // error list unchanged. None shows as an empty string. On change, an empty or null
            // string is written back as None and any other string as Some: typing "abc" stores
            // Some "abc", and clearing the box stores None.
            var binding = AValModule.map(FSharpFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>>.FromConverter(x =>
                Tuple.Create(Tuple.Create(x.Item1.Item1 == null ? "" : x.Item1.Item1.Value, FSharpFunc<string, Unit>.FromConverter(s => x.Item1.Item2.Invoke(string.IsNullOrEmpty(s) ? null : FSharpOption<string>.Some(s)))), x.Item2)),
                toolForm.UseFieldWithErrors(field));
            // The mapped binding still carries the form's validation errors, so they reach the
            // renderer together with the value.
            return RenderStringListField(isEditable, label, binding, LabelAttr(label));
        }

        internal sealed partial class ToolFormState3
        {
            /// <summary>
            /// Each cell builds its field fragment afresh on every render and passes builder and
            /// index straight through, so it returns whatever index the field fragment returns.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, Localizer, "WT.Tool.cmtDMC", x => x.Diameter).Invoke(comp, builder, index);
        }

        internal sealed partial class ToolFormStateTwo
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, Localizer, "WT.Tool.cmtCLength", x => x.CLength).Invoke(comp, builder, index);
        }

        internal sealed partial class ToolFormStateThree
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, Localizer, "WT.Tool.cmtRColl", x => x.RColl).Invoke(comp, builder, index);
        }

        internal sealed partial class ToolFormStateFour
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, Localizer, "WT.Tool.cmtLColl", x => x.LColl).Invoke(comp, builder, index);
        }

        internal sealed partial class ToolFormCapture
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, i18n, "WT.Tool.cmtCRadius", x => x.CRadius).Invoke(comp, builder, index);
        }

        internal sealed partial class FormEditorCapture
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, i18n, "WT.Tool.cmtCMainArc", x => x.CmainArc).Invoke(comp, builder, index);
        }

        internal sealed partial class FormStateCapture
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, i18n, "WT.Tool.cmtCArc", x => x.ArcLength).Invoke(comp, builder, index);
        }

        internal sealed partial class EditorStateCapture
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, i18n, "WT.Tool.cmtP", x => x.Pitch).Invoke(comp, builder, index);
        }

        internal sealed partial class ToolFormContext
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, I18n, "WT.Tool.cmtLength", x => x.Length).Invoke(comp, builder, index);
        }

        internal sealed partial class ToolFormHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, I18n, "WT.Tool.cmtX1", x => x.StartX).Invoke(comp, builder, index);
        }

        internal sealed partial class ToolFormCapture2
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FloatField(toolForm, isEditable, I18n, "WT.Tool.cmtZ1", x => x.StartZ).Invoke(comp, builder, index);
        }

        internal sealed partial class ToolFormBinding
        {
            /// <summary>
            /// The key word is the only text cell here, so it is the only one whose binding
            /// includes the form's validation errors.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => TextField(toolForm, isEditable, I18n, "WT.Tool.cmtKeyWord", x => x.KeyWord).Invoke(comp, builder, index);
        }

        /// <summary>The text field with its errors (the description is required).</summary>
        internal sealed class FieldBuilderFactory : FSharpFunc<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Passed negated to the read-only attribute set, so a non-editable field is rendered
            /// read-only.
            /// </summary>
            public bool isEditable;
            /// <summary>
            /// Extra attributes, such as the label, written after all binding and error attributes.
            /// </summary>
            public AttrRenderFragment otherAttr;

            internal FieldBuilderFactory(bool isEditable, AttrRenderFragment otherAttr)
            {
                this.isEditable = isEditable;
                this.otherAttr = otherAttr;
            }

            /// <summary>
            /// Builds the fragment for one snapshot of value, change callback and errors, wrapped
            /// as a constant adaptive value.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>> binding)
            {
                FSharpList<string> errors = binding.Item2;
                // Read-only and margin attributes come first, then the current text with the
                // callback that writes edits back.
                AttrRenderFragment attrs = new SequencedAttrRenderPair(new AttrRenderFragment(new MarginVariantReadOnlyAttrsCopy(!isEditable).Invoke), new AttrRenderFragment(new StringValueWithChangeCallback(binding.Item1.Item1, binding.Item1.Item2).Invoke)).Invoke;
                // The error flag is on only when the list is non-empty, and the messages are
                // joined into one text: ["Required", "Too long"] gives "Required, Too long", while
                // an empty list gives an empty text with the flag off.
                AttrRenderFragment errorAttrs = new ErrorTextAttr(new AttrRenderFragment(new ErrorAttr(!errors.IsEmpty).Invoke), string.Join(", ", errors)).Invoke;
                attrs = new SequencedAttrRenderTriple(attrs, errorAttrs).Invoke;
                return AValModule.constant<NodeRenderFragment>((comp, builder, index) =>
                {
                    // The component takes the given index and its attributes start at index + 1.
                    // otherAttr continues from where the binding attributes stopped, so the
                    // returned value is the first free index after the whole field.
                    builder.OpenComponent<MudTextField<string>>(index);
                    int next = otherAttr.Invoke(comp, builder, attrs.Invoke(comp, builder, index + 1));
                    builder.CloseComponent();
                    return next;
                });
            }
        }

        internal sealed partial class FragmentSequence
        {
            /// <summary>
            /// Hands the whole fragment list and the starting index to RenderAll and returns the
            /// index it ends at.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => RenderFragments.FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }

        internal sealed partial class RenderSequence2
        {
            /// <summary>
            /// Wraps renders in a new FragmentSequence on every call, so it renders exactly as that
            /// sequence does.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => new FragmentSequence(renders).Invoke(comp, builder, index);
        }
    }
}
