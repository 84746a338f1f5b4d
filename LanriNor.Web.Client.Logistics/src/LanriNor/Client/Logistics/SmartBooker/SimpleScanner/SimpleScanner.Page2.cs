/*
 * Builds the second page of a simple scanner view as Blazor render-tree fragments: a scrollable
 * div that holds the articles table, and a pair of MudBlazor buttons. Each fragment takes a
 * sequence number, writes its frames and returns the next free number, so fragments chain by
 * passing that result on. The buttons read and write shared store cells through the component
 * hook. The go-back button sets the "simple-scanner-IsCheckingArticles" cell to false. The start
 * button is disabled while articles load or while the "smart-booker-Articles" list is empty. When
 * clicked, it starts either the Hooks_IFH path or the transact path, depending on an adaptive
 * flag.
 */
namespace LanriNor.Client.Logistics.SmartBooker.SimpleScanner;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

public static partial class SimpleScanner_Page2
{
    public static NodeRenderFragment PageView => global::d.l.Client.Logistics.SmartBooker.SimpleScanner.SimpleScanner_Page2.PageFragment;

    internal static ComponentWithChildBuilder<DIComponent<IComponentHook>> DIComponentBuilder => global::d.l.Client.Logistics.SmartBooker.SimpleScanner.SimpleScanner_Page2.PageHookComponent;

    /// <summary>
    /// Puts a Blazor key on the element or component currently open in the builder.
    /// </summary>
    internal sealed class KeyedRenderer
    {
        public string Key;

        public KeyedRenderer(string key)
        {
            Key = key;
        }

        /// <summary>
        /// SetKey takes no sequence number, so the incoming index is returned unchanged for the
        /// next attribute to use.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    internal static class DivStyleFragment
    {
        /// <summary>
        /// Uses index for the div and index + 1 for its style, and the articles table starts at
        /// index + 2. For index 0, the table begins at 2, and whatever number the table returns is
        /// passed back, because CloseElement uses no sequence number.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            var styleIndex = index + 1;
            builder.AddAttribute(styleIndex, "style", (object)"flex: 1; height: 100%; width: 100%; position: relative; overflow-x: hidden; overflow-y: auto; ");
            var next = Articles.articlesTable.Invoke(comp, builder, styleIndex + 1);
            builder.CloseElement();
            return next;
        }
    }

    internal static class VariantSizeColorFragment
    {
        /// <summary>
        /// Takes three consecutive sequence numbers. For index 5, Variant, Size and Color use 5, 6
        /// and 7, and 8 is returned.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Variant", (object)Variant.Filled);
            builder.AddAttribute(index + 1, "Size", (object)Size.Large);
            builder.AddAttribute(index + 2, "Color", (object)Color.Primary);
            return index + 3;
        }
    }

    internal sealed partial class ResetFlagFunc : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> Flag;

        /// <summary>
        /// Writing Value is valid here only because the caller runs this inside a transaction. The
        /// null return is how compiled F# code represents the unit value.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            Flag.Value = false;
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

        internal void Invoke(MouseEventArgs args)
        {
            // Looks up the store cell under the combined key "simple-scanner-IsCheckingArticles",
            // with false as its initial value.
            var isCheckingArticles = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal("simple-scanner-" + "IsCheckingArticles", false);
            // Runs the write inside a transaction so that adaptive values depending on the flag
            // are marked out of date and re-evaluated.
            TransactionModule.transact<Unit>(new ResetFlagFunc(isCheckingArticles));
        }
    }

    internal sealed class ClickHandlerFragment
    {
        public IComponentHook hook;

        public ClickHandlerFragment(IComponentHook hook)
        {
            this.hook = hook;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Passing comp as the callback receiver lets Blazor re-render that component after the
            // click is handled.
            builder.AddAttribute<MouseEventArgs>(index, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new StartCheckingHandler(hook).Invoke)));
            return index + 1;
        }
    }

    internal sealed class TextFragment
    {
        public string Text;

        public TextFragment(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class ChildContentHolder
    {
        public NodeRenderFragment Content;
        public IComponent Component;

        public ChildContentHolder(NodeRenderFragment content, IComponent component)
        {
            Content = content;
            Component = component;
        }

        /// <summary>
        /// Child content is rendered into its own builder, so its sequence numbering restarts at 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            Content.Invoke(Component, tb, 0);
        }
    }

    internal sealed class MudButtonFragment
    {
        public AttrRenderFragment Attributes;
        public NodeRenderFragment Content;

        public MudButtonFragment(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            Attributes = attributes;
            Content = content;
        }

        /// <summary>
        /// Opens MudButton at index and lets the attribute fragment start at index + 1.
        /// ChildContent goes at the number the attributes return. For index 0 with a single OnClick
        /// attribute, OnClick uses 1, ChildContent uses 2 and 3 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            var next = Attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentHolder(Content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class DisabledAttrFragment
    {
        public bool IsDisabled;

        public DisabledAttrFragment(bool isDisabled)
        {
            IsDisabled = isDisabled;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Disabled", IsDisabled);
            return index + 1;
        }
    }

    internal sealed class ClickActionHandler
    {
        public IComponentHook hook;

        public ClickActionHandler(IComponentHook hook)
        {
            this.hook = hook;
        }

        internal Task Invoke(MouseEventArgs args)
        {
            // GetValue with AdaptiveToken.Top reads the flag's current value once, at click time,
            // without subscribing to later changes.
            if (Hooks_Steps.IfhEnabled(hook).GetValue(AdaptiveToken.Top))
            {
                // The task that either start call returns is handed back to the EventCallback, so
                // Blazor awaits it.
                return Hooks_IFH.StartIfh(hook);
            }
            return Hooks_Transact.StartTransact(hook);
        }
    }

    internal sealed class ClickableFragment
    {
        public IComponentHook hook;
        public AttrRenderFragment render;

        public ClickableFragment(IComponentHook hook, AttrRenderFragment render)
        {
            this.hook = hook;
            this.render = render;
        }

        /// <summary>
        /// The inner attributes are written first, and OnClick takes the number they return. For
        /// example, Disabled at 3 returns 4, so OnClick uses 4 and 5 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var next = render.Invoke(comp, builder, index);
            builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new ClickActionHandler(hook).Invoke)));
            return next + 1;
        }
    }

    internal sealed class LabelFragment
    {
        public string Text;

        public LabelFragment(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    internal sealed class ChildContentHolderAlt
    {
        public NodeRenderFragment Content;
        public IComponent Component;

        public ChildContentHolderAlt(NodeRenderFragment content, IComponent component)
        {
            Content = content;
            Component = component;
        }

        /// <summary>
        /// Renders the start button's label into a child builder starting at sequence 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            Content.Invoke(Component, tb, 0);
        }
    }

    internal sealed class MudButtonAltFragment
    {
        public AttrRenderFragment Attributes;
        public NodeRenderFragment Content;

        public MudButtonAltFragment(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            Attributes = attributes;
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            var next = Attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentHolderAlt(Content, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class FragmentList
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public FragmentList(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }

        /// <summary>
        /// Renders the nodes one after another through LoadingFragments.Sequence, threading the
        /// sequence number from each node into the next.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    internal sealed class ArticlesStateMapper : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public bool isLoadingArticles;

        internal ArticlesStateMapper(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool isLoadingArticles)
        {
            this.hook = hook;
            this.i18n = i18n;
            this.isLoadingArticles = isLoadingArticles;
        }

        /// <summary>
        /// Re-run with the current "has articles" value each time that value changes. It builds
        /// both buttons again, so the disabled state always reflects the latest list together with
        /// the captured loading flag.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasArticles)
        {
            var backAttrs = new AttrRenderFragment(new ClickHandlerFragment(hook).Invoke);
            var backText = new NodeRenderFragment(new TextFragment(i18n.tran("Common.BtnGoBack", Array.Empty<object>())).Invoke);
            var backButton = new NodeRenderFragment(new MudButtonFragment(backAttrs, backText).Invoke);

            // The button is enabled only when loading is false and the list is non-empty. Loading
            // true, or an empty list, disables it.
            var isDisabled = isLoadingArticles || !hasArticles;
            var disabledAttr = new AttrRenderFragment(new DisabledAttrFragment(isDisabled).Invoke);
            var startAttrs = new AttrRenderFragment(new ClickableFragment(hook, disabledAttr).Invoke);
            var startText = new NodeRenderFragment(new LabelFragment(i18n.tran("Widgets.SimpleScanner.StartTransact", Array.Empty<object>())).Invoke);
            var startButton = new NodeRenderFragment(new MudButtonAltFragment(startAttrs, startText).Invoke);

            // Back button first, then start button, which is the order in which they render.
            IEnumerable<NodeRenderFragment> nodes = FSharpList<NodeRenderFragment>.Cons(backButton, FSharpList<NodeRenderFragment>.Cons(startButton, FSharpList<NodeRenderFragment>.Empty));
            // Everything is already computed from the inputs, so a constant value is enough.
            // Changes arrive through the bind that calls this mapper.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FragmentList(nodes).Invoke));
        }
    }

    internal sealed class NonEmptyCheck : FSharpFunc<FSharpList<Article>, bool>
    {
        internal NonEmptyCheck()
        {
        }

        public override bool Invoke(FSharpList<Article> x)
        {
            // True for one or more articles. This is the value passed to ArticlesStateMapper as
            // hasArticles.
            return x.Length > 0;
        }

        internal static readonly NonEmptyCheck Instance = new NonEmptyCheck();
    }

    internal sealed class ArticlesBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;

        internal ArticlesBinder(IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
        {
            this.hook = hook;
            this.i18n = i18n;
        }

        /// <summary>
        /// Receives the loading flag and combines it with the shared article list. The bind re-runs
        /// the mapper from the mapped "has articles" value, so the result updates whenever the list
        /// gains or loses all of its entries.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoadingArticles)
        {
            var mapper = new ArticlesStateMapper(hook, i18n, isLoadingArticles);
            // The cell is shared through the store under the combined key "smart-booker-Articles",
            // with an empty list as its initial value.
            var articles = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal("smart-booker-" + "Articles", FSharpList<Article>.Empty);
            return AValModule.bind<bool, NodeRenderFragment>(mapper, AValModule.map<FSharpList<Article>, bool>(NonEmptyCheck.Instance, articles));
        }
    }

    internal sealed class BodyRenderer
    {
        public IComponent Component;
        public NodeRenderFragment Content;

        public BodyRenderer(IComponent component, NodeRenderFragment content)
        {
            Component = component;
            Content = content;
        }

        /// <summary>
        /// Renders the wrapped content for the given component into a separate builder, starting at
        /// sequence 0.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            Content.Invoke(Component, tb, 0);
        }
    }

    internal sealed class PageContext
    {
        /// <summary>
        /// Hook and i18n are held together so both can be passed as one value.
        /// </summary>
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;

        public PageContext(IComponentHook hook, Fun.Blazor.I18n.I18n i18n)
        {
            this.hook = hook;
            this.i18n = i18n;
        }
    }

    internal sealed class FragmentListHolder
    {
        public IEnumerable<NodeRenderFragment> nodes;

        public FragmentListHolder(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }

        /// <summary>
        /// Has the same sequencing behaviour as FragmentList, emitting the nodes in order from
        /// index.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    internal sealed partial class RenderFnProvider : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        internal RenderFnProvider()
        {
        }

        /// <summary>
        /// One shared instance is passed as RenderFn, so each render hands the component the same
        /// function object.
        /// </summary>
        internal static readonly RenderFnProvider Instance = new RenderFnProvider();
    }

    internal static class DIComponentFragment
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // A new GUID is created on every render, so the key never matches the previous one.
            // Blazor then discards the old DIComponent instance and creates a new one each time
            // this fragment renders.
            var key = "DIComponent-" + Guid.NewGuid().ToString();
            var keyAttr = new AttrRenderFragment(new KeyedRenderer(key).Invoke);
            // SetKey consumes no sequence number, so next equals index + 1. RenderFn then takes
            // index + 1, IsStatic takes index + 2, and index + 3 is returned.
            var next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)RenderFnProvider.Instance);
            builder.AddAttribute(next + 1, "IsStatic", (object)false);
            builder.CloseComponent();
            return next + 2;
        }
    }
}
