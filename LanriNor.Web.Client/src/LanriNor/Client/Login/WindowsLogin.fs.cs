/*
 * Renders a Windows login button as a Fun.Blazor node. windowsLogin returns a fragment that opens
 * a DIComponent. LoginTaskFactory takes that component's hook, share store, JS runtime and HTTP
 * client and builds a view bound to the store's I18n value. LoginViewFactory then picks the layout
 * by runtime: under WebAssembly a plain button whose click goes to LoginClickHandler, otherwise a
 * submit button paired with POST attributes aimed at /api/login/windows. Each fragment class
 * writes into the RenderTreeBuilder starting at the sequence number it is given and returns the
 * next free one, so callers chain fragments by passing each result on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using static AppHttpClientExtensions;
using Fun.Blazor;
using Fun.Blazor.I18n;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.BasicControls;

namespace LanriNor.Client.Login;

[CompilationMapping(SourceConstructFlags.Module)]
[AutoOpen]
public static partial class WindowsLogin
{
    /// <summary>
    /// Each render of the returned fragment goes through DIComponentRenderer, which carries
    /// returnUrl and isLoading into the component it opens.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static NodeRenderFragment windowsLogin(string returnUrl, ChangeableValue<bool> isLoading)
    {
        return new NodeRenderFragment(
          new DIComponentRenderer(returnUrl, isLoading).Invoke);
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class KeySetter
    {
        public string Key;

        public KeySetter(string key)
        {
            Key = key;
        }

        /// <summary>
        /// SetKey uses no sequence number, so the index comes back unchanged. The key goes on the
        /// frame opened most recently, so this must run right after OpenComponent.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ButtonAttributesFragment
    {
        public ButtonType ButtonType;

        public ButtonAttributesFragment(ButtonType buttonType)
        {
            ButtonType = buttonType;
        }

        /// <summary>
        /// Uses four consecutive sequence numbers for Color, Variant, FullWidth and ButtonType.
        /// Called with index 5, it writes at 5, 6, 7 and 8 and returns 9.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Color", Color.Primary);
            int index2 = index + 1;
            builder.AddAttribute(index2, "Variant", Variant.Filled);
            int index3 = index2 + 1;
            builder.AddAttribute(index3, "FullWidth", true);
            int index4 = index3 + 1;
            builder.AddAttribute(index4, "ButtonType", ButtonType);
            return index4 + 1;
        }
    }

    /// <summary>
    /// Sets the shared isLoading flag to true when applied to unit. The null return is how the F#
    /// unit value is represented.
    /// </summary>
    [Serializable]
    internal sealed class SetLoadingTrue : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isLoading;

        [DebuggerNonUserCode]
        internal SetLoadingTrue(ChangeableValue<bool> isLoading)
        {
            this.isLoading = isLoading;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            isLoading.Value = true;
            return null;
        }
    }

    /// <summary>
    /// Clears the shared isLoading flag. It is the counterpart of SetLoadingTrue and returns unit
    /// as null.
    /// </summary>
    [Serializable]
    internal sealed class SetLoadingFalse : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isLoading;

        [DebuggerNonUserCode]
        internal SetLoadingFalse(ChangeableValue<bool> isLoading)
        {
            this.isLoading = isLoading;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            isLoading.Value = false;
            return null;
        }
    }

    /// <summary>
    /// Has the same effect as SetLoadingFalse: it sets the shared isLoading flag to false.
    /// </summary>
    [Serializable]
    internal sealed class ResetLoadingFlag : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isLoading;

        [DebuggerNonUserCode]
        internal ResetLoadingFlag(ChangeableValue<bool> isLoading)
        {
            this.isLoading = isLoading;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            isLoading.Value = false;
            return null;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class LoginClickHandler
    {
        /// <summary>
        /// These fields copy the values held by the ClickableAttributeFragment that creates the
        /// handler, so a click sees the loading flag, hook, JS runtime, HTTP client and login URL
        /// of the render that made it.
        /// </summary>
        public ChangeableValue<bool> isLoading;

        public IComponentHook hook;

        public IJSRuntime js;

        public AppHttpClient http;

        public string url;

        public LoginClickHandler(
          ChangeableValue<bool> isLoading,
          IComponentHook hook,
          IJSRuntime js,
          AppHttpClient http,
          string url)
        {
            this.isLoading = isLoading;
            this.hook = hook;
            this.js = js;
            this.http = http;
            this.url = url;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ClickableAttributeFragment
    {
        public ChangeableValue<bool> isLoading;

        public IComponentHook hook;

        public IJSRuntime js;

        public AppHttpClient http;

        public string url;

        /// <summary>
        /// These attributes are written before OnClick; in this file they are the button's colour,
        /// variant, width and type.
        /// </summary>
        public AttrRenderFragment render;

        public ClickableAttributeFragment(
          ChangeableValue<bool> isLoading,
          IComponentHook hook,
          IJSRuntime js,
          AppHttpClient http,
          string url,
          AttrRenderFragment render)
        {
            this.isLoading = isLoading;
            this.hook = hook;
            this.js = js;
            this.http = http;
            this.url = url;
            this.render = render;
        }

        internal int Invoke(
          IComponent comp,
          RenderTreeBuilder builder,
          int index)
        {
            // The wrapped attributes run first, and OnClick goes at the index they return, which
            // keeps sequence numbers rising without gaps.
            int index2 =
              render.Invoke(comp, builder, index);
            // A new LoginClickHandler is created each time this fragment runs, carrying the values
            // captured here. comp is passed as the callback receiver, so the click is dispatched
            // through that component.
            builder.AddAttribute(
              index2,
              "OnClick",
              EventCallback.Factory.Create<MouseEventArgs>(
                comp,
                new Action<MouseEventArgs>(
                  new LoginClickHandler(
                      isLoading,
                      hook,
                      js,
                      http,
                      url)
                    .Invoke)));
            return index2 + 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TextContentFragment
    {
        public string Text;

        public TextContentFragment(string text)
        {
            Text = text;
        }

        internal int
        Invoke(
          IComponent comp,
          RenderTreeBuilder builder,
          int index)
        {
            // Text takes exactly one sequence number. The translated login label reaches the
            // button through here.
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ComponentBodyRenderer
    {
        public NodeRenderFragment body;

        public IComponent comp;

        public ComponentBodyRenderer(
          NodeRenderFragment body,
          IComponent comp)
        {
            this.body = body;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Starts at sequence 0 because it fills the builder it is handed. The returned next
            // index is not needed once the body is written.
            int index = body.Invoke(comp, tb, 0);
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class AttrNodePair
    {
        /// <summary>
        /// Pairs a set of attributes with child content. LoginViewFactory uses it to join the click
        /// attributes with the translated label.
        /// </summary>
        public AttrRenderFragment attrs;

        public NodeRenderFragment node;

        public AttrNodePair(
          AttrRenderFragment attrs,
          NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class FormAttributesFragment
    {
        public string ActionUrl;

        public FormAttributesFragment(string actionUrl)
        {
            ActionUrl = actionUrl;
        }

        internal int Invoke(
          IComponent comp,
          RenderTreeBuilder builder,
          int index)
        {
            // The two attributes take two sequence numbers. The POST goes to ActionUrl, which
            // carries the encoded returnUrl and the wasm flag.
            builder.AddAttribute(index, "method", (object)"POST");
            int index2 = index + 1;
            builder.AddAttribute(index2, "action", (object)ActionUrl);
            return index2 + 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class SuppressSubmitFragment
    {
        public AttrRenderFragment render;

        public bool SuppressSubmit;

        public SuppressSubmitFragment(
          AttrRenderFragment render,
          bool suppressSubmit)
        {
            this.render = render;
            SuppressSubmit = suppressSubmit;
        }

        internal int
        Invoke(
          IComponent comp,
          RenderTreeBuilder builder,
          int index)
        {
            // The wrapped form attributes are written first, and SuppressImplicitSubmission
            // follows at the index they return.
            int index2 =
              render.Invoke(comp, builder, index);
            // LoginViewFactory builds this fragment only in the non-WebAssembly branch and passes
            // IsWasm(js), so the value written there is false.
            builder.AddAttribute(
              index2,
              "SuppressImplicitSubmission",
              SuppressSubmit);
            return index2 + 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class MainViewRenderer
    {
        public NodeRenderFragment mainView;

        public IComponent comp;

        public MainViewRenderer(
          NodeRenderFragment mainView,
          IComponent comp)
        {
            this.mainView = mainView;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Follows the same pattern as ComponentBodyRenderer: it renders mainView from sequence
            // 0 and drops the returned index.
            var vnode =
              mainView
                .Invoke(comp, tb, 0);
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class MainViewAttrPair
    {
        /// <summary>
        /// In the non-WebAssembly branch this pairs the submit button with the POST form
        /// attributes.
        /// </summary>
        public NodeRenderFragment mainView;

        public AttrRenderFragment attrs;

        public MainViewAttrPair(
          NodeRenderFragment mainView,
          AttrRenderFragment attrs)
        {
            this.mainView = mainView;
            this.attrs = attrs;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class NodeListRenderer
    {
        /// <summary>
        /// Comes from ListCollector.Close. It holds the spacer followed by either the plain button
        /// or the button paired with form attributes.
        /// </summary>
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeListRenderer(
          IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    [Serializable]
    internal sealed class LoginViewFactory
        : FSharpFunc<
            I18n,
            IAdaptiveValue<NodeRenderFragment>>
    {
        public string returnUrl;

        public ChangeableValue<bool> isLoading;

        public IComponentHook hook;

        public IJSRuntime js;

        public AppHttpClient http;

        public string url;

        [DebuggerNonUserCode]
        internal LoginViewFactory(
          string returnUrl,
          ChangeableValue<bool> isLoading,
          IComponentHook hook,
          IJSRuntime js,
          AppHttpClient http,
          string url)
        {
            this.returnUrl = returnUrl;
            this.isLoading = isLoading;
            this.hook = hook;
            this.js = js;
            this.http = http;
            this.url = url;
        }

        /// <summary>
        /// Runs each time the bound I18n value changes, rebuilding the tree so the label follows
        /// the current language. The result is wrapped as a constant because nothing else in it
        /// varies.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(
          I18n i18n)
        {
            ButtonType btnType;
            // Under WebAssembly the button is a plain Button, so only the OnClick handler acts on
            // a click. Otherwise it is Submit, so the POST attributes paired with it carry the
            // login.
            if (JsInterop.IsWasm(js))
            {
                btnType = ButtonType.Button;
            }
            else
            {
                btnType = ButtonType.Submit;
            }

            var buttonAttrs =
              new AttrRenderFragment(
                new ButtonAttributesFragment(btnType).Invoke);
            var clickAttrs =
              new AttrRenderFragment(
                new ClickableAttributeFragment(
                    isLoading,
                    hook,
                    js,
                    http,
                    url,
                    buttonAttrs)
                  .Invoke);
            // Common.BtnLogin is translated with no format arguments.
            var btnText =
              new NodeRenderFragment(
                new TextContentFragment(
                    i18n.tran("Common.BtnLogin", Array.Empty<object>()))
                  .Invoke);
            var btn =
              new NodeRenderFragment(
                new AttrNodePair(clickAttrs, btnText).Invoke);

            // ListCollector is a struct. Its default value is an empty collector that Add fills
            // and Close turns into a sequence.
            ListCollector<NodeRenderFragment> collector = default;
            // The spacer from BasicControls always comes first, in both branches.
            collector.Add(spaceV5);
            if (JsInterop.IsWasm(js))
            {
                collector.Add(btn);
            }
            else
            {
                // Built the same way as url in LoginTaskFactory. IsWasm is false in this branch,
                // so the query always ends with wasm=false.
                string actionUrl =
                  "/api/login/windows?returnUrl="
                  + Uri.EscapeDataString(returnUrl)
                  + "&wasm="
                  + JsInterop.IsWasm(js).ToString().ToLower();
                var formAttrs =
                  new AttrRenderFragment(
                    new FormAttributesFragment(actionUrl).Invoke);
                // The form attributes are wrapped so that SuppressImplicitSubmission is written
                // after method and action.
                var suppressAttrs =
                  new AttrRenderFragment(
                    new SuppressSubmitFragment(formAttrs, JsInterop.IsWasm(js)).Invoke);
                collector.Add(
                  new NodeRenderFragment(
                    new MainViewAttrPair(btn, suppressAttrs).Invoke));
            }

            IEnumerable<NodeRenderFragment> nodes = collector.Close();
            // The node list is wrapped in one fragment and returned as an unchanging adaptive
            // value.
            return
              AValModule.constant(
                new NodeRenderFragment(
                  new NodeListRenderer(nodes).Invoke));
        }
    }

    [Serializable]
    internal sealed class LoginTaskFactory
        : FSharpFunc<
            Tuple<
              IComponentHook,
              IShareStore,
              IJSRuntime,
              AppHttpClient>,
            Task<NodeRenderFragment>>
    {
        public string returnUrl;

        public ChangeableValue<bool> isLoading;

        [DebuggerNonUserCode]
        internal LoginTaskFactory(string returnUrl, ChangeableValue<bool> isLoading)
        {
            this.returnUrl = returnUrl;
            this.isLoading = isLoading;
        }

        /// <summary>
        /// The tuple holds the hook, share store, JS runtime and HTTP client in that order,
        /// matching the DIComponent type argument. The store is used only for its I18n value.
        /// Nothing is awaited, so the returned task is already complete.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(
          Tuple<
            IComponentHook,
            IShareStore,
            IJSRuntime,
            AppHttpClient> x)
        {
            var hook = x.Item1;
            var store = x.Item2;
            var js = x.Item3;
            var http = x.Item4;
            // returnUrl is percent-encoded, so a value holding '&' or '#' stays inside its
            // parameter. Example: returnUrl "/home" outside the browser-hosted mode gives
            // "/api/login/windows?returnUrl=%2Fhome&wasm=false".
            string url =
              "/api/login/windows?returnUrl="
              + Uri.EscapeDataString(returnUrl)
              + "&wasm="
              + JsInterop.IsWasm(js).ToString().ToLower();
            // bind calls LoginViewFactory again whenever the store's I18n value changes, and
            // adapt.Run turns the adaptive view into a single node fragment.
            return
              Task.FromResult(
                DslAdaptive.adapt.Run(
                  AValModule.bind<I18n, NodeRenderFragment>(
                    new LoginViewFactory(
                      returnUrl,
                      isLoading,
                      hook,
                      js,
                      http,
                      url),
                    ShareStore.GetI18n(store))));
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class DIComponentRenderer
    {
        public string returnUrl;

        public ChangeableValue<bool> isLoading;

        public DIComponentRenderer(string returnUrl, ChangeableValue<bool> isLoading)
        {
            this.returnUrl = returnUrl;
            this.isLoading = isLoading;
        }

        /// <summary>
        /// Opens the component at index and adds RenderFn and IsStatic at the next two numbers.
        /// With index 0 it opens at 0, writes RenderFn at 1 and IsStatic at 2, and returns 3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<
              DIComponent<
                Tuple<
                  IComponentHook,
                  IShareStore,
                  IJSRuntime,
                  AppHttpClient>>>(
              index);
            int index1 = index + 1;
            // A new Guid on each run gives the component a different key on every render, so
            // Blazor replaces the previous instance instead of reusing it.
            var render =
              new AttrRenderFragment(
                new KeySetter(
                    $"DIComponent-{Guid.NewGuid().ToString()}")
                  .Invoke);
            var renderFn = new LoginTaskFactory(returnUrl, isLoading);
            int index2 = render.Invoke(comp, builder, index1);
            // RenderFn receives a LoginTaskFactory, whose input type is the same services tuple as
            // the component's type argument.
            builder.AddAttribute(index2, "RenderFn", renderFn);
            int index3 = index2 + 1;
            builder.AddAttribute(index3, "IsStatic", (object)false);
            int next = index3 + 1;
            // CloseComponent must come after the key and all attributes. Anything added after it
            // would belong to the enclosing frame.
            builder.CloseComponent();
            return next;
        }
    }
}
