/*
 * Builds pieces of a Blazor render tree for a transaction history view: a cancel button whose
 * click cancels a CancellationTokenSource, an icon, a translated tip, an alert wrapper, and grid
 * columns over TransactionItem. Each renderer keeps its inputs in fields and exposes an Invoke
 * that writes frames into a RenderTreeBuilder from a given sequence number and returns the next
 * free one. Fragments chain by feeding one result into the next. Attribute fragments add
 * attributes to a component that an enclosing renderer has already opened, while node fragments
 * open and close their own component or element. The optional token source sits in an adaptive
 * ChangeableValue, which CancelTokenTransaction changes inside a transaction and
 * CancelTokenPairFactory hands out paired with that setter.
 */
using System;
using System.Threading;
using LanriNor.Client.Logistics.Histories;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using static LanriNor.Client.Share.Table;
using System.Linq.Expressions;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using static Fun.Blazor.DslElements_generated;

namespace LanriNor.Client.Logistics.Histories;

public static partial class Histories
{
    internal sealed class CancelLabelRenderer
    {
        public I18n i18n;

        public CancelLabelRenderer(I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Writes the translated cancel caption as one text frame at sequence i, so exactly one
        /// number is used and i + 1 is returned.
        /// </summary>
        internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
        {
            b.AddContent(i, i18n.tran("Common.BtnCancel", Array.Empty<object>()));
            return i + 1;
        }
    }

    internal sealed class CancelTokenHandler
    {
        public CancellationTokenSource tokenSource;

        public CancelTokenHandler(CancellationTokenSource tokenSource)
        {
            this.tokenSource = tokenSource;
        }

        /// <summary>
        /// Cancelling signals every operation observing tokens from this source.
        /// </summary>
        internal void Invoke(MouseEventArgs args)
        {
            tokenSource.Cancel();
        }
    }

    internal sealed class CancelButtonClickAttrs
    {
        public AttrRenderFragment btnAttrs;
        public CancellationTokenSource tokenSource;

        public CancelButtonClickAttrs(AttrRenderFragment btnAttrs, CancellationTokenSource tokenSource)
        {
            this.btnAttrs = btnAttrs;
            this.tokenSource = tokenSource;
        }

        /// <summary>
        /// The caller's button attributes are written first so OnClick takes the first number after
        /// them. For example, if btnAttrs starts at 6 and adds one attribute, it returns 7, OnClick
        /// is added at 7, and 8 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = btnAttrs.Invoke(comp, builder, index);
            // The component is the callback receiver, so Blazor routes the click through that
            // component's event handling, which lets it re-render afterwards.
            var onClick = EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CancelTokenHandler(tokenSource).Invoke));
            builder.AddAttribute(next, "OnClick", onClick);
            return next + 1;
        }
    }

    internal sealed class ButtonContentFragment
    {
        public NodeRenderFragment ContentFragment;
        public IComponent comp;

        public ButtonContentFragment(NodeRenderFragment contentFragment, IComponent comp)
        {
            this.ContentFragment = contentFragment;
            this.comp = comp;
        }

        /// <summary>
        /// This runs when the button renders its own child content, a separate frame sequence, so
        /// numbering restarts at 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            ContentFragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudButtonRenderer
    {
        public NodeRenderFragment ContentFragment;
        public AttrRenderFragment attrs;

        public MudButtonRenderer(NodeRenderFragment contentFragment, AttrRenderFragment attrs)
        {
            this.ContentFragment = contentFragment;
            this.attrs = attrs;
        }

        /// <summary>
        /// The component frame uses index and its attributes start at index + 1. ChildContent takes
        /// the number attrs returns, so with index 5 and two attributes, attrs covers 6 and 7,
        /// ChildContent is added at 8, and 9 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            // All attributes must be added after OpenComponent and before CloseComponent. Adding
            // ChildContent last keeps it after whatever attrs contributed.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ButtonContentFragment(ContentFragment, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal static class MudIconRenderer
    {
        /// <summary>
        /// Uses three sequence numbers: the component at index, then Color and Icon. The returned
        /// value is index + 2, the number of the last attribute written.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIcon>(index);
            int next = index + 1;
            builder.AddAttribute(next, "Color", (object)Color.Inherit);
            next++;
            // The icon is passed as inline SVG path markup, not as a named icon.
            builder.AddAttribute(next, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-6h2v6zm0-8h-2V7h2v2z\"/>");
            next++;
            builder.CloseComponent();
            return next;
        }
    }

    internal sealed class PerformanceTipRenderer
    {
        public I18n i18n;

        public PerformanceTipRenderer(I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Wraps the translated tip in a div. It uses index for the element and index + 1 for the
        /// text, and returns index + 2.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)div).Name);
            int next = index + 1;
            builder.AddContent(next, i18n.tran("Widgets.TransactionMonitor.PerformanceTip", Array.Empty<object>()));
            next++;
            builder.CloseElement();
            return next;
        }
    }

    /// <summary>
    /// Bundles what a cancel button needs: the component hook, translations, the current optional
    /// token source, a setter for replacing it, and the button's base attributes.
    /// </summary>
    internal sealed class CancelButtonState
    {
        public IComponentHook hook;
        public I18n i18n;
        /// <summary>
        /// None means no cancellable operation is currently held.
        /// </summary>
        public FSharpOption<CancellationTokenSource> tokenSource;
        public FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setCancelToken;
        public AttrRenderFragment btnAttrs;

        public CancelButtonState(IComponentHook hook, I18n i18n, FSharpOption<CancellationTokenSource> tokenSource, FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setCancelToken, AttrRenderFragment btnAttrs)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.tokenSource = tokenSource;
            this.setCancelToken = setCancelToken;
            this.btnAttrs = btnAttrs;
        }
    }

    internal sealed class AlertContentRenderer
    {
        public NodeRenderFragment content;
        public IComponent comp;

        public AlertContentRenderer(NodeRenderFragment content, IComponent comp)
        {
            this.content = content;
            this.comp = comp;
        }

        /// <summary>
        /// Rendered within the alert's own child content, so the inner fragment starts from
        /// sequence 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            content.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudAlertRenderer
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment content;

        public MudAlertRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
        {
            this.attrs = attrs;
            this.content = content;
        }

        /// <summary>
        /// Follows the same numbering as MudButtonRenderer. The alert opens at index, its
        /// attributes start at index + 1, and ChildContent goes at the number they return.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudAlert>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new AlertContentRenderer(content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class CancelTokenAdaptiveFactory : FSharpFunc<Tuple<FSharpOption<CancellationTokenSource>, FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// The hook and translations are captured so the produced adaptive fragment can render the
        /// cancel UI for whatever token pair it receives.
        /// </summary>
        public IComponentHook hook;
        public I18n i18n;

        internal CancelTokenAdaptiveFactory(IComponentHook hook, I18n i18n)
        {
            this.hook = hook;
            this.i18n = i18n;
        }
    }

    internal sealed partial class CancelTokenSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpOption<CancellationTokenSource>> cell;
        public FSharpOption<CancellationTokenSource> value;

        /// <summary>
        /// Assigns the captured option to the cell. The assignment happens inside the transaction
        /// opened by CancelTokenTransaction, so FSharp.Data.Adaptive marks dependents out of date
        /// when it ends.
        /// </summary>
        public override Unit Invoke(Unit unit)
        {
            cell.Value = value;
            // Unit is represented as null, so this is the normal unit result.
            return null;
        }
    }

    internal sealed partial class CancelTokenTransaction : FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>
    {
        public ChangeableValue<FSharpOption<CancellationTokenSource>> cell;

        /// <summary>
        /// Each call opens its own transaction, so every set of the token becomes one separate
        /// change that adaptive readers observe.
        /// </summary>
        public override Unit Invoke(FSharpOption<CancellationTokenSource> x)
        {
            return TransactionModule.transact<Unit>(new CancelTokenSetter(cell, x));
        }
    }

    internal sealed class CancelTokenPairFactory : FSharpFunc<FSharpOption<CancellationTokenSource>, Tuple<FSharpOption<CancellationTokenSource>, FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>>>
    {
        public FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setValue;

        internal CancelTokenPairFactory(FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setValue)
        {
            this.setValue = setValue;
        }

        /// <summary>
        /// Produces the (current value, setter) tuple shape that CancelTokenAdaptiveFactory takes
        /// as input. The same setter is reused for every value.
        /// </summary>
        public override Tuple<FSharpOption<CancellationTokenSource>, FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>> Invoke(FSharpOption<CancellationTokenSource> x)
        {
            return new Tuple<FSharpOption<CancellationTokenSource>, FSharpFunc<FSharpOption<CancellationTokenSource>, Unit>>(x, setValue);
        }
    }

    internal sealed class FilterableColumnAttrs
    {
        public bool? filterable;

        public FilterableColumnAttrs(bool? filterable)
        {
            this.filterable = filterable;
        }

        /// <summary>
        /// Binds the column to the field name "part-image" at index and sets Filterable at index +
        /// 1, returning index + 2.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Field", (object)"part-image");
            int next = index + 1;
            // A null here passes a null Filterable value, not false.
            builder.AddAttribute(next, "Filterable", (object)filterable);
            return next + 1;
        }
    }

    internal sealed class SortableColumnAttrs
    {
        public AttrRenderFragment render;
        public bool? sortable;

        public SortableColumnAttrs(AttrRenderFragment render, bool? sortable)
        {
            this.render = render;
            this.sortable = sortable;
        }

        /// <summary>
        /// Runs the wrapped attributes first and appends Sortable after them. Wrapping
        /// FilterableColumnAttrs yields Field, Filterable and Sortable in that order.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Sortable", (object)sortable);
            return next + 1;
        }
    }

    internal sealed class OptionalComponentRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public OptionalComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg passes the held component, or null when the option is None, so the inner
            // fragment must accept a null component.
            render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
        }
    }

    internal sealed partial class OptionalComponentHolder
    {
        public FSharpOption<IComponent> comp;

        public OptionalComponentHolder(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }
    }

    internal static class CellTemplateColumnRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Opens a grid column of TransactionItem and turns off both filtering and sorting
            // through the chained attribute fragments.
            builder.OpenComponent<DynamicColumn<TransactionItem>>(index);
            var filterableAttrs = new AttrRenderFragment(new FilterableColumnAttrs(false).Invoke);
            var columnAttrs = new AttrRenderFragment(new SortableColumnAttrs(filterableAttrs, false).Invoke);
            // With index 10, the column is at 10 and Field, Filterable and Sortable take 11 to 13.
            // CellTemplate then goes at 14, and 15 is returned.
            int next = columnAttrs.Invoke(comp, builder, index + 1);
            var holder = new OptionalComponentHolder(FSharpOption<IComponent>.Some(comp));
            // The component is wrapped in Some, so cell templates built from this holder always
            // receive it.
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<TransactionItem>>(holder.Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class PropertyExpressionAttr
    {
        public Expression<Func<TransactionItem, int?>> property;

        public PropertyExpressionAttr(Expression<Func<TransactionItem, int?>> property)
        {
            this.property = property;
        }

        /// <summary>
        /// Supplies the expression tree itself, not a compiled delegate, as the column's Property
        /// parameter.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)property);
            return index + 1;
        }
    }

    internal sealed class TitledPropertyColumnRenderer
    {
        public I18n i18n;

        public TitledPropertyColumnRenderer(I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Opens a nullable-int property column. It sets Property at index + 1 and the translated
        /// Title at index + 2, then returns index + 3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, int?>>(index);
            // The column reads Unr through PartOrDefault on each row.
            Expression<Func<TransactionItem, int?>> property = x => x.PartOrDefault.Unr;
            var attrs = new AttrRenderFragment(new PropertyExpressionAttr(property).Invoke);
            string title = i18n.tran("WT.Part.cmtUNr", Array.Empty<object>());
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Title", (object)title);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class PropertyExpressionCapture
    {
        /// <summary>
        /// Holds a string-valued row selector as an expression tree.
        /// </summary>
        public Expression<Func<TransactionItem, string>> PropertySelector;

        public PropertyExpressionCapture(Expression<Func<TransactionItem, string>> propertySelector)
        {
            this.PropertySelector = propertySelector;
        }
    }
}
