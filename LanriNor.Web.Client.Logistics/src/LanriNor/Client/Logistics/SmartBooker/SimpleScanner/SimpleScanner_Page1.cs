/*
 * Builds the toolbar of the simple scanner page in Blazor. It has a Clear button and a Check
 * Articles button, and their enabled state follows shared adaptive store values.
 * LoadingArticlesFactory starts a chain of binds: the article list gives hasArticles, Steps gives
 * whether all steps are done, and Steps again gives whether nothing has been entered.
 * ToolbarFragmentFactory uses these to build both buttons. Each fragment class writes render-tree
 * frames starting at a given sequence index and returns the next free index, so fragments can be
 * chained. DIComponentWriter mounts a DIComponent whose RenderFn is the shared RenderTaskFunc
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Client.Logistics;

namespace LanriNor.Client.Logistics.SmartBooker.SimpleScanner;

public static partial class SimpleScanner_Page1
{
    /// <summary>
    /// Read-only accessor; each read returns the current value of the referenced PageFragment
    /// member.
    /// </summary>
    public static NodeRenderFragment ViewFragment
    {
        get
        {
            return d.l.Client.Logistics.SmartBooker.SimpleScanner.SimpleScanner_Page1.PageFragment;
        }
    }

    /// <summary>
    /// Read-only accessor; each read returns the referenced PageShareComponent builder.
    /// </summary>
    internal static ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> ComponentBuilder
    {
        get
        {
            return d.l.Client.Logistics.SmartBooker.SimpleScanner.SimpleScanner_Page1.PageShareComponent;
        }
    }

    /// <summary>
    /// Sets the Blazor key on the element or component just opened. It consumes no sequence number,
    /// so the index is returned unchanged.
    /// </summary>
    internal sealed class SetKeyFragment
    {
        public string Key;

        public SetKeyFragment(string key)
        {
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    internal sealed class StyleFragment
    {
        public string value;

        public StyleFragment(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Appends a centered, wrapping flex layout with the given gap. For value "8px" it yields
        /// "display: flex; align-items: center; justify-content: center; flex-wrap: wrap; gap: 8px;
        /// ".
        /// </summary>
        internal StringBuilder Invoke(StringBuilder sb)
        {
            return sb.Append("display").Append(": ").Append("flex").Append("; ")
                .Append("align-items").Append(": ").Append("center").Append("; ")
                .Append("justify-content").Append(": ").Append("center").Append("; ")
                .Append("flex-wrap").Append(": ").Append("wrap").Append("; ")
                .Append("gap").Append(": ").Append(value).Append("; ");
        }
    }

    internal static class DefaultButtonAttributes
    {
        /// <summary>
        /// Writes the filled, large, primary MudButton look on three consecutive sequence numbers.
        /// For index 5 it uses 5, 6 and 7 and returns 8.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Variant", MudBlazor.Variant.Filled);
            builder.AddAttribute(index + 1, "Size", MudBlazor.Size.Large);
            builder.AddAttribute(index + 2, "Color", MudBlazor.Color.Primary);
            return index + 3;
        }
    }

    internal sealed class ClickHandler
    {
        public IComponentHook hook;

        public ClickHandler(IComponentHook hook)
        {
            this.hook = hook;
        }

        /// <summary>
        /// The mouse arguments are ignored; the click only passes the captured hook to
        /// Hooks.ResetScanner.
        /// </summary>
        internal void Invoke(MouseEventArgs args)
        {
            Hooks.ResetScanner(hook);
        }
    }

    internal sealed class DisabledClickButtonFragment
    {
        public IComponentHook hook;
        public bool hasNoChanges;

        public DisabledClickButtonFragment(IComponentHook hook, bool hasNoChanges)
        {
            this.hook = hook;
            this.hasNoChanges = hasNoChanges;
        }

        /// <summary>
        /// Uses two sequence numbers: Disabled at index and OnClick at index + 1. A new
        /// ClickHandler is built on each render, and the callback is bound to comp so the
        /// component's event handling runs for it.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // hasNoChanges comes from IsEmptyStepsPredicate, so Clear is disabled while all three
            // step fields are null or empty.
            builder.AddAttribute(index, "Disabled", hasNoChanges);
            var onClick = EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClickHandler(hook).Invoke));
            builder.AddAttribute<MouseEventArgs>(index + 1, "OnClick", onClick);
            return index + 2;
        }
    }

    internal sealed class TextContentFragment
    {
        public string Text;

        public TextContentFragment(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class NodeContentFragment
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public NodeContentFragment(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        /// <summary>
        /// Child content gets its own sequence space, so the inner node always starts at 0, not at
        /// the parent's index.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudButtonWithChild
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public MudButtonWithChild(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }

        /// <summary>
        /// The MudButton takes index, its attributes start at index + 1, and ChildContent goes at
        /// whatever index the attributes return. With DisabledClickButtonFragment and index 0:
        /// button at 0, Disabled at 1, OnClick at 2, ChildContent at 3, and the method returns 4.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeContentFragment(node, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class DisabledAttributeFragment
    {
        public bool IsDisabled;

        public DisabledAttributeFragment(bool isDisabled)
        {
            IsDisabled = isDisabled;
        }

        /// <summary>
        /// Takes one sequence number for the Disabled parameter.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Disabled", IsDisabled);
            return index + 1;
        }
    }

    internal sealed partial class SetTrueAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isCheckingArticles;

        /// <summary>
        /// Runs inside a transaction. It sets the captured flag to true and returns null, the
        /// runtime form of F# unit.
        /// </summary>
        public override Unit Invoke(Unit unitVar)
        {
            isCheckingArticles.Value = true;
            return null;
        }
    }

    internal sealed class StartCheckingHandler
    {
        public IComponentHook hook;

        public StartCheckingHandler(IComponentHook hook)
        {
            this.hook = hook;
        }

        /// <summary>
        /// Gets the share store from the hook and obtains the "simple-scanner-IsCheckingArticles"
        /// value, starting at false. It then sets that value to true inside
        /// TransactionModule.transact, so dependent adaptive values see the change as one
        /// transaction.
        /// </summary>
        internal void Invoke(MouseEventArgs args)
        {
            var store = (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook);
            ChangeableValue<bool> isChecking = store.CreateCVal<bool>("simple-scanner-" + "IsCheckingArticles", false);
            TransactionModule.transact<Unit>(new SetTrueAction(isChecking));
        }
    }

    internal sealed class ClickableRenderFragment
    {
        public IComponentHook hook;
        public AttrRenderFragment render;

        public ClickableRenderFragment(IComponentHook hook, AttrRenderFragment render)
        {
            this.hook = hook;
            this.render = render;
        }

        /// <summary>
        /// The wrapped attributes come first. OnClick goes at the index they return, and the result
        /// is one past that. With the disabled fragment and index 1: Disabled at 1, OnClick at 2,
        /// returns 3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            var onClick = EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new StartCheckingHandler(hook).Invoke));
            builder.AddAttribute<MouseEventArgs>(next, "OnClick", onClick);
            return next + 1;
        }
    }

    internal sealed class LabelTextFragment
    {
        public string LabelText;

        public LabelTextFragment(string labelText)
        {
            LabelText = labelText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, LabelText);
            return index + 1;
        }
    }

    internal sealed class ChildNodeFragment
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public ChildNodeFragment(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudButtonWithLabel
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public MudButtonWithLabel(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }

        /// <summary>
        /// Same layout as MudButtonWithChild. For the Check button at index 0: button at 0,
        /// Disabled at 1, OnClick at 2, ChildContent at 3, and it returns 4.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildNodeFragment(node, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class NodeListHolder
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }

        /// <summary>
        /// Passes the list, component, builder and starting index to LoadingFragments.Sequence and
        /// returns its result as the next free index.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    /// <summary>
    /// Last link of the bind chain. It captures the three flags resolved by the outer binds and
    /// receives hasNoChanges as its argument.
    /// </summary>
    internal sealed class ToolbarFragmentFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public I18n i18n;
        public bool isLoadingArticles;
        public bool hasArticles;
        public bool shouldFocusOnArticles;

        internal ToolbarFragmentFactory(IComponentHook hook, I18n i18n, bool isLoadingArticles, bool hasArticles, bool shouldFocusOnArticles)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.isLoadingArticles = isLoadingArticles;
            this.hasArticles = hasArticles;
            this.shouldFocusOnArticles = shouldFocusOnArticles;
        }

        /// <summary>
        /// Builds the Clear button and then the Check Articles button, with labels from the
        /// "Common.BtnClear" and "Widgets.SimpleScanner.CheckArticles" keys.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasNoChanges)
        {
            var clearAttrs = new AttrRenderFragment(new DisabledClickButtonFragment(hook, hasNoChanges).Invoke);
            string clearText = i18n.tran("Common.BtnClear", Array.Empty<object>());
            var clearContent = new NodeRenderFragment(new TextContentFragment(clearText).Invoke);
            var clearButton = new NodeRenderFragment(new MudButtonWithChild(clearAttrs, clearContent).Invoke);

            // Check Articles is enabled only when articles are not loading, at least one article
            // exists, and the steps predicate passed as shouldFocusOnArticles is true. For
            // example, loading false, hasArticles true and shouldFocusOnArticles false gives
            // disabled.
            bool checkDisabled = isLoadingArticles || !hasArticles || !shouldFocusOnArticles;
            var disabledAttrs = new AttrRenderFragment(new DisabledAttributeFragment(checkDisabled).Invoke);
            var checkAttrs = new AttrRenderFragment(new ClickableRenderFragment(hook, disabledAttrs).Invoke);
            string checkText = i18n.tran("Widgets.SimpleScanner.CheckArticles", Array.Empty<object>());
            var checkContent = new NodeRenderFragment(new LabelTextFragment(checkText).Invoke);
            var checkButton = new NodeRenderFragment(new MudButtonWithLabel(checkAttrs, checkContent).Invoke);

            // The F# list puts Clear first and Check Articles second, and that is the order they
            // are passed to Sequence.
            IEnumerable<NodeRenderFragment> nodes = FSharpList<NodeRenderFragment>.Cons(
                clearButton,
                FSharpList<NodeRenderFragment>.Cons(checkButton, FSharpList<NodeRenderFragment>.Empty));
            // The result is a constant. It changes only when an outer bind calls this factory
            // again with new inputs.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new NodeListHolder(nodes).Invoke));
        }
    }

    internal sealed class IsEmptyStepsPredicate : FSharpFunc<Steps, bool>
    {
        internal IsEmptyStepsPredicate()
        {
        }

        /// <summary>
        /// True only when the Value1 strings of fromCostCenter, toCostCenter and reason are all
        /// null or empty. One non-empty field makes it false.
        /// </summary>
        public override bool Invoke(Steps x)
        {
            return string.IsNullOrEmpty(x.fromCostCenter.Value1)
                && string.IsNullOrEmpty(x.toCostCenter.Value1)
                && string.IsNullOrEmpty(x.reason.Value1);
        }

        /// <summary>
        /// Holds no state, so one shared instance serves every map call.
        /// </summary>
        internal static readonly IsEmptyStepsPredicate Instance = new IsEmptyStepsPredicate();
    }

    internal sealed class StepsBindingFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public I18n i18n;
        public bool isLoadingArticles;
        public bool hasArticles;

        internal StepsBindingFactory(IComponentHook hook, I18n i18n, bool isLoadingArticles, bool hasArticles)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.isLoadingArticles = isLoadingArticles;
            this.hasArticles = hasArticles;
        }

        /// <summary>
        /// Obtains the "smart-booker-Steps" value with Steps.DefaultValue as its initial value and
        /// maps it through IsEmptyStepsPredicate. Binding to ToolbarFragmentFactory means the
        /// toolbar is rebuilt whenever that emptiness result changes.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool shouldFocusOnArticles)
        {
            var next = new ToolbarFragmentFactory(hook, i18n, isLoadingArticles, hasArticles, shouldFocusOnArticles);
            var store = (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook);
            ChangeableValue<Steps> steps = store.CreateCVal<Steps>("smart-booker-" + "Steps", Steps.DefaultValue);
            return AValModule.bind<bool, NodeRenderFragment>(next, AValModule.map<Steps, bool>(IsEmptyStepsPredicate.Instance, steps));
        }
    }

    internal sealed class AllStepsDonePredicate : FSharpFunc<Steps, bool>
    {
        internal AllStepsDonePredicate()
        {
        }

        /// <summary>
        /// True only when fromCostCenter, toCostCenter and reason all carry union case tag 4. Any
        /// other tag on any field gives false.
        /// </summary>
        public override bool Invoke(Steps x)
        {
            return x.fromCostCenter.Tag == 4 && x.toCostCenter.Tag == 4 && x.reason.Tag == 4;
        }

        internal static readonly AllStepsDonePredicate Instance = new AllStepsDonePredicate();
    }

    internal sealed class ArticlesBindingFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public I18n i18n;
        public bool isLoadingArticles;

        internal ArticlesBindingFactory(IComponentHook hook, I18n i18n, bool isLoadingArticles)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.isLoadingArticles = isLoadingArticles;
        }

        /// <summary>
        /// Maps the same "smart-booker-Steps" key through AllStepsDonePredicate. The result becomes
        /// StepsBindingFactory's shouldFocusOnArticles argument.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasArticles)
        {
            var next = new StepsBindingFactory(hook, i18n, isLoadingArticles, hasArticles);
            var store = (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook);
            ChangeableValue<Steps> steps = store.CreateCVal<Steps>("smart-booker-" + "Steps", Steps.DefaultValue);
            return AValModule.bind<bool, NodeRenderFragment>(next, AValModule.map<Steps, bool>(AllStepsDonePredicate.Instance, steps));
        }
    }

    internal sealed class HasItemsPredicate : FSharpFunc<FSharpList<Article>, bool>
    {
        internal HasItemsPredicate()
        {
        }

        /// <summary>
        /// True for one or more articles. An empty list gives false, which disables Check Articles.
        /// </summary>
        public override bool Invoke(FSharpList<Article> x)
        {
            return x.Length > 0;
        }

        internal static readonly HasItemsPredicate Instance = new HasItemsPredicate();
    }

    internal sealed class LoadingArticlesFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public I18n i18n;

        internal LoadingArticlesFactory(IComponentHook hook, I18n i18n)
        {
            this.hook = hook;
            this.i18n = i18n;
        }

        /// <summary>
        /// Entry of the chain. It maps the "smart-booker-Articles" list, starting empty, to
        /// hasArticles and binds it to ArticlesBindingFactory. The final fragment therefore depends
        /// on the loading flag, the article count and two readings of Steps.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoadingArticles)
        {
            var next = new ArticlesBindingFactory(hook, i18n, isLoadingArticles);
            var store = (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook);
            ChangeableValue<FSharpList<Article>> articles = store.CreateCVal<FSharpList<Article>>("smart-booker-" + "Articles", FSharpList<Article>.Empty);
            return AValModule.bind<bool, NodeRenderFragment>(next, AValModule.map<FSharpList<Article>, bool>(HasItemsPredicate.Instance, articles));
        }
    }

    internal sealed class NodeRenderAction
    {
        public IComponent comp;
        public NodeRenderFragment node;

        public NodeRenderAction(IComponent comp, NodeRenderFragment node)
        {
            this.comp = comp;
            this.node = node;
        }

        /// <summary>
        /// Renders the captured node into a child builder, starting again at sequence 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Holds a hook and an I18n instance together.
    /// </summary>
    internal sealed class ComponentContext
    {
        public IComponentHook hook;
        public I18n I18n;

        public ComponentContext(IComponentHook hook, I18n i18n)
        {
            this.hook = hook;
            I18n = i18n;
        }
    }

    internal sealed class NodeListContainer
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeListContainer(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    internal sealed partial class RenderTaskFunc : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
    {
        /// <summary>
        /// Holds no fields, so the single shared Instance is the value DIComponentWriter passes as
        /// RenderFn.
        /// </summary>
        internal RenderTaskFunc()
        {
        }

        internal static readonly RenderTaskFunc Instance = new RenderTaskFunc();
    }

    internal static class DIComponentWriter
    {
        /// <summary>
        /// Uses three sequence numbers. The DIComponent takes index; the key uses none, so RenderFn
        /// takes index + 1 and IsStatic takes index + 2. For index 0 it returns 3.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
            // A new GUID is used on every render. Because Blazor matches components by key, a
            // changed key makes it replace the DIComponent instance instead of reusing it.
            string key = "DIComponent-" + Guid.NewGuid().ToString();
            var keyFragment = new AttrRenderFragment(new SetKeyFragment(key).Invoke);
            int next = keyFragment.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)RenderTaskFunc.Instance);
            // IsStatic is passed as a boxed false because AddAttribute receives it here as an
            // object.
            builder.AddAttribute(next + 1, "IsStatic", (object)false);
            builder.CloseComponent();
            return next + 2;
        }
    }
}
