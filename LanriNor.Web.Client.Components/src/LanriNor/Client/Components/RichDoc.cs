/*
 * Blazor component that renders a rich document view through a prebuilt render fragment, plus a
 * static helper that builds a button fragment. On initialization it creates a
 * DotNetObjectReference to itself, so script code can call its JSInvokable methods. Those methods
 * pass save success or failure to the callbacks supplied by the parent, and hand out the SetApi
 * address and the Method name. Render turns the optional GetApi and SetApi parameters into text
 * passed to the fragment.
 */
using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;

namespace LanriNor.Client.Components
{
  [Serializable]
  public partial class RichDoc : FunComponent, IAsyncDisposable
  {
    /// <summary>
    /// Set in OnInitialized, so it is null until the component has initialized.
    /// </summary>
    internal DotNetObjectReference<RichDoc> objRef;
    internal int uniqueId;
    internal IJSRuntime jsRuntime;
    internal FSharpOption<string> apiGetterValue;
    internal FSharpOption<string> apiSetterValue;
    internal string methodName;
    internal AttrRenderFragment extraAttributes;
    internal Func<Unit, Unit> savedCallback;
    internal Func<string, Unit> saveFailedCallback;

    protected override void OnInitialized()
    {
      this.objRef = DotNetObjectReference.Create<RichDoc>(this);
    }

    public override NodeRenderFragment Render()
    {
      // For example, GetApi Some "/api/doc/1" gives "getApi=/api/doc/1", while None, represented
      // as null, gives an empty string.
      string getApiValue = this.GetApi == null ? string.Empty : "getApi=" + this.GetApi.Value;
      // Only whether SetApi is present matters here; its address is not put into this text but is
      // served to script by getSetApi.
      string setApiValue = this.SetApi == null ? string.Empty : "canEdit=true";
      return new NodeRenderFragment(new RenderFragments.RenderFragments4.RichDocIframeFragment(this, getApiValue, setApiValue).Invoke);
    }

    [JSInvokable]
    public void onRichDocSaved()
    {
      // The unit value is passed as null, which is how Unit is represented.
      this.OnRichDocSaved((Unit) null);
    }

    [JSInvokable]
    public void onRichDocSaveFailed(string message)
    {
      this.OnRichDocSaveFailed(message);
    }

    [JSInvokable]
    public string getSetApi()
    {
      FSharpOption<string> setApi = this.SetApi;
      // Returns null when SetApi is None, so script receives no setter address.
      return setApi == null ? (string) null : setApi.Value;
    }

    [JSInvokable]
    public string getMethod()
    {
      return this.Method;
    }

    [Inject]
    public IJSRuntime JS
    {
      get => this.jsRuntime;
      set => this.jsRuntime = value;
    }

    [Parameter]
    public FSharpOption<string> GetApi
    {
      get => this.apiGetterValue;
      set => this.apiGetterValue = value;
    }

    [Parameter]
    public FSharpOption<string> SetApi
    {
      get => this.apiSetterValue;
      set => this.apiSetterValue = value;
    }

    [Parameter]
    public string Method
    {
      get => this.methodName;
      set => this.methodName = value;
    }

    [Parameter]
    public AttrRenderFragment Attributes
    {
      get => this.extraAttributes;
      set => this.extraAttributes = value;
    }

    [Parameter]
    public Func<Unit, Unit> OnRichDocSaved
    {
      get => this.savedCallback;
      set => this.savedCallback = value;
    }

    [Parameter]
    public Func<string, Unit> OnRichDocSaveFailed
    {
      get => this.saveFailedCallback;
      set => this.saveFailedCallback = value;
    }

    /// <summary>
    /// Passes every optional argument unchanged to the button fragment, and an omitted argument
    /// arrives as null (None). Unlike the component's string SetApi, setApi here is a function from
    /// string to string.
    /// </summary>
    public static NodeRenderFragment Btn(
      string title,
      [OptionalArgument] FSharpOption<string> getApi,
      [OptionalArgument] FSharpOption<FSharpFunc<string, string>> setApi,
      [OptionalArgument] FSharpOption<bool> canEdit,
      [OptionalArgument] FSharpOption<bool> canEditLabel,
      [OptionalArgument] FSharpOption<string> method,
      [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved,
      [OptionalArgument] FSharpOption<string> label,
      [OptionalArgument] FSharpOption<Variant> variant,
      [OptionalArgument] FSharpOption<Color> color,
      [OptionalArgument] FSharpOption<Size> size,
      [OptionalArgument] FSharpOption<string> icon,
      [OptionalArgument] FSharpOption<bool> iconOnly)
    {
      return new NodeRenderFragment(new RenderFragments.RenderFragments4.RichDocButtonFragment(title, getApi, setApi, canEdit, canEditLabel, method, onSaved, label, variant, color, size, icon, iconOnly).Invoke);
    }
  }
}
