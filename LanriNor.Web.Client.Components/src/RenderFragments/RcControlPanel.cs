/*
 * Builds MudBlazor render fragments for a tool-list control panel through Fun.Blazor delegates.
 * Each fragment takes the component, the render tree builder and a starting sequence index, writes
 * its frames, and returns the next free index, so several fragments can be chained in order.
 * BindTextField turns an adaptive binding into a text field that is rebuilt whenever the binding
 * changes. CreateRCStateFragment wraps an injected state editor dialog in a styled bar.
 * PushFirstRCState copies a history entry's target state into an adaptive cell, and the small
 * renderer classes supply grid sizes, spacing, required flags and child content.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using LanriNor.Share;
using LanriNor.Client.Components;
using FSharp.Data.Adaptive;
using RCState = System.Int16;

namespace RenderFragments
{
    internal static partial class ToolListFragments
    {
        /// <summary>
        /// Binding holds ((current text, setter), validation errors); isEditable only drives
        /// ReadOnly, and otherAttr receives the index left after the built-in attributes.
        /// </summary>
        internal static NodeRenderFragment BindTextField(bool isEditable, string label, IAdaptiveValue<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>> binding, AttrRenderFragment otherAttr)
        {
            // AValModule.bind maps each new binding value to a fresh constant fragment, so the
            // text field is rebuilt whenever the value, the setter or the errors change.
            return DslAdaptive.adapt.Run(
                AValModule.bind<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, NodeRenderFragment>(
                FSharpFunc<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>.FromConverter(
                state =>
                {
                    FSharpList<string> errors = state.Item2;
                    Tuple<string, FSharpFunc<string, Unit>> value = state.Item1;
                    // Writes three attributes and returns the next free index; for example, index
                    // 1 uses 1 to 3 and returns 4. ReadOnly is the negation of isEditable.
                    Func<IComponent, RenderTreeBuilder, int, int> getAttr = (IComponent comp, RenderTreeBuilder builder, int index) =>
                    {
                        builder.AddAttribute(index, "Margin", MudBlazor.Margin.Dense);
                        builder.AddAttribute(index + 1, "Variant", MudBlazor.Variant.Outlined);
                        builder.AddAttribute(index + 1 + 1, "ReadOnly", !isEditable);
                        return index + 1 + 1 + 1;
                    };
                    Func<IComponent, RenderTreeBuilder, int, int> getValueAttr = (IComponent comp, RenderTreeBuilder builder, int index) =>
                    {
                        builder.AddAttribute(index, "Value", (object)value.Item1);
                        // Pairs Value with ValueChanged, Blazor's two-way binding convention; each
                        // edit is forwarded to the F# setter taken from the binding.
                        builder.AddAttribute<string>(index + 1, "Value" + "Changed", EventCallback.Factory.Create<string>(comp, new Action<string>(newValue => value.Item2.Invoke(newValue))));
                        return index + 1 + 1;
                    };
                    Func<IComponent, RenderTreeBuilder, int, int> getErrorAttr = (IComponent comp, RenderTreeBuilder builder, int index) =>
                    {
                        // Error is true only when the list is non-empty, and ErrorText joins the
                        // messages with ", ", so ["a"; "b"] gives "a, b" and an empty list gives
                        // "".
                        builder.AddAttribute(index, "Error", !SeqModule.IsEmpty<string>(errors));
                        builder.AddAttribute(index + 1, "ErrorText", (object)StringModule.Concat(", ", errors));
                        return index + 1 + 1;
                    };

                    return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment((comp, builder, index) =>
                    {
                        // Trace for index 0: the component takes 0, getAttr uses 1 to 3,
                        // getValueAttr uses 4 and 5, getErrorAttr uses 6 and 7, and otherAttr
                        // starts at 8.
                        builder.OpenComponent<MudTextField<string>>(index);
                        int next = getAttr(comp, builder, index + 1);
                        next = getValueAttr(comp, builder, next);
                        next = getErrorAttr(comp, builder, next);
                        next = otherAttr.Invoke(comp, builder, next);
                        builder.CloseComponent();
                        return next;
                    }));
                }), binding));
        }

        /// <summary>
        /// nr selects the tool list passed to the editor dialog as RCStateTarget.ToolList, and
        /// onRCStateChanged is handed to the dialog as its change callback.
        /// </summary>
        internal static NodeRenderFragment CreateRCStateFragment(FSharpFunc<RCState, Unit> onRCStateChanged, int nr) =>
            new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                var styleIndex = index + 1;
                // The StringBuilder comes from a shared pool; the finally block returns it even if
                // AddAttribute throws.
                var stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Produces "background-color: var(--mud-palette-tertiary); padding: 0px 20px;
                    // display: flex; align-items: center; justify-content: space-between;
                    // min-height: 48px; ".
                    builder.AddAttribute(styleIndex, "style", stringBuilder.Append("background-color").Append(": ")
                        .Append("var(--mud-palette-tertiary)").Append("; ").Append("padding: ").Append(0).Append("px ")
                        .Append(20).Append("px; ").Append("display").Append(": ").Append("flex").Append("; ")
                        .Append("align-items").Append(": ").Append("center").Append("; ").Append("justify-content")
                        .Append(": ").Append("space-between").Append("; ").Append("min-height").Append(": ").Append(48)
                        .Append("px; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                var spacerIndex = styleIndex + 1;
                builder.OpenComponent<MudSpacer>(spacerIndex);
                builder.CloseComponent();
                var componentIndex = spacerIndex + 1;

                builder.OpenComponent<DIComponent<ISystemComponent>>(componentIndex);
                // A new Guid-based key is generated on every invocation of this fragment.
                var key = "DIComponent-" + Guid.NewGuid().ToString();
                builder.SetKey(key);
                var attrIndex = componentIndex + 1;
                // RenderFn receives the injected ISystemComponent and returns the dialog fragment
                // as an already completed task. The three middle arguments are passed as null, and
                // the callback is wrapped in Some.
                builder.AddAttribute(attrIndex, "RenderFn",
                    FSharpFunc<ISystemComponent, Task<NodeRenderFragment>>.FromConverter(basicComp =>
                        Task.FromResult(
                            basicComp.RCStateEditorDialog(RCStateTarget.NewToolList(nr), null, null, null, FSharpOption<FSharpFunc<RCState, Unit>>.Some(onRCStateChanged)))));
                builder.AddAttribute(attrIndex + 1, "IsStatic", false);
                builder.CloseComponent();
                builder.CloseElement();
                // Trace for index 0: the div takes 0, the style 1, the spacer 2, the DI component
                // 3 and its attributes 4 and 5, so 6 is returned.
                return attrIndex + 1 + 1;
            });

        /// <summary>
        /// Reads the head of RctoolLists, not the end. An empty list returns before any
        /// transaction, leaving rcState unchanged.
        /// </summary>
        internal static void PushFirstRCState(ChangeableValue<RCState> rcState, xn<FSharpList<RCHistory>> x)
        {
            RCState toState;
            var lists = x.RctoolLists;
            var s = SeqModule.TryHead(lists);
            if (s is not null)
            {
                var last = s.Value;
                toState = last.ChangeToState;
            }
            else
                return;

            // FSharp.Data.Adaptive requires changes to a ChangeableValue to happen inside a
            // transaction, so dependents are marked out of date when it ends; returning null
            // stands for F# unit.
            TransactionModule.transact<Unit>(FSharpFunc<Unit, Unit>.FromConverter(_ =>
            {
                rcState.Value = toState;
                return null;
            }));
        }
    }

    /// <summary>
    /// In MudBlazor's 12-column grid these values mean full width at xs, half at md, a third at lg
    /// and a quarter at xl; four indices are consumed.
    /// </summary>
    internal static class GridSizeRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "xs", (object)12);
            builder.AddAttribute(index + 1, "md", (object)6);
            builder.AddAttribute(index + 1 + 1, "lg", (object)4);
            builder.AddAttribute(index + 1 + 1 + 1, "xl", (object)3);
            return index + 1 + 1 + 1 + 1;
        }
    }

    internal static class SpacingRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Spacing 0 removes the gap between grid items; one index is consumed.
            builder.AddAttribute(index, "Spacing", (object)0);
            return index + 1;
        }
    }

    internal static class MediumColumnRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Full width at xs and four of twelve columns from md; with WideColumnRenderer's 8,
            // one row totals 12.
            builder.AddAttribute(index, "xs", (object)12);
            builder.AddAttribute(index + 1, "md", (object)4);
            return index + 1 + 1;
        }
    }

    internal sealed class ContentRenderer2
    {
        public object content;

        public ContentRenderer2(object content)
        {
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Writes content as a text or markup frame at a single sequence index.
            builder.AddContent(index, content);
            return index + 1;
        }
    }

    /// <summary>
    /// Shared singleton adapter that turns a string into a constant adaptive content fragment.
    /// </summary>
    internal sealed class OrDashFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
        internal static readonly OrDashFactory Instance = new OrDashFactory();

        internal OrDashFactory()
        {
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(string text)
        {
            // A null or empty string is shown as "_" so the cell is never blank.
            object content = string.IsNullOrEmpty(text) ? "_" : text;
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ContentRenderer2(content).Invoke));
        }
    }

    internal sealed class RequiredRenderer
    {
        public string errorMessage;

        public RequiredRenderer(string errorMessage)
        {
            this.errorMessage = errorMessage;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Sets Required together with the message MudBlazor shows when the field is left
            // empty; two indices are used.
            builder.AddAttribute(index, "Required", true);
            builder.AddAttribute(index + 1, "RequiredError", (object)errorMessage);
            return index + 1 + 1;
        }
    }

    internal sealed class PassThroughRenderer2
    {
        public AttrRenderFragment render;

        public PassThroughRenderer2(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Delegates unchanged to the wrapped fragment, returning the index it returns.
            return render.Invoke(comp, builder, index);
        }
    }

    internal sealed class BodyRenderer
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public BodyRenderer(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder builder)
        {
            // Converts a NodeRenderFragment into a plain Blazor RenderFragment. Child content has
            // its own sequence space, so numbering restarts at 0, and the returned index is not
            // needed.
            content.Invoke(comp, builder, 0);
        }
    }

    internal sealed class ItemRenderer
    {
        public AttrRenderFragment attributes;
        public NodeRenderFragment content;

        public ItemRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            this.attributes = attributes;
            this.content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudItem>(index);
            int next = attributes.Invoke(comp, builder, index + 1);
            // ChildContent takes the index after the caller's attributes, and next + 1 is
            // returned, so one extra index is used beyond the attributes.
            builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new BodyRenderer(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class WideColumnRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Full width at xs and eight of twelve columns from md, the wider partner of
            // MediumColumnRenderer.
            builder.AddAttribute(index, "xs", (object)12);
            builder.AddAttribute(index + 1, "md", (object)8);
            return index + 1 + 1;
        }
    }
}
