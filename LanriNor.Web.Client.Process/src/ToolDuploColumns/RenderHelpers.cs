/*
 * Holds the small render closures that build Fun.Blazor node and attribute fragments for the tool
 * duplo columns. One is a MudIconButton that opens the job table in a full-screen dialog. Another
 * is a DIComponent wrapper that gives its content its own service scope. Each Invoke writes to a
 * RenderTreeBuilder starting at the given sequence number and returns the next free one, so a
 * caller chains them by passing each result to the next. The scope wrapper creates the scope when
 * the hook renders, cascades the scope's provider to the child node, and disposes the scope when
 * the hook signals disposal.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace ToolDuploColumns
{
    internal static class RenderHelpers
    {
        /// <summary>
        /// Attribute fragment that only sets the Blazor diff key on the element or component that
        /// is currently open.
        /// </summary>
        internal sealed class KeyFragment
        {
            public string Key;

            public KeyFragment(string k)
            {
                this.Key = k;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // SetKey consumes no sequence number, so the index comes back unchanged for the
                // next attribute.
                builder.SetKey((object)Key);
                return index;
            }
        }

        /// <summary>
        /// Subscribed to the hook's dispose signal so that the service scope created for the
        /// component is disposed with it.
        /// </summary>
        internal sealed class ScopeDisposer : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            public global::Microsoft.FSharp.Core.FSharpValueOption<global::Microsoft.Extensions.DependencyInjection.IServiceScope> scope;

            internal ScopeDisposer(global::Microsoft.FSharp.Core.FSharpValueOption<global::Microsoft.Extensions.DependencyInjection.IServiceScope> scope)
            {
                this.scope = scope;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit _arg1)
            {
                // Tag 1 is the ValueSome case of the value option; with ValueNone there is nothing
                // to dispose.
                if (scope.Tag == 1)
                {
                    scope.Item.Dispose();
                }

                return null;
            }
        }

        /// <summary>
        /// Adds the three parameters of a CascadingValue that publishes the given provider to
        /// descendants.
        /// </summary>
        internal sealed class ServiceProviderAttributes
        {
            public global::System.IServiceProvider ServiceProvider;

            public ServiceProviderAttributes(global::System.IServiceProvider x)
            {
                this.ServiceProvider = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // From index n, Name takes n, IsFixed takes n+1 and Value takes n+2, and n+3 is
                // returned. IsFixed true tells Blazor the value never changes, so it does not
                // track subscribers for updates.
                builder.AddAttribute(index, "Name", (object)"fun-blazor-scoped-services");
                int result;
                int num = index + 1;
                builder.AddAttribute(num, "IsFixed", (object)true);
                result = num + 1;
                builder.AddAttribute(result, "Value", (object)ServiceProvider);
                return result + 1;
            }
        }

        /// <summary>
        /// Adapts a node fragment and its component to a plain RenderFragment delegate so it can be
        /// used as ChildContent.
        /// </summary>
        internal sealed class NodeInvoker
        {
            public NodeRenderFragment node;

            public global::Microsoft.AspNetCore.Components.IComponent comp;

            public NodeInvoker(NodeRenderFragment node, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.node = node;
                this.comp = comp;
            }

            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // Child content is rendered as its own fragment, so its sequence numbers start
                // again at 0.
                node.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Wraps a node in a CascadingValue of IServiceProvider whose parameters come from the
        /// given attribute fragment.
        /// </summary>
        internal sealed class CascadingServiceProviderFragment
        {
            public NodeRenderFragment node;

            public AttrRenderFragment _arg1_0;

            public CascadingServiceProviderFragment(NodeRenderFragment node, AttrRenderFragment _arg1_0)
            {
                this.node = node;
                this._arg1_0 = _arg1_0;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::Microsoft.AspNetCore.Components.CascadingValue<IServiceProvider>>(index);
                // The component takes index and the attributes start at index+1. ChildContent
                // takes the number those attributes return, and one past that is returned.
                int num = _arg1_0.Invoke(comp, builder, index + 1);
                builder.AddAttribute(num, "ChildContent", (global::System.MulticastDelegate)new global::Microsoft.AspNetCore.Components.RenderFragment(new NodeInvoker(node, comp).Invoke));
                builder.CloseComponent();
                return num + 1;
            }
        }

        /// <summary>
        /// Render function handed to DIComponent; it is called with the component hook to produce
        /// the content to render.
        /// </summary>
        internal sealed class HookRenderFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.IComponentHook, global::System.Threading.Tasks.Task<NodeRenderFragment>>
        {
            public NodeRenderFragment node;

            internal HookRenderFunc(NodeRenderFragment node)
            {
                this.node = node;
            }

            public override global::System.Threading.Tasks.Task<NodeRenderFragment> Invoke(global::Fun.Blazor.IComponentHook hook)
            {
                // A new scope is created from the hook's own provider, so scoped services resolved
                // below get lifetimes separate from the parent's.
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Microsoft.Extensions.DependencyInjection.IServiceScope> value = global::Microsoft.FSharp.Core.FSharpValueOption<global::Microsoft.Extensions.DependencyInjection.IServiceScope>.NewValueSome(global::Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetService<global::Microsoft.Extensions.DependencyInjection.IServiceScopeFactory>(hook.ServiceProvider).CreateScope());
                // Subscribing the disposer to OnDispose ties the scope to the component's
                // lifetime; the scope is disposed only when the hook signals disposal.
                global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::Microsoft.FSharp.Core.Unit>((global::System.IObservable<global::Microsoft.FSharp.Core.Unit>)hook.OnDispose, new ScopeDisposer(value));
                // Uses the scope's provider when a scope is present, otherwise the hook's
                // provider.
                global::System.IServiceProvider value2 = value.Tag == 0 ? hook.ServiceProvider : value.Item.ServiceProvider;
                AttrRenderFragment attrProvider = new global::Fun.Blazor.AttrRenderFragment(new ServiceProviderAttributes(value2).Invoke);
                // The fragment is already built, so it is wrapped in a completed task with
                // Task.FromResult.
                return global::System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new CascadingServiceProviderFragment(node, attrProvider).Invoke));
            }
        }

        /// <summary>
        /// Node fragment that renders a non-static DIComponent whose RenderFn is a HookRenderFunc
        /// around the given node.
        /// </summary>
        internal sealed class DIComponentBuilder
        {
            public NodeRenderFragment node;

            public DIComponentBuilder(NodeRenderFragment node)
            {
                this.node = node;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::Fun.Blazor.DIComponent<IComponentHook>>(index);
                int result;
                int num = index + 1;
                // The key is a new Guid each time this fragment runs. On a re-render Blazor sees a
                // different key and replaces the previous DIComponent instead of reusing it.
                AttrRenderFragment arg1_ = new global::Fun.Blazor.AttrRenderFragment(new KeyFragment("DIComponent-" + global::System.Guid.NewGuid().ToString()).Invoke);
                // From index n, the component takes n and the key consumes nothing. RenderFn takes
                // n+1, IsStatic takes n+2, and n+3 is returned.
                int num2 = arg1_.Invoke(comp, builder, num);
                builder.AddAttribute(num2, "RenderFn", (object)new HookRenderFunc(node));
                int num3 = num2 + 1;
                builder.AddAttribute(num3, "IsStatic", (object)false);
                result = num3 + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Adds the Icon and Variant parameters of a MudIconButton.
        /// </summary>
        internal sealed class IconVariantAttributes
        {
            public global::MudBlazor.Variant Variant;

            public IconVariantAttributes(global::MudBlazor.Variant x)
            {
                this.Variant = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The Icon parameter is given as raw SVG path markup.
                builder.AddAttribute(index, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M11.99 18.54l-7.37-5.73L3 14.07l9 7 9-7-1.63-1.27-7.38 5.74zM12 16l7.36-5.73L21 9l-9-7-9 7 1.63 1.27L12 16z\"/>");
                int num = index + 1;
                builder.AddAttribute(num, "Variant", (object)Variant);
                return num + 1;
            }
        }

        /// <summary>
        /// Runs the inner attribute fragment first, then adds Color at the number that fragment
        /// returns, so the two chain into one fragment.
        /// </summary>
        internal sealed class ColorAttributes
        {
            public AttrRenderFragment render;

            public global::MudBlazor.Color Color;

            public ColorAttributes(AttrRenderFragment render, global::MudBlazor.Color x)
            {
                this.render = render;
                this.Color = x;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int result = render.Invoke(comp, builder, index);
                builder.AddAttribute(result, "Color", (object)Color);
                return result + 1;
            }
        }

        /// <summary>
        /// Dialog content factory; it calls the component's JobTableDialog with the dialog's close
        /// callback and the three stored options.
        /// </summary>
        internal sealed class JobTableDialogFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>
        {
            public ProcessComponent Process;

            public FSharpOption<int> ncFolderNr;

            public FSharpOption<int> toolListNr;

            public FSharpOption<bool> hideNCFolderBtn;

            internal JobTableDialogFactory(ProcessComponent @_, FSharpOption<int> ncFolderNr, FSharpOption<int> toolListNr, FSharpOption<bool> hideNCFolderBtn)
            {
                this.Process = @_;
                this.ncFolderNr = ncFolderNr;
                this.toolListNr = toolListNr;
                this.hideNCFolderBtn = hideNCFolderBtn;
            }

            public override NodeRenderFragment Invoke(global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
            {
                // Passing ctx.Close lets the job table content close its own dialog.
                return ((IProcessComponent)Process).JobTableDialog(ctx.Close, ncFolderNr, toolListNr, hideNCFolderBtn);
            }
        }

        /// <summary>
        /// Click handler that opens the job table dialog through the component's dialog service.
        /// </summary>
        internal sealed class OpenJobTableDialogHandler
        {
            public ProcessComponent Process;

            public FSharpOption<int> ncFolderNr;

            public FSharpOption<int> toolListNr;

            public FSharpOption<bool> hideNCFolderBtn;

            public OpenJobTableDialogHandler(ProcessComponent @_, FSharpOption<int> ncFolderNr, FSharpOption<int> toolListNr, FSharpOption<bool> hideNCFolderBtn)
            {
                this.Process = @_;
                this.ncFolderNr = ncFolderNr;
                this.toolListNr = toolListNr;
                this.hideNCFolderBtn = hideNCFolderBtn;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                IDialogService dialog = Process.dialog;
                // The dialog fills the screen and closes on Escape.
                DialogOptions obj = new DialogOptions
                {
                    FullScreen = true,
                    CloseOnEscapeKey = true
                };
                FSharpFunc<global::LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment> lang = new JobTableDialogFactory(Process, ncFolderNr, toolListNr, hideNCFolderBtn);
                global::LanriNor.Client.Share.Dialogs.ShowFunDialog(dialog, obj, lang);
            }
        }

        /// <summary>
        /// Node fragment for a MudIconButton that opens the job table dialog. The options are
        /// stored so each click builds the dialog with the same folder, tool list and
        /// button-visibility values.
        /// </summary>
        internal sealed class IconButtonBuilder
        {
            public ProcessComponent Process;

            public FSharpOption<int> ncFolderNr;

            public FSharpOption<int> toolListNr;

            public FSharpOption<bool> hideNCFolderBtn;

            public FSharpOption<global::MudBlazor.Variant> variant;

            public FSharpOption<global::MudBlazor.Color> Color;

            public IconButtonBuilder(ProcessComponent @_, FSharpOption<int> ncFolderNr, FSharpOption<int> toolListNr, FSharpOption<bool> hideNCFolderBtn, FSharpOption<global::MudBlazor.Variant> variant, FSharpOption<global::MudBlazor.Color> a)
            {
                this.Process = @_;
                this.ncFolderNr = ncFolderNr;
                this.toolListNr = toolListNr;
                this.hideNCFolderBtn = hideNCFolderBtn;
                this.variant = variant;
                Color = a;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<global::MudBlazor.MudIconButton>(index);
                int result;
                int num = index + 1;
                // A variant or color that is not given falls back to Filled or Primary through
                // DefaultArg. From index n, the button takes n, Icon n+1, Variant n+2, Color n+3
                // and OnClick n+4, and n+5 is returned.
                AttrRenderFragment attrProvider = new global::Fun.Blazor.AttrRenderFragment(new IconVariantAttributes(Operators.DefaultArg(variant, global::MudBlazor.Variant.Filled)).Invoke);
                AttrRenderFragment attrProvider2 = new global::Fun.Blazor.AttrRenderFragment(new ColorAttributes(attrProvider, Operators.DefaultArg(Color, global::MudBlazor.Color.Primary)).Invoke);
                int num2 = attrProvider2.Invoke(comp, builder, num);
                // comp is passed as the callback's receiver, so Blazor dispatches the click
                // through that component.
                builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(num2, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, (global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>)new OpenJobTableDialogHandler(Process, ncFolderNr, toolListNr, hideNCFolderBtn).Invoke));
                result = num2 + 1;
                builder.CloseComponent();
                return result;
            }
        }
    }
}
