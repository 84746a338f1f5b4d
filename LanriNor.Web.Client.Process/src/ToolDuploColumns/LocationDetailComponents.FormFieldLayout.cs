/*
 * Builds the Blazor render fragments for a location detail form out of MudBlazor text fields and
 * grid items. Each small class captures values and exposes an Invoke that writes frames or
 * attributes into a RenderTreeBuilder, starting at a given sequence number and returning the next
 * free one. Fragments chain by passing one Invoke's return value to the next. TextFieldFactory
 * turns a (value, onChanged) binding and an error list into a constant adaptive fragment backed by
 * TextFieldBody, which stacks value binding, error, read-only, variant and margin attributes on a
 * MudTextField. The item classes open a MudItem, apply a supplied attribute fragment, and render a
 * selector fragment as its child content.
 */
namespace ToolDuploColumns
{
    internal static partial class LocationDetailComponents
    {
        /// <summary>
        /// Writes only xs = 12, which in MudBlazor's 12-column grid is full width at the smallest
        /// breakpoint. It uses one sequence number, so index 5 returns 6.
        /// </summary>
        internal static class ExtraSmallColumn
        {
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The boxed int selects the object overload of AddAttribute.
                builder.AddAttribute(index, "xs", (object)(12));
                return index + 1;
            }
        }

        /// <summary>
        /// Renders the captured text inside a span element. It uses two sequence numbers, one for
        /// the element and one for its text content.
        /// </summary>
        internal sealed class SpanTextElement
        {
            public string Text;
            public SpanTextElement(string text)
            {
                this.Text = text;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The tag name is taken from Fun.Blazor's span element builder rather than written
                // as a literal.
                builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.span).Name);
                int contentIndex = index + 1;
                builder.AddContent(contentIndex, Text);
                builder.CloseElement();
                // With index 3, the span takes 3, the text takes 4, and 5 is returned for the next
                // sibling.
                return contentIndex + 1;
            }
        }

        /// <summary>
        /// An F# function object from a string to an adaptive value holding a span fragment. It
        /// holds no state, so the single shared Instance can serve every call.
        /// </summary>
        internal sealed class TextFragmentFactory : global::Microsoft.FSharp.Core.FSharpFunc<string, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            internal TextFragmentFactory()
            {
            }
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(string text)
            {
                // AValModule.constant yields a value that never reports a change, so different
                // text needs a new call rather than an update.
                return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new SpanTextElement(text).Invoke));
            }
            internal static readonly TextFragmentFactory Instance = new TextFragmentFactory();
        }

        /// <summary>
        /// Adapts an F# string -&gt; unit function to a .NET Action&lt;string&gt; so it can be
        /// handed to EventCallback.Factory.Create. The Unit result is discarded.
        /// </summary>
        internal sealed class StringCallback
        {
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Callback;
            public StringCallback(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> callback)
            {
                this.Callback = callback;
            }
            internal void Invoke(string argument)
            {
                Callback.Invoke(argument);
            }
        }

        /// <summary>
        /// Emits the Value and ValueChanged pair that Blazor two-way binding expects on a
        /// MudTextField&lt;string&gt;.
        /// </summary>
        internal sealed class BoundValueAttribute
        {
            public string value;
            public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> OnChanged;
            public BoundValueAttribute(string value, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> onChanged)
            {
                this.value = value;
                this.OnChanged = onChanged;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)value);
                // The concatenation produces "ValueChanged". The callback is created with comp as
                // its receiver, so Blazor dispatches the change event through that component.
                builder.AddAttribute<string>(index + 1, string.Concat("Value", "Changed"), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(comp, new global::System.Action<string>(new StringCallback(OnChanged).Invoke)));
                // Two sequence numbers are used: index for Value and index + 1 for ValueChanged.
                return index + 2;
            }
        }

        /// <summary>
        /// Adds no attributes of its own. It forwards to the wrapped fragment and returns that
        /// fragment's next index unchanged.
        /// </summary>
        internal sealed class InnerFragment
        {
            public global::Fun.Blazor.AttrRenderFragment render2;
            public InnerFragment(global::Fun.Blazor.AttrRenderFragment render2)
            {
                this.render2 = render2;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Writes the field's Error flag using one sequence number. The flag is computed before
        /// construction and does not change afterwards.
        /// </summary>
        internal sealed class ErrorFlagAttribute
        {
            public bool HasError;
            public ErrorFlagAttribute(bool hasError)
            {
                this.HasError = hasError;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Error", HasError);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the wrapped fragment first and then writes ErrorText at the index it returned. This
        /// keeps the text after the wrapped attributes with no gap or overlap in numbering.
        /// </summary>
        internal sealed class ErrorTextAttribute
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public string Text;
            public ErrorTextAttribute(global::Fun.Blazor.AttrRenderFragment render, string text)
            {
                this.render = render;
                this.Text = text;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The wrapped fragment must run first, because only its return value shows which
                // number is free.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ErrorText", (object)Text);
                return next + 1;
            }
        }

        /// <summary>
        /// Runs render and then render2. The second continues numbering exactly where the first
        /// stopped.
        /// </summary>
        internal sealed class ChainedFragments
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public global::Fun.Blazor.AttrRenderFragment render2;
            public ChainedFragments(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The inner call is evaluated first as an argument, which fixes the order: all of
                // render's attributes come before render2's.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Appends ReadOnly after every attribute written by the wrapped fragment.
        /// </summary>
        internal sealed class ReadOnlyAttribute
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public bool IsReadOnly;
            public ReadOnlyAttribute(global::Fun.Blazor.AttrRenderFragment render, bool isReadOnly)
            {
                this.render = render;
                this.IsReadOnly = isReadOnly;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ReadOnly", IsReadOnly);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends Variant = Outlined after the wrapped fragment's attributes. The variant is fixed
        /// and not configurable per instance.
        /// </summary>
        internal sealed class VariantAttribute
        {
            public global::Fun.Blazor.AttrRenderFragment render;
            public VariantAttribute(global::Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Variant", (object)(global::MudBlazor.Variant.Outlined));
                return next + 1;
            }
        }

        /// <summary>
        /// Holds the state for one text field: whether it may be edited, its validation messages,
        /// and the binding tuple of current value and change handler.
        /// </summary>
        internal sealed class TextFieldBody
        {
            public bool canEdit;
            public global::Microsoft.FSharp.Collections.FSharpList<string> errors;
            public global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding;
            public TextFieldBody(bool canEdit, global::Microsoft.FSharp.Collections.FSharpList<string> errors, global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding)
            {
                this.canEdit = canEdit;
                this.errors = errors;
                this.binding = binding;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The component frame takes index itself, so its attributes start at index + 1.
                builder.OpenComponent<global::MudBlazor.MudTextField<string>>(index);
                int attrIndex = index + 1;
                string value = binding.Item1;
                global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> onChanged = binding.Item2;
                global::Fun.Blazor.AttrRenderFragment valueAttrs = new global::Fun.Blazor.AttrRenderFragment(new BoundValueAttribute(value, onChanged).Invoke);
                // The forwarding wrapper adds nothing, so inner writes the same Value and
                // ValueChanged attributes as valueAttrs.
                global::Fun.Blazor.AttrRenderFragment inner = new global::Fun.Blazor.AttrRenderFragment(new InnerFragment(valueAttrs).Invoke);
                global::System.Collections.Generic.IEnumerable<string> errorList = errors;
                // hasError is true when the list has at least one message. An empty list leaves
                // Error false.
                bool hasError = !global::Microsoft.FSharp.Collections.SeqModule.IsEmpty<string>(errorList);
                global::Fun.Blazor.AttrRenderFragment errorFlag = new global::Fun.Blazor.AttrRenderFragment(new ErrorFlagAttribute(hasError).Invoke);
                // The messages are joined with ", ", so ["Required"; "Too long"] becomes
                // "Required, Too long". An empty list gives an empty string, and ErrorText is
                // still written.
                string errorText = global::Microsoft.FSharp.Core.StringModule.Concat(", ", errorList);
                // Wrapping and then reading Item straight back leaves errorAttrs as the same
                // fragment: Error followed by ErrorText.
                global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new global::Fun.Blazor.AttrRenderFragment(new ErrorTextAttribute(errorFlag, errorText).Invoke));
                global::Fun.Blazor.AttrRenderFragment errorAttrs = wrapper.Item;
                // Each wrapper calls its inner fragment before adding its own attribute, so the
                // outermost adds last. The final order is Value, ValueChanged, Error, ErrorText,
                // ReadOnly, Variant, then Margin.
                global::Fun.Blazor.AttrRenderFragment withErrors = new global::Fun.Blazor.AttrRenderFragment(new ChainedFragments(inner, errorAttrs).Invoke);
                // ReadOnly is the inverse of canEdit: a field that cannot be edited is rendered
                // read-only.
                global::Fun.Blazor.AttrRenderFragment withReadOnly = new global::Fun.Blazor.AttrRenderFragment(new ReadOnlyAttribute(withErrors, !canEdit).Invoke);
                global::Fun.Blazor.AttrRenderFragment withVariant = new global::Fun.Blazor.AttrRenderFragment(new VariantAttribute(withReadOnly).Invoke);
                // Traced with index 10: the component takes 10, Value 11, ValueChanged 12, Error
                // 13, ErrorText 14, ReadOnly 15 and Variant 16. The chain returns 17, which Margin
                // uses, and the method returns 18.
                int marginIndex = withVariant.Invoke(comp, builder, attrIndex);
                // Dense margin is added directly rather than through a wrapper, and it is always
                // the last attribute before the component closes.
                builder.AddAttribute(marginIndex, "Margin", (object)(global::MudBlazor.Margin.Dense));
                builder.CloseComponent();
                return marginIndex + 1;
            }
        }

        /// <summary>
        /// An F# function from ((value, onChanged), errors) to a constant adaptive fragment for one
        /// text field. canEdit is fixed when the factory is built, so every field produced by one
        /// instance shares that edit permission.
        /// </summary>
        internal sealed class TextFieldFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Collections.FSharpList<string>>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            public bool canEdit;
            internal TextFieldFactory(bool canEdit)
            {
                this.canEdit = canEdit;
            }
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Collections.FSharpList<string>> input)
            {
                // The tuple is unpacked into errors (Item2) and the binding (Item1). The binding's
                // value and handler are split apart later, inside TextFieldBody.
                global::Microsoft.FSharp.Collections.FSharpList<string> errors = input.Item2;
                global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>> binding = input.Item1;
                // Each call captures its own TextFieldBody. Because the result is constant, new
                // input requires a new call.
                return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new TextFieldBody(canEdit, errors, binding).Invoke));
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate by supplying the
        /// component captured when the parent item rendered.
        /// </summary>
        internal sealed class NodeRenderer
        {
            public global::Fun.Blazor.NodeRenderFragment child;
            public global::Microsoft.AspNetCore.Components.IComponent comp;
            public NodeRenderer(global::Fun.Blazor.NodeRenderFragment child, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.child = child;
                this.comp = comp;
            }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // Child content is built in its own frame sequence, so numbering restarts at 0 and
                // the returned index is not needed.
                child.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudItem, writes the supplied attributes from index + 1, and then writes
        /// ChildContent at the index those attributes returned.
        /// </summary>
        internal sealed class ItemWithChild
        {
            public global::Fun.Blazor.AttrRenderFragment attrs;
            public global::Fun.Blazor.NodeRenderFragment child;
            public ItemWithChild(global::Fun.Blazor.AttrRenderFragment attrs, global::Fun.Blazor.NodeRenderFragment child)
            {
                this.attrs = attrs;
                this.child = child;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                // ChildContent is a delegate that runs later when MudItem renders its body; it
                // does not run here.
                builder.AddAttribute(next, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new NodeRenderer(child, comp).Invoke));
                builder.CloseComponent();
                // With index 0 and a two-attribute layout, MudItem takes 0, the layout takes 1 and
                // 2, ChildContent takes 3, and 4 is returned.
                return next + 1;
            }
        }

        /// <summary>
        /// Sets xs = 12 and md = 6: full width on small screens and half of the 12 columns from the
        /// md breakpoint up. It uses two sequence numbers, so index 1 returns 3.
        /// </summary>
        internal static class HalfWidthLayout
        {
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)(12));
                int next = index + 1;
                builder.AddAttribute(next, "md", (object)(6));
                return next + 1;
            }
        }

        /// <summary>
        /// Renders the captured up-location selector as child content, restarting sequence numbers
        /// at 0 in its own builder.
        /// </summary>
        internal sealed class UpLocationRenderer2
        {
            public global::Fun.Blazor.NodeRenderFragment upLocationSelector;
            public global::Microsoft.AspNetCore.Components.IComponent comp;
            public UpLocationRenderer2(global::Fun.Blazor.NodeRenderFragment upLocationSelector, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.upLocationSelector = upLocationSelector;
                this.comp = comp;
            }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                upLocationSelector.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Uses the same MudItem pattern as ItemWithChild, with the up-location selector as child
        /// content. The returned index is one past ChildContent.
        /// </summary>
        internal sealed class UpLocationItem
        {
            public global::Fun.Blazor.NodeRenderFragment upLocationSelector;
            public global::Fun.Blazor.AttrRenderFragment attrs;
            public UpLocationItem(global::Fun.Blazor.NodeRenderFragment upLocationSelector, global::Fun.Blazor.AttrRenderFragment attrs)
            {
                this.upLocationSelector = upLocationSelector;
                this.attrs = attrs;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new UpLocationRenderer2(upLocationSelector, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Writes the same xs = 12 and md = 6 pair as HalfWidthLayout and uses two sequence
        /// numbers.
        /// </summary>
        internal static class HalfWidthLayoutB
        {
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)(12));
                int next = index + 1;
                builder.AddAttribute(next, "md", (object)(6));
                return next + 1;
            }
        }

        /// <summary>
        /// Renders the captured location-type selector as child content, starting at sequence
        /// number 0.
        /// </summary>
        internal sealed class LocationTypeRenderer
        {
            public global::Fun.Blazor.NodeRenderFragment locationTypeSelector;
            public global::Microsoft.AspNetCore.Components.IComponent comp;
            public LocationTypeRenderer(global::Fun.Blazor.NodeRenderFragment locationTypeSelector, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.locationTypeSelector = locationTypeSelector;
                this.comp = comp;
            }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                locationTypeSelector.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudItem with the supplied attributes and places the location-type selector in
        /// ChildContent after them.
        /// </summary>
        internal sealed class LocationTypeItem
        {
            public global::Fun.Blazor.NodeRenderFragment locationTypeSelector;
            public global::Fun.Blazor.AttrRenderFragment attrs;
            public LocationTypeItem(global::Fun.Blazor.NodeRenderFragment locationTypeSelector, global::Fun.Blazor.AttrRenderFragment attrs)
            {
                this.locationTypeSelector = locationTypeSelector;
                this.attrs = attrs;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new LocationTypeRenderer(locationTypeSelector, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Another two-number xs = 12 and md = 6 layout, the same as HalfWidthLayout.
        /// </summary>
        internal static class HalfWidthLayoutC
        {
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)(12));
                int next = index + 1;
                builder.AddAttribute(next, "md", (object)(6));
                return next + 1;
            }
        }

        /// <summary>
        /// Renders the captured cost-center selector as child content, starting at sequence number
        /// 0.
        /// </summary>
        internal sealed class CostCenterRenderer
        {
            public global::Fun.Blazor.NodeRenderFragment costCenterSelector;
            public global::Microsoft.AspNetCore.Components.IComponent comp;
            public CostCenterRenderer(global::Fun.Blazor.NodeRenderFragment costCenterSelector, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.costCenterSelector = costCenterSelector;
                this.comp = comp;
            }
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                costCenterSelector.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudItem with the supplied attributes and places the cost-center selector in
        /// ChildContent after them.
        /// </summary>
        internal sealed class CostCenterItem
        {
            public global::Fun.Blazor.NodeRenderFragment costCenterSelector;
            public global::Fun.Blazor.AttrRenderFragment attrs;
            public CostCenterItem(global::Fun.Blazor.NodeRenderFragment costCenterSelector, global::Fun.Blazor.AttrRenderFragment attrs)
            {
                this.costCenterSelector = costCenterSelector;
                this.attrs = attrs;
            }
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudItem>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new CostCenterRenderer(costCenterSelector, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Another two-number xs = 12 and md = 6 layout, the same as HalfWidthLayout.
        /// </summary>
        internal static class HalfWidthLayoutD
        {
            internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", (object)(12));
                int next = index + 1;
                builder.AddAttribute(next, "md", (object)(6));
                return next + 1;
            }
        }

        internal sealed partial class ListFragmentAdapter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<int>, global::Fun.Blazor.NodeRenderFragment>
        {
            /// <summary>
            /// Holds the function that turns a sequence of ints into a node fragment. An
            /// FSharpList&lt;int&gt; implements IEnumerable&lt;int&gt;, so a list can be passed to
            /// it without conversion.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerable<int>, global::Fun.Blazor.NodeRenderFragment> Builder;
            internal ListFragmentAdapter(global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerable<int>, global::Fun.Blazor.NodeRenderFragment> builder)
            {
                this.Builder = builder;
            }
        }
    }
}
