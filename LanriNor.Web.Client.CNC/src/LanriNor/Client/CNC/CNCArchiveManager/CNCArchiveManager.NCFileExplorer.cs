/*
 * These nested types carry the captured values and render steps behind parts of the NC file
 * explorer: a video player for a file, preview and download links for a report, an error dialog,
 * and a per-component service scope. Each one keeps its inputs in fields and does its work in
 * Invoke, either as an F# function or as a render step. Render steps take a sequence number, write
 * attributes or frames into the RenderTreeBuilder, and return the next free number, so a caller
 * chains them by passing each return value to the next step. The DIComponent wrappers open a
 * component whose RenderFn creates a new service scope per hook, dispose that scope on the hook's
 * OnDispose, and pass the scoped provider down as Name, IsFixed and Value attributes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using MudBlazor;
using LanriNor.Client.Share;
using LanriNor.Client.Components.Report;

namespace LanriNor.Client.CNC.CNCArchiveManager
{
    public static partial class NCFileExplorer
    {
        /// <summary>
        /// Turns a node fragment into a plain builder callback by supplying the captured component,
        /// or null when there is none.
        /// </summary>
        internal sealed class OptionalComponentFragment
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg returns the contained component when comp is Some and null when it is
                // None.
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null);
                // Numbering starts at 0 because this callback begins a fresh fragment, and the
                // next free number that comes back is not used.
                fragment.Invoke(component, tb, 0);
            }
        }

        internal sealed class FragmentHolder
        {
            public NodeRenderFragment fragment;

            public FragmentHolder(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
        }

        /// <summary>
        /// Forwards the call unchanged, so the result is the next sequence number that render2
        /// returns.
        /// </summary>
        internal sealed class AttrFragmentInvoker
        {
            public AttrRenderFragment render2;

            public AttrFragmentInvoker(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Sets the shared changeable flag to false whenever it is called; flag is a public field
        /// with no constructor, so it must be assigned before Invoke runs.
        /// </summary>
        internal sealed class ResetFlagAction : FSharpFunc<Unit, Unit>
        {
            public FSharp.Data.Adaptive.ChangeableValue<bool> flag;

            public override Unit Invoke(Unit unitVar)
            {
                flag.Value = false;
                // Null is how F# unit is represented in C#.
                return null;
            }
        }

        /// <summary>
        /// Passes the string straight to Inner, so the result is whatever Inner returns, including
        /// for null or empty input.
        /// </summary>
        internal sealed class ChainedStringFunc : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> Inner;

            internal ChainedStringFunc(FSharpFunc<string, string> inner)
            {
                Inner = inner;
            }

            public override string Invoke(string value)
            {
                return Inner.Invoke(value);
            }
        }

        /// <summary>
        /// Ignores the cancellation token and returns an already completed task that always holds
        /// Some report data, never None.
        /// </summary>
        internal sealed class ReportDataLoader : FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>>
        {
            public NCObjectFile file;
            public string url;

            internal ReportDataLoader(NCObjectFile file, string url)
            {
                this.file = file;
                this.url = url;
            }

            public override Task<FSharpOption<ReportData>> Invoke(CancellationToken cancellationToken)
            {
                // The preview address is the url plus the false download flag; for example, url
                // "/nc/7" gives "/nc/7?isForDownload=false", with the file's FileName as the
                // report name.
                var data = new ReportData(file.FileName, url + "?isForDownload=false");
                return Task.FromResult(FSharpOption<ReportData>.Some(data));
            }
        }

        /// <summary>
        /// Ignores its argument and always returns url plus the true download flag, which pairs
        /// with the false flag that ReportDataLoader uses for the preview.
        /// </summary>
        internal sealed class DownloadUrlBuilder : FSharpFunc<string, string>
        {
            public string url;

            internal DownloadUrlBuilder(string url)
            {
                this.url = url;
            }

            public override string Invoke(string value)
            {
                return url + "?isForDownload=true";
            }
        }

        /// <summary>
        /// Writes style at index and src at index + 1, then returns index + 2; for example, index 1
        /// puts style at 1 and src at 2 and returns 3.
        /// </summary>
        internal sealed class FullSizeFrameRenderer
        {
            public string Source;

            public FullSizeFrameRenderer(string source)
            {
                Source = source;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The pooled StringBuilder is returned in finally, so it goes back to the pool
                // even if AddAttribute throws; the style it builds is "width: 100%; height: 100%;
                // ".
                var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", sb.Append("width").Append(": ").Append("100%").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                int next = index + 1;
                builder.AddAttribute(next, "src", Source);
                // Two numbers were used, one for style and one for src, so the next free number is
                // the original index + 2.
                return next + 1;
            }
        }

        /// <summary>
        /// Renders a full-size video element with controls for one NC file.
        /// </summary>
        internal sealed class VideoElementRenderer
        {
            public NCObjectFile file;

            public VideoElementRenderer(NCObjectFile file)
            {
                this.file = file;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The tag name comes from the DSL video element builder, and the element opens at
                // index.
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.video).Name);
                // The source address comes from makeFileSrc applied to the file's Nr.
                string source = makeFileSrc.Invoke(file.Nr);
                var frame = new AttrRenderFragment(new FullSizeFrameRenderer(source).Invoke);
                // DefaultArg of Some(true) always yields true, so the controls attribute is always
                // on.
                bool controls = Microsoft.FSharp.Core.Operators.DefaultArg(FSharpOption<bool>.Some(true), true);
                // Attributes have to follow OpenElement directly; the frame uses index + 1 and
                // index + 2, so with index 0 controls lands at 3 and the method returns 4.
                int afterFrame = frame.Invoke(comp, builder, index + 1);
                builder.AddAttribute(afterFrame, "controls", controls);
                builder.CloseElement();
                return afterFrame + 1;
            }
        }

        /// <summary>
        /// Shows the message x in an error-severity dialog whose title is the translation of the
        /// "Common.MsgError" key.
        /// </summary>
        internal sealed class ErrorDialogHandler : FSharpFunc<string, Unit>
        {
            public Fun.Blazor.I18n.I18n i18n;
            public IDialogService dialog;

            internal ErrorDialogHandler(Fun.Blazor.I18n.I18n i18n, IDialogService dialog)
            {
                this.i18n = i18n;
                this.dialog = dialog;
            }

            public override Unit Invoke(string x)
            {
                Dialogs.ShowMessage(dialog, i18n.tran("Common.MsgError", Array.Empty<object>()), x, FSharpOption<Severity>.Some(Severity.Error));
                return null;
            }
        }

        /// <summary>
        /// SetKey tags the frame that was just opened and uses no sequence number, so index comes
        /// back unchanged.
        /// </summary>
        internal sealed class KeyedRenderer
        {
            public string Key;

            public KeyedRenderer(string key)
            {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Disposes the captured scope when it is ValueSome; a ValueNone does nothing.
        /// </summary>
        internal sealed class ScopeDisposeAction : FSharpFunc<Unit, Unit>
        {
            public FSharpValueOption<IServiceScope> scope;

            internal ScopeDisposeAction(FSharpValueOption<IServiceScope> scope)
            {
                this.scope = scope;
            }

            public override Unit Invoke(Unit value)
            {
                if (scope.IsSome)
                {
                    scope.Item.Dispose();
                }
                return null;
            }
        }

        /// <summary>
        /// Writes three attributes on consecutive numbers, so index n fills n to n + 2 and returns
        /// n + 3.
        /// </summary>
        internal sealed class ScopedServicesAttributes
        {
            public IServiceProvider Services;

            public ScopedServicesAttributes(IServiceProvider services)
            {
                Services = services;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Name", "fun-blazor-scoped-services");
                int next = index + 1;
                builder.AddAttribute(next, "IsFixed", true);
                next = next + 1;
                builder.AddAttribute(next, "Value", Services);
                return next + 1;
            }
        }

        /// <summary>
        /// Runs the node against the captured component, with numbering starting at 0.
        /// </summary>
        internal sealed class NodeRenderer
        {
            public NodeRenderFragment node;
            public IComponent comp;

            public NodeRenderer(NodeRenderFragment node, IComponent comp)
            {
                this.node = node;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                node.Invoke(comp, tb, 0);
            }
        }

        internal sealed partial class NodeAttrRenderer
        {
            /// <summary>
            /// Keeps the child node together with the scoped-service attributes so that its Invoke,
            /// which ScopedRenderFactory returns as the fragment, can reach both.
            /// </summary>
            public NodeRenderFragment node;
            public AttrRenderFragment attrs;

            public NodeAttrRenderer(NodeRenderFragment node, AttrRenderFragment attrs)
            {
                this.node = node;
                this.attrs = attrs;
            }
        }

        /// <summary>
        /// Called once per DIComponent hook; it builds a new service scope and returns an already
        /// completed task holding the fragment that exposes it.
        /// </summary>
        internal sealed class ScopedRenderFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public NodeRenderFragment node;

            internal ScopedRenderFactory(NodeRenderFragment node)
            {
                this.node = node;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                var scope = FSharpValueOption<IServiceScope>.NewValueSome(hook.ServiceProvider.GetService<IServiceScopeFactory>().CreateScope());
                // Disposing the scope on OnDispose ties the lifetime of the scoped services to the
                // DIComponent instance.
                CommonExtensions.AddToObservable((IObservable<Unit>)hook.OnDispose, new ScopeDisposeAction(scope));
                IServiceProvider services = scope.IsSome ? scope.Item.ServiceProvider : hook.ServiceProvider;
                // The attributes carry whichever provider was chosen just above, so the wrapped
                // node resolves services from that scope.
                var attrs = new AttrRenderFragment(new ScopedServicesAttributes(services).Invoke);
                return Task.FromResult(new NodeRenderFragment(new NodeAttrRenderer(node, attrs).Invoke));
            }
        }

        /// <summary>
        /// Opens a DIComponent at index; the key uses no number, RenderFn goes at index + 1 and
        /// IsStatic at index + 2, and index + 3 is returned, so index 5 returns 8.
        /// </summary>
        internal sealed class DIComponentRenderer
        {
            public NodeRenderFragment node;

            public DIComponentRenderer(NodeRenderFragment node)
            {
                this.node = node;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // A new Guid is drawn on every render, so the key differs each time, and Blazor's
                // keyed diffing then replaces the DIComponent instance, along with its scope,
                // whenever the parent re-renders.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                var keyAttr = new AttrRenderFragment(new KeyedRenderer(key).Invoke);
                int afterKey = keyAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(afterKey, "RenderFn", new ScopedRenderFactory(node));
                int afterRender = afterKey + 1;
                builder.AddAttribute(afterRender, "IsStatic", false);
                builder.CloseComponent();
                return afterRender + 1;
            }
        }

        /// <summary>
        /// Works like KeyedRenderer: it sets the key and returns index unchanged.
        /// </summary>
        internal sealed class ComponentKeyRenderer
        {
            public string Key;

            public ComponentKeyRenderer(string key)
            {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Works like ScopeDisposeAction; ScopedComponentFactory registers it so its scope is
        /// disposed when the hook is disposed.
        /// </summary>
        internal sealed class ScopeDisposeHandler : FSharpFunc<Unit, Unit>
        {
            public FSharpValueOption<IServiceScope> scope;

            internal ScopeDisposeHandler(FSharpValueOption<IServiceScope> scope)
            {
                this.scope = scope;
            }

            public override Unit Invoke(Unit value)
            {
                if (scope.IsSome)
                {
                    scope.Item.Dispose();
                }
                return null;
            }
        }

        /// <summary>
        /// Uses the same three-attribute layout as ScopedServicesAttributes and returns index + 3.
        /// </summary>
        internal sealed class ScopedServiceAttributes
        {
            public IServiceProvider Services;

            public ScopedServiceAttributes(IServiceProvider services)
            {
                Services = services;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Name", "fun-blazor-scoped-services");
                int next = index + 1;
                builder.AddAttribute(next, "IsFixed", true);
                next = next + 1;
                builder.AddAttribute(next, "Value", Services);
                return next + 1;
            }
        }

        /// <summary>
        /// Works like NodeRenderer, running the node at sequence 0 against the captured component.
        /// </summary>
        internal sealed class ComponentNodeRenderer
        {
            public NodeRenderFragment node;
            public IComponent comp;

            public ComponentNodeRenderer(NodeRenderFragment node, IComponent comp)
            {
                this.node = node;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                node.Invoke(comp, tb, 0);
            }
        }

        internal sealed partial class NodeAttrsRenderer
        {
            /// <summary>
            /// Pairs the child node with the attributes built by ScopedComponentFactory.
            /// </summary>
            public NodeRenderFragment node;
            public AttrRenderFragment attrs;

            public NodeAttrsRenderer(NodeRenderFragment node, AttrRenderFragment attrs)
            {
                this.node = node;
                this.attrs = attrs;
            }
        }

        /// <summary>
        /// Differs from ScopedRenderFactory only in the session copy, so the wrapped node reads a
        /// filled share store from its own scope.
        /// </summary>
        internal sealed class ScopedComponentFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public NodeRenderFragment node;

            internal ScopedComponentFactory(NodeRenderFragment node)
            {
                this.node = node;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // This is the same per-component scope setup as ScopedRenderFactory, plus the
                // session below. The scope is disposed through ScopeDisposeHandler when the hook is
                // disposed.
                var scope = FSharpValueOption<IServiceScope>.NewValueSome(hook.ServiceProvider.GetService<IServiceScopeFactory>().CreateScope());
                CommonExtensions.AddToObservable((IObservable<Unit>)hook.OnDispose, new ScopeDisposeHandler(scope));
                IServiceProvider services = scope.IsSome ? scope.Item.ServiceProvider : hook.ServiceProvider;
                // The scope's own share store gets the signed-in session (user, site, texts, rights)
                // of the app's, as the simple scanner's does.
                LanriNor.Client.Components.Stores.CopySession(hook.ServiceProvider.GetRequiredService<IShareStore>(), services.GetRequiredService<IShareStore>());
                // The attributes are built after the session copy, so the provider handed down
                // already carries the copied session.
                var attrs = new AttrRenderFragment(new ScopedServiceAttributes(services).Invoke);
                return Task.FromResult(new NodeRenderFragment(new NodeAttrsRenderer(node, attrs).Invoke));
            }
        }

        /// <summary>
        /// Uses the same frame layout and numbering as DIComponentRenderer, but its RenderFn is
        /// ScopedComponentFactory, so the child also receives the session copy.
        /// </summary>
        internal sealed class DIComponentWrapper
        {
            public NodeRenderFragment node;

            public DIComponentWrapper(NodeRenderFragment node)
            {
                this.node = node;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // A new Guid key is drawn here on every render as well, so the DIComponent and its
                // scope are replaced whenever the parent re-renders.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                var keyAttr = new AttrRenderFragment(new ComponentKeyRenderer(key).Invoke);
                int afterKey = keyAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(afterKey, "RenderFn", new ScopedComponentFactory(node));
                int afterRender = afterKey + 1;
                builder.AddAttribute(afterRender, "IsStatic", false);
                builder.CloseComponent();
                return afterRender + 1;
            }
        }

        /// <summary>
        /// Sets the key without using a sequence number and returns index unchanged.
        /// </summary>
        internal sealed class KeyAttributeRenderer
        {
            public string Key;

            public KeyAttributeRenderer(string key)
            {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        internal sealed partial class ScopeDisposer : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The scope to dispose; a ValueNone means there is nothing to release.
            /// </summary>
            public FSharpValueOption<IServiceScope> scope;

            internal ScopeDisposer(FSharpValueOption<IServiceScope> scope)
            {
                this.scope = scope;
            }
        }
    }
}
