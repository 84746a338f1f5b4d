/*
 * Builds Blazor render-tree pieces for a part form: a run of MudItem cells that each wrap one
 * form-field renderer, and a labelled field showing the part's Gdate followed by its Gsign text.
 * Every renderer follows one pattern: Invoke takes the component, the builder and a starting
 * sequence number, writes its frames, and returns the next free number, so callers chain the calls
 * in order. Child content is handed over as a RenderFragment closure that starts numbering again
 * at 0. The date label reads the Gdate field and then the Gsign field through adaptive binds, and
 * the span is rebuilt whenever either field changes.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share.Tool;

namespace RenderFragments;

/// <summary>
/// 零部件详情组件。
/// </summary>
internal static partial class ComponentFragments
{
    internal sealed partial class PartFormFragment
    {
        /// <summary>
        /// Writes render1 first, then the eight rows in array order, then one last MudItem holding
        /// PartFormEditor; the array order sets the order the cells appear in.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Each row pairs a different wrapper type with a field renderer, but all of them share
            // the mudItem6_4_3 attributes and the same partForm and isEditable.
            NodeRenderFragment[] rows =
            {
                new NodeRenderFragment(new MudItemRenderer2(mudItem6_4_3, new NodeRenderFragment(new PartFormState5(partForm, isEditable).Invoke)).Invoke),
                new NodeRenderFragment(new MudItemWrapper(mudItem6_4_3, new NodeRenderFragment(new PartFormHolder2(partForm, isEditable).Invoke)).Invoke),
                new NodeRenderFragment(new MudItemBinder(mudItem6_4_3, new NodeRenderFragment(new PartFormSnapshot3(partForm, isEditable).Invoke)).Invoke),
                new NodeRenderFragment(new MudItemHost(mudItem6_4_3, new NodeRenderFragment(new PartFormEditor2(partForm, isEditable).Invoke)).Invoke),
                new NodeRenderFragment(new MudItemFragmentBuilder(mudItem6_4_3, new NodeRenderFragment(new PartFormViewer(partForm, isEditable).Invoke)).Invoke),
                new NodeRenderFragment(new MudItemWrapperBuilder(mudItem6_4_3, new NodeRenderFragment(new PartFormState4(partForm, isEditable).Invoke)).Invoke),
                new NodeRenderFragment(new MudItemContentBuilder(mudItem6_4_3, new NodeRenderFragment(new EditablePartFormState(partForm, isEditable).Invoke)).Invoke),
                new NodeRenderFragment(new MudItemBoxBuilder(mudItem6_4_3, new NodeRenderFragment(new PartFormHolder(partForm, isEditable).Invoke)).Invoke),
            };

            // Each call starts at the number the previous one returned; for example, if render1
            // returns 5, the first row opens at 5 and the second at whatever the first returns, so
            // no two frames share a number.
            int next = render1.Invoke(comp, builder, index);
            foreach (var row in rows)
            {
                next = row.Invoke(comp, builder, next);
            }

            var editor = new NodeRenderFragment(new PartFormEditor(partForm, isEditable).Invoke);
            // The last cell is built inline: the MudItem opens at next, its attributes start at
            // next + 1, and ChildContent takes the number the attributes return. If next is 20 and
            // the attributes return 24, ChildContent uses 24 and the method returns 25.
            builder.OpenComponent<MudItem>(next);
            int childIndex = mudItem6_4_3.Invoke(comp, builder, next + 1);
            builder.AddAttribute(childIndex, "ChildContent", new RenderFragment(new ComponentContentClosure(comp, editor).Invoke));
            builder.CloseComponent();
            return childIndex + 1;
        }
    }

    /// <summary>
    /// Binds a NodeRenderFragment to its component so that it can be passed where Blazor expects a
    /// RenderFragment.
    /// </summary>
    internal sealed class ContentFragment
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ContentFragment(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Numbering restarts at 0 because a RenderFragment writes into its own child content,
            // which keeps its own sequence numbers.
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class GridFragment
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public GridFragment(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            this.attributes = attributes;
            this.content = content;
        }

        /// <summary>
        /// Same open, attributes, ChildContent, close pattern as the final cell above, but for a
        /// MudGrid; the result is one more than the number the attributes return.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudGrid>(index);
            int childIndex = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(childIndex, "ChildContent", new RenderFragment(new ContentFragment(content, comp).Invoke));
            builder.CloseComponent();
            return childIndex + 1;
        }
    }

    internal sealed class TextFragment
    {
        public string Text;

        public TextFragment(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Writes a single text frame, so it uses exactly one sequence number.
        /// </summary>
        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class DateSpanFragment
    {
        public FSharpOption<DateTime> Date;
        public string Suffix;

        public DateSpanFragment(FSharpOption<DateTime> date, string suffix)
        {
            Date = date;
            Suffix = suffix;
        }

        /// <summary>
        /// Uses four sequence numbers: the span at index, the date text at index + 1, " / " at
        /// index + 2 and the suffix at index + 3; starting at 0, it returns 4.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
            // An FSharpOption of None is null, so a missing date shows as "_". In the custom
            // format, ":" becomes the time separator of the current culture, and HH gives a
            // 24-hour clock.
            string dateText = Date != null ? Date.Value.ToString("yyyy-MM-dd HH:mm:ss") : "_";
            int next = new NodeRenderFragment(new TextFragment(dateText).Invoke).Invoke(comp, builder, index + 1);
            builder.AddContent(next, " / ");
            builder.AddContent(next + 1, Suffix);
            builder.CloseElement();
            return next + 2;
        }
    }

    /// <summary>
    /// Inner step of the bind: takes the current Gsign value and wraps a span for the captured date
    /// in a constant adaptive value.
    /// </summary>
    internal sealed class DateSpanFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpOption<DateTime> Date;

        internal DateSpanFactory(FSharpOption<DateTime> date)
        {
            Date = date;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(string suffix)
        {
            return AValModule.constant(new NodeRenderFragment(new DateSpanFragment(Date, suffix).Invoke));
        }
    }

    internal sealed class FormDateBinder : FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>>
    {
        public AdaptiveForm<PartCuo, string> partForm;

        internal FormDateBinder(AdaptiveForm<PartCuo, string> partForm)
        {
            this.partForm = partForm;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<DateTime> date)
        {
            // Outer step: for each Gdate value, it binds to the Gsign field, so a change to either
            // field produces a new fragment.
            return AValModule.bind(new DateSpanFactory(date), partForm.UseFieldValue<string>(part => part.Gsign));
        }
    }

    internal sealed class InsertedCommentLabel
    {
        public AdaptiveForm<PartCuo, string> partForm;
        public I18n i18n;

        public InsertedCommentLabel(AdaptiveForm<PartCuo, string> partForm, I18n i18n)
        {
            this.partForm = partForm;
            this.i18n = i18n;
        }

        /// <summary>
        /// Reads Gdate, chains it through FormDateBinder, and uses adapt.Run to turn the adaptive
        /// result into one NodeRenderFragment. It then renders that fragment through LabelField,
        /// with the translated "WT.Part.cmtInserted" label as the first option and "80px" as the
        /// seventh; every null argument is None.
        /// </summary>
        internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
        {
            var dateValue = partForm.UseFieldValue<FSharpOption<DateTime>>(part => part.Gdate);
            var content = DslAdaptive.adapt.Run(AValModule.bind(new FormDateBinder(partForm), dateValue));
            return LabelField.Create(
                FSharpOption<string>.Some(i18n.tran("WT.Part.cmtInserted", Array.Empty<object>())),
                null,
                null,
                FSharpOption<NodeRenderFragment>.Some(content),
                null,
                null,
                FSharpOption<string>.Some("80px"),
                null,
                null,
                null).Invoke(c, b, i);
        }
    }

    internal sealed class ChildContentFragment
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public ChildContentFragment(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// Same role as ContentFragment: it renders the captured fragment for the captured
        /// component, starting at 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class ItemFragment
    {
        public AttrRenderFragment mudItem6_4_3;
        public NodeRenderFragment content;

        public ItemFragment(AttrRenderFragment mudItem6_4_3, NodeRenderFragment content)
        {
            this.mudItem6_4_3 = mudItem6_4_3;
            this.content = content;
        }

        /// <summary>
        /// Wraps any content in a MudItem that uses mudItem6_4_3 as its attributes, following the
        /// same numbering as GridFragment.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudItem>(index);
            int childIndex = mudItem6_4_3.Invoke(comp, builder, index + 1);
            builder.AddAttribute(childIndex, "ChildContent", new RenderFragment(new ChildContentFragment(content, comp).Invoke));
            builder.CloseComponent();
            return childIndex + 1;
        }
    }

    internal sealed class TextFragmentAlt
    {
        public string Text;

        public TextFragmentAlt(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Behaves like TextFragment: one text frame, and it returns index + 1.
        /// </summary>
        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class DateSpanFragmentAlt
    {
        public FSharpOption<DateTime> Date;
        public string Suffix;

        public DateSpanFragmentAlt(FSharpOption<DateTime> date, string suffix)
        {
            Date = date;
            Suffix = suffix;
        }

        /// <summary>
        /// Same frames and numbering as DateSpanFragment, with "_" when the date is None.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
            string dateText = Date != null ? Date.Value.ToString("yyyy-MM-dd HH:mm:ss") : "_";
            int next = new NodeRenderFragment(new TextFragmentAlt(dateText).Invoke).Invoke(comp, builder, index + 1);
            builder.AddContent(next, " / ");
            builder.AddContent(next + 1, Suffix);
            builder.CloseElement();
            return next + 2;
        }
    }

    internal sealed class DateSpanFactoryAlt : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpOption<DateTime> Date;

        internal DateSpanFactoryAlt(FSharpOption<DateTime> date)
        {
            Date = date;
        }

        /// <summary>
        /// Pairs the captured date with a Gsign suffix, as DateSpanFactory does, but builds
        /// DateSpanFragmentAlt.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(string suffix)
        {
            return AValModule.constant(new NodeRenderFragment(new DateSpanFragmentAlt(Date, suffix).Invoke));
        }
    }

    [Serializable]
    internal sealed partial class FormDateBinderAlt : FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// The form whose fields the binder reads, set once in the constructor.
        /// </summary>
        public AdaptiveForm<PartCuo, string> partForm;

        internal FormDateBinderAlt(AdaptiveForm<PartCuo, string> partForm)
        {
            this.partForm = partForm;
        }
    }
}
