/*
 * Builds Blazor render-tree fragments for a tool list form: MudGrid and MudItem wrappers, plain
 * text, and a span with a modification timestamp, then " / ", then the value of the Msign or Gsign
 * field. Each Invoke takes the owning component, the builder and a starting sequence number. It
 * writes its frames from that number and returns the next unused one, so callers chain fragments
 * by passing each result on. The timestamp span becomes adaptive in two layers. A binder maps the
 * form's Mdate value into a bind over Msign or Gsign, and a factory wraps each (date, field) pair
 * in a constant fragment. Because of this, the span is rebuilt when either field changes.
 * ModifiedLabelFragment places the Msign variant inside a LabelField under a translated caption.
 */
using System;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

using LanriNor.Share.Tool;
using static LanriNor.Client.Share.BasicControls;

using Fun.Blazor;
using MudBlazor;
using FSharp.Data.Adaptive;

namespace RenderFragments;

internal static partial class ToolListFragments {

    /// <summary>
    /// Wraps attribute and child fragments in a MudGrid component; the attributes get sequence
    /// numbers after the component's own.
    /// </summary>
    internal sealed class GridFragment {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public GridFragment(AttrRenderFragment attrs, NodeRenderFragment content) {
            this.attrs = attrs;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudGrid>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            // ChildContent takes a RenderFragment delegate, so the node fragment and component are
            // captured in a holder whose Invoke matches that delegate shape.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeFragmentHolder(content, comp).Invoke));
            builder.CloseComponent();
            // Returns the sequence after the ChildContent attribute, so whatever the caller writes
            // next does not reuse a number inside this component.
            return next + 1;
        }
    }

    internal sealed class TextFragment {
        public string x;

        public TextFragment(string x) {
            this.x = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddContent(index, x);
            return index + 1;
        }
    }

    internal sealed class ModifiedDateFragment {
        public FSharpOption<DateTime> Timestamp;
        public string Note;

        public ModifiedDateFragment(FSharpOption<DateTime> timestamp, string note) {
            this.Timestamp = timestamp;
            this.Note = note;
        }

        /// <summary>
        /// Starting at index 0, the span takes 0, the timestamp text 1, " / " 2 and the field value
        /// 3, so 4 is returned (next + 2, with next = 2).
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
            // A None option is null at runtime in F#, so a missing date shows "_" rather than
            // failing on Value.
            string text = Timestamp != null ? Timestamp.Value.ToString("yyyy-MM-dd HH:mm:ss") : "_";
            var textFragment = new NodeRenderFragment(new TextFragment(text).Invoke);
            int next = textFragment.Invoke(comp, builder, index + 1);
            builder.AddContent(next, " / ");
            builder.AddContent(next + 1, Note);
            builder.CloseElement();
            return next + 2;
        }
    }

    internal sealed class ModifiedDateFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>> {
        public FSharpOption<DateTime> Timestamp;

        internal ModifiedDateFactory(FSharpOption<DateTime> timestamp) {
            this.Timestamp = timestamp;
        }

        /// <summary>
        /// The timestamp is captured at construction and the field value arrives as the argument;
        /// the pair becomes a constant because the surrounding bind already tracks changes.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(string note) =>
            AValModule.constant(new NodeRenderFragment(new ModifiedDateFragment(Timestamp, note).Invoke));
    }

    internal sealed class ModifiedDateBinder : FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>> {
        public AdaptiveForm<ToolListCuo, string> toolListForm;

        internal ModifiedDateBinder(AdaptiveForm<ToolListCuo, string> toolListForm) {
            this.toolListForm = toolListForm;
        }

        /// <summary>
        /// The outer bind supplies the current Mdate; this inner bind over Msign makes the result
        /// change when Msign changes as well, producing a new factory for each timestamp.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<DateTime> timestamp) =>
            AValModule.bind(new ModifiedDateFactory(timestamp), toolListForm.UseFieldValue<string>(x => x.Msign));
    }

    //修订时间
    internal sealed class ModifiedLabelFragment {
        public AdaptiveForm<ToolListCuo, string> toolListForm;
        public Fun.Blazor.I18n.I18n i18n;

        public ModifiedLabelFragment(AdaptiveForm<ToolListCuo, string> toolListForm, Fun.Blazor.I18n.I18n i18n) {
            this.toolListForm = toolListForm;
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // Mdate is read as an adaptive value here, each time the label renders, and bound
            // through ModifiedDateBinder; adapt.Run turns the resulting adaptive fragment into an
            // ordinary node fragment for the label.
            var modifiedDate = toolListForm.UseFieldValue<FSharpOption<DateTime>>(x => x.Mdate);
            var middleContent = DslAdaptive.adapt.Run(AValModule.bind(new ModifiedDateBinder(toolListForm), modifiedDate));
            // The translated caption, the adaptive date content and the "80px" string are the only
            // options set; every other LabelField option is passed as None.
            return LabelField.Create(
                    FSharpOption<string>.Some(i18n.tran("WT.ToolList.cmtModified")),
                    null,
                    null,
                    FSharpOption<NodeRenderFragment>.Some(middleContent),
                    null,
                    null,
                    FSharpOption<string>.Some("80px"),
                    null,
                    null,
                    null)
                .Invoke(comp, builder, index);
        }
    }

    internal sealed class ContentInvoker {
        public NodeRenderFragment content;
        public IComponent comp;

        public ContentInvoker(NodeRenderFragment content, IComponent comp) {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// Child content is its own render fragment with its own sequence numbering, so it always
        /// starts at 0 instead of continuing the parent's numbers.
        /// </summary>
        internal void Invoke(RenderTreeBuilder builder) {
            content.Invoke(comp, builder, 0);
        }
    }

    internal sealed class ItemFragment {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public ItemFragment(AttrRenderFragment attrs, NodeRenderFragment content) {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Same layout as GridFragment but for MudItem. The child content starts at sequence 0
        /// through ContentInvoker, and the number after the attribute is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudItem>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentInvoker(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class TextContentFragment {
        public string x;

        public TextContentFragment(string x) {
            this.x = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddContent(index, x);
            return index + 1;
        }
    }

    internal sealed class ModifiedDateSpanFragment {
        public FSharpOption<DateTime> Timestamp;
        public string Note;

        public ModifiedDateSpanFragment(FSharpOption<DateTime> timestamp, string note) {
            this.Timestamp = timestamp;
            this.Note = note;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
            // Same layout and sequence numbering as ModifiedDateFragment: a missing date shows
            // "_", and index + 4 is returned.
            string text = Timestamp != null ? Timestamp.Value.ToString("yyyy-MM-dd HH:mm:ss") : "_";
            var textFragment = new NodeRenderFragment(new TextContentFragment(text).Invoke);
            int next = textFragment.Invoke(comp, builder, index + 1);
            builder.AddContent(next, " / ");
            builder.AddContent(next + 1, Note);
            builder.CloseElement();
            return next + 2;
        }
    }

    internal sealed class ModifiedDateSpanFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>> {
        public FSharpOption<DateTime> Timestamp;

        internal ModifiedDateSpanFactory(FSharpOption<DateTime> timestamp) {
            this.Timestamp = timestamp;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(string note) =>
            AValModule.constant(new NodeRenderFragment(new ModifiedDateSpanFragment(Timestamp, note).Invoke));
    }

    internal sealed class ModifiedDateSpanBinder : FSharpFunc<FSharpOption<DateTime>, IAdaptiveValue<NodeRenderFragment>> {
        public AdaptiveForm<ToolListCuo, string> toolListForm;

        internal ModifiedDateSpanBinder(AdaptiveForm<ToolListCuo, string> toolListForm) {
            this.toolListForm = toolListForm;
        }

        /// <summary>
        /// Differs from ModifiedDateBinder only in binding the Gsign field instead of Msign, so the
        /// span's trailing value follows Gsign.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<DateTime> timestamp) =>
            AValModule.bind(new ModifiedDateSpanFactory(timestamp), toolListForm.UseFieldValue<string>(x => x.Gsign));
    }

    internal sealed partial class LabelFieldState {
        /// <summary>
        /// Holds the form and localizer together. The class is partial, and no member here reads
        /// these fields.
        /// </summary>
        public AdaptiveForm<ToolListCuo, string> toolListForm;
        public Fun.Blazor.I18n.I18n Localizer;

        public LabelFieldState(AdaptiveForm<ToolListCuo, string> toolListForm, Fun.Blazor.I18n.I18n localizer) {
            this.toolListForm = toolListForm;
            this.Localizer = localizer;
        }
    }
}
