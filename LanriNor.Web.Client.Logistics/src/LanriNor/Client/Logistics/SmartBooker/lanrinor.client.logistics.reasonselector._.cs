/*
 * Builds a dialog for picking a reason, as a tree of Blazor render fragments. The entry fragment
 * opens a keyed DIComponent, which passes a component hook to ReasonDialogBuilder. That builder
 * opens a MudDialog with a close button in its title and a reason panel as its content. The panel
 * reads the pending-reasons value from Hooks, turns its loading state into a list plus a loading
 * flag, and builds an input field, a spacer and one button group per reason from each such pair.
 * Adding a reason through the input and removing one through a group's icon both write a new list
 * back with Hooks.updatePendingReasons, and choosing a reason calls onSelect and then onClose.
 * Every builder takes a sequence index and returns the next free one, so sibling builders must run
 * in the order shown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using LanriNor.Client.Share;
using Fun.Result;

namespace LanriNor.Client.Logistics.SmartBooker
{
  public static partial class ReasonSelector
  {
    /// <summary>
    /// The RenderFn given to the DIComponent. It receives the injected hook and share store, uses
    /// only the hook, and returns an already completed task holding the dialog fragment, so nothing
    /// is awaited before the first render.
    /// </summary>
    [Serializable]
    internal sealed class ReasonDialogTaskFactory : FSharpFunc<Tuple<IComponentHook,IShareStore>,Task<NodeRenderFragment>>
    {
      public FSharpFunc<string,Unit> onSelect;
      public FSharpFunc<Unit,Unit> onClose;

      [DebuggerNonUserCode]
      internal ReasonDialogTaskFactory(FSharpFunc<string,Unit> onSelect, FSharpFunc<Unit,Unit> onClose)
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
      }

      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook,IShareStore> x)
      {
        IComponentHook hook = x.Item1;
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new ReasonSelector.ReasonDialogBuilder(this.onSelect, this.onClose, hook).Invoke));
      }
    }

    /// <summary>
    /// The fragment that reasonSelector returns: it renders the keyed DIComponent that hosts the
    /// dialog.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DIReasonSelectorBuilder
    {
      public FSharpFunc<string,Unit> onSelect;
      public FSharpFunc<Unit,Unit> onClose;

      public DIReasonSelectorBuilder(FSharpFunc<string,Unit> onSelect, FSharpFunc<Unit,Unit> onClose)
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
      }

      /// <summary>
      /// Opens the DIComponent at index and lets the key fragment set its key, which takes no
      /// sequence number. It then adds RenderFn and IsStatic at the next two numbers. Starting at
      /// 10, the component uses 10, the attributes use 11 and 12, and the method returns 13.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook,IShareStore>>>(index);
        int seq = index + 1;
        // A fixed key lets Blazor keep the DI component and its state across renders of this
        // fragment.
        string key = "DIComponent-ReasonSelector";
        AttrRenderFragment keyFragment = new AttrRenderFragment(new ReasonSelector.KeyedFragmentBuilder(key).Invoke);
        int index1 = keyFragment.Invoke(comp, builder, seq);
        // A new factory is built on each render, so it carries the onSelect and onClose of that
        // render.
        builder.AddAttribute(index1, "RenderFn", (object) new ReasonSelector.ReasonDialogTaskFactory(this.onSelect, this.onClose));
        int index2 = index1 + 1;
        builder.AddAttribute(index2, "IsStatic", (object) false);
        int index3 = index2 + 1;
        builder.CloseComponent();
        return index3;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class NodeListHolder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> nodes;

      public NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
      {
        this.nodes = nodes;
      }

        /// <summary>
        /// Lets a list of node fragments act as one fragment by handing the list and the running
        /// index to LoadingFragments.Sequence and returning the index it gives back.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    /// <summary>
    /// Renders one reason as a small, outlined, full-row MudButtonGroup: a full-width button that
    /// shows the text, followed by an icon button that removes it. The whole reasons list is kept
    /// so the remove handler can filter it. It is the list from the render that built this group.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonButtonGroupBuilder
    {
      public FSharpFunc<string,Unit> onSelect;
      public FSharpFunc<Unit,Unit> onClose;
      public IComponentHook hook;
      public FSharpList<string> reasons;
      public string item;

      public ReasonButtonGroupBuilder(FSharpFunc<string,Unit> onSelect, FSharpFunc<Unit,Unit> onClose, IComponentHook hook, FSharpList<string> reasons, string item)
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.hook = hook;
        this.reasons = reasons;
        this.item = item;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButtonGroup>(index);
        int seq = index + 1;
        AttrRenderFragment buttonAttrs = new AttrRenderFragment(new ReasonSelector.ReasonButtonBuilder(this.onSelect, this.onClose, this.item).Invoke);
        NodeRenderFragment content = new NodeRenderFragment(new ReasonSelector.ReasonTextContent(this.item).Invoke);
        // The order of this list is the render order, so the select button comes before the remove
        // icon.
        IEnumerable<NodeRenderFragment> renders = FSharpList<NodeRenderFragment>.Cons(new NodeRenderFragment(new ReasonSelector.ReasonButtonWithChild(buttonAttrs, content).Invoke), FSharpList<NodeRenderFragment>.Cons(new NodeRenderFragment(new ReasonSelector.RemoveReasonButton(this.hook, this.reasons, this.item).Invoke), FSharpList<NodeRenderFragment>.Empty));
        // content is reassigned here and now means the two-child sequence. The text fragment built
        // above lives on only inside the select button.
        content = new NodeRenderFragment(new ReasonSelector.RenderListHolder(renders).Invoke);
        builder.AddAttribute(seq, "style", (object) "width: 100%; margin-bottom: 5px; ");
        int index1 = seq + 1;
        builder.AddAttribute(index1, "Size", (object) Size.Small);
        int index2 = index1 + 1;
        builder.AddAttribute(index2, "Variant", (object) Variant.Outlined);
        int index3 = index2 + 1;
        RenderTreeBuilder tree = builder;
        int seq1 = index3;
        string Name = "ChildContent";
        FSharpOption<IComponent> comp1 = FSharpOption<IComponent>.Some(comp);
        // ChildContent is a separate RenderFragment whose frames start numbering again at 0, so
        // the group spends only one sequence number on it. With index 5 the group uses 5 through 9
        // and returns 10.
        tree.AddAttribute(seq1, Name, (object) new RenderFragment(new ReasonSelector.ContentFragmentInvoker(content, comp1).Invoke));
        int index4 = index3 + 1;
        builder.CloseComponent();
        return index4;
      }
    }

    /// <summary>
    /// Adapts a node fragment to Blazor's RenderFragment delegate. The captured component option
    /// falls back to null when it is None. Numbering starts at 0 because child content is its own
    /// frame range, and the returned index is dropped because nothing follows inside that delegate.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public ContentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, (IComponent) null), tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class RenderListHolder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> renders;

      public RenderListHolder(IEnumerable<NodeRenderFragment> renders)
      {
        this.renders = renders;
      }

        /// <summary>
        /// Works the same way as NodeListHolder; here it joins the two children of a button group.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(renders, comp, builder, index);
    }

    /// <summary>
    /// An icon button whose click removes this group's reason. The callback is created with comp as
    /// receiver, so the click event is dispatched through that component.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RemoveReasonButton
    {
      public IComponentHook hook;
      public FSharpList<string> reasons;
      public string item;

      public RemoveReasonButton(IComponentHook hook, FSharpList<string> reasons, string item)
      {
        this.hook = hook;
        this.reasons = reasons;
        this.item = item;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int seq = index + 1;
        builder.AddAttribute(seq, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>");
        int index1 = seq + 1;
        builder.AddAttribute<MouseEventArgs>(index1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ReasonSelector.RemoveReasonHandler(this.hook, this.reasons, this.item).Invoke)));
        int index2 = index1 + 1;
        builder.CloseComponent();
        return index2;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RemoveReasonHandler
    {
      public IComponentHook hook;
      public FSharpList<string> reasons;
      public string item;

      public RemoveReasonHandler(IComponentHook hook, FSharpList<string> reasons, string item)
      {
        this.hook = hook;
        this.reasons = reasons;
        this.item = item;
      }

      /// <summary>
      /// Writes back the captured list without any entry equal to the item, so duplicates are
      /// removed together: removing "B" from [A; B; C; B] sends [A; C]. The list is the one
      /// captured at render time and is not read again. The returned task is not awaited, so the
      /// handler returns before the update finishes.
      /// </summary>
      internal void Invoke(MouseEventArgs args)
      {
        Task<Unit> task = Hooks.updatePendingReasons(this.hook, ListModule.Filter<string>((FSharpFunc<string,bool>) new ReasonSelector.NotEqualsPredicate(this.item), this.reasons));
      }
    }

    /// <summary>
    /// Filter predicate that keeps entries which differ from item under ordinal, case-sensitive
    /// comparison. Removing "a" keeps "A".
    /// </summary>
    [Serializable]
    internal sealed class NotEqualsPredicate : FSharpFunc<string,bool>
    {
      public string item;

      [DebuggerNonUserCode]
      internal NotEqualsPredicate(string item)
      {
        this.item = item;
      }

      public override bool Invoke(string y)
      {
        return !string.Equals(this.item, y);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonButtonWithChild
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public ReasonButtonWithChild(AttrRenderFragment attrs, NodeRenderFragment childContent)
      {
        this.attrs = attrs;
        this.childContent = childContent;
      }

      /// <summary>
      /// Opens a MudButton and lets the attribute fragment add its attributes from index + 1. It
      /// then adds ChildContent at whatever index that fragment returned. With
      /// ReasonButtonBuilder's two attributes and index 0: the button takes 0, FullWidth 1, OnClick
      /// 2 and ChildContent 3, and the method returns 4.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButton>(index);
        int index1 = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index1, "ChildContent", (MulticastDelegate) new RenderFragment(new ReasonSelector.ChildContentInvoker(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return index1 + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildContentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ChildContentInvoker(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      /// <summary>
      /// Works like ContentFragmentInvoker, but holds the component directly, so it is passed as it
      /// is with no fallback.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonTextContent
    {
      public string item;

      public ReasonTextContent(string item)
      {
        this.item = item;
      }

      /// <summary>
      /// Adds the reason as a text node, taking one sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.item);
        return index + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyedFragmentBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;

      public KeyedFragmentBuilder(string key)
      {
        this.Key = key;
      }

      /// <summary>
      /// An attribute fragment that only sets the Blazor key on the component currently open.
      /// SetKey takes no sequence number, so the index comes back unchanged.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object) this.Key);
        return index;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ReasonListContext
    {
      public FSharpFunc<string,Unit> onSelect;
      public FSharpFunc<Unit,Unit> onClose;
      public IComponentHook hook;
      public FSharpList<string> reasons;

      public ReasonListContext(FSharpFunc<string,Unit> onSelect, FSharpFunc<Unit,Unit> onClose, IComponentHook hook, FSharpList<string> reasons)
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.hook = hook;
        this.reasons = reasons;
      }

      /// <summary>One button group per pending reason: choose it, or remove it from the list.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The groups follow the order of reasons, and each group gets the full list so it can
        // filter out its own entry. An empty list gives an empty node list.
        var nodes = new System.Collections.Generic.List<NodeRenderFragment>();
        foreach (string item in this.reasons)
          nodes.Add(new NodeRenderFragment(new ReasonSelector.ReasonButtonGroupBuilder(this.onSelect, this.onClose, this.hook, this.reasons, item).Invoke));
        return new ReasonSelector.NodeListHolder(nodes).Invoke(comp, builder, index);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonPanelBuilder
    {
      public FSharpFunc<string,Unit> onSelect;
      public FSharpFunc<Unit,Unit> onClose;
      public IComponentHook hook;

      public ReasonPanelBuilder(FSharpFunc<string,Unit> onSelect, FSharpFunc<Unit,Unit> onClose, IComponentHook hook)
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.hook = hook;
      }

      /// <summary>
      /// A flex column fixed at 300 by 400 pixels that clips overflow, holding the reason-panel
      /// body.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
        int seq = index + 1;
        builder.AddAttribute(seq, "style", (object) "display: flex; align-items: stretch; height: 400px; width: 300px; overflow: hidden; flex-direction: column; ");
        int seq1 = seq + 1;
        // usePendingReasons is called with no option. LoadingStateMapper, with an empty default,
        // turns each LoadingState into a (list, loading) pair, and ReasonListRenderer builds the
        // body for that pair. adapt.Run renders the current result inside the div and returns the
        // next index.
        int index1 = DslAdaptive.adapt.Run(AValModule.bind<Tuple<FSharpList<string>,bool>,NodeRenderFragment>((FSharpFunc<Tuple<FSharpList<string>,bool>,IAdaptiveValue<NodeRenderFragment>>) new ReasonSelector.ReasonListRenderer(this.onSelect, this.onClose, this.hook), AValModule.map<LoadingState<FSharpList<string>>,Tuple<FSharpList<string>,bool>>((FSharpFunc<LoadingState<FSharpList<string>>,Tuple<FSharpList<string>,bool>>) new ReasonSelector.LoadingStateMapper(FSharpList<string>.Empty), Hooks.usePendingReasons(this.hook, (FSharpOption<bool>) null)))).Invoke(comp, builder, seq1);
        builder.CloseElement();
        return index1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogContentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DialogContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Uses the same adaptation as ContentFragmentInvoker, here for the dialog's DialogContent.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleContentBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleContentBuilder(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      /// <summary>
      /// An attribute fragment that sets the dialog's TitleContent to the wrapped node fragment,
      /// which is the close button, and spends one sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder tree = builder;
        int seq = index;
        string Name = "TitleContent";
        FSharpOption<IComponent> comp1 = FSharpOption<IComponent>.Some(comp);
        tree.AddAttribute(seq, Name, (object) new RenderFragment(new ReasonSelector.ComponentFragmentInvoker(this.fragment, comp1).Invoke));
        return index + 1;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttrFragmentForwarder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttrFragmentForwarder(AttrRenderFragment render2)
      {
        this.render2 = render2;
      }

      /// <summary>
      /// Passes every argument straight to the wrapped attribute fragment and returns its index.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, index);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonDialogBuilder
    {
      public FSharpFunc<string,Unit> onSelect;
      public FSharpFunc<Unit,Unit> onClose;
      public IComponentHook hook;

      public ReasonDialogBuilder(FSharpFunc<string,Unit> onSelect, FSharpFunc<Unit,Unit> onClose, IComponentHook hook)
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.hook = hook;
      }

      /// <summary>
      /// Opens a MudDialog whose TitleContent holds the close button and whose DialogContent holds
      /// the reason panel. TitleContent is written first at index + 1, and DialogContent goes at
      /// the index that returns. So index 0 uses 0, 1 and 2 and returns 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudDialog>(index);
        int seq = index + 1;
        AttrRenderFragment render = new AttrRenderFragment(new ReasonSelector.AttrFragmentForwarder(new AttrRenderFragment(new ReasonSelector.TitleContentBuilder(new NodeRenderFragment(new ReasonSelector.CloseIconButton(this.onClose).Invoke)).Invoke)).Invoke);
        NodeRenderFragment render1 = new NodeRenderFragment(new ReasonSelector.ReasonPanelBuilder(this.onSelect, this.onClose, this.hook).Invoke);
        int index1 = render.Invoke(comp, builder, seq);
        RenderTreeBuilder tree = builder;
        int seq1 = index1;
        string Name = "DialogContent";
        FSharpOption<IComponent> comp1 = FSharpOption<IComponent>.Some(comp);
        tree.AddAttribute(seq1, Name, (object) new RenderFragment(new ReasonSelector.DialogContentInvoker(render1, comp1).Invoke));
        int index2 = index1 + 1;
        builder.CloseComponent();
        return index2;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public ComponentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Uses the same adaptation as ContentFragmentInvoker, here for the dialog's TitleContent.
        int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseIconButton
    {
      public FSharpFunc<Unit,Unit> onClose;

      public CloseIconButton(FSharpFunc<Unit,Unit> onClose)
      {
        this.onClose = onClose;
      }

      /// <summary>
      /// An icon button pinned to the top right corner over the palette background color. A click
      /// calls only onClose, so nothing is selected.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int index1 = index + 1;
        builder.AddAttribute(index1, "style", (object) "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
        int index2 = index1 + 1;
        builder.AddAttribute(index2, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int index3 = index2 + 1;
        builder.AddAttribute<MouseEventArgs>(index3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ReasonSelector.CloseClickHandler(this.onClose).Invoke)));
        int index4 = index3 + 1;
        builder.CloseComponent();
        return index4;
      }
    }

    /// <summary>
    /// The bind function for the panel. For each (reasons, loading) pair it builds the panel body
    /// fresh and wraps it in a constant adaptive value, so new content comes only when the bound
    /// source changes. The fragments capture this pair's list, so the add and remove handlers start
    /// from the list shown.
    /// </summary>
    [Serializable]
    internal sealed class ReasonListRenderer : FSharpFunc<Tuple<FSharpList<string>,bool>,IAdaptiveValue<NodeRenderFragment>>
    {
      public FSharpFunc<string,Unit> onSelect;
      public FSharpFunc<Unit,Unit> onClose;
      public IComponentHook hook;

      [DebuggerNonUserCode]
      internal ReasonListRenderer(FSharpFunc<string,Unit> onSelect, FSharpFunc<Unit,Unit> onClose, IComponentHook hook)
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.hook = hook;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<string>,bool> state)
      {
        FSharpList<string> reasons = state.Item1;
        bool isLoading = state.Item2;
        ArrayCollector<NodeRenderFragment> collector = default;
        // While the flag is set, a linear loader sits above the input. During a reload the earlier
        // list is still shown below it.
        if (isLoading)
        {
          collector.Add(Loader.linearLoader);
        }
        // Render order is the input, a spacer, then the reason groups.
        collector.Add(new NodeRenderFragment(new ReasonSelector.ReasonInputBuilder(this.hook, reasons).Invoke));
        collector.Add(BasicControls.spaceV5);
        collector.Add(new NodeRenderFragment(new ReasonSelector.ReasonListContext(this.onSelect, this.onClose, this.hook, reasons).Invoke));
        IEnumerable<NodeRenderFragment> nodes = collector.Close();
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ReasonSelector.NodeListHolder(nodes).Invoke));
      }
    }

    [Serializable]
    internal sealed class LoadingStateMapper : FSharpFunc<LoadingState<FSharpList<string>>,Tuple<FSharpList<string>,bool>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpList<string> defaultValue;

      [DebuggerNonUserCode]
      internal LoadingStateMapper(FSharpList<string> defaultValue)
      {
        this.defaultValue = defaultValue;
      }

      /// <summary>
      /// Tags 0 and 1 carry no list, so the empty default is used, with the flag false for tag 0
      /// and true for tag 1. Tag 3 (Reloading) keeps its list and sets the flag. Tag 2 (Loaded)
      /// keeps its list with the flag false. So Reloading [A] gives ([A], true) and Loaded [A]
      /// gives ([A], false).
      /// </summary>
      public override Tuple<FSharpList<string>,bool> Invoke(LoadingState<FSharpList<string>> x)
      {
        switch (x.Tag)
        {
          case 0:
            return new Tuple<FSharpList<string>,bool>(this.defaultValue, false);
          case 1:
            return new Tuple<FSharpList<string>,bool>(this.defaultValue, true);
          case 3:
            LoadingState<FSharpList<string>>.Reloading reloading = (LoadingState<FSharpList<string>>.Reloading) x;
            return new Tuple<FSharpList<string>,bool>(reloading.Item, true);
          case 2:
          default:
            LoadingState<FSharpList<string>>.Loaded loaded = (LoadingState<FSharpList<string>>.Loaded) x;
            return new Tuple<FSharpList<string>,bool>(loaded.Item, false);
        }
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonInputHandler
    {
      public IComponentHook hook;
      public FSharpList<string> reasons;

      public ReasonInputHandler(IComponentHook hook, FSharpList<string> reasons)
      {
        this.hook = hook;
        this.reasons = reasons;
      }

      /// <summary>
      /// Runs on ValueChanged. A null or empty value is ignored. Any other value is appended to the
      /// end of the captured list unless an equal entry, by ordinal comparison, is already there.
      /// With [A] captured, "B" sends [A; B] and "A" sends nothing. Whitespace is not trimmed, so "
      /// A" counts as new. The update task is not awaited.
      /// </summary>
      internal void Invoke(string value)
      {
        FSharpChoice<Unit,string> fsharpChoice = string.IsNullOrEmpty(value) ? FSharpChoice<Unit,string>.NewChoice1Of2((Unit) null) : FSharpChoice<Unit,string>.NewChoice2Of2(value);
        if (fsharpChoice is FSharpChoice<Unit,string>.Choice2Of2)
        {
          string x = ((FSharpChoice<Unit,string>.Choice2Of2) fsharpChoice).Item;
          string str2 = x;
          FSharpList<string> reasons = this.reasons;
          if (!ReasonSelector.ContainsReason<string>(x, str2, reasons))
          {
            x = ((FSharpChoice<Unit,string>.Choice2Of2) fsharpChoice).Item;
            Task<Unit> task = Hooks.updatePendingReasons(this.hook, Operators.op_Append<string>(this.reasons, FSharpList<string>.Cons(x, FSharpList<string>.Empty)));
          }
        }
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseClickHandler
    {
      public FSharpFunc<Unit,Unit> onClose;

      public CloseClickHandler(FSharpFunc<Unit,Unit> onClose)
      {
        this.onClose = onClose;
      }

      internal void Invoke(MouseEventArgs args)
      {
        this.onClose.Invoke((Unit) null);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonInputBuilder
    {
      public IComponentHook hook;
      public FSharpList<string> reasons;

      public ReasonInputBuilder(IComponentHook hook, FSharpList<string> reasons)
      {
        this.hook = hook;
        this.reasons = reasons;
      }

      /// <summary>
      /// An outlined, dense MudTextField with an end adornment icon. Its ValueChanged is wired to
      /// ReasonInputHandler, which gets the reasons list of this render.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTextField<string>>(index);
        int seq = index + 1;
        builder.AddAttribute<string>(seq, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new ReasonSelector.ReasonInputHandler(this.hook, this.reasons).Invoke)));
        int index1 = seq + 1;
        builder.AddAttribute(index1, "Variant", (object) Variant.Outlined);
        int index2 = index1 + 1;
        builder.AddAttribute(index2, "Placeholder", (object) "Enter to add");
        int index3 = index2 + 1;
        builder.AddAttribute(index3, "Adornment", (object) Adornment.End);
        int index4 = index3 + 1;
        builder.AddAttribute(index4, "AdornmentIcon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
        int index5 = index4 + 1;
        builder.AddAttribute(index5, "Margin", (object) Margin.Dense);
        int index6 = index5 + 1;
        builder.CloseComponent();
        return index6;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonClickHandler
    {
      public FSharpFunc<string,Unit> onSelect;
      public FSharpFunc<Unit,Unit> onClose;
      public string item;

      public ReasonClickHandler(FSharpFunc<string,Unit> onSelect, FSharpFunc<Unit,Unit> onClose, string item)
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.item = item;
      }

      /// <summary>
      /// Choosing a reason calls onSelect with its text first and then onClose, so the receiver
      /// gets the choice before the close.
      /// </summary>
      internal void Invoke(MouseEventArgs args)
      {
        this.onSelect.Invoke(this.item);
        this.onClose.Invoke((Unit) null);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonButtonBuilder
    {
      public FSharpFunc<string,Unit> onSelect;
      public FSharpFunc<Unit,Unit> onClose;
      public string item;

      public ReasonButtonBuilder(FSharpFunc<string,Unit> onSelect, FSharpFunc<Unit,Unit> onClose, string item)
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
        this.item = item;
      }

      /// <summary>
      /// An attribute-only fragment for the select button. It adds FullWidth at index and OnClick
      /// at index + 1 and returns index + 2. ReasonButtonWithChild opens the MudButton around these
      /// attributes.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "FullWidth", true);
        int index1 = index + 1;
        builder.AddAttribute<MouseEventArgs>(index1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ReasonSelector.ReasonClickHandler(this.onSelect, this.onClose, this.item).Invoke)));
        return index1 + 1;
      }
    }
  }
}
