/*
 * Renders the smart booker's user-configuration form as hand-built Blazor render fragments. The
 * entry point wraps the form in a DI component that is keyed on the form object. Its render
 * function receives the shared store, reads the current translator, and passes the form and
 * translator to an environment closure that produces the body. Four binders (three text fields and
 * one switch) each take a (value, setter) pair and return a constant adaptive fragment. That
 * fragment opens a MudBlazor input, adds attributes through chained attribute fragments, and wires
 * Value and ValueChanged to the pair. Every fragment method takes the next free sequence number
 * and returns the one after its last write, so callers can chain them.
 */
using Fun.Blazor.I18n;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor.DslCE;
using MudBlazor;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using LanriNor.Client.Logistics;
using LanriNor.Client.Share;
using LanriNor.Share;

namespace LanriNor.Client.Logistics.SmartBooker
{
  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class UserConfigView
  {
    /// <summary>
    /// Returns a fragment that renders one DI component. The form object is the closure's only
    /// captured state and also the component key, so passing a different form instance replaces the
    /// rendered component instead of updating it.
    /// </summary>
    public static NodeRenderFragment userConfigView(AdaptiveForm<UserConfig, string> configForm)
    {
      var builder = new ComponentWithChildBuilder<DIComponent<IShareStore>>();
      return new NodeRenderFragment(new ConfigFormComponent(configForm).Invoke);
    }

    /// <summary>
    /// Innermost link of the from-cost-center attribute chain. It writes the translated label at
    /// the slot it is given and returns the next slot.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FromCostCenterLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public FromCostCenterLabel(string x) => this.x = x;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps the label fragment. The inner fragment runs first, so Label takes the incoming slot
    /// and FullWidth takes the slot it returns, using two slots in all.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FromCostCenterFullWidth
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public FromCostCenterFullWidth(AttrRenderFragment render) => this.render = render;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Running the wrapped fragment first keeps its attributes at lower sequence numbers than
        // FullWidth.
        int attrIndex = this.render(comp, builder, index);
        builder.AddAttribute(attrIndex, "FullWidth", true);
        return attrIndex + 1;
      }
    }

    /// <summary>
    /// Adapts the form's F# setter to the Action&lt;string&gt; that EventCallback.Factory expects.
    /// The setter returns Unit, which is dropped.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FromCostCenterChangedHandler
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> OnChanged;

      public FromCostCenterChangedHandler(FSharpFunc<string, Unit> fn) => this.OnChanged = fn;

      internal void Invoke(string delegateArg0) => this.OnChanged.Invoke(delegateArg0);
    }

    /// <summary>
    /// Render closure for the default from-cost-center text field. It holds the translator and the
    /// (value, setter) pair captured when the binder ran.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FromCostCenterField
    {
      public I18n i18n;
      /// <summary>
      /// Item1 is the text shown in the field; Item2 is the setter called with each edited value.
      /// </summary>
      public Tuple<string, FSharpFunc<string, Unit>> binding;

      public FromCostCenterField(I18n i18n, Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        this.i18n = i18n;
        this.binding = binding;
      }

      /// <summary>
      /// Opens a MudTextField&lt;string&gt; and writes four attributes into it. Traced with index
      /// 10: the component is at 10, Label at 11, FullWidth at 12, Value at 13 and ValueChanged at
      /// 14, and 15 is returned as the caller's next free slot.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTextField<string>>(index);
        int attrIndex1 = index + 1;
        // The label is translated each time the fragment renders, with no format arguments, using
        // the translator captured by the binder.
        string str1 = this.i18n.tran("Widgets.Logistics.DefaultFromCostCenter", new object[0]);
        AttrRenderFragment fragment1 = new AttrRenderFragment(new FromCostCenterLabel(str1).Invoke);
        AttrRenderFragment fragment2 = new AttrRenderFragment(new FromCostCenterFullWidth(fragment1).Invoke);
        string str2 = this.binding.Item1;
        FSharpFunc<string, Unit> fsharpFunc = this.binding.Item2;
        // Runs Label and then FullWidth, starting from the slot after the component, and returns
        // the slot after FullWidth.
        int attrIndex2 = fragment2(comp, builder, attrIndex1);
        builder.AddAttribute(attrIndex2, "Value", (object) str2);
        // Value and ValueChanged are the Blazor parameter pair for two-way binding. comp is the
        // callback receiver, so the edit event is dispatched through the hosting component before
        // the setter gets the new text.
        builder.AddAttribute<string>(attrIndex2 + 1, "Value" + "Changed", EventCallback.Factory.Create<string>(comp, new Action<string>(new FromCostCenterChangedHandler(fsharpFunc).Invoke)));
        int attrIndex3 = attrIndex2 + 2;
        // Every attribute is written before the component is closed; the returned slot is only
        // bookkeeping for the caller.
        builder.CloseComponent();
        return attrIndex3;
      }
    }

    /// <summary>
    /// F# function that turns a (value, setter) pair into an adaptive fragment. It returns a
    /// constant, so the adaptive value never signals a change. A new value reaches the field only
    /// when the binder is called again with a new pair.
    /// </summary>
    [Serializable]
    internal sealed class FromCostCenterBinder : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n i18n;

      [DebuggerNonUserCode]
      internal FromCostCenterBinder(I18n i18n) => this.i18n = i18n;

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        DslFormBuilder<string> ce = new DslFormBuilder<string>();
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new FromCostCenterField(this.i18n, binding).Invoke));
      }
    }

    /// <summary>
    /// Label link for the default to-cost-center field, with the same one-slot behaviour as the
    /// from-cost-center label.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToCostCenterLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public ToCostCenterLabel(string x) => this.x = x;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Adds FullWidth after the wrapped label, taking the slot the label returns.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToCostCenterFullWidth
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ToCostCenterFullWidth(AttrRenderFragment render) => this.render = render;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int attrIndex = this.render(comp, builder, index);
        builder.AddAttribute(attrIndex, "FullWidth", true);
        return attrIndex + 1;
      }
    }

    /// <summary>
    /// Passes each edited to-cost-center string straight to the form setter.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToCostCenterChangedHandler
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> OnChanged;

      public ToCostCenterChangedHandler(FSharpFunc<string, Unit> fn) => this.OnChanged = fn;

      internal void Invoke(string delegateArg0) => this.OnChanged.Invoke(delegateArg0);
    }

    /// <summary>
    /// Render closure for the default to-cost-center field. It uses the same slot layout as the
    /// from-cost-center field and differs only in its translation key.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToCostCenterField
    {
      public I18n i18n;
      public Tuple<string, FSharpFunc<string, Unit>> binding;

      public ToCostCenterField(I18n i18n, Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        this.i18n = i18n;
        this.binding = binding;
      }

      /// <summary>
      /// With index 0 the slots are: component 0, Label 1, FullWidth 2, Value 3, ValueChanged 4,
      /// and 5 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTextField<string>>(index);
        int attrIndex1 = index + 1;
        string str1 = this.i18n.tran("Widgets.Logistics.DefaultToCostCenter", new object[0]);
        AttrRenderFragment fragment1 = new AttrRenderFragment(new ToCostCenterLabel(str1).Invoke);
        AttrRenderFragment fragment2 = new AttrRenderFragment(new ToCostCenterFullWidth(fragment1).Invoke);
        string str2 = this.binding.Item1;
        FSharpFunc<string, Unit> fsharpFunc = this.binding.Item2;
        int attrIndex2 = fragment2(comp, builder, attrIndex1);
        builder.AddAttribute(attrIndex2, "Value", (object) str2);
        builder.AddAttribute<string>(attrIndex2 + 1, "Value" + "Changed", EventCallback.Factory.Create<string>(comp, new Action<string>(new ToCostCenterChangedHandler(fsharpFunc).Invoke)));
        int attrIndex3 = attrIndex2 + 2;
        builder.CloseComponent();
        return attrIndex3;
      }
    }

    /// <summary>
    /// Constant-fragment binder for the to-cost-center field. A changed value shows only after the
    /// binder is called again with a new pair.
    /// </summary>
    [Serializable]
    internal sealed class ToCostCenterBinder : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n i18n;

      [DebuggerNonUserCode]
      internal ToCostCenterBinder(I18n i18n) => this.i18n = i18n;

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        DslFormBuilder<string> ce = new DslFormBuilder<string>();
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ToCostCenterField(this.i18n, binding).Invoke));
      }
    }

    /// <summary>
    /// Label link for the default reason field.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public ReasonLabel(string x) => this.x = x;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Adds FullWidth after the reason label, keeping the two-slot attribute chain.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonFullWidth
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ReasonFullWidth(AttrRenderFragment render) => this.render = render;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int attrIndex = this.render(comp, builder, index);
        builder.AddAttribute(attrIndex, "FullWidth", true);
        return attrIndex + 1;
      }
    }

    /// <summary>
    /// Forwards each edited reason text to the form setter.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonChangedHandler
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> OnChanged;

      public ReasonChangedHandler(FSharpFunc<string, Unit> fn) => this.OnChanged = fn;

      internal void Invoke(string delegateArg0) => this.OnChanged.Invoke(delegateArg0);
    }

    /// <summary>
    /// Render closure for the default reason text field, built the same way as the two cost-center
    /// fields.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReasonField
    {
      public I18n i18n;
      public Tuple<string, FSharpFunc<string, Unit>> binding;

      public ReasonField(I18n i18n, Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        this.i18n = i18n;
        this.binding = binding;
      }

      /// <summary>
      /// Uses the same layout as the other text fields: component, Label, FullWidth, Value,
      /// ValueChanged. It returns index plus five.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTextField<string>>(index);
        int attrIndex1 = index + 1;
        string str1 = this.i18n.tran("Widgets.Logistics.DefaultReason", new object[0]);
        AttrRenderFragment fragment1 = new AttrRenderFragment(new ReasonLabel(str1).Invoke);
        AttrRenderFragment fragment2 = new AttrRenderFragment(new ReasonFullWidth(fragment1).Invoke);
        string str2 = this.binding.Item1;
        FSharpFunc<string, Unit> fsharpFunc = this.binding.Item2;
        int attrIndex2 = fragment2(comp, builder, attrIndex1);
        builder.AddAttribute(attrIndex2, "Value", (object) str2);
        builder.AddAttribute<string>(attrIndex2 + 1, "Value" + "Changed", EventCallback.Factory.Create<string>(comp, new Action<string>(new ReasonChangedHandler(fsharpFunc).Invoke)));
        int attrIndex3 = attrIndex2 + 2;
        builder.CloseComponent();
        return attrIndex3;
      }
    }

    /// <summary>
    /// Constant-fragment binder for the reason field, capturing the translator so the label is
    /// translated at render time.
    /// </summary>
    [Serializable]
    internal sealed class ReasonBinder : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n i18n;

      [DebuggerNonUserCode]
      internal ReasonBinder(I18n i18n) => this.i18n = i18n;

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        DslFormBuilder<string> ce = new DslFormBuilder<string>();
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ReasonField(this.i18n, binding).Invoke));
      }
    }

    /// <summary>
    /// Label link for the merge-duplicate-parts switch.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MergeLabel
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public MergeLabel(string x) => this.x = x;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Adds Color set to Primary after the label instead of FullWidth, so the switch keeps the same
    /// two-slot attribute chain as the text fields.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MergeColor
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public MergeColor(AttrRenderFragment render) => this.render = render;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int attrIndex = this.render(comp, builder, index);
        builder.AddAttribute(attrIndex, "Color", (object) Color.Primary);
        return attrIndex + 1;
      }
    }

    /// <summary>
    /// Bool counterpart of the text handlers: it passes the new toggle state to the setter and
    /// drops the Unit result.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MergeChangedHandler
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, Unit> OnChanged;

      public MergeChangedHandler(FSharpFunc<bool, Unit> fn) => this.OnChanged = fn;

      internal void Invoke(bool delegateArg0) => this.OnChanged.Invoke(delegateArg0);
    }

    /// <summary>
    /// Render closure for the merge-duplicate-parts switch. Its binding holds the current flag and
    /// the flag's setter.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MergeSwitchField
    {
      public I18n i18n;
      public Tuple<bool, FSharpFunc<bool, Unit>> binding;

      public MergeSwitchField(I18n i18n, Tuple<bool, FSharpFunc<bool, Unit>> binding)
      {
        this.i18n = i18n;
        this.binding = binding;
      }

      /// <summary>
      /// The switch binds through Value/ValueChanged. With index
      /// 0 the slots are: the switch at 0, label at 1, color at 2, Value at 3, the callback at 4,
      /// and 5 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudSwitch<bool>>(index);
        int attrIndex1 = index + 1;
        // The switch label is translated per render from the captured translator.
        string str1 = this.i18n.tran("Widgets.Logistics.MergeDuplicateParts", new object[0]);
        AttrRenderFragment fragment1 = new AttrRenderFragment(new MergeLabel(str1).Invoke);
        AttrRenderFragment fragment2 = new AttrRenderFragment(new MergeColor(fragment1).Invoke);
        bool flag = this.binding.Item1;
        FSharpFunc<bool, Unit> fsharpFunc = this.binding.Item2;
        int attrIndex2 = fragment2(comp, builder, attrIndex1);
        builder.AddAttribute(attrIndex2, "Value", (object) flag);
        // The bool callback passes the new toggle state straight to the form setter. Renaming
        builder.AddAttribute<bool>(attrIndex2 + 1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new MergeChangedHandler(fsharpFunc).Invoke)));
        int attrIndex3 = attrIndex2 + 2;
        builder.CloseComponent();
        return attrIndex3;
      }
    }

    /// <summary>
    /// Same constant-fragment binder as the text fields, but for a bool pair. A new flag value is
    /// shown only when this is called again.
    /// </summary>
    [Serializable]
    internal sealed class MergeSwitchBinder : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n i18n;

      [DebuggerNonUserCode]
      internal MergeSwitchBinder(I18n i18n) => this.i18n = i18n;

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> binding)
      {
        DslSwitchBuilder<bool> ce = new DslSwitchBuilder<bool>();
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new MergeSwitchField(this.i18n, binding).Invoke));
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ConfigFormEnvironment
    {
      public AdaptiveForm<UserConfig, string> configForm;
      /// <summary>
      /// Translator read from the shared store when the factory ran. The environment keeps that
      /// instance rather than reading the store again.
      /// </summary>
      public I18n i18n;

      public ConfigFormEnvironment(AdaptiveForm<UserConfig, string> configForm, I18n i18n)
      {
        this.configForm = configForm;
        this.i18n = i18n;
      }
    }

    /// <summary>
    /// RenderFn for the DI component. It receives the injected store and returns an already
    /// completed task, so the body is produced synchronously.
    /// </summary>
    [Serializable]
    internal sealed class ConfigFormFactory : FSharpFunc<IShareStore, Task<NodeRenderFragment>>
    {
      public AdaptiveForm<UserConfig, string> configForm;

      [DebuggerNonUserCode]
      internal ConfigFormFactory(AdaptiveForm<UserConfig, string> configForm) => this.configForm = configForm;

      public override Task<NodeRenderFragment> Invoke(IShareStore store)
      {
        // Value reads the store's translator once, at the moment RenderFn runs; the closure below
        // keeps that instance.
        I18n i18n = ShareStore.GetI18n(store).Value;
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new ConfigFormEnvironment(this.configForm, i18n).Invoke));
      }
    }

    /// <summary>
    /// Fragment returned by userConfigView. Traced with index 0: the DI component is at 0, the key
    /// takes no slot, RenderFn is at 1, IsStatic is at 2, and 3 is returned.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ConfigFormComponent
    {
      public AdaptiveForm<UserConfig, string> configForm;

      public ConfigFormComponent(AdaptiveForm<UserConfig, string> configForm) => this.configForm = configForm;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IShareStore>>(index);
        int attrIndex1 = index + 1;
        // SetKey uses no sequence number, which is why the next attribute reuses the slot after
        // the component. Because the form object is the key, Blazor discards and recreates the DI
        // component when a different form instance is passed.
        builder.SetKey((object) this.configForm);
        int attrIndex2 = attrIndex1;
        // A new factory is created on each render but always captures the same form, so the key
        // stays stable across renders of the same form.
        builder.AddAttribute(attrIndex2, "RenderFn", (object) new ConfigFormFactory(this.configForm));
        int attrIndex3 = attrIndex2 + 1;
        builder.AddAttribute(attrIndex3, "IsStatic", (object) true);
        int attrIndex4 = attrIndex3 + 1;
        builder.CloseComponent();
        return attrIndex4;
      }
    }
  }
}
