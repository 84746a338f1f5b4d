/*
 * Renders the tool configuration editor. `config` returns a fragment that opens a DIComponent, and
 * that component's render function receives the component hook and share store. The render
 * function parses `props.configText` as JSON into a ToolConfig, falls back to `new
 * ToolConfig(true)` when parsing fails, wraps the result in an adaptive form, and sets
 * `props.GetConfig` to a function that serializes the form's current value. The view is bound to
 * the store's I18n value and holds one MudSwitch, two-way bound to a bool field of the form and
 * labelled by a translated string. Each nested class is one closure in this chain.
 */
namespace LanriNor.Client.Components.Tool {
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using System.Threading.Tasks;
  using System.Runtime;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Microsoft.FSharp;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Linq.RuntimeHelpers;
  using Microsoft.FSharp.Quotations;
  
  using System.Text.Json;
  
  using Microsoft.AspNetCore.Components;
  
  using Microsoft.AspNetCore.Components.Rendering;
  
  using Microsoft.AspNetCore.Components.Web;
  
  using Microsoft.JSInterop;
  
  using Blazored.LocalStorage;
  
  using FSharp.Data.Adaptive;
  
  using Fun.Result;
  
  using MudBlazor;
  
  using Fun.Blazor;
  
  using static Fun.Blazor.DslAdaptive;
  
  using Fun.Blazor.I18n;
  
  using LanriNor.Client.Share;
  
  using LanriNor.Client.Components;
  
  [AutoOpen]
  public static class Config {
    /// <summary>
    /// Only a fragment is built here. The DIComponentRenderer, and with it a new random key, runs
    /// each time the fragment is rendered.
    /// </summary>
    public static NodeRenderFragment config(WidgetConfigViewProp props) {
      return new NodeRenderFragment(new DIComponentRenderer(props).Invoke);
    }
    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentKeyBuilder {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;
      
      public ComponentKeyBuilder(string k) {
        this.Key = k;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.SetKey(Key);
        return index;
      }
    }
    
    [Serializable]
    internal sealed class ConfigJsonGetter : FSharpFunc<Unit, string> {
      public AdaptiveForm<ToolConfig, string> configForm;
      
      [DebuggerNonUserCode]
      internal ConfigJsonGetter(AdaptiveForm<ToolConfig, string> configForm) {
        this.configForm = configForm;
      }
      
      public override string Invoke(Unit unitVar0) {
        return JsonSerializer.Serialize<ToolConfig>(this.configForm.GetValue(), AppHttpClientExtensions.jsonOptions);
      }
    }
    
    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ColoredLabelRenderer {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Label;
      
      public ColoredLabelRenderer(string x) {
        this.Label = x;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int nextIndex;
        
        builder.AddAttribute(index, "Color", Color.Primary);
        int index_1 = index + 1;
        builder.AddAttribute(index_1, "Label", this.Label);
        nextIndex = index_1 + 1;
        return nextIndex;
      }
    }
    
    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BoolCallbackInvoker {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, Unit> Callback;
      
      public BoolCallbackInvoker(FSharpFunc<bool, Unit> fn) {
        this.Callback = fn;
      }
      
      internal void Invoke(bool delegateArg0) {
        this.Callback.Invoke(delegateArg0);
      }
    }
    
    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AutoPrintSwitchRenderer {
      public I18n i18n;
      
      public Tuple<bool, FSharpFunc<bool, Unit>> binding;
      
      public AutoPrintSwitchRenderer(I18n i18n, Tuple<bool, FSharpFunc<bool, Unit>> binding) {
        this.i18n = i18n;
        this.binding = binding;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int nextIndex;
        
        // Sequence numbers continue from the caller. Starting at 0, the component opens at 0, the
        // label takes 1 and 2, Value takes 3, ValueChanged takes 4, and 5 is returned.
        builder.OpenComponent<MudSwitch<bool>>(index);
        int index_1 = index + 1;
        AttrRenderFragment labelAttrs;
        // The label is translated when the renderer runs, so a new I18n value needs a new renderer
        // to show a different language.
        string label = this.i18n.tran("Widgets.Toolassembly.Config.AutoPrintMarkReport", Array.Empty<object>());
        labelAttrs = new AttrRenderFragment(new ColoredLabelRenderer(label).Invoke);
        bool isChecked = this.binding.Item1;
        FSharpFunc<bool, Unit> onChanged = this.binding.Item2;
        int index_2 = labelAttrs.Invoke(comp, builder, index_1);
        builder.AddAttribute(index_2, "Value", isChecked);
        builder.AddAttribute<bool>(index_2 + 1, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new BoolCallbackInvoker(onChanged).Invoke));
        nextIndex = index_2 + 2;
        builder.CloseComponent();
        return nextIndex;
      }
    }
    
    [Serializable]
    internal sealed class AutoPrintBindingFactory : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>> {
      public I18n i18n;
      
      [DebuggerNonUserCode]
      internal AutoPrintBindingFactory(I18n i18n) {
        this.i18n = i18n;
      }
      
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> binding) {
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new AutoPrintSwitchRenderer(this.i18n, binding).Invoke));
      }
    }
    
    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildItemsRenderer {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> childItems;
      
      public ChildItemsRenderer(IEnumerable<NodeRenderFragment> childItems) {
        this.childItems = childItems;
      }

      // The children render one after another, each starting at the index the previous returned.
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        foreach (NodeRenderFragment child in this.childItems)
          index = child.Invoke(comp, builder, index);
        return index;
      }
    }
    
    [Serializable]
    internal sealed class ConfigFormBinder : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>> {
      public AdaptiveForm<ToolConfig, string> configForm;
      
      [DebuggerNonUserCode]
      internal ConfigFormBinder(AdaptiveForm<ToolConfig, string> configForm) {
        this.configForm = configForm;
      }
      
      public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n) {
        // The quotation is turned into a LINQ lambda that picks one bool field of ToolConfig.
        // UseField yields an adaptive (value, setter) pair for that field, bind feeds it to
        // AutoPrintBindingFactory, and `adapt.Run` turns the result into the list's only fragment.
        IEnumerable<NodeRenderFragment> childItems = FSharpList<NodeRenderFragment>.Cons(adapt.Run(AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(new AutoPrintBindingFactory(i18n), this.configForm.UseField<bool>(LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolConfig, bool>>(FSharpExpr.Cast<Func<ToolConfig, bool>>(FSharpExpr.Deserialize40(typeof(Config), new Type[] { typeof(ToolConfig), typeof(Func<, >), typeof(bool), typeof(Tuple<, >), typeof(string), typeof(Tuple<, , , , >), typeof(int)  }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 19, 65, 117, 116, 111, 80, 114, 105, 110, 116, 77, 97, 114, 107, 82, 101, 112, 111, 114, 116, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 85, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 92, 67, 111, 110, 102, 105, 103, 46, 102, 115, 0, 128, 209, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 23, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 54, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 23, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 86, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0 })))))), FSharpList<NodeRenderFragment>.Empty);
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ChildItemsRenderer(childItems).Invoke));
      }
    }
    
    [Serializable]
    internal sealed class ConfigLoader : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>> {
      public WidgetConfigViewProp props;
      
      [DebuggerNonUserCode]
      internal ConfigLoader(WidgetConfigViewProp props) {
        this.props = props;
      }
      
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x) {
        IComponentHook comp = x.Item1;
        IShareStore store = x.Item2;
        Microsoft.FSharp.Core.FSharpResult<ToolConfig, string> parsed = AppHttpClientExtensions.fromJson<ToolConfig>(this.props.configText);
        FSharpOption<ToolConfig> parsedConfig;
        // Tag 1 is the Error case of an F# Result, so any parse failure becomes None and the
        // defaults below are used instead of reporting the error.
        if (parsed.Tag == 1) {
          parsedConfig = null;
        } else {
          parsedConfig = FSharpOption<ToolConfig>.Some(parsed.ResultValue);
        }
        // Fallback for when `configText` is not valid ToolConfig JSON. It is constructed every
        // time, even when the parsed value is used.
        ToolConfig defaultConfig = new ToolConfig(true);
        ToolConfig conf;
        if (parsedConfig != null) {
          conf = parsedConfig.Value;
        } else {
          conf = defaultConfig;
        }
        // The form starts from `conf` and keeps the user's edits. GetConfig and the switch both
        // read and write this same form.
        AdaptiveForm<ToolConfig, string> configForm = AdaptiveFormExtensions.UseAdaptiveForm<ToolConfig, string>(comp, conf);
        // Writes into the props object the caller holds, so GetConfig reflects this form only
        // after the loader has run. Each new run replaces it with a getter on a new form.
        this.props.GetConfig = new ConfigJsonGetter(configForm);
        // The view is rebuilt whenever the store's I18n value changes.
        IAdaptiveValue<NodeRenderFragment> view = AValModule.bind<I18n, NodeRenderFragment>(new ConfigFormBinder(configForm), ShareStore.GetI18n(store));
        // Nothing is awaited, so the returned task is already complete.
        return Task.FromResult<NodeRenderFragment>(adapt.Run(view));
      }
    }
    
    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DIComponentRenderer {
      public WidgetConfigViewProp props;
      
      public DIComponentRenderer(WidgetConfigViewProp props) {
        this.props = props;
      }
      
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int nextIndex;
        
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
        int index_1 = index + 1;
        AttrRenderFragment keyAttrs;
        // A new GUID on every render gives the DIComponent a key it never had before. Blazor then
        // drops the earlier instance and builds a new one, which parses `configText` again and
        // creates a new form.
        string k = "DIComponent-";
        Guid id = Guid.NewGuid();
        string key = string.Concat(k, id.ToString());
        keyAttrs = new AttrRenderFragment(new ComponentKeyBuilder(key).Invoke);
        int index_2 = keyAttrs.Invoke(comp, builder, index_1);
        builder.AddAttribute(index_2, "RenderFn", new ConfigLoader(this.props));
        int index_3 = index_2 + 1;
        builder.AddAttribute(index_3, "IsStatic", false);
        nextIndex = index_3 + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }
  }
}
