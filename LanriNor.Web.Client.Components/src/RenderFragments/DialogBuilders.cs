/*
 * Builds the render fragments and F# function objects behind the part, tool and tool-list buttons
 * and dialogs, plus a wrapper that gives its content a fresh DI scope. Small attribute writers are
 * chained: each is handed the next free sequence number, writes after whatever the inner writer
 * produced, and returns the number after its last slot. Component renderers open a MudButton,
 * CascadingValue or DIComponent, run such a chain and add ChildContent. Selector buttons open
 * full-screen selector dialogs through the owning ToolComponent's dialog service, while icon
 * buttons sit in a DIComponent<IDialogService> keyed by id and open a detail dialog. The scoped
 * wrapper keys a DIComponent<IComponentHook> with a new GUID, creates a scope in its RenderFn,
 * cascades that scope's provider under "fun-blazor-scoped-services" and disposes the scope with
 * the hook.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Part;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Tool;
using LanriNor.Client.Components.ToolList;
using static LanriNor.Client.Share.BasicControls;
using static LanriNor.Client.Share.Dialogs;
using static LanriNor.Share.Reports;
namespace RenderFragments
{
  internal static class DialogBuilders
  {
    /// <summary>
    /// The Unit argument is ignored. The result is always Some, so an icon button below receives a
    /// path whenever no icon was given. The markup is inner SVG path content, not a whole svg
    /// element.
    /// </summary>
    internal static FSharpOption<string> GetPartIconPath(Unit unit)
    {
      return FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 13h-8v-2h8v2zm0-6h-8v2h8V7zm-8 10h8v-2h-8v2zm-2-8v6c0 1.1-.9 2-2 2H4c-1.1 0-2-.9-2-2V9c0-1.1.9-2 2-2h6c1.1 0 2 .9 2 2zm-1.5 6l-2.25-3-1.75 2.26-1.25-1.51L3.5 15h7z\"/>");
    }

    /// <summary>
    /// Fallback icon for ToolIconButtonFactory, returned as Some in the same form as the part icon.
    /// </summary>
    internal static FSharpOption<string> GetToolIconPath(Unit unit)
    {
      return FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 13h-8v-2h8v2zm0-6h-8v2h8V7zm-8 10h8v-2h-8v2zm-2-8v6c0 1.1-.9 2-2 2H4c-1.1 0-2-.9-2-2V9c0-1.1.9-2 2-2h6c1.1 0 2 .9 2 2zm-1.5 6l-2.25-3-1.75 2.26-1.25-1.51L3.5 15h7z\"/>");
    }

    /// <summary>
    /// Fallback icon for ToolListIconButtonFactory; the Unit argument is ignored.
    /// </summary>
    internal static FSharpOption<string> GetToolListIconPath(Unit unit)
    {
      return FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 13h-8v-2h8v2zm0-6h-8v2h8V7zm-8 10h8v-2h-8v2zm-2-8v6c0 1.1-.9 2-2 2H4c-1.1 0-2-.9-2-2V9c0-1.1.9-2 2-2h6c1.1 0 2 .9 2 2zm-1.5 6l-2.25-3-1.75 2.26-1.25-1.51L3.5 15h7z\"/>");
    }

    /// <summary>
    /// A two-argument F# function taking a depth and a template. Deriving from OptimizedClosures
    /// lets a caller pass both arguments in one Invoke instead of through a curried chain.
    /// </summary>
    [Serializable]
    internal sealed class SubCategoryFilter : OptimizedClosures.FSharpFunc<int, FileData, bool>
    {
      /// <summary>
      /// None (null) when no subcategory is chosen. Otherwise its PathSegment is what a depth-2
      /// template name must equal.
      /// </summary>
      public FSharpOption<ReportsSubCategory> subCategory;

      [System.Diagnostics.DebuggerNonUserCode]
      internal SubCategoryFilter(FSharpOption<ReportsSubCategory> subCategory)
      {
        this.subCategory = subCategory;
      }

      public override bool Invoke(int depth, FileData template)
      {
        // With no subcategory chosen, every template passes at every depth.
        if (subCategory != null)
        {
          // Example with PathSegment "Drawings": (2, "drawings") passes, (2, "Sheets") fails, and
          // (3, "Sheets") passes because the depth is not 2.
          if (depth == 2)
          {
            // Value is read only inside the null check, since None is represented as null here.
            ReportsSubCategory selected = subCategory.Value;
            // Matches only at depth 2. The comparison ignores case, so a segment "Tools" accepts a
            // template named "tools".
            return template.Name.Equals(selected.PathSegment, StringComparison.OrdinalIgnoreCase);
          }
        }
        // Depths other than 2 always pass, so the filter narrows one level and leaves the levels
        // above and below it open.
        return true;
      }
    }

    /// <summary>
    /// Bridges a push-style callback to a task. It is fed loading states and completes tcs with the
    /// first item of the first list that arrives which satisfies filter, or with None.
    /// </summary>
    [Serializable]
    internal sealed class FirstMatchContinuation : FSharpFunc<Fun.Result.LoadingState<FSharpList<string>>,Unit>
    {
      /// <summary>
      /// Predicate given to SeqModule.TryFind. It is applied in list order, so the earliest
      /// matching string wins.
      /// </summary>
      public FSharpFunc<string, bool> filter;
      /// <summary>
      /// Owned by the caller, which awaits tcs.Task; this class only sets its result.
      /// </summary>
      public TaskCompletionSource<FSharpOption<string>> tcs;

      [System.Diagnostics.DebuggerNonUserCode]
      internal FirstMatchContinuation(FSharpFunc<string,bool> filter,TaskCompletionSource<FSharpOption<string>> tcs) : base()
      {
        this.filter = filter;
        this.tcs = tcs;
      }

      public override Unit Invoke(Fun.Result.LoadingState<FSharpList<string>> x)
      {
        // Example: Loaded ["a"; "bb"; "cc"] with a filter for length 2 completes the task with
        // Some "bb", and Loaded [] completes it with None.
        FSharpList<string> items;
        // Only tag 2 (Loaded) and tag 3 (Reloading) carry a list. Every other state is ignored and
        // leaves the task pending.
        switch (x.Tag)
        {
          case 2:
            items = ((Fun.Result.LoadingState<FSharpList<string>>.Loaded) x).Item;
            break;
          case 3:
            items = ((Fun.Result.LoadingState<FSharpList<string>>.Reloading) x).Item;
            break;
          default:
            return null;
        }
        // SetResult throws if the task is already complete, so a later Loaded or Reloading state
        // after the first one would fail here. TryFind gives None for an empty list or when no
        // item matches.
        tcs.SetResult(SeqModule.TryFind(filter, items));
        return null;
      }
    }

    [Serializable]
    internal sealed class ReportDialogRenderer : FSharpFunc<FunDialogProps,NodeRenderFragment>
    {
      /// <summary>
      /// Cast to ISystemComponent on each Invoke; an instance that does not implement that
      /// interface throws InvalidCastException there.
      /// </summary>
      public VelsaNexComponent @this;
      public FSharpList<int> ids;
      public string report;

      public override NodeRenderFragment Invoke(FunDialogProps ctx)
      {
        // The dialog's own Close is handed to the report dialog, so that dialog can close itself.
        return ((ISystemComponent) @this).ReportDialog(report, ids,  ctx.Close, null, null);
      }
    }

    /// <summary>
    /// Combines a select callback and a close callback into one int function. Picking 42 calls
    /// onSelect with 42 and then onClose with unit.
    /// </summary>
    [Serializable]
    internal sealed class SelectAndCloseHandler : FSharpFunc<int,Unit>
    {
      public FSharpFunc<int, Unit> onSelect;
      public FSharpFunc<Unit, Unit> onClose;

      [System.Diagnostics.DebuggerNonUserCode]
      internal SelectAndCloseHandler(FSharpFunc<int,Unit> onSelect,FSharpFunc<Unit,Unit> onClose) : base()
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
      }

      public override Unit Invoke(int x)
      {
        // The selection is reported before the dialog closes, so the receiver sees the value while
        // the dialog still exists.
        onSelect.Invoke(x);
        // The Unit from onClose becomes this function's result.
        return onClose.Invoke(null);
      }
    }

    /// <summary>
    /// Holds a key string and applies it with SetKey to the component opened just before.
    /// GuidKeyedDiComponentBuilder uses it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyAttributeWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;

      public KeyAttributeWriter(string key)
      {
        this.Key = key;
      }

      /// <summary>
      /// Must run straight after OpenComponent and before any attribute, because the key belongs to
      /// the frame that was just opened.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // SetKey takes no sequence slot, so the incoming index is returned unchanged for the next
        // attribute.
        builder.SetKey(Key);
        return index;
      }
    }

    /// <summary>
    /// Disposal callback registered on the hook's OnDispose; it releases the scope created in
    /// ScopedNodeRenderFactory.
    /// </summary>
    [Serializable]
    internal sealed class ScopeDisposer : FSharpFunc<Unit,Unit>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<IServiceScope> scope;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ScopeDisposer(FSharpValueOption<IServiceScope> scope) : base()
      {
        this.scope = scope;
      }

      public override Unit Invoke(Unit unit)
      {
        // Tag 1 is ValueSome. A ValueNone (tag 0) has nothing to dispose, so the call is skipped.
        if (scope.Tag == 1)
        {
          // Disposing the scope also disposes the scoped services resolved from it.
          scope.Item.Dispose();
        }
        return null;
      }
    }

    /// <summary>
    /// Writes the three CascadingValue parameters that publish a service provider.
    /// CascadingServicesRenderer opens the component before calling it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ScopedServicesWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public IServiceProvider ServiceProvider;

      public ScopedServicesWriter(IServiceProvider serviceProvider)
      {
        this.ServiceProvider = serviceProvider;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The cascade is named, so only consumers asking for this exact name receive the scoped
        // provider.
        builder.AddAttribute(index, "Name", (object) "fun-blazor-scoped-services");
        // IsFixed means the value is read once and not tracked for changes. A new provider reaches
        // children only through a new component instance, which the GUID key supplies.
        builder.AddAttribute(index + 1, "IsFixed", (object) true);
        builder.AddAttribute(index + 2, "Value", (object) ServiceProvider);
        // Uses three slots. For example, index 1 writes Name at 1, IsFixed at 2 and Value at 3,
        // and returns 4.
        return index + 3;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate by keeping the component it
    /// renders for.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RenderNodeClosure
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.AspNetCore.Components.IComponent comp;

      public RenderNodeClosure(NodeRenderFragment node,Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // The child fragment has its own sequence space, so it starts again at 0.
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Wraps a node in a CascadingValue&lt;IServiceProvider&gt;, so descendants that ask for the
    /// named cascade get the provider written by the attribute fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CascadingServicesRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      public CascadingServicesRenderer(NodeRenderFragment node,AttrRenderFragment attributes)
      {
        this.node = node;
        this.attributes = attributes;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The component takes the slot at index and its attributes start at index+1. For index 0:
        // component 0, Name 1, IsFixed 2, Value 3, ChildContent 4, and the method returns 5.
        builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<IServiceProvider>>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        // The cast to MulticastDelegate selects the delegate overload of AddAttribute. A new
        // RenderFragment is created on every render.
        builder.AddAttribute(next, "ChildContent", (MulticastDelegate) new Microsoft.AspNetCore.Components.RenderFragment(new RenderNodeClosure(node, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// RenderFn of the DIComponent&lt;IComponentHook&gt; built by GuidKeyedDiComponentBuilder. It
    /// runs with that component's hook and returns the node wrapped in a cascade of a new scope's
    /// provider.
    /// </summary>
    [Serializable]
    internal sealed class ScopedNodeRenderFactory : FSharpFunc<IComponentHook,Task<NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ScopedNodeRenderFactory(NodeRenderFragment node) : base()
      {
        this.node = node;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        // Each hook instance gets its own DI scope, so scoped services are not shared with the
        // surrounding page.
        FSharpValueOption<IServiceScope> scope = FSharpValueOption<IServiceScope>.NewValueSome(ServiceProviderServiceExtensions.GetService<IServiceScopeFactory>(hook.ServiceProvider).CreateScope());
        // The scope is disposed when the hook is disposed. With the changing key, this happens
        // every time the parent re-renders.
        CommonExtensions.AddToObservable((IObservable<Unit>) hook.OnDispose, (FSharpFunc<Unit,Unit>) new ScopeDisposer(scope));
        IServiceProvider services;
        // The scope is always created as ValueSome just above, so the scope's provider is the one
        // that flows down.
        if (scope.Tag == 0)
        {
          services = hook.ServiceProvider;
        }
        else
        {
          services = scope.Item.ServiceProvider;
        }
        // The writer captures the chosen provider. The cascading renderer below opens the
        // component and lets this writer fill Name, IsFixed and Value.
        AttrRenderFragment attributes = new AttrRenderFragment(new ScopedServicesWriter(services).Invoke);
        // Nothing is awaited, so the fragment is returned as an already completed task.
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new CascadingServicesRenderer(node, attributes).Invoke));
      }
    }

    /// <summary>
    /// Places a node inside a DIComponent&lt;IComponentHook&gt; whose RenderFn is
    /// ScopedNodeRenderFactory, which gives the node its own DI scope.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GuidKeyedDiComponentBuilder
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public GuidKeyedDiComponentBuilder(NodeRenderFragment node)
      {
        this.node = node;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // For index 0: component 0, the key takes no slot, RenderFn 1, IsStatic 2, and the method
        // returns 3.
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        // A fresh GUID on every render gives the component a new key each time. Blazor then
        // discards the old instance and builds a new one, so the scope below is recreated on each
        // render.
        string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
        AttrRenderFragment keyAttribute = new AttrRenderFragment(new KeyAttributeWriter(key).Invoke);
        // The key writer returns its input unchanged, so next is index + 1 and RenderFn takes that
        // slot.
        int next = keyAttribute.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "RenderFn", (object) new ScopedNodeRenderFactory(node));
        // The content is not static, so RenderFn is re-run rather than kept from the first render.
        builder.AddAttribute(next + 1, "IsStatic", (object) false);
        builder.CloseComponent();
        return next + 2;
      }
    }

    /// <summary>
    /// Writes StartIcon into one slot and returns the next number. It can start an attribute chain
    /// that the Variant, Color and Size wrappers below extend.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StartIconWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Icon;

      public StartIconWriter(string icon)
      {
        this.Icon = icon;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "StartIcon", (object) Icon);
        return index + 1;
      }
    }

    /// <summary>
    /// Decorates another attribute writer with a MudBlazor Variant. The wrapped writer's attributes
    /// are written first.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class VariantAttrRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.Variant Variant;

      public VariantAttrRenderer(AttrRenderFragment render,MudBlazor.Variant variant)
      {
        this.render = render;
        this.Variant = variant;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The wrapped writer goes first and this attribute takes the slot it returns. If the inner
        // writer starts at 5 and returns 6, Variant goes at 6 and 7 is returned.
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Variant", (object) Variant);
        return next + 1;
      }
    }

    /// <summary>
    /// Appends Color after the wrapped writer. For a chain of StartIconWriter, VariantAttrRenderer,
    /// ColorAttrRenderer and SizeAttrRenderer started at index 1: StartIcon 1, Variant 2, Color 3,
    /// Size 4, and 5 is returned.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ColorAttrRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.Color Color;

      public ColorAttrRenderer(AttrRenderFragment render,MudBlazor.Color color)
      {
        this.render = render;
        this.Color = color;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The chain order matters only for slot numbers. Each wrapper appends one attribute after
        // whatever the inner fragment wrote.
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Color", (object) Color);
        return next + 1;
      }
    }

    /// <summary>
    /// Appends Size after the wrapped writer, using one slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SizeAttrRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.Size Size;

      public SizeAttrRenderer(AttrRenderFragment render,MudBlazor.Size size)
      {
        this.render = render;
        this.Size = size;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Size", (object) Size);
        return next + 1;
      }
    }

    /// <summary>
    /// Appends FullWidth after the wrapped writer. If the inner writer returns 8, FullWidth goes at
    /// 8 and 9 is returned.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FullWidthAttrRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool FullWidth;

      public FullWidthAttrRenderer(AttrRenderFragment render,bool fullWidth)
      {
        this.render = render;
        this.FullWidth = fullWidth;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        // The bool overload is used here instead of the object one.
        builder.AddAttribute(next, "FullWidth", FullWidth);
        return next + 1;
      }
    }

    /// <summary>
    /// An int callback that does nothing and returns unit as null. PartSelectorDialogRenderer falls
    /// back to it.
    /// </summary>
    [Serializable]
    internal sealed class NoopIntHandler : FSharpFunc<int,Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal NoopIntHandler() : base()
      {
      }

      public override Unit Invoke(int value)
      {
        return null;
      }

      /// <summary>
      /// One shared instance stands in for every missing onSelect callback.
      /// </summary>
      internal static readonly NoopIntHandler Instance = new NoopIntHandler();
    }

    /// <summary>
    /// Builds the part selector's dialog content from the options captured when the button was
    /// rendered.
    /// </summary>
    [Serializable]
    internal sealed class PartSelectorDialogRenderer : FSharpFunc<FunDialogProps,NodeRenderFragment>
    {
      /// <summary>
      /// The owning tool component. Its contents and dialog service are read when the dialog or the
      /// click runs, not when this object is created.
      /// </summary>
      public ToolComponent Owner;
      public FSharpOption<FSharpFunc<int, Unit>> onSelect;
      /// <summary>
      /// Some true and Some false are passed through. None is replaced by true before it reaches
      /// the selector, so None becomes Some true.
      /// </summary>
      public FSharpOption<bool> enableMutiSelect;
      /// <summary>
      /// Passed to the selector unchanged, None included.
      /// </summary>
      public FSharpOption<bool> autoSelect;

      [System.Diagnostics.DebuggerNonUserCode]
      internal PartSelectorDialogRenderer(ToolComponent owner,FSharpOption<FSharpFunc<int,Unit>> onSelect,FSharpOption<bool> enableMutiSelect,FSharpOption<bool> autoSelect) : base()
      {
        this.Owner = owner;
        this.onSelect = onSelect;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
      }

      public override NodeRenderFragment Invoke(FunDialogProps ctx)
      {
        // CheckThis checks that Owner is initialised before its contents are used. A missing
        // onSelect becomes a no-op. Multi-select defaults to true for parts, unlike the tool and
        // tool-list selectors.
        return ((IToolComponent) LanguagePrimitives.IntrinsicFunctions.CheckThis(Owner.@this.contents)).PartSelectorDialog(Operators.DefaultArg(onSelect, (FSharpFunc<int,Unit>) NoopIntHandler.Instance), ctx.Close, FSharpOption<bool>.Some(Operators.DefaultArg(enableMutiSelect, true)), autoSelect);
      }
    }

    /// <summary>
    /// Click handler for the part selector button. The MouseEventArgs argument is not read.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PartSelectorClickHandler
    {
      public ToolComponent Owner;
      public FSharpOption<FSharpFunc<int, Unit>> onSelect;
      public FSharpOption<bool> enableMutiSelect;
      public FSharpOption<bool> autoSelect;

      public PartSelectorClickHandler(ToolComponent owner,FSharpOption<FSharpFunc<int,Unit>> onSelect,FSharpOption<bool> enableMutiSelect,FSharpOption<bool> autoSelect)
      {
        this.Owner = owner;
        this.onSelect = onSelect;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
      {
        // The dialog service is read from Owner when the click happens, not when the button is
        // built.
        IDialogService dialogService = Owner.dialog;
        DialogOptions options = new MudBlazor.DialogOptions();
        // Selectors open full screen and can be closed with Escape.
        options.FullScreen = (bool?) true;
        options.CloseOnEscapeKey = (bool?) true;
        // The captured options go to a new PartSelectorDialogRenderer, so every click builds fresh
        // dialog content.
        LanriNor.Client.Share.Dialogs.ShowFunDialog(dialogService, options, (FSharpFunc<FunDialogProps, NodeRenderFragment>) new PartSelectorDialogRenderer(Owner, onSelect, enableMutiSelect, autoSelect));
      }
    }

    /// <summary>
    /// Attribute writer that extends an inner chain with an OnClick, bound to comp, that runs a
    /// PartSelectorClickHandler carrying the selector options.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PartSelectorButtonRenderer
    {
      public ToolComponent Owner;
      public FSharpOption<FSharpFunc<int, Unit>> onSelect;
      public FSharpOption<bool> enableMutiSelect;
      public FSharpOption<bool> autoSelect;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public PartSelectorButtonRenderer(ToolComponent owner,FSharpOption<FSharpFunc<int,Unit>> onSelect,FSharpOption<bool> enableMutiSelect,FSharpOption<bool> autoSelect,AttrRenderFragment render)
      {
        this.Owner = owner;
        this.onSelect = onSelect;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
        this.render = render;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Example: an inner chain that starts at 2 and returns 4 puts OnClick at 4, and 5 is
        // returned.
        int next = render.Invoke(comp, builder, index);
        // The callback is bound to comp so that Blazor re-renders that component after the click.
        builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(next, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new PartSelectorClickHandler(Owner, onSelect, enableMutiSelect, autoSelect).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Writes Text as a text node in one slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StringContentWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Text;

      public StringContentWriter(string text)
      {
        this.Text = text;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Text);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a content fragment to Blazor's RenderFragment for a button's ChildContent, keeping
    /// the owning component.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildFragmentInvoker
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.AspNetCore.Components.IComponent comp;

      public ChildFragmentInvoker(NodeRenderFragment content,Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        content.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Opens a MudButton, lets the attribute chain fill it, then adds ChildContent. At index 0 with
    /// a chain that writes three attributes, the button is 0, the attributes are 1 to 3,
    /// ChildContent is 4, and 5 is returned.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudButtonChildRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public MudButtonChildRenderer(AttrRenderFragment attributes,NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The MudButton sits at index and its attributes follow from index+1. ChildContent takes
        // the slot after the last attribute.
        builder.OpenComponent<MudBlazor.MudButton>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        // The content fragment is rendered inside the button with its own sequence numbering from
        // 0.
        builder.AddAttribute(next, "ChildContent", (MulticastDelegate) new Microsoft.AspNetCore.Components.RenderFragment(new ChildFragmentInvoker(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Dialog content for the part detail. Some 12 is passed on as Some 12, None becomes Some 0,
    /// and the last argument is None.
    /// </summary>
    [Serializable]
    internal sealed class PartDetailDialogRenderer : FSharpFunc<FunDialogProps,NodeRenderFragment>
    {
      public FSharpOption<int> partId;

      [System.Diagnostics.DebuggerNonUserCode]
      internal PartDetailDialogRenderer(FSharpOption<int> partId) : base()
      {
        this.partId = partId;
      }

      public override NodeRenderFragment Invoke(FunDialogProps ctx)
      {
        // With no id given, the detail dialog is opened with 0.
        return PartDetail.Dialog(ctx.Close, FSharpOption<int>.Some(Operators.DefaultArg(partId, 0)), null);
      }
    }

    /// <summary>
    /// Opens the part detail dialog through the injected dialog service when the icon button is
    /// pressed.
    /// </summary>
    [Serializable]
    internal sealed class PartDialogOpener : FSharpFunc<Unit,Unit>
    {
      public FSharpOption<int> partId;
      public IDialogService dialog;

      [System.Diagnostics.DebuggerNonUserCode]
      internal PartDialogOpener(FSharpOption<int> partId,IDialogService dialog) : base()
      {
        this.partId = partId;
        this.dialog = dialog;
      }

      public override Unit Invoke(Unit unit)
      {
        IDialogService dialogService = dialog;
        DialogOptions options = new MudBlazor.DialogOptions();
        // MaxWidth together with FullWidth makes the dialog fill MudBlazor's widest size instead
        // of sizing to its content.
        options.MaxWidth = MaxWidth.ExtraExtraLarge;
        options.FullWidth = true;
        // Backdrop clicks do not close the detail dialog, so input is not lost by a stray click.
        // It closes only through ctx.Close.
        options.BackdropClick = false;
        LanriNor.Client.Share.Dialogs.ShowFunDialog(dialogService, options, (FSharpFunc<FunDialogProps, NodeRenderFragment>) new PartDetailDialogRenderer(partId));
        return null;
      }
    }

    /// <summary>
    /// The object overload of AddContent renders the value's ToString text, and a null value gives
    /// empty text.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ObjectContentWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Value;

      public ObjectContentWriter(object value)
      {
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Value);
        return index + 1;
      }
    }

    /// <summary>
    /// RenderFn of the DIComponent&lt;IDialogService&gt; made by PartIconButtonRenderer. It
    /// receives the injected dialog service and builds the icon button.
    /// </summary>
    [Serializable]
    internal sealed class PartIconButtonFactory : FSharpFunc<IDialogService,Task<NodeRenderFragment>>
    {
      public FSharpOption<int> partId;
      public FSharpOption<string> label;
      public FSharpOption<Variant> variant;
      public FSharpOption<MudBlazor.Color> color;
      public FSharpOption<string> icon;
      public FSharpOption<bool> noIcon;
      public FSharpOption<MudBlazor.Size> size;
      public FSharpOption<bool> vertical;

      [System.Diagnostics.DebuggerNonUserCode]
      internal PartIconButtonFactory(FSharpOption<int> partId,FSharpOption<string> label,FSharpOption<Variant> variant,FSharpOption<MudBlazor.Color> color,FSharpOption<string> icon,FSharpOption<bool> noIcon,FSharpOption<MudBlazor.Size> size,FSharpOption<bool> vertical) : base()
      {
        this.partId = partId;
        this.label = label;
        this.variant = variant;
        this.color = color;
        this.icon = icon;
        this.noIcon = noIcon;
        this.size = size;
        this.vertical = vertical;
      }

      public override Task<NodeRenderFragment> Invoke(IDialogService dialog)
      {
        // The opener captures the dialog service received here, so the detail dialog is shown
        // through the DI component's service.
        PartDialogOpener openDialog = new PartDialogOpener(partId, dialog);
        FSharpOption<NodeRenderFragment> content = null;
        // Without a label the button has no content, only the icon.
        if (label != null)
        {
          // The label is boxed to object for ObjectContentWriter. A label of Some "Open" gives the
          // text "Open" as the button content.
          object text = label.Value;
          content = FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new ObjectContentWriter(text).Invoke));
        }
        // With no icon given, the part icon path is used. A given icon replaces it completely.
        FSharpOption<string> iconPath = icon == null ? GetPartIconPath(null) : icon;
        // Arguments are positional. Each null fills an optional slot of IconButton.Build with
        // None, and noIcon is passed through as given.
        return Task.FromResult<NodeRenderFragment>(IconButton.Build((FSharpFunc<Unit,Unit>) openDialog, content, variant, color, iconPath, size, vertical, null, null, null, noIcon, (FSharpOption<bool>) null));
      }
    }

    /// <summary>
    /// Renders the part icon button as a keyed DIComponent&lt;IDialogService&gt;, so the button
    /// obtains the dialog service by injection.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PartIconButtonRenderer
    {
      public FSharpOption<int> partId;
      public FSharpOption<string> label;
      public FSharpOption<Variant> variant;
      public FSharpOption<MudBlazor.Color> color;
      public FSharpOption<string> icon;
      public FSharpOption<bool> noIcon;
      public FSharpOption<MudBlazor.Size> size;
      public FSharpOption<bool> vertical;

      public PartIconButtonRenderer(FSharpOption<int> partId,FSharpOption<string> label,FSharpOption<Variant> variant,FSharpOption<MudBlazor.Color> color,FSharpOption<string> icon,FSharpOption<bool> noIcon,FSharpOption<MudBlazor.Size> size,FSharpOption<bool> vertical)
      {
        this.partId = partId;
        this.label = label;
        this.variant = variant;
        this.color = color;
        this.icon = icon;
        this.noIcon = noIcon;
        this.size = size;
        this.vertical = vertical;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Three slots: for index 0 the component is at 0, RenderFn at 1, IsStatic at 2, and 3 is
        // returned. The key takes no slot.
        builder.OpenComponent<DIComponent<IDialogService>>(index);
        // Keyed by part id. A changed id makes Blazor build a new instance, so the static RenderFn
        // runs again for the new id.
        builder.SetKey(partId);
        builder.AddAttribute(index + 1, "RenderFn", (object) new PartIconButtonFactory(partId, label, variant, color, icon, noIcon, size, vertical));
        // IsStatic true keeps the first render's result. Changes in label, colour and so on after
        // that reach the button only through a new key.
        builder.AddAttribute(index + 2, "IsStatic", (object) true);
        builder.CloseComponent();
        return index + 3;
      }
    }

    /// <summary>
    /// Combines select and close. For 7 it calls onSelect with 7 and then onClose with unit, and
    /// returns onClose's result.
    /// </summary>
    [Serializable]
    internal sealed class SelectThenCloseHandler : FSharpFunc<int,Unit>
    {
      public FSharpFunc<int, Unit> onSelect;
      public FSharpFunc<Unit, Unit> onClose;

      [System.Diagnostics.DebuggerNonUserCode]
      internal SelectThenCloseHandler(FSharpFunc<int,Unit> onSelect,FSharpFunc<Unit,Unit> onClose) : base()
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
      }

      public override Unit Invoke(int x)
      {
        onSelect.Invoke(x);
        return onClose.Invoke(null);
      }
    }

    /// <summary>
    /// Sets the component key from Key and returns the index unchanged, because a key uses no
    /// sequence number. It must follow OpenComponent directly.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SimpleKeyWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;

      public SimpleKeyWriter(string key)
      {
        this.Key = key;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.SetKey(Key);
        return index;
      }
    }

    /// <summary>
    /// Disposes the scope made by ServiceScopeRenderFactory when the hook's OnDispose fires. Tag 1
    /// is ValueSome, so ValueNone is skipped.
    /// </summary>
    [Serializable]
    internal sealed class ServiceScopeDisposer : FSharpFunc<Unit,Unit>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<IServiceScope> scope;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ServiceScopeDisposer(FSharpValueOption<IServiceScope> scope) : base()
      {
        this.scope = scope;
      }

      public override Unit Invoke(Unit unit)
      {
        if (scope.Tag == 1)
        {
          scope.Item.Dispose();
        }
        return null;
      }
    }

    /// <summary>
    /// Publishes a service provider as a fixed CascadingValue named "fun-blazor-scoped-services".
    /// Index 5 writes Name at 5, IsFixed at 6 and Value at 7, and returns 8.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ServiceProviderWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public IServiceProvider ServiceProvider;

      public ServiceProviderWriter(IServiceProvider serviceProvider)
      {
        this.ServiceProvider = serviceProvider;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Name", (object) "fun-blazor-scoped-services");
        builder.AddAttribute(index + 1, "IsFixed", (object) true);
        builder.AddAttribute(index + 2, "Value", (object) ServiceProvider);
        return index + 3;
      }
    }

    /// <summary>
    /// Wraps a node as a RenderFragment for ChildContent. The node starts its own numbering at 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RenderNodeInvoker
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.AspNetCore.Components.IComponent comp;

      public RenderNodeInvoker(NodeRenderFragment node,Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Opens CascadingValue&lt;IServiceProvider&gt; at index, lets ServiceProviderWriter fill the
    /// slots from index+1, and puts ChildContent after them. From 0, ChildContent lands at 4 and 5
    /// is returned.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CascadingProviderRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      public CascadingProviderRenderer(NodeRenderFragment node,AttrRenderFragment attributes)
      {
        this.node = node;
        this.attributes = attributes;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<IServiceProvider>>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", (MulticastDelegate) new Microsoft.AspNetCore.Components.RenderFragment(new RenderNodeInvoker(node, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// RenderFn for the DIComponent of GuidKeyedDiComponentBuilderAlt. It creates a DI scope from
    /// the hook's provider, ties the scope's disposal to the hook, and cascades the scope's
    /// provider around the node.
    /// </summary>
    [Serializable]
    internal sealed class ServiceScopeRenderFactory : FSharpFunc<IComponentHook,Task<NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ServiceScopeRenderFactory(NodeRenderFragment node) : base()
      {
        this.node = node;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        // One scope per hook instance. Because the builder's key changes on every render, each
        // render brings a new hook and with it a new scope.
        FSharpValueOption<IServiceScope> scope = FSharpValueOption<IServiceScope>.NewValueSome(ServiceProviderServiceExtensions.GetService<IServiceScopeFactory>(hook.ServiceProvider).CreateScope());
        CommonExtensions.AddToObservable((IObservable<Unit>) hook.OnDispose, (FSharpFunc<Unit,Unit>) new ServiceScopeDisposer(scope));
        IServiceProvider services;
        if (scope.Tag == 0)
        {
          services = hook.ServiceProvider;
        }
        else
        {
          services = scope.Item.ServiceProvider;
        }
        AttrRenderFragment attributes = new AttrRenderFragment(new ServiceProviderWriter(services).Invoke);
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new CascadingProviderRenderer(node, attributes).Invoke));
      }
    }

    /// <summary>
    /// Wraps a node in a DIComponent&lt;IComponentHook&gt; keyed with a new GUID and with
    /// ServiceScopeRenderFactory as RenderFn. From index 0: component 0, RenderFn 1, IsStatic 2,
    /// and 3 is returned.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GuidKeyedDiComponentBuilderAlt
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public GuidKeyedDiComponentBuilderAlt(NodeRenderFragment node)
      {
        this.node = node;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        // The key is "DIComponent-" followed by the GUID's 36-character default text form.
        string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
        AttrRenderFragment keyAttribute = new AttrRenderFragment(new SimpleKeyWriter(key).Invoke);
        int next = keyAttribute.Invoke(comp, builder, index + 1);
        // RenderFn takes next, which equals index + 1 because the key writer used no slot.
        builder.AddAttribute(next, "RenderFn", (object) new ServiceScopeRenderFactory(node));
        builder.AddAttribute(next + 1, "IsStatic", (object) false);
        builder.CloseComponent();
        return next + 2;
      }
    }

    /// <summary>
    /// Writes StartIcon into one slot and returns the next number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StartIconAttrWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Icon;

      public StartIconAttrWriter(string icon)
      {
        this.Icon = icon;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "StartIcon", (object) Icon);
        return index + 1;
      }
    }

    /// <summary>
    /// Appends Variant after the wrapped writer's attributes.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class VariantButtonRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.Variant Variant;

      public VariantButtonRenderer(AttrRenderFragment render,MudBlazor.Variant variant)
      {
        this.render = render;
        this.Variant = variant;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Variant", (object) Variant);
        return next + 1;
      }
    }

    /// <summary>
    /// Appends Color after the wrapped writer. An inner result of 3 puts Color at 3 and returns 4.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ColorButtonRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.Color Color;

      public ColorButtonRenderer(AttrRenderFragment render,MudBlazor.Color color)
      {
        this.render = render;
        this.Color = color;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Color", (object) Color);
        return next + 1;
      }
    }

    /// <summary>
    /// Appends Size after the wrapped writer's last slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SizeButtonRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.Size Size;

      public SizeButtonRenderer(AttrRenderFragment render,MudBlazor.Size size)
      {
        this.render = render;
        this.Size = size;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Size", (object) Size);
        return next + 1;
      }
    }

    /// <summary>
    /// Appends FullWidth after the wrapped writer, using the bool overload of AddAttribute.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FullWidthButtonRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool FullWidth;

      public FullWidthButtonRenderer(AttrRenderFragment render,bool fullWidth)
      {
        this.render = render;
        this.FullWidth = fullWidth;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "FullWidth", FullWidth);
        return next + 1;
      }
    }

    /// <summary>
    /// An int callback that does nothing. ToolSelectorRenderer uses its shared Instance when no
    /// onSelect is given.
    /// </summary>
    [Serializable]
    internal sealed class NoopSelectHandler : FSharpFunc<int,Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal NoopSelectHandler() : base()
      {
      }

      public override Unit Invoke(int value)
      {
        return null;
      }

      internal static readonly NoopSelectHandler Instance = new NoopSelectHandler();
    }

    /// <summary>
    /// Builds the tool selector's dialog content from the options captured when the button was
    /// rendered.
    /// </summary>
    [Serializable]
    internal sealed class ToolSelectorRenderer : FSharpFunc<FunDialogProps,NodeRenderFragment>
    {
      public ToolComponent Owner;
      public FSharpOption<FSharpFunc<int, Unit>> onSelect;
      /// <summary>
      /// Example: None becomes Some false, and Some true stays Some true.
      /// </summary>
      public FSharpOption<bool> enableMutiSelect;
      public FSharpOption<bool> autoSelect;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolSelectorRenderer(ToolComponent owner,FSharpOption<FSharpFunc<int,Unit>> onSelect,FSharpOption<bool> enableMutiSelect,FSharpOption<bool> autoSelect) : base()
      {
        this.Owner = owner;
        this.onSelect = onSelect;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
      }

      public override NodeRenderFragment Invoke(FunDialogProps ctx)
      {
        // A missing onSelect becomes a no-op. Multi-select defaults to false for tools.
        return ((IToolComponent) LanguagePrimitives.IntrinsicFunctions.CheckThis(Owner.@this.contents)).ToolSelectorDialog(Operators.DefaultArg(onSelect, (FSharpFunc<int,Unit>) NoopSelectHandler.Instance), ctx.Close, FSharpOption<bool>.Some(Operators.DefaultArg(enableMutiSelect, false)), autoSelect);
      }
    }

    /// <summary>
    /// Click handler for the tool selector button. It reads the owner's dialog service at click
    /// time, opens the selector full screen and closable with Escape, and does not read the event
    /// args.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolSelectorClickHandler
    {
      public ToolComponent Owner;
      public FSharpOption<FSharpFunc<int, Unit>> onSelect;
      public FSharpOption<bool> enableMutiSelect;
      public FSharpOption<bool> autoSelect;

      public ToolSelectorClickHandler(ToolComponent owner,FSharpOption<FSharpFunc<int,Unit>> onSelect,FSharpOption<bool> enableMutiSelect,FSharpOption<bool> autoSelect)
      {
        this.Owner = owner;
        this.onSelect = onSelect;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
      {
        IDialogService dialogService = Owner.dialog;
        DialogOptions options = new MudBlazor.DialogOptions();
        options.FullScreen = (bool?) true;
        options.CloseOnEscapeKey = (bool?) true;
        LanriNor.Client.Share.Dialogs.ShowFunDialog(dialogService, options, (FSharpFunc<FunDialogProps, NodeRenderFragment>) new ToolSelectorRenderer(Owner, onSelect, enableMutiSelect, autoSelect));
      }
    }

    /// <summary>
    /// Extends an attribute chain with an OnClick, bound to comp, that runs a
    /// ToolSelectorClickHandler. It uses one slot after the inner chain.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolSelectorButtonRenderer
    {
      public ToolComponent Owner;
      public FSharpOption<FSharpFunc<int, Unit>> onSelect;
      public FSharpOption<bool> enableMutiSelect;
      public FSharpOption<bool> autoSelect;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ToolSelectorButtonRenderer(ToolComponent owner,FSharpOption<FSharpFunc<int,Unit>> onSelect,FSharpOption<bool> enableMutiSelect,FSharpOption<bool> autoSelect,AttrRenderFragment render)
      {
        this.Owner = owner;
        this.onSelect = onSelect;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
        this.render = render;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(next, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new ToolSelectorClickHandler(Owner, onSelect, enableMutiSelect, autoSelect).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Writes Text as a text node in one slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContentWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Text;

      public TextContentWriter(string text)
      {
        this.Text = text;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Text);
        return index + 1;
      }
    }

    /// <summary>
    /// RenderFragment adapter for the tool button's ChildContent. The content numbers its frames
    /// from 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildContentInvoker
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.AspNetCore.Components.IComponent comp;

      public ChildContentInvoker(NodeRenderFragment content,Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        content.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Opens a MudButton at index, runs the attribute chain from index+1, adds ChildContent at the
    /// number the chain returns, and returns one past it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudButtonContentRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public MudButtonContentRenderer(AttrRenderFragment attributes,NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudButton>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", (MulticastDelegate) new Microsoft.AspNetCore.Components.RenderFragment(new ChildContentInvoker(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Tool detail dialog content. toolNr Some 5 stays Some 5, None becomes Some 0, and the last
    /// argument is None.
    /// </summary>
    [Serializable]
    internal sealed class ToolDetailDialogRenderer : FSharpFunc<FunDialogProps,NodeRenderFragment>
    {
      public FSharpOption<int> toolNr;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolDetailDialogRenderer(FSharpOption<int> toolNr) : base()
      {
        this.toolNr = toolNr;
      }

      public override NodeRenderFragment Invoke(FunDialogProps ctx)
      {
        // With no tool number given, the dialog is opened with 0.
        return ToolDetail.Dialog(ctx.Close, FSharpOption<int>.Some(Operators.DefaultArg(toolNr, 0)), null);
      }
    }

    /// <summary>
    /// Opens the tool detail dialog at MudBlazor's widest size, through the dialog service captured
    /// from the DI component.
    /// </summary>
    [Serializable]
    internal sealed class ToolDialogOpener : FSharpFunc<Unit,Unit>
    {
      public FSharpOption<int> toolNr;
      public IDialogService dialog;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolDialogOpener(FSharpOption<int> toolNr,IDialogService dialog) : base()
      {
        this.toolNr = toolNr;
        this.dialog = dialog;
      }

      public override Unit Invoke(Unit unit)
      {
        IDialogService dialogService = dialog;
        DialogOptions options = new MudBlazor.DialogOptions();
        options.MaxWidth = MaxWidth.ExtraExtraLarge;
        options.FullWidth = true;
        // Backdrop clicks do not close the tool dialog.
        options.BackdropClick = false;
        LanriNor.Client.Share.Dialogs.ShowFunDialog(dialogService, options, (FSharpFunc<FunDialogProps, NodeRenderFragment>) new ToolDetailDialogRenderer(toolNr));
        return null;
      }
    }

    /// <summary>
    /// Writes the label value as text through the object overload of AddContent.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ObjectValueWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Value;

      public ObjectValueWriter(object value)
      {
        this.Value = value;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Value);
        return index + 1;
      }
    }

    /// <summary>
    /// RenderFn for the DIComponent of ToolIconButtonRenderer. It receives the dialog service and
    /// builds an icon button that opens the tool detail dialog.
    /// </summary>
    [Serializable]
    internal sealed class ToolIconButtonFactory : FSharpFunc<IDialogService,Task<NodeRenderFragment>>
    {
      public FSharpOption<int> toolNr;
      public FSharpOption<string> label;
      public FSharpOption<Variant> variant;
      public FSharpOption<MudBlazor.Color> color;
      public FSharpOption<string> icon;
      public FSharpOption<bool> noIcon;
      public FSharpOption<MudBlazor.Size> size;
      public FSharpOption<bool> vertical;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolIconButtonFactory(FSharpOption<int> toolNr,FSharpOption<string> label,FSharpOption<Variant> variant,FSharpOption<MudBlazor.Color> color,FSharpOption<string> icon,FSharpOption<bool> noIcon,FSharpOption<MudBlazor.Size> size,FSharpOption<bool> vertical) : base()
      {
        this.toolNr = toolNr;
        this.label = label;
        this.variant = variant;
        this.color = color;
        this.icon = icon;
        this.noIcon = noIcon;
        this.size = size;
        this.vertical = vertical;
      }

      public override Task<NodeRenderFragment> Invoke(IDialogService dialog)
      {
        ToolDialogOpener openDialog = new ToolDialogOpener(toolNr, dialog);
        FSharpOption<NodeRenderFragment> content = null;
        // A None label leaves content as None, so the button shows only its icon.
        if (label != null)
        {
          object text = label.Value;
          content = FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new ObjectValueWriter(text).Invoke));
        }
        // With no icon given, the tool icon path is used.
        FSharpOption<string> iconPath = icon == null ? GetToolIconPath(null) : icon;
        // Positional call in which each null is None for an optional slot of IconButton.Build.
        return Task.FromResult<NodeRenderFragment>(IconButton.Build((FSharpFunc<Unit,Unit>) openDialog, content, variant, color, iconPath, size, vertical, null, null, null, noIcon, (FSharpOption<bool>) null));
      }
    }

    /// <summary>
    /// Keyed DIComponent&lt;IDialogService&gt; holding the tool icon button. It uses three slots:
    /// for index 2 it uses 2, 3 and 4 and returns 5.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolIconButtonRenderer
    {
      public FSharpOption<int> toolNr;
      public FSharpOption<string> label;
      public FSharpOption<Variant> variant;
      public FSharpOption<MudBlazor.Color> color;
      public FSharpOption<string> icon;
      public FSharpOption<bool> noIcon;
      public FSharpOption<MudBlazor.Size> size;
      public FSharpOption<bool> vertical;

      public ToolIconButtonRenderer(FSharpOption<int> toolNr,FSharpOption<string> label,FSharpOption<Variant> variant,FSharpOption<MudBlazor.Color> color,FSharpOption<string> icon,FSharpOption<bool> noIcon,FSharpOption<MudBlazor.Size> size,FSharpOption<bool> vertical)
      {
        this.toolNr = toolNr;
        this.label = label;
        this.variant = variant;
        this.color = color;
        this.icon = icon;
        this.noIcon = noIcon;
        this.size = size;
        this.vertical = vertical;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IDialogService>>(index);
        // Keyed by tool number, so only a change of number re-runs the static factory.
        builder.SetKey(toolNr);
        // Each render passes a new factory object, but with IsStatic true the first button built
        // for a given key is what stays shown.
        builder.AddAttribute(index + 1, "RenderFn", (object) new ToolIconButtonFactory(toolNr, label, variant, color, icon, noIcon, size, vertical));
        builder.AddAttribute(index + 2, "IsStatic", (object) true);
        builder.CloseComponent();
        return index + 3;
      }
    }

    /// <summary>
    /// Select then close for a tool id. onSelect(x) runs first, and onClose's unit result is
    /// returned.
    /// </summary>
    [Serializable]
    internal sealed class ToolSelectHandler : FSharpFunc<int,Unit>
    {
      public FSharpFunc<int, Unit> onSelect;
      public FSharpFunc<Unit, Unit> onClose;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolSelectHandler(FSharpFunc<int,Unit> onSelect,FSharpFunc<Unit,Unit> onClose) : base()
      {
        this.onSelect = onSelect;
        this.onClose = onClose;
      }

      public override Unit Invoke(int x)
      {
        // Select first, then close, as in the other selectors.
        onSelect.Invoke(x);
        return onClose.Invoke(null);
      }
    }

    /// <summary>
    /// Applies Key to the frame opened just before and returns the index unchanged, since a key
    /// takes no sequence number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GuidKeyWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;

      public GuidKeyWriter(string key)
      {
        this.Key = key;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.SetKey(Key);
        return index;
      }
    }

    /// <summary>
    /// Disposal callback for the scope of ScopedComponentFactory. It skips ValueNone (tag 0) and
    /// disposes only ValueSome (tag 1).
    /// </summary>
    [Serializable]
    internal sealed class ScopeCloser : FSharpFunc<Unit,Unit>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<IServiceScope> scope;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ScopeCloser(FSharpValueOption<IServiceScope> scope) : base()
      {
        this.scope = scope;
      }

      public override Unit Invoke(Unit unit)
      {
        if (scope.Tag == 1)
        {
          scope.Item.Dispose();
        }
        return null;
      }
    }

    /// <summary>
    /// Writes Name, IsFixed and Value for the scoped-services cascade into three slots starting at
    /// index.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ScopedProviderWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public IServiceProvider ServiceProvider;

      public ScopedProviderWriter(IServiceProvider serviceProvider)
      {
        this.ServiceProvider = serviceProvider;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Name", (object) "fun-blazor-scoped-services");
        builder.AddAttribute(index + 1, "IsFixed", (object) true);
        builder.AddAttribute(index + 2, "Value", (object) ServiceProvider);
        return index + 3;
      }
    }

    /// <summary>
    /// ChildContent adapter that renders the node for comp from sequence number 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ScopedNodeInvoker
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.AspNetCore.Components.IComponent comp;

      public ScopedNodeInvoker(NodeRenderFragment node,Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Opens CascadingValue&lt;IServiceProvider&gt; around the node. ChildContent follows the
    /// attribute slots, and one past it is returned.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ScopedCascadeRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      public ScopedCascadeRenderer(NodeRenderFragment node,AttrRenderFragment attributes)
      {
        this.node = node;
        this.attributes = attributes;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<IServiceProvider>>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", (MulticastDelegate) new Microsoft.AspNetCore.Components.RenderFragment(new ScopedNodeInvoker(node, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// RenderFn used by GuidKeyedComponentBuilder. It creates a scope from the hook's provider and
    /// cascades that scope's provider to the node.
    /// </summary>
    [Serializable]
    internal sealed class ScopedComponentFactory : FSharpFunc<IComponentHook,Task<NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ScopedComponentFactory(NodeRenderFragment node) : base()
      {
        this.node = node;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        FSharpValueOption<IServiceScope> scope = FSharpValueOption<IServiceScope>.NewValueSome(ServiceProviderServiceExtensions.GetService<IServiceScopeFactory>(hook.ServiceProvider).CreateScope());
        // The scope lives exactly as long as this hook instance.
        CommonExtensions.AddToObservable((IObservable<Unit>) hook.OnDispose, (FSharpFunc<Unit,Unit>) new ScopeCloser(scope));
        IServiceProvider services;
        if (scope.Tag == 0)
        {
          services = hook.ServiceProvider;
        }
        else
        {
          services = scope.Item.ServiceProvider;
        }
        AttrRenderFragment attributes = new AttrRenderFragment(new ScopedProviderWriter(services).Invoke);
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new ScopedCascadeRenderer(node, attributes).Invoke));
      }
    }

    /// <summary>
    /// Wraps a node in a GUID-keyed DIComponent&lt;IComponentHook&gt; whose RenderFn is
    /// ScopedComponentFactory. From index 0 it uses 0, 1 and 2 and returns 3.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GuidKeyedComponentBuilder
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public GuidKeyedComponentBuilder(NodeRenderFragment node)
      {
        this.node = node;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        // A new key on every render rebuilds the scoped component and its DI scope each time.
        string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
        AttrRenderFragment keyAttribute = new AttrRenderFragment(new GuidKeyWriter(key).Invoke);
        // The key writer returns index + 1 unchanged, so RenderFn takes that slot and IsStatic the
        // next one.
        int next = keyAttribute.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "RenderFn", (object) new ScopedComponentFactory(node));
        builder.AddAttribute(next + 1, "IsStatic", (object) false);
        builder.CloseComponent();
        return next + 2;
      }
    }

    /// <summary>
    /// Writes an inline style and then StartIcon, using two slots, for a button that must keep its
    /// width in a flex row.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StyledStartIconWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Icon;

      public StyledStartIconWriter(string icon)
      {
        this.Icon = icon;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The builder comes from a shared pool and is returned in finally even if AddAttribute
        // throws. ToString runs before the return, so the pooled builder is not read after reuse.
        System.Text.StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Produces the style "flex-shrink: 0; ", which keeps the button from shrinking in a flex
          // row. Two slots are used: style at index and StartIcon at index+1.
          builder.AddAttribute(index, "style", style.Append("flex-shrink").Append(": ").Append(0).Append("; ").ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
        }
        // For index 2: style at 2, StartIcon at 3, and 4 is returned.
        builder.AddAttribute(index + 1, "StartIcon", (object) Icon);
        return index + 2;
      }
    }

    /// <summary>
    /// Appends Variant after the wrapped writer. An inner result of 4 puts Variant at 4 and returns
    /// 5.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class VariantWrapper
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.Variant Variant;

      public VariantWrapper(AttrRenderFragment render,MudBlazor.Variant variant)
      {
        this.render = render;
        this.Variant = variant;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Variant", (object) Variant);
        return next + 1;
      }
    }

    /// <summary>
    /// Appends Color after the wrapped writer's slots.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ColorWrapper
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.Color Color;

      public ColorWrapper(AttrRenderFragment render,MudBlazor.Color color)
      {
        this.render = render;
        this.Color = color;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Color", (object) Color);
        return next + 1;
      }
    }

    /// <summary>
    /// Appends Size after the wrapped writer's slots.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SizeWrapper
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.Size Size;

      public SizeWrapper(AttrRenderFragment render,MudBlazor.Size size)
      {
        this.render = render;
        this.Size = size;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Size", (object) Size);
        return next + 1;
      }
    }

    /// <summary>
    /// An int callback that does nothing, used as the default onSelect for the tool-list selector.
    /// </summary>
    [Serializable]
    internal sealed class NoopToolHandler : FSharpFunc<int,Unit>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal NoopToolHandler() : base()
      {
      }

      public override Unit Invoke(int value)
      {
        return null;
      }

      internal static readonly NoopToolHandler Instance = new NoopToolHandler();
    }

    /// <summary>
    /// Builds the tool-list selector's dialog content. A None onSelect falls back to
    /// NoopToolHandler.Instance, and autoSelect passes through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ToolListSelectorRenderer : FSharpFunc<FunDialogProps,NodeRenderFragment>
    {
      public ToolComponent Owner;
      public FSharpOption<FSharpFunc<int, Unit>> onSelect;
      public FSharpOption<bool> enableMutiSelect;
      public FSharpOption<bool> autoSelect;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolListSelectorRenderer(ToolComponent owner,FSharpOption<FSharpFunc<int,Unit>> onSelect,FSharpOption<bool> enableMutiSelect,FSharpOption<bool> autoSelect) : base()
      {
        this.Owner = owner;
        this.onSelect = onSelect;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
      }

      public override NodeRenderFragment Invoke(FunDialogProps ctx)
      {
        // Tool-list multi-select defaults to false.
        return ((IToolComponent) LanguagePrimitives.IntrinsicFunctions.CheckThis(Owner.@this.contents)).ToolListSelectorDialog(Operators.DefaultArg(onSelect, (FSharpFunc<int,Unit>) NoopToolHandler.Instance), ctx.Close, FSharpOption<bool>.Some(Operators.DefaultArg(enableMutiSelect, false)), autoSelect);
      }
    }

    /// <summary>
    /// Click handler for the tool-list button. It reads the owner's dialog service when clicked and
    /// ignores the event args.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolListClickHandler
    {
      public ToolComponent Owner;
      public FSharpOption<FSharpFunc<int, Unit>> onSelect;
      public FSharpOption<bool> enableMutiSelect;
      public FSharpOption<bool> autoSelect;

      public ToolListClickHandler(ToolComponent owner,FSharpOption<FSharpFunc<int,Unit>> onSelect,FSharpOption<bool> enableMutiSelect,FSharpOption<bool> autoSelect)
      {
        this.Owner = owner;
        this.onSelect = onSelect;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
      {
        IDialogService dialogService = Owner.dialog;
        DialogOptions options = new MudBlazor.DialogOptions();
        options.FullScreen = (bool?) true;
        // The tool-list selector also opens full screen and closes on Escape.
        options.CloseOnEscapeKey = (bool?) true;
        LanriNor.Client.Share.Dialogs.ShowFunDialog(dialogService, options, (FSharpFunc<FunDialogProps, NodeRenderFragment>) new ToolListSelectorRenderer(Owner, onSelect, enableMutiSelect, autoSelect));
      }
    }

    /// <summary>
    /// Extends an attribute chain with an OnClick, bound to comp, that opens the tool-list
    /// selector. An inner result of 3 puts OnClick at 3 and returns 4.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolListButtonRenderer
    {
      public ToolComponent Owner;
      public FSharpOption<FSharpFunc<int, Unit>> onSelect;
      public FSharpOption<bool> enableMutiSelect;
      public FSharpOption<bool> autoSelect;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ToolListButtonRenderer(ToolComponent owner,FSharpOption<FSharpFunc<int,Unit>> onSelect,FSharpOption<bool> enableMutiSelect,FSharpOption<bool> autoSelect,AttrRenderFragment render)
      {
        this.Owner = owner;
        this.onSelect = onSelect;
        this.enableMutiSelect = enableMutiSelect;
        this.autoSelect = autoSelect;
        this.render = render;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(next, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new ToolListClickHandler(Owner, onSelect, enableMutiSelect, autoSelect).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Writes Text as one text node.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextFragmentWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Text;

      public TextFragmentWriter(string text)
      {
        this.Text = text;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Text);
        return index + 1;
      }
    }

    /// <summary>
    /// ChildContent adapter for the tool-list button, numbering its frames from 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolNodeInvoker
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.AspNetCore.Components.IComponent comp;

      public ToolNodeInvoker(NodeRenderFragment content,Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        content.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Opens a MudButton, fills its attributes from index+1, and adds ChildContent after them.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudButtonToolRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public MudButtonToolRenderer(AttrRenderFragment attributes,NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudButton>(index);
        int next = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", (MulticastDelegate) new Microsoft.AspNetCore.Components.RenderFragment(new ToolNodeInvoker(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Tool-list detail dialog content. Some 9 stays Some 9, and None becomes Some 0.
    /// </summary>
    [Serializable]
    internal sealed class ToolListDetailDialogRenderer : FSharpFunc<FunDialogProps,NodeRenderFragment>
    {
      public FSharpOption<int> toolListNr;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolListDetailDialogRenderer(FSharpOption<int> toolListNr) : base()
      {
        this.toolListNr = toolListNr;
      }

      public override NodeRenderFragment Invoke(FunDialogProps ctx)
      {
        // With no list number given, 0 is passed. The two trailing arguments are left as None.
        return ToolListDetail.Dialog(ctx.Close, FSharpOption<int>.Some(Operators.DefaultArg(toolListNr, 0)), null, null);
      }
    }

    /// <summary>
    /// Opens the tool-list detail dialog at MudBlazor's widest size and full width, through the
    /// captured dialog service.
    /// </summary>
    [Serializable]
    internal sealed class ToolListDialogOpener : FSharpFunc<Unit,Unit>
    {
      public FSharpOption<int> toolListNr;
      public IDialogService dialog;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolListDialogOpener(FSharpOption<int> toolListNr,IDialogService dialog) : base()
      {
        this.toolListNr = toolListNr;
        this.dialog = dialog;
      }

      public override Unit Invoke(Unit unit)
      {
        IDialogService dialogService = dialog;
        DialogOptions options = new MudBlazor.DialogOptions();
        options.MaxWidth = MaxWidth.ExtraExtraLarge;
        options.FullWidth = true;
        // Backdrop clicks do not close the tool-list dialog.
        options.BackdropClick = false;
        LanriNor.Client.Share.Dialogs.ShowFunDialog(dialogService, options, (FSharpFunc<FunDialogProps, NodeRenderFragment>) new ToolListDetailDialogRenderer(toolListNr));
        return null;
      }
    }

    /// <summary>
    /// Writes the boxed label as text; the object overload turns it into its string form.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LabelContentWriter
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Label;

      public LabelContentWriter(object label)
      {
        this.Label = label;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Label);
        return index + 1;
      }
    }

    /// <summary>
    /// RenderFn for the DIComponent of ToolListIconButtonRenderer. With the injected dialog service
    /// it builds an icon button that opens the tool-list detail dialog.
    /// </summary>
    [Serializable]
    internal sealed class ToolListIconButtonFactory : FSharpFunc<IDialogService,Task<NodeRenderFragment>>
    {
      public FSharpOption<int> toolListNr;
      public FSharpOption<string> label;
      public FSharpOption<Variant> variant;
      public FSharpOption<MudBlazor.Color> color;
      public FSharpOption<string> icon;
      public FSharpOption<bool> noIcon;
      public FSharpOption<MudBlazor.Size> size;
      public FSharpOption<bool> vertical;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolListIconButtonFactory(FSharpOption<int> toolListNr,FSharpOption<string> label,FSharpOption<Variant> variant,FSharpOption<MudBlazor.Color> color,FSharpOption<string> icon,FSharpOption<bool> noIcon,FSharpOption<MudBlazor.Size> size,FSharpOption<bool> vertical) : base()
      {
        this.toolListNr = toolListNr;
        this.label = label;
        this.variant = variant;
        this.color = color;
        this.icon = icon;
        this.noIcon = noIcon;
        this.size = size;
        this.vertical = vertical;
      }

      public override Task<NodeRenderFragment> Invoke(IDialogService dialog)
      {
        ToolListDialogOpener openDialog = new ToolListDialogOpener(toolListNr, dialog);
        FSharpOption<NodeRenderFragment> content = null;
        // A None label leaves content as None, so only the icon is shown.
        if (label != null)
        {
          object text = label.Value;
          content = FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new LabelContentWriter(text).Invoke));
        }
        // With no icon given, the tool-list icon path is used.
        FSharpOption<string> iconPath = icon == null ? GetToolListIconPath(null) : icon;
        return Task.FromResult<NodeRenderFragment>(IconButton.Build((FSharpFunc<Unit,Unit>) openDialog, content, variant, color, iconPath, size, vertical, null, null, null, noIcon, (FSharpOption<bool>) null));
      }
    }

    /// <summary>
    /// Keyed DIComponent&lt;IDialogService&gt; for the tool-list icon button. Index 0 gives
    /// component 0, RenderFn 1 and IsStatic 2, and 3 is returned.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolListIconButtonRenderer
    {
      public FSharpOption<int> toolListNr;
      public FSharpOption<string> label;
      public FSharpOption<Variant> variant;
      public FSharpOption<MudBlazor.Color> color;
      public FSharpOption<string> icon;
      public FSharpOption<bool> noIcon;
      public FSharpOption<MudBlazor.Size> size;
      public FSharpOption<bool> vertical;

      public ToolListIconButtonRenderer(FSharpOption<int> toolListNr,FSharpOption<string> label,FSharpOption<Variant> variant,FSharpOption<MudBlazor.Color> color,FSharpOption<string> icon,FSharpOption<bool> noIcon,FSharpOption<MudBlazor.Size> size,FSharpOption<bool> vertical)
      {
        this.toolListNr = toolListNr;
        this.label = label;
        this.variant = variant;
        this.color = color;
        this.icon = icon;
        this.noIcon = noIcon;
        this.size = size;
        this.vertical = vertical;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IDialogService>>(index);
        // Keyed by list number, so a new number gives a new component and a fresh static render.
        builder.SetKey(toolListNr);
        builder.AddAttribute(index + 1, "RenderFn", (object) new ToolListIconButtonFactory(toolListNr, label, variant, color, icon, noIcon, size, vertical));
        builder.AddAttribute(index + 2, "IsStatic", (object) true);
        builder.CloseComponent();
        return index + 3;
      }
    }
  }
}
