/*
 * Builds the two hosting-settings sections of a MudBlazor form: one for HTTP endpoint fields and
 * one for the IIS or self-host choice. Each public function pulls one field out of an
 * AdaptiveForm<Setting, string>, together with its setter and its validation errors. It then binds
 * that adaptive value to a view factory, which returns the field's editors followed by
 * BasicControls.errorView. The editors are built from small captured-state objects that write
 * Blazor render-tree frames. Each one takes a sequence index and returns the next free one, so
 * callers must thread the returned index into the following call. Every ValueChanged handler
 * builds a whole new HttpSetting or HostSetting from the captured old value and passes it to the
 * form's setter.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Server.Starter.UI
{
  /// <summary>
  /// Public entry points plus the render helpers they build on. The helpers hold the values they
  /// captured when a view was created, so a rendered view reflects the setting as it was when the
  /// form last produced it.
  /// </summary>
  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Host
  {
    /// <summary>
    /// Renders the HTTP part of the settings form. It takes the translator used for labels and the
    /// form that owns the Setting value.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static NodeRenderFragment httpSetting(Fun.Blazor.I18n.I18n i18n, AdaptiveForm<Setting, string> settingsForm)
    {
      // UseFieldWithErrors yields an adaptive ((HttpSetting, setter), errors) tuple for the Http
      // field. Binding it to HttpSettingViewFactory makes a fresh fragment each time that tuple
      // changes, and adapt.Run turns the resulting adaptive fragment into a NodeRenderFragment
      // usable by the caller.
      return DslAdaptive.adapt.Run(AValModule.bind<Tuple<Tuple<HttpSetting, FSharpFunc<HttpSetting, Unit>>, FSharpList<string>>, NodeRenderFragment>(new Host.HttpSettingViewFactory(i18n), settingsForm.UseFieldWithErrors<HttpSetting>(x => x.Http)));
    }

    /// <summary>
    /// Renders the hosting-mode part of the settings form, with the same form and translator
    /// contract as httpSetting.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static NodeRenderFragment hostSetting(Fun.Blazor.I18n.I18n i18n, AdaptiveForm<Setting, string> settingsForm)
    {
      // Same pattern as httpSetting, but over the Host field. The factory gets the current
      // HostSetting case, its setter and its error list.
      return DslAdaptive.adapt.Run(AValModule.bind<Tuple<Tuple<HostSetting, FSharpFunc<HostSetting, Unit>>, FSharpList<string>>, NodeRenderFragment>(new Host.HostSettingViewFactory(i18n), settingsForm.UseFieldWithErrors<HostSetting>(x => x.Host)));
    }

    /// <summary>
    /// Attribute fragment that writes a translated Label onto the text field opened by
    /// HttpSettingsPanel for the schema.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SchemaLabelFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public SchemaLabelFragment(string x)
      {
        this.x = x;
      }

      /// <summary>
      /// Attribute fragments share this contract: they write at the given sequence index and return
      /// the next unused one. Here one attribute is written, so index 5 returns 6.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Adds the schema string as Value after running the wrapped label fragment. Nesting fragments
    /// this way fixes the attribute order: label first, then value.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SchemaValueFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public SchemaValueFragment(AttrRenderFragment render, string x)
      {
        this.render = render;
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The wrapped fragment runs first and reports where it stopped. Value is written at that
        // index, so starting at 5 the label takes 5, the value takes 6, and 7 is returned.
        int index1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index1, "Value", (object) this.x);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Label attribute for the IP text field, set from the translated Hosting.IP string.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IpLabelFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public IpLabelFragment(string x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Adds the current ipAddress as the IP field's Value, after the wrapped label fragment.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IpValueFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public IpValueFragment(AttrRenderFragment render, string x)
      {
        this.render = render;
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index1, "Value", (object) this.x);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Change handler for the IP text field, despite its name. It rebuilds the captured HttpSetting
    /// with the typed text as the address.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SetSchemaHandler
    {
      public FSharpFunc<HttpSetting, Unit> setHttp;
      public HttpSetting http;

      public SetSchemaHandler(FSharpFunc<HttpSetting, Unit> setHttp, HttpSetting http)
      {
        this.setHttp = setHttp;
        this.http = http;
      }

      internal void Invoke(string x)
      {
        // Keeps the captured schemaName and portNumber and replaces only the second constructor
        // argument, the address, with the new text.
        this.setHttp.Invoke(new HttpSetting(this.http.schemaName, x, this.http.portNumber));
      }
    }

    /// <summary>
    /// Renders the IP text field as one MudTextField&lt;string&gt; with label, value and change
    /// callback.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HttpIpFieldRenderer
    {
      public Fun.Blazor.I18n.I18n i18n;
      public FSharpFunc<HttpSetting, Unit> setHttp;
      public HttpSetting http;

      public HttpIpFieldRenderer(Fun.Blazor.I18n.I18n i18n, FSharpFunc<HttpSetting, Unit> setHttp, HttpSetting http)
      {
        this.i18n = i18n;
        this.setHttp = setHttp;
        this.http = http;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Opening a component uses one sequence number. Its attributes must follow before
        // CloseComponent, and the returned index must continue past every number used here.
        builder.OpenComponent<MudTextField<string>>(index);
        int index1 = index + 1;
        // Builds label then value as nested fragments. The label is translated at render time, so
        // a language change appears on the next render.
        AttrRenderFragment render = new AttrRenderFragment(new Host.IpValueFragment(new AttrRenderFragment(new Host.IpLabelFragment(this.i18n.tran("Hosting.IP", new object[0])).Invoke), this.http.ipAddress).Invoke);
        int index2 = render.Invoke(comp, builder, index1);
        // comp is the callback receiver, so Blazor notifies that component after each edit. The
        // handler captures the HttpSetting from this render, which supplies the fields the edit
        // leaves unchanged.
        builder.AddAttribute<string>(index2, "ValueChanged", EventCallback.Factory.Create<string>((object) comp, new Action<string>(new Host.SetSchemaHandler(this.setHttp, this.http).Invoke)));
        int index3 = index2 + 1;
        builder.CloseComponent();
        return index3;
      }
    }

    /// <summary>
    /// Label attribute for the port numeric field.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PortLabelFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public PortLabelFragment(string x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Writes the port as Value. The int is boxed to object, and Blazor's numeric field receives it
    /// as its Value parameter.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PortValueFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int x;

      public PortValueFragment(AttrRenderFragment render, int x)
      {
        this.render = render;
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index1, "Value", (object) this.x);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Change handler for the port field. It keeps the captured schema and address and replaces
    /// only the port.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SetPortHandler
    {
      public FSharpFunc<HttpSetting, Unit> setHttp;
      public HttpSetting http;

      public SetPortHandler(FSharpFunc<HttpSetting, Unit> setHttp, HttpSetting http)
      {
        this.setHttp = setHttp;
        this.http = http;
      }

      internal void Invoke(int x)
      {
        // Each edit produces a new HttpSetting and never mutates the captured one. The setter
        // decides what happens to the whole Setting value.
        this.setHttp.Invoke(new HttpSetting(this.http.schemaName, this.http.ipAddress, x));
      }
    }

    /// <summary>
    /// Lays out the HTTP editors in one flex row: a read-only schema field in a 100px box, the IP
    /// field, and a port field in a second 100px box.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HttpSettingsPanel
    {
      public Fun.Blazor.I18n.I18n i18n;
      public FSharpFunc<HttpSetting, Unit> setHttp;
      public HttpSetting http;

      public HttpSettingsPanel(Fun.Blazor.I18n.I18n i18n, FSharpFunc<HttpSetting, Unit> setHttp, HttpSetting http)
      {
        this.i18n = i18n;
        this.setHttp = setHttp;
        this.http = http;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The outer div stays open until the end of this method. Every later frame in the method
        // becomes its child.
        builder.OpenElement(index, "div");
        int index1 = index + 1;
        // The style text is assembled in a pooled StringBuilder borrowed from Fun.Blazor's
        // internal pool, and the builder must be handed back afterwards.
        StringBuilder stringBuilder1 = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // The assembled style reads "display: flex; flex-direction: row; align-items: center; ",
          // which lines the three editors up horizontally and centres them vertically.
          builder.AddAttribute(index1, "style", stringBuilder1.Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("row").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").ToString());
        }
        finally
        {
          // Returned in finally so the pooled builder goes back to the pool even if AddAttribute
          // throws.
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder1);
        }
        int index2 = index1 + 1;
        builder.OpenElement(index2, "div");
        int index3 = index2 + 1;
        StringBuilder stringBuilder2 = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Produces "width: 100px; ". Append(100) writes the integer as text before the unit is
          // added.
          builder.AddAttribute(index3, "style", stringBuilder2.Append("width").Append(": ").Append(100).Append("px; ").ToString());
        }
        finally
        {
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder2);
        }
        int index4 = index3 + 1;
        // Schema field component. Its attributes use the sequence numbers that follow the wrapper
        // div and its style.
        builder.OpenComponent<MudTextField<string>>(index4);
        int index5 = index4 + 1;
        AttrRenderFragment schemaLabel = new AttrRenderFragment(new Host.SchemaLabelFragment(this.i18n.tran("Hosting.Schema", new object[0])).Invoke);
        AttrRenderFragment schemaValue = new AttrRenderFragment(new Host.SchemaValueFragment(schemaLabel, this.http.schemaName).Invoke);
        int index6 = schemaValue.Invoke(comp, builder, index5);
        // The schema field gets no ValueChanged callback and is marked read-only, so the schema
        // shown can't be edited here.
        builder.AddAttribute(index6, "ReadOnly", true);
        int index7 = index6 + 1;
        // Closes the schema text field and then its 100px wrapper. Closing in the reverse order of
        // opening keeps the render tree balanced.
        builder.CloseComponent();
        builder.CloseElement();
        // The IP field is added straight into the flex row with no fixed-width wrapper. It
        // continues from index7 and returns the index the port wrapper starts at.
        NodeRenderFragment ipField = new NodeRenderFragment(new Host.HttpIpFieldRenderer(this.i18n, this.setHttp, this.http).Invoke);
        int index8 = ipField.Invoke(comp, builder, index7);
        builder.OpenElement(index8, "div");
        int index9 = index8 + 1;
        StringBuilder stringBuilder3 = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          builder.AddAttribute(index9, "style", stringBuilder3.Append("width").Append(": ").Append(100).Append("px; ").ToString());
        }
        finally
        {
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder3);
        }
        int index10 = index9 + 1;
        // MudNumericField<int> is used so the port arrives in the change handler as an int.
        builder.OpenComponent<MudNumericField<int>>(index10);
        int index11 = index10 + 1;
        AttrRenderFragment portLabel = new AttrRenderFragment(new Host.PortLabelFragment(this.i18n.tran("Hosting.Port", new object[0])).Invoke);
        AttrRenderFragment portValue = new AttrRenderFragment(new Host.PortValueFragment(portLabel, this.http.portNumber).Invoke);
        int index12 = portValue.Invoke(comp, builder, index11);
        builder.AddAttribute<int>(index12, "ValueChanged", EventCallback.Factory.Create<int>((object) comp, new Action<int>(new Host.SetPortHandler(this.setHttp, this.http).Invoke)));
        int index13 = index12 + 1;
        // Closes the numeric field, its 100px wrapper, and finally the outer flex row opened at
        // the start.
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        return index13;
      }
    }

    /// <summary>
    /// Renders two node fragments one after the other, so their combined output reads as one
    /// fragment.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HttpFragmentPair
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render2;

      public HttpFragmentPair(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The first fragment's returned index is the second one's starting index, so the two never
        // reuse a sequence number.
        return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Curried builder: it holds the first fragment, and given the second it returns a
    /// HttpFragmentPair rendering both in order.
    /// </summary>
    [Serializable]
    internal sealed class HttpFragmentComposer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      [DebuggerNonUserCode]
      internal HttpFragmentComposer(NodeRenderFragment render1)
      {
        this.render1 = render1;
      }

      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        return new NodeRenderFragment(new Host.HttpFragmentPair(this.render1, render2).Invoke);
      }
    }

    /// <summary>
    /// Bind continuation that maps the held adaptive source through HttpFragmentComposer. The
    /// result is the bound fragment followed by the source's current fragment.
    /// </summary>
    [Serializable]
    internal sealed class HttpFragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IAdaptiveValue<NodeRenderFragment> valueSource;

      [DebuggerNonUserCode]
      internal HttpFragmentMapper(IAdaptiveValue<NodeRenderFragment> valueSource)
      {
        this.valueSource = valueSource;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
      {
        // Whenever valueSource changes, the pair is rebuilt with the latest second fragment while
        // render1 stays fixed.
        return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new Host.HttpFragmentComposer(render1), this.valueSource);
      }
    }

    /// <summary>
    /// Turns one (HttpSetting, setter, errors) snapshot into an adaptive fragment: the HTTP panel
    /// followed by the error list.
    /// </summary>
    [Serializable]
    internal sealed class HttpSettingViewFactory : FSharpFunc<Tuple<Tuple<HttpSetting, FSharpFunc<HttpSetting, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public Fun.Blazor.I18n.I18n i18n;

      [DebuggerNonUserCode]
      internal HttpSettingViewFactory(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<HttpSetting, FSharpFunc<HttpSetting, Unit>>, FSharpList<string>> input)
      {
        // Unpacks the nested tuple from UseFieldWithErrors: Item1 holds value and setter, Item2
        // holds the error strings.
        FSharpFunc<HttpSetting, Unit> setHttp = input.Item1.Item2;
        HttpSetting http = input.Item1.Item1;
        FSharpList<string> err = input.Item2;
        // Both parts are constants because a change in the field makes the outer bind call this
        // factory again with new input.
        IAdaptiveValue<NodeRenderFragment> val1 = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new Host.HttpSettingsPanel(i18n, setHttp, http).Invoke));
        // errorView receives the list as it stands. Its output for an empty list is decided inside
        // BasicControls.
        IAdaptiveValue<NodeRenderFragment> val2 = AValModule.constant<NodeRenderFragment>(BasicControls.errorView(err));
        // Binding constant val1 through the mapper yields panel-then-errors. For example, a field
        // with two errors renders the row of editors and then the error view for those two
        // strings.
        return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new Host.HttpFragmentMapper(val2), val1);
      }
    }

    /// <summary>
    /// Attributes for the use-IIS switch: primary colour, and Value true when the current
    /// HostSetting is the IISHost case.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseIisCheckedFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool x;

      public UseIisCheckedFragment(bool x)
      {
        this.x = x;
      }

      /// <summary>
      /// Writes two attributes, so starting at index 3 it writes 3 and 4 and returns 5.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Color", (object) Color.Primary);
        int index1 = index + 1;
        builder.AddAttribute(index1, "Value", (object) this.x);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Change handler for the use-IIS switch. It swaps the whole HostSetting case instead of
    /// editing fields.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToggleIisHostHandler
    {
      public FSharpFunc<HostSetting, Unit> setHost;

      public ToggleIisHostHandler(FSharpFunc<HostSetting, Unit> setHost)
      {
        this.setHost = setHost;
      }

      internal void Invoke(bool isChecked)
      {
        // Turning the switch on starts from IISHostSetting.DefaultValue, so IIS fields typed
        // before are not kept. Turning it off gives a SelfHost with autoStart false.
        if (isChecked)
          this.setHost.Invoke(HostSetting.NewIISHost(IISHostSetting.DefaultValue));
        else
          this.setHost.Invoke(HostSetting.NewSelfHost(new SelfHostSetting(false)));
      }
    }

    /// <summary>
    /// Adds the ValueChanged callback after the colour and value fragment, so the switch is bound
    /// to ToggleIisHostHandler.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseIisCheckedChangedFragment
    {
      public FSharpFunc<HostSetting, Unit> setHost;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public UseIisCheckedChangedFragment(FSharpFunc<HostSetting, Unit> setHost, AttrRenderFragment render)
      {
        this.setHost = setHost;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render.Invoke(comp, builder, index);
        // The handler captures only setHost. The new case is built from the switch value alone,
        // not from the current HostSetting.
        builder.AddAttribute<bool>(index1, "ValueChanged", EventCallback.Factory.Create<bool>((object) comp, new Action<bool>(new Host.ToggleIisHostHandler(this.setHost).Invoke)));
        return index1 + 1;
      }
    }

    /// <summary>
    /// Text content used as the use-IIS switch's label. It is written with AddContent, so it
    /// becomes a text frame, not an attribute.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseIisLabelContent
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public UseIisLabelContent(string x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate so it can be passed as
    /// ChildContent.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseIisContentRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public UseIisContentRunner(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // A child fragment's sequence numbers begin at 0 because it renders into its own builder
        // scope. The index it returns is not needed and is dropped.
        int index = this.content.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudSwitch&lt;bool&gt; with the given attribute fragment and a ChildContent built
    /// from the label node.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UseIisSwitchFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public UseIisSwitchFragment(AttrRenderFragment attrs, NodeRenderFragment content)
      {
        this.attrs = attrs;
        this.content = content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudSwitch<bool>>(index);
        // The component itself uses index, so attributes start at index + 1 and ChildContent goes
        // at the index they return.
        int index1 = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index1, "ChildContent", (MulticastDelegate) new RenderFragment(new Host.UseIisContentRunner(this.content, comp).Invoke));
        builder.CloseComponent();
        // ChildContent used index1, so index1 + 1 is the next free sequence number for the caller.
        return index1 + 1;
      }
    }

    /// <summary>
    /// Renders the hosting-mode row: the use-IIS switch, a horizontal spacer, and a small icon
    /// button that opens its Href in a new tab.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HostSettingsPanel
    {
      public Fun.Blazor.I18n.I18n i18n;
      public FSharpFunc<HostSetting, Unit> setHost;
      public HostSetting host;

      public HostSettingsPanel(Fun.Blazor.I18n.I18n i18n, FSharpFunc<HostSetting, Unit> setHost, HostSetting host)
      {
        this.i18n = i18n;
        this.setHost = setHost;
        this.host = host;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, "div");
        int index1 = index + 1;
        StringBuilder stringBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Produces "display: flex; align-items: center; ". No direction is set, so the flex row
          // default applies.
          builder.AddAttribute(index1, "style", stringBuilder.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").ToString());
        }
        finally
        {
          global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }
        int index2 = index1 + 1;
        // A type test on the union case: any HostSetting that is not IISHost shows the switch as
        // off.
        bool isIis = this.host is HostSetting.IISHost;
        AttrRenderFragment checkedFragment = new AttrRenderFragment(new Host.UseIisCheckedFragment(isIis).Invoke);
        // Fragments are stacked as colour/value, then ValueChanged, so the attributes come out in
        // that order when the switch renders them.
        AttrRenderFragment changedFragment = new AttrRenderFragment(new Host.UseIisCheckedChangedFragment(this.setHost, checkedFragment).Invoke);
        NodeRenderFragment labelContent = new NodeRenderFragment(new Host.UseIisLabelContent(this.i18n.tran("Hosting.UseIIS", new object[0])).Invoke);
        NodeRenderFragment switchFragment = new NodeRenderFragment(new Host.UseIisSwitchFragment(changedFragment, labelContent).Invoke);
        int index3 = switchFragment.Invoke(comp, builder, index2);
        // spaceH4 is a ready-made node from BasicControls placed between the switch and the
        // button. The returned index is passed on.
        int index4 = BasicControls.spaceH4.Invoke(comp, builder, index3);
        builder.OpenComponent<MudIconButton>(index4);
        int index5 = index4 + 1;
        // The icon is given as inline SVG path markup in a string, which MudIconButton takes as
        // its Icon parameter.
        builder.AddAttribute(index5, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 17h-2v-2h2v2zm2.07-7.75l-.9.92C13.45 12.9 13 13.5 13 15h-2v-.5c0-1.1.45-2.1 1.17-2.83l1.24-1.26c.37-.36.59-.86.59-1.41 0-1.1-.9-2-2-2s-2 .9-2 2H8c0-2.21 1.79-4 4-4s4 1.79 4 4c0 .88-.36 1.68-.93 2.25z\"/>");
        int index6 = index5 + 1;
        builder.AddAttribute(index6, "Size", (object) Size.Small);
        int index7 = index6 + 1;
        // Target _blank together with Href makes the button act as a link that opens in a new
        // browser tab.
        builder.AddAttribute(index7, "Target", (object) "_blank");
        int index8 = index7 + 1;
        builder.AddAttribute(index8, "Href", (object) "/Docs/How-to-use-IIS");
        int index9 = index8 + 1;
        builder.CloseComponent();
        builder.CloseElement();
        // index9 follows the last attribute written. The div and component closes do not use
        // sequence numbers.
        return index9;
      }
    }

    /// <summary>
    /// Attributes for the auto-start switch: primary colour and the captured autoStart flag as
    /// Value.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AutoStartCheckedFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool x;

      public AutoStartCheckedFragment(bool x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Color", (object) Color.Primary);
        int index1 = index + 1;
        builder.AddAttribute(index1, "Value", (object) this.x);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Change handler for the auto-start switch. It captures the SelfHostSetting that was current
    /// when the switch was rendered.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToggleSelfHostHandler
    {
      public FSharpFunc<HostSetting, Unit> setHost;
      public SelfHostSetting setting;

      public ToggleSelfHostHandler(FSharpFunc<HostSetting, Unit> setHost, SelfHostSetting setting)
      {
        this.setHost = setHost;
        this.setting = setting;
      }

      internal void Invoke(bool isChecked)
      {
        // The bool passed in by the switch is ignored. The new value is the opposite of the
        // captured autoStart, so captured false always leads to true.
        this.setHost.Invoke(HostSetting.NewSelfHost(new SelfHostSetting(!this.setting.autoStart)));
      }
    }

    /// <summary>
    /// Adds the auto-start ValueChanged callback after the colour and value fragment.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SelfHostCheckedChangedFragment
    {
      public FSharpFunc<HostSetting, Unit> setHost;
      public SelfHostSetting setting;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public SelfHostCheckedChangedFragment(FSharpFunc<HostSetting, Unit> setHost, SelfHostSetting setting, AttrRenderFragment render)
      {
        this.setHost = setHost;
        this.setting = setting;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute<bool>(index1, "ValueChanged", EventCallback.Factory.Create<bool>((object) comp, new Action<bool>(new Host.ToggleSelfHostHandler(this.setHost, this.setting).Invoke)));
        return index1 + 1;
      }
    }

    /// <summary>
    /// Translated Hosting.AutoStart text, written as the auto-start switch's child text.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AutoStartLabelContent
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public AutoStartLabelContent(string x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// RenderFragment adapter for the auto-start label, the same as UseIisContentRunner but with
    /// its fields in a different order.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AutoStartContentRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public AutoStartContentRunner(IComponent comp, NodeRenderFragment content)
      {
        this.comp = comp;
        this.content = content;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int index = this.content.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Label attribute for the IIS site name text field.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SiteNameLabelFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public SiteNameLabelFragment(string x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Writes the captured siteName as the site name field's Value, after the label fragment.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SiteNameValueFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public SiteNameValueFragment(AttrRenderFragment render, string x)
      {
        this.render = render;
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index1, "Value", (object) this.x);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Change handler for the IIS site name. It keeps the captured account and password.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SetIisSiteNameHandler
    {
      public FSharpFunc<HostSetting, Unit> setHost;
      public IISHostSetting setting;

      public SetIisSiteNameHandler(FSharpFunc<HostSetting, Unit> setHost, IISHostSetting setting)
      {
        this.setHost = setHost;
        this.setting = setting;
      }

      internal void Invoke(string x)
      {
        // Always produces an IISHost case, since this field is only rendered while the setting is
        // IISHost.
        this.setHost.Invoke(HostSetting.NewIISHost(new IISHostSetting(x, this.setting.account, this.setting.password)));
      }
    }

    /// <summary>
    /// Renders the IIS site name MudTextField&lt;string&gt; with its label, value and change
    /// callback.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IisSiteNameFieldRenderer
    {
      public Fun.Blazor.I18n.I18n i18n;
      public FSharpFunc<HostSetting, Unit> setHost;
      public IISHostSetting setting;

      public IisSiteNameFieldRenderer(Fun.Blazor.I18n.I18n i18n, FSharpFunc<HostSetting, Unit> setHost, IISHostSetting setting)
      {
        this.i18n = i18n;
        this.setHost = setHost;
        this.setting = setting;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTextField<string>>(index);
        int index1 = index + 1;
        // Label and then value, nested in the same way as the HTTP IP field.
        AttrRenderFragment render = new AttrRenderFragment(new Host.SiteNameValueFragment(new AttrRenderFragment(new Host.SiteNameLabelFragment(this.i18n.tran("Hosting.SiteName", new object[0])).Invoke), this.setting.siteName).Invoke);
        int index2 = render.Invoke(comp, builder, index1);
        builder.AddAttribute<string>(index2, "ValueChanged", EventCallback.Factory.Create<string>((object) comp, new Action<string>(new Host.SetIisSiteNameHandler(this.setHost, this.setting).Invoke)));
        int index3 = index2 + 1;
        builder.CloseComponent();
        return index3;
      }
    }

    /// <summary>
    /// Label attribute for the IIS account field.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IisAccountLabelFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public IisAccountLabelFragment(string x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Writes the captured account as the account field's Value.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IisAccountValueFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public IisAccountValueFragment(AttrRenderFragment render, string x)
      {
        this.render = render;
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index1, "Value", (object) this.x);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Change handler for the IIS account. Site name and password come from the captured
    /// IISHostSetting.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SetIisAccountHandler
    {
      public FSharpFunc<HostSetting, Unit> setHost;
      public IISHostSetting setting;

      public SetIisAccountHandler(FSharpFunc<HostSetting, Unit> setHost, IISHostSetting setting)
      {
        this.setHost = setHost;
        this.setting = setting;
      }

      internal void Invoke(string x)
      {
        this.setHost.Invoke(HostSetting.NewIISHost(new IISHostSetting(this.setting.siteName, x, this.setting.password)));
      }
    }

    /// <summary>
    /// Renders the IIS account MudTextField&lt;string&gt;, built like the site name field.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IisAccountFieldRenderer
    {
      public Fun.Blazor.I18n.I18n i18n;
      public FSharpFunc<HostSetting, Unit> setHost;
      public IISHostSetting setting;

      public IisAccountFieldRenderer(Fun.Blazor.I18n.I18n i18n, FSharpFunc<HostSetting, Unit> setHost, IISHostSetting setting)
      {
        this.i18n = i18n;
        this.setHost = setHost;
        this.setting = setting;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTextField<string>>(index);
        int index1 = index + 1;
        AttrRenderFragment render = new AttrRenderFragment(new Host.IisAccountValueFragment(new AttrRenderFragment(new Host.IisAccountLabelFragment(this.i18n.tran("Hosting.IISAccount", new object[0])).Invoke), this.setting.account).Invoke);
        int index2 = render.Invoke(comp, builder, index1);
        builder.AddAttribute<string>(index2, "ValueChanged", EventCallback.Factory.Create<string>((object) comp, new Action<string>(new Host.SetIisAccountHandler(this.setHost, this.setting).Invoke)));
        int index3 = index2 + 1;
        builder.CloseComponent();
        return index3;
      }
    }

    /// <summary>
    /// Label attribute for the IIS password field.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IisPasswordLabelFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public IisPasswordLabelFragment(string x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object) this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps the label fragment and then sets InputType.Password, so the text field is rendered as
    /// a password input.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PasswordInputTypeFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public PasswordInputTypeFragment(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index1, "InputType", (object) InputType.Password);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Writes the captured password as Value. It is the outermost fragment, so it comes after label
    /// and input type.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IisPasswordValueFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string x;

      public IisPasswordValueFragment(AttrRenderFragment render, string x)
      {
        this.render = render;
        this.x = x;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index1, "Value", (object) this.x);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Change handler for the IIS password. It keeps the captured site name and account.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SetIisPasswordHandler
    {
      public FSharpFunc<HostSetting, Unit> setHost;
      public IISHostSetting setting;

      public SetIisPasswordHandler(FSharpFunc<HostSetting, Unit> setHost, IISHostSetting setting)
      {
        this.setHost = setHost;
        this.setting = setting;
      }

      internal void Invoke(string x)
      {
        this.setHost.Invoke(HostSetting.NewIISHost(new IISHostSetting(this.setting.siteName, this.setting.account, x)));
      }
    }

    /// <summary>
    /// Renders the fields for the active hosting case: site name, account and password for IIS, or
    /// the auto-start switch for self-host.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HostSpecificSettingsRenderer
    {
      public Fun.Blazor.I18n.I18n i18n;
      public FSharpFunc<HostSetting, Unit> setHost;
      public HostSetting host;

      public HostSpecificSettingsRenderer(Fun.Blazor.I18n.I18n i18n, FSharpFunc<HostSetting, Unit> setHost, HostSetting host)
      {
        this.i18n = i18n;
        this.setHost = setHost;
        this.host = host;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        // The region gives the two branches their own sequence space. That is why both start their
        // numbering at 0, while the caller's counter moves on by only one.
        builder.OpenRegion(sequence);
        // Only two cases are handled. Any value that is not IISHost is cast to SelfHost.
        if (this.host is HostSetting.IISHost)
        {
          HostSetting.IISHost host = (HostSetting.IISHost) this.host;
          IISHostSetting iisSetting = host.item;
          NodeRenderFragment siteNameField = new NodeRenderFragment(new Host.IisSiteNameFieldRenderer(this.i18n, this.setHost, iisSetting).Invoke);
          // Inside the region numbering starts at 0. Site name and account each return the index
          // where the next field starts.
          int index1 = siteNameField.Invoke(comp, builder, 0);
          NodeRenderFragment accountField = new NodeRenderFragment(new Host.IisAccountFieldRenderer(this.i18n, this.setHost, iisSetting).Invoke);
          int index2 = accountField.Invoke(comp, builder, index1);
          builder.OpenComponent<MudTextField<string>>(index2);
          int index3 = index2 + 1;
          AttrRenderFragment passwordLabel = new AttrRenderFragment(new Host.IisPasswordLabelFragment(this.i18n.tran("Hosting.IISPassword", new object[0])).Invoke);
          // Order of password attributes: label, InputType, then Value, and ValueChanged after
          // them.
          AttrRenderFragment passwordType = new AttrRenderFragment(new Host.PasswordInputTypeFragment(passwordLabel).Invoke);
          AttrRenderFragment passwordValue = new AttrRenderFragment(new Host.IisPasswordValueFragment(passwordType, iisSetting.password).Invoke);
          int index4 = passwordValue.Invoke(comp, builder, index3);
          // The password handler captures the same iisSetting as the other two fields. An edit
          // keeps the other two values as they stood at this render.
          builder.AddAttribute<string>(index4, "ValueChanged", EventCallback.Factory.Create<string>((object) comp, new Action<string>(new Host.SetIisPasswordHandler(this.setHost, iisSetting).Invoke)));
          builder.CloseComponent();
        }
        else
        {
          HostSetting.SelfHost host = (HostSetting.SelfHost) this.host;
          SelfHostSetting selfSetting = host.item;
          AttrRenderFragment checkedFragment = new AttrRenderFragment(new Host.AutoStartCheckedFragment(selfSetting.autoStart).Invoke);
          AttrRenderFragment changedFragment = new AttrRenderFragment(new Host.SelfHostCheckedChangedFragment(this.setHost, selfSetting, checkedFragment).Invoke);
          NodeRenderFragment labelContent = new NodeRenderFragment(new Host.AutoStartLabelContent(this.i18n.tran("Hosting.AutoStart", new object[0])).Invoke);
          // The switch takes region sequence 0, and its attributes start at 1 through the
          // changed-fragment chain, with ChildContent after them.
          builder.OpenComponent<MudSwitch<bool>>(0);
          int index1 = changedFragment.Invoke(comp, builder, 1);
          builder.AddAttribute(index1, "ChildContent", (MulticastDelegate) new RenderFragment(new Host.AutoStartContentRunner(comp, labelContent).Invoke));
          builder.CloseComponent();
        }
        builder.CloseRegion();
        // The whole region uses one number in the caller's sequence, so the caller resumes at
        // sequence + 1.
        return sequence + 1;
      }
    }

    /// <summary>
    /// Renders two fragments in turn. Used to join the host-specific fields with the error view.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SettingsFragmentPair
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render2;

      public SettingsFragmentPair(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Threads the first fragment's end index into the second, keeping sequence numbers in
        // increasing order.
        return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Holds the host-specific fragment and pairs it with whatever fragment it is given.
    /// </summary>
    [Serializable]
    internal sealed class SettingsFragmentComposer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      [DebuggerNonUserCode]
      internal SettingsFragmentComposer(NodeRenderFragment render1)
      {
        this.render1 = render1;
      }

      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        return new NodeRenderFragment(new Host.SettingsFragmentPair(this.render1, render2).Invoke);
      }
    }

    /// <summary>
    /// Bind continuation that places the bound fragment before the current value of the held
    /// adaptive source.
    /// </summary>
    [Serializable]
    internal sealed class SettingsFragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IAdaptiveValue<NodeRenderFragment> valueSource;

      [DebuggerNonUserCode]
      internal SettingsFragmentMapper(IAdaptiveValue<NodeRenderFragment> valueSource)
      {
        this.valueSource = valueSource;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
      {
        return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new Host.SettingsFragmentComposer(render1), this.valueSource);
      }
    }

    /// <summary>
    /// Renders two fragments in turn. Used to put the hosting-mode row before the combined fields
    /// and errors.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HostFragmentPair
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render2;

      public HostFragmentPair(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The same index threading as the other pair classes.
        return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// Holds the hosting-mode row fragment and pairs it with the fragment it is given.
    /// </summary>
    [Serializable]
    internal sealed class HostFragmentComposer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      [DebuggerNonUserCode]
      internal HostFragmentComposer(NodeRenderFragment render1)
      {
        this.render1 = render1;
      }

      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        return new NodeRenderFragment(new Host.HostFragmentPair(this.render1, render2).Invoke);
      }
    }

    /// <summary>
    /// Bind continuation that maps the held source of fields and errors behind the bound row
    /// fragment.
    /// </summary>
    [Serializable]
    internal sealed class HostFragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IAdaptiveValue<NodeRenderFragment> valueSource;

      [DebuggerNonUserCode]
      internal HostFragmentMapper(IAdaptiveValue<NodeRenderFragment> valueSource)
      {
        this.valueSource = valueSource;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
      {
        return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new Host.HostFragmentComposer(render1), this.valueSource);
      }
    }

    /// <summary>
    /// Turns one (HostSetting, setter, errors) snapshot into row, then host-specific fields, then
    /// errors.
    /// </summary>
    [Serializable]
    internal sealed class HostSettingViewFactory : FSharpFunc<Tuple<Tuple<HostSetting, FSharpFunc<HostSetting, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public Fun.Blazor.I18n.I18n i18n;

      [DebuggerNonUserCode]
      internal HostSettingViewFactory(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<HostSetting, FSharpFunc<HostSetting, Unit>>, FSharpList<string>> input)
      {
        // Unpacks the same nested tuple shape as the HTTP factory, here typed for HostSetting.
        FSharpFunc<HostSetting, Unit> setHost = input.Item1.Item2;
        HostSetting host = input.Item1.Item1;
        FSharpList<string> err = input.Item2;
        // The row and the host fields capture the same host value, so the switch state and the
        // fields shown always belong to one snapshot.
        IAdaptiveValue<NodeRenderFragment> val1 = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new Host.HostSettingsPanel(i18n, setHost, host).Invoke));
        IAdaptiveValue<NodeRenderFragment> val2 = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new Host.HostSpecificSettingsRenderer(i18n, setHost, host).Invoke));
        IAdaptiveValue<NodeRenderFragment> val3 = AValModule.constant<NodeRenderFragment>(BasicControls.errorView(err));
        // First joins the host-specific fields with the error view. For example, an IISHost with
        // one error gives the three IIS fields and then that error.
        IAdaptiveValue<NodeRenderFragment> settingsWithErrors = AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new Host.SettingsFragmentMapper(val3), val2);
        // Then puts the use-IIS row in front, so the final order is row, fields, errors.
        return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new Host.HostFragmentMapper(settingsWithErrors), val1);
      }
    }
  }
}
